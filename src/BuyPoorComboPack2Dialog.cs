/*
 * A pack offer with no timer: OK only closes the dialog, and buy closes it and then asks
 * ShopManager to purchase pack packIndex.
 */
using DG.Tweening;
using UnityEngine;

public class BuyPoorComboPack2Dialog : BaseDialog
{
	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<ShopManager>.I.BuyAGamePack(this.packIndex);
	}

	private int packIndex = 11;
}
