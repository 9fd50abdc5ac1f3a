/*
 * Renders the puzzle screen: counters, album icon, task word and a grid of photo cells. Initialize
 * picks a square cell size once from the viewport width. UpdateTask reuses photo cells by index,
 * creates any missing ones and destroys the extras, then refreshes the tutorial hints, which read
 * those cells. Other methods shake the combo button on a wrong answer, pulse the hint counter,
 * size the content around the ad banner and reset the photo scrollbar.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class GameView : ViewBase<GameView>
    {
        public Text SolvedTasksText;
        public Text CoinsText;
        public Image CurrentAlbumIcon;
        public RectTransform ContentPanetRt;
        public GameObject PhotoItemPrefab;
        public GameObject PhotoListGo;
        public GameObject PhotoListViewportGo;
        public GameObject PhotoListContentGo;
        public GridLayoutGroup PhotoListGlg;
        public Scrollbar PhotoListScrollbar;
        public GameObject ComboButtonGo;
        public Text TaskContentText;
        public Text SelectedTasksNumberText;
        public GameObject ComboTutorialFingerGo;
        private Tween _wrongAnswerAnimation;
        private Tween _tutorialComboFingerAnimation;
        private bool _isInitialized;

        //items

        private List<PhotoItem> _photoItems = new List<PhotoItem>();

        //locks

        private object _locker = new object();

        //actions

        public void Initialize()
        {
            lock (_locker)
            {
                if (_isInitialized)
                {
                    return;
                }

                var photoListViewportRt = PhotoListViewportGo.GetComponent<RectTransform>();

                var spacingX = PhotoListGlg.spacing.x;

                var width = photoListViewportRt.rect.width;

                // Computes the largest whole cell width that fits 4 columns, or 3, with the grid
                // spacing between them.
                var floorToFour = Mathf.Floor((width - spacingX * 3) / 4);
                var floorToThree = Mathf.Floor((width - spacingX * 2) / 3);

                var minWidth = 156f;
                var maxWidth = 200f;

                // Four columns are preferred when the width fits 156..200, then three, otherwise
                // 156. For example, a 760 width with spacing 10 gives floor(730 / 4) = 182, so
                // four columns. A 560 width gives 132 for four and 180 for three. A 1000 width
                // gives 242 and 326, both too wide, so 156.
                if (floorToFour >= minWidth && floorToFour <= maxWidth)
                {
                    PhotoListGlg.cellSize = new Vector2(floorToFour, floorToFour);
                }
                else if (floorToThree >= minWidth && floorToThree <= maxWidth)
                {
                    PhotoListGlg.cellSize = new Vector2(floorToThree, floorToThree);
                }
                else
                {
                    PhotoListGlg.cellSize = new Vector2(minWidth, minWidth);
                }

                _isInitialized = true;

            }

        }

        public void UpdateCurrentAlbum(Album album)
        {
            CurrentAlbumIcon.sprite = album.Icon;
        }

        public void UpdateProgress()
        {
            GameViewModel gameViewModel = GameViewModel.Instance;

            SolvedTasksText.text = gameViewModel.Progress.SolvedTasks.ToString();
            CoinsText.text = gameViewModel.Progress.Coins.ToString();
        }

        public void UpdateTask(Task task)
        {
            lock (_locker)
            {
                if (task == null)
                {
                    return;
                }


                for (int i = 0; i < task.Progress.TaskPhotos.Count; i++)
                {
                    var taskPhoto = task.Progress.TaskPhotos[i];

                    PhotoItem photoItem;

                    // A cell is created only when the list is shorter than the photo index, so
                    // existing cells keep their order and are re-rendered.
                    if (_photoItems.Count <= i)
                    {
                        //instantiate new

                        var go = Instantiate(PhotoItemPrefab, Vector3.zero, Quaternion.identity);
                        go.transform.SetParent(PhotoListContentGo.transform, false);

                        photoItem = go.GetComponent<PhotoItem>();

                        _photoItems.Add(photoItem);
                    }
                    else
                    {
                        photoItem = _photoItems[i];
                    }

                    photoItem.UpdateRender(taskPhoto);
                }

                //remove excessive photos in the list
                if (_photoItems.Count > task.Progress.TaskPhotos.Count)
                {
                    // Walks downward so removing an item never shifts an index still to be
                    // visited.
                    for (int i = _photoItems.Count - 1; i >= task.Progress.TaskPhotos.Count; i--)
                    {
                        var photoItem = _photoItems[i];
                        _photoItems.Remove(photoItem);
                        Destroy(photoItem.gameObject);
                    }
                }

                // This runs after the cell list matches the task, because the tutorial scan reads
                // each cell's TaskPhoto.
                UpdateTutorialElements(task);

                TaskContentText.text = task.Content;

                // The count text is visible only once the reveal-photos-number hint has been used.
                SelectedTasksNumberText.gameObject.SetActive(task.Progress.RevealPhotosNumberHintUsed);
                SelectedTasksNumberText.text = task.SelectedPhotosNumberString;
            }
        }

        private void UpdateTutorialElements(Task task)
        {
            ComboTutorialFingerGo.SetActive(task.IsTutorial && task.HasCorrectCombo);

            if (task.IsTutorial)
            {
                //highlight first correct photo
                for (int i = 0; i < _photoItems.Count; i++)
                {
                    var photoItem = _photoItems[i];

                    // Only the first unselected correct photo gets the finger.
                    if (!photoItem.TaskPhoto.Selected && photoItem.TaskPhoto.IsCorrect)
                    {
                        photoItem.ShowTutorialFinger();
                        break;
                    }
                }

                // A new punch starts only when no earlier one is still active, so repeated updates
                // do not stack animations. SetLoops(33) ends it after 33 rounds.
                if (task.HasCorrectCombo && (_tutorialComboFingerAnimation == null || !_tutorialComboFingerAnimation.IsActive()))
                {
                    _tutorialComboFingerAnimation = ComboTutorialFingerGo.GetComponent<RectTransform>().DOPunchPosition(new Vector3(-15, -15), 0.7f, 1, 0)
                        .SetLoops(33);
                }
            }
            else
            {
                if (_tutorialComboFingerAnimation != null)
                {
                    // Kill(true) completes the tween first, so the finger is left at its end
                    // position.
                    _tutorialComboFingerAnimation.Kill(true);
                    _tutorialComboFingerAnimation = null;
                }
            }
        }

        public void SetBannerVisibility(bool visible)
        {
            var areAdsDisabled = AdManager.Instance.AreAdsDisabled;
            // The banner is shown only when it is requested and ads are not disabled.
            AdManager.Instance.SetBannerVisibility(areAdsDisabled == false && visible);
        }

        public void UpdateAds()
        {
            var areAdsDisabled = GameViewModel.Instance.AreAdsDisabled;
            if (areAdsDisabled)
            {
                // With ads disabled the content reaches the bottom edge. Otherwise the bottom
                // offset reserves the banner height.
                ContentPanetRt.offsetMin = new Vector2(ContentPanetRt.offsetMin.x, 0);
            }
            else
            {
                ContentPanetRt.offsetMin = new Vector2(ContentPanetRt.offsetMin.x, BannerUtils.GetBannerHeight());
            }
        }

        public void NotifyAboutWrongAnswer()
        {
            lock (_locker)
            {
                if (_wrongAnswerAnimation != null)
                {
                    // Completing the previous shake before starting a new one returns the button
                    // to its end position, so shakes do not build up offsets.
                    _wrongAnswerAnimation.Kill(true);
                }

                _wrongAnswerAnimation = ComboButtonGo.transform.DOShakePosition(0.4f, new Vector3(30, 5), 20, 20, false, true);
            }
        }

        public void RevealPhotosNumberHintUsed()
        {
            SelectedTasksNumberText.gameObject.transform.DOPunchScale(new Vector3(0.4f, 0.4f), 1.2f, 5, 1)
                .SetLoops(3);
        }

        //actions

        public void ScrollPhotoListToTop()
        {
            if (PhotoListScrollbar != null && PhotoListScrollbar.value < 1f)
            {
                // The value is written only when it is below 1.
                PhotoListScrollbar.value = 1f;
            }
        }
    }
}
