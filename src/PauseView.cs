using UnityEngine;

/// <summary>
/// In-battle pause. Time stops while it is open; OnResume goes back to the fight and OnQuit leaves
/// the match.
/// </summary>
public class PauseView : View
{
    public override void Setup(ViewParams viewParams)
    {
        Time.timeScale = 0;
        SingletonMono<InGameManager>.I.OnPause();
        // The battle shows a banner only while time is stopped.
        SingletonMono<AdsManager>.I.ShowBanner();
    }

    public void OnResume()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<AdsManager>.I.HideBanner();
        Time.timeScale = 1;
        SingletonMono<InGameManager>.I.OnResume();
        ViewManager.SwitchView(ViewIndex.EmptyView);
    }

    public void OnQuit()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<AdsManager>.I.HideBanner();
        // Time runs again before leaving: the loading screen fades over game time.
        Time.timeScale = 1;
        // A left tournament match is not counted: its bracket shows the same fight again.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            SingletonMono<GameManager>.I.ClearToTournament();
        }
        else
        {
            SingletonMono<GameManager>.I.ClearToMenu();
        }
        SingletonMono<InGameManager>.I.ChangeScene();
    }
}
