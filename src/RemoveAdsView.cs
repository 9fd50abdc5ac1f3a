/*
 * Shows the suggested ad-removal package and switches between the purchased and not-purchased
 * panels.
 */
using UnityEngine;

namespace FourPics
{
    public class RemoveAdsView : ViewBase<RemoveAdsView>
    {
        public GameObject NotPurchasedPanelGo;
        public GameObject PurchasedPanelGo;
        public ShopPackageItem PackageItem;

        //actions

        public void UpdateSuggestedPackage(PurchasePackage package)
        {
            PackageItem.Package = package;
            PackageItem.UpdateRender();
        }

        public void UpdatePurchased(bool purchased)
        {
            NotPurchasedPanelGo.SetActive(!purchased);
            PurchasedPanelGo.SetActive(purchased);
        }
    }
}
