/*
 * A daily reward calendar backed by DailyRewardManager. Setup wires up the claim button and fills
 * in each day slot. The banner ad is hidden while the dialog is open and shown again when it
 * closes or after a claim.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		// Clearing the listeners first keeps repeated Setup calls from stacking handlers, which
		// would otherwise claim more than once per click.
		this.ClaimButton.onClick.RemoveAllListeners();
		this.ClaimButton.onClick.AddListener(() =>
			{
				SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
				DialogManager.Hide();
				Singleton<DailyRewardManager>.I.ClaimReward();
				this.RefreshRewards();
				SingletonMono<AdsManager>.I.ShowBanner();
			});
		this.RefreshRewards();
	}

	public override void WalkIn()
	{
		SingletonMono<AdsManager>.I.HideBanner();
	}

	public override void WalkOut()
	{
		SingletonMono<AdsManager>.I.ShowBanner();
	}

	private void RefreshRewards()
	{
		this.ClaimButton.interactable = Singleton<DailyRewardManager>.I.CanClaimReward();
		int claimedDay = Singleton<DailyRewardManager>.I.GetClaimedDay();
		for (int i = 0; i < this.DayText.Length; i++)
		{
			// The slot at claimedDay turns green and earlier slots show their claimed marker, so
			// claimedDay 2 marks days 0 and 1.
			this.DayText[i].color = ((i != claimedDay) ? Color.white : Color.green);
			this.ClaimedObj[i].SetActive(i < claimedDay);
			if (this.RewardAmountText[i] != null)
			{
				this.RewardAmountText[i].text = Singleton<DailyRewardManager>.I.Config.Record[i].Amount + "x";
			}
		}
	}

	public Button ClaimButton;

	public Text[] DayText;

	public GameObject[] ClaimedObj;

	public Text[] RewardAmountText;
}
