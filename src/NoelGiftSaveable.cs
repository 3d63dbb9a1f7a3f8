/*
 * Save-data adapter for NoelGiftManager.SaveData: SetData deserializes JSON, GetData returns the
 * held object, and Init forces an immediate save.
 */
using RalraLia;

public class NoelGiftSaveable : ISaveData
{
	private NoelGiftManager.SaveData saveData;

	public static string sNoelGiftFighter = "Boss14";

	public object GetData()
	{
		return saveData;
	}

	public void SetData(string data)
	{
		// A null or empty string yields default data instead of attempting a JSON parse.
		saveData = string.IsNullOrEmpty(data) ? new NoelGiftManager.SaveData() : UnityEngine.JsonUtility.FromJson<NoelGiftManager.SaveData>(data);
	}

	public void RegisterSaveData()
	{
		Singleton<SaveGameManager>.I.RegisterMandatoryData("noel_gift", this);
	}

	public bool IsClaimedGift()
	{
		return true;
	}

	public void Init()
	{
		Singleton<SaveGameManager>.I.Save(true, true);
	}
}
