/*
 * Controls the main menu's looping tap-to-play pulse and the visibility of the ad test button.
 */
using DG.Tweening;
using UnityEngine;

namespace FourPics
{
    public class MainMenuView : ViewBase<MainMenuView>
    {
        public GameObject AdIntegrationTestButtonGameObject;
        public GameObject PlayCircleGo;
        private Tween _tapToPlayAnimation;
        private object _locker = new object();

        //actions

        public void UpdateView()
        {
            lock (_locker)
            {
                // A new endless pulse starts only when none is active, so repeated UpdateView
                // calls do not stack tweens.
                if (_tapToPlayAnimation == null || !_tapToPlayAnimation.IsActive())
                {
                    //restart
                    _tapToPlayAnimation = PlayCircleGo.transform.DOPunchScale(new Vector3(0.06f, 0.06f), 1.4f, 1, 1)
                        .SetLoops(-1);
                }
            }
        }

        public void ShowAdIntegrationTestButton(bool show)
        {
            AdIntegrationTestButtonGameObject.SetActive(show);    
        }

        public void Dispose()
        {
            lock (_locker)
            {
                if (_tapToPlayAnimation != null)
                {
                    // Kill without completion can leave the circle mid-punch, so its scale is
                    // reset to one.
                    _tapToPlayAnimation.Kill();

                    PlayCircleGo.transform.localScale = Vector3.one;
                }
            }
        }
    }
}
