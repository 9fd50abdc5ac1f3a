/*
 * Decides when to ask the player to rate the game and opens the store page when they choose to.
 */
using UnityEngine;

namespace FourPics
{
    public class RateManager : Singleton<RateManager>
    {
        public void Rate() {
            // Marked before the page opens, so ShouldAskForRate turns false even if the player
            // leaves without rating.
            RateRepository.Instance.MarkAsRated();
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.braleto.stereotypo2");
        }

        public bool ShouldAskForRate {
            get {
                bool result = false;
                if (RateRepository.Instance.HasRated) {
                    result = false;
                } else {
                    int completed = ProgressManager.Instance.GetProgress().SolvedTasks;
                    // Asks at each positive multiple of 10 solved tasks: 10 and 20 ask, while 0
                    // and 15 do not.
                    if (completed > 0 && 0 == completed % 10) {
                        result = true;
                    }
                }
                return result;
            }
        }
    }
}
