/*
 * Passes the results of a banner ad request on to AdManager.
 */
using FyberPlugin;

namespace FourPics
{
    public class BannerAdRequestCallback : RequestCallback
    {
        public void OnAdAvailable(Ad ad)
        {
            if (ad.AdFormat == AdFormat.BANNER)
            {
                // Only banner ads are handed over; other formats are ignored.
                AdManager.Instance.SetBannerAd(ad as BannerAd);
            }
        }

        public void OnAdNotAvailable(AdFormat adFormat)
        {
            if (adFormat == AdFormat.BANNER)
            {
                AdManager.Instance.SetBannerAd(null);
                AdManager.Instance.UpdateBannerAdState(AdState.Error);
            }
        }

        public void OnRequestError(RequestError error)
        {
            // Any request error marks the banner as failed, whatever the format.
            AdManager.Instance.UpdateBannerAdState(AdState.Error);
        }
    }
}
