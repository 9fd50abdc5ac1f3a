/*
 * Offers one package in a popup that fades in with Show, then fades out and destroys itself with
 * DismissPopup. CompletedCallback reports Cancelled when the popup is dismissed, or the purchase
 * status when Buy runs a purchase. Buy detaches the callback, dismisses this popup and opens a
 * purchasing popup under the same parent, which outlives it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class SuggestPackagePopup: MonoBehaviour
    {
        public System.Action<PurchaseStatus> CompletedCallback { get; set; }

        public CanvasGroup PopupCg;

        public ShopPackageItem PackageItem;

        private Tween _dismissingAnimation;
        private Tween _appearingAnimation;
        private object _locker = new object();

        public static SuggestPackagePopup Create(GameObject attachTo, System.Action<PurchaseStatus> completedCallback = null)
        {
            var prefab = PrefabContainer.Instance.GetPrefab<SuggestPackagePopup>();
            var newGo = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            newGo.transform.SetParent(attachTo.transform, false);
            var popup = newGo.GetComponent<SuggestPackagePopup>();
            // The callback may be null; both call sites check it before invoking.
            popup.CompletedCallback = completedCallback;
            return popup;
        }

        public void Show(PurchasePackage package)
        {
            lock (_locker)
            {
                // A previous appear fade is killed so that two fades do not drive the alpha at
                // once.
                if (_appearingAnimation != null)
                {
                    _appearingAnimation.Kill();
                }

                PackageItem.Package = package;
                PackageItem.UpdateRender();
                _appearingAnimation = PopupCg.DOFade(1f, 0.3f);
            }
        }

        public void DismissPopup()
        {
            lock (_locker)
            {
                if (_dismissingAnimation != null)
                {
                    // Killing an earlier dismiss skips its OnComplete, so the callback and Destroy
                    // run once, from the newest fade.
                    _dismissingAnimation.Kill();
                }

                _dismissingAnimation = PopupCg.DOFade(0f, 0.3f).OnComplete(() =>
                {
                    // Dismissal reports Cancelled; Buy takes the callback off before it dismisses,
                    // so a purchase reports only its result.
                    if (CompletedCallback != null)
                        CompletedCallback(PurchaseStatus.Cancelled);
                    Destroy(gameObject);
                });
            }
        }

        public void Buy()
        {
            // The callback is cleared before DismissPopup so that the fade's completion reports
            // nothing; the local copy reports the real status later.
            var completedCallback = CompletedCallback;
            CompletedCallback = null;
            DismissPopup();
            var popup = PurchasingPopup.Create(gameObject.transform.parent.gameObject);
            popup.ShowSpinner();
            // The purchase result arrives after this popup may already be destroyed; the callback
            // only touches the separate purchasing popup and the callback taken from this popup.
            PurchaseManager.Instance.BuyPackage(PackageItem.Package, (status) =>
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

                // Runs after the purchasing popup shows the outcome, for any status, Cancelled
                // included.
                if (completedCallback != null)
                    completedCallback(status);
            });
        }
    }
}
