/*
 * Keeps per-player data on purchases, ads, trial plays and tutorial flags, handed to
 * SaveGameManager under "game_data". SetData parses the stored JSON, merges purchase keys from
 * DataManager's older dictionary and resets the trial count on a new day. The purchase and ad
 * methods send a tracking event built from shared profile fields, namely play days, the pay tier
 * from GetPayType and the unlocked character count. They then update the counters and save. The
 * trial methods raise or lower a single counter that HasTrialRemaining and IsTrialAvailable test.
 */
using RalraLia;
using RalraLia.Singleton;
using RalraLia.Tracking;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager : Singleton<GameDataManager>, ISaveData
{
    /// <summary>
    /// Null until SetData runs. Most members dereference it directly, while the two purchase checks
    /// return true for null.
    /// </summary>
    private SaveData _saveData;

    public GameDataManager() { }

    public object GetData() { return _saveData; }

    /// <summary>
    /// Empty input yields a fresh SaveData; otherwise the JSON is parsed. Call this only after
    /// DataManager's save data is loaded, because the migration below reads it.
    /// </summary>
    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data)) _saveData = new SaveData();
        else _saveData = JsonUtility.FromJson<SaveData>(data);

        /// Migration: copy purchased records from old iapPurchased dictionary
        Dictionary<string, int> iapPurchasedSave = DataManager.I.saveData.iapPurchased;
        // Copies every key from DataManager's iapPurchased dictionary into BoughtIAPPacks and
        // skips keys already present, so running this on each load adds no duplicates.
        foreach (var purchased in iapPurchasedSave)
        {
            if (_saveData.BoughtIAPPacks.Contains(purchased.Key))
                continue;

            _saveData.BoughtIAPPacks.Add(purchased.Key);
        }

        // On the first load of a new UTC day of year, the trial count is set to exactly one,
        // whatever it was before.
        if (_saveData.LastPlayDay != System.DateTime.UtcNow.DayOfYear)
        {
            _saveData.LastPlayDay = System.DateTime.UtcNow.DayOfYear;
            _saveData.TrialTimeRemain = 1;
        }
    }
    public void SetShowControlPopup(bool value) { _saveData.ShowControlPopup = value; }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("game_data", this);
    }

    public bool ShowControlPopup
    {
        get => _saveData.ShowControlPopup;
        set => _saveData.ShowControlPopup = value;
    }

    /// <summary>
    /// Marked serializable for JsonUtility. TotalIAPSpent accumulates the price argument of each
    /// purchase call and drives the pay tier.
    /// </summary>
    [System.Serializable]
    public class SaveData
    {
        public int TotalIAPSpent;
        public int PlayDay;
        public int IAPCount;
        public int AdsCount;
        public bool ShowControlTutorial;
        public bool ShowControlPopup;
        public int LastPlayDay = -1;
        public List<string> BoughtIAPPacks = new List<string>();
        public int TrialTimeRemain = 1;
    }

    /// Add trial time
    public void GainTrial()
    {
        // A negative count is treated as zero before one is added: -2 becomes 1, and 3 becomes 4.
        // The consume methods decrement with no floor, so negative counts can occur.
        _saveData.TrialTimeRemain = Mathf.Max(_saveData.TrialTimeRemain, 0) + 1;
    }

    public string GetPayType()
    {
        // Tiers by cumulative spend are 0 Free, 1–5 Minnow, 6–20 Dolphin, 21–50 Whale and 51 or
        // more Super Whale. For example, 20 gives Dolphin and 21 gives Whale.
        if (_saveData.TotalIAPSpent >= 51) return "Super Whale";
        if (_saveData.TotalIAPSpent >= 21) return "Whale";
        if (_saveData.TotalIAPSpent >= 6) return "Dolphin";
        if (_saveData.TotalIAPSpent >= 1) return "Minnow";
        return "Free";
    }

    /// <summary>
    /// Purchase an IAP pack. Tracks purchase and records it.
    /// </summary>
    /// <param name="packID">IAP pack identifier</param>
    /// <param name="price">Price in USD</param>
    public void BuyIAPPack(string packID, int price)
    {
        // The event records the current view, pay tier, total spend and purchase count as they
        // were before this purchase, because the counters are updated only after tracking.
        string where = SingletonMono<ViewManager>.I.currentViewIndex.ToString();

        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Where"] = where;
        dictionary["package"] = packID;
        dictionary["Total_Spent"] = _saveData.TotalIAPSpent;
        dictionary["IAP_Count"] = _saveData.IAPCount;

        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);

        _saveData.TotalIAPSpent += price;
        _saveData.IAPCount++;

        // A repeat purchase of an owned pack still adds to spend and count, but it returns before
        // the pack list update and the explicit save.
        if (IsBoughtIAPPack(packID))
            return;

        _saveData.BoughtIAPPacks.Add(packID);

        SaveGameManager.I.Save(true, true);
    }

    /// <summary>
    /// Check if trial is available for any hero.
    /// </summary>
    public bool IsTrialAvailable()
    {
        // True only for a positive count, so a zero or negative count left by repeated consumption
        // reads as unavailable.
        return _saveData.TrialTimeRemain > 0;
    }

    /// <summary>
    /// Track event when player starts a game.
    /// </summary>
    public void TrackingWhenStartInGame(string mode)
    {
        // Sends the shared profile fields plus the mode; no counter is changed and nothing is
        // saved.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Mode"] = mode;

        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
    }

    /// <summary>
    /// Track event when player uses a booster.
    /// </summary>
    public void TrackingUseBooster(string booster, string mode)
    {
        // Sends the shared profile fields plus booster and mode, without saving.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Booster"] = booster;
        dictionary["Mode"] = mode;

        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
    }

    /// <summary>
    /// Check if control tutorial should be shown.
    /// </summary>
    public bool ShowControlTutorial
    {
        get => _saveData.ShowControlTutorial;
        set => _saveData.ShowControlTutorial = value;
    }
    public void TrackAndBuyIAPPack(string packID, int price)
    {
        // Same sequence as BuyIAPPack: track with the pre-purchase values, add the price and
        // count, then record and save only a new pack.
        string where = SingletonMono<ViewManager>.I.currentViewIndex.ToString();

        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Where"] = where;
        dictionary["package"] = packID;
        dictionary["Total_Spent"] = _saveData.TotalIAPSpent;
        dictionary["IAP_Count"] = _saveData.IAPCount;

        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);

        _saveData.TotalIAPSpent += price;
        _saveData.IAPCount++;

        if (IsBoughtIAPPack(packID)) return;

        _saveData.BoughtIAPPacks.Add(packID);
        SaveGameManager.I.Save(true, true);
    }

    /// Checks if IAP pack was already purchased
    public bool IsBoughtIAPPack(string packID)
    {
        // Returns true while no save data is loaded, so callers treat every pack as owned until
        // SetData runs.
        if (_saveData == null) return true;
        return _saveData.BoughtIAPPacks.Contains(packID);
    }
    public bool GetShowControlTutorial() { return ShowControlTutorial; }
    public void SetShowControlTutorial(bool value) { ShowControlTutorial = value; }
    public bool GetShowControlPopup() { return _saveData.ShowControlPopup; }
    public bool HasBoughtIAPPack(string packID) { if (_saveData == null) return true; return _saveData.BoughtIAPPacks.Contains(packID); }
    /// <summary>
    /// Same event fields as TrackingUseBooster.
    /// </summary>
    public void TrackBoosterUse(string booster, string mode)
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Booster"] = booster;
        dictionary["Mode"] = mode;
        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
    }
    public string GetPayTypeAlt()
    {
        // Same ladder as GetPayType except that Super Whale starts at 94, so spends of 51–93 count
        // as Whale here.
        if (_saveData.TotalIAPSpent >= 94) return "Super Whale";
        if (_saveData.TotalIAPSpent >= 21) return "Whale";
        if (_saveData.TotalIAPSpent >= 6) return "Dolphin";
        if (_saveData.TotalIAPSpent >= 1) return "Minnow";
        return "Free";
    }
    public void TrackAdsWatched(string adsType)
    {
        // Tracks the profile fields and ad type, then increments AdsCount and saves, so the event
        // never includes the count.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Ads_Type"] = adsType;
        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
        _saveData.AdsCount++;
        SaveGameManager.I.Save(true, true);
    }
    public void TrackGameStart(string mode)
    {
        // Same event fields as TrackingWhenStartInGame.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Mode"] = mode;
        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
    }
    public void WatchAds(string adsType)
    {
        // Same steps as TrackAdsWatched.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["User_Playing_Time"] = _saveData.PlayDay;
        dictionary["User_Pay_Type"] = GetPayType();
        dictionary["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        dictionary["Ads_Type"] = adsType;
        SingletonMono<TrackingManager>.I.TrackEvent("BUY_IAP", dictionary);
        _saveData.AdsCount++;
        SaveGameManager.I.Save(true, true);
    }
    public bool HasTrialRemaining() { return _saveData.TrialTimeRemain > 0; }
    public void UseTrial(string name)
    {
        // Decrements without checking the count, so the count can go below zero. The save happens
        // before the tracking event is sent.
        _saveData.TrialTimeRemain--;
        SaveGameManager.I.Save(true, true);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Hero"] = name;
        SingletonMono<TrackingManager>.I.TrackEvent("USE_TRIAL", parameters);
    }
    public void AddTrialTime()
    {
        // Same clamp as GainTrial: a negative count counts as zero before adding one.
        _saveData.TrialTimeRemain = Mathf.Max(_saveData.TrialTimeRemain, 0) + 1;
    }
    public void ConsumeTrial(string name)
    {
        // Same steps as UseTrial.
        _saveData.TrialTimeRemain--;
        SaveGameManager.I.Save(true, true);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Hero"] = name;
        SingletonMono<TrackingManager>.I.TrackEvent("USE_TRIAL", parameters);
    }
}
