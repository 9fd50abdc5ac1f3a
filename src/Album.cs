/*
 * Describes one album and derives its size, its labels and its pictures from the imported tasks
 * and its stored progress.
 */
using System;
using UnityEngine;

namespace FourPics
{
    public class Album
    {
        public string Code { get; set; }

        // The Task.SourceCode of the tasks that the album plays.
        public string SourceCode { get; set; }

        public AlbumFlowType FlowType { get; set; }

        public int StarsToUnlock { get; set; }

        public int CoinsToUnlock { get; set; }

        public AlbumProgress Progress { get; set; }

        /// <summary>
        /// Recounted on every read by scanning all imported tasks for a case-insensitive SourceCode
        /// match.
        /// </summary>
        public int Size
        {
            get
            {
                int size = 0;
                foreach (var task in TaskImporter.ImportedTasks)
                {
                    if (SourceCode.Equals(task.SourceCode, StringComparison.OrdinalIgnoreCase))
                    {
                        size++;
                    }
                }
                return size;
            }
        }

        /// <summary>
        /// Progress must be set first; AlbumManager.GetAlbums does that.
        /// </summary>
        public bool CanBePlayed => Progress.Unlocked && !Progress.Solved;

        /// <summary>
        /// For example, 3 solved of 10 gives "3/10".
        /// </summary>
        public string SolvedTasksString => string.Format("{0}/{1}", Progress.SolvedTasks, Size);

        /// <summary>
        /// The level after the solved ones: with 3 solved, level 4.
        /// </summary>
        public string CurrentLevelString => LocalizationManager.Instance.GetCurrentLevelString(Progress.SolvedTasks + 1);

        public Sprite Cover => ResourceManager.Instance.GetAlbumCover(Code);

        public Sprite Icon => ResourceManager.Instance.GetAlbumIcon(Code);
    }
}
