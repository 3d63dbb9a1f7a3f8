/*
 * Serializable fighter config row, with level_data holding comma-separated entries.
 */
using System;

[Serializable]
public class ConfigFighterRecord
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
		// Splits on commas only, so "a,b" gives two entries and an empty string gives one empty
		// entry.
		return this.level_data.Split(',');
	}
}
