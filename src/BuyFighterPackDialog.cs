/*
 * Offers the game pack whose index is in PackIndex, a public field Unity can fill from the
 * inspector; buying closes the dialog and then asks ShopManager to buy that pack.
 */
using UnityEngine;

public class BuyFighterPackDialog : BaseDialog
{
    public int PackIndex;

    public override void Setup(DialogParams dialogParams)
	{
	}

    public override void WalkIn()
    {
        base.WalkIn();
    }

    public void OnBuyIAPPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        SingletonMono<ShopManager>.I.BuyAGamePack(PackIndex);
    }

    public void OnOK()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }
}
