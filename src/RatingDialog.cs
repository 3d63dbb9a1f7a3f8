/*
 * A rating prompt. Yes tracks a RATING event, sets saveData.ratingCounter to 12 and opens the
 * game's store page. No only closes the dialog.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RatingDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
	}

	public void OnYes()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<TrackingManager>.I.TrackEvent("RATING");
		SingletonMono<DataManager>.I.saveData.ratingCounter = 12;
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sellarel.stickfighter.saiyan");
	}

	public void OnNo()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	public Text msg;

	private Action OnButtonOK;

	private Action OnButtonNO;
}
