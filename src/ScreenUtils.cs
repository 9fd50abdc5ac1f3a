/*
 * Static wrappers that return the current screen width and height in pixels from Unity's Screen.
 */
using UnityEngine;

namespace FourPics
{
    public static class ScreenUtils
    {
        public static int GetScreenWidth()
        {
            return Screen.width;
        }

        public static int GetScreenHeight()
        {
            return Screen.height;
        }
    }
}
