namespace FourPics
{
    public class RateRepository : RepositoryBase<RateRepository>
    {
        private const string HasRatedKey = "st2-has-rated";

        public bool HasRated {
            get { return Singleton<SimpleStorage>.Instance.GetBool(HasRatedKey, false); }
        }

        public void MarkAsRated() {
            Singleton<SimpleStorage>.Instance.SaveBool(HasRatedKey, true);
            CommitChanges();
        }
    }
}
