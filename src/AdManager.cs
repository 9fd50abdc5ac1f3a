/*
 * Drives Fyber rewarded video, banner and interstitial ads as a persistent singleton. Initialize
 * starts the SDK and creates the requesters. After that, Update runs every 15 seconds of game
 * time, asks for any missing ad and re-shows a banner that is already showing. Each ad type moves
 * through an AdState: Requesting when asked for, WaitingToBeShown once a Set*Ad call stores a
 * loaded ad, and Showing once displayed. All checks read these states plus timestamps, and writes
 * happen under one reentrant lock. The stored ads-disabled flag suppresses banners and
 * interstitials but not rewarded video.
 */
using System;
using FyberPlugin;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace FourPics
{
	public class AdManager : PersistentSingleton<AdManager>
	{
		RewardedVideoRequester _videoRequester;
		VideoAdRequestCallback _videoAdRequestCallback;
		VideoCallback _videoCallback;

		BannerRequester _bannerRequester;
		BannerAdRequestCallback _bannerAdRequestCallback;
		BannerCallback _bannerCallback;

		InterstitialRequester _interstitialRequester;
		InterstitialRequestCallback _interstitialRequestCallback;
		InterstitialCallback _interstitialCallback;

		Ad _videoAd;
		BannerAd _bannerAd;
		Ad _interstitialAd;

		readonly object _locker = new object();

		/// <summary>
		/// Null until Initialize succeeds. IsInitialized and the 15-second warm-up both read it, so
		/// a failed Initialize blocks every request and lets Initialize run again.
		/// </summary>
		DateTime? _initializedAt = null;
		const int _secondsToWaitBeforeRequestingAds = 15;
		const int _secondsBetweenAdRequests = 30;
		const int _secondsBetweenInterstitials = 60 * 5;

		AdState _videoAdState;
		AdState _bannerAdState;
		AdState _interstitialAdState;

		DateTime? _videoAdRequestedAt = null;
		DateTime? _bannerAdRequestedAt = null;
		/// <summary>
		/// Set when an interstitial actually starts, in OnInterstitialStarted, not when
		/// ShowInterstitial is called, so the 5-minute gap counts from the real start.
		/// </summary>
		DateTime? _interstitialLastShownAt = null;

		int _updateIntervalSeconds = 15;
		/// <summary>
		/// Starts at 0, so the first Update runs at once; each run moves it forward 15 seconds,
		/// giving runs at 0, 15, 30 seconds of Time.time. It advances even before initialization.
		/// </summary>
		float _nextUpdateTime;

		public void Update()
		{
			if (Time.time >= _nextUpdateTime)
			{
				_nextUpdateTime += _updateIntervalSeconds;
				if (!IsInitialized) return;
				lock (_locker)
				{
					RequestBanner();
					RequestVideoAd();
					RequestInterstitial();
					// Only makes a banner visible if it is already in Showing state and the
					// current screen is Game; ShowBanner is what first starts a banner.
					SetBannerVisibility(true);
				}
			}
		}

		public void Initialize()
		{
			lock (_locker)
			{
				try
				{
					if (IsInitialized) return;

					if (Debug.isDebugBuild)
					{
						FyberLogger.EnableLogging(true);
					}

					Fyber.With("YOUR_FYBER_APP_ID").WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN").Start();

					// The video requester is created whatever the ads-disabled flag says, so
					// rewarded video stays available after ads are disabled.
					_videoRequester = RewardedVideoRequester.Create();
					_videoCallback = new VideoCallback();
					_videoAdRequestCallback = new VideoAdRequestCallback();

					// With ads disabled, the banner and interstitial requesters stay null, and the
					// null checks in CanRequestNewBannerAd and CanRequestNewInterstitial then
					// block those requests.
					if (!AreAdsDisabled)
					{
						_bannerRequester = BannerRequester.Create();
						_bannerAdRequestCallback = new BannerAdRequestCallback();
						_bannerCallback = new BannerCallback();

						_interstitialRequester = InterstitialRequester.Create();
						_interstitialRequestCallback = new InterstitialRequestCallback();
						_interstitialCallback = new InterstitialCallback();

					}

					// Set last, so an exception anywhere above leaves the manager uninitialized.
					_initializedAt = DateTime.Now;
				}
				catch (Exception e)
				{
					GameAnalytics.NewErrorEvent(GAErrorSeverity.Error,
						string.Format("[AdManager] initialize failed: {0}",
							e.ToString()));
				}
			}
		}

		public void RequestVideoAd()
		{
			lock (_locker)
			{
				if (!CanRequestNewVideoAd()) return;
				// Storing the time first starts the 30-second gap, and the Requesting state blocks
				// a second request until something changes the state.
				this._videoAdRequestedAt = DateTime.Now;
				UpdateVideoAdState(AdState.Requesting);
				_videoRequester
					.NotifyUserOnCompletion(false)
					.WithCallback(_videoAdRequestCallback)
					.Request();
			}
		}

		public void RequestInterstitial()
		{
			lock (_locker)
			{
				if (!CanRequestNewInterstitial()) return;
				// No request time is kept here; only the Requesting state and the warm-up gate
				// further interstitial requests.
				UpdateInterstitialAdState(AdState.Requesting);
				_interstitialRequester.WithCallback(_interstitialRequestCallback)
					.Request();
			}
		}

		public void RequestBanner()
		{
			lock (_locker)
			{
				if (!CanRequestNewBannerAd()) return;
				_bannerAdRequestedAt = DateTime.Now;
				UpdateBannerAdState(AdState.Requesting);
				_bannerRequester
					.WithCallback(_bannerAdRequestCallback)
					.WithNetworkSize(AdMobNetworkBannerSizes.SMART_BANNER).Request();
			}
		}

		/// <summary>
		/// The Update*State methods are the only writers of their state fields; they are public so
		/// outside code can move an ad out of Requesting or Showing.
		/// </summary>
		public void UpdateInterstitialAdState(AdState newState)
		{
			lock (_locker)
			{
				Debug.LogFormat("Interstitial ad state changing from [{0}] to [{1}]", _interstitialAdState, newState);
				_interstitialAdState = newState;
			}
		}

		public void UpdateVideoAdState(AdState newState)
		{
			lock (_locker)
			{
				Debug.LogFormat("Video ad state changing from [{0}] to [{1}]", _videoAdState, newState);
				_videoAdState = newState;
			}
		}

		public void UpdateBannerAdState(AdState newState)
		{
			lock (_locker)
			{
				Debug.LogFormat("Banner ad state changing from [{0}] to [{1}]", _bannerAdState, newState);
				_bannerAdState = newState;
			}
		}

		public void ShowInterstitial()
		{
			lock (_locker)
			{
				if (!CanShowInterstitial) return;
				UpdateInterstitialAdState(AdState.Showing);
				_interstitialAd.WithCallback(_interstitialCallback).Start();
				// Clearing the ad leaves the state at Showing, so CanRequestNewInterstitial
				// refuses new requests until the state is changed through
				// UpdateInterstitialAdState.
				SetInterstitialAd(null);
			}
		}

		public bool CanShowInterstitial
		{
			get
			{
				// Example: with a ready ad and 3 solved tasks, an interstitial that started 200
				// seconds ago still makes this false, since 300 seconds are needed.
				return IsInterstitialReady && HasPassedEnoughTimeBetweenInterstitials &&
				       HasSolvedEnoughTasksToShowInterstitial;
			}
		}

		public void ShowVideoAd()
		{
			lock (_locker)
			{
				if (!IsVideoAdReady) return;
				UpdateVideoAdState(AdState.Showing);
				_videoAd.WithCallback(_videoCallback).Start();
				// As with interstitials, the state stays Showing after the reference is cleared,
				// which blocks new video requests.
				SetVideoAd(null);
			}
		}

		public void ShowBanner()
		{
			lock (_locker)
			{
				// The banner starts only on the Game screen. The ad reference is kept afterwards
				// so SetBannerVisibility can hide and show it.
				if (!IsBannerAdReady || NavigationManager.Instance.CurrentScreenName != ScreenName.Game) return;
				UpdateBannerAdState(AdState.Showing);
				_bannerAd.WithBannerAdCallback(_bannerCallback)
					.DisplayAtBottom()
					.WithPosition(0)
					.Start();
			}
		}

		public void SetBannerVisibility(bool visible)
		{
			lock (_locker)
			{
				// Does nothing unless the banner is in Showing state. Showing it also needs the
				// Game screen and ads still enabled, while hiding always goes ahead.
				if (_bannerAd == null || !IsShowingBannerAd) return;
				if (visible)
				{
					if (NavigationManager.Instance.CurrentScreenName == ScreenName.Game && !AreAdsDisabled)
						_bannerAd.Show();
				}
				else
				{
					_bannerAd.Hide();
				}
			}
		}

		public void SetVideoAd(Ad videoAd)
		{
			lock (_locker)
			{
				this._videoAd = videoAd;
				// Passing null clears the ad without touching the state; a non-null ad marks it
				// ready to show.
				if (_videoAd != null)
					UpdateVideoAdState(AdState.WaitingToBeShown);
			}
		}

		public void SetBannerAd(BannerAd bannerAd)
		{
			lock (_locker)
			{
				_bannerAd = bannerAd;
				if (_bannerAd != null)
					UpdateBannerAdState(AdState.WaitingToBeShown);
			}
		}

		public void SetInterstitialAd(Ad interstitialAd)
		{
			lock (_locker)
			{
				_interstitialAd = interstitialAd;
				if (_interstitialAd != null)
					UpdateInterstitialAdState(AdState.WaitingToBeShown);
			}
		}

		public bool IsVideoAdReady
		{
			get
			{
				// The format check means an ad of any other type stored here never counts as
				// ready.
				return _videoAd != null && _videoAd.AdFormat == AdFormat.REWARDED_VIDEO &&
				       _videoAdState == AdState.WaitingToBeShown;
			}
		}

		public bool IsInterstitialReady
		{
			get
			{
				return _interstitialAd != null && _interstitialAd.AdFormat == AdFormat.INTERSTITIAL &&
				       _interstitialAdState == AdState.WaitingToBeShown;
			}
		}

		public void RewardUser(int coins)
		{
			lock (_locker)
			{
				// Zero or negative amounts are ignored, with nothing saved and no navigation.
				if (coins <= 0) return;
				
				var progress = ProgressManager.Instance.GetProgress();
				// Coins are added and saved first; then a sound plays, the amount goes to the
				// reward view model and the YourReward screen opens.
				progress.Coins = progress.Coins + coins;
				progress.Save();
				
				MediaManager.Instance.PlaySfx(Sfx.GoodEvent);
				
				YourRewardViewModel.Instance.RewardedCoinsAmount = coins;
				NavigationManager.Instance.To(ScreenName.YourReward, false);
			}
		}

		public bool AreAdsDisabled
		{
			get { return AdRepository.Instance.GetAdsDisabled(); }
		}

		public void DisableAds()
		{
			AdRepository.Instance.DisableAds();
		}

		public void OnVideoAdStarted(Ad ad)
		{
			UpdateVideoAdState(AdState.Showing);
		}

		public void OnInterstitialStarted(Ad ad)
		{
			_interstitialLastShownAt = DateTime.Now;
			UpdateInterstitialAdState(AdState.Showing);
		}

		public void PerformAdIntegrationTest()
		{
			IntegrationAnalyzer.ShowTestSuite();
		}

		/// <summary>
		/// True while a video or an interstitial is in Showing state.
		/// </summary>
		public bool IsShowingOverlayedAds
		{
			get { return IsShowingVideoAd || IsShowingInterstitial; }
		}

		bool IsRequestingBannerAd
		{
			get { return _bannerAdState == AdState.Requesting; }
		}

		bool IsShowingBannerAd
		{
			get { return _bannerAdState == AdState.Showing; }
		}

		bool IsBannerAdReady
		{
			get
			{
				// Also reads the ads-disabled flag, so disabling ads makes an already stored
				// banner unready too.
				return !AreAdsDisabled && _bannerAd != null && _bannerAd.AdFormat == AdFormat.BANNER &&
				       _bannerAdState == AdState.WaitingToBeShown;
			}
		}

		bool HasPassedEnoughTimeToRequestAds
		{
			get
			{
				// Example: initialized at second 0, this is false at second 10 and true from
				// second 15 on.
				return _initializedAt != null &&
				       (DateTime.Now - _initializedAt.Value).TotalSeconds >= _secondsToWaitBeforeRequestingAds;
			}
		}

		bool IsShowingVideoAd
		{
			get { return _videoAdState == AdState.Showing; }
		}

		bool IsRequestingVideoAd
		{
			get { return _videoAdState == AdState.Requesting; }
		}

		bool IsShowingInterstitial
		{
			get { return _interstitialAdState == AdState.Showing; }
		}

		bool IsRequestingInterstitial
		{
			get { return _interstitialAdState == AdState.Requesting; }
		}

		bool CanRequestNewBannerAd()
		{
			// A banner is requested only when none is ready, showing or pending, and 30 seconds
			// have passed since the last banner request.
			return _bannerRequester != null && IsInitialized && HasPassedEnoughTimeToRequestAds && !AreAdsDisabled &&
			       !IsBannerAdReady && !IsShowingBannerAd && !IsRequestingBannerAd &&
			       HasPassedEnoughTimeBetweenBannerAdRequests;
		}

		bool CanRequestNewVideoAd()
		{
			return _videoRequester != null && IsInitialized && HasPassedEnoughTimeToRequestAds && !IsVideoAdReady &&
			       !IsShowingVideoAd && !IsRequestingVideoAd && HasPassedEnoughTimeBetweenVideoAdRequests;
		}

		bool CanRequestNewInterstitial()
		{
			// Has no gap between requests, unlike banner and video; how often interstitials appear
			// is limited at show time by CanShowInterstitial.
			return _interstitialRequester != null && IsInitialized && !AreAdsDisabled && !IsInterstitialReady &&
			       !IsShowingInterstitial && !IsRequestingInterstitial && HasPassedEnoughTimeToRequestAds;
		}

		bool HasPassedEnoughTimeBetweenVideoAdRequests
		{
			get
			{
				// Null means nothing has been requested yet, so only the warm-up delays the first
				// request. Example: requested at second 100, the next is allowed from second 130.
				return _videoAdRequestedAt == null ||
				       (DateTime.Now - _videoAdRequestedAt.Value).TotalSeconds >= _secondsBetweenAdRequests;
			}
		}

		bool HasPassedEnoughTimeBetweenBannerAdRequests
		{
			get
			{
				return _bannerAdRequestedAt == null ||
				       (DateTime.Now - _bannerAdRequestedAt.Value).TotalSeconds >= _secondsBetweenAdRequests;
			}
		}

		bool HasPassedEnoughTimeBetweenInterstitials
		{
			get
			{
				return _interstitialLastShownAt == null ||
				       (DateTime.Now - _interstitialLastShownAt.Value).TotalSeconds >= _secondsBetweenInterstitials;
			}
		}

		bool HasSolvedEnoughTasksToShowInterstitial
		{
			get
			{
				// Interstitials show only once the player has solved at least 3 tasks.
				return ProgressManager.Instance.GetProgress().SolvedTasks >= 3;
			}
		}

		bool IsInitialized
		{
			get { return _initializedAt.HasValue; }
		}
	}
}
