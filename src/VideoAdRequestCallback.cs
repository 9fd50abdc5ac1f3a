/*
 * Passes rewarded video request outcomes to AdManager: an available video is stored, and an
 * unavailable one clears the stored video and sets the Error state.
 */
using FyberPlugin;

namespace FourPics
{
    public class VideoAdRequestCallback : RequestCallback
    {
        public void OnAdAvailable(Ad videoAd) {
            if (videoAd.AdFormat == AdFormat.REWARDED_VIDEO) {
                AdManager.Instance.SetVideoAd(videoAd);
            }
        }

        public void OnAdNotAvailable(AdFormat adFormat) {
            if (adFormat == AdFormat.REWARDED_VIDEO) {
                AdManager.Instance.SetVideoAd(null);
                AdManager.Instance.UpdateVideoAdState(AdState.Error);
            }
        }

        /// <summary>
        /// Any request error sets the video state to Error, whatever the ad format.
        /// </summary>
        public void OnRequestError(RequestError error) {
            AdManager.Instance.UpdateVideoAdState(AdState.Error);
        }
    }
}
