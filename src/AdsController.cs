/*
 * Bridges the IronSource ads SDK to the game. Init starts the SDK and subscribes handlers for
 * rewarded video, offerwall, interstitial and banner events, unless remove-ads was bought.
 * PlayRewardVideo stores the caller's callback and resets the completion flag. The rewarded event
 * then sets that flag, and the closed or show-failed event reports None or UserCancel and clears
 * the callback. Interstitial and banner events keep mIsShowingInterstitial and _isShowingBanner in
 * step, and those handlers only ever fire after Init has subscribed them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class AdsController : SingletonMono<AdsController>
{
    /// <summary>
    /// Set only by Init and invoked from the SDK's availability events; null until Init runs past
    /// the remove-ads check.
    /// </summary>
    private Action<bool> _rewardVideoAvailableCallback;
    private Action<bool> _offerWallAvailableCallback;
    /// <summary>
    /// Holds the callback for the rewarded show in progress; null when no show is pending.
    /// </summary>
    private Action<AdsManager.AdsVideoEndError> _videoCallback;

    private static string _appKey = "YOUR_IRONSOURCE_APP_KEY";

    /// <summary>
    /// Reset by PlayRewardVideo and set by the rewarded event; read when the ad closes.
    /// </summary>
    private bool _isRewardedVideoCompleted;

    private bool _isShowingBanner;
    public bool mIsShowingInterstitial;

    private void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        _rewardVideoAvailableCallback?.Invoke(canShowAd);
    }
    private void OfferWallAvailabilityChangedEvent(bool available)
    {
        _offerWallAvailableCallback?.Invoke(available);
    }

    private void RewardedVideoAdOpenedEvent()
    {
        
    }

    private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        _isRewardedVideoCompleted = true;
    }

    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // A failed show ends without the reward, so the caller still gets its result.
        _videoCallback?.Invoke(AdsManager.AdsVideoEndError.UserCancel);
        // Clearing it keeps a later closed event for the same show from invoking the callback a
        // second time.
        _videoCallback = null;
    }

    private void RewardedVideoAdClosedEvent()
    {
        // The reward counts if it arrived before the close; the callback runs once per show.
        _videoCallback?.Invoke(_isRewardedVideoCompleted ? AdsManager.AdsVideoEndError.None : AdsManager.AdsVideoEndError.UserCancel);
        _videoCallback = null;
        // Passes through ShowBanner's remove-ads and scene checks after every rewarded ad close.
        ShowBanner();
    }

    private void InterstitialClosedEvent()
    {
        // Cleared here and set only in InterstitialShowSucceededEvent, so IsShowInterstitial
        // reports true between a successful show and its close.
        mIsShowingInterstitial = false;
        ShowBannerAfterInterstitial();
    }
    private void InterstitialReadyEvent()
    {
        
    }

    private void InterstitialLoadFailedEvent(IronSourceError error)
    {
    }

    private void InterstitialShowSucceededEvent()
    {
        mIsShowingInterstitial = true;
    }

    private void InterstitialShowFailedEvent(IronSourceError error)
    {
        ShowBannerAfterInterstitial();
    }

    private void InterstitialAdClickedEvent()
    {
        
    }

    private void BannerAdLoadedEvent()
    {
    }

    private void BannerAdLoadFailedEvent(IronSourceError error)
    {
        // Each load failure immediately requests another bottom banner through LoadBanner.
        LoadBanner();
    }

    private void BannerAdShowedEvent()
    {
        _isShowingBanner = true;
    }

    private void BannerAdClosedEvent()
    {
        _isShowingBanner = false;
    }

    private void BannerAdClickedEvent()
    {
        
    }
    public void Init(Action<bool> rewardVideoAvailableCallback, Action<bool> offerWallAvailableCallback)
    {
        // The while acts as an if. With remove-ads bought, the SDK is not started, no events are
        // subscribed and both callbacks stay null.
        while (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }

        IronSource.Agent.init(_appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL,
            IronSourceAdUnits.BANNER);
        // Stored before subscribing, since availability events invoke these fields.
        _rewardVideoAvailableCallback = rewardVideoAvailableCallback;
        _offerWallAvailableCallback = offerWallAvailableCallback;
        // Each call to Init adds another subscription, so a second call would make every handler
        // run twice per event.
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += OfferWallAvailabilityChangedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialShowFailedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialClosedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdShowedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdClosedEvent;
    }

    public void LoadBanner()
    {
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
    }

    /// <summary>
    /// Waits 10 seconds, then stops if the control tutorial flag is set. Otherwise it sets up an
    /// easy versus tutorial match with player 0 and npc 1, hides the main menu loader and enters
    /// battle, passing a delegate that switches to EmptyView.
    /// </summary>
    private IEnumerator CheckBanner()
    {
        yield return new WaitForSeconds(10f);
        if (Singleton<GameDataManager>.I.ShowControlTutorial)
        {
            yield break;
        }

        SingletonMono<GameManager>.I.gameMode = GameMode.VERSUS;
        SingletonMono<DataManager>.I.saveData.gameDifficult = GameDifficult.EASY;
        SingletonMono<GameManager>.I.IsTutorialMatch = true;
        SingletonMono<GameManager>.I.player = 0;
        SingletonMono<GameManager>.I.npc = 1;


        SingletonMono<GlobalGUI>.I.loadMainMenu.gameObject.SetActive(false);
        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(delegate { ViewManager.SwitchView(ViewIndex.EmptyView); });
    }
    
    #region Rewarded Video

    /// <summary>
    /// Play Ads Video
    /// </summary>
    public bool PlayRewardVideo(Action<AdsManager.AdsVideoEndError> callback)
    {
        // The while acts as an if. Returning false leaves _videoCallback untouched, so the given
        // callback is never invoked.
        while (!IsVideoAvaiable())
        {
            return false;
        }

        // Reset before showing so a reward from an earlier show is not counted for this one.
        _isRewardedVideoCompleted = false;
        // Replaces any callback still pending from a previous show.
        _videoCallback = callback;
        IronSource.Agent.showRewardedVideo();
        return true;
    }

    /// <summary>
    /// Check Ads Video Available to Play
    /// </summary>
    public bool IsVideoAvaiable()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    #endregion

    #region Interstitial

    public bool IsInterstitialAvaiable()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public bool IsShowInterstitial()
    {
        return mIsShowingInterstitial;
    }

    /// <summary>
    /// Play Ads Interstitial
    /// </summary>
    public bool ShowInterstitial()
    {
        // The result depends only on the remove-ads purchase: false when bought, true otherwise.
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return false;
        }

        return true;
    }

    #endregion

    #region Banner

    public void ShowBanner()
    {
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }

        Scene curScene = SceneManager.GetActiveScene();
        // The cast truncates the time scale, so a scale of 1.5 counts as 1 and passes, while 0.5
        // becomes 0 and fails.
        if ((curScene.buildIndex == SceneIndex.Battle) && ((int)Time.timeScale == 1) && (Singleton<DailyRewardManager>.I.IsDailyRewardPopupOpen() == false))
        {
            
        }
       
    }

    private void ShowBannerAfterInterstitial()
    {
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }
    }

    public void HideBanner()
    {
        // Skips the remove-ads check. _isShowingBanner changes only when the SDK raises its
        // dismissed event.
        IronSource.Agent.hideBanner();
    }



    #endregion

    public void OnApplicationPause(bool isPaused)
    {
        // Unity calls this message on pause and resume, and it is forwarded so the SDK tracks the
        // app's pause state.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    public bool IsBannerShowing()
    {
        return _isShowingBanner;
    }
}
