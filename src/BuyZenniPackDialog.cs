/*
 * A one-button offer that asks ShopManager to buy pack 29 and then closes the dialog.
 */
using DG.Tweening;

public class BuyZenniPackDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
	}

	public void OnBuyZenniPack()
	{
		SingletonMono<ShopManager>.I.BuyAGamePack(29);
		DialogManager.Hide();
	}
}
