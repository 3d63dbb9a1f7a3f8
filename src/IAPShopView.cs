/*
 * Runs a shop screen. PreWalkIn shows the shop UI, WalkedIn starts music and Refresh redraws
 * balances and pack visibility, and WalkedOut stops the music. Buttons either pass a pack index to
 * ShopManager or call BuyZeni with fixed diamond and zeni amounts. The ad path opens an option
 * dialog, and only the video's end callback records the ad and grants zeni for free.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

public class IAPShopView : View
{
	#region Start
	public GameObject OBJ_STARTER_PACK;

	public Text LBL_ZENIE;
	public Text LBL_DIAMOND;

	public GameObject[]			OBJ_FIRSTPURCHASE;
	#endregion

	public override void Setup(ViewParams viewParams)
	{
        Refresh();
    }

	public void OnBuyIAPPack(int index)
	{
		SingletonMono<ShopManager>.I.BuyAGamePack(index);
	}

	public override void WalkedIn()
	{
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        // Ends the loading view with no callback, and balances are redrawn on every entry, not
        // only in Setup.
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
        Refresh();
    }

	/// <summary>
	/// Checks the price against the diamond balance first; a short balance shows a message and
	/// changes nothing. Otherwise diamonds are spent before zeni is added, e.g. 100 diamonds with
	/// price 40 leaves 60 and adds 100 zeni.
	/// </summary>
	private void BuyZeni(int diamond, int zeni)
	{
		if (SingletonMono<DataManager>.I.diamond < diamond)
		{
			MessageDialogParams msgDialogparams = new MessageDialogParams();
			msgDialogparams.msg = "You don't have enough resources to buy!!";
			DialogManager.Show(DialogIndex.MessageDialog, msgDialogparams);
			return;
		}
		SingletonMono<DataManager>.I.SpendDiamond(diamond);

		SingletonMono<DataManager>.I.AddZeni(zeni);

		ViewManager.RefreshView();

		BuyZeniDialogParams buyZeniDialogParams = new BuyZeniDialogParams();
		buyZeniDialogParams.zeni = zeni;
		DialogManager.Show(DialogIndex.BuyZeniDialog, buyZeniDialogParams);
    }

	/// <summary>
	/// Raises the watch ad buy zenie end event.
	/// </summary>
	/// <param name="error">Error.</param>
	private void OnWatchAdBuyZenieEnd(AdsManager.AdsVideoEndError error)
	{
		// The error value is not read; every callback records the ad under this key. The zero
		// price then passes BuyZeni's check for any non-negative balance.
		Singleton<GameDataManager>.I.WatchAds("BUY_COIN");	

		BuyZeni(0,20);

	}
		
	public void OnBuyAds()
	{
	}

	public override bool PreWalkIn()
	{
		SingletonMono<UI2DManager>.I.ShowUI (UI2DManager.UI2D.SHOP);
		return base.PreWalkIn();
	}		

	public override void WalkedOut()
	{
		SingletonMono<AudioManager>.I.StopMusic();
	}

	public void OnBuyZeni0()
	{
		BuyZeni(40,100);
	}

	public void OnWatchAdsBuyZenie()
	{
		MessageWithOptionDialogParams dialogParams = new MessageWithOptionDialogParams();
		dialogParams.isWatchAds = true;
		dialogParams.option = "Watch";
		dialogParams.defaultOption = "Back";
		dialogParams.OnBackButton = ()=>{};
		// Back does nothing; Watch starts the video, and the reward comes only from its end
		// callback.
		dialogParams.OnOptionButton = ()=>{
			SingletonMono<AdsManager>.I.ShowVideo(
				(AdsManager.AdsVideoEndError error)=>OnWatchAdBuyZenieEnd(error));
		};


		dialogParams.msg = string.Format("Watch ads video to get 20 Zenie!!");

		DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParams);
	}

	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
		// The switch to the previous view runs inside the loading view's start callback, after the
		// back sound.
		SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(()=>{
			ViewManager.SwitchPrevious(null, null);
		});
	}

    public void OnBuyZenie1()
    {
        BuyZeni(200,600);
    }

	public override void Refresh()
	{
		LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
		LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();

		// The starter pack shows only if not bought and under 86400 seconds (one day) since the
		// saved starterPackTime; 90000 elapsed seconds hides it.
		if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack"))
		{
			OBJ_STARTER_PACK.SetActive(false);
		}
		else if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 86400d)
		{
			OBJ_STARTER_PACK.SetActive(false);
		}
		else
		{
			OBJ_STARTER_PACK.SetActive(true);
		}

		for (int i = 0; i < OBJ_FIRSTPURCHASE.Length; i++)
		{
			OBJ_FIRSTPURCHASE[i].SetActive(false);
		}

		// The true argument also finds CheckIAP components on inactive children, so all of them
		// are re-enabled after the first-purchase markers are hidden.
		CheckIAP[] checkIAPs = GetComponentsInChildren<CheckIAP>(true);
		for (int i = 0; i < checkIAPs.Length; i++)
		{
			checkIAPs[i].enabled = true;
		}
	}

	public void OnBuyZenie2()
	{
		BuyZeni(41,65);
	}

	public void OnBuyZenie3()
	{
		BuyZeni(450,1001);
	}

	public void ShowWatchAdsDialog11()
	{
		MessageWithOptionDialogParams dialogParams = new MessageWithOptionDialogParams();
		dialogParams.isWatchAds = true;
		dialogParams.option = "Watch";
		dialogParams.defaultOption = "Back";
		dialogParams.OnBackButton = ()=>{};
		dialogParams.OnOptionButton = ()=>{
			SingletonMono<AdsManager>.I.ShowVideo(
				(AdsManager.AdsVideoEndError error)=>OnWatchAdBuyZenieEnd(error));
		};

		dialogParams.msg = string.Format("Watch ads video to get 11 Zenie!!");

		DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParams);
	}
}
