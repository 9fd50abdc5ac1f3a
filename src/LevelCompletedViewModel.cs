/*
 * Runs the level completed screen. It offers a video ad when one is ready and a move-on action.
 * That action tells the game manager whether move-on was already pressed during this visit. Back
 * does nothing here.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class LevelCompletedViewModel : ViewModelBase<LevelCompletedViewModel, LevelCompletedView>
	{
		private bool _hasMovedOn;
		public LevelCompletedViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.LevelCompleted;
		public override LevelCompletedView View => LevelCompletedView.Instance;
		public override bool SaveInPrevious => false;

		public override void Refresh()
		{
			var isAdReady = AdManager.Instance.IsVideoAdReady;
			View.UpdateView(isAdReady);
			_hasMovedOn = false;
		}

		public void MoveOn()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			// Passes false on the first press after Refresh and true on every later press.
			GameManager.Instance.MoveOn(_hasMovedOn);
			_hasMovedOn = true;
		}

		public void WatchAd()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			AdManager.Instance.ShowVideoAd();
		}

		public override void HandleBack()
		{

		}
	}
}
