using System;
using System.Collections.Generic;

/// <summary>
/// The player's main save, kept by DataManager as JSON under PlayerPrefs "SAVE_GAME_DATA".
/// </summary>
public class GameSaveData
{
    public int zeni;
    public int diamond;
    public List<string> unlockCharacter;
    public Dictionary<string, int> iapPurchased;
    public Dictionary<int, DailyTaskData> dailyTask;
    public DateTime lastLogin;
    public int totalAdsWatched;
    public int friezaAdsWatched;
    public int futureAdsWatched;
    public int frieza3AdsWatched;
    public int blueVegetaAdsWatched;
    public int blueGokuAdsWatched;
    public int blackGokuAdsWatched;
    public bool refreshDailyTaskReward;
    public bool doubleDailyTaskReward;
    public int rewardVideoView;
    public bool isUnlockAds;
    public int dayLogin;
    public int dailyDiamondRemain;
    public int playedDay;
    public int lastHeroChoose;
    public DateTime starterPackTime;
    public DateTime lastFreeCasino;
    public GameDifficult gameDifficult;
    public int ratingCounter;
    public int boostPower;
    public int boostHp;
    public int boostKi;

    public void InitData()
    {
        unlockCharacter = new List<string>();
        iapPurchased = new Dictionary<string, int>();
        dailyTask = new Dictionary<int, DailyTaskData>();
        starterPackTime = DateTimeHelper.GetTimeNow();
    }

    public void UnlockNewCharacter(string name)
    {
        if (!unlockCharacter.Contains(name))
        {
            unlockCharacter.Add(name);
        }
    }

    public int GetNumUnlockedCharacter()
    {
        return unlockCharacter.Count;
    }
}
