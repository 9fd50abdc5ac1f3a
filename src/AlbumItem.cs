/*
 * Shows an album's cover in a carousel cell and can start that album. PlayAlbum does nothing
 * unless this cell's album is the view model's current album and the album can be played.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace FourPics
{
    public class AlbumItem : MonoBehaviour
    {
        public Image Image;

        //properties

        public Album Album { get; set; }

        //methods

        public void UpdateRender()
        {
            if (Album == null)
            {
                return;
            }

            Image.sprite = Album.Cover;
        }

        public void PlayAlbum()
        {
            if (Album == null)
            {
                return;
            }

            var albumsViewModel = AlbumsViewModel.Instance;

            // Codes are compared with exact, case-sensitive equality, so a cell that is not the
            // current album never starts play.
            if (albumsViewModel.CurrentAlbum == null || !albumsViewModel.CurrentAlbum.Code.Equals(Album.Code))
            {
                return;
            }

            if (Album.CanBePlayed)
            {
                AlbumsViewModel.Instance.Play();
            }
        }
    }
}
