using System.Collections.Generic;

namespace FourPics
{
    public class AlbumManager : Singleton<AlbumManager>
    {
        private List<Album> _albums = new List<Album>
        {
            new Album
            {
                Code = "firststeps",
                SourceCode = "FirstSteps",
                FlowType = AlbumFlowType.Powered,
                StarsToUnlock = 0,
                CoinsToUnlock = 0
            },
            new Album
            {
                Code = "mix",
                SourceCode = "Mix",
                FlowType = AlbumFlowType.Random,
                StarsToUnlock = 20,
                CoinsToUnlock = 100
            }
        };

        // GetAlbums loads each album's progress on first use.
        public void Initialize()
        {
            ActualizeAlbums();
        }

        public List<Album> GetAlbums()
        {
            foreach (var album in _albums)
            {
                if (album.Progress == null)
                {
                    album.Progress = AlbumRepository.Instance.GetAlbumProgress(album) ?? new AlbumProgress();
                }
            }
            return _albums;
        }

        // The album of Progress.CurrentAlbumCode, or the first album when none is set.
        public Album GetCurrentAlbum()
        {
            var albums = GetAlbums();
            var currentAlbumCode = ProgressManager.Instance.GetProgress().CurrentAlbumCode;
            foreach (var album in albums)
            {
                if (album.Code.Equals(currentAlbumCode))
                {
                    return album;
                }
            }
            return albums[0];
        }

        public void ActualizeAlbums()
        {
            ActualizeAlbumStates(GetCurrentAlbum().Code);
        }

        // Counts, solves and unlocks every album, and puts a task in play for the named one.
        public void ActualizeAlbumStates(string albumCode)
        {
            // With no album chosen yet, the current album is the first one.
            if (string.IsNullOrEmpty(albumCode))
            {
                albumCode = GetCurrentAlbum().Code;
            }

            var progress = ProgressManager.Instance.GetProgress();
            // Stored first, so that GetPreparedNextTaskForAlbum reads and changes this same object.
            progress.Save();

            foreach (var album in GetAlbums())
            {
                album.Progress.SolvedTasks = CountSolvedTasks(album, progress);
                album.Progress.Solved = album.Progress.SolvedTasks >= album.Size;

                if (progress.SolvedTasks >= album.StarsToUnlock)
                {
                    album.Progress.Unlocked = true;
                }

                if (album.Code.Equals(albumCode) && !album.Progress.Solved && !HasTaskInPlay(album, progress))
                {
                    // A skipped task leaves the solving ones, so the Random flow can offer it again
                    // once nothing else is left.
                    if (progress.SkippedTaskIds.Contains(album.Progress.CurrentTaskId))
                    {
                        progress.SolvingTasksIds.Remove(album.Progress.CurrentTaskId);
                    }

                    var task = TaskManager.Instance.GetPreparedNextTaskForAlbum(album);
                    album.Progress.CurrentTaskId = task != null ? task.Id : 0;
                }

                AlbumRepository.Instance.SaveAlbum(album);
            }

            progress.Save();
        }

        // The current album's task in play is done; ActualizeAlbumStates then prepares the next one.
        public void ProcessSolvedTask()
        {
            var album = GetCurrentAlbum();
            album.Progress.CurrentTaskId = 0;
            album.Progress.SolvedTasks = CountSolvedTasks(album, ProgressManager.Instance.GetProgress());
            AlbumRepository.Instance.SaveAlbum(album);
        }

        public SpendCoinsResult TryUnlockAlbum(Album album)
        {
            var spendCoinsResult = new SpendCoinsResult();

            var progress = ProgressManager.Instance.GetProgress();
            // Positive means the player is short by that many coins.
            var lackingCoins = album.CoinsToUnlock - progress.Coins;

            if (lackingCoins <= 0)
            {
                progress.Coins -= album.CoinsToUnlock;
                progress.Save();

                album.Progress.Unlocked = true;
                AlbumRepository.Instance.SaveAlbum(album);

                spendCoinsResult.HasSpent = true;
            }
            else
            {
                spendCoinsResult.LackingCoins = lackingCoins;
                spendCoinsResult.SuggestedPackage = PurchaseManager.Instance.GetSuggestedPackage(lackingCoins);
            }

            return spendCoinsResult;
        }

        private int CountSolvedTasks(Album album, Progress progress)
        {
            int solvedTasks = 0;
            foreach (var task in TaskImporter.ImportedTasks)
            {
                if (album.SourceCode.Equals(task.SourceCode, System.StringComparison.OrdinalIgnoreCase) &&
                    progress.SolvedTasksIds.Contains(task.Id))
                {
                    solvedTasks++;
                }
            }
            return solvedTasks;
        }

        private bool HasTaskInPlay(Album album, Progress progress)
        {
            var currentTaskId = album.Progress.CurrentTaskId;
            return currentTaskId != 0 &&
                   !progress.SolvedTasksIds.Contains(currentTaskId) &&
                   !progress.SkippedTaskIds.Contains(currentTaskId);
        }
    }
}
