/*
 * Serializable stage record; GetLevelData splits level_data on '!', so "a!b" gives two entries.
 */
using System;

[Serializable]
public class StageInfo
{
	public string name;

	public string display_name;

	public string skin_name;

	public string image;

	public string level_data;

	public int ai_level;

	public int unlock_price;

	public CurrencyType price_type;

	public string[] GetLevelData()
	{
		return level_data.Split(new char[] { '!' });
	}
}
