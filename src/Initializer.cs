using UnityEngine;

namespace FourPics
{
    public class Initializer : MonoBehaviour
    {
        public void Start() {
            Singleton<MediaManager>.Instance.Initialize();
            Singleton<AlbumManager>.Instance.Initialize();

            if (Singleton<DailyBonusManager>.Instance.IsDailyBonusAvailable) {
                Singleton<NavigationManager>.Instance.To(ScreenName.DailyBonus);
            } else {
                Singleton<NavigationManager>.Instance.To(ScreenName.MainMenu);
            }
        }
    }
}
