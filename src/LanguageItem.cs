/*
 * Shows one language's icon, its localized name and whether it is active; on Select it hands that
 * language to SelectLanguageViewModel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class LanguageItem : MonoBehaviour 
    {
        public Language Language { get; set; }

        public Image Icon;
        public Text Text;
        public GameObject SelectedBackgroundGo;

        /// <summary>
        /// Reads Language with no null check, so Language must be set before this runs; only Select
        /// guards against null.
        /// </summary>
        public void UpdateRender()
        {
            Icon.sprite = ResourceManager.Instance.GetLanguageIcon(Language.Code);
            Text.text = LocalizationManager.Instance.GetLanguageName(Language.Code);
            SelectedBackgroundGo.SetActive(Language.IsActive);
        }

        public void Select()
        {
            if (Language == null) return;

            SelectLanguageViewModel.Instance.ChangeLanguage(Language);
        }
    }
}
