/*
 * Holds a fixed set of four hint objects and charges coins for them. TryUseHint reads the shared
 * player progress, deducts the hint price, saves it, and then runs the hint's own Use. When coins
 * fall short, it asks PurchaseManager for a package that covers the shortfall instead.
 */
using System;
using System.Collections.Generic;

namespace FourPics
{
    public class HintManager : Singleton<HintManager>
    {
        private List<Hint> _hints;

        public HintManager()
        {
            _hints = new List<Hint>
            {
                new RemoveFakePhotoHint(),
                new RevealPhotosNumberHint(),
                new ShowCorrectPhotoHint(),
                new SkipTaskHint()
            };
        }

        public List<Hint> GetHints() => _hints;

        /// <summary>
        /// Linear search that returns the first hint of the given type, or null when the list has
        /// none.
        /// </summary>
        public Hint GetHint(HintType hintType)
        {
            Hint hint = null;
            foreach (var item in _hints)
            {
                if (item.Type == hintType)
                {
                    hint = item;
                    break;
                }
            }
            return hint;
        }

        public SpendCoinsResult TryUseHint(Hint hint)
        {
            var spendCoinsResult = new SpendCoinsResult();
           
            var progress = ProgressManager.Instance.GetProgress();
            // A positive value means a shortfall. A price of 30 with 20 coins gives 10 lacking,
            // which goes to GetSuggestedPackage. A price of 10 with 93 coins gives -83, so the 10
            // coins are spent.
            var lackingCoins = hint.Price - progress.Coins;

            if (lackingCoins <= 0)
            {
                // A hidden hint is neither charged nor used, even when enough coins are available,
                // and HasSpent stays unset.
                if (!hint.IsHidden)
                {
                    spendCoinsResult.HasSpent = true;
                    progress.Coins -= hint.Price;
                    // Progress is saved before Use runs, so a hint that loads and saves progress
                    // itself, such as SkipTaskHint, starts from the reduced balance.
                    progress.Save();
                    hint.Use();
                }
            }
            else
            {
                spendCoinsResult.SuggestedPackage = PurchaseManager.Instance.GetSuggestedPackage(lackingCoins);
            }

            return spendCoinsResult;
        }
    }
}
