/*
 * Drives the album selection screen. Each property setter stores its value and at once pushes it
 * to the singleton view, so assigning a property is how the screen redraws. Refresh reloads albums
 * and progress from the managers and picks the current album. The navigation, play and unlock
 * actions play a tap sound before acting. Unlocking either pays through the album manager or opens
 * a package popup whose purchase callback reloads progress.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class AlbumsViewModel : ViewModelBase<AlbumsViewModel, AlbumsView>
	{
		private Progress _progress;
		private System.Collections.Generic.List<Album> _albums;
		private Album _currentAlbum;

		public override ScreenName ScreenName => ScreenName.Albums;
		public override AlbumsView View => AlbumsView.Instance;

		public Progress Progress { get { return _progress; } set { _progress = value; View.UpdateProgress(_progress); } }
		public System.Collections.Generic.List<Album> Albums { get { return _albums; } set { _albums = value; View.UpdateAlbums(_albums); } }
		public Album CurrentAlbum { get { return _currentAlbum; } set { _currentAlbum = value; View.UpdateCurrentAlbum(_currentAlbum); } }

		public override void Refresh()
		{
			// Runs before progress and albums are read, so the reads that follow see whatever it
			// updates.
			AlbumManager.Instance.ActualizeAlbums();
			Progress = ProgressManager.Instance.GetProgress();
			this.Albums = AlbumManager.Instance.GetAlbums();

			// Keeps the selected album across refreshes; on first entry it uses the saved album
			// code, or the first album when none is saved or none matches.
			if (this.CurrentAlbum == null)
			{
				if (string.IsNullOrEmpty(this.Progress.CurrentAlbumCode))
				{
					// Needs a non-empty album list, since element zero is the fallback selection.
					this.CurrentAlbum = this.Albums[0];
				}
				else
				{
					// Exact, case-sensitive code match.
					foreach (var album in this.Albums)
					{
						if (album.Code.Equals(this.Progress.CurrentAlbumCode))
						{
							this.CurrentAlbum = album;
							break;
						}
					}

					if (this.CurrentAlbum == null)
					{
						this.CurrentAlbum = this.Albums[0];
					}
				}
			}
			else
			{
				// An album that is already selected is not looked up again, because the setter is
				// not called on this path; the view is only redrawn with it.
				View.UpdateCurrentAlbum(this.CurrentAlbum);
			}
		}

		public override void HandleBack()
		{
			this.ToMainMenu();
		}

		public void ToMainMenu()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);

			if (DailyBonusManager.Instance.IsDailyBonusAvailable)
			{
				NavigationManager.Instance.To(ScreenName.DailyBonus, false);
			}
			else
			{
				NavigationManager.Instance.To(ScreenName.MainMenu);
			}
		}

		public void ToShop()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.Shop, false);
		}

		public void Play()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			GameManager.Instance.PlayAlbum(CurrentAlbum.Code);
		}

		public void UnlockAlbum()
		{
			TapSound();
			var result = AlbumManager.Instance.TryUnlockAlbum(CurrentAlbum);
			// HasSpent means the unlock was paid, so the album and coin balance are redrawn;
			// otherwise the result's suggested package is offered instead.
			if (result.HasSpent)
			{
				MediaManager.Instance.PlaySfx(Sfx.GoodEvent);
				View.UpdateCurrentAlbum(this.CurrentAlbum);
				Progress = ProgressManager.Instance.GetProgress();
			}
			else
			{
				SuggestPackagePopup.Create(View.gameObject, (purchaseStatus) =>
				{
					if (purchaseStatus == PurchaseStatus.Purchased)
					{
						// Only a completed purchase reloads progress; any other status leaves the
						// screen unchanged.
						Progress = ProgressManager.Instance.GetProgress();
					}
				}).Show(result.SuggestedPackage);
			}
		}
	}
}
