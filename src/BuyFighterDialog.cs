/*
 * Offers a locked fighter for unlock. Setup finds the fighter's config record from FighterIndex in
 * the params, shows its Spine skin with a random idle animation, and shows either its price with a
 * coin or diamond icon or, for ad-unlocked fighters, the ad progress. OnBuyFighter then spends
 * zeni or diamonds through DataManager, sends the player to a pack dialog when funds fall short,
 * or opens a watch-ads prompt. For ad fighters, each finished video adds one to a per-fighter
 * counter in save data, and the fighter unlocks once that counter reaches the record's
 * unlock_price.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class BuyFighterDialog : BaseDialog
{
    public SkeletonGraphic FighterImage;
    public GameObject CoinImage;
    public GameObject DiamondImage;
    public Text PriceText, AdsText;

    /// <summary>
    /// Index into ConfigDataManager.configFighter.records. It is set in Setup and read by every
    /// later step, including the ad callback that runs after this dialog is hidden.
    /// </summary>
    int fighterIndex;

    public void OnBuyFighter()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        List<ConfigFighterRecord> configFighter = ConfigDataManager.configFighter.records;
        // The branch follows the record's price_type; a type outside these three does nothing
        // beyond the click sound.
        if (configFighter[fighterIndex].price_type == CurrencyType.ZENIE)
        {
            // The zeni price is compared as stored; after the unlock, views are refreshed and the
            // dialog closes.
            if (SingletonMono<DataManager>.I.zeni >= configFighter[fighterIndex].unlock_price)
            {
                SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ZENIE, configFighter[fighterIndex].unlock_price, configFighter[fighterIndex].name);
				ViewManager.RefreshView();
                DialogManager.Hide();
            }
            else
            {
                // Short on zeni, it opens the zeni pack dialog instead; this path does not call
                // Hide.
                DialogManager.Show(DialogIndex.BuyZenniPackDialog);
            }
        }
        else if (configFighter[fighterIndex].price_type == CurrencyType.DIAMOND)
        {
            // The diamond price is taken as its absolute value for both the check and the charge,
            // so a record storing -50 needs and costs 50 diamonds.
            if (SingletonMono<DataManager>.I.diamond >= Mathf.Abs(configFighter[fighterIndex].unlock_price))
            {
                SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.DIAMOND, Mathf.Abs(configFighter[fighterIndex].unlock_price), configFighter[fighterIndex].name);
                ViewManager.RefreshView();
                DialogManager.Hide();
            }
            else
            {
                DialogManager.Show(DialogIndex.BuyDiamondPackDialog);
            }
        }
        else if (configFighter[fighterIndex].price_type == CurrencyType.DIRECT_ADS)
        {
            // This dialog is hidden before the prompt opens; the prompt's Watch button calls
            // ShowUnlockAds, which still reads fighterIndex from this instance.
            DialogManager.Hide();
            MessageWithOptionDialogParams dialogParam = new MessageWithOptionDialogParams();
            dialogParam.isWatchAds = true;
            dialogParam.option = "Watch";
            dialogParam.defaultOption = "Back";
            dialogParam.OnOptionButton = () => {
                ShowUnlockAds();
            };
            dialogParam.msg = string.Format("Watch ads to unlock fighter!!");
            DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParam);
        }
    }

    /// <summary>
    /// Plays one rewarded video toward an ad unlock, where unlock_price is the number of videos
    /// needed. With price 3 and a counter at 2, a finished video raises the counter to 3 and
    /// UnlockFighter runs; further videos past the price would call it again.
    /// </summary>
    private void ShowUnlockAds()
    {
        string fighterName = ConfigDataManager.configFighter.records[fighterIndex].name;
        int price = ConfigDataManager.configFighter.records[fighterIndex].unlock_price;
        if (SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            SingletonMono<AdsManager>.I.ShowVideo((error) =>
            {
                if (error == AdsManager.AdsVideoEndError.None)
                {
                    Singleton<GameDataManager>.I.WatchAds("UNLOCK_CHARACTER");
                    // Each known name has its own save counter and tracking event; any other name
                    // gets no counter, but the view is still recorded and saved below.
                    switch (fighterName)
                    {
                        case "FRIEZA":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_1");
                            SingletonMono<DataManager>.I.saveData.friezaAdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.friezaAdsWatched >= price)
                                UnlockFighter();
                            break;
                        case "FUTURE 17":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_2");
                            SingletonMono<DataManager>.I.saveData.futureAdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.futureAdsWatched >= price)
                                UnlockFighter();
                            break;
                        case "FRIEZA GOLD":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_3");
                            SingletonMono<DataManager>.I.saveData.frieza3AdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.frieza3AdsWatched >= price)
                                UnlockFighter();
                            break;
                        case "BLUE VEGETA":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_4");
                            SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched >= price)
                                UnlockFighter();
                            break;
                        case "GOKU BLUE":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_5");
                            SingletonMono<DataManager>.I.saveData.blueGokuAdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.blueGokuAdsWatched >= price)
                                UnlockFighter();
                            break;
                        case "GOD BLACK GOKU":
                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_6");
                            SingletonMono<DataManager>.I.saveData.blackGokuAdsWatched += 1;
                            if (SingletonMono<DataManager>.I.saveData.blackGokuAdsWatched >= price)
                                UnlockFighter();
                            break;
                        default:
                            break;
                    }
                    // Saved after every successful ad and its count in ViewRewaredAds, so the counter
                    // keeps its progress even when no unlock happens.
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    SingletonMono<DataManager>.I.SaveGameData();
                }
                // Views are refreshed after any video end, including one with an error.
                ViewManager.RefreshView();
            });
        }
        else
        {
            MessageDialogParams dialogParams = new MessageDialogParams();
            dialogParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
        }
    }

    /// <summary>
    /// Unlocks through the same DataManager call as a purchase, passing the record's own price_type
    /// and the absolute unlock_price.
    /// </summary>
    private void UnlockFighter()
    {
        SingletonMono<DataManager>.I.UnlockNewCharacter(
                 ConfigDataManager.configFighter.records[fighterIndex].price_type,
                 Mathf.Abs(ConfigDataManager.configFighter.records[fighterIndex].unlock_price),
                 ConfigDataManager.configFighter.records[fighterIndex].name);
    }

    public override void WalkIn()
    {
        base.WalkIn();
    }

    public void OnOK()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    /// <summary>
    /// Expects BuyFighterDialogParams: with any other type the as cast yields null and reading
    /// FighterIndex throws.
    /// </summary>
    public override void Setup(DialogParams dialogParams)
    {
        BuyFighterDialogParams buyFighterParams = dialogParams as BuyFighterDialogParams;
        fighterIndex = buyFighterParams.FighterIndex;
        List<ConfigFighterRecord> configFighter = ConfigDataManager.configFighter.records;
        FighterImage.Skeleton.SetSkin(configFighter[fighterIndex].skin_name);
        // After SetSkin, slots are reset to the setup pose so the new skin's attachments are
        // shown.
        FighterImage.Skeleton.SetSlotsToSetupPose();
        // Random.Range with int arguments excludes the upper bound, so this picks idle_1_1,
        // idle_2_1 or idle_3_1.
        FighterImage.AnimationState.SetAnimation(0, string.Format("idle_{0}_1", UnityEngine.Random.Range(1, 4)), true);
        PriceText.text = Mathf.Abs(configFighter[fighterIndex].unlock_price).ToString();
        // At most one icon is shown, matching price_type; an ad fighter shows neither.
        CoinImage.SetActive(configFighter[fighterIndex].price_type == CurrencyType.ZENIE);
        DiamondImage.SetActive(configFighter[fighterIndex].price_type == CurrencyType.DIAMOND);
        // activeSelf already reflects the SetActive calls above; with an icon the price moves 20.5
        // units to the right, otherwise it is centred.
        if (CoinImage.activeSelf || DiamondImage.activeSelf)
        {
            PriceText.rectTransform.anchoredPosition = new Vector2(20.5f, 0);
        }
        else
        {
            PriceText.rectTransform.anchoredPosition = Vector2.zero;
        }

        // The ads label stays hidden unless the ad branch below turns it on.
        AdsText.gameObject.SetActive(false);

        if (configFighter[fighterIndex].price_type == CurrencyType.DIRECT_ADS)
        {
            // Names not listed in the switch leave the count at 0.
            int watchedAds = 0;
            switch (configFighter[fighterIndex].name)
            {
                case "FRIEZA":
                    watchedAds = SingletonMono<DataManager>.I.saveData.friezaAdsWatched;
                    break;
                case "FUTURE 17":
                    watchedAds = SingletonMono<DataManager>.I.saveData.futureAdsWatched;
                    break;
                case "FRIEZA GOLD":
                    watchedAds = SingletonMono<DataManager>.I.saveData.frieza3AdsWatched;
                    break;
                case "BLUE VEGETA":
                    watchedAds = SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched;
                    break;
                case "GOKU BLUE":
                    watchedAds = SingletonMono<DataManager>.I.saveData.blueGokuAdsWatched;
                    break;
                case "GOD BLACK GOKU":
                    watchedAds = SingletonMono<DataManager>.I.saveData.blackGokuAdsWatched;
                    break;

            }
            PriceText.color = Color.black;
            PriceText.fontSize = 25;
            // Progress replaces the price text; 2 of 5 watched reads View 2/5 Ads, with to unlock
            // on a second line.
            PriceText.text = string.Format("View {0}/{1} Ads\nto unlock", watchedAds, configFighter[fighterIndex].unlock_price);
            AdsText.gameObject.SetActive(true);
        }
    }
}
