/*
 * A seasonal gift claim with a cooldown from NoelGiftManager. While time remains, Setup shows OK
 * and a cooldown label and starts a coroutine. When the remaining time reaches zero, the coroutine
 * swaps in the Claim button. Claiming calls DataManager.UnlockNewCharacter with CurrencyType.ADS,
 * 0 and sNoelGiftFighter, then refreshes the view and closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class NoelGiftDialog : BaseDialog
{
	public void OnClaim()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ADS, 0, NoelGiftManager.sNoelGiftFighter);
		ViewManager.RefreshView();
		DialogManager.Hide();
	}

	public override void Setup(DialogParams dialogParams)
	{
		// The remaining time is truncated to whole seconds, so 0.9 counts as ready.
		int remainTime = (int)Singleton<NoelGiftManager>.I.GetRemainTime();
		if (remainTime > 0)
		{
			this.OKButton.gameObject.SetActive(true);
			this.ClaimButton.gameObject.SetActive(false);
			this.CooldownText.gameObject.SetActive(true);
			base.StartCoroutine(this.CooldownCountdown());
		}
		else
		{
			this.OKButton.gameObject.SetActive(false);
			this.ClaimButton.gameObject.SetActive(true);
			this.CooldownText.gameObject.SetActive(false);
		}
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	private IEnumerator CooldownCountdown()
	{
		int remainTime = 0;
		for (;;)
		{
			// The coroutine waits before its first read, so CooldownText keeps its previous text
			// for the first second.
			yield return new WaitForSeconds(1f);
			remainTime = (int)Singleton<NoelGiftManager>.I.GetRemainTime();
			if (remainTime <= 0)
			{
				break;
			}
			this.CooldownText.text = "Cooldown: " + this.FormatTime(remainTime);
		}
		this.OKButton.gameObject.SetActive(false);
		this.ClaimButton.gameObject.SetActive(true);
		this.CooldownText.gameObject.SetActive(false);
		yield break;
	}

	private string FormatTime(int time)
	{
		int seconds = time % 60;
		int minutes = time / 60 % 60;
		int hours = time / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
	}

	public Button OKButton;

	public Button ClaimButton;

	public Text CooldownText;
}
