/*
 * Drives the main menu screen: it reacts to its buttons, shows timers for the daily login reward
 * and the free casino spin, and decides which purchase offers to show. Setup runs each time the
 * menu is prepared. It refreshes the daily reward, daily task and starter pack state, and may open
 * a daily reward popup or a random unbought pack offer. The two countdown coroutines read saved
 * timestamps from DataManager once a second until a reward is ready, then switch their label to a
 * claim text. Navigation buttons play a click sound and switch views through the global loading
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : View
{
    public DailyTaskPanel OBJ_DAILY_TASK_PANEL;
    public GameObject OBJ_DAILY_TASK_NOTE;
    public Text LBL_DAILY_LOGIN_TIME;
    public GameObject OBJ_DAILY_LOGIN_NOTE;
    public Text LBL_CASINO_TIME;
    public GameObject OBJ_CASINO_NOTE;
    private bool isOpenDailyMission = false;
    /// <summary>
    /// Static, so it is shared by every MenuView; WalkedIn sets it to true and WalkedOut sets it to
    /// false.
    /// </summary>
    [HideInInspector]
    public static bool MAINMENU_ACTIVE = false;
    public Button BTN_STARTER_PACK;
    public Button BTN_PACK_1, BTN_PACK_2, BTN_PACK_3, BTN_PACK_4, BTN_PACK_50, BTN_PACK_ALL, NOEL_GIFT;
    private static bool firstTime = true;
    /// <summary>
    /// Counts Setup calls that run while GameManager reports a played game, and picks which auto
    /// popup is tried on each of them.
    /// </summary>
    private int countAutoShow;

    public void OnStartGame()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        // The view switch runs as the loading view's callback, not straight away.
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => { ViewManager.SwitchView(ViewIndex.SelectModeView); });
    }

    public override void WalkedOut()
    {
        MAINMENU_ACTIVE = false;
        SingletonMono<AudioManager>.I.StopMusic();
        // StopCoroutine by name only stops coroutines that were started by name, which is why
        // CheckDailyLoginReward starts this one with a string.
        StopCoroutine("DailyLoginCountdown");
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape first closes an open dialog; only when none is open does it ask to exit the
            // game.
            if (DialogManager.CurrentDialog())
            {
                DialogManager.Hide();
            }
            else
            {
                DialogManager.Show(DialogIndex.ExitGameDialog);
            }
        }
    }

    /// <summary>
    /// Product ids that Setup may offer automatically; ShowNewPack maps each one to its purchase
    /// dialog.
    /// </summary>
    static string[] promoPacks = { "com.dragon.starterpack", "com.dragon.fighter_pack.1", "com.dragon.fighter_pack.2",
        "com.dragon.fighter_pack.3", "com.dragon.fighter_pack.5", "com.dragon.fighter_pack.50", "com.dragon.fighter_pack.all"};

    public void ShowOfferWall()
    {
        if (SingletonMono<AdsManager>.I.IsOfferWallAvaiable())
        {
            // The callback receives the diamond count earned on the offer wall. It reports the
            // amount, adds it to the player's diamonds and saves. The bool that ShowOfferWall
            // returns leads to no action.
            if (SingletonMono<AdsManager>.I.ShowOfferWall((coin) =>
            {
                MessageDialogParams dialogParams = new MessageDialogParams();
                dialogParams.msg = $"You get {coin} diamond from free diamond!!";
                DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
                SingletonMono<DataManager>.I.AddDiamond(coin);
                SingletonMono<DataManager>.I.SaveGameData();
            }))
            {
            }
        }
        else
        {
            MessageDialogParams msgDialogParams = new MessageDialogParams();
            msgDialogParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, msgDialogParams);
        }
    }

    IEnumerator ShowNewPack(string promoPack)
    {
        // The one second delay shows the offer after the menu has appeared rather than during
        // Setup.
        yield return new WaitForSeconds(1);

        switch (promoPack)
        {
            case "com.dragon.starterpack":
                BuyStarterPackDialogParams dialogParamss = new BuyStarterPackDialogParams();
                DialogManager.Show(DialogIndex.BuyStarterPackDialog, dialogParamss);
                break;
            case "com.dragon.fighter_pack.1":
                DialogParams dialogParams1 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack1Dialog, dialogParams1);
                break;
            case "com.dragon.fighter_pack.2":
                DialogParams dialogParams2 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack2Dialog, dialogParams2);
                break;
            case "com.dragon.fighter_pack.3":
                DialogParams dialogParams3 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack3Dialog, dialogParams3);
                break;
            case "com.dragon.fighter_pack.4":
                DialogParams dialogParams4 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack4Dialog, dialogParams4);
                break;
            case "com.dragon.fighter_pack.50":
                DialogParams dialogParams50 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack50Dialog, dialogParams50);
                break;
            case "com.dragon.fighter_pack.all":
                DialogParams dialogParamsAll = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPackAllDialog, dialogParamsAll);
                break;
            case "com.dragon.fighter_pack.5":
                DialogParams dialogParams5 = new DialogParams();
                DialogManager.Show(DialogIndex.BuyFighterPack5Dialog, dialogParams5);
                break;
            // An id with no case opens nothing.
            default:
                break;
        }
    }

    public override void Setup(ViewParams viewParams)
    {
        Singleton<DailyRewardManager>.I.Init();
        NOEL_GIFT.gameObject.SetActive(!Singleton<NoelGiftManager>.I.IsClaimedGift());

        // The new-day reset runs before the daily login, casino and task checks below, so they
        // read state for the current day.
        SingletonMono<DataManager>.I.CheckResetNewDay();
        CheckFreeDiamond();
        CheckDailyLoginReward();
        UpdateStarterPack();
        bool isHavingMission = OBJ_DAILY_TASK_PANEL.CheckDailyTask();
        OBJ_DAILY_TASK_NOTE.SetActive(isHavingMission);
        // Reset so that the next OnDailyMission tap opens the panel.
        isOpenDailyMission = false;

        if (SingletonMono<GameManager>.I.HavePlayGame)
        {
            // Example: on the first counted Setup (countAutoShow 0), when DailyRewardManager
            // reports a first time, the daily reward popup opens. Otherwise 0 is even and a pack
            // may be offered. Count 1 shows nothing, count 2 may offer a pack, and so on.
            if (countAutoShow == 0 && Singleton<DailyRewardManager>.I.IsFirstTime())
            {
                Singleton<DailyRewardManager>.I.OpenDailyRewardPopup();
            }
            else if (countAutoShow % 2 == 0)
            {
                List<string> listDontBuy = new List<string>();
                for (int i = 0; i < promoPacks.Length; i++)
                {
                    if (!Singleton<GameDataManager>.I.IsBoughtIAPPack(promoPacks[i]))
                    {
                        // A pack is added when it is not bought and either the all pack is not
                        // bought or the id equals the listed string.
                        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.fighter_pack.all") || promoPacks[i] == "com.dragon.superbigdiamond")
                        {
                            listDontBuy.Add(promoPacks[i]);
                        }
                    }
                }

                if (listDontBuy.Count > 0)
                {
                    // Random.Range with int bounds excludes the upper bound, so any index from 0
                    // to Count - 1 can be picked.
                    string promoPack = listDontBuy[UnityEngine.Random.Range(0, listDontBuy.Count)];
                    StartCoroutine(ShowNewPack(promoPack));
                }
            }
            countAutoShow++;
        }

        firstTime = false;
        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();

        // 86400 seconds is 24 hours, so the starter pack button hides once it is bought or a day
        // after saveData.starterPackTime. This only hides the button and never shows it again.
        if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack") || (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 86400)
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }

        // Passing true also finds CheckIAP components on inactive children, so every one of them
        // is enabled again.
        CheckIAP[] checkIAPs = GetComponentsInChildren<CheckIAP>(true);
        for (int i = 0; i < checkIAPs.Length; i++)
        {
            checkIAPs[i].enabled = true;
        }

        NOEL_GIFT.gameObject.SetActive(!Singleton<NoelGiftManager>.I.IsClaimedGift());
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.MENU);
        return base.PreWalkIn();
    }

    /// <summary>
    /// Same rule as the check in Refresh: hide the button when the pack is bought or a day has
    /// passed since starterPackTime.
    /// </summary>
    private void UpdateStarterPack()
    {
        if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack"))
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }
        else
        {
            if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 86400)
            {
                BTN_STARTER_PACK.gameObject.SetActive(false);
            }
        }
    }

    private int GetTodayTimeRemainSeconds()
    {
        DateTime now = DateTimeHelper.GetTimeNow();
        // End of today at 23:59:59.999. The cast truncates, so at 23:00:00 the result is 3599.999,
        // which becomes 3599.
        DateTime end = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999);
        return (int)(end - now).TotalSeconds;
    }

    /// <summary>
    /// Formats seconds as hours:minutes:seconds. Example: 3725 gives 1 hour, 2 minutes and 5
    /// seconds, shown as "01:02:05". Hours are not wrapped at 24.
    /// </summary>
    private string TimeRemainToString(int to)
    {
        int seconds = to % 60;
        int minutes = (to / 60) % 60;
        int hours = to / 3600;
        return $"{hours:D2}:{minutes:D2}:{seconds:D2}";
    }

    IEnumerator DailyLoginCountdown()
    {
        // The claim marker stays hidden while the timer runs and is shown again only when the day
        // changes.
        OBJ_DAILY_LOGIN_NOTE.SetActive(false);
        while (true)
        {
            // dayLogin holds the claim's date as a count of days, so the same day of a later month
            // differs. The label ticks once a second until the day changes, then shows "CAN CLAIM"
            // and the coroutine ends.
            if (DateTimeHelper.GetDayNumber() == SingletonMono<DataManager>.I.saveData.dayLogin)
            {
                LBL_DAILY_LOGIN_TIME.text = TimeRemainToString(GetTodayTimeRemainSeconds());
                yield return new WaitForSeconds(1);
            }
            else
            {
                OBJ_DAILY_LOGIN_NOTE.SetActive(true);
                LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";
                break;
            }
        }
    }

    IEnumerator CasinoCountdown()
    {
        // The free spin comes back 900 seconds (15 minutes) after saveData.lastFreeCasino.
        OBJ_CASINO_NOTE.SetActive(false);
        double timeToExpired = 0;

        while (true)
        {
            // Example: 100 seconds after the last free spin this gives 800, shown as "00:13:20".
            // At exactly 0 the label still shows a time; the next tick goes negative and shows
            // "FREE SPIN".
            timeToExpired = 900 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;

            if (timeToExpired >= 0)
            {
                LBL_CASINO_TIME.text = TimeRemainToString((int)timeToExpired);
                yield return new WaitForSeconds(1);
            }
            else
            {
                OBJ_CASINO_NOTE.SetActive(true);
                LBL_CASINO_TIME.text = "FREE SPIN";
                break;
            }
        }
    }

    public void OnHowToPlay()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => { ViewManager.SwitchView(ViewIndex.TutorialView); });
    }

    public void ShowPremium()
    {
        DialogManager.Show(DialogIndex.PremiumVersionDialog);
    }

    public void OnStarterPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        BuyStarterPackDialogParams dialogParams = new BuyStarterPackDialogParams();
        DialogManager.Show(DialogIndex.BuyStarterPackDialog, dialogParams);
    }

    public void OnNewFighterPack(int index)
    {
        // Depends on DialogIndex values being consecutive. Index 0 opens BuyFighterPack5Dialog and
        // index n opens the value n places after it.
        DialogManager.Show(DialogIndex.BuyFighterPack5Dialog + index);
    }

    public void OnFighterPack(int index)
    {
        // Index 6 is the Noel pack. Any other index is added to BuyFighterPack1Dialog, so 0 opens
        // the pack 1 dialog.
        if (index == 6)
        {
            DialogManager.Show(DialogIndex.NoelPackDialog);
        }
        else
        {
            DialogManager.Show(DialogIndex.BuyFighterPack1Dialog + index);
        }
    }

    public void OnCasino()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => { ViewManager.SwitchView(ViewIndex.CasinoView); });
    }

    public void OnSetting()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => { ViewManager.SwitchView(ViewIndex.SettingView); });
    }

    public void OnShop()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => { ViewManager.SwitchView(ViewIndex.ShopView); });
    }

    public override void WalkedIn()
    {
        MAINMENU_ACTIVE = true;
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        // The empty callback only ends the loading view that the navigation methods started.
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(() =>
        {
        });
        SingletonMono<AdsManager>.I.ShowBanner();
    }

    public void OnDailyMission()
    {
        // Each tap toggles the panel. Opening plays the click sound and closing plays the back
        // sound.
        isOpenDailyMission = !isOpenDailyMission;

        if (isOpenDailyMission)
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            OBJ_DAILY_TASK_PANEL.Open();
        }
        else
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
            OBJ_DAILY_TASK_PANEL.Close();
        }

        // The task marker is hidden after any toggle, whether the panel opened or closed.
        OBJ_DAILY_TASK_NOTE.SetActive(false);
    }

    public void OnRemoveAds()
    {
        SingletonMono<ShopManager>.I.BuyAGamePack(20);
    }

    private void CheckDailyLoginReward()
    {
        // dayLogin holds the day number of the last claim, so any other day number means the
        // reward can be claimed.
        if (DateTimeHelper.GetDayNumber() != SingletonMono<DataManager>.I.saveData.dayLogin)
        {
            OBJ_DAILY_LOGIN_NOTE.SetActive(true);
            LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";
        }
        else
        {
            // Started by name so that WalkedOut can stop it with
            // StopCoroutine("DailyLoginCountdown").
            StartCoroutine("DailyLoginCountdown");
        }
    }

    private void CheckFreeDiamond()
    {
        // Mirrors CasinoCountdown: within 900 seconds of the last free spin the timer runs;
        // otherwise the free spin is shown at once.
        if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds < 900)
        {
            StartCoroutine("CasinoCountdown");
        }
        else
        {
            OBJ_CASINO_NOTE.SetActive(true);
            LBL_CASINO_TIME.text = "FREE SPIN";
        }
    }

    public void OnDailyLoginReward()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        int day = DateTimeHelper.GetDayNumber();

        // Only a day number that differs from the saved one grants the reward, so extra taps on
        // the same day just re-check the state.
        if (day != SingletonMono<DataManager>.I.saveData.dayLogin)
        {
            SingletonMono<DataManager>.I.UpdateLoginReward(day);
            DialogManager.Show(DialogIndex.DailyLoginDialog);
        }
        // Runs whether or not a reward was granted, so the label and marker match the saved
        // dayLogin; when it equals today, the countdown starts.
        CheckDailyLoginReward();
    }

    public void OnAdsAchievement()
    {
        DialogManager.Show(DialogIndex.AchievementDialog);
    }

    public void OnNoelGift()
    {
        DialogManager.Show(DialogIndex.NoelGiftDialog);
    }
}
