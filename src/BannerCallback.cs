using FyberPlugin;

namespace FourPics
{
    public class BannerCallback : BannerAdCallback
    {
        public void OnAdLoaded(BannerAd ad)
        {
            AdManager.Instance.UpdateBannerAdState(AdState.Showing);
        }

        // The Error state lets a later tick request another banner.
        public void OnAdError(BannerAd ad, string error)
        {
            AdManager.Instance.UpdateBannerAdState(AdState.Error);
        }
    }
}
