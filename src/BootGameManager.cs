/*
 * Boots the game: caps the frame rate at 30 and initialises DOTween. It then chains config
 * loading, save-data loading and GameManager setup through callbacks, so each step starts only
 * after the one before it finishes. Half a second later it either starts a tutorial match or shows
 * the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BootGameManager : MonoBehaviour
{
    private void Start()
    {
        Application.targetFrameRate = 30;
        DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);

        ConfigDataManager.I.Init(() =>
        {
            DataManager.I.Init(() =>
            {
                GameManager.I.Init(() =>
                {
                    StartCoroutine(EnterGame());
                });
            });
        });
    }

    IEnumerator EnterGame()
    {
        yield return new WaitForSeconds(0.5f);
        // When ShowControlTutorial is false, an easy versus match starts as a tutorial, with
        // player slot 0 against npc slot 1, and the main menu loader is hidden.
        if (!Singleton<GameDataManager>.I.ShowControlTutorial)
        {
            GameManager.I.gameMode = GameMode.VERSUS;
            DataManager.I.saveData.gameDifficult = GameDifficult.EASY;
            GameManager.I.IsTutorialMatch = true;
            GameManager.I.player = 0;
            GameManager.I.npc = 1;
            SingletonMono<GlobalGUI>.I.loadMainMenu.gameObject.SetActive(false);
            SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(() => { ViewManager.SwitchView(ViewIndex.EmptyView); });
        }
        else SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
    }
}
