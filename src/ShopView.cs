/*
 * Shows the coin balance, an optional bulb icon and the shop package list. Packages are matched to
 * existing cells by code, ignoring case, and re-bound. Unmatched packages get a new cell from the
 * prefab. Every matched or created cell is re-rendered. Cells for packages missing from a later
 * list stay in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class ShopView : ViewBase<ShopView>
    {
        //template

        public GameObject PackageListGo;
        public GameObject ShopPackageItemPrefab;
        public Text CurrentBalanceCoinsText;
        public GameObject BulbIconGo;

        //items

        private List<ShopPackageItem> _shopPackageItems = new List<ShopPackageItem>();

        //actions

        public void UpdateBulb()
        {
            // The bulb is shown only when the localization manager reports a
            // purchase-and-remove-ads translation.
            BulbIconGo.SetActive(LocalizationManager.Instance.HasMakePurchaseAndRemoveAdTranslation);
        }

        public void UpdateProgress(Progress progress)
        {
            CurrentBalanceCoinsText.text = progress.Coins.ToString();
        }

        public void UpdatePackages(List<PurchasePackage> packages)
        {
            foreach (var package in packages)
            {
                ShopPackageItem packageItem = null;
                foreach (var item in _shopPackageItems)
                {
                    //existing item -> update
                    if (item.Package != null && item.Package.Code.Equals(package.Code, System.StringComparison.OrdinalIgnoreCase))
                    {
                        item.Package = package;
                        packageItem = item;
                        break;
                    }
                }

                //not existing item -> instantiate new one
                if (packageItem == null)
                {
                    var go = Instantiate(ShopPackageItemPrefab, Vector3.zero, Quaternion.identity);
                    go.transform.SetParent(PackageListGo.transform, false);

                    packageItem = go.GetComponent<ShopPackageItem>();

                    packageItem.Package = package;
                    _shopPackageItems.Add(packageItem);
                }

                packageItem.UpdateRender();
            }
        }
    }
}
