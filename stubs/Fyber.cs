// Stand-in for the Fyber ad service (FyberPlugin): every request is answered with an ad on a later
// frame, ads play at once and finish OK, and what happens is logged; nothing is shown.
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO,
        INTERSTITIAL,
        BANNER
    }

    public enum AdStatus
    {
        OK,
        Error
    }

    public enum AdMobNetworkBannerSizes
    {
        SMART_BANNER
    }

    public interface RequestCallback
    {
        void OnAdAvailable(Ad ad);
        void OnAdNotAvailable(AdFormat adFormat);
        void OnRequestError(RequestError error);
    }

    public interface AdCallback
    {
        void OnAdStarted(Ad ad);
        void OnAdFinished(AdResult result);
    }

    public interface BannerAdCallback
    {
        void OnAdLoaded(BannerAd ad);
        void OnAdError(BannerAd ad, string error);
    }

    public class RequestError
    {
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; set; }
        public AdStatus Status { get; set; }
    }

    public class Fyber
    {
        string _appId;
        string _token;

        public static Fyber With(string appId)
        {
            return new Fyber { _appId = appId };
        }

        public Fyber WithSecurityToken(string token)
        {
            _token = token;
            return this;
        }

        public void Start()
        {
            Debug.Log("FyberPlugin: started with app id " + _appId + (_token != null ? " and a security token" : ""));
        }
    }

    public static class FyberLogger
    {
        public static void EnableLogging(bool enable)
        {
            Debug.Log("FyberPlugin: logging " + (enable ? "enabled" : "disabled"));
        }
    }

    public static class IntegrationAnalyzer
    {
        public static void ShowTestSuite()
        {
            Debug.Log("FyberPlugin: integration test suite requested (no networks in the stand-in)");
        }
    }

    public abstract class Requester<T> where T : Requester<T>
    {
        RequestCallback _callback;

        public T WithCallback(RequestCallback callback)
        {
            _callback = callback;
            return (T)this;
        }

        public void Request()
        {
            var callback = _callback;
            var ad = MakeAd();
            Debug.Log("FyberPlugin: " + ad.AdFormat + " requested");
            Engine.Later(() =>
            {
                Debug.Log("FyberPlugin: " + ad.AdFormat + " available");
                callback.OnAdAvailable(ad);
            });
        }

        protected abstract Ad MakeAd();
    }

    public class RewardedVideoRequester : Requester<RewardedVideoRequester>
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        /// <summary>
        /// The flag is ignored in this stub. In the Fyber plugin it decides whether the user is
        /// notified when the rewarded video completes.
        /// </summary>
        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            return this;
        }

        protected override Ad MakeAd()
        {
            return new Ad(AdFormat.REWARDED_VIDEO);
        }
    }

    public class InterstitialRequester : Requester<InterstitialRequester>
    {
        public static InterstitialRequester Create()
        {
            return new InterstitialRequester();
        }

        protected override Ad MakeAd()
        {
            return new Ad(AdFormat.INTERSTITIAL);
        }
    }

    public class BannerRequester : Requester<BannerRequester>
    {
        public static BannerRequester Create()
        {
            return new BannerRequester();
        }

        /// <summary>
        /// The size is ignored in this stub. The Fyber plugin uses it to pick the AdMob banner
        /// size.
        /// </summary>
        public BannerRequester WithNetworkSize(AdMobNetworkBannerSizes size)
        {
            return this;
        }

        protected override Ad MakeAd()
        {
            return new BannerAd();
        }
    }

    public class Ad
    {
        AdCallback _callback;

        public Ad(AdFormat format)
        {
            AdFormat = format;
        }

        public AdFormat AdFormat { get; private set; }

        public Ad WithCallback(AdCallback callback)
        {
            _callback = callback;
            return this;
        }

        public virtual void Start()
        {
            var callback = _callback;
            Debug.Log("FyberPlugin: " + AdFormat + " starts");
            Engine.Later(() =>
            {
                callback.OnAdStarted(this);
                Engine.Later(() =>
                {
                    Debug.Log("FyberPlugin: " + AdFormat + " finished");
                    callback.OnAdFinished(new AdResult { AdFormat = AdFormat, Status = AdStatus.OK });
                });
            });
        }
    }

    public class BannerAd : Ad
    {
        BannerAdCallback _bannerCallback;
        bool _atBottom;
        int _offset;

        static BannerAd()
        {
            Engine.Resetting += () => Current = null;
        }

        public BannerAd() : base(AdFormat.BANNER)
        {
            Current = this;
        }

        public static BannerAd Current { get; private set; }

        public bool IsShown { get; private set; }

        public BannerAd WithBannerAdCallback(BannerAdCallback callback)
        {
            _bannerCallback = callback;
            return this;
        }

        public BannerAd DisplayAtBottom()
        {
            _atBottom = true;
            return this;
        }

        public BannerAd WithPosition(int position)
        {
            _offset = position;
            return this;
        }

        public override void Start()
        {
            Current = this;
            IsShown = true;
            Debug.Log("FyberPlugin: BANNER starts, shown at the " + (_atBottom ? "bottom" : "top") + ", offset " + _offset);
            var callback = _bannerCallback;
            Engine.Later(() => callback.OnAdLoaded(this));
        }

        public void Show()
        {
            if (IsShown)
                return;
            IsShown = true;
            Debug.Log("FyberPlugin: BANNER shown");
        }

        public void Hide()
        {
            if (!IsShown)
                return;
            IsShown = false;
            Debug.Log("FyberPlugin: BANNER hidden");
        }
    }
}
