/*
 * A quit confirmation: OK quits the application, and Cancel plays the click sound and closes the
 * dialog.
 */
using DG.Tweening;
using UnityEngine;

public class ExitGameDialog : BaseDialog
{
	public void OnOK()
	{
		Application.Quit();
	}

	public void OnCancel()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}
}
