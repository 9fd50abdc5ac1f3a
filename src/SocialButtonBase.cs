/*
 * A base for buttons that dim when unavailable: every 15 seconds of game time it asks the
 * subclass's IsAvailable, then tints the button image, text and icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public abstract class SocialButtonBase: MonoBehaviour
    {
        private int _checkIntervalSeconds = 15;

        public Image ButtonImage;
        public Text Text;
        public Image Icon;

        protected abstract bool IsAvailable { get; }

        private float _nextCheckTime = 0;

        public void Update()
        {
            if (Time.time < _nextCheckTime)
                return;
            // Counted from the previous check, not from now, so checks fall at 0, 15 and 30 s of
            // Time.time.
            _nextCheckTime += _checkIntervalSeconds;
            var color = IsAvailable
                ? UIConstants.ImageMaskAvailableColor
                : UIConstants.ImageMaskDisabledColor;
            ButtonImage.color = color;
            Text.color = color;
            Icon.color = color;
        }
    }
}
