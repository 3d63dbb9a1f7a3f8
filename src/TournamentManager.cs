/*
 * Runs a 16-fighter single-elimination tournament whose whole state lives in a serializable
 * SaveGameData object loaded through SetData and returned through GetData. JoinTournament draws 15
 * random opponents from the fighter config and puts the player in the last slot.
 * GetFighterListAtRound rebuilds each round's bracket by replaying the flat ResultList from the
 * start. PlayerEndGame appends the round's results, with the player's match always last, and
 * saves. Enemy, AI level and reward lookups read the rebuilt bracket and the current Round, and
 * SetData must run before any other member because they all dereference saveGameData.
 */
using System;
using System.Collections.Generic;
using RalraLia;
using UnityEngine;

public class TournamentManager : Singleton<TournamentManager>, ISaveData
{
    /// <summary>
    /// Row is the difficulty's int value. Column 0 is paid before the first tournament win at that
    /// difficulty and column 1 after it, so row 3 pays 100 the first time, then 10.
    /// </summary>
    private static int[,] DIAMOND_REWARDS = new[,]
    {
        { 25, 5 },
        { 50, 8 },
        { 50, 5 },
        { 100, 10 }
    };

    /// <summary>
    /// Row is the game difficulty's int value and column is the round, clamped to 3.
    /// </summary>
    private static GameDifficult[,] AI_TOURMENT_LEVEL = new[,]
    {
        { GameDifficult.EASY, GameDifficult.EASY, GameDifficult.MEDIUM, GameDifficult.MEDIUM },
        { GameDifficult.MEDIUM, GameDifficult.MEDIUM, GameDifficult.HARD, GameDifficult.HARD },
        { GameDifficult.HARD, GameDifficult.HARD, GameDifficult.HELL, GameDifficult.HELL },
        { GameDifficult.HELL, GameDifficult.HELL, GameDifficult.HELL, GameDifficult.HELL }
    };

    /// <summary>
    /// A listed fighter always wins a simulated AI match against an unlisted one. Two listed or two
    /// unlisted fighters get a coin flip.
    /// </summary>
    private static readonly string[] SUPER_UNIT = new string[]
    {
        "Ultra Instinct Goku",
        "Ultra Instinct Vegeta",
        "FU",
        "Oozaru Cumber",
        "Boss1",
        "Boss2",
        "Boss3",
        "Boss4",
        "Boss5",
        "Boss7",
        "Boss8",
        "Boss9",
        "Boss15",
        "NEW SAIYAN",
        "ULTRA JIREN",
        "GOKU BLUE",
        "GOD BLACK GOKU"
    };
    private static int FIGHTER_NUMBER = 16;
    private SaveGameData saveGameData;
    [Serializable]
    public class SaveGameData
    {
        /// <summary>
        /// Sixteen bracket slots in seeding order. The player's name is always in the last slot,
        /// and null means no tournament is running.
        /// </summary>
        public string[] FighterListIndex;
        /// <summary>
        /// One entry per match in play order: 0 means the odd-index fighter of the pair won, 1
        /// means the even-index one won.
        /// </summary>
        public List<int> ResultList;
        public int Round;
        /// <summary>
        /// Indexed by the difficulty's int value; SetData pads it to at least four entries.
        /// </summary>
        public List<bool> IsFirstWinMode;
        public GameDifficult CurrentDifficult;
    }
    public void Init()
    {
        if (!IsTournament())
        {
            return;
        }
    }

    private bool IsTournament()
    {
        // Unlike IsOnTournament, this also requires ResultList, which GetFighterListAtRound reads.
        if (saveGameData.ResultList == null || saveGameData.FighterListIndex == null || saveGameData.FighterListIndex.Length != FIGHTER_NUMBER)
        {
            return false;
        }
        return true;
    }
    public GameDifficult GetAILevel()
    {
        // Example: difficulty value 1 at Round 2 gives HARD, and Rounds 3 and above share the last
        // column.
        return AI_TOURMENT_LEVEL[(int)SingletonMono<GameManager>.I.gameDifficult, saveGameData.Round > 3 ? 3 : saveGameData.Round];
    }

    public GameDifficult CurrentDifficult { get { return saveGameData.CurrentDifficult; } }
    public void PlayerStartNewGame()
    {
        if (saveGameData.Round >= 4)
        {
            return;
        }
        if (!IsTournament())
        {
            return;
        }
    }

