/*
 * A language entry identified by Code; its icon and display name are looked up on each read, while
 * IsActive is set by whoever builds the entry.
 */
using UnityEngine;

namespace FourPics
{
    public class Language
    {
        public string Code { get; set; }

        public Sprite Icon {
            get { return ResourceManager.Instance.GetLanguageIcon(Code); }
        }

        public string Name {
            get { return LocalizationManager.Instance.GetLanguageName(Code); }
        }

        public bool IsActive { get; set; }
    }
}
