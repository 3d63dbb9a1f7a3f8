// Stand-in for ironSource's events (IronSourceEvents): the ones the game subscribes to. The error type that
// failure events hand over (IronSourceError) lives in the game's code, so those events take handlers of any
// signature (ErrorEvent); the stand-in never fails, so they are never raised.
using System;
using System.Collections.Generic;

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static ErrorEvent onRewardedVideoAdShowFailedEvent;
    public static event Action<bool> onOfferwallAvailableEvent;

    public static ErrorEvent onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static ErrorEvent onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    public static event Action onBannerAdLoadedEvent;
    public static ErrorEvent onBannerAdLoadFailedEvent;
    public static event Action onBannerAdClickedEvent;
    public static event Action onBannerAdScreenPresentedEvent;
    public static event Action onBannerAdScreenDismissedEvent;
    public static event Action onBannerAdLeftApplicationEvent;

    // The order the game's handlers expect: the reward arrives before the close.
    internal static void RewardedVideoWatched(IronSourcePlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void InterstitialShown()
    {
        onInterstitialAdOpenedEvent?.Invoke();
        onInterstitialAdShowSucceededEvent?.Invoke();
        onInterstitialAdClosedEvent?.Invoke();
    }

    public class ErrorEvent
    {
        private readonly List<Delegate> handlers = new List<Delegate>();

        public static ErrorEvent operator +(ErrorEvent e, Delegate handler)
        {
            e = e ?? new ErrorEvent();
            e.handlers.Add(handler);
            return e;
        }

        public static ErrorEvent operator -(ErrorEvent e, Delegate handler)
        {
            e?.handlers.Remove(handler);
            return e;
        }
    }
}
