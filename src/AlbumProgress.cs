using System;

namespace FourPics
{
    [Serializable]
    public class AlbumProgress
    {
        public bool Unlocked;
        public bool Solved;
        public int SolvedTasks;
        // 0 while no task of the album is in play.
        public int CurrentTaskId;
    }
}
