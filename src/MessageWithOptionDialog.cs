/*
 * A two-button message box configured from MessageWithOptionDialogParams. On each Setup, the
 * option button is rewired to hide the dialog and then run the option callback. OnBack hides the
 * dialog and then runs the default callback, and either callback may be null.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MessageWithOptionDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		MessageWithOptionDialogParams messageWithOptionDialogParams = dialogParams as MessageWithOptionDialogParams;
		this.msg.text = messageWithOptionDialogParams.msg;
		this.CallbackButton_Optional = messageWithOptionDialogParams.OnOptionButton;
		this.CallbackButton_Default = messageWithOptionDialogParams.OnBackButton;
		// Removing old listeners stops the callbacks from earlier Setup calls from also firing.
		this.optionButton.onClick.RemoveAllListeners();
		this.optionButton.onClick.AddListener(delegate
			{
				SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
				DialogManager.Hide();
				if (this.CallbackButton_Optional != null)
				{
					this.CallbackButton_Optional();
				}
			});
		this.optionText.text = messageWithOptionDialogParams.option;
		// When defaultOption is null or empty, okText keeps whatever text it already held.
		if (!string.IsNullOrEmpty(messageWithOptionDialogParams.defaultOption))
		{
			this.okText.text = messageWithOptionDialogParams.defaultOption;
		}
		// The option button colour is reset to green, RGB (0.2, 1, 0), on every Setup.
		this.optionButton.image.color = new Color(0.2f, 1f, 0f, 1f);
		this.adsText.gameObject.SetActive(messageWithOptionDialogParams.isWatchAds);
	}

	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		if (this.CallbackButton_Default != null)
		{
			this.CallbackButton_Default();
		}
	}

	public Text msg;

	public Text optionText;

	public Text okText;

	public Text adsText;

	public Button optionButton;

	private Action CallbackButton_Optional;

	private Action CallbackButton_Default;
}
