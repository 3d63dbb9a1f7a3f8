/*
 * Opens purchase of game pack 0 and then closes itself, with no click sound.
 */
using UnityEngine;

public class BuyDiamondPackDialog : BaseDialog {

	public override void Setup (DialogParams dialogParams)
	{
	}

	public void OnBuyDiamondPack()
	{
        SingletonMono<ShopManager>.I.BuyAGamePack(0);
        DialogManager.Hide ();
	}
}
