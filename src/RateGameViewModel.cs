/*
 * Runs the rate prompt, where moving on takes two presses unless the player has rated. The first
 * of those presses only updates the view.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class RateGameViewModel : ViewModelBase<RateGameViewModel, RateGameView>
	{
		public RateGameViewModel()
		{
		}

		public override ScreenName ScreenName => ScreenName.RateGame;
		public override RateGameView View => RateGameView.Instance;
		public override bool SaveInPrevious => false;

		public bool HasRated { get; set; }
		public bool MovedOnOnce { get; set; }

		public override void Refresh()
		{
			HasRated = false;
			MovedOnOnce = false;
			View.UpdateView();
		}

		public void RateGame()
		{
			TapSound();
			HasRated = true;
			RateManager.Instance.Rate();
			View.UpdateView();
		}

		public void MoveOn()
		{
			TapSound();

			// Without rating, the first press sets MovedOnOnce and redraws, and the second press
			// moves on; after rating, a single press moves on.
			if (!HasRated && !MovedOnOnce)
			{
				MovedOnOnce = true;
				View.UpdateView();
			}
			else
			{
				GameManager.Instance.MoveOn(true);
			}
		}

		public override void HandleBack()
		{

		}
	}
}
