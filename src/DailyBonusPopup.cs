/*
 * Drives a daily-bonus popup through two stages: a shaking gift, then a congratulations panel with
 * the coins and the time to the next bonus. ShowGift starts an endless shake tween, and both
 * CollectDailyBonus and ClosePopup stop it through StopGiftAnimation before they hide panels.
 * CollectDailyBonus asks DailyBonusManager to record the collection before it reads the details,
 * so the countdown reflects the new state. ClosePopup fades the canvas group out, runs
 * PopupClosedCallback and destroys the popup's GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class DailyBonusPopup: MonoBehaviour
    {
        public System.Action PopupClosedCallback { get; set; }

        public GameObject GiftPanel;
        
        public GameObject CongratulationsPanel;
        public GameObject YouGetPanel;

        public Image GiftImage;
        public Text CoinsNumberText;
        public Text NextBonusInText;

        public Tween ShakeGiftAnimation { get; set; }

        public CanvasGroup DailyBonusPopupCg;

        public void ShowGift()
        {
            CongratulationsPanel.SetActive(false);
            GiftPanel.SetActive(true);
            // SetLoops(-1) repeats the one-second shake without end; the tween is stored so it can
            // be killed later.
            ShakeGiftAnimation = GiftImage.transform.DOShakePosition(1f, 20f, 10, 10f).SetLoops(-1);
        }

        public void CollectDailyBonus()
        {
            MediaManager.Instance.PlaySfx(Sfx.GoodEvent);

            StopGiftAnimation();

            GiftPanel.SetActive(false);

            DailyBonusManager.Instance.CollectDailyBonus();

            var bonusDetails = DailyBonusManager.Instance.GetDailyBonusDetails();

            // The amount shown is always the daily bonus, even when nothing was collected.
            CoinsNumberText.text = DailyBonusManager.BonusCoins.ToString();
            // TimeSpan.Hours and Minutes are components, so 1 day 5 h 7 m prints as 05:07 and the
            // days are not shown.
            NextBonusInText.text = string.Format("{0:00}:{1:00}", bonusDetails.TimeToNext.Hours, bonusDetails.TimeToNext.Minutes);

            CongratulationsPanel.SetActive(true);
            YouGetPanel.transform.DOPunchScale(new Vector3(0.7f, 0.7f), 0.8f, 3, 1f);
        }

        void StopGiftAnimation()
        {
            try
            {
                if (ShakeGiftAnimation != null && ShakeGiftAnimation.IsPlaying())
                {
                    ShakeGiftAnimation.Kill();
                }
            }
            catch { }
        }

        public void ClosePopup()
        {
            MediaManager.Instance.PlaySfx(Sfx.CommonTap);
            
            StopGiftAnimation();
            
            DailyBonusPopupCg.DOFade(0f, 0.3f).OnComplete(() => 
            {
                CongratulationsPanel.SetActive(false);
                GiftPanel.SetActive(false);
                if (PopupClosedCallback != null)
                    PopupClosedCallback();
                Destroy(gameObject);
            });
        }
    }
}
