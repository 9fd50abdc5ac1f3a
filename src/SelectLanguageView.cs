/*
 * Builds a two-column grid of language cells. The first call sizes the columns from the content
 * width. Each language is matched to an existing cell by code, ignoring case, and updated, or else
 * a new cell is created. Every matched or created cell is then re-rendered. Cells for languages
 * missing from a later list are kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class SelectLanguageView : ViewBase<SelectLanguageView>
    {
        public GameObject LanguageListContentGo;
        public GameObject LanguageItemPrefab;
        public GridLayoutGroup LanguageListGlg;
        private bool _isInitialized;

        //items

        private List<LanguageItem> _languageItems = new List<LanguageItem>();

        //locks

        private object _locker = new object();

        //actions

        public void UpdateLanguages(List<Language> languages)
        {
            lock (_locker)
            {
                // Initialize locks the same object again. C# locks are re-entrant, so this nested
                // lock does not block.
                Initialize(languages);

                //instatntiate item prefabs if they aren't exist
                foreach (var language in languages)
                {
                    LanguageItem languageItem = null;
                    foreach (var item in _languageItems)
                    {
                        //existing item -> update
                        if (item.Language != null && item.Language.Code.Equals(language.Code, System.StringComparison.OrdinalIgnoreCase))
                        {
                            item.Language = language;
                            languageItem = item;
                            break;
                        }
                    }

                    //not existing item -> instantiate new one
                    if (languageItem == null)
                    {
                        var go = Instantiate(LanguageItemPrefab, Vector3.zero, Quaternion.identity);
                        go.transform.SetParent(LanguageListContentGo.transform, false);

                        languageItem = go.GetComponent<LanguageItem>();

                        languageItem.Language = language;
                        _languageItems.Add(languageItem);
                    }

                    languageItem.UpdateRender();
                }
            }
        }

        private void Initialize(List<Language> languages)
        {
            lock (_locker)
            {
                if (_isInitialized)
                {
                    return;
                }

                var rt = LanguageListContentGo.GetComponent<RectTransform>();

                // Two columns share the width, less one gap. For example, a width of 600 with
                // spacing 20 gives cells 290 wide. The cell height is left unchanged.
                var width = (rt.rect.width - LanguageListGlg.spacing.x) / 2;
                LanguageListGlg.cellSize = new Vector2(width, LanguageListGlg.cellSize.y);

                _isInitialized = true;
            }

        }
    }
}
