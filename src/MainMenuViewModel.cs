/*
 * Runs the main menu. Refresh shows the ad test button only in debug builds. Play and ToSettings
 * dispose the view and navigate unless navigation is busy. Back quits the application.
 */
using DG.Tweening;
using Sirenix.OdinInspector;

namespace FourPics
{
	public class MainMenuViewModel : ViewModelBase<MainMenuViewModel, MainMenuView>
	{
		public MainMenuViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.MainMenu;
		public override MainMenuView View => MainMenuView.Instance;

		public override void Refresh()
		{
			View.ShowAdIntegrationTestButton(UnityEngine.Debug.isDebugBuild);
			View.UpdateView();
		}

		public void PerformAdIntegrationTest()
		{
			AdManager.Instance.PerformAdIntegrationTest();
		}

		public void Play()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			// The tap sound still plays when a busy navigator turns the press into a no-op.
			if (NavigationManager.Instance.IsBusy)
			{
				return;
			}

			// The view is disposed only after the busy check passes, right before navigating.
			View.Dispose();
			NavigationManager.Instance.To(ScreenName.Albums, false);
		}

		public void ToSettings()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			if (NavigationManager.Instance.IsBusy)
			{
				return;
			}

			View.Dispose();
			NavigationManager.Instance.To(ScreenName.Settings, false);
		}

		public override void HandleBack()
		{
			UnityEngine.Application.Quit();
		}
	}
}
