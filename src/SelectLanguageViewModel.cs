/*
 * Lists the available languages and applies the chosen one through the localization manager. It
 * returns to settings after a change or on back.
 */
using FourPics.Localization;
using Sirenix.OdinInspector;

namespace FourPics
{
	public class SelectLanguageViewModel : ViewModelBase<SelectLanguageViewModel, SelectLanguageView>
	{
		private System.Collections.Generic.List<Language> _languages;

		public SelectLanguageViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.SelectLanguage;
		public override SelectLanguageView View => SelectLanguageView.Instance;
		public override bool SaveInPrevious => false;

		public System.Collections.Generic.List<Language> Languages { get { return _languages; } set { _languages = value; View.UpdateLanguages(_languages); } }

		public override void Refresh()
		{
			Languages = LocalizationManager.Instance.GetAvailableLanguages();
		}

		public void ToSettings()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.Settings);
		}

		public void ChangeLanguage(Language language)
		{
			// A null selection is ignored, with no sound and no navigation.
			if (language == null)
			{
				return;
			}

			// The language changes before navigating, so the settings screen's Refresh reads the
			// new current language.
			LocalizationManager.Instance.ChangeLanguage(language);
			this.ToSettings();
		}

		public override void HandleBack()
		{
			this.ToSettings();
		}
	}
}
