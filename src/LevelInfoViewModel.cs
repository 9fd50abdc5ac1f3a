/*
 * Shows the current task and album fetched from the task and album managers, and starts play by
 * opening the game screen. Back has no effect here.
 */
namespace FourPics
{
	public class LevelInfoViewModel : ViewModelBase<LevelInfoViewModel, LevelInfoView>
	{
		private Task _currentTask;
		private Album _currentAlbum;

		public LevelInfoViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.LevelInfo;
		public override LevelInfoView View => LevelInfoView.Instance;
		public Task CurrentTask { get { return _currentTask; } set { _currentTask = value; View.UpdateTask(_currentTask); } }
		public Album CurrentAlbum { get { return _currentAlbum; } set { _currentAlbum = value; View.UpdateAlbum(_currentAlbum); } }

		public override void Refresh()
		{
			// GetCurrentTask resolves the task through the current album's progress, so both
			// values follow whichever album is current at refresh time.
			CurrentTask = TaskManager.Instance.GetCurrentTask();
			CurrentAlbum = AlbumManager.Instance.GetCurrentAlbum();
		}

		public void StartPlaying()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.Game, false);
		}

		public override void HandleBack()
		{

		}
	}
}
