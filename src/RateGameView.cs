/*
 * Shows exactly one of three rating panels, according to whether the player has rated or has moved
 * on once.
 */
using UnityEngine;

namespace FourPics
{
    public class RateGameView : ViewBase<RateGameView>
    {
        public GameObject InitialPanelGo;
        public GameObject DeclinedOncePanelGo;
        public GameObject RatedPanelGo;

        //actions

        public void UpdateView()
        {
            var rateGameViewModel = RateGameViewModel.Instance;

            // Rated wins over everything else. Otherwise MovedOnOnce decides between the initial
            // panel and the declined-once panel.
            InitialPanelGo.SetActive(!rateGameViewModel.HasRated && !rateGameViewModel.MovedOnOnce);
            DeclinedOncePanelGo.SetActive(!rateGameViewModel.HasRated && rateGameViewModel.MovedOnOnce);
            RatedPanelGo.SetActive(rateGameViewModel.HasRated);
        }
    }
}
