/*
 * Runs the in-match overlay: timed intro and KO animations, per-player combo counters, and the
 * end-of-fight camera sequence that leads to the next scene or view. The public Excute and Act
 * methods each start a coroutine. Each coroutine toggles images, scales them with DOTween and
 * plays sounds at fixed delays. A hit on one player raises the other player's combo while its
 * panel is still visible, and a fade-out timer resets it. The new-enemy sequence waits until
 * startShowDeadOne becomes true, and nothing in this class sets it true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameGUI : SingletonMono<InGameGUI>
{
    public Hub p1Hub;
    public Hub p2Hub;
    public Transform readyImg;
    public Transform fightImg;
    public Transform koImg;
    public Transform winImg;
    public Transform loseImg;
    public GameObject menuBtn;
    public GameObject pushBtn;
    public Text ComboTextP1;
    public Text ComboTextP2;
    /// <summary>
    /// Combo counts are 1 on the first hit after the panel was hidden, and are set back to 0 when
    /// the fade-out finishes.
    /// </summary>
    private int _comboCountP1;
    private int _comboCountP2;
    /// <summary>
    /// Polled every frame by PlayShowNewEnemy. ActShowNewEnemy and ActEndFight reset it to false
    /// before starting their sequences.
    /// </summary>
    public bool startShowDeadOne = false;

    public void OnPause()
    {
        ViewManager.SwitchView(ViewIndex.PauseView);
    }

    IEnumerator PlayReadyAct()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.READY);
        // Shown again on every intro, since the last one hid it.
        readyImg.gameObject.SetActive(true);
        readyImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(1f);
        readyImg.DOScale(0, 0.2f);
        yield return new WaitForSeconds(0.5f);
        readyImg.gameObject.SetActive(false);
    }

    public void ExcuteWinFX()
    {
        StartCoroutine(PlayWinAct());
    }

    IEnumerator PlayWinAct()
    {
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.KO);
        koImg.DOScale(1, 0.2f);

        yield return new WaitForSeconds(2f);
        koImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(true);

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.YOU_WIN);
    }

    IEnumerator PlayLoseAct()
    {
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.KO);
        koImg.DOScale(1, 0.2f);

        yield return new WaitForSeconds(2f);
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(true);

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.YOU_LOSE);
    }

    /// <summary>
    /// Covers only the KO and result images; the ready and fight coroutines hide their own images.
    /// </summary>
    public void HideAll()
    {
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Seconds the combo number stays fully visible between its fade-in and fade-out.
    /// </summary>
    private static float comboShowTime = 1.5f;


    //p1 get hit, so p2 combo
    public void OnP1GetHit()
    {
        // Killing the tweens on both the transform and the Text cancels the pending fade-out and
        // its reset callback, so a hit inside the window extends the combo instead of letting the
        // old timer zero it.
        DOTween.Kill(ComboTextP2.transform);
        DOTween.Kill(ComboTextP2);
        // The panel being active serves as the "combo still alive" flag.
        if (ComboTextP2.transform.parent.gameObject.activeSelf)
            _comboCountP2 += 1;
        else
        {
            ComboTextP2.transform.parent.gameObject.SetActive(true);
            _comboCountP2 = 1;
        }
        // Example scales by count: 1 gives 1, 2 gives about 1.17, 4 and 5 give 1.5, 7 gives 2, 11
        // gives 2.5. At count 4 the linear branch meets the 1.5 step, so the size stays flat from
        // 4 to 6.
        var comboScale = 1f;
        if (_comboCountP2 > 10)
            comboScale = 2.5f;
        else if (_comboCountP2 > 6)
            comboScale = 2f;
        else if (_comboCountP2 > 4)
            comboScale = 1.5f;
        else comboScale = 1f + (_comboCountP2 - 1) / 3f * 0.5f;
        ComboTextP2.text = $"{_comboCountP2}";
        // Starts at 80% of the target so the OutBack ease overshoots into a pop.
        ComboTextP2.transform.localScale = Vector3.one * comboScale * 0.8f;
        ComboTextP2.transform.DOScale(comboScale, 0.3f).SetEase(Ease.OutBack);
        // The chain fades in over 0.1s, holds for comboShowTime, then fades out over 0.1s. After
        // that it zeroes the count and hides the panel, so the whole window is about 1.7s.
        ComboTextP2.DOFade(1f, 0.1f).OnComplete(() =>
            ComboTextP2.DOFade(0, 0.1f).SetDelay(comboShowTime).OnComplete(
                () =>
                {
                    _comboCountP2 = 0;
                    ComboTextP2.transform.parent.gameObject.SetActive(false);
                }));
    }

    //p2 get hit, so p1 combo
    public void OnP2GetHit()
    {
        // Same steps as OnP1GetHit, applied to player one's counter and text.
        DOTween.Kill(ComboTextP1.transform);
        DOTween.Kill(ComboTextP1);
        if (ComboTextP1.transform.parent.gameObject.activeSelf)
            _comboCountP1 += 1;
        else
        {
            ComboTextP1.transform.parent.gameObject.SetActive(true);
            _comboCountP1 = 1;
        }
        var comboScale = 1f;
        if (_comboCountP1 > 10)
            comboScale = 2.5f;
        else if (_comboCountP1 > 6)
            comboScale = 2f;
        else if (_comboCountP1 > 4)
            comboScale = 1.5f;
        else comboScale = 1f + (_comboCountP1 - 1) / 3f * 0.5f;
        ComboTextP1.text = $"{_comboCountP1}";
        ComboTextP1.transform.localScale = Vector3.one * comboScale * 0.8f;
        ComboTextP1.transform.DOScale(comboScale, 0.3f).SetEase(Ease.OutBack);
        ComboTextP1.DOFade(1f, 0.1f).OnComplete(() =>
            ComboTextP1.DOFade(0, 0.1f).SetDelay(comboShowTime).OnComplete(
                () =>
                {
                    _comboCountP1 = 0;
                    ComboTextP1.transform.parent.gameObject.SetActive(false);
                }));
    }

    //player was wining, hadn't over since still had teammate in the trench
    public void ActShowNewEnemy()
    {
        startShowDeadOne = false;
        StartCoroutine(PlayShowNewEnemy());
    }

    IEnumerator PlayShowNewEnemy()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        // Waits one frame per pass until another caller raises the flag.
        while (!startShowDeadOne)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        SingletonMono<InGameManager>.I.CreateNewNpcEnemy();
    }

    private IEnumerator PlayFightAct()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.FIGHT);
        fightImg.gameObject.SetActive(true);
        // Resetting the scale to zero each time makes the tween always grow from nothing.
        fightImg.transform.localScale = Vector3.zero;
        fightImg.DOScale(1f, 0.2f);
        yield return new WaitForSeconds(1f);
        fightImg.gameObject.SetActive(false);
    }

    public void ExcuteFightFX()
    {
        StartCoroutine(PlayFightAct());
    }

    public void ActEndFight(bool isPlayerWin)
    {
        startShowDeadOne = false;
        // The menu button stays hidden for the rest of the match; nothing in this class shows it
        // again.
        menuBtn.SetActive(false);

        // Both branches pan the camera to each side for 3s, in opposite order, before moving on.
        if (isPlayerWin)
            StartCoroutine(PlayEndFightAct());
        else
            StartCoroutine(PlayRewardAct());
    }

    IEnumerator PlayEndFightAct()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        yield return new WaitForSeconds(3f);
        SingletonMono<CameraFxHandle>.I.ShowP1();
        yield return new WaitForSeconds(3f);

        // The tutorial check runs first, so a won tutorial leaves to the main menu even in
        // tournament mode.
        if (SingletonMono<GameManager>.I.IsTutorialMatch)
        {
            SingletonMono<GameManager>.I.IsTutorialMatch = false;
            SingletonMono<GameManager>.I.ClearToMainMenu();
            SingletonMono<InGameManager>.I.ChangeScene();
        }
        else if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
        {
            SingletonMono<GameManager>.I.NeedShowRating = true;
            // Reports GameManager.isWin rather than this method's isPlayerWin argument.
            Singleton<TournamentManager>.I.PlayerEndGame(SingletonMono<GameManager>.I.isWin);
            SingletonMono<GameManager>.I.ClearToTournament();
            SingletonMono<InGameManager>.I.ChangeScene();
        }
        else
        {
            ViewManager.SwitchView(ViewIndex.RewardView);
        }
    }

    IEnumerator PlayRewardAct()
    {
        SingletonMono<CameraFxHandle>.I.ShowP1();
        yield return new WaitForSeconds(3f);
        SingletonMono<CameraFxHandle>.I.ShowP2();
        yield return new WaitForSeconds(3f);

        // A lost tutorial ends the tutorial too, so the next match is not treated as one.
        SingletonMono<GameManager>.I.IsTutorialMatch = false;
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TOURNAMENT)
            ViewManager.SwitchView(ViewIndex.TournamentRewardView);
        else
            ViewManager.SwitchView(ViewIndex.RewardView);
    }

    public void ExcuteReadyFX()
    {
        StartCoroutine(PlayReadyAct());
    }

    public void ExcuteLoseFX()
    {
        StartCoroutine(PlayLoseAct());
    }
}
