/*
 * Runs one battle scene. Awake creates the effect pool object and reads the mute setting. Start
 * builds the map and both fighters, handles the one-time tutorial flags and starts the Spawner
 * intro, which hands control to the fighters. Later, Reborn revives the player and replays the
 * intro, and CreateNewNpcEnemy swaps in a new opponent during the fight. The player and npc
 * fields, set while the battle is built, are shared by every step, and each fighter holds a link
 * to the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.NiceVibrations;

public class InGameManager : SingletonMono<InGameManager>
{
    public static int sMaxReborn = 3;

    #region variable
    [HideInInspector]
    public bool isMute;
    [HideInInspector]
    public int RebornCounter;
    /// <summary>
    /// Set in InitBattle; its spawn points place both fighters.
    /// </summary>
    MapInfo mapInfo;
    #endregion

    #region battle
    private BaseCharacter npc;
    private BaseCharacter player;
    /// <summary>
    /// Reports the result to GameManager and plays the matching win or lose effect on the in-game
    /// GUI.
    /// </summary>
    public void BattleEnd(bool isWin)
    {
        if (isWin)
        {
            SingletonMono<GameManager>.I.PlayerWin();
            SingletonMono<InGameGUI>.I.ExcuteWinFX();
        }
        else
        {
            SingletonMono<GameManager>.I.PlayerLose();
            SingletonMono<InGameGUI>.I.ExcuteLoseFX();
        }
    }
    public void ChangeScene()
    {
        SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
    }
    #endregion

    #region procedure functions
    /// <summary>
    /// Intro sequence run when the battle starts and after each Reborn. Both fighters prepare, the
    /// music starts and the loading screen hides. It then waits for the empty view and plays the
    /// ready and fight effects. Only then does it show the menu button and let both fighters fight.
    /// The timed waits add up to 3.5 seconds, plus the time spent waiting for the view.
    /// </summary>
    IEnumerator Spawner()
    {
        SingletonMono<GameManager>.I.HavePlayGame = true;

        player.PlayAnimation(AnimationIndex.eAnimationIndex.PREPARE);
        npc.PlayAnimation(AnimationIndex.eAnimationIndex.PREPARE);

        yield return new WaitForSeconds(0.5f);
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.BATTLE);
        SingletonMono<GlobalGUI>.I.loadBattle.HideLoadBattle();

        // Holds the countdown until the view manager is back on the empty view.
        yield return new WaitUntil(() => SingletonMono<ViewManager>.I.currentViewIndex == ViewIndex.EmptyView);
        yield return new WaitForSeconds(1f);

        SingletonMono<InGameGUI>.I.ExcuteReadyFX();
        player.PlayAnimation(AnimationIndex.eAnimationIndex.INTRO);
        npc.PlayAnimation(AnimationIndex.eAnimationIndex.INTRO);

        yield return new WaitForSeconds(1.2f);

        SingletonMono<InGameGUI>.I.ExcuteFightFX();
        yield return new WaitForSeconds(0.8f);

        SingletonMono<InGameGUI>.I.menuBtn.SetActive(true);
        player.StartFight();
        npc.StartFight();

    }

    public void Reborn(float hp)
    {
        // Counts revives; this method checks no limit.
        RebornCounter++;
        player.Reborn(hp);
        SingletonMono<CameraFxHandle>.I.ResetShow();
        // Replays the whole intro, so the fight resumes only after the countdown.
        StartCoroutine(Spawner());
    }

    public void CreateNewNpcEnemy()
    {
        // NextEnemy runs before the coroutine's SpawnNpc reads GameManager's npc index.
        SingletonMono<GameManager>.I.NextEnemy();
        StartCoroutine(CreateNewNpc());
    }
    public void OnPause()
    {
        player.OnPause();
        npc.OnPause();
    }
    public void OnResume()
    {
        player.OnResume();
        npc.OnResume();
    }
    /// <summary>
    /// Builds the player from the config record picked by GameManager's player index. Each level
    /// path is loaded from Resources under CharacterInfo/, the HUD takes the avatar and the first
    /// level's max HP, and the fighter is set up with all levels. At least one level entry is
    /// needed.
    /// </summary>
    private void SpawnPlayer()
    {
        // config player hud
        ConfigFighterRecord data = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];

        // spawn player
        GameObject o = Instantiate(Resources.Load("Characters/PLAYER") as GameObject);
        player = o.GetComponent<BaseCharacter>();
        string[] levelPath = data.GetLevelData();
        int lev = levelPath.Length;
        CharacterInfo[] levels = new CharacterInfo[lev];
        for (int i = 0; i < lev; i++)
        {
            string ppath = string.Format("CharacterInfo/{0}", levelPath[i]);
            levels[i] = (CharacterInfo)Resources.Load(ppath);
        }
        SingletonMono<InGameGUI>.I.p1Hub.SetAvatar(data.image);
        SingletonMono<InGameGUI>.I.p1Hub.SetMaxHp(levels[0].maxHP);
        player.InitFighter(levels);
        // set position
        o.transform.position = mapInfo.p1SpawmPoint.position;
    }

    /// <summary>
    /// Same steps as SpawnPlayer for the opponent, using the npc index, the AI prefab, the second
    /// HUD and the second spawn point.
    /// </summary>
    private void SpawnNpc()
    {
        // config npc hub
        ConfigFighterRecord data = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];

        // spawn npc
        GameObject o = Instantiate(Resources.Load("Characters/AI") as GameObject);
        npc = o.GetComponent<BaseCharacter>();

        string[] levelPath = data.GetLevelData();
        int lev = levelPath.Length;
        CharacterInfo[] levels = new CharacterInfo[lev];
        for (int i = 0; i < lev; i++)
        {
            string ppath = string.Format("CharacterInfo/{0}", levelPath[i]);
            levels[i] = (CharacterInfo)Resources.Load(ppath);
        }

        SingletonMono<InGameGUI>.I.p2Hub.SetAvatar(data.image);
        SingletonMono<InGameGUI>.I.p2Hub.SetMaxHp(levels[0].maxHP);
        npc.InitFighter(levels);
        o.transform.position = mapInfo.p2SpawmPoint.position;
    }

    /// <summary>
    /// Has to run before Spawner. It creates the map and sets mapInfo, which both spawn methods
    /// read. It then creates the fighters and points each at the other before the camera tracks
    /// both.
    /// </summary>
    private void InitBattle()
    {
        SingletonMono<AdsManager>.I.HideBanner();
        string mappath = ConfigDataManager.configBattleMap.records[SingletonMono<GameManager>.I.map].prefab;
        GameObject map = Instantiate(Resources.Load(string.Format("Map/{0}", mappath))) as GameObject;
        map.transform.position = Vector3.zero;
        mapInfo = map.GetComponent<MapInfo>();
        // spawn player
        SpawnPlayer();
        SpawnNpc();
        player._oppenent = npc;
        npc._oppenent = player;

        SingletonMono<CameraFxHandle>.I.SetP(player.transform, npc.transform);
    }
    #endregion
    #region MonoBehavious
    private void Awake()
    {
        // Creates a scene object carrying a SpawnPool component during Awake.
        GameObject InGameEffectPool = new GameObject("InGameEffectPool");
        InGameEffectPool.transform.localPosition = Vector3.zero;
        InGameEffectPool.transform.localScale = Vector3.one;
        InGameEffectPool.AddComponent<PathologicalGames.SpawnPool>();

        // Mute is the inverse of the saved sound setting.
        isMute = !SingletonMono<DataManager>.I.isSoundOn;

    }
    void Start()
    {
        InitBattle();
        // At most one branch runs per start: the first battle sets the tutorial flag, and a later
        // one shows the help view once. Either path saves the change.
        if (!Singleton<GameDataManager>.I.ShowControlTutorial)
        {
            Singleton<GameDataManager>.I.ShowControlTutorial = true;
            Singleton<RalraLia.SaveGameManager>.I.Save(true, true);
        }
        else if (!Singleton<GameDataManager>.I.ShowControlPopup)
        {
            Singleton<GameDataManager>.I.ShowControlPopup = true;
            ViewManager.BackEmptyWithView(ViewIndex.HelpView, null, null);
            Singleton<RalraLia.SaveGameManager>.I.Save(true, true);
        }

        StartCoroutine(Spawner());

        ConfigFighterRecord npcData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
        ConfigFighterRecord playerData = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];

        Singleton<GameDataManager>.I.TrackingWhenStartInGame(SingletonMono<GameManager>.I.gameMode.ToString());
        SingletonMono<TrackingManager>.I.TrackEvent("PLAY_FIGHTER", "index", SingletonMono<GameManager>.I.player.ToString());
    }
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            MMVibrationManager.AndroidCancelVibrations();
        }
    }
    #endregion

    #region procedure functions
    /// <summary>
    /// Replaces the opponent mid-battle. The new NPC appears 30 units above the old one and both
    /// fighters are re-linked. After the show-up animation it starts fighting and the camera
    /// retargets. The old enemy is destroyed three seconds later and stays in the scene until then.
    /// </summary>
    IEnumerator CreateNewNpc()
    {
        BaseCharacter oldEnemy = npc;
        SpawnNpc();

        // teleport up down 
        npc.transform.position = new Vector3(oldEnemy.transform.position.x, oldEnemy.transform.position.y + 30, oldEnemy.transform.position.z);

        player._oppenent = npc;
        npc._oppenent = player;

        npc.PlaySound(SoundIndex.TELEPORT);
        npc.PlayAnimation(AnimationIndex.eAnimationIndex.SHOW_UP);
        // Waits the reciprocal of AnimationTimeScale.SHOW_UP in seconds.
        yield return new WaitForSeconds(1 / AnimationTimeScale.SHOW_UP);
        npc.StartFight();
        SingletonMono<CameraFxHandle>.I.SetP(player.transform, npc.transform);
        // camera move
        yield return new WaitForSeconds(3f);
        DestroyImmediate(oldEnemy.gameObject);
    }
    #endregion
}
