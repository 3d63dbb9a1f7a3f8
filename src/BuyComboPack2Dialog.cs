/*
 * Offers game pack 9: buying closes this dialog first and then hands the purchase to ShopManager;
 * OK only closes it.
 */
using UnityEngine;

public class BuyComboPack2Dialog : BaseDialog
{
    int packIndex = 9;

    public void OnBuyIAPPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        SingletonMono<ShopManager>.I.BuyAGamePack(packIndex);
    }

    public void OnOK()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }
}
