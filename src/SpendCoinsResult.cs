/*
 * Plain data for a coin spend: whether it happened, the shortfall and a package to suggest.
 */
namespace FourPics
{
    public class SpendCoinsResult
    {
        public bool HasSpent { get; set; }

        public int LackingCoins { get; set; }

        public PurchasePackage SuggestedPackage { get; set; }
    }
}
