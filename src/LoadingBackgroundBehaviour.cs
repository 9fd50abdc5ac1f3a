/*
 * Picks one of three background sprites by the UI bundle variant that BundlePicker chooses for the
 * current resolution, and sets it on this object's Image at Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class LoadingBackgroundBehaviour : MonoBehaviour
    {
        public Sprite LDBackground;
        public Sprite MDBackground;
        public Sprite HDBackground;

        private void Start()
        {
            Sprite spriteToShow = null;

            var variant = BundlePicker.GetSuitableUIBundleVariantForCurrentResolution();
            // A variant other than LD, MD or HD leaves the sprite null, so the Image gets no
            // sprite.
            switch (variant)
            {
                case BundleVariant.LD:
                    spriteToShow = LDBackground;
                    break;
                case BundleVariant.MD:
                    spriteToShow = MDBackground;
                    break;
                case BundleVariant.HD:
                    spriteToShow = HDBackground;
                    break;
            }

            GetComponent<Image>().sprite = spriteToShow;
        }
    }
}
