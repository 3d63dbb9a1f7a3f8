/// <summary>
/// Draws a five-level tournament bracket and the champion reward just before the view opens, then
/// wires the fight and surrender buttons to the tournament state. PreWalkIn reads one fighter list
/// per round from TournamentManager, fills each level's slots in reverse order, and marks as lost
/// any fighter missing from the next round's list. Whether the player is alive and whether round 4
/// is reached set the fight button's label and action: start a match, pay the reward, or return to
/// mode selection. WalkedIn only ends the loading overlay once the view is in.
/// </summary>
public class TournamentMainView : View
{
	/// <summary>
	/// PreWalkIn fills each slot array in reverse, so list entry 0 lands in the last slot; each
	/// array's length sets how many entries are read from the matching round list.
	/// </summary>
	public TournamentFighterUI[] FightersRound0;
	public TournamentFighterUI[] FightersRound1;
	public TournamentFighterUI[] FightersRound2;
	public TournamentFighterUI[] FightersRound3;

	public TournamentFighterUI FighterFinal;

	public UnityEngine.UI.Button FightButton;

	public UnityEngine.UI.Button SurrenderButton;

	public UnityEngine.GameObject FighterReward;

	public UnityEngine.GameObject DiamondReward;

	public UnityEngine.GameObject CoinReward;

	/// <summary>
	/// While this character is still locked on HELL difficulty, it replaces diamonds or coins as
	/// both the shown and the paid reward.
	/// </summary>
	public static string sFighterRewardName = "Boss2";

	public TournamentMainView()
	{
	}

	public override void WalkedIn()
	{
		SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
	}

