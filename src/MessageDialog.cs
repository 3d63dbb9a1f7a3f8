/*
 * A generic message box. Setup copies the text and an optional OK callback from
 * MessageDialogParams, and OnBack runs that callback before hiding the dialog.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		MessageDialogParams messageDialogParams = dialogParams as MessageDialogParams;
		this.msg.text = messageDialogParams.msg;
		this.OnButtonOK = messageDialogParams.OnButtonOK;
	}

	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		if (this.OnButtonOK != null)
		{
			this.OnButtonOK();
		}
		DialogManager.Hide();
	}

	public Text msg;

	public Action OnButtonOK;
}
