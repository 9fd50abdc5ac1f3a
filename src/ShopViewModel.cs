/*
 * Runs the shop screen. Refresh loads the purchase packages and progress and updates the bulb
 * display. The actions return to the previous screen or show a video ad.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class ShopViewModel : ViewModelBase<ShopViewModel, ShopView>
	{
		private System.Collections.Generic.List<PurchasePackage> _packages;
		private Progress _progress;

		public ShopViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.Shop;
		public override ShopView View => ShopView.Instance;
		public System.Collections.Generic.List<PurchasePackage> Packages { get { return _packages; } set { _packages = value; View.UpdatePackages(_packages); } }
		public Progress Progress { get { return _progress; } set { _progress = value; View.UpdateProgress(_progress); } }


		public override void Refresh()
		{
			Packages = PurchaseManager.Instance.GetPackages();
			Progress = ProgressManager.Instance.GetProgress();

			View.UpdateBulb();
		}

		public void NavigateBack()
		{
			TapSound();
			// Uses back navigation rather than a fixed screen, since the shop is opened from the
			// albums, game and hints screens.
			NavigationManager.Instance.Back();
		}

		public void WatchVideo()
		{
			TapSound();
			AdManager.Instance.ShowVideoAd();
		}

		public override void HandleBack()
		{
			// Back is ignored while an overlaid ad is showing.
			if (!AdManager.Instance.IsShowingOverlayedAds)
			{
				this.NavigateBack();
			}
		}
	}
}
