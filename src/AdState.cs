/*
 * Stages of an ad, from idle through showing, or error.
 */
namespace FourPics
{
    public enum AdState
    {
        Idle,
        Requesting,
        WaitingToBeShown,
        Showing,
        Error
    }
}
