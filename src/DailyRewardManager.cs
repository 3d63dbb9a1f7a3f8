/*
 * Runs a daily login reward track. The save data holds how many rewards have been claimed and the
 * UTC day of the year of the last claim, and the config asset lists one reward per day. Init loads
 * the config and calls CheckReward, which opens the reward dialog when the day number has changed
 * and rewards remain. A claim method then grants the entry at ClaimedDay, shows a message,
 * advances the counters, clears the popup flag and saves. SetData must run before Init, because
 * CheckReward reads the save data.
 */
using RalraLia;
using RalraLia.Singleton;
public class DailyRewardManager : Singleton<DailyRewardManager>, ISaveData
{
    /// <summary>
    /// Set when the reward dialog is opened and cleared only by the claim methods, so the dialog is
    /// not opened a second time before a claim.
    /// </summary>
    private bool _isPopupShowing;
    private DailyRewardSaveData _saveData;
    public DailyRewardConfig Config;
    public const int DailyRewardMultiplier = 1;
    public object GetData() { return _saveData; }
    public enum DailyRewardType { Diamond, Gold, Xeno, Girl_Saiyan, BlackGoku3 }

    
    /// <summary>
    /// Grants Config.Record[ClaimedDay], so it needs ClaimedDay to be below Config.Record.Count,
    /// which CheckReward checks before opening the dialog. Character rewards unlock a fixed key
    /// with a zero price.
    /// </summary>
    public void ClaimReward()
    {
        DailyRewardConfigData reward = Config.Record[_saveData.ClaimedDay];
        MessageDialogParams p = new MessageDialogParams();

        switch (reward.Reward)
        {
            case DailyRewardType.Diamond:
                DataManager.I.AddDiamond(reward.Amount);
                p.msg = $"Your daily reward: {reward.Amount} Diamond!!";
                break;
            case DailyRewardType.Gold:
                DataManager.I.AddZeni(reward.Amount);
                p.msg = $"Your daily reward: {reward.Amount} Zenni!!";
                break;
            case DailyRewardType.Xeno:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss4");
                p.msg = $"Your daily reward: Xeno Fighter!!";
                break;
            case DailyRewardType.Girl_Saiyan:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss8");
                p.msg = $"Your daily reward: Saiyan Fighter!!";
                break;
            case DailyRewardType.BlackGoku3:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "GOD BLACK GOKU");
                p.msg = $"Your daily reward: God Black Goku Fighter!!";
                break;
        }
        
        DialogManager.Show(DialogIndex.MessageDialog, p);

        // Storing today's UTC day of year stops CheckReward from reopening the dialog until the
        // day number changes. For example, a claim on day 45 sets LastClaimDay to 45, and the
        // dialog returns on day 46.
        _saveData.LastClaimDay = System.DateTime.UtcNow.DayOfYear;
        _saveData.ClaimedDay++;
        _isPopupShowing = false;

        // Both the game data and the registered save blobs are written, so the advanced counter
        // persists.
        DataManager.I.SaveGameData();
        SaveGameManager.I.Save(true, true);
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("dailyreward", this);
    }

    public class DailyRewardSaveData
    {
        public int ClaimedDay;
        public int LastClaimDay = -1;
        public int SAVE_VERSION = 1;
    }

    /// <summary>
    /// Same steps as ClaimReward; only the character keys for Xeno and Girl_Saiyan differ.
    /// </summary>
    public void ClaimRewardVariant()
    {
        DailyRewardConfigData reward = Config.Record[_saveData.ClaimedDay];
        MessageDialogParams p = new MessageDialogParams();

        switch (reward.Reward)
        {
            case DailyRewardType.Diamond:
                DataManager.I.AddDiamond(reward.Amount);
                p.msg = $"Your daily reward: {reward.Amount} Diamond!!";
                break;
            case DailyRewardType.Gold:
                DataManager.I.AddZeni(reward.Amount);
                p.msg = $"Your daily reward: {reward.Amount} Zenni!!";
                break;
            case DailyRewardType.Xeno:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss1");
                p.msg = $"Your daily reward: Xeno Fighter!!";
                break;
            case DailyRewardType.Girl_Saiyan:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss2");
                p.msg = $"Your daily reward: Saiyan Fighter!!";
                break;
            case DailyRewardType.BlackGoku3:
                DataManager.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "GOD BLACK GOKU");
                p.msg = $"Your daily reward: God Black Goku Fighter!!";
                break;
        }

        DialogManager.Show(DialogIndex.MessageDialog, p);

        _saveData.LastClaimDay = System.DateTime.UtcNow.DayOfYear;
        _saveData.ClaimedDay++;
        _isPopupShowing = false;

        DataManager.I.SaveGameData();
        SaveGameManager.I.Save(true, true);
    }



    public void CheckReward()
    {
        // Stops once every configured day is claimed, which also keeps the claim methods from
        // indexing past the end of the list.
        if (_saveData.ClaimedDay >= Config.Record.Count) return;
        if (System.DateTime.UtcNow.DayOfYear != _saveData.LastClaimDay && !_isPopupShowing) { _isPopupShowing = true; DialogManager.Show(DialogIndex.DailyRewardDialog); }
    }

    public void OpenDailyRewardPopup() { if (!_isPopupShowing) { _isPopupShowing = true; DialogManager.Show(DialogIndex.DailyRewardDialog); } }
    public bool IsDailyRewardPopupOpen() { return _isPopupShowing; }
    public int GetClaimedDay() { return _saveData.ClaimedDay; }
    public bool CanClaimReward() { return true; }

    public void Init()
    {
        Config = UnityEngine.Resources.Load<DailyRewardConfig>("Config/DailyRewardConfig");
        // DayIndex is rewritten from list position, so each record's index matches the ClaimedDay
        // value that selects it.
        for (int i = 0; i < Config.Record.Count; i++) Config.Record[i].DayIndex = i;
        CheckReward();
    }

    /// Returns the reward data for the next day to claim
    public DailyRewardConfigData GetReward()
    {
        return Config.Record[_saveData.ClaimedDay];
    }

    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data)) _saveData = new DailyRewardSaveData();
        else _saveData = UnityEngine.JsonUtility.FromJson<DailyRewardSaveData>(data);
        // A save with no claim yet gets today's day, so a new player's first popup waits for the
        // next UTC day. Fresh data has ClaimedDay 0 and LastClaimDay set to today, and CheckReward
        // finds the two days equal.
        if (_saveData.LastClaimDay == -1) _saveData.LastClaimDay = System.DateTime.UtcNow.DayOfYear;
    }
    public bool IsFirstTime() { return _saveData.ClaimedDay == 0; }
}
