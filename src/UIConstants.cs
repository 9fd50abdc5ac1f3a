/*
 * Shared UI colours as RGBA floats from 0 to 1, all opaque: an accent, white and mid-grey for
 * image masks, and a green and a red for photos.
 */
using UnityEngine;

namespace FourPics
{
    public static class UIConstants
    {
        public static readonly Color AccentColor = new Color(0.91f, 0.12f, 0.39f, 1f);
        public static readonly Color ImageMaskAvailableColor = new Color(1f, 1f, 1f, 1f);
        public static readonly Color ImageMaskDisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static readonly Color PhotoCorrectedOutColor = new Color(0.3f, 0.69f, 0.31f, 1f);
        public static readonly Color PhotoFakedOutColor = new Color(0.96f, 0.26f, 0.21f, 1f);
    }
}
