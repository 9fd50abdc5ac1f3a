/*
 * Controls music and sound effects through AudioController and reads and saves the on/off settings
 * through MediaRepository. Pause and resume follow the music setting, so they do nothing while
 * music is off. Toggling music pauses or resumes it before saving the new value.
 */
namespace FourPics
{
    public class MediaManager : Singleton<MediaManager>
    {
        /// <summary>
        /// Guards setting reads and toggles; methods that call each other under this lock rely on
        /// C# locks being reentrant on the same thread.
        /// </summary>
        private object _locker = new object();

        public void Initialize() {
            if (IsMusicOn()) {
                // The theme starts only if music is on at initialization.
                AudioController.PlayMusic("MainTheme", 1.0f, 0f, 0f);
            }
        }

        public void PlaySfx(Sfx sfx) {
            lock (_locker) {
                if (IsSfxOn()) {
                    // The effect is played under the enum value's name.
                    AudioController.Play(sfx.ToString());
                }
            }
        }

        public bool IsSfxOn() {
            lock (_locker) {
                return MediaRepository.Instance.IsSfxOn();
            }
        }

        public bool IsMusicOn() {
            lock (_locker) {
                return MediaRepository.Instance.IsMusicOn();
            }
        }

        public bool ToggleSfx() {
            lock (_locker) {
                bool value = !IsSfxOn();
                MediaRepository.Instance.SetIsSfxOn(value);
                return value;
            }
        }

        public bool ToggleMusic() {
            lock (_locker) {
                bool isMusicOn = !IsMusicOn();
                if (isMusicOn) {
                    ResumeMusicInner();
                } else {
                    PauseMusicInner();
                }
                MediaRepository.Instance.SetIsMusicOn(isMusicOn);
                return isMusicOn;
            }
        }

        /// <summary>
        /// Called around ad playback; with music turned off it leaves the audio alone.
        /// </summary>
        public void PauseMusic() {
            if (IsMusicOn()) {
                PauseMusicInner();
            }
        }

        public void ResumeMusic() {
            if (IsMusicOn()) {
                ResumeMusicInner();
            }
        }

        private void PauseMusicInner() {
            AudioController.PauseMusic(0f);
        }

        private void ResumeMusicInner() {
            AudioController.UnpauseMusic(0f);
        }
    }
}
