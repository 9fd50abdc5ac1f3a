/*
 * Grants a one-time reward for sharing: the first call opens the share URL and adds 30 coins to
 * the saved progress.
 */
using UnityEngine;

namespace FourPics
{
    public class ShareManager : Singleton<ShareManager>
    {
        public bool Share()
        {
            var hasShared = HasShared;
            if (!hasShared)
            {
                // The flag is stored before the coins are added, so any later call sees HasShared
                // and grants nothing.
                ShareRepository.Instance.Share();

                Application.OpenURL(GameConstants.ShareUrl);

                var progress = ProgressManager.Instance.GetProgress();
                progress.Coins += 30;
                progress.Save();

                hasShared = true;
            }
            // Returns true both for a share made now and for one made earlier.
            return hasShared;
        }

        public bool HasShared => ShareRepository.Instance.HasShared;
    }
}
