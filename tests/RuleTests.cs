/*
 * Calls the game's managers and task code directly once the scenes have started. It checks the
 * rules the job tests rely on: photo picking, the order tasks are offered in, package suggestions,
 * hint charges, bundle choice by screen size, navigation history, the daily bonus timer and the
 * album carousel. The tests change the saved progress in place and then ask the managers again, so
 * each result depends on that shared state.
 */
using System.Collections.Generic;
using System.Linq;
using FourPics.Player;
using UnityEngine;
using Xunit;

namespace FourPics.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, called on the game's own classes in the started scenes.
    /// </summary>
    public class RuleTests : PlayerTest
    {
        /// <summary>
        /// Ids of the imported tasks with the given source code, in import order; the flow tests
        /// rely on that order.
        /// </summary>
        private static List<int> TaskIds(string sourceCode) => TaskImporter.ImportedTasks.Where(task => task.SourceCode == sourceCode).Select(task => task.Id).ToList();

        [Fact]
        public void TaskInitializeRemovesWithinItsRangesAndKeepsTheAlwaysShownIds()
        {
            // Photo picking is random, so twenty runs give it room to break the ranges.
            for (int run = 0; run < 20; run++)
            {
                // The checks below expect two or three correct photos including 1, and exactly two
                // fakes including 5. Id 42 is in neither list, so the subset checks keep it out.
                var task = TaskImporter.T(999, "Test", 1, 2, 2, 2).Correct(1, 2, 3, 4).Fake(5, 6, 7, 8).Always(1, 5, 42);
                task.Initialize();

                var correct = task.Progress.TaskPhotos.Where(photo => photo.IsCorrect).Select(photo => photo.Id).ToList();
                var fake = task.Progress.TaskPhotos.Where(photo => !photo.IsCorrect).Select(photo => photo.Id).ToList();
                Assert.InRange(correct.Count, 2, 3);
                Assert.Contains(1, correct);
                Assert.Subset(new HashSet<int>(task.CorrectPhotoIds), new HashSet<int>(correct));
                Assert.Equal(2, fake.Count);
                Assert.Contains(5, fake);
                Assert.Subset(new HashSet<int>(task.FakePhotoIds), new HashSet<int>(fake));
            }
        }

        [Fact]
        public void PoweredFlowWalksTheImportOrderPastSkipsThenFallsBackToASkippedTask()
        {
            var album = AlbumManager.Instance.GetAlbums()[0];
            var progress = ProgressManager.Instance.GetProgress();
            var ids = TaskIds(album.SourceCode);
            // Album 0's import order starts 1, 8, 4, and each skip moves the next pick one step
            // further along it.
            Assert.Equal(new[] { 1, 8, 4 }, ids.Take(3));

            progress.SkippedTaskIds.Add(1);
            Assert.Equal(8, TaskManager.Instance.GetPreparedNextTaskForAlbum(album).Id);
            progress.SkippedTaskIds.Add(8);
            Assert.Equal(4, TaskManager.Instance.GetPreparedNextTaskForAlbum(album).Id);

            // With every task but 1 and 8 solved and both of those skipped, the pick falls back to
            // skipped task 1 and marks it as being solved.
            progress.SolvedTasksIds.AddRange(ids.Skip(2));
            album.Progress.SolvedTasks = ids.Count - 2;
            Assert.Equal(1, TaskManager.Instance.GetPreparedNextTaskForAlbum(album).Id);
            Assert.Contains(1, progress.SolvingTasksIds);
        }

        [Fact]
        public void RandomFlowOffersTasksNotYetAttemptedBeforeSkippedOnes()
        {
            // The album's last three tasks are set up as skipped, being solved and untouched, with
            // all the others solved.
            var album = AlbumManager.Instance.GetAlbums()[1];
            var progress = ProgressManager.Instance.GetProgress();
            var ids = TaskIds(album.SourceCode);
            progress.SolvedTasksIds.AddRange(ids.Take(ids.Count - 3));
            progress.SkippedTaskIds.Add(ids[ids.Count - 3]);
            progress.SolvingTasksIds.Add(ids[ids.Count - 2]);

            // The untouched task comes first, then the skipped one, then nothing, and the task in
            // SolvingTasksIds is never offered. The second call returns something else with the
            // same inputs, so the first pick changes the progress the second one reads.
            Assert.Equal(ids[ids.Count - 1], TaskManager.Instance.GetPreparedNextTaskForAlbum(album).Id);
            Assert.Equal(ids[ids.Count - 3], TaskManager.Instance.GetPreparedNextTaskForAlbum(album).Id);
            Assert.Null(TaskManager.Instance.GetPreparedNextTaskForAlbum(album));
        }

        [Fact]
        public void PurchaseManagerSuggestsTheFirstPackageThatCoversTheLackAndKnowsTheCheapest()
        {
            var purchaseManager = PurchaseManager.Instance;

            // A lack of 7 fits the 50 package and 51 needs the 200 one, while 5000, beyond every
            // package, still gets 1500; the cheapest package is the 50 one.
            Assert.Equal(50, purchaseManager.GetSuggestedPackage(7).CoinsReward);
            Assert.Equal(200, purchaseManager.GetSuggestedPackage(51).CoinsReward);
            Assert.Equal(1500, purchaseManager.GetSuggestedPackage(5000).CoinsReward);
            Assert.Equal(50, purchaseManager.GetCheapestPackage().CoinsReward);
        }

        [Fact]
        public void TryUseHintSpendsOnlyOnAShownHintThatTheCoinsCover()
        {
            var task = TaskManager.Instance.GetCurrentTask();
            var reveal = HintManager.Instance.GetHint(HintType.RevealPhotosNumber);

            // A new profile's 93 coins pay the reveal hint's 30, leaving 63, and the task records
            // the hint as used.
            Assert.True(HintManager.Instance.TryUseHint(reveal).HasSpent);
            Assert.Equal(63, ProgressManager.Instance.GetProgress().Coins);
            Assert.True(TaskManager.Instance.GetCurrentTask().Progress.RevealPhotosNumberHintUsed);

            // A second use finds the hint no longer shown, so nothing is spent and no package is
            // suggested.
            var hidden = HintManager.Instance.TryUseHint(reveal);
            Assert.False(hidden.HasSpent);
            Assert.Null(hidden.SuggestedPackage);
            Assert.Equal(63, ProgressManager.Instance.GetProgress().Coins);

            // At 20 coins, show correct (25) fails for a lack of 5, which picks the package; the
            // coins are unchanged and no photo gets locked.
            var progress = ProgressManager.Instance.GetProgress();
            progress.Coins = 20;
            progress.Save();
            var lacking = HintManager.Instance.TryUseHint(HintManager.Instance.GetHint(HintType.ShowCorrect));
            Assert.False(lacking.HasSpent);
            Assert.Equal(PurchaseManager.Instance.GetSuggestedPackage(5), lacking.SuggestedPackage);
            Assert.Equal(20, ProgressManager.Instance.GetProgress().Coins);
            Assert.DoesNotContain(TaskManager.Instance.GetCurrentTask().Progress.TaskPhotos, photo => photo.Locked);
        }

        [Fact]
        public void BundlePickerChoosesTheVariantsByScreenSize()
        {
            // UI and photos change variant at different sizes: 500 by 855 gives MD UI but LD
            // photos, and 1440 by 2001 gives HD UI with MD photos.
            var sizes = new[] { (480, 854), (500, 855), (501, 2000), (1440, 2001) };
            var variants = sizes.Select(size =>
            {
                Engine.SetScreenSize(size.Item1, size.Item2);
                return (BundlePicker.GetSuitableUIBundleVariantForCurrentResolution(), BundlePicker.GetSuitablePhotosBundleVariantForCurrentResolution());
            }).ToList();

            Assert.Equal(new[] { (BundleVariant.LD, BundleVariant.LD), (BundleVariant.MD, BundleVariant.LD), (BundleVariant.MD, BundleVariant.MD), (BundleVariant.HD, BundleVariant.MD) }, variants);
        }

        [Fact]
        public void NavigationKeepsOnlyScreensThatSaveInPreviousAndPopsThemOnBack()
        {
            var navigationManager = NavigationManager.Instance;
            // The daily bonus is not kept as a previous screen, so the main menu starts with none.
            Do("DailyBonusViewModel.NavigateBack");
            Assert.Equal(ScreenName.MainMenu, Screen);
            Assert.Equal(ScreenName.NotSet, navigationManager.PreviousScreenName);

            // Opening the shop from albums records albums as previous. Leaving the shop pops it,
            // so the main menu, recorded when albums opened, is previous again.
            Do("MainMenuViewModel.Play", "AlbumsViewModel.ToShop");
            Assert.Equal(ScreenName.Albums, navigationManager.PreviousScreenName);
            Do("ShopViewModel.NavigateBack");
            Assert.Equal(ScreenName.Albums, Screen);
            Assert.Equal(ScreenName.MainMenu, navigationManager.PreviousScreenName);

            // Going to the main menu with the gift untaken shows the bonus, and its back returns
            // to albums with the main menu still previous.
            Do("AlbumsViewModel.ToMainMenu", "DailyBonusViewModel.TakeGift", "DailyBonusViewModel.NavigateBack");
            Assert.Equal(ScreenName.Albums, Screen);
            Assert.Equal(ScreenName.MainMenu, navigationManager.PreviousScreenName);
        }

        [Fact]
        public void DailyBonusComesBackAfterADay()
        {
            Do("DailyBonusViewModel.TakeGift");
            Assert.False(DailyBonusManager.Instance.IsDailyBonusAvailable);
            Assert.True(DailyBonusManager.Instance.GetDailyBonusDetails().TimeToNext.TotalHours > 23.9);

            // The stored time of the last gift is moved back a day and a minute, so the restart
            // finds the bonus due again with no time left to wait.
            PlayerPrefs.SetString("st2-daily-bonus", System.DateTime.Now.AddHours(-24).AddMinutes(-1).Ticks.ToString());
            PlayerPrefs.Save();
            Restart();

            Assert.Equal(ScreenName.DailyBonus, Screen);
            Assert.Equal(System.TimeSpan.Zero, DailyBonusManager.Instance.GetDailyBonusDetails().TimeToNext);
        }

        [Fact]
        public void CarouselWrapsAroundBothWays()
        {
            ToMainMenu();
            Do("MainMenuViewModel.Play");

            // Select is lazy, so the drags run in order only when Assert.Equal enumerates the
            // sequence. With two albums, each settled drag switches to the other one, so the codes
            // alternate.
            var codes = new[] { "drag -300", "drag -300", "drag -300", "drag 250", "drag 250", "drag 250" }.Select(drag =>
            {
                Do(drag, "wait 3");
                return AlbumsViewModel.Instance.CurrentAlbum.Code;
            });

            Assert.Equal(new[] { "mix", "firststeps", "mix", "firststeps", "mix", "firststeps" }, codes);
        }

        [Fact]
        public void CarouselOfTwoAtTheDefaultCountEndsEachSnapCentred()
        {
            ToMainMenu();
            var scroller = AlbumsView.Instance.AlbumScroller;
            // The count is set before Play, so the album screen is built with five per screen
            // around only two albums.
            scroller.ElementsOnScreenCount = 5;
            Assert.Contains("AlbumProgressText \"0/20\"", Do("MainMenuViewModel.Play"));
            var centre = scroller.Content.rect.center.x;

            // Two moves 0.1 apart overlap the first snap. With two albums, two moves come back to
            // firststeps, and the selected node must end centred within 0.01.
            Assert.Null(Host.Execute("AlbumScroller.MoveRight"));
            Host.Run(0.1f);
            Assert.Null(Host.Execute("AlbumScroller.MoveRight"));
            Host.Run(1f);
            Assert.Equal("firststeps", AlbumsViewModel.Instance.CurrentAlbum.Code);
            Assert.Equal(centre, scroller._nodes[scroller.SelectedIndex].anchoredPosition.x, 0.01f);

            Assert.Null(Host.Execute("AlbumScroller.MoveRight"));
            Host.Run(0.1f);
            // A move is cut off 0.1 in by SetSelected(0), and the carousel must still end on
            // firststeps, centred.
            scroller.SetSelected(0);
            Host.Run(1f);
            Assert.Equal("firststeps", AlbumsViewModel.Instance.CurrentAlbum.Code);
            Assert.Equal(centre, scroller._nodes[scroller.SelectedIndex].anchoredPosition.x, 0.01f);
        }
    }
}
