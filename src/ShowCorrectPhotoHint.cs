/*
 * Hint costing 25 coins that reveals one right photo of the current task by selecting and locking
 * it. It mirrors RemoveFakePhotoHint.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FourPics
{
    public class ShowCorrectPhotoHint : Hint
    {
        public override HintType Type => HintType.ShowCorrect;

        public override int Price => 25;

        public override bool IsHidden => false;

        public override void Use()
        {
            var currentTask = TaskManager.Instance.GetCurrentTask();
            var possiblePhotos = new List<TaskPhoto>();

            foreach (TaskPhoto photo in currentTask.Progress.TaskPhotos)
            {
                // Locked right photos are skipped, so each use reveals a different photo until
                // none remain.
                if (photo.IsCorrect && !photo.Locked)
                {
                    possiblePhotos.Add(photo);
                }
            }

            // When no unlocked right photo is left, the task stays unchanged and is not saved.
            if (possiblePhotos.Count > 0)
            {
                var randomPhoto = possiblePhotos[Random.Range(0, possiblePhotos.Count)];

                randomPhoto.Selected = true;
                // Locking takes this photo out of later picks by both photo hints, since each of
                // them filters on Locked.
                randomPhoto.Locked = true;

                currentTask.Save();
            }
        }
    }
}
