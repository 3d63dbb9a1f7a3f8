/*
 * Serializable daily reward entry: an icon, a reward kind from DailyRewardManager and an amount.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DailyRewardConfigData {
    /// <summary>
    /// NonSerialized leaves DayIndex out of saved data, so it stays 0 unless code sets it.
    /// </summary>
    [NonSerialized]
    public int DayIndex;
    public Sprite Icon;
    public DailyRewardManager.DailyRewardType Reward;
    public int Amount;
}
