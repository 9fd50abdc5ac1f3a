/*
 * Passes interstitial request outcomes to AdManager: an available interstitial is stored, and an
 * unavailable one clears the stored ad and sets the Error state.
 */
using FyberPlugin;

namespace FourPics
{
    public class InterstitialRequestCallback : RequestCallback
    {
        public void OnAdAvailable(Ad ad) {
            if (ad.AdFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.SetInterstitialAd(ad);
            }
        }

        public void OnAdNotAvailable(AdFormat adFormat) {
            if (adFormat == AdFormat.INTERSTITIAL) {
                AdManager.Instance.SetInterstitialAd(null);
                AdManager.Instance.UpdateInterstitialAdState(AdState.Error);
            }
        }

        /// <summary>
        /// Any request error sets the interstitial state to Error, whatever the ad format.
        /// </summary>
        public void OnRequestError(RequestError error) {
            AdManager.Instance.UpdateInterstitialAdState(AdState.Error);
        }
    }
}
