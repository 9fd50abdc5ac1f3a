/*
 * Shows purchase progress as one of three mutually exclusive panels: spinner, success or error.
 * Create instantiates the prefab under a given object, and the Show methods switch between panels.
 * DismissPopup fades the canvas group out and destroys the popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class PurchasingPopup: MonoBehaviour
    {
        public GameObject SpinnerGo;
        public GameObject SuccessPanelGo;
        public GameObject ErrorPanelGo;

		public CanvasGroup PopupCg;

        public static PurchasingPopup Create(GameObject attachTo)
        {
            var prefab = PrefabContainer.Instance.GetPrefab<PurchasingPopup>();
            var newGo = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // worldPositionStays false keeps the prefab's local layout under the new parent.
            newGo.transform.SetParent(attachTo.transform, false);
            return newGo.GetComponent<PurchasingPopup>();
        }

        public void ShowSpinner()
        {
            SpinnerGo.SetActive(true);
            SuccessPanelGo.SetActive(false);
            ErrorPanelGo.SetActive(false);
            // Turns once per 1.2 s without end, until DismissPopup's KillAll stops it.
            SpinnerGo.transform.DORotate(new Vector3(0, 0, 360), 1.2f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1);
        }

		public void ShowSuccess()
        {
            SpinnerGo.SetActive(false);
            SuccessPanelGo.SetActive(true);
            ErrorPanelGo.SetActive(false);
        }

        public void ShowError()
        {
            SpinnerGo.SetActive(false);
            SuccessPanelGo.SetActive(false);
            ErrorPanelGo.SetActive(true);
        }

        public void DismissPopup()
        {
            // KillAll stops every running DOTween tween in the game, not only this popup's; it
            // must come before the fade, which it would otherwise kill too.
            DOTween.KillAll();
			PopupCg.DOFade(0f, 0.6f).OnComplete(() => 
            {
                SpinnerGo.SetActive(false);
                SuccessPanelGo.SetActive(false);
                ErrorPanelGo.SetActive(false);
                Destroy(gameObject);
            });
        }
    }
}