	public override bool PreWalkIn()
	{
		// Exactly one of the three reward objects is left active: the fighter, else diamonds above
		// MEDIUM, else coins at MEDIUM or below.
		if (!SingletonMono<DataManager>.I.IsUnlockCharacter(TournamentMainView.sFighterRewardName) && SingletonMono<GameManager>.I.gameDifficult == GameDifficult.HELL)
		{
			FighterReward.SetActive(true);
			DiamondReward.SetActive(false);
			CoinReward.SetActive(false);
		}
		else
		{
			FighterReward.SetActive(false);
			DiamondReward.SetActive((SingletonMono<GameManager>.I.gameDifficult > GameDifficult.MEDIUM));
			CoinReward.SetActive((SingletonMono<GameManager>.I.gameDifficult <= GameDifficult.MEDIUM));
			// Both labels get the amount from GetDiamondReward for the current difficulty,
			// whichever one is visible.
			DiamondReward.GetComponent<UnityEngine.UI.Text>().text = string.Format("Champion Reward:     x{0}", Singleton<TournamentManager>.I.GetDiamondReward(SingletonMono<GameManager>.I.gameDifficult));
			CoinReward.GetComponent<UnityEngine.UI.Text>().text = string.Format("Champion Reward:     x{0}", Singleton<TournamentManager>.I.GetDiamondReward(SingletonMono<GameManager>.I.gameDifficult));
		}
		// These values are captured by the button handlers below, so a click acts on the state
		// read here, not the state at click time.
		bool isPlayerAlive = Singleton<TournamentManager>.I.IsPlayerAlive();
		System.Collections.Generic.List<string> fighterListAtRound0 = Singleton<TournamentManager>.I.GetFighterListAtRound(0);
		System.Collections.Generic.List<string> fighterListAtRound1 = Singleton<TournamentManager>.I.GetFighterListAtRound(1);
		System.Collections.Generic.List<string> fighterListAtRound2 = Singleton<TournamentManager>.I.GetFighterListAtRound(2);
		System.Collections.Generic.List<string> fighterListAtRound3 = Singleton<TournamentManager>.I.GetFighterListAtRound(3);
		// A null list means that round has not been reached yet; its slots are shown empty and no
		// fighter of the round before is marked as lost.
		System.Collections.Generic.List<string> fighterListAtRound4 = Singleton<TournamentManager>.I.GetFighterListAtRound(4);
		for (int i = 0; i < FightersRound0.Length; i++)
		{
			// Round 0 is read with no null check, so the opening list must exist before this view
			// opens.
			FightersRound0[FightersRound0.Length - 1 - i].SetFighter(fighterListAtRound0[i]);
			// A fighter is marked lost when absent from the next round. Example: round 0 holds A
			// and B, round 1 holds B, so A's slot gets SetLose.
			if (fighterListAtRound1 != null && !fighterListAtRound1.Exists((string x) =>
			{
				return x == fighterListAtRound0[i];
			}))
			{
				FightersRound0[FightersRound0.Length - 1 - i].SetLose();
			}
		}
		int round = Singleton<TournamentManager>.I.GetRound();
		for (int i = 0; i < FightersRound1.Length; i++)
		{
			FightersRound1[FightersRound1.Length - 1 - i].SetFighter((fighterListAtRound1 == null) ? string.Empty : fighterListAtRound1[i]);
			if (fighterListAtRound1 != null && fighterListAtRound2 != null && !fighterListAtRound2.Exists((string x) =>
			{
				return x == fighterListAtRound1[i];
			}))
			{
				FightersRound1[FightersRound1.Length - 1 - i].SetLose();
			}
		}
		for (int i = 0; i < FightersRound2.Length; i++)
		{
			FightersRound2[FightersRound2.Length - 1 - i].SetFighter((fighterListAtRound2 == null) ? string.Empty : fighterListAtRound2[i]);
			if (fighterListAtRound2 != null && fighterListAtRound3 != null && !fighterListAtRound3.Exists((string x) =>
			{
				return x == fighterListAtRound2[i];
			}))
			{
				FightersRound2[FightersRound2.Length - 1 - i].SetLose();
			}
		}
		for (int i = 0; i < FightersRound3.Length; i++)
		{
			FightersRound3[FightersRound3.Length - 1 - i].SetFighter((fighterListAtRound3 == null) ? string.Empty : fighterListAtRound3[i]);
			if (fighterListAtRound3 != null && fighterListAtRound4 != null && !fighterListAtRound4.Exists((string x) =>
			{
				return x == fighterListAtRound3[i];
			}))
			{
				FightersRound3[FightersRound3.Length - 1 - i].SetLose();
			}
		}
		// The round-4 list holds the champion in entry 0; with no such list the final slot is
		// cleared with null.
		if (fighterListAtRound4 == null)
		{
			FighterFinal.SetFighter(null);
		}
		else
		{
			FighterFinal.SetFighter(fighterListAtRound4[0]);
		}
		// Rounds below 4 mean matches remain; an alive player at round 4 has won.
		bool canFight = isPlayerAlive && Singleton<TournamentManager>.I.GetRound() < 4;
		if (canFight)
		{
			FightButton.GetComponentInChildren<UnityEngine.UI.Text>().text = "FIGHT";
		}
		else if (isPlayerAlive)
		{
			FightButton.GetComponentInChildren<UnityEngine.UI.Text>().text = "CLAIM REWARD";
		}
		else
		{
			FightButton.GetComponentInChildren<UnityEngine.UI.Text>().text = "QUIT";
		}
		// Clearing listeners first keeps repeated PreWalkIn calls from stacking handlers on the
		// same button.
		FightButton.onClick.RemoveAllListeners();
		FightButton.onClick.AddListener(() =>
		{
			SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
			if (canFight)
			{
				// The player's fighter index is set before OnPlay, then the manager is told a new
				// game started.
				SingletonMono<GameManager>.I.player = Singleton<TournamentManager>.I.GetPlayerFighterIndex();
				SingletonMono<GameManager>.I.OnPlay();
				Singleton<TournamentManager>.I.PlayerStartNewGame();
			}
			else if (isPlayerAlive)
			{
				// The reward is paid and saved before the dialog appears; surrender and navigation
				// run only when OK is pressed.
				MessageDialogParams messageDialogParams = new MessageDialogParams();
				messageDialogParams.OnButtonOK += delegate
				{
					Singleton<TournamentManager>.I.Surrender();
					SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
					{
						ViewManager.BackEmptyWithView(ViewIndex.SelectModeView);
					});
				};
				// Same unlock rule as the reward panel, but keyed on the tournament's
				// CurrentDifficult rather than GameManager's difficulty.
				if (!SingletonMono<DataManager>.I.IsUnlockCharacter(TournamentMainView.sFighterRewardName) && Singleton<TournamentManager>.I.CurrentDifficult == GameDifficult.HELL)
				{
					messageDialogParams.msg = "You have win Great Fighter SSJ4!!";
					SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ADS, 0, TournamentMainView.sFighterRewardName);
					SingletonMono<DataManager>.I.SaveGameData();
				}
				else if (Singleton<TournamentManager>.I.CurrentDifficult > GameDifficult.MEDIUM)
				{
					messageDialogParams.msg = string.Format("You have win {0} Diamond!!", Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
					SingletonMono<DataManager>.I.AddDiamond(Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
					SingletonMono<DataManager>.I.SaveGameData();
				}
				else
				{
					messageDialogParams.msg = string.Format("You have win {0} Coin!!", Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
					SingletonMono<DataManager>.I.AddZeni(Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
					SingletonMono<DataManager>.I.SaveGameData();
				}
				DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
			}
			else
			{
				// The eliminated player leaves at once: surrender, then the loading overlay, whose
				// callback opens the mode selection view.
				Singleton<TournamentManager>.I.Surrender();
				SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
				{
					ViewManager.BackEmptyWithView(ViewIndex.SelectModeView);
				});
			}
		});
		// Surrender is offered only while matches remain.
		SurrenderButton.gameObject.SetActive(canFight);
		SurrenderButton.onClick.RemoveAllListeners();
		SurrenderButton.onClick.AddListener(delegate
		{
			SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
			Singleton<TournamentManager>.I.Surrender();
			SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
			{
				ViewManager.BackEmptyWithView(ViewIndex.SelectModeView);
			});
		});
		if (SingletonMono<GameManager>.I.NeedShowRating)
		{
			SingletonMono<GameManager>.I.NeedShowRating = false;
			// The counter rises by one per flagged visit up to 12, and the dialog shows when it is
			// 0, 3, 6 or 9, so at most four times. Example: at 3 it shows and becomes 4; at 4 and
			// 5 nothing shows.
			if (SingletonMono<DataManager>.I.saveData.ratingCounter < 12)
			{
				if (SingletonMono<DataManager>.I.saveData.ratingCounter % 3 == 0)
				{
					DialogManager.Show(DialogIndex.RatingDialog);
				}
				SingletonMono<DataManager>.I.saveData.ratingCounter++;
				SingletonMono<DataManager>.I.SaveGameData();
			}
		}
		// The arcade 2D UI is shown before the base result is returned unchanged.
		SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
		return base.PreWalkIn();
	}
}
