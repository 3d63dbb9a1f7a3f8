/*
 * Wraps the IronSource SDK for rewarded video, interstitial and banner ads, and must be set up
 * through Init before its other calls do anything useful. Init starts the SDK and attaches
 * handlers for SDK events, and the remove-ads purchase decides whether the interstitial and banner
 * units are used at all. A rewarded show stores the caller's callback, the rewarded event sets a
 * flag, and the closed or show-failed event reports the outcome once and clears the callback.
 * Interstitials and banners request a new load after a failure, and interstitials also after each
 * close.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsIronSource : Singleton<AdsIronSource>
{
    /// <summary>
    /// App key handed to IronSource.Agent.init for every SDK start.
    /// </summary>
    private static string GameKey = "IRONSOURCE_APP_KEY";

    /// <summary>
    /// Set by Init and invoked from the SDK availability event; AdsManager passes its
    /// OnAdsAvailableChanged here.
    /// </summary>
    private System.Action<bool> rewardVideoAvailableCallback;

    /// <summary>
    /// Holds a callback only from a successful PlayRewardVideo until the closed or show-failed
    /// event, which invoke it and set it to null so it fires once per show.
    /// </summary>
    private System.Action<AdsManager.AdsVideoEndError> rewardVideoCallback;

    /// <summary>
    /// Reset when a show starts and again at close, so a reward from an earlier show cannot mark a
    /// later one as completed.
    /// </summary>
    private bool bRewardVideoCompleted = false;
    /// <summary>
    /// True between the interstitial opened and closed events; IsShowInterstitial reads it.
    /// </summary>
    public bool mIsShowingInterstitial = false;
    private bool mIsShowingBanner = false;

    #region init
    /// <summary>
    /// When remove-ads is bought, the SDK starts with rewarded video only and no interstitial or
    /// banner handlers are attached. The second argument is not stored.
    /// </summary>
    public void Init(System.Action<bool> rewardVideoAvailableCallback, System.Action<bool> offerWallAvailableCallback)
    {
        this.rewardVideoAvailableCallback = rewardVideoAvailableCallback;
        if (!SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            IronSource.Agent.init(GameKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);
        }
        else
        {
            IronSource.Agent.init(GameKey, IronSourceAdUnits.REWARDED_VIDEO);
        }

        //Add RewardedVideo Event Handlers.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        if (!SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            //Add Interstitial Event Handlers.
            IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
            // The first interstitial load is requested after its handlers are attached, so a
            // failed load reaches InterstitialAdLoadFailedEvent and is retried.
            LoadInterstitial();

            //Add Banner Event Handlers.
            IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
            IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
            IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
            IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
            IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
            IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
            // When the first banner load finishes, BannerAdLoadedEvent displays it through the
            // checks in ShowBanner.
            LoadBanner();
        }
        IronSource.Agent.validateIntegration();
    }

    private void LoadInterstitial()
    {
        // Every reload triggered by an event passes through here, so reloading stops once
        // remove-ads is bought.
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }
        IronSource.Agent.loadInterstitial();
    }
    #endregion
    #region REWARDED VIDEO
    /// <summary>
    /// Returns true only when the SDK reports a video ready. Otherwise the callback receives
    /// UserCancel right away and false is returned, so the callback runs on both paths.
    /// </summary>
    public bool PlayRewardVideo(System.Action<AdsManager.AdsVideoEndError> callback)
    {
        if (IsVideoAvaiable())
        {
            bRewardVideoCompleted = false;
            rewardVideoCallback = callback;
            IronSource.Agent.showRewardedVideo();
            return true;
        }

        callback?.Invoke(AdsManager.AdsVideoEndError.UserCancel);
        return false;
    }

    public bool IsVideoAvaiable()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    void RewardedVideoAdOpenedEvent()
    {

    }

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        // Forwards each SDK availability change to AdsManager, which passes it on to its
        // registered listeners.
        if (rewardVideoAvailableCallback != null)
        {
            rewardVideoAvailableCallback.Invoke(available);
        }
    }

    void RewardedVideoAdStartedEvent()
    {

    }

    void RewardedVideoAdEndedEvent()
    {

    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        // Only records the reward; the result reaches the caller at close.
        bRewardVideoCompleted = true;
    }

    //The rewarded video ad exits either by completing or failing.
    void RewardedVideoAdClosedEvent()
    {

        if (rewardVideoCallback != null)
        {
            // Example: a rewarded event followed by close reports None, while a close with no
            // rewarded event reports UserCancel.
            rewardVideoCallback.Invoke(bRewardVideoCompleted ? AdsManager.AdsVideoEndError.None : AdsManager.AdsVideoEndError.UserCancel);
            rewardVideoCallback = null;
        }
       
        bRewardVideoCompleted = false;
    }

    private void RewardedVideoAdShowFailedEvent(IronSourceError e)
    {
        // A failed show ends without the reward, so the caller still gets its result, once.
        rewardVideoCallback?.Invoke(AdsManager.AdsVideoEndError.UserCancel);
        rewardVideoCallback = null;
    }
    #endregion
    #region INTERSTITIAL

    //Invoked when the interstitial failed to load.
    private void InterstitialAdLoadFailedEvent(IronSourceError e)
    {
        // Requests a new load after each failure.
        LoadInterstitial();
    }

    public bool IsInterstitialAvaiable()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    //Invoked right before the Interstitial screen is about to open.
    void InterstitialAdOpenedEvent()
    {
        mIsShowingInterstitial = true;
    }

    //Invoked when the interstitial ad closed and the user goes back to the application screen.
    void InterstitialAdClosedEvent()
    {
        mIsShowingInterstitial = false;
        // Starts loading the next interstitial right after a close, so a later ShowInterstitial
        // can find one ready.
        LoadInterstitial();
    }
    public bool IsShowInterstitial()
    {
        return mIsShowingInterstitial;
    }

    private void InterstitialAdShowSucceededEvent()
    {

    }

    //Invoked when the interstitial ad was clicked.
    private void InterstitialAdClickedEvent()
    {

    }


    /// <summary>
    /// Returns false when remove-ads is bought or no interstitial is ready. The not-ready case also
    /// requests a load, so a later call may succeed.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return false;
        }
        if (IsInterstitialAvaiable())
        {
            IronSource.Agent.showInterstitial();
            return true;
        }
        else
        {
            LoadInterstitial();
            return false;
        }
    }


    private void InterstitialAdShowFailedEvent(IronSourceError e)
    {

    }
    #endregion
    #region BANNER
    /// <summary>
    /// Reflects the SDK presented and dismissed events, not calls to ShowBanner or HideBanner.
    /// </summary>
    public bool IsBannerShowing()
    {
        return mIsShowingBanner;
    }

    /************* Banner API *************/
    public void LoadBanner()
    {
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
    }

    public void ShowBanner()
    {
        // The banner is skipped when remove-ads is bought, when the daily reward popup is open, or
        // in the Battle scene while timeScale is above 0.5. Example: in Battle, timeScale 0 lets
        // the banner show, but timeScale 1 returns early.
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds() || (SceneManager.GetActiveScene().buildIndex == SceneIndex.Battle && Time.timeScale > 0.5f) || Singleton<DailyRewardManager>.I.IsDailyRewardPopupOpen())
        {
            return;
        }
        IronSource.Agent.displayBanner();
    }

    public void HideBanner()
    {
        IronSource.Agent.hideBanner();
    }

    void BannerAdLoadedEvent()
    {
        // Displays the banner as soon as it loads, subject to the checks in ShowBanner.
        ShowBanner();
    }

    void BannerAdScreenPresentedEvent()
    {
        mIsShowingBanner = true;
    }
    //Invoked when the banner was removed from the screen
    void BannerAdScreenDismissedEvent()
    {
        mIsShowingBanner = false;
    }

    void BannerAdLoadFailedEvent(IronSourceError e)
    {
        // LoadBanner has no remove-ads check of its own, but this handler is only attached when
        // remove-ads was not bought at Init.
        LoadBanner();
    }

    void BannerAdClickedEvent()
    {

    }

    //Invoked when the user left the app
    void BannerAdLeftApplicationEvent()
    {
    }
    #endregion
    public void OnApplicationPause(bool isPaused)
    {
        // AdsManager forwards Unity's pause callback here so the SDK learns about pause and
        // resume.
        IronSource.Agent.onApplicationPause(isPaused);
    }
}
