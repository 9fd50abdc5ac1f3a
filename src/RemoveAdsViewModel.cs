/*
 * Offers the cheapest purchase package to remove ads, runs the purchase behind a spinner popup,
 * and lets the player move on.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class RemoveAdsViewModel : ViewModelBase<RemoveAdsViewModel, RemoveAdsView>
	{
		private PurchasePackage _suggestedPackage;

		public RemoveAdsViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.RemoveAds;
		public override RemoveAdsView View => RemoveAdsView.Instance;
		public override bool SaveInPrevious => false;
		public PurchasePackage SuggestedPackage { get { return _suggestedPackage; } set { _suggestedPackage = value; View.UpdateSuggestedPackage(_suggestedPackage); } }

		public override void Refresh()
		{
			this.SuggestedPackage = PurchaseManager.Instance.GetCheapestPackage();

			// The purchased state is cleared on every refresh; only a successful purchase callback
			// sets it again.
			View.UpdatePurchased(false);
		}

		public void Buy()
		{
			TapSound();

			// The popup is attached to the parent of this view model's own object, not to the
			// view.
			var popup = PurchasingPopup.Create(gameObject.transform.parent.gameObject);
			popup.ShowSpinner();
			PurchaseManager.Instance.BuyPackage(this.SuggestedPackage, (status) =>
			{
				// Cancelled closes the popup, purchased shows success and marks the view, and any
				// other status shows an error.
				if (status == PurchaseStatus.Cancelled)
				{
					popup.DismissPopup();
				}
				else if (status == PurchaseStatus.Purchased)
				{
					popup.ShowSuccess();
					View.UpdatePurchased(true);
				}
				else
				{
					popup.ShowError();
				}
			});
		}

		public void MoveOn()
		{
			TapSound();
			GameManager.Instance.MoveOn(true);
		}

		public override void HandleBack()
		{

		}
	}
}
