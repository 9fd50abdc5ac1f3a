/*
 * Keeps a flag in SimpleStorage for whether the player has rated, false when never saved;
 * MarkAsRated sets it and commits right away.
 */
namespace FourPics
{
    public class RateRepository : RepositoryBase<RateRepository>
    {
        private const string HasRatedKey = "st2-has-rated";

        public bool HasRated {
            get { return SimpleStorage.Instance.GetBool(HasRatedKey, false); }
        }

        public void MarkAsRated() {
            SimpleStorage.Instance.SaveBool(HasRatedKey, true);
            CommitChanges();
        }
    }
}
