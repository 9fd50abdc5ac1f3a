/*
 * Names the four kinds of hint that a Hint reports through Type.
 */
namespace FourPics
{
    public enum HintType
    {
        RemoveFake,
        RevealPhotosNumber,
        ShowCorrect,
        SkipTask
    }
}
