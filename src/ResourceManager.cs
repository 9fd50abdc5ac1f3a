/*
 * Loads sprites by name from the two asset bundles that BundleManager holds. Photos come from the
 * photos bundle by numeric id. UI art comes from the UI bundle under a fixed prefix plus a code.
 */
using UnityEngine;

namespace FourPics
{
    public class ResourceManager : Singleton<ResourceManager>
    {
        public Sprite GetPhoto(int id)
        {
            // Photo 42 is the asset named "42".
            return BundleManager.Instance.PhotosBundle.LoadAsset<Sprite>(id.ToString());
        }

        public Sprite GetLanguageIcon(string code)
        {
            return GetUISprite("language-" + code);
        }

        public Sprite GetPackageSprite(PurchasePackage package)
        {
            return GetUISprite("package-" + package.GirlEmotion);
        }

        public Sprite GetAlbumCover(string albumCode)
        {
            return GetUISprite("album-cover-" + albumCode);
        }

        public Sprite GetAlbumIcon(string albumCode)
        {
            return GetUISprite("album-icon-" + albumCode);
        }

        private Sprite GetUISprite(string name)
        {
            return BundleManager.Instance.UIBundle.LoadAsset<Sprite>(name);
        }
    }
}
