/*
 * Runs the puzzle screen. Refresh reloads progress, the current task and the album from the
 * managers and sets up the banner. The actions toggle photo selections, check a combo through the
 * game manager, or leave for other screens. Refresh and the navigation methods take the same lock
 * so they do not interleave. Each of them hides the banner and saves the task before it navigates.
 */
using System.Linq;
using FourPics.Localization;
using Sirenix.OdinInspector;

namespace FourPics
{
	public class GameViewModel : ViewModelBase<GameViewModel, GameView>
	{
		/// <summary>
		/// Taken by Refresh and the navigation methods; Combo, HandleClick and ClearSelection run
		/// without it.
		/// </summary>
		private object _locker = new object();

		private Progress _progress;
		private Task _task;
		private Album _currentAlbum;

		public GameViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.Game;
		public override GameView View => GameView.Instance;

		public Progress Progress { get { return _progress; } set { _progress = value; View.UpdateProgress(); } }
		public Task Task
		{
			get
			{
				// Fetched lazily on the first read, then cached until the setter replaces it,
				// which Refresh does on every visit.
				if (this._task == null)
				{
					this._task = TaskManager.Instance.GetCurrentTask();
				}

				return this._task;
			}

			set { _task = value; View.UpdateTask(_task); }
		}

		public bool AreAdsDisabled { get; set; }

		public Album CurrentAlbum { get { return _currentAlbum; } set { _currentAlbum = value; View.UpdateCurrentAlbum(_currentAlbum); } }

		public override void Refresh()
		{

			lock (_locker)
			{
				// The view is initialized before any setter pushes data to it.
				View.Initialize();
				Progress = ProgressManager.Instance.GetProgress();
				Task = TaskManager.Instance.GetCurrentTask();
				CurrentAlbum = AlbumManager.Instance.GetCurrentAlbum();

				// we need to scroll to top if user came from details
				if (NavigationManager.Instance.PreviousScreenName == ScreenName.LevelInfo)
				{
					View.ScrollPhotoListToTop();
				}

				// banner visibility
				AreAdsDisabled = AdManager.Instance.AreAdsDisabled;
				View.SetBannerVisibility(!AreAdsDisabled);
				// The view's banner area follows the disabled flag, while ShowBanner is called in
				// both cases.
				AdManager.Instance.ShowBanner();
				View.UpdateAds();
			}
		}

		public void ToMainMenu()
		{
			lock (_locker)
			{
				TapSound();

				AdManager.Instance.SetBannerVisibility(false);
				// Persists the task's progress before leaving, so the selections are stored.
				Task.Save();
				View.SetBannerVisibility(false);
				NavigationManager.Instance.To(ScreenName.MainMenu, false);
			}
		}

		public void ToShop()
		{
			lock (_locker)
			{
				TapSound();

				AdManager.Instance.SetBannerVisibility(false);
				Task.Save();
				View.SetBannerVisibility(false);
				NavigationManager.Instance.To(ScreenName.Shop, false);
			}
		}

		public void ToAlbums()
		{
			lock (_locker)
			{
				TapSound();

				AdManager.Instance.SetBannerVisibility(false);
				Task.Save();
				View.SetBannerVisibility(false);
				NavigationManager.Instance.To(ScreenName.Albums);
			}
		}

		public void Combo()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);

			var success = GameManager.Instance.TryCombo(Task);

			if (!success)
			{
				// A wrong answer plays a second tap sound on top of the one above.
				TapSound();
				View.NotifyAboutWrongAnswer();
			}
			else
			{
				AdManager.Instance.SetBannerVisibility(false);
			}
		}

		public void ToHints()
		{
			lock (_locker)
			{
				TapSound();

				AdManager.Instance.SetBannerVisibility(false);
				Task.Save();
				NavigationManager.Instance.To(ScreenName.Hints, false);
			}
		}

		public void HandleClick(TaskPhoto taskPhoto)
		{
			// Locked photos can't be toggled and only give tap feedback.
			if (taskPhoto.Locked)
			{
				TapSound();
				return;
			}

			taskPhoto.Selected = !taskPhoto.Selected;

			if (taskPhoto.Selected)
			{
				MediaManager.Instance.PlaySfx(Sfx.SelectPhoto);
			}
			else
			{
				MediaManager.Instance.PlaySfx(Sfx.DeselectPhoto);
			}

			View.UpdateTask(Task);
		}

		public void ClearSelection()
		{
			MediaManager.Instance.PlaySfx(Sfx.ClearSelection);
			// The clear sound plays even when there is nothing to clear.
			if (this.Task == null || this.Task.Progress == null || this.Task.Progress.TaskPhotos == null)
			{
				return;
			}

			foreach (var photo in this.Task.Progress.TaskPhotos)
			{
				// Locked photos keep their selection state.
				if (!photo.Locked)
				{
					photo.Selected = false;
				}
			}

			View.UpdateTask(Task);
		}

		public override void HandleBack()
		{
			this.ToAlbums();
		}

		public void RevealPhotosNumberHintUsed()
		{
			View.RevealPhotosNumberHintUsed();
		}


		public void SolveTask()
		{
			// Runs only in debug builds and does nothing in release builds.
			if (UnityEngine.Debug.isDebugBuild)
			{
				// mark all photos with correct ids as selected
				foreach (var photo in this.Task.Progress.TaskPhotos)
				{
					photo.Selected = photo.IsCorrect;
				}

				if (this.Task.HasCorrectCombo)
				{
					TaskManager.Instance.ProcessSolved(this.Task);
					var currentAlbum = AlbumManager.Instance.GetCurrentAlbum();
					// A finished album hands control to the game manager; otherwise the screen
					// refreshes to load the next current task.
					if (currentAlbum.Progress.Solved)
					{
						GameManager.Instance.StartPlaying();
					}
					else
					{
						this.Refresh();
					}
				}
			}
		}
	}
}
