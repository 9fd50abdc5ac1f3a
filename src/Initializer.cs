/*
 * Startup component that initializes media and albums and then opens the first screen.
 */
using UnityEngine;

namespace FourPics
{
    public class Initializer : MonoBehaviour
    {
        public void Start() {
            // Media is initialized first, which starts the theme music when music is on.
            MediaManager.Instance.Initialize();
            AlbumManager.Instance.Initialize();

            // When no screen is current yet, navigation shows the chosen screen without animation.
            if (DailyBonusManager.Instance.IsDailyBonusAvailable) {
                NavigationManager.Instance.To(ScreenName.DailyBonus);
            } else {
                NavigationManager.Instance.To(ScreenName.MainMenu);
            }
        }
    }
}
