/*
 * Stores the sound effect and music switches as booleans in SimpleStorage. Both default to on when
 * never saved, and each setter commits right away.
 */
namespace FourPics
{
    public class MediaRepository : RepositoryBase<MediaRepository>
    {
        private const string SfxOnKey = "st2-sfx-on";
        private const string MusicOnKey = "st2-music-on";

        public bool IsSfxOn() {
            return SimpleStorage.Instance.GetBool(SfxOnKey, true);
        }

        public bool IsMusicOn() {
            return SimpleStorage.Instance.GetBool(MusicOnKey, true);
        }

        public void SetIsSfxOn(bool value) {
            SimpleStorage.Instance.SaveBool(SfxOnKey, value);
            SimpleStorage.Instance.CommitChanges();
        }

        public void SetIsMusicOn(bool value) {
            SimpleStorage.Instance.SaveBool(MusicOnKey, value);
            SimpleStorage.Instance.CommitChanges();
        }
    }
}
