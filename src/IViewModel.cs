/*
 * Contract for a view model tied to one ScreenName, with refresh and back handling.
 */
namespace FourPics
{
    public interface IViewModel
    {
        ScreenName ScreenName { get; }

        bool SaveInPrevious { get; }

        void Refresh();

        void HandleBack();
    }
}
