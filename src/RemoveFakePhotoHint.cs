/*
 * Hint costing 10 coins that takes one wrong photo out of the current task by deselecting and
 * locking it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FourPics
{
    public class RemoveFakePhotoHint : Hint
    {
        public override HintType Type => HintType.RemoveFake;

        public override int Price => 10;

        public override bool IsHidden => false;

        public override void Use()
        {
            var currentTask = TaskManager.Instance.GetCurrentTask();
            var possiblePhotos = new List<TaskPhoto>();

            // Only wrong photos that are not yet locked qualify, so repeated uses never pick the
            // same photo twice.
            foreach (TaskPhoto photo in currentTask.Progress.TaskPhotos)
            {
                if (!photo.IsCorrect && !photo.Locked)
                {
                    possiblePhotos.Add(photo);
                }
            }

            // When every wrong photo is already locked, nothing changes and the task is not saved.
            if (possiblePhotos.Count > 0)
            {
                // Unity's integer Random.Range excludes its upper bound, so the index stays inside
                // the list.
                var randomPhoto = possiblePhotos[Random.Range(0, possiblePhotos.Count)];

                randomPhoto.Selected = false;
                randomPhoto.Locked = true;

                currentTask.Save();
            }
            
        }
    }
}
