using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match-up shown before a battle: both fighters and the stage. It enters the battle by itself
/// after a short hold, or at once on OnFight.
/// </summary>
public class PrepareFightView : View
{
    public Text LBL_MODE;
    public Text LBL_P1_NAME;
    public Text LBL_P2_NAME;
    public Image IMG_P1;
    public Image IMG_P2;
    public Text LBL_STAGE;

    private static float holdTime = 2f;
    private bool isEntering;

    public override void Setup(ViewParams viewParams)
    {
        isEntering = false;
        ConfigFighterRecord player = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];
        ConfigFighterRecord npc = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
        int modeID = SingletonMono<GameManager>.I.GetModeID((int)SingletonMono<GameManager>.I.gameDifficult, (int)SingletonMono<GameManager>.I.gameMode);
        LBL_MODE.text = string.Format("{0} MODE", ConfigDataManager.configGameMode.GetRecord(modeID).name);
        LBL_P1_NAME.text = player.display_name;
        LBL_P2_NAME.text = npc.display_name;
        IMG_P1.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", player.image));
        IMG_P2.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", npc.image));
        LBL_STAGE.text = ConfigDataManager.configBattleMap.records[SingletonMono<GameManager>.I.map].name;
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.VERSUS);
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.PREPARE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
        StartCoroutine(EnterAfterHold());
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    IEnumerator EnterAfterHold()
    {
        yield return new WaitForSeconds(holdTime);
        OnFight();
    }

    public void OnFight()
    {
        // The battle is entered once, whether by the hold running out or by the button.
        if (isEntering)
        {
            return;
        }
        isEntering = true;
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.FIGHT);
        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(() => { ViewManager.SwitchView(ViewIndex.EmptyView); });
    }
}
