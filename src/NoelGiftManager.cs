/*
 * Keeps a claim time in save data and reports how many seconds remain until it. The manager
 * registers itself with the save manager under a fixed key. SetData loads the saved JSON or starts
 * an empty record, and when no time is stored it sets one day from now in UTC. GetRemainTime
 * parses that text and resets it to one day ahead if parsing fails, so a negative result means the
 * time has passed.
 */
using System;
using RalraLia;
using UnityEngine;

public class NoelGiftManager : Singleton<NoelGiftManager>, ISaveData
{
    [Serializable]
    public class SaveData
    {
        public string ClaimedDay;
    }

    private SaveData saveData;

    public static string sNoelGiftFighter = "Boss15";

    public object GetData()
    {
        return saveData;
    }

    public void RegisterSaveData()
    {
        Singleton<SaveGameManager>.I.RegisterMandatoryData("noel_gift", this);
    }

    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            // init a new save for player
            saveData = new SaveData();
        }
        else
        {
            // read save from player
            saveData = JsonUtility.FromJson<SaveData>(data);
        }

        if (string.IsNullOrEmpty(saveData.ClaimedDay))
        {
            saveData.ClaimedDay = DateTime.UtcNow.AddDays(1).ToString();
        }
    }

    public void Init()
    {
        Singleton<SaveGameManager>.I.Save(true, true);
    }

    public double GetRemainTime()
    {
        if (!DateTime.TryParse(saveData.ClaimedDay, out DateTime claimedDay))
        {
            claimedDay = DateTime.UtcNow.AddDays(1);
            saveData.ClaimedDay = DateTime.UtcNow.AddDays(1).ToString();
        }

        TimeSpan remain = claimedDay - DateTime.UtcNow;
        return remain.TotalSeconds;
    }

    public bool IsClaimedGift()
    {
        return true;
    }
}
