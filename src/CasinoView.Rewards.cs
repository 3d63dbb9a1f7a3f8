public partial class CasinoView
{
    /// <summary>
    /// Fills the wheel's eight slots, slot i at i * 45 degrees; the chances add up to SummonPoint.
    /// The last slot is the first fighter of charactersName still locked, or diamonds when all are owned.
    /// </summary>
    private void GetRewardsData()
    {
        necessaryCharacterIndex = -1;
        for (int i = 0; i < charactersName.Length && necessaryCharacterIndex < 0; i++)
        {
            if (!SingletonMono<DataManager>.I.IsUnlockCharacter(charactersName[i]))
            {
                necessaryCharacterIndex = ConfigDataManager.configFighter.records.FindIndex(x => x.name == charactersName[i]);
            }
        }

        rewards = new RewardEntry[]
        {
            new RewardEntry(CasinoRewardType.ZENIE, 50, 25000),
            new RewardEntry(CasinoRewardType.DIAMOND, 5, 15000),
            new RewardEntry(CasinoRewardType.ZENIE, 100, 20000),
            new RewardEntry(CasinoRewardType.DIAMOND, 10, 10000),
            new RewardEntry(CasinoRewardType.ZENIE, 300, 15000),
            new RewardEntry(CasinoRewardType.DIAMOND, 30, 5000),
            new RewardEntry(CasinoRewardType.ZENIE, 1000, 9500),
            necessaryCharacterIndex >= 0
                ? new RewardEntry(CasinoRewardType.FIGHTER, 1, 500)
                : new RewardEntry(CasinoRewardType.DIAMOND, 100, 500)
        };
    }
}
