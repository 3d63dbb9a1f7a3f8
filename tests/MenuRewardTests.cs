/*
 * Tests of the menu's rewards and shop, run against prepared saves and checked by screen, message,
 * log and save. MenuSave makes a real save with one launch to the menu, then Edit overwrites
 * chosen fields, so each test starts from a known state without replaying the whole game. A test
 * either launches the game with PlayerRun and a script of commands, sometimes several times on the
 * same folder, or keeps it running with InProcessGame to reach its objects. It then reads the
 * printed views through Shows, the paid amounts through CasinoPaid and the stored values through
 * Module and Saved. The save holds each module as a JSON string inside one outer object, so every
 * read and edit parses two levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The menu's rewards and shop: daily reward, login, tasks, casino, shop, offers, fighters, gift code, Noel gift, rating.</summary>
public class MenuRewardTests
{
    // The three casino fighters owned, so the wheel's last slot pays diamonds and every spin offers doubling.
    const string CasinoFightersOwned = "{\"unlockCharacter\":[\"GOKU\",\"VEGETA\",\"Ultra Instinct Goku\",\"Boss9\",\"FU\"]";

    /// <summary>A save made by one launch to the menu, then with fields of its modules replaced.</summary>
    static string MenuSave(params (string module, string fields)[] edits)
    {
        string data = PlayerRun.MenuDataFolder();
        // Three seconds reach the menu, which leaves a playerprefs.json in the folder for Edit to
        // read.
        PlayerRun.Start(data, "wait 3");
        Edit(data, edits);
        return data;
    }

    /// <summary>
    /// Overwrites only the named fields of a module and keeps the rest; for example ("dailyreward",
    /// "{\"LastClaimDay\":0}") sets LastClaimDay to 0 and leaves ClaimedDay as saved.
    /// </summary>
    static void Edit(string data, params (string module, string fields)[] edits)
    {
        string path = Path.Combine(data, "playerprefs.json");
        JsonObject prefs = JsonNode.Parse(File.ReadAllText(path)).AsObject();
        foreach (var (module, fields) in edits)
        {
            // The module's value is a string holding JSON, so it is parsed a second time to get
            // its fields.
            JsonObject values = JsonNode.Parse((string)prefs[module]).AsObject();
            // DeepClone is needed because a JsonNode can belong to only one parent, and each value
            // still belongs to the parsed edit object; a null field value stays null.
            foreach (var field in JsonNode.Parse(fields).AsObject()) values[field.Key] = field.Value?.DeepClone();
            // Stored back as a string so the save keeps its two-level shape.
            prefs[module] = values.ToJsonString();
        }
        // Writing the whole file back means the next launch on this folder starts from the edited
        // save.
        File.WriteAllText(path, prefs.ToJsonString());
    }

    /// <summary>
    /// Reads the file anew on every call, so it sees whatever the last run saved.
    /// </summary>
    static JsonObject Module(string data, string module) =>
        JsonNode.Parse((string)JsonNode.Parse(File.ReadAllText(Path.Combine(data, "playerprefs.json")))[module]).AsObject();

    static int Saved(string data, string field) => (int)Module(data, "SAVE_GAME_DATA")[field];

    /// <summary>
    /// The text before the first "Scene " is dropped, so shows[0] is the first "show" command's
    /// output.
    /// </summary>
    static string[] Shows(PlayerRun run) => run.Output.Split("Scene ").Skip(1).ToArray();

    /// <summary>
    /// The round-trip "o" format in quotes can be spliced straight into a JSON edit as a string
    /// value.
    /// </summary>
    static string Time(DateTime time) => "\"" + time.ToString("o") + "\"";

    // Zeni and diamonds that the casino's messages say were paid.
    static (int zeni, int diamond, int count) CasinoPaid(string output)
    {
        // For example "You get 200 Zeni from Lucky Spin" and "You get 5 Diamond from Lucky Spin"
        // give (200, 5, 2); count covers both currencies.
        var paid = Regex.Matches(output, @"You get (\d+) (Zeni|Diamond) from Lucky Spin");
        return (paid.Where(m => m.Groups[2].Value == "Zeni").Sum(m => int.Parse(m.Groups[1].Value)),
            paid.Where(m => m.Groups[2].Value == "Diamond").Sum(m => int.Parse(m.Groups[1].Value)), paid.Count);
    }

    [Fact]
    public void DailyRewardIsOfferedOnANewDayAndPaysThatDaysRewardOnce()
    {
        // A LastClaimDay of 0 differs from today, so the launch treats the day as new and offers
        // the dialog.
        string data = MenuSave(("dailyreward", "{\"LastClaimDay\":0}"));
        PlayerRun first = PlayerRun.Start(data, "wait 3", "show", "click ClaimButton", "wait 0.5", "show", "click ClaimButton");
        string[] shows = Shows(first);
        Assert.Contains("Dialog DailyRewardDialog", shows[0]);
        Assert.Contains("Your daily reward: 500 Zenni!!", shows[1]);
        // The second click finds no active ClaimButton, so the reward is paid only once.
        Assert.Contains("no active button ClaimButton", first.Output);
        Assert.Equal(500, Saved(data, "zeni"));

        // A second launch on the same day offers nothing, since the claim was saved.
        Assert.DoesNotContain("DailyRewardDialog", PlayerRun.Start(data, "wait 3", "show").Output);

        // Resetting only LastClaimDay simulates the next day while keeping ClaimedDay, so day
        // two's 5 diamonds are paid, zeni stays 500 and ClaimedDay becomes 2.
        Edit(data, ("dailyreward", "{\"LastClaimDay\":0}"));
        PlayerRun nextDay = PlayerRun.Start(data, "wait 3", "click ClaimButton", "wait 0.5", "show");
        Assert.Contains("Your daily reward: 5 Diamond!!", nextDay.Output);
        Assert.Equal(500, Saved(data, "zeni"));
        Assert.Equal(5, Saved(data, "diamond"));
        Assert.Equal(2, (int)Module(data, "dailyreward")["ClaimedDay"]);
    }

    [Fact]
    public void DailyRewardGivesAFighterOnItsDayAndStopsAfterTheLastDay()
    {
        // With three days already claimed, the next claim is the fighter day.
        string data = MenuSave(("dailyreward", "{\"LastClaimDay\":0,\"ClaimedDay\":3}"));
        PlayerRun fighterDay = PlayerRun.Start(data, "wait 3", "click ClaimButton", "wait 0.5", "show");
        Assert.Contains("Your daily reward: Xeno Fighter!!", fighterDay.Output);
        Assert.Contains("Boss4", Module(data, "SAVE_GAME_DATA")["unlockCharacter"].AsArray().Select(x => (string)x));

        // With ClaimedDay 7 the dialog is no longer offered at all.
        Edit(data, ("dailyreward", "{\"LastClaimDay\":0,\"ClaimedDay\":7}"));
        Assert.DoesNotContain("DailyRewardDialog", PlayerRun.Start(data, "wait 3", "show").Output);
    }

    [Fact]
    public void DailyLoginPaysItsZeniOnceADay()
    {
        string data = MenuSave();
        // The second OnDailyLoginReward opens no dialog and zeni stays at 15, so the login pays
        // once a day.
        PlayerRun run = PlayerRun.Start(data, "wait 3", "show", "call OnDailyLoginReward", "wait 0.5", "show", "call OnOK", "wait 0.5",
            "call OnDailyLoginReward", "wait 0.5", "show");
        string[] shows = Shows(run);
        Assert.Contains("LBL_DAILY_LOGIN_TIME: CAN CLAIM\n", shows[0]);
        Assert.Contains("Dialog DailyLoginDialog\n  Text Content/LBL_MESSAGE: Daily login reward: 15 Zeni!", shows[1]);
        Assert.DoesNotContain("Dialog", shows[2]);
        Assert.Equal(15, Saved(data, "zeni"));
    }

    [Fact]
    public void DailyTasksAdvanceByTheGamesCountersAndPayOnceDoubledThenRefresh()
    {
        // CasinoFightersOwned has no closing brace, so each caller appends more fields and the
        // final brace; the task counters are set so that one casino spin completes Task4.
        string data = MenuSave(("SAVE_GAME_DATA", CasinoFightersOwned + ",\"dailyTask\":{\"1\":{\"number\":3},\"2\":{\"number\":3},\"3\":{\"number\":2},\"4\":{\"number\":2}}}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnCasino", "wait 2", "call FreeSpin", "wait 7", "call OnBack", "wait 1", "show",
            "call OnBack", "wait 1", "call OnBack", "wait 2", "call OnDailyMission", "wait 1", "show",
            "call DailyTaskPanel.DoubleReward", "show",
            "click Task1/BTN_CLAIM", "click Task2/BTN_CLAIM", "click Task3/BTN_CLAIM", "click Task4/BTN_CLAIM", "click Task5/BTN_CLAIM", "show",
            "click Task1/BTN_CLAIM", "call DailyTaskPanel.RefreshTask", "show");
        // The first show is the casino's; the rest are the task panel's.
        string[] shows = Shows(run).Skip(1).ToArray();
        Assert.Contains("Task4/LBL_TASK_PROGRESS: PROGRESS: 3/3", shows[0]);
        Assert.Contains("Button DailyTaskPanel/Task4/BTN_CLAIM\n", shows[0]);
        Assert.Contains("Button DailyTaskPanel/Task5/BTN_CLAIM (not interactable)", shows[0]);
        Assert.Contains("Task1/LBL_REWARD: x400", shows[1]);
        // After DoubleReward the rewards read doubled (x400 on Task1) and the x2 button disables
        // so it cannot be used twice.
        Assert.Contains("BTN_DAILY_TASK_X2 (not interactable)", shows[1]);
        // Task5 reaches 4/4 once the four tasks before it are claimed, which is why it is clicked
        // last.
        Assert.Contains("Task5/LBL_TASK_PROGRESS: PROGRESS: 4/4", shows[2]);
        Assert.Equal(5, Regex.Matches(shows[2], "LBL_CLAIM: CLAIMED").Count);
        Assert.Contains("Button DailyTaskPanel/BTN_DAILY_TASK_REFRESH\n", shows[2]);
        // A claimed task refuses a second claim.
        Assert.Contains("no active button Task1/BTN_CLAIM", run.Output);
        // A refresh restarts the tasks, with progress back at 0 and CLAIM shown again.
        Assert.Contains("Task1/LBL_TASK_PROGRESS: PROGRESS: 0/3", shows[3]);
        Assert.Contains("Task1/BTN_CLAIM/LBL_CLAIM: CLAIM\n", shows[3]);

        var casino = CasinoPaid(run.Output);
        Assert.Equal(1, casino.count);
        // The task rewards, 200 and 300 zeni and 5, 5 and 10 diamonds, are all doubled: 1000 zeni
        // and 40 diamonds on top of the spin.
        Assert.Equal(casino.zeni + 2 * (200 + 300), Saved(data, "zeni"));
        Assert.Equal(casino.diamond + 2 * (5 + 5 + 10), Saved(data, "diamond"));
    }

    [Fact]
    public void CasinoSpinsFreeThenForZeniDiamondsOrAnAdAndPaysTheSlotDoubledByAnAd()
    {
        string data = MenuSave(("SAVE_GAME_DATA", CasinoFightersOwned + ",\"zeni\":100,\"diamond\":20}"));
        // Four spins: free then doubled by an ad, another via FreeSpin once the free one is used,
        // one bought, and one through an ad.
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnCasino", "wait 2", "show", "call FreeSpin", "wait 7", "show",
            "click optionButton", "wait 1", "show", "call OnBack", "wait 0.5",
            "call FreeSpin", "wait 7", "show", "call OnBack", "wait 1", "show", "call OnBack", "wait 0.5",
            "call BuySpin", "wait 7", "call OnBack", "wait 1", "show", "call OnBack", "wait 0.5",
            "call AdsSpin", "wait 0.5", "show", "click optionButton", "wait 7", "call OnBack", "wait 1", "show");
        string[] shows = Shows(run);
        // The offer names twice the slot's amount and its currency.
        Match offer = Regex.Match(shows[1], @"Watch ads to x2 your reward \((\d+) (Zeni|Diamond)\)!!");
        Assert.True(offer.Success, shows[1]);
        int doubled = int.Parse(offer.Groups[1].Value);
        // The backreference ties the label and image to the same slot; an offer of 200 Zeni needs
        // a slot labelled 100 whose image is Zeni.
        Assert.Matches(@"Slot(\d)/LBL_REWARD: " + doubled / 2 + @"\n(.*\n)*  Image Wheel/Slot\1/IMG_REWARD: " + offer.Groups[2].Value + "\n", shows[0]);
        Assert.Contains("You get " + doubled + " " + offer.Groups[2].Value + " from Lucky Spin", shows[2]);
        // After the free spin is used, the free button shows a cost of 30 zeni.
        Assert.Contains("BTN_FREE/LBL_ZENI: x30", shows[3]);
        Assert.Contains("Watch ads video to spin casion for free!!", shows[6]);

        var paid = CasinoPaid(run.Output);
        Assert.Equal(4, paid.count);
        // Of the starting 100 zeni and 20 diamonds, 30 zeni and 10 diamonds are spent on spins,
        // and every amount the messages report is added.
        Assert.Equal(100 - 30 + paid.zeni, Saved(data, "zeni"));
        Assert.Equal(20 - 10 + paid.diamond, Saved(data, "diamond"));
    }

    [Fact]
    public void TheDailyAdCapStopsAdSpinsAndDoublings()
    {
        // 20 ad views in the save reach the day's cap, so ad-based actions are refused.
        string data = MenuSave(("SAVE_GAME_DATA", CasinoFightersOwned + ",\"rewardVideoView\":20}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnDailyMission", "wait 1", "call DailyTaskPanel.DoubleReward", "wait 0.5", "show", "call OnBack", "wait 0.5",
            "call OnCasino", "wait 2", "call AdsSpin", "wait 0.5", "show", "call OnBack", "wait 0.5", "call FreeSpin", "wait 7", "show");
        string[] shows = Shows(run);
        Assert.Contains("Ads not available! Please come back later!", shows[0]);
        Assert.Contains("Ads not available! Please come back later!", shows[1]);
        // A free spin still pays, but without a doubling offer.
        Assert.Contains("from Lucky Spin!!", shows[2]);
        Assert.DoesNotContain("Watch ads to x2", run.Output);
        // The refused doubling leaves the task flag unset in the save.
        Assert.False((bool)Module(data, "SAVE_GAME_DATA")["doubleDailyTaskReward"]);
    }

    [Fact]
    public void ShopTradesDiamondsAndAnAdForZeniAndSaysTheStoreRefusedAPack()
    {
        // 60 diamonds: the first zeni pack trades 40 of them for 100 zeni, leaving 20, and the ad
        // adds 20 zeni, for 120.
        string data = MenuSave(("SAVE_GAME_DATA", "{\"diamond\":60}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnShop", "wait 2", "call OnBuyZeni0", "wait 0.5", "show", "call OnOK", "wait 0.5",
            "call OnWatchAdsBuyZenie", "wait 0.5", "click optionButton", "wait 0.5", "show", "call OnOK", "wait 0.5",
            "call OnBuyIAPPack 0", "wait 0.5", "show");
        string[] shows = Shows(run);
        Assert.Contains("Dialog BuyZeniDialog\n  Text Content/LBL_ZENI: x100", shows[0]);
        Assert.Contains("TOP/LBL_DIAMOND: 20", shows[0]);
        Assert.Contains("Dialog BuyZeniDialog\n  Text Content/LBL_ZENI: x20", shows[1]);
        Assert.Contains("Purchase failed! Please try again later!", shows[2]);
        // The log shows the store call was made and not paid, so no diamonds are added.
        Assert.Contains("IAPManager: purchase of com.dragon.smalldiamond not paid", run.Log);
        Assert.Equal(120, Saved(data, "zeni"));
        Assert.Equal(20, Saved(data, "diamond"));
    }

    [Fact]
    public void APaidPackIsDeliveredOnce()
    {
        // TestPays is static and shared with every test in this process, so finally resets it even
        // when the run throws.
        SIS.IAPManager.TestPays = true;
        string shop;
        try
        {
            shop = new InProcessGame(PlayerRun.MenuDataFolder()).Do("wait 3", "call OnShop", "wait 2", "call OnBuyIAPPack 6", "wait 0.5", "show");
        }
        finally
        {
            SIS.IAPManager.TestPays = false;
        }
        // The game runs in this process, so its save is read from DataManager rather than from the
        // file.
        GameSaveData save = DataManager.I.saveData;
        Assert.Equal(200, save.diamond);
        Assert.Equal(2000, save.zeni);
        // CELL appears exactly once, so the pack is not delivered twice.
        Assert.Single(save.unlockCharacter, "CELL");
        Assert.True(GameDataManager.I.IsBoughtIAPPack("com.dragon.starterpack"));
        Assert.Single(Regex.Matches(shop, "Purchase successful! You get 200 Diamond, 2000 Zeni, Cell!!"));
        // A bought starter pack is no longer offered.
        Assert.DoesNotContain("OBJ_STARTER_PACK", shop);
    }

    [Fact]
    public void OffersOpenFromTheMenuAndAskTheStoreAndTheStarterPackCountsFromTheSave()
    {
        // The starter pack started two hours ago, so its window is still open.
        string data = MenuSave(("SAVE_GAME_DATA", "{\"starterPackTime\":" + Time(DateTime.Now.AddHours(-2)) + "}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "show", "call OnStarterPack", "wait 1", "show", "call OnBuyIAPPack", "wait 1", "show", "call OnBack", "wait 0.5",
            "call OnFighterPack 0", "wait 1", "show", "call OnBuyIAPPack", "wait 1", "show", "call OnBack", "wait 0.5",
            "call OnRemoveAds", "wait 1", "show", "call OnBack", "wait 0.5", "call ShowPremium", "wait 1", "show", "call OnBuyIAPPack");
        string[] shows = Shows(run);
        Assert.Contains("Button BTN_STARTER_PACK", shows[0]);
        // The window counts down from 24 hours: two hours gone leaves 21:5x:xx, depending on the
        // seconds the launch takes.
        Assert.Matches(@"Dialog BuyStarterPackDialog\n  Text Content/LBL_LIMIT: Limit times: 21:5\d:\d\d\n", shows[1]);
        Assert.Contains("Dialog BuyFighterPackDialog", shows[3]);
        Assert.Contains("Dialog PremiumVersionDialog", shows[6]);
        // Shows 2, 4 and 5 follow the buy attempts, and each one reports the store's refusal.
        foreach (int i in new[] { 2, 4, 5 }) Assert.Contains("Purchase failed! Please try again later!", shows[i]);
        foreach (string pack in new[] { "starterpack", "fighter_pack.1", "removeads" })
            Assert.Contains("IAPManager: purchase of com.dragon." + pack + " not paid", run.Log);
        // The premium purchase also opens the store page.
        Assert.Contains("Application.OpenURL market://details?id=", run.Log);
    }

    [Fact]
    public void WithoutMoneyOrTimeLeftNothingIsSpentOrOffered()
    {
        // A starter pack two days old has expired, and a free spin taken just now is on cooldown;
        // zeni and diamonds are left at the save's zero.
        string data = MenuSave(("SAVE_GAME_DATA", "{\"starterPackTime\":" + Time(DateTime.Now.AddDays(-2)) + ",\"lastFreeCasino\":" + Time(DateTime.Now) + "}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "show", "call OnStarterPack", "wait 1", "show",
            "call OnCasino", "wait 2", "call FreeSpin", "wait 7", "show", "call BuySpin", "wait 0.5", "show", "call OnBack", "wait 0.5", "call OnBack", "wait 2",
            "call OnShop", "wait 2", "call OnBuyZeni0", "wait 0.5", "show", "call OnBack", "wait 0.5", "call OnBack", "wait 2",
            "call OnStartGame", "wait 2", "call OnSelectMode 0", "call OnGo", "wait 2", "click BTN_CHOOSE 3", "wait 0.5", "call OnBuyFighter", "wait 0.5", "show");
        string[] shows = Shows(run);
        Assert.DoesNotContain("BTN_STARTER_PACK", shows[0]);
        Assert.DoesNotContain("Dialog", shows[1]);
        // The cooldown shows instead of a spin, and no dialog opens.
        Assert.Contains("Free on 00:1", shows[2]);
        Assert.DoesNotContain("Dialog", shows[2]);
        Assert.Contains("You don't have enough resources to spin!!", shows[3]);
        Assert.Contains("You don't have enough resources to buy!!", shows[4]);
        Assert.DoesNotContain("OBJ_STARTER_PACK", shows[4]);
        Assert.Contains("Dialog BuyZenniPackDialog", shows[5]);
        Assert.Equal(0, Saved(data, "zeni"));
        Assert.Equal(0, Saved(data, "diamond"));
        // Only the two fighters the save starts with remain unlocked.
        Assert.Equal(2, Module(data, "SAVE_GAME_DATA")["unlockCharacter"].AsArray().Count);
    }

    [Fact]
    public void FightersUnlockForZeniOrForTheirAdsAndTheAdsWatchedShow()
    {
        // 2500 zeni: the fighter in slot 3 costs 2000, leaving 500.
        string data = MenuSave(("SAVE_GAME_DATA", "{\"zeni\":2500}"));
        string[] watchFriezaAd = { "click BTN_CHOOSE 7", "wait 0.5", "show", "call OnBuyFighter", "wait 0.5", "click optionButton", "wait 0.5" };
        // Five views of Frieza's ad, each with a show, put the ad count from 0/5 up to the unlock.
        PlayerRun run = PlayerRun.Start(data, new[] { "wait 3", "call OnStartGame", "wait 2", "call OnSelectMode 0", "call OnGo", "wait 2",
            "click BTN_CHOOSE 3", "wait 0.5", "show", "call OnBuyFighter", "wait 0.5" }
            .Concat(Enumerable.Repeat(watchFriezaAd, 5).SelectMany(x => x))
            .Concat(new[] { "show", "click BTN_CHOOSE 13", "wait 0.5", "show" }).ToArray());
        string[] shows = Shows(run);
        Assert.Contains("Dialog BuyFighterDialog\n  Text Content/PriceText: 2000", shows[0]);
        Assert.Contains("PriceText: View 0/5 Ads", shows[1]);
        Assert.Contains("PriceText: View 1/5 Ads", shows[2]);
        // After the fifth ad, shows[6] has Frieza picked and unlocked.
        Assert.Contains("IMG_AVATAR: Frieza\n", shows[6]);
        // Slot 13 opens the ad achievement, which counts the five ads toward 30.
        Assert.Contains("Dialog AchievementDialog\n  Text Content/LBL_ADS_WATCHED: 5/30", shows[7]);
        Assert.Equal(500, Saved(data, "zeni"));
        // Fighters are saved in the order unlocked, after the starting two.
        Assert.Equal(new[] { "GOKU", "VEGETA", "PICCOLO", "FRIEZA" }, Module(data, "SAVE_GAME_DATA")["unlockCharacter"].AsArray().Select(x => (string)x));
    }

    [Fact]
    public void AnAdThatReachesAnAdFightersCountUnlocksItForGood()
    {
        // BROLY unlocks at 30 ads in all; an ad for FRIEZA is the 30th.
        string data = MenuSave(("SAVE_GAME_DATA", "{\"totalAdsWatched\":29}"));
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnStartGame", "wait 2", "call OnSelectMode 0", "call OnGo", "wait 2",
            "click BTN_CHOOSE 7", "wait 0.5", "call OnBuyFighter", "wait 0.5", "click optionButton", "wait 0.5", "show");
        // The ad for another fighter also counts toward the total that unlocks BROLY.
        Assert.Contains("You have unlocked a new warrior through view Ads!!", run.Output);
        Assert.Equal(30, Saved(data, "totalAdsWatched"));
        Assert.Contains("BROLY", Module(data, "SAVE_GAME_DATA")["unlockCharacter"].AsArray().Select(x => (string)x));
    }

    [Fact]
    public void GiftCodePaysAGoodCodeOnceAndNamesTheError()
    {
        string data = MenuSave();
        // WELCOME is used first, then the same field submitted again, then NOSUCH, then WELCOME
        // once more, giving one success and three named errors.
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnSetting", "wait 1", "call OnGiftCode", "wait 0.5", "show",
            "type GiftCodeField WELCOME", "call OnUse", "wait 0.5", "show", "call OnBack", "wait 0.5",
            "call OnUse", "wait 0.5", "show", "call OnBack", "wait 0.5",
            "type GiftCodeField NOSUCH", "call OnUse", "wait 0.5", "show", "call OnBack", "wait 0.5",
            "type GiftCodeField WELCOME", "call OnUse", "wait 0.5", "show");
        string[] shows = Shows(run);
        Assert.Matches(@"Dialog GiftCodeDialog\n  Text Content/LBL_DEVICE_ID: User ID: [0-9A-F]{8}\n", shows[0]);
        Assert.Contains("Giftcode success! You get 50 Diamond, 1000 Zeni!!", shows[1]);
        Assert.Contains("Giftcode error: Empty!!", shows[2]);
        Assert.Contains("Giftcode error: Invalid!!", shows[3]);
        Assert.Contains("Giftcode error: Used!!", shows[4]);
        // Only the first use of WELCOME paid.
        Assert.Equal(1000, Saved(data, "zeni"));
        Assert.Equal(50, Saved(data, "diamond"));
    }

    [Fact]
    public void NoelGiftCountsDownAndPaysItsFighterWhenDue()
    {
        // The next claim is two hours away, so the dialog shows a countdown without a claim
        // button.
        string data = MenuSave(("noel_gift", "{\"ClaimedDay\":\"" + DateTime.UtcNow.AddHours(2) + "\"}"));
        string waiting = Shows(PlayerRun.Start(data, "wait 3", "call OnNoelGift", "wait 2", "show"))[0];
        Assert.Matches(@"Dialog NoelGiftDialog\n(.*\n)*  Text Content/LBL_COOLDOWN: Cooldown: 01:59:\d\d\n", waiting);
        Assert.DoesNotContain("ClaimButton", waiting);

        // A claim time one minute past makes the gift due on the next launch.
        Edit(data, ("noel_gift", "{\"ClaimedDay\":\"" + DateTime.UtcNow.AddMinutes(-1) + "\"}"));
        PlayerRun due = PlayerRun.Start(data, "wait 3", "call OnNoelGift", "wait 1", "show", "call OnClaim", "wait 1");
        Assert.Contains("Button Content/ClaimButton", Shows(due)[0]);
        Assert.Contains("Boss15", Module(data, "SAVE_GAME_DATA")["unlockCharacter"].AsArray().Select(x => (string)x));
    }

    [Fact]
    public void RatingDialogOpensOnTheRatingCountersTurnsAfterATournamentWin()
    {
        string[] toTheMatch = { "wait 3", "call OnStartGame", "wait 2", "call OnSelectMode 4", "call OnGo", "wait 2", "call OnFight", "wait 2",
            "click FightButton", "wait 5", "call OnClose", "wait 5" };
        // Each case gets a fresh save: a counter of 3 opens the dialog after the win, 4 does not.
        foreach ((int counter, bool opens) in new[] { (3, true), (4, false) })
        {
            var game = new InProcessGame(MenuSave(("SAVE_GAME_DATA", "{\"ratingCounter\":" + counter + "}")), toTheMatch);
            // The player wins: the opponent's HP to 0 runs its own KO.
            game.Ko<NpcControl>();
            // The last piece is the final show, taken once the match has ended and the game is
            // back at the tournament view.
            string shown = game.Do("wait 15", "show").Split("Scene ").Last();
            Assert.StartsWith("Main\nView TournamentMainView", shown);
            Assert.Equal(opens, shown.Contains("Dialog RatingDialog"));
            // Every tournament win adds one to the counter, whether or not the dialog opened.
            Assert.Equal(counter + 1, DataManager.I.saveData.ratingCounter);
        }
    }
}
