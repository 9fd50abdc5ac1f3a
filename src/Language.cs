using UnityEngine;

namespace FourPics
{
    public class Language
    {
        public string Code { get; set; }

        public Sprite Icon {
            get { return Singleton<ResourceManager>.Instance.GetLanguageIcon(Code); }
        }

        public string Name {
            get { return Singleton<LocalizationManager>.Instance.GetLanguageName(Code); }
        }

        public bool IsActive { get; set; }
    }
}
