/*
 * Drives the game end to end through the inherited Do, Restart, ToMainMenu, ToGame and Solve
 * helpers, each test starting on a cleared profile at the daily bonus screen. A command either
 * names a view model or item method or is a raw input such as back, drag or wait. Each command
 * returns the screen as text, which the tests search with Shows or Contains. The coin checks trace
 * one balance: a new profile holds 93, the daily gift adds 7, and hints, sharing, ads and
 * purchases move it on from there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using FourPics.Player;
using FyberPlugin;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace FourPics.Tests
{
    /// <summary>
    /// One test a job, played through the player as a user would.
    /// </summary>
    public class JobTests : PlayerTest
    {
        /// <summary>
        /// True when some line of the screen text starts, after any leading spaces, with name
        /// followed by a space or the line end, so "PlayButtonGo" does not match "PlayButtonGoX" or
        /// a name in the middle of a line.
        /// </summary>
        private static bool Shows(string screen, string name) => Regex.IsMatch(screen, "^ *" + Regex.Escape(name) + "( |$)", RegexOptions.Multiline);

        /// <summary>
        /// Collects the hint items found at indices 0 to 3 and uses the first one of the requested
        /// type; only those four are searched, and a type that isn't among them puts -1 into the
        /// command.
        /// </summary>
        private static string UseHint(HintType type)
        {
            var hintItems = Enumerable.Range(0, 4).Select(i => (HintItem)Host.Find(typeof(HintItem), i)).ToList();
            return Do($"HintItem[{hintItems.FindIndex(item => item != null && item.HintType == type)}].Use");
        }

        [Fact]
        public void StartOpensDailyBonusWithMusicThenMainMenuOnceTaken()
        {
            // The first screen of a cleared profile is the daily bonus, and starting has already
            // played the main theme, which shows up in the captured error log.
            Assert.Equal(ScreenName.DailyBonus, Screen);
            Assert.Contains("MainTheme", Log.ToString());

            // Once the gift is taken, a restart goes straight to the main menu, so the taken gift
            // is stored across restarts.
            ToMainMenu();
            Restart();

            Assert.Equal(ScreenName.MainMenu, Screen);
        }

        [Fact]
        public void DailyBonusGivesCoinsAndTellsWhenTheNextComes()
        {
            // The 93 coins of a new profile plus the gift shown as "7" give the 100 checked below,
            // and the countdown to the next bonus starts just under a day.
            var screen = Do("DailyBonusViewModel.TakeGift");

            Assert.Equal(100, Progress.Coins);
            Assert.Contains("YouGetCoinsText \"7\"", screen);
            Assert.Contains("\"Next bonus in 23:59\"", screen);
            Assert.True(Shows(screen, "TookGiftOverlayGo"));

            // After the gift, back on the bonus screen leads to the main menu; before it, back
            // keeps the bonus open (see BackDoesWhatEachScreenSays).
            Do("back");
            Assert.Equal(ScreenName.MainMenu, Screen);
        }

        [Fact]
        public void AlbumsShowTheirStateAndUnlockForCoins()
        {
            // The gift is skipped, so the balance stays at 93 for the unlock attempt below.
            var screen = Do("DailyBonusViewModel.NavigateBack", "MainMenuViewModel.Play");
            Assert.Equal(ScreenName.Albums, Screen);
            // The albums come in this order, and the first is open at 0 of 20 with a play button.
            Assert.Equal(new[] { "firststeps", "mix" }, AlbumsViewModel.Instance.Albums.Select(album => album.Code));
            Assert.Contains("AlbumProgressText \"0/20\"", screen);
            Assert.True(Shows(screen, "PlayButtonGo"));
            Assert.False(Shows(screen, "UnlockAlbumButtonGo"));

            // A drag of -300 followed by a wait of 3 lets the carousel settle on the second album,
            // which is locked behind 20 stars or 100 coins.
            screen = Do("drag -300", "wait 3");
            Assert.Equal("mix", AlbumsViewModel.Instance.CurrentAlbum.Code);
            Assert.True(Shows(screen, "LockedAlbumInfoPanelGo"));
            Assert.Contains("RequiredStarsText \"20\"", screen);
            Assert.Contains("UnlockPriceText \"100\"", screen);

            // With 93 coins against a price of 100, the unlock fails and the coins stay; the popup
            // offers the package picked for the lack of 7.
            screen = Do("AlbumsViewModel.UnlockAlbum");
            var popup = (SuggestPackagePopup)Host.Find(typeof(SuggestPackagePopup), 0);
            Assert.Equal(PurchaseManager.Instance.GetSuggestedPackage(7), popup.PackageItem.Package);
            Assert.Equal(93, Progress.Coins);

            // Going to the main menu shows the untaken bonus again. Taking it brings 93 up to 100,
            // and its back lands on Albums, where the unlock spends exactly 100, down to 0.
            Do("SuggestPackagePopup.DismissPopup", "AlbumsViewModel.ToMainMenu", "DailyBonusViewModel.TakeGift", "DailyBonusViewModel.NavigateBack");
            screen = Do("AlbumsViewModel.UnlockAlbum");

            Assert.Equal(0, Progress.Coins);
            Assert.True(AlbumsViewModel.Instance.CurrentAlbum.Progress.Unlocked);
            Assert.True(Shows(screen, "PlayButtonGo"));
        }

        [Fact]
        public void PlayLeadsThroughLevelInfoToTheTutorialTask()
        {
            // An album code that matches neither album is saved before the main menu is reached,
            // and Play must still lead to level 1.
            var progress = Progress;
            progress.CurrentAlbumCode = "removed";
            progress.Save();
            ToMainMenu();
            var screen = Do("MainMenuViewModel.Play", "AlbumsViewModel.Play");
            Assert.Equal(ScreenName.LevelInfo, Screen);
            Assert.Contains("LevelNumberText \"Level 1\"", screen);

            screen = Do("LevelInfoViewModel.StartPlaying");

            Assert.Equal(ScreenName.Game, Screen);
            Assert.Equal(1, GameViewModel.Instance.Task.Id);
            // Photo items exist at index 5 but not at 6, so the first task shows six photos, with
            // the tutorial finger on top.
            Assert.NotNull(Host.Find(typeof(PhotoItem), 5));
            Assert.Null(Host.Find(typeof(PhotoItem), 6));
            Assert.True(Shows(screen, "TutorialFingerGo"));
        }

        [Fact]
        public void PlayingALevelSelectsClearsAndCombos()
        {
            // ToGame takes the gift, so play starts on task 1 with 100 coins.
            ToGame();
            var photos = GameViewModel.Instance.Task.Progress.TaskPhotos;
            // A click toggles the selection, and the screen marks a selected photo as outlined.
            Assert.Contains("outlined", Do("PhotoItem[0].HandleClick"));
            Assert.True(photos[0].Selected);
            Assert.DoesNotContain("outlined", Do("PhotoItem[0].HandleClick"));

            Do("GameViewModel.ToHints");
            // Show correct costs 25, taking 100 to 75, and locks one photo. ClearSelection keeps
            // that photo selected while it clears the fake one.
            UseHint(HintType.ShowCorrect);
            var locked = photos.Single(photo => photo.Locked);
            var fake = photos.FindIndex(photo => !photo.IsCorrect);
            Do($"PhotoItem[{fake}].HandleClick", "GameViewModel.ClearSelection");
            Assert.True(locked.Selected);
            Assert.False(photos[fake].Selected);

            // A combo with a fake selected keeps the player on the game screen and charges
            // nothing, so the coins stay at 75.
            Do($"PhotoItem[{fake}].HandleClick", "GameViewModel.Combo");
            Assert.Equal(ScreenName.Game, Screen);
            Assert.Equal(75, Progress.Coins);

            // Solve earns the level's 3 coins, taking 75 to 78, and moving on shows the info of
            // level 2.
            var screen = Solve();
            Assert.Equal(ScreenName.LevelCompleted, Screen);
            Assert.Contains("LevelCoinsText \"3\"", screen);
            Assert.Equal(78, Progress.Coins);

            Assert.Contains("\"Level 2\"", Do("LevelCompletedViewModel.MoveOn"));
            Assert.Equal(ScreenName.LevelInfo, Screen);
        }

        [Fact]
        public void EachHintTakesItsPriceAndActs()
        {
            ToGame();
            var photos = GameViewModel.Instance.Task.Progress.TaskPhotos;

            Do("GameViewModel.ToHints");
            // Each hint's price shows in these steps: remove fake takes 100 to 90, reveal number
            // 90 to 60, show correct 60 to 35 and skip 35 to 5.
            var screen = UseHint(HintType.RemoveFake);
            Assert.Equal(90, Progress.Coins);
            Assert.Single(photos, photo => photo.FakedOut);
            Assert.True(Shows(screen, "FakedOutIconGo"));

            Do("GameViewModel.ToHints");
            screen = UseHint(HintType.RevealPhotosNumber);
            Assert.Equal(60, Progress.Coins);
            Assert.Contains("SelectedTasksNumberText \"0/3\"", screen);
            // After its use, the reveal hint is no longer offered for this task. The ToHints call
            // inside this check also leaves the hints screen open for the show correct use below.
            Assert.False(Shows(Do("GameViewModel.ToHints"), "HintItemRevealPhotosNumber"));

            screen = UseHint(HintType.ShowCorrect);
            Assert.Equal(35, Progress.Coins);
            Assert.Single(photos, photo => photo.CorrectedOut && photo.Selected);
            Assert.True(Shows(screen, "CorrectedOutIconGo"));

            Do("GameViewModel.ToHints");
            // Skipping task 1 records it as skipped and leads to the level info of task 8, the
            // next one in the album's import order.
            UseHint(HintType.SkipTask);
            Assert.Equal(5, Progress.Coins);
            Assert.Contains(1, Progress.SkippedTaskIds);
            Assert.Equal(ScreenName.LevelInfo, Screen);
            Assert.Equal(8, TaskManager.Instance.GetCurrentTask().Id);

            screen = Do("LevelInfoViewModel.StartPlaying", "GameViewModel.ToHints");
            // At 5 coins, remove fake (10) can't be paid, so the coins stay and a package popup
            // opens for the lack of 5.
            UseHint(HintType.RemoveFake);
            Assert.Equal(5, Progress.Coins);
            var popup = (SuggestPackagePopup)Host.Find(typeof(SuggestPackagePopup), 0);
            var statuses = new List<PurchaseStatus>();
            // The popup's own callback is wrapped, so each status is recorded and still passed on
            // to it.
            var refresh = popup.CompletedCallback;
            popup.CompletedCallback = status => { statuses.Add(status); refresh(status); };

            // With the store accepting payments, buying the suggested 50 coin package turns 5 into
            // 55 and reports Purchased exactly once.
            UnityPurchasing.AcceptPayments = true;
            Do("SuggestPackagePopup.Buy");
            Assert.Equal(new[] { PurchaseStatus.Purchased }, statuses);
            Assert.Equal(55, Progress.Coins);
        }

        [Fact]
        public void SharingPaysOnceAndHidesItsPanel()
        {
            ToGame();
            Do("GameViewModel.ToHints");

            // Sharing pays 30, taking 100 to 130, logs the share link and hides its panel; a
            // second share pays nothing.
            var screen = Do("HintsViewModel.ShareGame");
            Assert.Equal(130, Progress.Coins);
            Assert.Contains(GameConstants.ShareUrl, Log.ToString());
            Assert.False(Shows(screen, "ShareGamePanelGo"));

            Do("HintsViewModel.ShareGame");
            Assert.Equal(130, Progress.Coins);
        }

        [Fact]
        public void AFinishedAlbumShowsAsSolved()
        {
            ToGame();
            // SolveTask moves straight to the next task and stays on the game screen. After 19 of
            // them the last of the album's 20 tasks is open, and the skip hint is not offered.
            for (int i = 0; i < 19; i++)
            {
                Do("GameViewModel.SolveTask");
            }
            Assert.False(Shows(Do("GameViewModel.ToHints"), "HintItemSkipTask"));
            // Solving the last task returns to Albums, where the album shows as solved at 20 of 20
            // with no play button.
            var screen = Do("HintsViewModel.NavigateBack", "GameViewModel.SolveTask");

            Assert.Equal(ScreenName.Albums, Screen);
            Assert.True(Shows(screen, "SolvedAlbumInfoPanelGo"));
            Assert.Contains("AlbumProgressText \"20/20\"", screen);
            Assert.False(Shows(screen, "PlayButtonGo"));
        }

        [Fact]
        public void RatePromptComesAtTenSolvedUntilRated()
        {
            ToGame();
            // Nine direct solves and one Solve make ten, and moving on from that level opens the
            // rate prompt.
            for (int i = 0; i < 9; i++)
            {
                Do("GameViewModel.SolveTask");
            }
            Solve();
            Assert.True(Shows(Do("LevelCompletedViewModel.MoveOn"), "InitialPanelGo"));
            Assert.Equal(ScreenName.RateGame, Screen);
            // Declining once swaps in the declined once panel; moving on again continues to level
            // 11.
            Assert.True(Shows(Do("RateGameViewModel.MoveOn"), "DeclinedOncePanelGo"));
            Assert.Contains("\"Level 11\"", Do("RateGameViewModel.MoveOn"));

            Do("LevelInfoViewModel.StartPlaying");
            // Ten more solves bring the prompt back. Rating opens the share link, and after the
            // twentieth solve moving on lands on Albums with no prompt still due.
            for (int i = 0; i < 9; i++)
            {
                Do("GameViewModel.SolveTask");
            }
            Solve();
            Do("LevelCompletedViewModel.MoveOn");
            Assert.Equal(ScreenName.RateGame, Screen);
            Assert.True(Shows(Do("RateGameViewModel.RateGame"), "RatedPanelGo"));
            Assert.Contains("OpenURL: " + GameConstants.ShareUrl, Log.ToString());
            Do("RateGameViewModel.MoveOn");

            Assert.Equal(ScreenName.Albums, Screen);
            Assert.False(RateManager.Instance.ShouldAskForRate);
        }

        [Fact]
        public void AdsRewardInterruptAndStopWhenDisabled()
        {
            ToGame();
            // Simulated time alone does not make the video ad ready. Only after 15 seconds of real
            // time does a run find the video and interstitial ads ready.
            Host.Run(16f);
            Assert.False(AdManager.Instance.IsVideoAdReady);

            Thread.Sleep(15000);
            Host.Run(16f);
            Assert.True(AdManager.Instance.IsVideoAdReady);
            Assert.True(AdManager.Instance.IsInterstitialReady);

            // Back from hints shows the banner on the game screen. Watching the ad hides the
            // banner and grants 2 coins, taking 100 to 102, through the reward screen, which
            // returns to hints.
            Do("GameViewModel.ToHints", "HintsViewModel.NavigateBack");
            Assert.True(BannerAd.Current.IsShown);
            Assert.Contains("CoinsText \"2\"", Do("GameViewModel.ToHints", "HintsViewModel.WatchAd"));
            Assert.False(BannerAd.Current.IsShown);
            Assert.Equal(ScreenName.YourReward, Screen);
            Assert.Equal(102, Progress.Coins);
            Do("YourRewardViewModel.MoveOn");
            Assert.Equal(ScreenName.Hints, Screen);

            // After these level completions, moving on opens the remove ads screen instead of the
            // next level info.
            Do("HintsViewModel.NavigateBack");
            Solve();
            Do("LevelCompletedViewModel.MoveOn");
            Assert.Equal(ScreenName.LevelInfo, Screen);
            Do("LevelInfoViewModel.StartPlaying", "GameViewModel.SolveTask");
            Solve();
            Do("LevelCompletedViewModel.MoveOn");
            Assert.Equal(ScreenName.RemoveAds, Screen);

            // With ads disabled and the player restarted, a fresh log after the same wait shows
            // the rewarded video still requested but no banner or interstitial.
            AdManager.Instance.DisableAds();
            Restart();
            Log.GetStringBuilder().Clear();
            Thread.Sleep(15000);
            Host.Run(16f);
            Assert.Contains("REWARDED_VIDEO requested", Log.ToString());
            Assert.DoesNotMatch("(BANNER|INTERSTITIAL) requested", Log.ToString());
        }

        [Fact]
        public void ShopSellsOnlyWhenTheStoreAcceptsPayment()
        {
            ToMainMenu();
            var screen = Do("MainMenuViewModel.Play", "AlbumsViewModel.ToShop");
            // The anchored pattern leaves out lines such as YouGetCoinsText, so only the package
            // coin amounts are read, in listed order.
            Assert.Equal(new[] { "50", "200", "500", "1500" }, Regex.Matches(screen, "^ *CoinsText \"(\\d+)\"", RegexOptions.Multiline).Select(match => match.Groups[1].Value));

            // Without accepted payments the buy shows an error and leaves 100 coins. With them,
            // the 50 coin package lands (150) and ads become disabled.
            screen = Do("ShopPackageItem[0].BuyPackage");
            Assert.True(Shows(screen, "ErrorPanelGo"));
            Assert.Equal(100, Progress.Coins);

            UnityPurchasing.AcceptPayments = true;
            screen = Do("ShopPackageItem[0].BuyPackage");
            Assert.True(Shows(screen, "SuccessPanelGo"));
            Assert.Equal(150, Progress.Coins);
            Assert.True(AdManager.Instance.AreAdsDisabled);
        }

        [Fact]
        public void RemoveAdsOffersTheCheapestPackageThenMovesOn()
        {
            ToGame();
            Solve();
            // The remove ads screen is opened directly and offers the cheapest package; since
            // level 1 was just solved, moving on shows the level 2 info.
            NavigationManager.Instance.To(ScreenName.RemoveAds);
            Host.Run(1f);

            Assert.Equal(PurchaseManager.Instance.GetCheapestPackage(), RemoveAdsView.Instance.PackageItem.Package);
            Assert.Contains("\"Level 2\"", Do("RemoveAdsViewModel.MoveOn"));
        }

        [Fact]
        public void SettingsToggleSoundsAndKeepThem()
        {
            ToMainMenu();
            var screen = Do("MainMenuViewModel.ToSettings");
            Assert.Contains("SfxText \"Sound effects on\"", screen);
            Assert.Contains("CurrentVersionText \"" + Application.version + "\"", screen);

            Assert.Contains("SfxText \"Sound effects off\"", Do("SettingsViewModel.ToggleSfx"));
            // Sfx entries in the log are counted after sound effects are turned off. The count
            // doesn't change across the music toggle, so that toggle played no sound, and music
            // off is logged as pause.
            var sounds = Regex.Matches(Log.ToString(), "sfx").Count;
            Assert.Contains("MusicText \"Music off\"", Do("SettingsViewModel.ToggleMusic"));
            Assert.Equal(sounds, Regex.Matches(Log.ToString(), "sfx").Count);
            Assert.Contains("pause", Log.ToString());

            // The log is cleared, so the missing MainTheme after the restart shows that music off
            // was kept.
            Log.GetStringBuilder().Clear();
            Restart();
            Assert.DoesNotContain("MainTheme", Log.ToString());
            screen = Do("MainMenuViewModel.ToSettings");
            Assert.Contains("SfxText \"Sound effects off\"", screen);
            Assert.Contains("MusicText \"Music off\"", screen);
        }

        [Fact]
        public void ChosenLanguageChangesTheTextsAndIsKept()
        {
            ToMainMenu();
            // The language list shows both languages. Picking index 1 returns to settings, and
            // after a restart the level text uses the chosen language.
            var screen = Do("MainMenuViewModel.ToSettings", "SettingsViewModel.ChangeLanguage");
            Assert.Contains("Text \"English\"", screen);
            Assert.Contains("Text \"Русский\"", screen);

            screen = Do("LanguageItem[1].Select");
            Assert.Equal(ScreenName.Settings, Screen);
            Assert.Contains("LanguageText \"Русский\"", screen);

            Restart();
            Assert.Contains("\"Уровень 1\"", Do("MainMenuViewModel.Play", "AlbumsViewModel.Play"));
        }

        [Fact]
        public void BackDoesWhatEachScreenSays()
        {
            // Back on the untaken daily bonus keeps it open; after the gift, back goes to the main
            // menu.
            Do("back");
            Assert.Equal(ScreenName.DailyBonus, Screen);
            Do("DailyBonusViewModel.TakeGift", "back");
            Assert.Equal(ScreenName.MainMenu, Screen);

            Do("MainMenuViewModel.ToSettings", "SettingsViewModel.ChangeLanguage", "back");
            Assert.Equal(ScreenName.Settings, Screen);
            // Back returns from the language list to settings, from settings to the main menu and
            // from the shop to albums.
            Do("back", "MainMenuViewModel.Play", "AlbumsViewModel.ToShop", "back");
            Assert.Equal(ScreenName.Albums, Screen);

            // Back leaves level info and level completed where they are, returns from hints to the
            // game and from the game to albums.
            Do("AlbumsViewModel.Play", "back");
            Assert.Equal(ScreenName.LevelInfo, Screen);
            Do("LevelInfoViewModel.StartPlaying", "GameViewModel.ToHints", "back");
            Assert.Equal(ScreenName.Game, Screen);
            Solve();
            Do("back");
            Assert.Equal(ScreenName.LevelCompleted, Screen);
            Do("LevelCompletedViewModel.MoveOn", "LevelInfoViewModel.StartPlaying", "back");
            Assert.Equal(ScreenName.Albums, Screen);
            Do("back");
            Assert.Equal(ScreenName.MainMenu, Screen);

            // Only back on the main menu asks the engine to quit.
            Assert.False(Engine.QuitRequested);
            Do("back");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ProgressIsKeptAcrossARestart()
        {
            // After level 1 is solved, task 8 is started and photo 0 selected, and the player
            // leaves for albums before the restart.
            ToGame();
            Solve();
            Do("LevelCompletedViewModel.MoveOn", "LevelInfoViewModel.StartPlaying", "PhotoItem[0].HandleClick", "GameViewModel.ToAlbums");

            // A restart keeps the 103 coins (100 plus 3), the solved id 1, the current task 8 and
            // its selection. The bonus is already taken, so the main menu opens.
            Restart();
            Assert.Equal(ScreenName.MainMenu, Screen);
            Assert.Equal(103, Progress.Coins);
            Assert.Equal(new[] { 1 }, Progress.SolvedTasksIds);
            Do("MainMenuViewModel.Play", "AlbumsViewModel.Play", "LevelInfoViewModel.StartPlaying");
            Assert.Equal(8, GameViewModel.Instance.Task.Id);
            Assert.True(GameViewModel.Instance.Task.Progress.TaskPhotos[0].Selected);
        }
    }
}
