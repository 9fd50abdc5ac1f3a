namespace FourPics
{
    public class GameManager : Singleton<GameManager>
    {
        public void PlayAlbum(string albumCode)
        {
            var progress = ProgressManager.Instance.GetProgress();
            progress.CurrentAlbumCode = albumCode;
            progress.Save();

            StartPlaying();
        }

        // Puts a task of the current album in play and opens LevelInfo, or Albums once the album is solved.
        public void StartPlaying()
        {
            AlbumManager.Instance.ActualizeAlbums();

            if (AlbumManager.Instance.GetCurrentAlbum().Progress.Solved)
            {
                NavigationManager.Instance.To(ScreenName.Albums);
            }
            else
            {
                NavigationManager.Instance.To(ScreenName.LevelInfo);
            }
        }

        public bool TryCombo(Task task)
        {
            if (!task.HasCorrectCombo)
            {
                return false;
            }

            TaskManager.Instance.ProcessSolved(task);
            NavigationManager.Instance.To(ScreenName.LevelCompleted);
            return true;
        }

        // hasPassedInterludes: the player has already been through the screens that can come
        // between two levels (the interstitial with RemoveAds, or RateGame).
        public void MoveOn(bool hasPassedInterludes)
        {
            if (!hasPassedInterludes && AdManager.Instance.CanShowInterstitial)
            {
                // The interstitial's end opens RemoveAds, whose Move on comes back here with true.
                AdManager.Instance.ShowInterstitial();
            }
            else if (!hasPassedInterludes && RateManager.Instance.ShouldAskForRate)
            {
                NavigationManager.Instance.To(ScreenName.RateGame);
            }
            else
            {
                StartPlaying();
            }
        }
    }
}
