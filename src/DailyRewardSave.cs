/// <summary>
/// Daily reward save state defaulting to SAVE_VERSION 1220, ClaimedDay 0 and LastClaimDay -1.
/// </summary>
internal class DailyRewardSave {
    public int SAVE_VERSION = 1220;
    public int ClaimedDay = 0;
    public int LastClaimDay = -1;
}
