/*
 * Describes one puzzle and builds its photo set. Initialize draws random counts of right and wrong
 * photos to drop. It removes that many from shuffled pools that exclude the always-shown ids, then
 * adds those ids back to the pool matching their group. The result is stored as shuffled TaskPhoto
 * entries in a new TaskProgress. HasCorrectCombo and SelectedPhotosNumberString then read those
 * entries, and Save hands the task to TaskManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FourPics
{
    public class Task
    {
        public Task()
        {
        }

        public int Id { get; set; }
        public string SourceCode { get; set; }
        public List<int> CorrectPhotoIds { get; set; }
        public List<int> FakePhotoIds { get; set; }
        public List<int> AlwaysPhotoIds { get; set; }
        public int CorrectToRemoveMin { get; set; }
        public int CorrectToRemoveMax { get; set; }
        public int FakeToRemoveMin { get; set; }
        public int FakeToRemoveMax { get; set; }
        public string Content => LocalizationManager.Instance.GetTaskContent(Id);
        public TaskProgress Progress { get; set; }
        /// <summary>
        /// Read from the player's shared progress, not from this task's own Progress.
        /// </summary>
        public bool IsSolved => ProgressManager.Instance.GetProgress().SolvedTasksIds.Contains(Id);
        /// <summary>
        /// True only for the task whose Id is 1.
        /// </summary>
        public bool IsTutorial => Id == 1;

        /// <summary>
        /// Computed anew on each access from the two id lists.
        /// </summary>
        private List<int> CorrectPhotoIdsExceptAlways => CollectionUtils.Except<int>(CorrectPhotoIds, AlwaysPhotoIds);
        private List<int> FakePhotoIdsExceptAlways => CollectionUtils.Except<int>(FakePhotoIds, AlwaysPhotoIds);
        public bool HasCorrectCombo
        {
            get
            {
                bool hasCorrectCombo = true;

                // Before Initialize has built Progress, the task never counts as solved this way.
                if (Progress == null || Progress.TaskPhotos == null)
                {
                    return false;
                }

                // Every photo must be correctly selected. An empty photo list skips the loop and
                // returns true.
                foreach (TaskPhoto taskPhoto in Progress.TaskPhotos)
                {
                    if (!taskPhoto.CorrectlySelected)
                    {
                        hasCorrectCombo = false;
                        break;
                    }
                }

                return hasCorrectCombo;
            }
        }
        /// <summary>
        /// Gives the selected count over the right-photo count; two selected photos among four
        /// right ones yield 2/4. Progress must be set first, as Initialize does.
        /// </summary>
        public string SelectedPhotosNumberString
        {
            get
            {
                var numberString = "{0}/{1}";
                var selectedPhotosNumber = 0;
                var correctPhotosNumber = 0;

                foreach (TaskPhoto taskPhoto in Progress.TaskPhotos)
                {
                    // Selected wrong photos count too, so the first number can exceed the second.
                    if (taskPhoto.Selected)
                    {
                        selectedPhotosNumber++;
                    }

                    if (taskPhoto.IsCorrect)
                    {
                        correctPhotosNumber++;
                    }
                }

                return string.Format(numberString, selectedPhotosNumber, correctPhotosNumber);
            }
        }

        public void Save()
        {
            TaskManager.Instance.SaveTask(this);
        }

        /// <summary>
        /// Replaces any existing Progress, so earlier selections and locks are lost.
        /// </summary>
        public void Initialize()
        {
            Progress = new TaskProgress();
            // Each drawn count must not exceed the number of non-always photos in its group, or
            // RemoveRange throws ArgumentException.
            int correctNumberToRemove = CollectionUtils.GetRandomBetween(CorrectToRemoveMin, CorrectToRemoveMax);
            int fakeNumberToRemove = CollectionUtils.GetRandomBetween(FakeToRemoveMin, FakeToRemoveMax);
            List<int> correctPhotoIdPool = new List<int>();
            List<int> fakePhotoIdPool = new List<int>();

            if (correctNumberToRemove > 0)
            {
                // Example: right ids 1 to 5 with id 1 always shown leaves 2, 3, 4, 5. Drawing 2
                // shuffles them and drops the first two, so two random ids survive. Id 1 is added
                // back below, giving three right photos.
                correctPhotoIdPool = CollectionUtils.ShuffleList(CorrectPhotoIdsExceptAlways);
                correctPhotoIdPool.RemoveRange(0, correctNumberToRemove);
            }
            else
            {
                // With nothing to remove, the whole non-always group is used in its given order.
                correctPhotoIdPool = CorrectPhotoIdsExceptAlways;
            }

            if (fakeNumberToRemove > 0)
            {
                fakePhotoIdPool = CollectionUtils.ShuffleList(FakePhotoIdsExceptAlways);
                fakePhotoIdPool.RemoveRange(0, fakeNumberToRemove);
            }
            else
            {
                fakePhotoIdPool = FakePhotoIdsExceptAlways;
            }

            // Always-shown ids were kept out of removal, so each one is restored here. It goes to
            // the right pool if listed as right, otherwise to the wrong pool if listed as wrong.
            // An id in neither list is dropped.
            foreach (int alwaysId in AlwaysPhotoIds)
            {
                bool isFound = false;

                foreach (int correctId in CorrectPhotoIds)
                {
                    if (alwaysId == correctId)
                    {
                        correctPhotoIdPool.Add(alwaysId);
                        isFound = true;
                        break;
                    }
                }

                if (!isFound)
                {
                    foreach (int fakeId in FakePhotoIds)
                    {
                        if (alwaysId == fakeId)
                        {
                            fakePhotoIdPool.Add(alwaysId);
                            break;
                        }
                    }
                }
            }

            // Pool membership becomes IsCorrect, which later drives the hint choices and the
            // counts above.
            foreach (int photoId in correctPhotoIdPool)
            {
                Progress.TaskPhotos.Add(new TaskPhoto { Id = photoId, IsCorrect = true });
            }

            foreach (int photoId in fakePhotoIdPool)
            {
                Progress.TaskPhotos.Add(new TaskPhoto { Id = photoId, IsCorrect = false });
            }

            // Right and wrong photos were appended group by group, so without this shuffle their
            // order would show which is which.
            CollectionUtils.ShuffleList<TaskPhoto>(Progress.TaskPhotos);
        }
    }
}
