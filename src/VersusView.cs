/*
 * Drives a two-step versus fighter selection screen: player one picks a fighter, then the opponent
 * is picked from the same grid, and a stage can be cycled before the match starts or a booster
 * dialog opens. SetupFighterList builds the grid once, with one item per fighter record plus a
 * trailing stickman item. SetupDataFighter rebinds click handlers and sibling order whenever
 * Setup, Refresh or a phase change runs it. The isChoosingP1 flag decides whether SetPlayer writes
 * GameManager.player or GameManager.npc. The static CharacterItem.TRIAL_MODE flag decides whether
 * locked paid fighters can be picked for an ad-gated trial.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class VersusView : View
{
    /// <summary>
    /// Shows the zeni balance; it is filled in Setup.
    /// </summary>
    public Text LBL_ZENIE;
    //Fighter list

    public Transform fighterListContent;
    /// <summary>
    /// Prefab instantiated once per grid entry; it must carry a CharacterItem component.
    /// </summary>
    public GameObject characterItem;
    /// <summary>
    /// One item per fighter config record plus one trailing stickman item, so the stickman index is
    /// fighterList.Count - 1 and roster loops stop before it. Stays null until the first Setup.
    /// </summary>
    private List<CharacterItem> fighterList;

    bool isChoosingP1;

    /// <summary>
    /// Index of the currently highlighted grid item. Both phases share it, so SetPlayer can clear
    /// the previous highlight whichever side made it.
    /// </summary>
    int lastHeroHoosedIndex;


    //Image

    public SkeletonGraphic P1Image, P2Image;

    public Text stageName;

    /// <summary>
    /// Local copy of GameManager.I.map that OnChangeStage advances.
    /// </summary>
    int mapIndex;

    /// <summary>
    /// During the player one phase, Done is shown for owned fighters and Trial for a locked fighter
    /// picked in trial mode. P2DoneBtn replaces both in the opponent phase.
    /// </summary>
    public GameObject P1DoneBtn;
    public GameObject P1TrialBtn;
    public GameObject P2DoneBtn;


    /// <summary>
    /// Trial mode is offered only when the game mode compares at or below VERSUS and the trial
    /// check passes. The grid is instantiated only on the first call, but its bindings are
    /// refreshed on every call.
    /// </summary>
    public override void Setup(ViewParams viewParams)
    {
        LBL_ZENIE.text = DataManager.I.zeni.ToString();
        CharacterItem.TRIAL_MODE = GameManager.I.gameMode <= GameMode.VERSUS ? Singleton<GameDataManager>.I.IsTrialAvailable() : false;
        if (fighterList == null)
            SetupFighterList();
        SetupDataFighter();
    }

    public override bool PreWalkIn()
    {
        UI2DManager.I.ShowUI(UI2DManager.UI2D.ARCADE);

        return base.PreWalkIn();
    }

    /// <summary>
    /// Rebinding recreates every click listener, so changes to TRIAL_MODE or to unlocks take effect
    /// on the grid.
    /// </summary>
    public override void Refresh()
    {
        SetupDataFighter();
        base.Refresh();
    }

    /// <summary>
    /// SetVS indexes into the grid, so Setup must already have built it. The load screen closes
    /// only after the selection is prepared.
    /// </summary>
    public override void WalkedIn()
    {
        AudioManager.I.PlayMusic(MusicIndex.VERUS);
        SetVS();

        GlobalGUI.I.loadUIView.EndLoadView(null);
    }

    private void SetVS()
    {
        // Resets the watched-ad flag so each visit needs its own ad before a trial, then picks a
        // random stage and mirrors it into mapIndex for cycling.
        GameManager.I.HaveViewAdsTrial = false;
        GameManager.I.RandomMap();
        mapIndex = GameManager.I.map;

        if (stageName != null)
        {
            stageName.text = ConfigDataManager.configBattleMap.records[GameManager.I.map].name;
        }

        P1DoneBtn.SetActive(true);
        P2DoneBtn.SetActive(false);

        // The opponent is set first, while isChoosingP1 is false, so the value lands in
        // GameManager.npc. It becomes fighter 1 when the saved pick is 0 and fighter 0 otherwise,
        // which never equals the saved pick.
        isChoosingP1 = false;

        if (DataManager.I.saveData.lastHeroChoose == 0)
        {
            SetPlayer(1);
        }
        else
        {
            SetPlayer(0);
        }

        isChoosingP1 = true;

        // Player one gets the saved pick if trial mode is on or that fighter is unlocked;
        // otherwise player one falls back to fighter 0.
        SetPlayer((CharacterItem.TRIAL_MODE || DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[DataManager.I.saveData.lastHeroChoose].name)) ? DataManager.I.saveData.lastHeroChoose : 0);
        // Runs the same listener a tap would, so the Done and Trial buttons match the restored
        // pick.
        fighterList[lastHeroHoosedIndex].BTN_CHOOSE.onClick.Invoke();
    }

    void SetupFighterList()
    {
        fighterList = new List<CharacterItem>();
        var fighterRecords = ConfigDataManager.configFighter.records;
        // The extra item beyond the record count becomes the stickman. The continue skips the
        // record checks for it.
        int count = fighterRecords.Count + 1;
        for (int i = 0; i < count; i++)
        {
            var obj = GameObject.Instantiate(characterItem);
            obj.transform.SetParent(fighterListContent);
            obj.transform.localScale = Vector3.one;
            fighterList.Add(obj.GetComponent<CharacterItem>());
            if (ConfigDataManager.configFighter.records.Count <= i)
                continue;
            // Noel-gift fighters stay hidden until unlocked, and coming-soon fighters are always
            // hidden. Hidden items still exist and keep their index in fighterList.
            if (ConfigDataManager.configFighter.records[i].price_type == CurrencyType.NOEL_GIFT && !DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                obj.SetActive(false);
            }

            if (ConfigDataManager.configFighter.records[i].price_type == CurrencyType.COMMING_SOON)
            {
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True for fighters priced in DIAMOND or ZENIE with a positive unlock price. Indexes past the
    /// records, such as the stickman, return false. This decides trial eligibility.
    /// </summary>
    bool IsDiamondFighter(int index)
    {
        if (ConfigDataManager.configFighter.records.Count <= index)
            return false;
        return (ConfigDataManager.configFighter.records[index].price_type == CurrencyType.DIAMOND || ConfigDataManager.configFighter.records[index].price_type == CurrencyType.ZENIE) && ConfigDataManager.configFighter.records[index].unlock_price > 0;
    }

    void SetupDataFighter()
    {
        for (int i = 0; i < fighterList.Count - 1; i++)
        {
            int fighterIndex = i;
            var fighterItem = fighterList[i];
            // Listeners are cleared before new ones are added, so repeated calls don't stack
            // handlers.
            fighterItem.BTN_CHOOSE.onClick.RemoveAllListeners();

            // A grid slot with no matching record renders as a dark, grayscale, disabled slot.
            if (ConfigDataManager.configFighter.records.Count <= i)
            {
                fighterItem.IMG_AVATAR.color = Color.black;
                fighterItem.IMG_BG.material = GlobalGUI.I.GrayscaleMaterial;
                fighterItem.BTN_CHOOSE.interactable = false;
            }
            else if (DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                fighterItem.ShowData(ConfigDataManager.configFighter.records[i].image, true, false);
                fighterItem.BTN_CHOOSE.onClick.AddListener(() =>
                {
                    AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
                    SetPlayer(fighterIndex);
                    if (isChoosingP1)
                    {
                        P1DoneBtn.gameObject.SetActive(true);
                        P1TrialBtn.gameObject.SetActive(false);
                    }
                });
            }
            else
            {
                // In trial mode, a locked fighter that passes IsDiamondFighter becomes selectable,
                // and picking it swaps player one's Done button for Trial.
                fighterItem.ShowData(ConfigDataManager.configFighter.records[i].image, false, CharacterItem.TRIAL_MODE && IsDiamondFighter(i));
                if (CharacterItem.TRIAL_MODE && IsDiamondFighter(i))
                {
                    fighterItem.BTN_CHOOSE.onClick.AddListener(() =>
                    {
                        AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
                        SetPlayer(fighterIndex);
                        if (isChoosingP1)
                        {
                            P1DoneBtn.gameObject.SetActive(false);
                            P1TrialBtn.gameObject.SetActive(true);
                        }
                    });
                }
                else
                {
                    // Other locked fighters are never selected; a tap opens a purchase dialog
                    // instead. The checks run in order and the first match wins: the pack lists,
                    // then the starter pack, then ad-priced fighters, then the generic buy dialog
                    // carrying the index.
                    fighterItem.BTN_CHOOSE.onClick.AddListener(() =>
                    {
                        AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
                        if (Array.Exists(ShopManager.Pack1_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name)) {
                            DialogManager.Show(DialogIndex.BuyFighterPack1Dialog);
                        }
                        else if (Array.Exists(ShopManager.Pack2_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack2Dialog);
                        }
                        else if (Array.Exists(ShopManager.Pack3_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack3Dialog);
                        }
                        else if (Array.Exists(ShopManager.Pack4_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack4Dialog);
                        }
                        else if (Array.Exists(ShopManager.Pack5_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack5Dialog);
                        }
                        else if (Array.Exists(ShopManager.PackNoel_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                        {
                            DialogManager.Show(DialogIndex.NoelPackDialog);
                        }
                        else if ((DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds < 24 * 60 * 60 && ConfigDataManager.configFighter.records[fighterIndex].unlock_price == -200
                            && ConfigDataManager.configFighter.records[fighterIndex].price_type == CurrencyType.DIAMOND)
                        {
                            // Reached only within 24 * 60 * 60 = 86400 seconds of
                            // saveData.starterPackTime, and only for a DIAMOND fighter whose
                            // unlock_price is -200.
                            DialogManager.Show(DialogIndex.BuyStarterPackDialog);
                        }
                        else if (ConfigDataManager.configFighter.records[fighterIndex].price_type == CurrencyType.ADS)
                        {
                            DialogManager.Show(DialogIndex.AchievementDialog);
                        }
                        else
                        {
                        BuyFighterDialogParams arg = new BuyFighterDialogParams() { FighterIndex = fighterIndex };
                            DialogManager.Show(DialogIndex.BuyFighterDialog, arg);
                        }
                        
                    });
                }
            }

            // Clears the highlight on every roster item; SetPlayer puts it back.
            fighterItem.SetChoosed(false);
        }

        // Unlocked fighters go first in list order, then the stickman, then, in trial mode, the
        // locked trial-eligible fighters. Any remaining items stay behind them. Example: A
        // unlocked, B locked diamond, C unlocked, trial on gives the order A, C, stickman, B.
        int sortIndex = 0;
        for (int i = 0; i < fighterList.Count - 1; i++)
        {
            if (fighterList[i].IsUnlocked)
            {
                fighterList[i].transform.SetSiblingIndex(sortIndex++);
            }
        }

        // The stickman is always shown as unlocked with the "black" image, and its handler passes
        // the stickman index.
        var stickmanItem = fighterList[fighterList.Count - 1];
        stickmanItem.transform.SetSiblingIndex(sortIndex++);
        stickmanItem.ShowData("black", true, false);
        stickmanItem.BTN_CHOOSE.onClick.RemoveAllListeners();
        stickmanItem.BTN_CHOOSE.onClick.AddListener(() =>
        {
            AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
            SetPlayer(fighterList.Count - 1);
            if (isChoosingP1)
            {
                P1DoneBtn.gameObject.SetActive(true);
                P1TrialBtn.gameObject.SetActive(false);
            }
        });

        if (CharacterItem.TRIAL_MODE)
        {
            for (int i = 0; i < fighterList.Count - 1; i++)
            {
                if (!fighterList[i].IsUnlocked && IsDiamondFighter(i))
                {
                    fighterList[i].transform.SetSiblingIndex(sortIndex++);
                }
            }
        }
    }

    /// <summary>
    /// The stickman index borrows record 0 and then overrides the skin with "Stickman". Only roster
    /// indexes are saved as lastHeroChoose, so a stickman pick is not remembered.
    /// </summary>
    void SetPlayer(int index)
    {
        var fighterData = ConfigDataManager.configFighter.records[index < fighterList.Count - 1 ? index : 0];
        SkeletonGraphic image = null;
        if (isChoosingP1)
        {
            GameManager.I.player = index;
            image = P1Image;
            P1Image.Skeleton.SetSkin(fighterData.skin_name);
            P1Image.Skeleton.SetSlotsToSetupPose();
            if (index < ConfigDataManager.configFighter.records.Count)
                DataManager.I.saveData.lastHeroChoose = index;
        }
        else
        {
            GameManager.I.npc = index;
            image = P2Image;
            P2Image.Skeleton.SetSkin(fighterData.skin_name);
            P2Image.Skeleton.SetSlotsToSetupPose();
        }

        if (index == fighterList.Count - 1)
        {
            image.Skeleton.SetSkin("Stickman");
            image.Skeleton.SetSlotsToSetupPose();
        }

        // Moves the single highlight from the previous pick to this one.
        fighterList[lastHeroHoosedIndex].SetChoosed(false);
        fighterList[index].SetChoosed(true);
        lastHeroHoosedIndex = index;
    }

    /// <summary>
    /// After one ad is watched, later trials in the same visit go straight through, because
    /// HaveViewAdsTrial stays true until SetVS resets it. Back closes the dialog with no effect.
    /// </summary>
    public void OnP1Trial()
    {
        if (GameManager.I.HaveViewAdsTrial)
        {
            OnP1ChooseDone();
        }
        else
        {
            MessageWithOptionDialogParams args = new MessageWithOptionDialogParams()
            {
                isWatchAds = true,
                option ="Watch",
                defaultOption = "Back",
                OnBackButton = () => { },
                OnOptionButton = () => { // On Watch ADS
                    if ( AdsManager.I.IsVideoAvaiable()) {
                        // The completion callback marks the ad as watched and confirms player
                        // one's pick.
                        AdsManager.I.ShowVideo((error) =>
                        {
                            GameManager.I.HaveViewAdsTrial = true;

                            OnP1ChooseDone();
                        });
                    }
                    else {
                        var args = new MessageDialogParams { msg = "Ads not available! Please come back later!" };
                        DialogManager.Show(DialogIndex.MessageDialog, args);
                    }
                },
                msg = string.Format("Watch ads video to try fighter!!"),
            };
            DialogManager.Show(DialogIndex.MessageWithOptionDialog, args);
        }
    }

    public void OnP1ChooseDone()
    {
        // Trial mode is cleared before Refresh, so locked fighters are rebound to purchase dialogs
        // and the opponent cannot pick them unowned.
        CharacterItem.TRIAL_MODE = false;
        Refresh();

        P1DoneBtn.SetActive(false);
        P1TrialBtn.SetActive(false);
        P2DoneBtn.SetActive(true);

        isChoosingP1 = false;

        // Player one's roster item is grayed and disabled so the opponent cannot pick the same
        // fighter. The stickman stays selectable and is only unhighlighted.
        if (GameManager.I.player < fighterList.Count - 1)
        {
            fighterList[GameManager.I.player].IMG_BG.material = GlobalGUI.I.GrayscaleMaterial;
            fighterList[GameManager.I.player].BTN_CHOOSE.interactable = false;
        }
        else
            fighterList[GameManager.I.player].SetChoosed(false);

        // The default opponent is 0 when player one took fighter 1, else 1. For example, player 0
        // gives npc 1, and player 3 also gives npc 1.
        SetPlayer(GameManager.I.player == 1 ? 0 : 1);

        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnP2ChooseDone()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);

        // Training starts the match at once. Other modes go through a booster dialog, whose
        // variant depends on whether the booster IAP pack was bought.
        if (GameManager.I.gameMode == GameMode.TRANING)
        {
            GameManager.I.OnPlay();
        }
        else
        {
            if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.booster"))
            {
                DialogManager.Show(DialogIndex.BoosterDialogAfterBuyIAP);
                return;
            }
            DialogManager.Show(DialogIndex.BoosterDialog);
        }
    }

    public void OnChangeStage()
    {
        // Cycles the stages and wraps at the end. For example, with 3 maps, index 2 goes to 0.
        mapIndex++;
        if (mapIndex >= ConfigDataManager.configBattleMap.records.Count)
            mapIndex = 0;
        GameManager.I.map = mapIndex;
        ConfigBattleMapRecord mapData = ConfigDataManager.configBattleMap.records[mapIndex];
        if (stageName != null)
        {
            stageName.text = mapData.name;
        }
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnBack()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.BACK);

        // In the player one phase, Back clears trial mode and returns to mode selection behind the
        // load screen.
        if (isChoosingP1)
        {
            CharacterItem.TRIAL_MODE = false;
            GlobalGUI.I.loadUIView.StartoadView(delegate
            {
                ViewManager.SwitchView(ViewIndex.SelectModeView);
            });
        }
        else
        {
            // Undoes the graying that OnP1ChooseDone applied to player one's item before returning
            // to the player one phase.
            fighterList[GameManager.I.player].IMG_BG.material = null;
            fighterList[GameManager.I.player].BTN_CHOOSE.interactable = true;
            

            P1DoneBtn.SetActive(true);
            P2DoneBtn.SetActive(false);

            isChoosingP1 = true;

            // Same trial rule as Setup: trial is only offered in modes ordered at or below VERSUS.
            CharacterItem.TRIAL_MODE = GameManager.I.gameMode <= GameMode.VERSUS ? Singleton<GameDataManager>.I.IsTrialAvailable() : false;

            // Refresh runs after TRIAL_MODE is recomputed, so trial fighters get their trial
            // listener back. SetPlayer then restores player one's highlight, and the invoke resets
            // the Done and Trial buttons.
            Refresh();
            SetPlayer(GameManager.I.player);

            fighterList[lastHeroHoosedIndex].BTN_CHOOSE.onClick.Invoke();
        }
    }

    public override void WalkedOut()
    {
        // Re-enables player one's grid item so the grid starts usable on the next visit.
        fighterList[GameManager.I.player].IMG_BG.material = null;
        fighterList[GameManager.I.player].BTN_CHOOSE.interactable = true;
        AudioManager.I.StopMusic();
    }
}
