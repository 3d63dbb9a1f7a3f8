/*
 * Acts as the game-facing ad facade, passing ad calls to the AdsIronSource singleton. Init hands
 * AdsIronSource a private dispatcher, which passes rewarded-video availability to listeners added
 * through RegisterAdsAvailableCallback. It also owns the remove-ads check that AdsIronSource reads
 * before initializing and before each interstitial or banner call.
 */
using System;
using UnityEngine;

public class AdsManager : SingletonMono<AdsManager>
{
	/// <summary>
	/// UserCancel covers a video that was unavailable, failed to show, or closed without a reward;
	/// None means the reward was earned.
	/// </summary>
	public enum AdsVideoEndError
	{
		UserCancel,

		None,
	}

	/// <summary>
	/// Private, so listeners can only be added or removed through the Register and UnRegister
	/// methods.
	/// </summary>
	private event System.Action<bool> OnAdsVideoAvaiable;
	public event System.Action<bool> OnOfferRewardAvaiable;

	public bool AutoRequestVideo = true;

	public bool ShowInterstitial()
	{
		return Singleton<AdsIronSource>.I.ShowInterstitial();
	}

	/// <summary>
	/// show video
	/// </summary>
	public bool ShowVideo(System.Action<AdsVideoEndError> callback)
	{
		return Singleton<AdsIronSource>.I.PlayRewardVideo(callback);
	}

	public bool IsVideoAvaiable()
	{
		return Singleton<AdsIronSource>.I.IsVideoAvaiable();
	}

	public bool IsInterstitialAvaiable() 
	{ 
		return Singleton<AdsIronSource>.I.IsInterstitialAvaiable(); 
	}

	public void RegisterAdsAvailableCallback(System.Action<bool> callback)
	{
		OnAdsVideoAvaiable += callback;
		RequestVideo();
	}

	public void UnRegisterAdsAvailableCallback(System.Action<bool> callback)
	{
		OnAdsVideoAvaiable -= callback;
	}

	/// <summary>
	/// Called by AdsIronSource for each SDK availability change and sent to every registered
	/// listener.
	/// </summary>
	private void OnAdsAvailableChanged(bool available)
	{
		if (OnAdsVideoAvaiable != null)
		{
			OnAdsVideoAvaiable(available);
		}
	}

	public void RequestVideo()
	{
	}

	private void OnOfferRewardAvailableChanged(bool available)
	{
		if (OnOfferRewardAvaiable != null)
		{
			OnOfferRewardAvaiable(available);
		}
	}

	public bool ShowOfferWall(System.Action<int> callback)
	{
		return false;
	}

	public bool IsOfferWallAvaiable()
	{
		return false;
	}

	public void Init()
	{
		Singleton<AdsIronSource>.I.Init(OnAdsAvailableChanged, OnOfferRewardAvailableChanged);
	}

	public bool IsBoughtRemoveAds()
	{
		// Either source is enough: the purchase record in GameDataManager or the product id key in
		// the saved iapPurchased dictionary.
		return Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") ||
			SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.removeads");
	}

	public void ShowBanner()
	{
		Singleton<AdsIronSource>.I.ShowBanner();
	}

	public void HideBanner()
	{
		Singleton<AdsIronSource>.I.HideBanner();
	}


	public bool IsShowInterstitial()
	{
		return Singleton<AdsIronSource>.I.IsShowInterstitial();
	}

	public bool IsBannerShowing()
	{
		return Singleton<AdsIronSource>.I.IsBannerShowing();
	}

	public void LoadBanner()
	{
		Singleton<AdsIronSource>.I.LoadBanner();
	}
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}
	private void OnApplicationPause(bool isPaused)
	{
		// Unity calls this on pause and resume, and the state is passed on to the SDK through
		// AdsIronSource.
		Singleton<AdsIronSource>.I.OnApplicationPause(isPaused);
	}
}
