using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen after an arcade, versus or survival match. A win pays the mode's zeni reward; a
/// survival run pays by the opponents it beat, however it ended. OnNext plays on, OnMenu leaves.
/// </summary>
public class RewardView : View
{
    public Text LBL_TITLE;
    public Text LBL_REWARD;
    public Text LBL_ZENIE;
    public GameObject BTN_NEXT;

    public override void Setup(ViewParams viewParams)
    {
        GameManager gameManager = SingletonMono<GameManager>.I;
        SingletonMono<InGameGUI>.I.HideAll();

        int reward = 0;
        if (gameManager.isWin || gameManager.gameMode == GameMode.SURVIVAL)
        {
            reward = gameManager.GetZenieReward();
        }
        if (reward > 0)
        {
            SingletonMono<DataManager>.I.AddZeni(reward);
        }

        // The daily tasks count arcade and versus wins and finished survival runs.
        if (gameManager.gameMode == GameMode.SURVIVAL)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.SURVIVAL, 1);
        }
        else if (gameManager.isWin && gameManager.gameMode == GameMode.ARCADE)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.ARCADE, 1);
        }
        else if (gameManager.isWin && gameManager.gameMode == GameMode.VERSUS)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.VERSUS, 1);
        }

        LBL_TITLE.text = gameManager.isWin ? "YOU WIN" : "YOU LOSE";
        LBL_REWARD.text = string.Format("x {0}", reward);
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        // A fighter played on a daily trial is played once: it cannot go on to another match.
        BTN_NEXT.SetActive(SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[gameManager.player].name));
    }

    public void OnNext()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        GameManager gameManager = SingletonMono<GameManager>.I;
        if (gameManager.gameMode == GameMode.VERSUS)
        {
            // The same two fighters on the same stage.
            gameManager.ResetVernusMatch();
        }
        else if (gameManager.gameMode == GameMode.SURVIVAL && gameManager.isWin && !gameManager.CheckEndSurvivalMode())
        {
            gameManager.NextEnemy();
        }
        else
        {
            // A new opponent on a new stage; a survival run starts over.
            gameManager.ResetNewMatch();
        }
        SingletonMono<InGameManager>.I.ChangeScene();
    }

    public void OnMenu()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();
    }
}
