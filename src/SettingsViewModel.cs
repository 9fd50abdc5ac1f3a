/*
 * Runs the settings screen. Refresh reads the music, sound and language state plus the application
 * version into the view. Each toggle stores whatever state the media manager returns after
 * switching. The other actions open the language list, go back to the main menu or open external
 * pages.
 */
using FourPics.Localization;
using Sirenix.OdinInspector;

namespace FourPics
{
	public class SettingsViewModel : ViewModelBase<SettingsViewModel, SettingsView>
	{
		private bool _isMusicOn;
		private bool _isSfxOn;
		private Language _currentLanguage;

		public SettingsViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.Settings;
		public override SettingsView View => SettingsView.Instance;
		public bool IsMusicOn { get { return _isMusicOn; } set { _isMusicOn = value; View.UpdateMusic(_isMusicOn); } }
		public bool IsSfxOn { get { return _isSfxOn; } set { _isSfxOn = value; View.UpdateSfx(_isSfxOn); } }
		public Language CurrentLanguage { get { return _currentLanguage; } set { _currentLanguage = value; View.UpdateCurrentLanguage(_currentLanguage); } }

		public override void Refresh()
		{
			// Re-read on every refresh, so a language changed on the selection screen shows on
			// return.
			IsMusicOn = MediaManager.Instance.IsMusicOn();
			IsSfxOn = MediaManager.Instance.IsSfxOn();
			CurrentLanguage = LocalizationManager.Instance.GetCurrentLanguage();
			View.UpdateCurrentVersion(UnityEngine.Application.version);
		}

		public void ToMainMenu()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.MainMenu);
		}

		public void ToggleSfx()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			// The tap plays before the toggle, so turning sound effects off still plays this tap.
			IsSfxOn = MediaManager.Instance.ToggleSfx();
		}

		public void ToggleMusic()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			// Takes the manager's returned state instead of flipping the local flag, so the view
			// matches the manager.
			IsMusicOn = MediaManager.Instance.ToggleMusic();
		}

		public void ChangeLanguage()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.SelectLanguage, false);
		}

		public void ToFacebook()
		{
			TapSound();
			// Opens an external page through Unity's Application.OpenURL.
			UnityEngine.Application.OpenURL("https://www.facebook.com/examplepuzzlegame/");
		}

		public void ToBraleto()
		{
			TapSound();
			UnityEngine.Application.OpenURL("http://studio.example/");
		}

		public override void HandleBack()
		{
			this.ToMainMenu();
		}
	}
}
