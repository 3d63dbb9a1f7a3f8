/*
 * Serializable daily task definition: id, description text, target value, reward amount and reward
 * currency.
 */
using System;

[System.Serializable]
public class DailyTaskEntry {
    public int id;
    public string desciption;
    public int target;
    public int reward;
    public CurrencyType reward_type;
}
