/*
 * Shows the daily gift state. Before the gift is taken, the take overlay is shown and the gift
 * shakes in an endless loop. After it is taken, the shake is stopped, the took overlay is shown
 * and the coins panel pulses. The remaining setters fill in the countdown text and the coins
 * received.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class DailyBonusView : ViewBase<DailyBonusView>
    {
        public GameObject TakeGiftOverlayGo;
        public GameObject TookGiftOverlayGo;
        public GameObject GiftGo;
        public Text YouGetCoinsText;
        public GameObject CoinsPanelGo;
        public Text NextBonusInValue;

        //properties

        public Tween ShakeGiftAnimation { get; set; }

        //actions

        public void UpdateTookGift(bool tookGift)
        {
            if (!tookGift)
            {
                TakeGiftOverlayGo.SetActive(true);
                TookGiftOverlayGo.SetActive(false);

                // Loops of -1 repeat forever, so this tween runs until StopGiftAnimation kills it.
                ShakeGiftAnimation =
                    GiftGo.transform.DOShakePosition(1f, 20, 10, 10, false, true).SetLoops(-1);
            }
            else
            {
                StopGiftAnimation();

                TakeGiftOverlayGo.SetActive(false);
                TookGiftOverlayGo.SetActive(true);

                // A one-off punch of the coins panel scale over 0.8 seconds.
                CoinsPanelGo.transform.DOPunchScale(new Vector3(0.7f, 0.7f), 0.8f, 3, 1);
            }
        }

        public void UpdateDailyBonusDetails(DailyBonusDetails dailyBonusDetails)
        {
            NextBonusInValue.text = dailyBonusDetails.NextInString;
        }

        public void UpdateCoinsReceived(int coinsReceived)
        {
            YouGetCoinsText.text = coinsReceived.ToString();
        }

        private void StopGiftAnimation()
        {
            try
            {
                // The tween is killed only while it is playing. Passing false leaves the gift
                // where the shake left it rather than snapping it to the end state.
                if (ShakeGiftAnimation != null && ShakeGiftAnimation.IsPlaying())
                {
                    ShakeGiftAnimation.Kill(false);
                }
            }
            catch
            {

            }
        }
    }
}
