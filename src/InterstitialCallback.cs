using FyberPlugin;

namespace FourPics
{
    public class InterstitialCallback : AdCallback
    {
        public void OnAdStarted(Ad ad) {
            Singleton<MediaManager>.Instance.PauseMusic();

            if (ad.AdFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.OnInterstitialStarted(ad);
            }
        }

        public void OnAdFinished(AdResult result) {
            Singleton<MediaManager>.Instance.ResumeMusic();

            if (result.AdFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.UpdateInterstitialAdState(AdState.Idle);
                AdManager.Instance.RequestInterstitial();

                Singleton<NavigationManager>.Instance.To(ScreenName.RemoveAds);
            }
        }
    }
}
