/*
 * Keeps the player's progress as one GameSaveData object, stored as JSON under a single
 * PlayerPrefs key. Sound, music and vibration toggles are kept as separate PlayerPrefs ints. Init
 * reads ConfigDataManager.configFighter, so config loading must finish first. Most mutators change
 * saveData and then call SaveGameData, which rewrites the whole JSON. ResetDailyTask,
 * GetDailyMission and ViewRewaredAds do not save on their own.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class DataManager : SingletonMono<DataManager>
{
    public bool firstLaunch;
    public GameSaveData saveData;
    public bool isSoundOn
    {
        // A missing key defaults to 1 and reads as on; any stored value other than 1 reads as off.
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1 ? true : false; }
        set
        {
            int action = value ? 1 : 0;
            PlayerPrefs.SetInt("SoundOn", action);
        }
    }
    public bool isMusicOn
    {
        get { return PlayerPrefs.GetInt("MusicOn", 1) == 1 ? true : false; }
        set
        {
            int action = value ? 1 : 0;
            PlayerPrefs.SetInt("MusicOn", action);
        }
    }
    public bool isVibrateOn
    {
        get { return PlayerPrefs.GetInt("VibrateOn", 1) == 1 ? true : false; }
        set
        {
            int action = value ? 1 : 0;
            PlayerPrefs.SetInt("VibrateOn", action);
        }
    }
    public int diamond => saveData.diamond;
    public int zeni => saveData.zeni;
    /// <summary>
    /// Stays true until a pack listed in ShopManager.AGamePack has a purchase count above zero. A
    /// null purchase dictionary counts as no purchases.
    /// </summary>
    public bool hasFirstPurchaseBonus
    {
        get
        {
            Dictionary<string, int> iapPurchased = saveData.iapPurchased;
            if(iapPurchased == null)
            {
                return true;
            }
            for (int i =0; i< ShopManager.AGamePack.Length; i++)
            {
                if (iapPurchased.ContainsKey(ShopManager.AGamePack[i]) && iapPurchased[ShopManager.AGamePack[i]] >0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void Init(System.Action _callback)
    {
        Inital();
        if(_callback!= null)
        {
            _callback();
        }
    }

    private void Inital()
    {
        string data = PlayerPrefs.GetString("SAVE_GAME_DATA", string.Empty);
        // A string of 10 characters or fewer, including the empty default, counts as no save. In
        // that case fresh data is built and firstLaunch is set.
        if (data != null && data.Length > 10)
        {
            // With TypeNameHandling.None, any type metadata in the JSON is ignored, so only the
            // declared GameSaveData shape is built.
            saveData = JsonConvert.DeserializeObject<GameSaveData>(data, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.None,
            });
            // A zero total is rebuilt from the two per-fighter ad counters; for example, 3 and 2
            // give 5.
            if(saveData.totalAdsWatched == 0)
            {
                saveData.totalAdsWatched = saveData.friezaAdsWatched + saveData.futureAdsWatched;
            }
        }
        else
        {
            saveData = new GameSaveData();
            saveData.InitData();
            firstLaunch = true;
        }

        // Each fighter that is still locked and priced in ZENIE at 0 is unlocked here.
        // UnlockNewCharacter subtracts 0 and saves once per such fighter.
        List<ConfigFighterRecord> configFighterRecords = ConfigDataManager.configFighter.records;
        for (int i = 0; i < configFighterRecords.Count; i++)
        {
            if (IsUnlockCharacter(configFighterRecords[i].name)) continue;
            if (configFighterRecords[i].price_type == CurrencyType.ZENIE && configFighterRecords[i].unlock_price == 0)
            {
                UnlockNewCharacter(configFighterRecords[i].price_type, configFighterRecords[i].unlock_price, configFighterRecords[i].name);
            }
        }
    }

    /// <summary>
    /// When newday is false, refreshDailyTaskReward is left unchanged. Both cases clear the
    /// doubling flag, the video count and task progress, and stamp lastLogin with the current time,
    /// but nothing is saved.
    /// </summary>
    public void ResetDailyTask(bool newday)
    {
        if (newday)
        {
            saveData.refreshDailyTaskReward = false;
        }

        saveData.doubleDailyTaskReward = false;
        saveData.rewardVideoView = 0;
        saveData.dailyTask = new Dictionary<int, DailyTaskData>();
        saveData.lastLogin = DateTimeHelper.GetTimeNow();
    }

    public void SaveGameData()
    {
        string data = JsonConvert.SerializeObject(saveData);
        // The same 10-character threshold as loading applies, so very short JSON is not written.
        if (data != null && data.Length > 10)
        {
            PlayerPrefs.SetString("SAVE_GAME_DATA", data);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The amount is subtracted as given with no balance check, so callers must check the balance
    /// first.
    /// </summary>
    public void SpendZeni(int zeni)
    {
        saveData.zeni -= zeni;
        SaveGameData();
    }

    public void AddZeni(int zeni)
    {
        saveData.zeni += zeni;
        SaveGameData();
    }

    public void SpendDiamond(int diamond)
    {
        saveData.diamond -= diamond;
        SaveGameData();
    }

    public void AddDiamond(int diamond)
    {
        saveData.diamond += diamond;
        SaveGameData();
    }

    /// <summary>
    /// The tracking event is sent before any charge. DIAMOND and ZENIE prices are deducted from
    /// their balance; any other currency type unlocks and saves without charging.
    /// </summary>
    public void UnlockNewCharacter(CurrencyType type, int price, string name)
    {
        SingletonMono<TrackingManager>.I.TrackEvent("UNLOCK_FIGHTER", "Name", name);

        if (type == CurrencyType.DIAMOND)
        {
            saveData.diamond -= price;
        }
        else if (type == CurrencyType.ZENIE)
        {
            saveData.zeni -= price;
        }

        saveData.UnlockNewCharacter(name);
        SaveGameData();
    }

    /// <summary>
    /// Get the number of characters unlocked
    /// </summary>
    public int GetNumUnlockedCharacter()
    {
        return saveData.GetNumUnlockedCharacter();
    }

    /// <summary>
    /// Check unlocked character
    /// </summary>
    public bool IsUnlockCharacter(string name)
    {
        return saveData.unlockCharacter.Contains(name);
    }

    /// <summary>
    /// Unlock ads
    /// </summary>
    public void UnlockAds()
    {
        saveData.isUnlockAds = true;
        SaveGameData();
    }

    /// <summary>
    /// Lock ads
    /// </summary>
    public void LockAds()
    {
        saveData.isUnlockAds = false;
        SaveGameData();
    }

    /// <summary>
    /// A missing task gets a new empty entry that is stored but not saved. The stored object is
    /// returned, so callers can change it in place.
    /// </summary>
    public DailyTaskData GetDailyMission(int taskID)
    {
        if (!saveData.dailyTask.ContainsKey(taskID))
        {
            DailyTaskData data = new DailyTaskData();
            saveData.dailyTask.Add(taskID, data);
        }
        return saveData.dailyTask[taskID];
    }

    /// <summary>
    /// Adds num to the existing count, or starts a new entry at num.
    /// </summary>
    public void UpdateDailyMission(int taskID, int num)
    {
        if (saveData.dailyTask.ContainsKey(taskID))
        {
            saveData.dailyTask[taskID].number += num;
        }
        else
        {
            DailyTaskData data = new DailyTaskData();
            data.number = num;
            saveData.dailyTask.Add(taskID, data);
        }
        SaveGameData();
    }

    public void ClaimedDailyMission(int taskID)
    {
        if (saveData.dailyTask.ContainsKey(taskID))
        {
            saveData.dailyTask[taskID].isClaimed = true;
        }
        else
        {
            DailyTaskData data = new DailyTaskData();
            data.isClaimed = true;
            saveData.dailyTask.Add(taskID, data);
        }
        SaveGameData();
    }

    public void UpdateLoginReward(int day)
    {
        saveData.dayLogin = day;
        SaveGameData();
    }

    /// <summary>
    /// Runs at most once per calendar day, because ResetDailyTask sets lastLogin to the current
    /// time. While dailyDiamondRemain is above zero, 25 diamonds are granted; for example, remain 3
    /// becomes 2 and the message reports 2 days.
    /// </summary>
    public void CheckResetNewDay()
    {
        if (saveData.lastLogin.Date != System.DateTime.Today)
        {
            ResetDailyTask(true);
            if (saveData.dailyDiamondRemain > 0)
            {
                saveData.dailyDiamondRemain--;
                saveData.diamond += 25;
                MessageDialogParams dialogParams = new MessageDialogParams();
                dialogParams.msg = string.Format("You earned 25 diamond! Bonus remmains {0} days!", saveData.dailyDiamondRemain);
                DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
            }
            saveData.playedDay++;
            SaveGameData();
        }
    }

    /// <summary>
    /// A fighter priced in ADS unlocks once totalAdsWatched reaches its unlock_price; for example,
    /// a price of 5 unlocks on the fifth ad. Several fighters can unlock in one call, but the
    /// dialog appears once and nothing is saved here.
    /// </summary>
    public void ViewRewaredAds()
    {
        saveData.rewardVideoView++;
        saveData.totalAdsWatched++;
        bool shownMessage = false;
        foreach (ConfigFighterRecord record in ConfigDataManager.configFighter.records)
        {
            if (record.price_type == CurrencyType.ADS && !IsUnlockCharacter(record.name) && record.unlock_price <= saveData.totalAdsWatched)
            {
                saveData.UnlockNewCharacter(record.name);
                if (!shownMessage)
                {
                    MessageDialogParams dialogParams = new MessageDialogParams();
                    dialogParams.msg = "You have unlocked a new warrior through view Ads!!";
                    DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
                }
                shownMessage = true;
            }
        }
    }
}
