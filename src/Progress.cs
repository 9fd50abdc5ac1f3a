/*
 * Serializable record of the player's coins, task id lists and current album code, written back
 * through ProgressManager when Save is called.
 */
using System;
using System.Collections.Generic;

namespace FourPics
{
    [Serializable]
    public class Progress 
    {
        public int Coins;
        public List<int> SolvedTasksIds;
        public List<int> SolvingTasksIds;
        public List<int> SkippedTaskIds;
        public string CurrentAlbumCode;

        /// <summary>
        /// The lists start empty, so a new Progress can be read and appended to without null
        /// checks.
        /// </summary>
        public Progress()
        {
            SolvedTasksIds = new List<int>();
            SolvingTasksIds = new List<int>();
            SkippedTaskIds = new List<int>();
        }

        public int SolvedTasks => SolvedTasksIds.Count;

        public void Save()
        {
            ProgressManager.Instance.SaveProgress(this);
        }

    }
}
