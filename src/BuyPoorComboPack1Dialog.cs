/*
 * Shows a time-limited pack offer. WalkIn closes the dialog once 172800 seconds (48 hours) have
 * passed since saveData.starterPackTime. Otherwise it shows LBL_LIMIT and starts a once-per-second
 * countdown coroutine, which hides the label when the time runs out. Buying closes the dialog and
 * then asks ShopManager to buy pack packIndex.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyPoorComboPack1Dialog : BaseDialog
{
	public Text LBL_LIMIT;

	/// <summary>
	/// Remaining seconds are recomputed from the saved time on each tick rather than decremented,
	/// so skipped frames or pauses do not make the label drift. The loop ends after the first tick
	/// whose value is negative.
	/// </summary>
	private IEnumerator LimitCountdown()
	{
		double value = 0.0;
		for (;;)
		{
			value = 172800.0 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
			this.LBL_LIMIT.text = "Limit time: " + this.FormatTime((int)value);
			yield return new WaitForSeconds(1f);
			if (!(value >= 0.0))
			{
				break;
			}
		}
		yield return null;
		this.LBL_LIMIT.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Splits seconds into hours, minutes and seconds without wrapping hours at 24, so 90061 gives
	/// 25:01:01.
	/// </summary>
	private string FormatTime(int time)
	{
		int seconds = time % 60;
		int minutes = time / 60 % 60;
		int hours = time / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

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
		if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 172800.0)
		{
			DialogManager.Hide();
			this.LBL_LIMIT.gameObject.SetActive(false);
		}
		else
		{
			this.LBL_LIMIT.gameObject.SetActive(true);
			base.StartCoroutine(this.LimitCountdown());
		}
	}

	public void OnBuyIAPPack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
		SingletonMono<ShopManager>.I.BuyAGamePack(this.packIndex);
	}

	private int packIndex = 10;
}
