/*
 * Pages through a set of tutorial objects, keeping exactly the one at tuteStep active. Next and
 * previous wrap around at both ends. Entering starts the main music and closes the loading view,
 * leaving stops the music, and Back returns to the menu through the loading view.
 */
using UnityEngine;

public class TutorialView : View
{
    public GameObject[] tutorialStep;

    private int tuteStep;

    public override void Setup(ViewParams viewParams)
    {
        ShowStep();
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnNext()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        // The step wraps around: with 3 steps, Next from step 2 goes to 0, and Pre from step 0
        // goes to 2.
        tuteStep++;
        if (tuteStep >= tutorialStep.Length)
        {
            tuteStep = 0;
        }
        ShowStep();
    }

    public void OnPre()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        tuteStep--;
        if (tuteStep < 0)
        {
            tuteStep = tutorialStep.Length - 1;
        }
        ShowStep();
    }

    void ShowStep()
    {
        // Every step except the one at tuteStep is deactivated; an empty array shows nothing.
        for (int i = 0, length = tutorialStep.Length; i < length; i++)
        {
            tutorialStep[i].SetActive(i == tuteStep);
        }
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // Navigation to MenuView waits until the loading view's start callback runs.
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }
}
