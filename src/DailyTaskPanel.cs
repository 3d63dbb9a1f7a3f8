/*
 * Slides a daily task panel in and out and keeps its rows in step with saved mission data, pairing
 * row i with config record i. CheckDailyTask must run before Open or Close. It caches the
 * RectTransform, parks the panel at the closed position, wires the claim buttons once and redraws.
 * Claiming pays the reward, marks the mission and counts toward the complete-all mission. A
 * finished rewarded video either doubles rewards or resets the missions, then saves and redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyTaskPanel : MonoBehaviour {
	public DailyTaskItem[] dailyTaskList;
	public Button BTN_DAILY_TASK_X2;
	public Button BTN_DAILY_TASK_REFRESH;
	RectTransform rectTransform;
	bool defineValue = false;
	float panelY = -255;
	float closedX = 230;
	float openX = -230;
	float duration = 0.3f;

	/// <summary>
	/// Only a video that ended without error grants the refresh. The saved flag then keeps the
	/// refresh button gray on every later redraw.
	/// </summary>
	void RefeshTask(AdsManager.AdsVideoEndError status) {
		if (status == AdsManager.AdsVideoEndError.None) {
			Singleton<GameDataManager>.I.WatchAds("REFRESH_DAILY_REWARD");
			SingletonMono<DataManager>.I.saveData.refreshDailyTaskReward = true;
			SingletonMono<DataManager>.I.ResetDailyTask (false);
			SingletonMono<DataManager>.I.ViewRewaredAds();
			SingletonMono<DataManager>.I.SaveGameData();
			UpdateDailyTask ();
		}
	}

	/// <summary>
	/// Redraws every row and returns whether any row is claimable. Rewards show doubled while the
	/// x2 flag is saved, so a reward of 50 shows x100.
	/// </summary>
	bool UpdateDailyTask() {
		bool canClaim = false;
		bool x2 = SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward;
		bool refresh = SingletonMono<DataManager>.I.saveData.refreshDailyTaskReward;
		int doneCount = 0; // Refresh to claim all missions done;
		int itemCount = dailyTaskList.Length;
		for (int i = 0; i < itemCount; i++) {
			ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records[i];
			DailyTaskData data = SingletonMono<DataManager>.I.GetDailyMission(record.id);
			dailyTaskList[i].OBJ_ZENIE.SetActive(record.reward_type == CurrencyType.ZENIE);
			dailyTaskList[i].OBJ_DIAMOND.SetActive(record.reward_type == CurrencyType.DIAMOND);
			dailyTaskList[i].LBL_REWARD.text = string.Format("x{0}", record.reward * (x2 ? 2 : 1));
			if (data.isClaimed) {
				dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", record.target, record.target);
				dailyTaskList[i].LBL_CLAIM.text = "CLAIMED";
				dailyTaskList[i].BTN_CLAIM.interactable = false;
				doneCount++;
			} else {
				// Progress is clamped to the target for display, so 7 done of a target of 5 shows
				// 5/5 and enables claim.
				if (data.number >= record.target) {
					dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", record.target, record.target);
					dailyTaskList[i].BTN_CLAIM.interactable = true;
					canClaim = true;
				} else {
					dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", data.number, record.target);
					dailyTaskList[i].BTN_CLAIM.interactable = false;
				}
				dailyTaskList[i].LBL_CLAIM.text = "CLAIM";
			}
		}
		BTN_DAILY_TASK_X2.interactable = !x2;
		BTN_DAILY_TASK_X2.image.material = BTN_DAILY_TASK_X2.interactable ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
		// Refresh opens only when every row is claimed and no refresh has been used yet; with 3 of
		// 4 rows claimed it stays gray.
		BTN_DAILY_TASK_REFRESH.interactable = !refresh && doneCount == itemCount;
		BTN_DAILY_TASK_REFRESH.image.material = BTN_DAILY_TASK_REFRESH.interactable ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
		return canClaim;
	}

	public bool CheckDailyTask() {
		// Open and Close rely on the rectTransform cached here.
		rectTransform = GetComponent<RectTransform>();
		rectTransform.anchoredPosition = new Vector2(closedX, panelY);
		if (!defineValue) {
			InitComponent ();
			defineValue = true;
		}

		return UpdateDailyTask();
	}

	void InitComponent() {
		int itemCount = dailyTaskList.Length;
		for (int i = 0; i < itemCount; i++) {
			// Copies the loop index so each listener claims its own row rather than the last value
			// of i.
			int index = i;
			ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records[i];
			dailyTaskList[i].LBL_TASK_DESCRIPTION.text = record.desciption;
			dailyTaskList[i].BTN_CLAIM.onClick.RemoveAllListeners();
			dailyTaskList[i].BTN_CLAIM.onClick.AddListener(() => {
				OnClaim(index);
			});
		}
	}

	public void Open() {
		rectTransform.DOAnchorPosX(openX, duration);
	}

	public void Close() {
		rectTransform.DOAnchorPosX(closedX, duration);
	}

	void OnClaim(int taskIndex) {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
		ConfigDailyMissionRecord record = ConfigDataManager.configDailyMission.records [taskIndex];
		DailyTaskData data = SingletonMono<DataManager>.I.GetDailyMission(record.id);
		// A row that is already claimed or still short of its target pays nothing and skips the
		// redraw.
		if (data.isClaimed) {
			return;
		}

		if (data.number >= record.target) {
			bool x2 = SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward;
			if (record.reward_type == CurrencyType.ZENIE) {
				SingletonMono<DataManager>.I.AddZeni(record.reward * (x2 ? 2 : 1));
			} else if (record.reward_type == CurrencyType.DIAMOND) {
				SingletonMono<DataManager>.I.AddDiamond(record.reward * (x2 ? 2 : 1));
			}
			SingletonMono<DataManager>.I.ClaimedDailyMission(record.id);
			SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.COMPLETE_ALL, 1);
		} else {
			return;
		}
		UpdateDailyTask ();
	}

	void X2Reward(AdsManager.AdsVideoEndError status) {
		if (status == AdsManager.AdsVideoEndError.None) {
			Singleton<GameDataManager>.I.WatchAds("DOUBLE_DAILY_REWARD");
			SingletonMono<DataManager>.I.saveData.doubleDailyTaskReward = true;
			SingletonMono<DataManager>.I.ViewRewaredAds();
			SingletonMono<DataManager>.I.SaveGameData();
			UpdateDailyTask ();
		}
	}

	public void RefreshTask() {
		ShowRewardVideo(RefeshTask);
	}

	public void DoubleReward() {
		ShowRewardVideo(X2Reward);
	}

	void ShowRewardVideo(System.Action<AdsManager.AdsVideoEndError> onVideoEnd) {
		// Once the saved count of rewarded views reaches 20, no video is tried. The same message
		// also shows when AdsManager refuses to play.
		if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20) {
			ShowAdsNotAvailable();
			return;
		}
		if (!SingletonMono<AdsManager>.I.ShowVideo(onVideoEnd)) {
			ShowAdsNotAvailable();
		}
	}

	void ShowAdsNotAvailable() {
		MessageDialogParams dialogParams = new MessageDialogParams();
		dialogParams.msg = "Ads not available! Please come back later!";
		DialogManager.Show(DialogIndex.MessageDialog, dialogParams);
	}
}
