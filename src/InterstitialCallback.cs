/*
 * Reacts to ad playback events. Music pauses while any ad plays and resumes afterwards; a finished
 * interstitial resets the interstitial state, requests the next one and opens the remove-ads
 * screen.
 */
using FyberPlugin;

namespace FourPics
{
    public class InterstitialCallback : AdCallback
    {
        public void OnAdStarted(Ad ad) {
            MediaManager.Instance.PauseMusic();

            // Only interstitials are reported to AdManager, but music pauses for every ad format.
            if (ad.AdFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.OnInterstitialStarted(ad);
            }
        }

        public void OnAdFinished(AdResult result) {
            MediaManager.Instance.ResumeMusic();

            if (result.AdFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.UpdateInterstitialAdState(AdState.Idle);
                AdManager.Instance.RequestInterstitial();

                NavigationManager.Instance.To(ScreenName.RemoveAds);
            }
        }
    }
}
