/*
 * Persists the ads-disabled flag through SimpleStorage; it reads false until DisableAds saves and
 * commits true.
 */
namespace FourPics
{
	public class AdRepository : RepositoryBase<AdRepository>
	{
		private const string AdsDisabledKey = "st2-ads-disabled";

		public bool GetAdsDisabled()
		{
			return SimpleStorage.Instance.GetBool(AdsDisabledKey, false);
		}

		public void DisableAds()
		{
			SimpleStorage.Instance.SaveBool(AdsDisabledKey, true);
			SimpleStorage.Instance.CommitChanges();
		}
	}
}
