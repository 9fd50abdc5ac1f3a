/*
 * Shows the current sound, music, language and version settings. Each toggle swaps its icon sprite
 * and sets its label from a localization key chosen in the inspector.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class SettingsView : ViewBase<SettingsView>
    {
        public Image SfxImage;
        public Text SfxText;
        public Image MusicImage;
        public Text MusicText;
        public Image LanguageImage;
        public Text LanguageText;
        public Sprite SfxOnSprite;
        public Sprite SfxOffSprite;
        public Sprite MusicOnSprite;
        public Sprite MusicOffSprite;
        public Text CurrentVersionText;

        /// <summary>
        /// TermsPopup comes from I2 Localization and lets these key strings be picked from the
        /// localization terms in the editor.
        /// </summary>
        [TermsPopup("")]
        public string SfxOnTextKey;
        [TermsPopup("")]
        public string SfxOffTextKey;
        [TermsPopup("")]
        public string MusicOnTextKey;
        [TermsPopup("")]
        public string MusicOffTextKey;

        //actions

        public void UpdateSfx(bool sfxOn)
        {
            SfxImage.sprite = sfxOn ? SfxOnSprite : SfxOffSprite;
            // The text shown is whatever localized string GetText returns for the chosen on or off
            // key.
            SfxText.text = LocalizationManager.Instance.GetText(sfxOn ? SfxOnTextKey : SfxOffTextKey);
        }

        public void UpdateMusic(bool musicOn)
        {
            MusicImage.sprite = musicOn ? MusicOnSprite : MusicOffSprite;
            MusicText.text = LocalizationManager.Instance.GetText(musicOn ? MusicOnTextKey : MusicOffTextKey);
        }

        public void UpdateCurrentLanguage(Language currentLanguage)
        {
            LanguageText.text = currentLanguage.Name;
            LanguageImage.sprite = currentLanguage.Icon;
        }

        public void UpdateCurrentVersion(string currentVersionString)
        {
            CurrentVersionText.text = currentVersionString;
        }
    }
}
