/*
 * Screen model for the reward screen. Refresh pushes RewardedCoinsAmount into the view, so the
 * amount must be set before refreshing. MoveOn returns to Shop or Hints when either was the
 * previous screen. Otherwise it hands control to GameManager.
 */
using UnityEngine;

namespace FourPics
{
    public class YourRewardViewModel : ViewModelBase<YourRewardViewModel, YourRewardView>
    {
        public YourRewardViewModel()
        {
        }

        public override ScreenName ScreenName
        {
            get { return ScreenName.YourReward; }
        }

        public override YourRewardView View
        {
            get { return YourRewardView.Instance; }
        }

        /// <summary>
        /// This screen reports false for SaveInPrevious.
        /// </summary>
        public override bool SaveInPrevious { get { return false; } }

        public override void Refresh()
        {
            View.UpdateView(RewardedCoinsAmount);
        }

        //properties

        public int RewardedCoinsAmount { get; set; }

        //actions

        public void MoveOn()
        {
            MediaManager.Instance.PlaySfx(Sfx.CommonTap);
            // Only the previous screen is checked. Any screen other than Shop or Hints continues
            // the game.
            if (NavigationManager.Instance.PreviousScreenName == ScreenName.Shop)
            {
                NavigationManager.Instance.To(ScreenName.Shop, true);
            }
            else if (NavigationManager.Instance.PreviousScreenName == ScreenName.Hints)
            {
                NavigationManager.Instance.To(ScreenName.Hints, true);
            }
            else
            {
                GameManager.Instance.MoveOn(true);
            }
        }

        /// <summary>
        /// The empty handler makes Back do nothing on this screen.
        /// </summary>
        public override void HandleBack()
        {
        }
    }
}
