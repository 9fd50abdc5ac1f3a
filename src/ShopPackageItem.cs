/*
 * Displays one purchase package's icon, coin reward and price; on buy, it opens a purchasing popup
 * over the shop view while PurchaseManager runs the purchase.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class ShopPackageItem: MonoBehaviour
    {
        public PurchasePackage Package { get; set; }
        
        public Image Image;
        public Text CoinsText;
        public Text PriceText;

        public void UpdateRender()
        {
            if (Package == null) return;

            Image.sprite = Package.Icon;
            CoinsText.text = Package.CoinsReward.ToString();
            PriceText.text = Package.FormattedPrice;
        }

        public void BuyPackage()
        {
            var popup = PurchasingPopup.Create(ShopView.Instance.gameObject);
            popup.ShowSpinner();
            // Cancelled closes the popup, Purchased shows success and any other status shows the
            // error panel; success and error leave the popup open.
            PurchaseManager.Instance.BuyPackage(Package, (status) => 
            {
                if (status == PurchaseStatus.Cancelled)
                {
                    popup.DismissPopup();
                }
                else if (status == PurchaseStatus.Purchased) 
                {
                    popup.ShowSuccess();
                }
                else 
                {
                    popup.ShowError();
                }
            });
        }
    }
}
