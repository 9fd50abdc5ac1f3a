/*
 * Hint costing 30 coins that records the current task's id in the player's list of skipped tasks.
 */
using System;

namespace FourPics
{
    public class SkipTaskHint : Hint
    {
        public override HintType Type => HintType.SkipTask;

        public override int Price => 30;

        public override void Use()
        {
            var currentTask = TaskManager.Instance.GetCurrentTask();
            var progress = ProgressManager.Instance.GetProgress();

            // This check keeps each id in the list at most once; progress is saved either way.
            if (!progress.SkippedTaskIds.Contains(currentTask.Id))
            {
                progress.SkippedTaskIds.Add(currentTask.Id);
            }

            progress.Save();
        }

        /// <summary>
        /// The hint is hidden when the current task is already skipped, or when exactly one task in
        /// the current album is unsolved. For example, with Size 10 and 9 solved, 10 - 9 = 1 hides
        /// it.
        /// </summary>
        public override bool IsHidden
        {
            get
            {
                var isHidden = false;

                var currentAlbum = AlbumManager.Instance.GetCurrentAlbum();
                var progress = ProgressManager.Instance.GetProgress();
                var currentTask = TaskManager.Instance.GetCurrentTask();

                if (currentAlbum.Size - currentAlbum.Progress.SolvedTasks == 1 ||
                    progress.SkippedTaskIds.Contains(currentTask.Id))
                {
                    isHidden = true;
                }
                return isHidden;
            }
        }
    }
}
