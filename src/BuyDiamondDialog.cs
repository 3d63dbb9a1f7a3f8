/*
 * Shows how many diamonds a purchase gave, as x followed by the count from BuyDiamondDialogParams
 * (500 reads x500); OK closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamondDialog : BaseDialog
{
    public Text LBL_DIAMOND;
    public override void Setup (DialogParams dialogParams)
    {
        BuyDiamondDialogParams iapDialogParam = dialogParams as BuyDiamondDialogParams;
        LBL_DIAMOND.text = string.Format("x{0}", iapDialogParam.diamond);
    }

    public void OnOK () {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide ();
    }
}
