/*
 * Pauses music while a video ad plays; afterwards it resumes the music, sets the video state to
 * Idle, rewards the user and requests the next video.
 */
using FyberPlugin;

namespace FourPics
{
    public class VideoCallback : AdCallback
    {
        public void OnAdStarted(Ad ad) {
            MediaManager.Instance.PauseMusic();
            AdManager.Instance.OnVideoAdStarted(ad);
        }

        public void OnAdFinished(AdResult result) {
            MediaManager.Instance.ResumeMusic();
            AdManager.Instance.UpdateVideoAdState(AdState.Idle);

            // The reward of 2 is given only for a rewarded video that finished with OK status, but
            // the next video is requested in every case.
            if (result.AdFormat == AdFormat.REWARDED_VIDEO && result.Status == AdStatus.OK) {
                AdManager.Instance.RewardUser(2);
            }

            AdManager.Instance.RequestVideoAd();
        }
    }
}
