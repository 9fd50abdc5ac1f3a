/*
 * Hint costing 30 coins that sets a per-task flag on the current task and saves the task.
 */
using System;
using Random = UnityEngine.Random;

namespace FourPics
{
    public class RevealPhotosNumberHint : Hint
    {
        public override HintType Type => HintType.RevealPhotosNumber;

        public override int Price => 30;

        /// <summary>
        /// The hint becomes hidden once the flag is set, so TryUseHint will not charge for it a
        /// second time on the same task.
        /// </summary>
        public override bool IsHidden => TaskManager.Instance.GetCurrentTask().Progress.RevealPhotosNumberHintUsed;

        public override void Use()
        {
            Task currentTask = TaskManager.Instance.GetCurrentTask();
            currentTask.Progress.RevealPhotosNumberHintUsed = true;
            currentTask.Save();
        }
    }
}
