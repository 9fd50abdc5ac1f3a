/*
 * Keeps a single persisted flag that records whether the player has shared.
 */
namespace FourPics
{
    public class ShareRepository : RepositoryBase<ShareRepository>
    {
        private const string HasSharedKey = "st2-has-shared";

        public ShareRepository()
        {
        }

        public void Share()
        {
            SimpleStorage.Instance.SaveBool(HasSharedKey, true);
            CommitChanges();
        }

        /// <summary>
        /// Reads false when the flag has never been written.
        /// </summary>
        public bool HasShared => SimpleStorage.Instance.GetBool(HasSharedKey, false);
    }
}