    public object GetData()
    {
        return saveGameData;
    }

    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            saveGameData = new SaveGameData();
        }
        else
        {
            saveGameData = JsonUtility.FromJson<SaveGameData>(data);
        }

        if (saveGameData.IsFirstWinMode == null)
        {
            saveGameData.IsFirstWinMode = new List<bool>();
        }

        // Guarantees that indexes 0 to 3 exist for GetDiamondReward and PlayerEndGame, even for
        // saves that stored fewer entries.
        while (saveGameData.IsFirstWinMode.Count <= 3)
        {
            saveGameData.IsFirstWinMode.Add(false);
        }
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("tournament", this);
    }

    public int GetEnemyIndex()
    {
        // The player stays in the last slot every round, so the opponent is the second-to-last
        // name of the current bracket.
        string enemyName = (GetFighterListAtRound(saveGameData.Round))[((GetFighterListAtRound(saveGameData.Round))).Count - 2];
        // FindIndex yields -1 if no config record has that name.
        return ConfigDataManager.configFighter.records.FindIndex(x => x.name == enemyName);
    }

    public int GetPlayerFighterIndex()
    {
        return ConfigDataManager.configFighter.records.FindIndex(x => x.name == GetPlayerFighterName());
    }

    public void JoinTournament(string characterName)
    {
        saveGameData.FighterListIndex = new string[FIGHTER_NUMBER];
        List<string> listPlayer = new List<string>();
        for (int i = 0; i < ConfigDataManager.configFighter.records.Count; i++)
        {
            listPlayer.Add(ConfigDataManager.configFighter.records[i].name);

        }
        // Removes the player's first matching name so they can't be drawn as an opponent. At least
        // 15 other names must remain, or the draw below runs out.
        listPlayer.Remove(characterName);
        int index;
        // Draws without replacement into slots 0 to 14, so the player is seeded against slot 14.
        for (int i = 0; i < FIGHTER_NUMBER - 1; i++)
        {
            index = UnityEngine.Random.Range(0, listPlayer.Count);
            saveGameData.FighterListIndex[i] = listPlayer[index];
            listPlayer.RemoveAt(index);
        }

        saveGameData.FighterListIndex[FIGHTER_NUMBER - 1] = characterName;
        saveGameData.Round = 0;
        saveGameData.ResultList = new List<int>();
        saveGameData.CurrentDifficult = SingletonMono<GameManager>.I.gameDifficult;
        SaveGameManager.I.Save(true, true);
    }

    public string GetPlayerFighterName()
    {
        return saveGameData.FighterListIndex[FIGHTER_NUMBER - 1];
    }
    public int GetDiamondReward(GameDifficult difficult)
    {
        bool isFirstWin = (saveGameData.IsFirstWinMode[(int)difficult]);
        return DIAMOND_REWARDS[(int)difficult, isFirstWin ? 1 : 0];
    }
    public bool IsOnTournament()
    {
        return saveGameData.FighterListIndex != null && saveGameData.FighterListIndex.Length == FIGHTER_NUMBER;
    }

    public bool IsPlayerAlive()
    {
        List<string> listFighterWin = GetFighterListAtRound(saveGameData.Round);

        return listFighterWin.Exists(x => x == GetPlayerFighterName());
    }

    public void Surrender()
    {
        SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_LOSE", "Round",
            saveGameData.Round.ToString());
        // Clearing the slots makes both IsOnTournament and IsTournament false, which ends the run.
        saveGameData.FighterListIndex = null;
        SaveGameManager.I.Save(true, true);
    }

    public void PlayerEndGame(bool isWin)
    {
        if (!isWin)
        {
            SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_LOSE", "Round",
                saveGameData.Round.ToString());
            // On a loss, the remaining bracket is padded with 1 results and Round jumps to 4. Each
            // batch size uses the unchanged Round, so a loss at Round 1 adds three batches of 4
            // before the final entry below.
            for (int i = 0; i < 4 - saveGameData.Round; i++)
            {
                int fighterMatchCount = FIGHTER_NUMBER / 2 / (int)Mathf.Pow(2, saveGameData.Round);

                for (int j = 0; j < fighterMatchCount; j++)
                {
                    saveGameData.ResultList.Add(1);// Thua
                }
            }
            saveGameData.Round = 4;
        }
        else
        {
            // The first-win flag is set only when this is called with Round already at 4.
            if (saveGameData.Round >= 4)
            {
                SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_WIN", "Difficult",
                    saveGameData.CurrentDifficult.ToString());
                saveGameData.IsFirstWinMode[(int)SingletonMono<GameManager>.I.gameDifficult] = true;
            }
            List<string> currentFighter = GetFighterListAtRound(saveGameData.Round);
            // Simulates every pair except the last one, which is the player's match and is
            // recorded at the end.
            for (int i = 0; i < currentFighter.Count / 2 - 1; i++)
            {
                bool isFirstSuperUnit = Array.Exists(SUPER_UNIT, x => x == currentFighter[i * 2]);
                bool isSecondSuperUnit = Array.Exists(SUPER_UNIT, x => x == currentFighter[i * 2 + 1]);
                if (isFirstSuperUnit && !isSecondSuperUnit)
                {
                    saveGameData.ResultList.Add(1);// thấy vượt trội

                }
                else if (!isFirstSuperUnit && isSecondSuperUnit)
                {
                    saveGameData.ResultList.Add(0);// thua

                }
                else
                {
                    // Range with int bounds excludes the max, so this gives 0 or 1.
                    saveGameData.ResultList.Add(UnityEngine.Random.Range(0, 2));
                }
            }
            saveGameData.Round++;
        }
        // A 0 keeps the player, who is the odd-index fighter of the last pair, as the last winner,
        // which preserves the last-slot rule.
        saveGameData.ResultList.Add(isWin ? 0 : 1);
        SaveGameManager.I.Save(true, true);
    }
    public int GetRound()
    {
        return saveGameData.Round;
    }

    public List<string> GetFighterListAtRound(int round)
    {
        if (!IsTournament())
        {
            return null;
        }

        // Only rounds already reached can be rebuilt, because results for later rounds don't exist
        // yet.
        if (round > saveGameData.Round)
        {
            return null;
        }

        List<string> currentFighter = new List<string>(saveGameData.FighterListIndex);
        List<string> winner;
        int index = 0;
        int matchCount = FIGHTER_NUMBER / 2;
        // Example: round 2 consumes results 0 to 7 to go from 16 fighters to 8, then results 8 to
        // 11 to go from 8 to 4.
        for (int i = 0; i < round; i++)
        {
            winner = new List<string>();
            for (int j = 0; j < matchCount; j++)
            {
                if (saveGameData.ResultList[index] == 0)
                {
                    winner.Add(currentFighter[j * 2 + 1]);
                }
                else
                {
                    winner.Add(currentFighter[j * 2]);
                }
                ++index;
            }
            currentFighter = winner;
            matchCount = matchCount / 2;
        }

        return currentFighter;
    }
}
