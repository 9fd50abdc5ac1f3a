/*
 * Renders one task photo: its texture in a Shapes2D shape, an outline and mask colour for its
 * state, and icons for corrected or faked-out photos. UpdateRender compares the incoming photo
 * with the one stored from the previous call. This lets it skip resetting the texture and pulse
 * the item when the same photo becomes locked. Clicks forward the stored photo to GameViewModel.
 */
using UnityEngine;
using UnityEngine.UI;
using Shapes2D;
using DG.Tweening;

namespace FourPics
{
    public class PhotoItem : MonoBehaviour
    {
        const float _borderWidth = 0.07f;

        public Shape Image;

        public Image PhotoItemImage;
       
        public GameObject TutorialFingerGo;
        public GameObject CorrectedOutIconGo;
        public GameObject FakedOutIconGo;

        public TaskPhoto TaskPhoto
        {
            get
            {
                return taskPhoto;
            }
        }

        private TaskPhoto taskPhoto;

        private Tween _tutorialAnimation;

        public void ShowTutorialFinger()
        {
            TutorialFingerGo.SetActive(true);
            // Loops 33 times at 0.7 s each, so the finger pulses for about 23 seconds unless
            // UpdateRender stops it.
            _tutorialAnimation = TutorialFingerGo.GetComponent<RectTransform>().DOPunchPosition(new Vector3(-15, 15),
                                                         0.7f, 1, 0f)
                                                     .SetLoops(33);
        }

        public void UpdateRender(TaskPhoto taskPhoto)
        {
            // A null photo leaves everything as it was, including a running finger animation.
            if (taskPhoto == null) return;

            TutorialFingerGo.SetActive(false);
            if (_tutorialAnimation != null)
            {
                // Kill(true) completes the punch first, so the finger is left at its resting
                // position.
                _tutorialAnimation.Kill(true);
                _tutorialAnimation = null;
            }

            // The texture is swapped only for a new photo id; repeated renders of the same photo
            // keep it.
            if (this.taskPhoto == null || this.taskPhoto.Id != taskPhoto.Id)
            {
                Image.settings.fillTexture = taskPhoto.Sprite.texture;
            }

            // Pulses three times only when the same photo turns from unlocked to locked.
            if (this.taskPhoto != null && this.taskPhoto.Id == taskPhoto.Id && !this.taskPhoto.Locked && taskPhoto.Locked)
            {
                gameObject.transform.DOPunchScale(new Vector3(0.2f, 0.2f), 0.7f, 3, 1f).SetLoops(3);
            }

            this.taskPhoto = taskPhoto;

            // States are checked in order, so a photo that is both CorrectedOut and Selected shows
            // the corrected style.
            if (taskPhoto.CorrectedOut)
            {
                Image.settings.outlineSize = _borderWidth;
                Image.settings.outlineColor = UIConstants.PhotoCorrectedOutColor;
                PhotoItemImage.color = UIConstants.ImageMaskDisabledColor;
                CorrectedOutIconGo.SetActive(true);
                FakedOutIconGo.SetActive(false);
            }
            else if (taskPhoto.FakedOut)
            {
                Image.settings.outlineSize = _borderWidth;
                Image.settings.outlineColor = UIConstants.PhotoFakedOutColor;
                PhotoItemImage.color = UIConstants.ImageMaskDisabledColor;
                CorrectedOutIconGo.SetActive(false);
                FakedOutIconGo.SetActive(true);
            }
            else if (taskPhoto.Selected)
            {
                Image.settings.outlineSize = _borderWidth;
                Image.settings.outlineColor = UIConstants.AccentColor;
                PhotoItemImage.color = UIConstants.ImageMaskAvailableColor;
                CorrectedOutIconGo.SetActive(false);
                FakedOutIconGo.SetActive(false);
            }
            else
            {
                // The outline colour is left as it was; a zero size hides it.
                Image.settings.outlineSize = 0f;
                PhotoItemImage.color = UIConstants.ImageMaskAvailableColor;
                CorrectedOutIconGo.SetActive(false);
                FakedOutIconGo.SetActive(false);
            }

        }

        public void HandleClick()
        {
            GameViewModel.Instance.HandleClick(TaskPhoto);
        }
    }
}
