/*
 * Runs the daily bonus screen. The player collects the gift, after which the view shows the bonus
 * details and the coin amount. Back only works once the gift has been taken.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class DailyBonusViewModel : ViewModelBase<DailyBonusViewModel, DailyBonusView>
	{
		private bool _tookGift;
		private DailyBonusDetails _dailyBonusDetails;
		private int _coinsReceived;

		public override ScreenName ScreenName => ScreenName.DailyBonus;
		public override DailyBonusView View => DailyBonusView.Instance;
		/// <summary>
		/// Overrides the base default of true for this screen.
		/// </summary>
		public override bool SaveInPrevious => false;

		public bool TookGift { get { return _tookGift; } set { _tookGift = value; View.UpdateTookGift(_tookGift); } }
		public DailyBonusDetails DailyBonusDetails { get { return _dailyBonusDetails; } set { _dailyBonusDetails = value; View.UpdateDailyBonusDetails(_dailyBonusDetails); } }
		public int CoinsReceived { get { return _coinsReceived; } set { _coinsReceived = value; View.UpdateCoinsReceived(_coinsReceived); } }

		public override void Refresh()
		{
			// Reset on every refresh, so each visit starts with the gift not taken and back
			// disabled.
			TookGift = false;
		}

		public void TakeGift()
		{
			TapSound();
			MediaManager.Instance.PlaySfx(Sfx.GoodEvent);

			DailyBonusManager.Instance.CollectDailyBonus();
			DailyBonusDetails = DailyBonusManager.Instance.GetDailyBonusDetails();
			// The shown amount is the fixed daily bonus and does not come from the collect call.
			this.CoinsReceived = DailyBonusManager.BonusCoins;
			this.TookGift = true;
		}

		public void NavigateBack()
		{
			TapSound();
			NavigationManager.Instance.Back();
		}


		public override void HandleBack()
		{
			// Back is ignored until the gift has been taken.
			if (TookGift)
			{
				this.NavigateBack();
			}
		}
	}
}
