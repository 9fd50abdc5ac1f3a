/*
 * Wraps the I2 Localization library for the game. It lists the languages I2 knows as Language
 * entries, marks the current one, switches languages and builds translated strings from fixed term
 * keys and format strings. Entries are rebuilt on every GetAvailableLanguages call, so IsActive
 * reflects the language that is current at that moment.
 */
using System;
using System.Collections.Generic;
using I2.Loc;

namespace FourPics
{
    public class LocalizationManager : Singleton<LocalizationManager>
    {
        private const string AlbumNameFormat = "albums/{0}";
        private const string TaskContentFormat = "tasks/{0}";
        private const string LanguageNameKey = "common/language-name";
        private const string CurrentLevelFormatKey = "game/level-format";
        private const string NextBonusInFormatKey = "dailybonus/get-next-in";
        private const string MakePurchaseAndRemoveAdTranslationKey = "shop/make-purchase-and-remove-ad";

        /// <summary>
        /// Returns the first entry marked active, or null when no available code matches the
        /// current one.
        /// </summary>
        public Language GetCurrentLanguage() {
            Language activeLanguage = null;
            foreach (var language in GetAvailableLanguages()) {
                if (language.IsActive) {
                    activeLanguage = language;
                    break;
                }
            }
            return activeLanguage;
        }

        public void ChangeLanguage(Language language) {
            // Language objects already handed out keep their old IsActive values; fetch the list
            // again to see the change.
            I2.Loc.LocalizationManager.CurrentLanguageCode = language.Code;
        }

        public List<Language> GetAvailableLanguages() {
            List<Language> result = new List<Language>();
            var languages = I2.Loc.LocalizationManager.GetAllLanguagesCode(true, true);
            var currentLanguageCode = I2.Loc.LocalizationManager.CurrentLanguageCode;
            foreach (var languageCode in languages) {
                // This is an ordinal, case-sensitive match against the current code.
                var language = new Language {Code = languageCode, IsActive = languageCode.Equals(currentLanguageCode)};
                result.Add(language);
            }
            return result;
        }

        public string GetTaskContent(int taskId) {
            // The term key is built from the id, e.g. task 42 reads "tasks/42".
            return I2.Loc.LocalizationManager.GetTranslation(string.Format(TaskContentFormat, taskId));
        }

        public string GetText(string resourceKey) {
            return I2.Loc.LocalizationManager.GetTranslation(resourceKey);
        }

        public string GetLanguageName(string code) {
            // The code is passed as the language to translate into, so the name comes back in the
            // given language rather than the current one.
            return I2.Loc.LocalizationManager.GetTranslation(LanguageNameKey, true, 0, true, false, null, code);
        }

        public string GetCurrentLanguageName(string code) {
            return I2.Loc.LocalizationManager.GetTranslation(LanguageNameKey);
        }

        public string GetCurrentLevelString(int currentLevel) {
            // The translated text serves as the format string, with the level number as its first
            // argument.
            return string.Format(I2.Loc.LocalizationManager.GetTranslation(CurrentLevelFormatKey), currentLevel);
        }

        public string GetNextBonusInString(TimeSpan timeToNext) {
            // Uses the Hours component, which runs from 0 to 23, so whole days are not shown; 1 h
            // 5 min gives "01:05".
            string formattedTime = $"{timeToNext.Hours:00}:{timeToNext.Minutes:00}";
            return string.Format(I2.Loc.LocalizationManager.GetTranslation(NextBonusInFormatKey), formattedTime);
        }

        public bool HasMakePurchaseAndRemoveAdTranslation {
            get {
                var translation = I2.Loc.LocalizationManager.GetTranslation(MakePurchaseAndRemoveAdTranslationKey);
                // True only when a translation exists and holds more than whitespace.
                return translation != null && !string.IsNullOrEmpty(translation.Trim());
            }
        }
    }
}
