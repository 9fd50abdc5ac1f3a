/*
 * Shows the amount of coins rewarded and pulses the coins panel each time it is updated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class YourRewardView : ViewBase<YourRewardView>
    {
        public Text CoinsText;
        public GameObject CoinsPanelGo;

        //actions

        public void UpdateView(int coins)
        {
            CoinsText.text = coins.ToString();

            CoinsPanelGo.transform.DOPunchScale(new Vector3(0.7f, 0.7f), 0.8f, 3, 1);
        }

    }
}
