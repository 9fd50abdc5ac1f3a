// Stand-in for I2 Localization (I2.Loc): terms read from Translations.tsv beside the build
// (one row a term, one column a language); the chosen language is kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string LanguageKey = "I2 Language";

        static List<string> _codes;
        static Dictionary<string, string[]> _terms;
        static string _current;

        static LocalizationManager()
        {
            Engine.Resetting += () => _current = null;
        }

        public static string CurrentLanguageCode
        {
            get
            {
                if (_current == null)
                {
                    Load();
                    _current = PlayerPrefs.GetString(LanguageKey, "");
                    if (!_codes.Contains(_current))
                        _current = _codes.Count > 0 ? _codes[0] : "";
                }
                return _current;
            }
            set
            {
                Load();
                if (!_codes.Contains(value))
                    return;
                _current = value;
                PlayerPrefs.SetString(LanguageKey, value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Both flags are ignored in this stub, which returns every column code from
        /// Translations.tsv. I2 Localization uses them to leave out region variants and disabled
        /// languages.
        /// </summary>
        public static List<string> GetAllLanguagesCode(bool allowRegions = true, bool skipDisabled = true)
        {
            Load();
            return new List<string>(_codes);
        }

        /// <summary>
        /// Only term and overrideLanguage matter in this stub. It does no RTL fixing or parameter
        /// filling, unlike I2 Localization.
        /// </summary>
        public static string GetTranslation(string term, bool fixForRTL = true, int maxLineLengthForRTL = 0,
            bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null,
            string overrideLanguage = null)
        {
            Load();
            int column = _codes.IndexOf(overrideLanguage ?? CurrentLanguageCode);
            string[] row;
            if (column < 0 || term == null || !_terms.TryGetValue(term, out row) || column >= row.Length || row[column] == "")
                return null;
            return row[column];
        }

        static void Load()
        {
            if (_terms != null)
                return;
            _codes = new List<string>();
            _terms = new Dictionary<string, string[]>();
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Translations.tsv"));
            for (int i = 0; i < lines.Length; i++)
            {
                var cells = lines[i].Split('\t');
                if (i == 0)
                {
                    for (int c = 1; c < cells.Length; c++)
                        _codes.Add(cells[c].Trim());
                }
                else if (cells[0] != "")
                {
                    var row = new string[cells.Length - 1];
                    Array.Copy(cells, 1, row, 0, row.Length);
                    _terms[cells[0]] = row;
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TermsPopupAttribute : Attribute
    {
        public TermsPopupAttribute(string filter)
        {
        }
    }
}
