/*
 * Shows the level reward and chooses between the watch-ad layout and the plain next-button layout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class LevelCompletedView : ViewBase<LevelCompletedView>
    {
        public Text LevelCoinsText;
        public Text WatchVideoCoinsText;
        public GameObject WatchAdButtonGo;
        public GameObject GreyNextButtonGo;
        public GameObject PinkNextButtonGo;

        //actions

        public void UpdateView(bool showVideoAd)
        {
            LevelCoinsText.text = 3.ToString();
            WatchVideoCoinsText.text = "+" + 2.ToString();
            // With a video ad, the ad button appears beside a grey next button. Without one, only
            // the pink next button is shown.
            WatchAdButtonGo.SetActive(showVideoAd);
            GreyNextButtonGo.SetActive(showVideoAd);
            PinkNextButtonGo.SetActive(!showVideoAd);
        }

    }
}
