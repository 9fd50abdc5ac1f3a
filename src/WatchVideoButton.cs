/*
 * A social button whose availability is whether AdManager has a video ad ready; its label reads
 * +2.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class WatchVideoButton: SocialButtonBase
    {
        public void Start()
        {
            Text.text = "+" + 2.ToString();
        }

        protected override bool IsAvailable
        {
            get { return AdManager.Instance.IsVideoAdReady; }
        }
    }
}
