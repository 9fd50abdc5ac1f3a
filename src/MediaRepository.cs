namespace FourPics
{
    public class MediaRepository : RepositoryBase<MediaRepository>
    {
        private const string SfxOnKey = "st2-sfx-on";
        private const string MusicOnKey = "st2-music-on";

        public bool IsSfxOn() {
            return Singleton<SimpleStorage>.Instance.GetBool(SfxOnKey, true);
        }

        public bool IsMusicOn() {
            return Singleton<SimpleStorage>.Instance.GetBool(MusicOnKey, true);
        }

        public void SetIsSfxOn(bool value) {
            Singleton<SimpleStorage>.Instance.SaveBool(SfxOnKey, value);
            Singleton<SimpleStorage>.Instance.CommitChanges();
        }

        public void SetIsMusicOn(bool value) {
            Singleton<SimpleStorage>.Instance.SaveBool(MusicOnKey, value);
            Singleton<SimpleStorage>.Instance.CommitChanges();
        }
    }
}
