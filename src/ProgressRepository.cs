/*
 * Stores the single Progress object under one fixed key through RepositoryBase.
 */
using System;

namespace FourPics
{
    public class ProgressRepository : RepositoryBase<ProgressRepository>
    {
        private const String ProgressKey = "st2-progress";

        public ProgressRepository()
        {
        }

        public Progress GetProgress() => Get<Progress>(ProgressKey);

        public void SaveProgress(Progress progress)
        {
            Save(progress, ProgressKey);
            // Each save is committed at once, so callers of SaveProgress need no separate commit
            // step.
            CommitChanges();
        }
    }
}
