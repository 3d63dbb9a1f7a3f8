/*
 * A confirmation that shows the zeni amount from BuyZeniDialogParams, such as x50; OK closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyZeniDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		// Setup needs a BuyZeniDialogParams, because any other type makes this cast null.
		BuyZeniDialogParams buyZeniDialogParams = dialogParams as BuyZeniDialogParams;
		this.LBL_ZENI.text = string.Format("x{0}", buyZeniDialogParams.zeni);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public Text LBL_ZENI;
}
