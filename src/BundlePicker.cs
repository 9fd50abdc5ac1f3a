/*
 * Chooses asset bundle variants from the current screen size: UI variants by screen height and
 * photo variants by screen width, each through fixed thresholds.
 */
using UnityEngine;

namespace FourPics
{
    public class BundlePicker
    {
        public static BundleVariant GetSuitableUIBundleVariantForCurrentResolution() {
            var screenHeight = ScreenUtils.GetScreenHeight();
            BundleVariant bundleVariant;

            // Heights up to 854 give LD, up to 2000 give MD, and anything larger gives HD; e.g.
            // 1080 gives MD and 854 gives LD.
            if (screenHeight <= 854) {
                bundleVariant = BundleVariant.LD;
            } else if (screenHeight <= 2000) {
                bundleVariant = BundleVariant.MD;
            } else {
                bundleVariant = BundleVariant.HD;
            }

            return bundleVariant;
        }

        public static BundleVariant GetSuitablePhotosBundleVariantForCurrentResolution() {
            var screenWidth = ScreenUtils.GetScreenWidth();
            BundleVariant bundleVariant;

            // Widths up to 500 give LD and anything wider gives MD; this method never returns HD.
            if (screenWidth <= 500) {
                bundleVariant = BundleVariant.LD;
            } else {
                bundleVariant = BundleVariant.MD;
            }

            return bundleVariant;
        }
    }
}
