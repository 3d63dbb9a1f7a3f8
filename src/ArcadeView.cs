/*
 * Runs the arcade fighter-select screen. It builds one button per configured fighter plus one
 * extra final slot, lets the player pick an unlocked fighter or opens a purchase dialog for a
 * locked one, cycles the battle stage, and starts play according to the game mode. Setup builds
 * the item list once and then refreshes it, WalkedIn picks a random map and restores the last
 * chosen fighter, and RefreshUI rewires every button each time it runs. The chosen slot index
 * lives in choosedFighter and is copied to the game manager's player when fighting; the extra
 * slot's index equals the fighter record count.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ArcadeView : View {
    public Text LBL_ZENIE;
    public Transform fighterListContent;
    public GameObject characterItem;
    /// <summary>
    /// Holds records.Count + 1 items in record order, the last being the extra slot; hidden items
    /// stay in the list, so an index here matches the fighter record index.
    /// </summary>
    List<CharacterItem> fighterList;
    /// <summary>
    /// Index into fighterList of the highlighted slot; ChangeImage uses it to clear the old
    /// highlight before setting the new one.
    /// </summary>
    int choosedFighter = 0;
    /// <summary>
    /// Current stage index, seeded from the random map in WalkedIn and advanced by OnChangeStage.
    /// </summary>
    private int mapIndex;
    public SkeletonGraphic charImage;
    public Text stageName;

    /// <summary>
    /// Copies the chosen slot to the game manager and branches on mode: training plays at once,
    /// tournament joins and then switches to the tournament view behind the loading view, and any
    /// other mode shows a booster dialog whose variant depends on whether that IAP pack was bought.
    /// </summary>
    public void OnFight()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GameManager>.I.player = choosedFighter;
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TRANING)
        {
            SingletonMono<GameManager>.I.OnPlay();
        }
        else if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            // Index -1 or records.Count (the extra slot) has no fighter record, so a random
            // unlocked fighter is drawn instead; Random.Range with int arguments excludes its
            // upper bound, so with 4 unlocked fighters it picks list[0] to list[3].
            if (SingletonMono<GameManager>.I.player == -1 || SingletonMono<GameManager>.I.player == ConfigDataManager.configFighter.records.Count)
            {
                var list = SingletonMono<GameManager>.I.GetUnlockedFighter();
                SingletonMono<GameManager>.I.player = list[UnityEngine.Random.Range(0, list.Count)];
            }
            var playerName = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player].name;
            Singleton<TournamentManager>.I.JoinTournament(playerName);
            // The view switch runs as the loading view's callback, after JoinTournament has
            // already been called with the fighter name.
            SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() =>
            {
                ViewManager.SwitchView(ViewIndex.TournamentMainView);
            });
        }
        else
        {
            if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.booster"))
            {
                DialogManager.Show(DialogIndex.BoosterDialogAfterBuyIAP);
            }
            else
            {
                DialogManager.Show(DialogIndex.BoosterDialog);
            }
        }
    }
    public override void Setup(ViewParams viewParams)
    {
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        // TRIAL_MODE is static on CharacterItem, so one value applies to every item; it is true
        // only in modes ordered at or before TOURNAMENT and only when a trial is available.
        CharacterItem.TRIAL_MODE = SingletonMono<GameManager>.I.gameMode <= GameMode.TOURNAMENT ? Singleton<GameDataManager>.I.IsTrialAvailable() : false;
        // Items are instantiated only on the first Setup; later calls reuse them and just refresh
        // their data and handlers.
        if (fighterList == null)
        {
            InitListFighter();
        }
        RefreshUI();
    }
    private void ChangeImage(int indexFighter)
    {
        // Slots 0 to fighterList.Count - 2 read their own record; the extra slot falls back to
        // record 0, and its skin is replaced with Stickman below.
        ConfigFighterRecord fighter = ConfigDataManager.configFighter.records[indexFighter < fighterList.Count - 1 ? indexFighter : 0];
        if (indexFighter == fighterList.Count - 1)
        {
            charImage.Skeleton.SetSkin("Stickman");
            // Resetting the slots after SetSkin makes the new skin's attachments show on the
            // skeleton.
            charImage.Skeleton.SetSlotsToSetupPose();
        }
        else
        {
            charImage.Skeleton.SetSkin(fighter.skin_name);
            charImage.Skeleton.SetSlotsToSetupPose();
        }
        // Clears the previous highlight before setting the new one; on the first call
        // choosedFighter is still 0, so item 0 is the one cleared.
        fighterList[choosedFighter].SetChoosed(false);
        fighterList[indexFighter].SetChoosed(true);
        choosedFighter = indexFighter;
        // The extra slot's index equals records.Count, so it is never stored as the last hero.
        if (indexFighter < ConfigDataManager.configFighter.records.Count)
        {
            SingletonMono<DataManager>.I.saveData.lastHeroChoose = indexFighter;
        }
    }
    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        // RandomMap sets GameManager.map; mapIndex copies it so OnChangeStage continues from the
        // stage now shown.
        SingletonMono<GameManager>.I.RandomMap();
        mapIndex = SingletonMono<GameManager>.I.map;
        if (stageName != null)
        {
            stageName.text = ConfigDataManager.configBattleMap.records[SingletonMono<GameManager>.I.map].name;
        }
        // Restores the saved hero when trial mode is on or that hero is unlocked; otherwise
        // selects slot 0.
        ChangeImage(CharacterItem.TRIAL_MODE || SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[SingletonMono<DataManager>.I.saveData.lastHeroChoose].name)
            ? SingletonMono<DataManager>.I.saveData.lastHeroChoose
            : 0
        );
        
        // Ends the loading view once the screen is set up.
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }
    void InitListFighter() {
        fighterList = new List<CharacterItem>();
        var listFighter = ConfigDataManager.configFighter.records;
        // One more item than there are records: the final item is the extra slot with no record,
        // which RefreshUI shows with the black image.
        int iLimit = listFighter.Count + 1;
        for (int i = 0; i < iLimit; i++) {
            GameObject characterObj = Instantiate(characterItem);
            characterObj.transform.SetParent(fighterListContent);
            characterObj.transform.localScale = Vector3.one;
            fighterList.Add(characterObj.GetComponent<CharacterItem>());
            // The Count > i checks keep the extra slot, which has no record, from being indexed;
            // NOEL_GIFT fighters are hidden unless unlocked, and COMMING_SOON fighters are hidden.
            if (ConfigDataManager.configFighter.records.Count > i && ConfigDataManager.configFighter.records[i].price_type == CurrencyType.NOEL_GIFT && !SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                characterObj.SetActive(false);
            }
            if (ConfigDataManager.configFighter.records.Count > i && ConfigDataManager.configFighter.records[i].price_type == CurrencyType.COMMING_SOON)
            {
                characterObj.SetActive(false);
            }
        }
    }
    private void RefreshUI()
    {
        var listFighter = ConfigDataManager.configFighter.records;
        int iLimit = listFighter.Count;
        // Visits every slot except the extra one, which is wired separately after the sort.
        for (int i = 0; i < fighterList.Count - 1; i++)
        {
            // Copied on each iteration so every click handler captures its own index rather than
            // the shared loop variable.
            int fighterIndex = i;
            var fighter = fighterList[i];
            // Clearing first keeps repeated refreshes from stacking handlers on the same button.
            fighter.BTN_CHOOSE.onClick.RemoveAllListeners();
            if (ConfigDataManager.configFighter.records.Count <= i) 
            {
                fighter.IMG_AVATAR.color = Color.black;
                fighter.IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
                fighter.BTN_CHOOSE.interactable = false;
            }
            else if (SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name)) 
            {
                fighter.ShowData(ConfigDataManager.configFighter.records[i].image, true, false);
                fighter.BTN_CHOOSE.onClick.AddListener(() => {
                    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                    ChangeImage(fighterIndex);
                });
            }
            else 
            {
                fighter.ShowData(ConfigDataManager.configFighter.records[i].image, false, false);
                fighter.BTN_CHOOSE.onClick.AddListener(() =>
                {
                    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);

                    // Pack lists are checked in order and the first match opens that pack's
                    // dialog, so a fighter listed in two packs gets the earlier pack.
                    if (System.Array.Exists(ShopManager.Pack1_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.BuyFighterPack1Dialog);
                        return;
                    }
                    if (System.Array.Exists(ShopManager.Pack2_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.BuyFighterPack2Dialog);
                        return;
                    }
                    if (System.Array.Exists(ShopManager.Pack3_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.BuyFighterPack3Dialog);
                        return;
                    }
                    if (System.Array.Exists(ShopManager.Pack4_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.BuyFighterPack4Dialog);
                        return;
                    }
                    if (System.Array.Exists(ShopManager.Pack5_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.BuyFighterPack5Dialog);
                        return;
                    }
                    if (System.Array.Exists(ShopManager.PackNoel_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                    {
                        DialogManager.Show(DialogIndex.NoelPackDialog);
                        return;
                    } 
                    // The starter-pack offer applies only within 86400 seconds (24 hours) of
                    // saveData.starterPackTime, and only to diamond fighters whose unlock_price is
                    // -200; after that, ads fighters open the achievement dialog and all others
                    // open the buy dialog with the fighter index.
                    if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds < 86400 && ConfigDataManager.configFighter.records[fighterIndex].unlock_price == -200 &&
                        ConfigDataManager.configFighter.records[fighterIndex].price_type == CurrencyType.DIAMOND)
                    {
                        DialogManager.Show(DialogIndex.BuyStarterPackDialog);
                    }
                    else if (ConfigDataManager.configFighter.records[fighterIndex].price_type == CurrencyType.ADS)
                    {
                        DialogManager.Show(DialogIndex.AchievementDialog);
                    }
                    else
                    {
                        BuyFighterDialogParams buyFighterDialogParams = new BuyFighterDialogParams();
                        buyFighterDialogParams.FighterIndex = fighterIndex;
                        DialogManager.Show(DialogIndex.BuyFighterDialog, buyFighterDialogParams);
                    }
                });
                fighter.SetChoosed(false);
            }
        }
        // Moves unlocked items to the front in record order by giving them sibling indexes 0, 1, 2
        // and so on; for example, with items 1 and 3 unlocked they become siblings 0 and 1.
        int count = 0;
        for (int i = 0; i < fighterList.Count - 1; i++)
        {
            if (fighterList[i].IsUnlocked)
            {
                fighterList[i].transform.SetSiblingIndex(count++);
            }
        }
        {
            // The extra slot is placed right after the unlocked items, and its click selects the
            // Stickman skin through ChangeImage.
            CharacterItem fighter = fighterList[fighterList.Count - 1];
            fighter.transform.SetSiblingIndex(count++);
            fighter.ShowData("black", true, false);
            fighter.BTN_CHOOSE.onClick.RemoveAllListeners();
            fighter.BTN_CHOOSE.onClick.AddListener(() =>
            {
                SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                ChangeImage(fighterList.Count - 1);
            });
        }
    }

    public void OnChangeStage()
    {
        mapIndex++;

        // Wraps to the first stage; for example, with 3 maps, index 2 advances to 3 and resets to
        // 0.
        if (mapIndex >= ConfigDataManager.configBattleMap.records.Count)
        {
            mapIndex = 0;
        }
        // Writes the choice back to GameManager.map, the same value WalkedIn reads for the stage
        // label.
        SingletonMono<GameManager>.I.map = mapIndex;

        var item = ConfigDataManager.configBattleMap.records[mapIndex];
        if (stageName != null)
        {
            stageName.text = item.name;
        }

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.SelectModeView);
        });
    }

    public override bool PreWalkIn()
    {
        // Shows the arcade 2D UI before deferring to the base, which allows the walk-in.
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedOut()
    {
        // Stops the music that WalkedIn started.
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnBackClicked()
    {
        OnBack();
    }

    public void OnStageChangeClicked()
    {
        OnChangeStage();
    }

    /// <summary>
    /// Follows the same steps as OnFight: it stores the chosen slot as player, then branches on
    /// training, tournament or other modes.
    /// </summary>
    public void OnFightClicked()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        SingletonMono<GameManager>.I.player = choosedFighter;
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TRANING)
        {
            SingletonMono<GameManager>.I.OnPlay();
        }
        else if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            if (SingletonMono<GameManager>.I.player == -1 || SingletonMono<GameManager>.I.player == ConfigDataManager.configFighter.records.Count)
            {
                var list = SingletonMono<GameManager>.I.GetUnlockedFighter();
                SingletonMono<GameManager>.I.player = list[UnityEngine.Random.Range(0, list.Count)];
            }
            var playerName = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player].name;
            Singleton<TournamentManager>.I.JoinTournament(playerName);
            SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() =>
            {
                ViewManager.SwitchView(ViewIndex.TournamentMainView);
            });
        }
        else
        {
            if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.booster"))
            {
                DialogManager.Show(DialogIndex.BoosterDialogAfterBuyIAP);
            }
            else
            {
                DialogManager.Show(DialogIndex.BoosterDialog);
            }
        }
    }

    public override void Refresh()
    {
        // Rebuilds the item data and button handlers before running the base refresh.
        RefreshUI();
        base.Refresh();
    }
}
