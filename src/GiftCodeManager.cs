using System.Collections.Generic;
using RalraLia;
using UnityEngine;

/// <summary>
/// Redeems gift codes and keeps the ones already used.
/// </summary>
public class GiftCodeManager : SingletonMono<GiftCodeManager>, ISaveData
{
    public enum eReturnCode
    {
        None,
        Empty,
        Invalid,
        Used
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
        return SystemInfo.deviceUniqueIdentifier.Substring(0, 8).ToUpper();
    }

    /// <summary>
    /// Asks the gift-code server for the code's reward and pays it; a code is used once.
    /// </summary>
    public eReturnCode SendGiftCode(string code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return eReturnCode.Empty;
        }
        code = code.Trim().ToUpper();
        if (saveData.UsedGiftCode.Contains(code))
        {
            return eReturnCode.Used;
        }
        GiftCodeServer.Reward reward = GiftCodeServer.Redeem(code);
        if (reward == null)
        {
            return eReturnCode.Invalid;
        }

        saveData.UsedGiftCode.Add(code);
        List<string> gifts = new List<string>();
        if (reward.diamond > 0)
        {
            SingletonMono<DataManager>.I.AddDiamond(reward.diamond);
            gifts.Add(reward.diamond + " Diamond");
        }
        if (reward.zeni > 0)
        {
            SingletonMono<DataManager>.I.AddZeni(reward.zeni);
            gifts.Add(reward.zeni + " Zeni");
        }
        ConfigFighterRecord fighter = ConfigDataManager.configFighter.records.Find(x => x.name == reward.fighter);
        if (fighter != null)
        {
            SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, fighter.name);
            gifts.Add(fighter.display_name);
        }
        SaveGameManager.I.Save(true, true);
        ViewManager.RefreshView();

        MessageDialogParams dialogParams = new MessageDialogParams();
        dialogParams.msg = string.Format("Giftcode success! You get {0}!!", string.Join(", ", gifts));
        DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
        return eReturnCode.None;
    }
}
