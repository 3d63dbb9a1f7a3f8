/*
 * A gift code entry screen that shows the short device ID from GiftCodeManager. Submitting sends
 * the typed code and clears the field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftCodeDialog : BaseDialog
{
	public void OnClose()
	{
		DialogManager.Hide();
	}

	public override void Setup(DialogParams dialogParams)
	{
		this.DeviceIDText.text = string.Format("User ID: {0}", SingletonMono<GiftCodeManager>.I.GetShortUDID());
	}

	public void OnUse()
	{
		string code = this.GiftCodeField.text;
		GiftCodeManager.eReturnCode returnCode = SingletonMono<GiftCodeManager>.I.SendGiftCode(code);
		this.GiftCodeField.text = string.Empty;
		// A None result shows nothing. Any other result opens a MessageDialog that names the enum
		// value.
		if (returnCode == GiftCodeManager.eReturnCode.None)
		{
			return;
		}
		DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams
		{
			msg = string.Format("Giftcode error: {0}!!", returnCode.ToString())
		});
	}

	public InputField GiftCodeField;

	public Text DeviceIDText;
}
