/*
 * A starter pack offer that is valid for 86400 seconds after saveData.starterPackTime. WalkIn
 * closes the dialog if that window has passed. Otherwise, when the dialog object is active, it
 * shows LBL_LIMIT and runs a countdown coroutine. The coroutine updates the label every second and
 * closes the dialog when the time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyStarterPackDialog : BaseDialog
{
	public Text LBL_LIMIT;

	public override void Setup(DialogParams dialogParams)
	{
	}

	private string FormatTime(int time)
	{
		int seconds = time % 60;
		int minutes = time / 60 % 60;
		int hours = time / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

	/// <summary>
	/// When the value goes negative, this countdown closes the whole dialog rather than hiding only
	/// the label.
	/// </summary>
	private IEnumerator StarterPackCountdown()
	{
		double value = 0.0;
		for (;;)
		{
			value = 86400.0 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
			this.LBL_LIMIT.text = "Limit times: " + this.FormatTime((int)value);
			yield return new WaitForSeconds(1f);
			if (!(value >= 0.0))
			{
				break;
			}
		}
		yield return null;
		DialogManager.Hide();
		yield break;
	}

	public override void WalkIn()
	{
		base.WalkIn();
		if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 86400.0)
		{
			DialogManager.Hide();
		}
		else if (base.gameObject.activeSelf)
		{
			this.LBL_LIMIT.gameObject.SetActive(true);
			base.StartCoroutine(this.StarterPackCountdown());
			return;
		}
		// Reached when the window has expired or when the object is inactive, because
		// StartCoroutine needs an active GameObject.
		this.LBL_LIMIT.gameObject.SetActive(false);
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
		SingletonMono<ShopManager>.I.BuyAGamePack(this.packIndex);
	}

	private int packIndex = 6;
}
