/*
 * Drives the album selection screen: a carousel of album cells plus buttons and panels for the
 * current album. The first UpdateAlbums call creates one AlbumItem per album, sizes the scroller
 * elements, subscribes to scroller events and initialises the scroller. Later calls only re-render
 * the existing cells. Scrolling writes the selected cell's album back to
 * AlbumsViewModel.CurrentAlbum. UpdateCurrentAlbum goes the other way, recentring the carousel
 * when the selection differs, then refreshing the panels and that album's cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class AlbumsView : ViewBase<AlbumsView>
    {
        public Text LevelsSolvedText;
        public Text CoinsText;
        public GameObject AlbumsContentGo;
        public GameObject AlbumItemPrefab;
        public AlbumScroller AlbumScroller;
        public GameObject UnlockAlbumButtonGo;
        public GameObject PlayButtonGo;
        public Text UnlockPriceText;
        public GameObject UnlockedAlbumInfoPanelGo;
        public GameObject LockedAlbumInfoPanelGo;
        public GameObject SolvedAlbumInfoPanelGo;
        public Text AlbumProgressText;
        public Text RequiredStarsText;
        private bool _isInitialized;
        /// <summary>
        /// Cells are keyed by album code. Dictionary.Add throws on a duplicate code during the
        /// first UpdateAlbums.
        /// </summary>
        private Dictionary<string, AlbumItem> _albumItems = new Dictionary<string, AlbumItem>();

        //locks

        private object _locker = new object();

        //actions

        public void UpdateProgress(Progress progress)
        {
            LevelsSolvedText.text = progress.SolvedTasks.ToString();
            CoinsText.text = progress.Coins.ToString();
        }

        public void UpdateCurrentAlbum(Album album)
        {
            // The carousel is moved before the panels are set.
            MoveCarouselToCurrentAlbumIfNeeded(album);

            // A locked album shows the unlock button and the locked panel. An unlocked, unsolved
            // album shows Play and the unlocked panel. A solved album shows the solved panel.
            UnlockAlbumButtonGo.SetActive(!album.Progress.Unlocked);
            PlayButtonGo.SetActive(album.Progress.Unlocked && !album.Progress.Solved);
            UnlockedAlbumInfoPanelGo.SetActive(album.Progress.Unlocked && !album.Progress.Solved);
            LockedAlbumInfoPanelGo.SetActive(!album.Progress.Unlocked && !album.Progress.Solved);
            SolvedAlbumInfoPanelGo.SetActive(album.Progress.Solved);
            AlbumProgressText.text = album.SolvedTasksString;
            RequiredStarsText.text = album.StarsToUnlock.ToString();
            UnlockPriceText.text = album.CoinsToUnlock.ToString();

            var albumItem = GetAlbumItem(album);
            if (albumItem != null)
            {
                albumItem.Album = album;
                albumItem.UpdateRender();
                // Raises the cell's parent container to the end of the sibling list, so it is
                // drawn above its neighbours.
                albumItem.gameObject.transform.parent.transform.SetAsLastSibling();
            }
        }

        private AlbumItem GetAlbumItem(Album album)
        {
            AlbumItem albumItem = null;
            // Finds the cell by a case-insensitive linear search over the codes. A null album, or
            // a code with no cell, returns null.
            foreach (var code in _albumItems.Keys)
            {
                if (album != null && album.Code.Equals(code, StringComparison.OrdinalIgnoreCase))
                {
                    albumItem = _albumItems[code];
                    break;
                }
            }
            return albumItem;
        }

        public void UpdateAlbums(List<Album> albums)
        {
            lock (_locker)
            {
                // Once initialised, the albums argument is ignored. Each existing cell re-renders
                // the Album it was given earlier, unless UpdateCurrentAlbum has replaced it since.
                if (_isInitialized)
                {
                    if (_albumItems != null)
                    {
                        foreach (var code in _albumItems.Keys)
                        {
                            var albumItem = _albumItems[code];
                            albumItem.UpdateRender();
                        }
                    }
                }
                else
                {
                    foreach (var album in albums)
                    {
                        var go = Instantiate(AlbumItemPrefab, Vector3.zero, Quaternion.identity);
                        go.name = album.Code;

                        var albumItem = go.GetComponent<AlbumItem>();
                        albumItem.Album = album;
                        go.transform.SetParent(AlbumsContentGo.transform, false);
                        _albumItems.Add(album.Code, albumItem);
                    }

                    var albumsContentWidth = AlbumsContentGo.GetComponent<RectTransform>().rect.width;

                    var scrollerSpacing = AlbumScroller.Spacing;
                    var albumsOnScreenCount = AlbumScroller.ElementsOnScreenCount;

                    // Splits the content width into equal cells with spacing between them. For
                    // example, a width of 1000, spacing of 20 and 3 on screen give (1000 - 40) / 3
                    // = 320.
                    var albumItemWidth = (albumsContentWidth - (albumsOnScreenCount - 1) * scrollerSpacing) / albumsOnScreenCount;

                    AlbumScroller.ElementWidth = albumItemWidth;

                    // Handlers are attached only here, inside the one-time branch, so they are
                    // never subscribed twice.
                    AlbumScroller.OnScrollChanged += AlbumScroller_OnScrollChanged;
                    AlbumScroller.OnElementRevealed += AlbumScroller_OnElementRevealed;
                    // This is called after every cell is parented under the content and
                    // ElementWidth is set.
                    AlbumScroller.InitFromChildrens();

                    _isInitialized = true;
                }
            }
        }

        private void AlbumScroller_OnScrollChanged(int nextIndex)
        {
            var selectedAlbum = AlbumScroller.GetSelected<AlbumItem>();
            // The selection is only pushed back when a current album already exists.
            if (AlbumsViewModel.Instance.CurrentAlbum != null && selectedAlbum != null)
            {
                AlbumsViewModel.Instance.CurrentAlbum = selectedAlbum.Album;
            }
        }

        private void AlbumScroller_OnElementRevealed(int index)
        {
            var albumItem = AlbumScroller.Elements[index].GetComponent<AlbumItem>();
            if (albumItem != null)
            {
                albumItem.UpdateRender();
            }
        }

        private int GetCurrentAlbumIndex(Album currentAlbum)
        {
            return GetAlbumIndex(currentAlbum);
        }

        /// <summary>
        /// Returns the position in the view model's Albums list using case-sensitive code equality,
        /// or -1 when the album is absent.
        /// </summary>
        private int GetAlbumIndex(Album album)
        {
            var albumsViewModel = AlbumsViewModel.Instance;

            var index = -1;

            for (int i = 0; i < albumsViewModel.Albums.Count; i++)
            {
                if (album.Code.Equals(albumsViewModel.Albums[i].Code))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        private void MoveCarouselToCurrentAlbumIfNeeded(Album currentAlbum)
        {
            var selectedAlbum = AlbumScroller.GetSelected<AlbumItem>();
            var currentAlbumIndex = GetCurrentAlbumIndex(currentAlbum);
            // The carousel moves only when a cell is selected, it shows a different album, and the
            // album was found. The list position is passed to MoveToCenter as the carousel index.
            if (selectedAlbum != null && !selectedAlbum.Album.Code.Equals(currentAlbum.Code) && currentAlbumIndex >= 0)
            {
                AlbumScroller.MoveToCenter(currentAlbumIndex);
            }
        }

    }
}
