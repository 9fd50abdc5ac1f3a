/*
 * Runs the hints screen. Refresh loads the hints, progress and shared flag, and the actions share
 * the game, show a video ad or spend coins on a hint. A paid hint either skips the task through
 * the game manager or returns to the game screen, telling the game view model when the
 * photos-number hint was used. When coins are short and a package is suggested, a purchase popup
 * opens, and a purchase made there reloads progress.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class HintsViewModel : ViewModelBase<HintsViewModel, HintsView>
	{
		private System.Collections.Generic.List<Hint> _hints;
		private Progress _progress;
		private bool _hasShared;

		public HintsViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.Hints;
		public override HintsView View => HintsView.Instance;
		public System.Collections.Generic.List<Hint> Hints { get { return _hints; } set { _hints = value; View.UpdateHints(_hints); } }
		public Progress Progress { get { return _progress; } set { _progress = value; View.UpdateProgress(_progress); } }
		public bool HasShared { get { return _hasShared; } set { _hasShared = value; View.UpdateShare(_hasShared); } }

		public override void Refresh()
		{
			Hints = HintManager.Instance.GetHints();
			Progress = ProgressManager.Instance.GetProgress();
			HasShared = ShareManager.Instance.HasShared;
		}

		public void ToShop()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.Shop, false);
		}

		public void NavigateBack()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			NavigationManager.Instance.To(ScreenName.Game, true);
		}

		public void ShareGame()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			// Only a successful share marks the screen as shared and reloads progress.
			if (ShareManager.Instance.Share())
			{
				HasShared = true;
				Progress = ProgressManager.Instance.GetProgress();
			}
		}

		public void WatchAd()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			AdManager.Instance.ShowVideoAd();
		}

		public void UseHint(Hint hint)
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
			SpendCoinsResult result = HintManager.Instance.TryUseHint(hint);
			// There are three outcomes: not spent with a suggestion opens the popup, spent applies
			// the hint, and not spent without a suggestion does nothing beyond the tap.
			if (!result.HasSpent && result.SuggestedPackage != null)
			{
				SuggestPackagePopup.Create(View.gameObject, (purchaseStatus) =>
				{
					if (purchaseStatus == PurchaseStatus.Purchased)
					{
						Progress = ProgressManager.Instance.GetProgress();
					}
				}).Show(result.SuggestedPackage);
			}
			else if (result.HasSpent)
			{
				MediaManager.Instance.PlaySfx(Sfx.GoodEvent2);

				if (hint.Type == HintType.SkipTask)
				{
					GameManager.Instance.MoveOn(false);
				}
				else
				{
					NavigationManager.Instance.To(ScreenName.Game, true);
					// The game view model is told about the photos-number hint after navigation
					// back to the game has been requested.
					if (hint.Type == HintType.RevealPhotosNumber)
					{
						GameViewModel.Instance.RevealPhotosNumberHintUsed();
					}
				}
			}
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
