/*
 * Gives every test a player started on a cleared profile, with the standard error stream captured
 * in Log, plus helpers that send commands and read the screen back as text. Do advances the host
 * after each command, while Solve sends all its photo taps first and advances once with the combo.
 */
using System;
using System.IO;
using FourPics.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FourPics.Tests
{
    /// <summary>
    /// Each test starts the player's scenes on a cleared profile and plays with typed commands.
    /// </summary>
    public abstract class PlayerTest
    {
        protected readonly StringWriter Log = new StringWriter();

        static PlayerTest()
        {
            // Set once before any test, so whatever the player resolves through this variable
            // lands in a folder under the temp path.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "fourpics-tests"));
        }

        protected PlayerTest()
        {
            // xUnit builds a new instance for each test, so each test has its own Log, and
            // clearing the prefs before the restart makes every start a first run.
            Console.SetError(Log);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Restart();
        }

        protected static ScreenName Screen => Host.CurrentScreen();

        protected static Progress Progress => ProgressManager.Instance.GetProgress();

        protected static string Restart()
        {
            Engine.Reset();
            Host.Start();
            Host.Run(1f);
            return Host.Screen();
        }

        protected static string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                // A non-null result from Execute fails the test, and Run(1f) follows each command
                // before the next one is sent.
                Assert.Null(Host.Execute(command));
                Host.Run(1f);
            }
            return Host.Screen();
        }

        protected static string ToMainMenu() => Do("DailyBonusViewModel.TakeGift", "DailyBonusViewModel.NavigateBack");

        protected static string ToGame() => Do("DailyBonusViewModel.TakeGift", "DailyBonusViewModel.NavigateBack", "MainMenuViewModel.Play", "AlbumsViewModel.Play", "LevelInfoViewModel.StartPlaying");

        /// <summary>
        /// Taps the photos whose selection is wrong, then Combo.
        /// </summary>
        protected static string Solve()
        {
            var photos = GameViewModel.Instance.Task.Progress.TaskPhotos;
            for (int i = 0; i < photos.Count; i++)
            {
                // Taps only where selection and correctness differ, for example a correct photo
                // that isn't selected or a fake one that is.
                if (photos[i].IsCorrect != photos[i].Selected)
                {
                    Assert.Null(Host.Execute($"PhotoItem[{i}].HandleClick"));
                }
            }
            return Do("GameViewModel.Combo");
        }
    }
}
