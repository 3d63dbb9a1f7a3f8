// Stand-in for the ironSource ads SDK (IronSource.Agent): no ad network. A rewarded video shows at once and
// reports that it was watched to the end; an interstitial opens and closes at once; banners show nothing.
// Events are raised at once, inside the call that caused them. Everything is logged through Debug.Log.
using System;
using UnityEngine;

public class IronSource
{
    public static readonly IronSource Agent = new IronSource();

    private bool initialized;
    private bool interstitialLoaded;

    public void init(string appKey, params string[] adUnits)
    {
        initialized = true;
        Debug.Log("ironSource: init " + appKey + " [" + string.Join(", ", adUnits) + "]");
    }

    public void validateIntegration()
    {
        Debug.Log("ironSource: validateIntegration");
    }

    public void onApplicationPause(bool isPaused)
    {
        Debug.Log("ironSource: onApplicationPause " + isPaused);
    }

    public bool isRewardedVideoAvailable()
    {
        return initialized;
    }

    public void showRewardedVideo()
    {
        Debug.Log("ironSource: rewarded video shown and watched to the end");
        IronSourceEvents.RewardedVideoWatched(new IronSourcePlacement("DefaultRewardedVideo"));
    }

    public void loadInterstitial()
    {
        interstitialLoaded = initialized;
        Debug.Log("ironSource: loadInterstitial " + (interstitialLoaded ? "loaded" : "not initialized"));
    }

    public bool isInterstitialReady()
    {
        return interstitialLoaded;
    }

    public void showInterstitial()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("ironSource: showInterstitial with none loaded");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("ironSource: interstitial shown and closed");
        IronSourceEvents.InterstitialShown();
    }

    public void loadBanner(IronSourceBannerSize size, Enum position)
    {
        Debug.Log("ironSource: loadBanner " + size.Description + " " + position);
    }

    public void displayBanner()
    {
        Debug.Log("ironSource: displayBanner");
    }

    public void hideBanner()
    {
        Debug.Log("ironSource: hideBanner");
    }
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize("BANNER");

    public readonly string Description;

    public IronSourceBannerSize(string description)
    {
        Description = description;
    }
}

public class IronSourcePlacement
{
    private readonly string placementName;

    public IronSourcePlacement(string placementName)
    {
        this.placementName = placementName;
    }

    public override string ToString()
    {
        return placementName;
    }
}
