/*
 * A pack offer whose PackIndex is public, so it defaults to 18 but can be set per instance in the
 * Inspector. Buying hides the dialog and then calls ShopManager.
 */
using DG.Tweening;

public class NoelPackDialog : BaseDialog
{
	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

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
		SingletonMono<ShopManager>.I.BuyAGamePack(this.PackIndex);
	}

	public int PackIndex = 18;
}
