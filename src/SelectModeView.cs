/*
 * Shows the game-mode selection screen, where the player picks a mode, cycles the difficulty, and
 * sees that mode's name, rule and reward. Setup loads the saved difficulty and the coin count, and
 * each mode or difficulty change goes through DoFillValueFromCurrentGameMode, which reads a config
 * record keyed by difficulty and mode and redraws the labels and buttons. Arcade and Versus each
 * keep their own difficulty, while Tournament takes its difficulty from the running tournament.
 * OnGo hands the chosen mode and difficulty to GameManager and then switches views behind the
 * loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectModeView : View
{
  public Text LBL_ZENI;
  public Text LBL_MODE_NAME;
  public Text LBL_REWARD;
  public Text LBL_DIFFICULT;
  public Text LBL_RULE;
  public Button[] BTN_MODES;
  public Text LBL_REWARD_DIAMOND;
  public GameObject FIGHTER_REWARD;

  /// <summary>
  /// The difficulty shown and edited on screen; it is also what OnGo passes on, except in training.
  /// </summary>
  private GameDifficult difficult;

  /// <summary>
  /// The last difficulty used in Versus and in Arcade, so switching back to either mode restores
  /// it.
  /// </summary>
  private GameDifficult difficultVersus;
  private GameDifficult difficultArcade;

  /// <summary>
  /// The tint for the selected mode button; every other button is reset to white on each redraw.
  /// </summary>
  private static Color selectedColor = new Color(241 / 255f, 1f, 0, 1);

  /// <summary>
  /// This is not reset in Setup, so reopening the view keeps the last selected mode.
  /// </summary>
  private GameMode gameMode = GameMode.VERSUS;

  public override void Setup(ViewParams viewParams)
  {
    LBL_ZENI.text = SingletonMono<DataManager>.I.zeni.ToString();

    // Both per-mode slots are reset to the saved difficulty on every Setup, dropping earlier
    // per-mode choices.
    difficult = SingletonMono<DataManager>.I.saveData.gameDifficult;
    difficultVersus = difficult;
    difficultArcade = difficult;

    if (gameMode == GameMode.TOURNAMENT)
    {
      if (Singleton<TournamentManager>.I.IsOnTournament())
      {
        difficult = Singleton<TournamentManager>.I.CurrentDifficult;
      }
    }

    DoFillValueFromCurrentGameMode();
  }

  public void OnSelectMode(int mode)
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
    // The int from the button must match a GameMode value, because it is also used as an index
    // into BTN_MODES.
    gameMode = (GameMode)mode;

    // Survival, Training, and Tournament with no active tournament do not set a difficulty, so
    // they keep the one from the previous mode.
    if (gameMode == GameMode.TOURNAMENT)
    {
      if (Singleton<TournamentManager>.I.IsOnTournament())
      {
        difficult = Singleton<TournamentManager>.I.CurrentDifficult;
      }
    }
    else if (gameMode == GameMode.ARCADE)
    {
      difficult = difficultArcade;
    }
    else if (gameMode == GameMode.VERSUS)
    {
      difficult = difficultVersus;
    }
    DoFillValueFromCurrentGameMode();
  }

  public void OnDifficultChange()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
    // Cycles EASY → MEDIUM → HARD → HELL → EASY; any other value falls back to EASY.
    if (difficult == GameDifficult.EASY)
    {
      difficult = GameDifficult.MEDIUM;
    }
    else if (difficult == GameDifficult.MEDIUM)
    {
      difficult = GameDifficult.HARD;
    }
    else if (difficult == GameDifficult.HARD)
    {
      difficult = GameDifficult.HELL;
    }
    else
    {
      difficult = GameDifficult.EASY;
    }

    // The new difficulty is written to save data at once, so the next Setup starts from it for
    // every mode.
    SingletonMono<DataManager>.I.saveData.gameDifficult = difficult;
    SingletonMono<DataManager>.I.SaveGameData();
    DoFillValueFromCurrentGameMode();
  }

  public void OnGo()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

    SingletonMono<GameManager>.I.gameMode = gameMode;
    // Training always runs at MEDIUM, whatever difficulty was shown before.
    SingletonMono<GameManager>.I.gameDifficult = gameMode == GameMode.TRANING ? GameDifficult.MEDIUM : difficult;

    // Arcade and Survival share the same destination view.
    if (gameMode == GameMode.ARCADE || gameMode == GameMode.SURVIVAL)
    {
      SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
      {
        ViewManager.SwitchView(ViewIndex.ArcadeView);
      });
    }
    else if (gameMode == GameMode.TOURNAMENT)
    {
      // A running tournament whose difficulty was cycled away from its own asks for confirmation
      // before the tournament is reset.
      if (Singleton<TournamentManager>.I.IsOnTournament()
          && SingletonMono<GameManager>.I.gameDifficult != Singleton<TournamentManager>.I.CurrentDifficult)
      {
        var param = new MessageWithOptionDialogParams();
        param.option = "Yes";
        param.defaultOption = "No";
        param.isWatchAds = false;
        // Declining leaves the tournament as it is and refreshes the view.
        param.OnBackButton = delegate ()
        {
          ViewManager.RefreshView();
        };
        // Accepting surrenders the current tournament and starts again at fighter selection.
        param.OnOptionButton = delegate ()
        {
          SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
          {
            Singleton<TournamentManager>.I.Surrender();
            ViewManager.SwitchView(ViewIndex.TournamentChooseFighterView);
          });
        };
        param.msg = "You have change Tournament difficult!!. Do you want to reset Tournament!!";

        DialogManager.Show(DialogIndex.MessageWithOptionDialog, param);
      }
      else
      {
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
        {
          if (Singleton<TournamentManager>.I.IsOnTournament())
          {
            ViewManager.SwitchView(ViewIndex.TournamentMainView);
          }
          else
          {
            ViewManager.SwitchView(ViewIndex.TournamentChooseFighterView);
          }
        });
      }
    }
    else
    {
      // Versus, Training and any other mode end up in VersusView.
      SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
      {
        ViewManager.SwitchView(ViewIndex.VersusView);
      });
    }
  }

  public void OnBack()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);

    SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
    {
      ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, null);
    });
  }

  public override bool PreWalkIn()
  {
    SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
    return base.PreWalkIn();
  }

  public override void WalkedIn()
  {
    SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
    // Closes the loading screen started by the view that switched here.
    SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
  }

  public override void Refresh()
  {
    // Re-selecting Tournament restores the running tournament's difficulty and redraws the screen.
    if (gameMode == GameMode.TOURNAMENT)
    {
      OnSelectMode((int)GameMode.TOURNAMENT);
    }
  }

  public override void WalkedOut()
  {
    SingletonMono<AudioManager>.I.StopMusic();
  }

  private void DoFillValueFromCurrentGameMode()
  {
    // The mode ID is built from both difficulty and mode, so each pair has its own config record
    // with its name, rule and reward.
    int modeID = SingletonMono<GameManager>.I.GetModeID((int)difficult, (int)gameMode);
    var record = ConfigDataManager.configGameMode.GetRecord(modeID);

    LBL_MODE_NAME.text = string.Format("{0} MODE", record.name);
    LBL_RULE.text = record.rule;
    LBL_DIFFICULT.text = string.Format("DIFFICULTY: {0}", difficult.ToString());
    // Training has no difficulty panel, and Tournament and Training hide the regular reward panel.
    LBL_DIFFICULT.transform.parent.gameObject.SetActive(gameMode != GameMode.TRANING);
    LBL_REWARD.transform.parent.gameObject.SetActive(gameMode != GameMode.TOURNAMENT && gameMode != GameMode.TRANING);

    if (gameMode == GameMode.SURVIVAL)
    {
      // Survival has no fixed reward to show.
      LBL_REWARD.text = "x???";
    }
    else
    {
      LBL_REWARD.text = string.Format("x {0}", record.reward);
    }

    var isUnlockReward = SingletonMono<DataManager>.I.IsUnlockCharacter(TournamentMainView.sFighterRewardName);
    LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive(false);
    FIGHTER_REWARD.SetActive(false);
    // On HELL, a tournament shows the fighter reward in place of diamonds until that fighter is
    // unlocked.
    if (gameMode == GameMode.TOURNAMENT && !isUnlockReward && difficult == GameDifficult.HELL)
    {
      LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive(false);
      FIGHTER_REWARD.SetActive(true);
    }
    else if (gameMode == GameMode.TOURNAMENT)
    {
      // The comparisons rely on the enum putting EASY and MEDIUM below HARD and HELL: HARD and
      // HELL show the diamond panel, and EASY and MEDIUM show the regular panel, both holding the
      // same diamond amount.
      LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive(difficult > GameDifficult.MEDIUM);
      LBL_REWARD.transform.parent.gameObject.SetActive(difficult <= GameDifficult.MEDIUM);
      FIGHTER_REWARD.SetActive(false);

      LBL_REWARD_DIAMOND.text = string.Format("x {0}", Singleton<TournamentManager>.I.GetDiamondReward(difficult));
      LBL_REWARD.text = string.Format("x {0}", Singleton<TournamentManager>.I.GetDiamondReward(difficult));
    }

    // The shown difficulty is stored back into the current mode's slot, so OnSelectMode can
    // restore it later.
    if (gameMode == GameMode.ARCADE)
    {
      difficultArcade = difficult;
    }
    else if (gameMode == GameMode.VERSUS)
    {
      difficultVersus = difficult;
    }
    foreach (var button in BTN_MODES)
    {
      button.image.color = Color.white;
    }
    // Assumes BTN_MODES is ordered by GameMode value and has an entry for every mode.
    BTN_MODES[(int)gameMode].image.color = selectedColor;
  }
}
