/*
 * Serializable daily mission row with target, reward amount and CurrencyType, plus its table
 * class.
 */
using System;

[Serializable]
public class ConfigDailyMissionRecord
{
	public int id;
	public string desciption;
	public int target;
	public int reward;
	public CurrencyType reward_type;
}
public class ConfigDailyMission : BNDataTable<ConfigDailyMissionRecord>
{
}
