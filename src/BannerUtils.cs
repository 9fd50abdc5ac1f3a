using UnityEngine;

namespace FourPics
{
    public static class BannerUtils
    {
        private const float CanvasHeight = 1920f;

        // A smart banner is 50 high on screens up to 720 pixels high and 90 above, given here in
        // the units of the 1920-high canvas.
        public static float GetBannerHeight()
        {
            var screenHeight = ScreenUtils.GetScreenHeight();
            var bannerHeight = screenHeight <= 720 ? 50f : 90f;
            return bannerHeight * CanvasHeight / screenHeight;
        }
    }
}
