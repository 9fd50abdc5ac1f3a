/*
 * Declares a single Refresh method for objects that can be refreshed.
 */
namespace FourPics
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
