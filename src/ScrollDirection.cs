/*
 * The two directions a scroll can take: left or right.
 */
namespace FourPics
{
    public enum ScrollDirection
    {
        Left,
        Right
    }
}
