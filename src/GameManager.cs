/*
 * Holds the match setup shared across scenes: the chosen player and opponent fighter indexes, the
 * map, the mode, the difficulty and the view the main scene opens on. OnPlay fills in random
 * fighters when player or npc is -1 or equals the fighter count, then picks the opponent and AI
 * level for the mode and switches to the fight-preparation view. The Clear and Reset methods set
 * defaultViewIndex, which OnMainSceneLoaded applies when the main scene loads. tempCharacterNPC
 * records opponents already faced in a run, so ChooseNpc skips them, CheckEndSurvivalMode counts
 * them and GetZenieReward scales survival payouts by them.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonMono<GameManager>
{
    [HideInInspector]
    public int player;
    [HideInInspector]
    public int npc;
    [HideInInspector]
    public int map;
    [HideInInspector]
    public int currentHP;
    [HideInInspector]
    public bool isWin;
    [HideInInspector]
    public bool isPrefectWin;
    [HideInInspector]
    public int totalBonus;

    [HideInInspector]
    public GameMode gameMode;
    [HideInInspector]
    public GameDifficult gameDifficult;
    [HideInInspector]
    public ViewIndex defaultViewIndex;

    [HideInInspector]
    public bool BoostPower;

    public bool BoostHp;
    public bool BoostKi;

    public bool HavePlayGame;
    public bool IsTutorialMatch;
    public bool NeedShowRating;
    public bool HaveViewAdsTrial;

    /// <summary>
    /// Indexes of opponents already faced in the current run; NextEnemy appends to it, and
    /// ClearToMenu, ResetNewMatch, ResetVernusMatch, ClearToMainMenu and ResetBonusAndOpenView
    /// empty it.
    /// </summary>
    private List<int> tempCharacterNPC;
    /// <summary>
    /// Id of a ConfigAIRecord picked at random by ChooseNpcForFightingMode or
    /// ChooseNpcForTournamentMode, read back through GetEnemyAILevel.
    /// </summary>
    private int enemyAILevel;

    #region FUNCTIONS

    public void ClearToTournament()
    {
        this.currentHP = 0;
        defaultViewIndex = ViewIndex.TournamentMainView;
    }

    public void ClearToSpecialView()
    {
        this.currentHP = 0;
        defaultViewIndex = ViewIndex.BossModeView;
    }

    private void Awake()
    {
        tempCharacterNPC = new List<int>();
        // Subscribing here means every later scene load reaches the handler, which acts only on
        // the main scene.
        SceneManager.sceneLoaded += OnMainSceneLoaded;
    }

    public void ClearToMenu()
    {
        this.currentHP = 0;
        this.totalBonus = 0;
        tempCharacterNPC.Clear();
        defaultViewIndex = ViewIndex.SelectModeView;
    }

    private void OnMainSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == SceneIndex.MainScene)
        {
            // defaultViewIndex decides which view appears when the main scene is loaded, which is
            // why the Clear and Reset methods set it.
            ViewManager.SwitchView(defaultViewIndex, () => { GlobalGUI.I.loadMainMenu.HideBackground(); });
        }
    }

    public void OnPlay()
    {
        HaveViewAdsTrial = false;
        // Both -1 and the fighter count mean a random pick; npc is removed first so the player
        // differs from it, which needs at least one other unlocked fighter.
        if (player == -1 || player == ConfigDataManager.configFighter.records.Count)
        {
            List<int> listUnlockFighter = GetUnlockedFighter();
            listUnlockFighter.Remove(npc);
            // The int overload of Random.Range excludes the upper bound, so three candidates give
            // an index from 0 to 2.
            player = listUnlockFighter[Random.Range(0, listUnlockFighter.Count)];
            DataManager.I.saveData.lastHeroChoose = player;
        }

        if (npc == -1 || npc == ConfigDataManager.configFighter.records.Count)
        {
            List<int> listUnlockFighter = GetUnlockedFighter();
            listUnlockFighter.Remove(player);
            npc = listUnlockFighter[Random.Range(0, listUnlockFighter.Count)];
        }

        // A locked fighter can still be played; UseTrial is called with its name.
        if (!DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[player].name))
        {
            GameDataManager.I.UseTrial(ConfigDataManager.configFighter.records[player].name);
        }

        if (gameMode == GameMode.VERSUS || gameMode == GameMode.TRANING)
        {
            if (npc == -1 || npc == ConfigDataManager.configFighter.records.Count)
            {
                List<int> listUnlockFighter = GetUnlockedFighter();
                listUnlockFighter.Remove(player);
                npc = listUnlockFighter[Random.Range(0, listUnlockFighter.Count)];
            }
        }

        // ARCADE and SURVIVAL replace npc through ChooseNpc, which also picks an AI level; VERSUS
        // keeps npc and only picks the AI level; TOURNAMENT takes both from TournamentManager;
        // TRANING sets neither.
        switch (gameMode)
        {
            case GameMode.ARCADE:
                ChooseNpc();
                break;
            case GameMode.VERSUS:
                ChooseNpcForFightingMode();
                break;
            case GameMode.SURVIVAL:
                ChooseNpc();
                break;
            case GameMode.TRANING:
                break;
            case GameMode.TOURNAMENT:
                ChooseNpcForTournamentMode();
                break;
            default:
                break;
        }

        ViewManager.SwitchView(ViewIndex.PrepareFightView);
    }

    public void Init(System.Action _callback)
    {
        defaultViewIndex = ViewIndex.MenuView;

        _callback?.Invoke();

        // Save data is registered on each manager before SaveGameManager.Load runs, and the
        // managers' Init calls follow the load.
        GameDataManager.I.RegisterSaveData();
        GiftCodeManager.I.RegisterSaveData();
        NoelGiftManager.I.RegisterSaveData();
        DailyRewardManager.I.RegisterSaveData();
        TournamentManager.I.RegisterSaveData();

        RalraLia.SaveGameManager.I.Load(true, true);
        NoelGiftManager.I.Init();
        AdsManager.I.Init();
        TournamentManager.I.Init();
    }
    #region GM Story Mode

    private void ChooseNpc()
    {
        // Candidates skip COMMING_SOON records, the player's own index and opponents already
        // faced; whether a fighter is unlocked is not checked here.
        int totalFighter = ConfigDataManager.configFighter.records.Count;
        List<int> listIndexToRandom = new List<int>();
        for (int i = 0; i < totalFighter; i++)
        {
            if (ConfigDataManager.configFighter.records[i].price_type == CurrencyType.COMMING_SOON)
                continue;

            if (i == this.player)
                continue;

            if (tempCharacterNPC.Contains(i))
                continue;

            listIndexToRandom.Add(i);
        }

        int indexRandomID = UnityEngine.Random.Range(0, listIndexToRandom.Count);

        // Random.Range(0, n) already returns 0 to n-1 for n above 0, so these clamps change the
        // value only when the list is empty, where -1 becomes 0.
        if (indexRandomID >= listIndexToRandom.Count)
            indexRandomID = listIndexToRandom.Count - 1;

        if (indexRandomID < 0)
            indexRandomID = 0;

        this.npc = listIndexToRandom[indexRandomID];
        ChooseNpcForFightingMode();
    }

    public void ResetNewMatch()
    {
        this.currentHP = 0;
        tempCharacterNPC.Clear();
        ChooseNpc();
        RandomMap();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    public void NextEnemy()
    {
        // The current opponent is recorded before choosing, so ChooseNpc cannot pick it again in
        // this run.
        tempCharacterNPC.Add(npc);
        ChooseNpc();
        RandomMap();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }
    #endregion


    #region VS
    /// <summary>
    /// Choose enemy AI level
    /// </summary>
    void ChooseNpcForFightingMode()
    {
        // The difficulty enum cast to int selects the AI records; one is chosen at random and only
        // its id is kept.
        List<ConfigAIRecord> listAILevel = ConfigDataManager.configAI.GetAiLevel((int)gameDifficult);
        int indexRandomLevelAI = Random.Range(0, listAILevel.Count);
        enemyAILevel = listAILevel[indexRandomLevelAI].id;
    }

    public void ResetVernusMatch()
    {
        currentHP = 0;
        tempCharacterNPC.Clear();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }
    #endregion
    #region Tournament

    /// <summary>
    /// Choose enemy AI and Npc
    /// </summary>
    void ChooseNpcForTournamentMode()
    {
        // Opponent and AI difficulty come from tournament state rather than gameDifficult.
        npc = TournamentManager.I.GetEnemyIndex();
        List<ConfigAIRecord> listAILevel = ConfigDataManager.configAI.GetAiLevel((int)TournamentManager.I.GetAILevel());
        int indexRandomLevelAI = Random.Range(0, listAILevel.Count);
        enemyAILevel = listAILevel[indexRandomLevelAI].id;
    }

    #endregion

    public int GetModeID(int difficult, int modeIndex)
    {
        // Six ids per difficulty: difficulty 2 with mode 3 gives 15; ids stay distinct only while
        // modeIndex is 0 to 5.
        return difficult * 6 + modeIndex;
    }

    public void ClearToMainMenu()
    {
        defaultViewIndex = ViewIndex.MenuView;
        currentHP = 0;
        totalBonus = 0;
        tempCharacterNPC.Clear();
    }

    public void RandomMap()
    {
        // Any map index from 0 to count minus one can be chosen, including the previous one.
        this.map = UnityEngine.Random.Range(0, ConfigDataManager.configBattleMap.records.Count);
    }

    public void PlayerLose()
    {

    }

    public void PlayerWin()
    {

    }

    public bool CheckEndSurvivalMode()
    {
        // Survival ends once exactly four opponents have been recorded by NextEnemy.
        if (tempCharacterNPC.Count == 4)
            return true;
        return false;
    }

    public List<int> GetUnlockedFighter()
    {
        List<int> res = new List<int>();
        // Returns unlocked indexes in configFighter order; a new list is built per call, so OnPlay
        // can remove from it freely.
        for (int i = 0; i < ConfigDataManager.configFighter.records.Count; i++)
        {
            if (DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                res.Add(i);
            }
        }
        return res;
    }

    public int GetEnemyAILevel()
    {
        return enemyAILevel;
    }

    public void ResetBonusAndOpenView()
    {
        currentHP = 0;
        totalBonus = 0;
        tempCharacterNPC.Clear();
        defaultViewIndex = ViewIndex.SpecialEventView;
    }

    public int GetZenieReward()
    {
        int id = GetModeID((int)this.gameDifficult, (int)this.gameMode);
        ConfigGameModeRecord record = ConfigDataManager.configGameMode.GetRecord(id);
        if (this.gameMode == GameMode.SURVIVAL)
        {
            int zenieReward = 0;
            int count = tempCharacterNPC.Count;
            // With reward 100: one opponent gives 50 through integer division, two give 200, three
            // give 400, four give 600, none gives 0.
            if (count > 2)
            {
                zenieReward = (2 * count - 2) * record.reward;
            }
            else if (count == 2)
            {
                zenieReward = record.reward * 2;
            }
            else if (count == 1)
            {
                zenieReward = record.reward / 2;
            }
            return zenieReward;
        }
        // Other modes pay the flat reward of the record for this difficulty and mode.
        return record.reward;
    }

    #endregion
}
