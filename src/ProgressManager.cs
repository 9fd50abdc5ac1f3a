/*
 * Thin layer over ProgressRepository for loading and saving the player's progress.
 */
namespace FourPics
{
    public class ProgressManager : Singleton<ProgressManager>
    {
        public ProgressManager()
        {

        }

        public Progress GetProgress()
        {
            var progress = ProgressRepository.Instance.GetProgress();
            // When nothing is stored yet, a fresh Progress with a preset coin balance is returned;
            // it is not saved here.
            if (progress == null)
                progress = new Progress() { Coins = 93 };
            return progress;
        }

        public void SaveProgress(Progress progress) => ProgressRepository.Instance.SaveProgress(progress);
    }
}
