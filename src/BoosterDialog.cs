/*
 * Lets the player pick up to three boosters before a match, spends the picked ones when the match
 * starts, and offers a rewarded video to refill a booster that has run out. Indexes 0, 1 and 2
 * stand for power, HP and ki throughout: the isOpen flags, the three text and image arrays and the
 * boostType argument all use that order. AdsBoost either marks a booster as picked or starts the
 * ad offer, Refresh redraws counts and labels from the save data, and OnNext turns the picks into
 * GameManager flags and starts play. Picks live only in this dialog until OnNext runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterDialog : BaseDialog
{
    /// <summary>
    /// Per-booster pick state, indexed 0 power, 1 HP, 2 ki; set by AdsBoost and cleared each time
    /// Setup runs.
    /// </summary>
    bool[] isOpen = new bool[3];
    public Text[] BoosterRemainText;
    public Text[] BoosterUseText;
    public Image[] BoosterImage;
    public override void Setup(DialogParams dialogParams)
    {
        // A new showing starts with nothing picked, and Refresh then redraws labels from the
        // current stock.
        isOpen[0] = false;
        isOpen[1] = false;
        isOpen[2] = false;

        Refresh();
    }

    public void OnNext()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        // Flags are cleared first so boosts from an earlier match can't carry into this one; in
        // training mode they stay false and no stock is spent.
        SingletonMono<GameManager>.I.BoostPower = false;
        SingletonMono<GameManager>.I.BoostHp = false;
        SingletonMono<GameManager>.I.BoostKi = false;
        if (SingletonMono<GameManager>.I.gameMode != GameMode.TRANING)
        {
            // A booster is spent only if it was picked and stock remains; for example, boostHp 2
            // with HP picked becomes 1 and BoostHp is set.
            if (isOpen[0] && SingletonMono<DataManager>.I.saveData.boostPower > 0) {
                SingletonMono<DataManager>.I.saveData.boostPower -= 1;
                SingletonMono<GameManager>.I.BoostPower = true;
            }
            if (isOpen[1] && SingletonMono<DataManager>.I.saveData.boostHp > 0) {
                SingletonMono<DataManager>.I.saveData.boostHp -= 1;
                SingletonMono<GameManager>.I.BoostHp = true;
            }
            if (isOpen[2] && SingletonMono<DataManager>.I.saveData.boostKi > 0)
            {
                SingletonMono<DataManager>.I.saveData.boostKi -= 1;
                SingletonMono<GameManager>.I.BoostKi = true;
            }
        }
        SingletonMono<GameManager>.I.OnPlay();
        DialogManager.Hide();
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    public void OnBuyBoosterIAP()
    {
        // Buys game pack 19 with no click sound and without closing the dialog.
        SingletonMono<ShopManager>.I.BuyAGamePack(19);
    }

    /// <summary>
    /// Handles a tap on booster boostType. If it is already picked, nothing happens, so a pick
    /// can't be undone here. If stock is above zero, it is marked picked and redrawn. If there is
    /// no stock, an offer to watch a rewarded video opens.
    /// </summary>
    public void AdsBoost(int boostType)
    {
        if (isOpen[boostType])
        {
            return;
        }
        else if ((boostType == 0 && SingletonMono<DataManager>.I.saveData.boostPower > 0) || (boostType == 1 && SingletonMono<DataManager>.I.saveData.boostHp > 0) || (boostType == 2 && SingletonMono<DataManager>.I.saveData.boostKi > 0))
        {
            isOpen[boostType] = true;
            Refresh();
        }
        else
        {
            // Copy of the index that the ad callbacks below capture.
            int cacheValue = boostType;
            MessageWithOptionDialogParams dialogParam = new MessageWithOptionDialogParams();
            dialogParam.option = "Watch";
            dialogParam.defaultOption = "No";
            dialogParam.OnOptionButton = () => {
                // The offer is refused with a message when 20 or more reward views are recorded or
                // no video is ready.
                if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20 || !SingletonMono<AdsManager>.I.IsVideoAvaiable())
                {
                    MessageDialogParams dialogParams1 = new MessageDialogParams();
                    dialogParams1.msg = "Ads not available! Please come back later!";
                    DialogManager.Show(DialogIndex.MessageDialog, dialogParams1);
                }
                else
                {
                    // ShowVideo returning false is treated as not available; the callback grants
                    // the reward only when the video ends with no error.
                    bool adResult = SingletonMono<AdsManager>.I.ShowVideo((status) =>
                    {
                        if (status == AdsManager.AdsVideoEndError.None)
                        {
                            Singleton<GameDataManager>.I.WatchAds("BOOSTER");
                            if (cacheValue == 0)
                            {
                                // A finished ad adds 3 to the chosen stock (boostPower 0 becomes
                                // 3) but does not pick it; the player taps again to use it.
                                SingletonMono<DataManager>.I.saveData.boostPower += 3;
                                Singleton<GameDataManager>.I.TrackingUseBooster("POWER", SingletonMono<GameManager>.I.gameMode.ToString());
                            }
                            else if (cacheValue == 1)
                            {
                                SingletonMono<DataManager>.I.saveData.boostHp += 3;
                                Singleton<GameDataManager>.I.TrackingUseBooster("HP", SingletonMono<GameManager>.I.gameMode.ToString());
                            }
                            else
                            {
                                SingletonMono<DataManager>.I.saveData.boostKi += 3;
                                Singleton<GameDataManager>.I.TrackingUseBooster("KI", SingletonMono<GameManager>.I.gameMode.ToString());
                            }
                            // Records the reward view and saves the new stock, then redraws so the
                            // label turns from the ad prompt to USE.
                            SingletonMono<DataManager>.I.ViewRewaredAds();
                            SingletonMono<DataManager>.I.SaveGameData();
                            Refresh();
                        }
                    });
                    if (!adResult)
                    {
                        MessageDialogParams dialogParams1 = new MessageDialogParams();
                        dialogParams1.msg = "Ads not available! Please come back later!";
                        DialogManager.Show(DialogIndex.MessageDialog, dialogParams1);
                    } 
                }
            };

            // The message depends on the booster; the 3 matches it names is the same 3 added to
            // stock above.
            if (cacheValue == 0)
            {
                dialogParam.msg = string.Format("Watch ads to boost 30% DMG for {0} matchs!!", 3);
            }
            else if (cacheValue == 1)
            {
                dialogParam.msg = string.Format("Watch ads to boost 50% HP for {0} matchs!!", 3);
            }
            else
            {
                dialogParam.msg = string.Format("Watch ads to have FULL KI for {0} matchs!!", 3);
            }
            DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParam);
        }
    }
    /// <summary>
    /// Rebuilds every label from save data and isOpen. Picked boosters show USED in full colour;
    /// unpicked ones are greyed and show USE when their stock is above zero, or the ad prompt at
    /// zero.
    /// </summary>
    void Refresh()
    {
        BoosterRemainText[0].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostPower;
        BoosterRemainText[1].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostHp;
        BoosterRemainText[2].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostKi;
        for (int i = 0; i < BoosterUseText.Length; i++)
        {
            // A null material lets the Image fall back to its default material, which removes the
            // grey.
            BoosterImage[i].material = isOpen[i] ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
            if (isOpen[i])
            {
                BoosterUseText[i].text = "USED";
            }
            else
            {
                if (i == 0)
                {
                    BoosterUseText[i].text = SingletonMono<DataManager>.I.saveData.boostPower > 0 ? "USE" : "WATCH ADS\nFor Free Booster";
                }
                if (i == 1)
                {
                    BoosterUseText[i].text = SingletonMono<DataManager>.I.saveData.boostHp > 0 ? "USE" : "WATCH ADS\nFor Free Booster";
                }
                if (i == 2)
                {
                    BoosterUseText[i].text = SingletonMono<DataManager>.I.saveData.boostKi > 0 ? "USE" : "WATCH ADS\nFor Free Booster";
                }
            }
        }
    }
}
