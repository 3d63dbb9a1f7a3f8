/*
 * An upsell dialog whose buy button opens the store details page built from AppPackageName, which
 * is set in the Inspector. OK only closes the dialog.
 */
using DG.Tweening;
using UnityEngine;

public class PremiumVersionDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
	}

	public override void WalkIn()
	{
		base.WalkIn();
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		Application.OpenURL(string.Format("market://details?id={0}", this.AppPackageName));
	}

	public string AppPackageName;
}
