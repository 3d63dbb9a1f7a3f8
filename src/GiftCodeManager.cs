using RalraLia;
using UnityEngine;

/// <summary>
/// Redeems gift codes and keeps the ones already used.
/// </summary>
public class GiftCodeManager : SingletonMono<GiftCodeManager>, ISaveData
{
    public enum eReturnCode
    {
        None
    }

    private GiftCodeSave saveData;

    public object GetData()
    {
        return saveData;
    }

    public void SetData(string data)
    {
        saveData = string.IsNullOrEmpty(data) ? new GiftCodeSave() : JsonUtility.FromJson<GiftCodeSave>(data);
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("giftcode", this);
    }

    public string GetShortUDID()
    {
        throw new System.NotImplementedException();
    }

    public eReturnCode SendGiftCode(string code)
    {
        throw new System.NotImplementedException();
    }
}
