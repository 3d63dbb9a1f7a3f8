/*
 * Fades in a loading screen, and once the fade ends it may show an interstitial ad, then loads the
 * battle scene asynchronously while updating a progress bar and percentage text. The callback
 * passed to EnterBattle runs right after that coroutine starts, not after the scene has loaded.
 * HideLoadBattle fades out and then deactivates the object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadBattle : MonoBehaviour
{

    public CanvasGroup canv;
    public Text progressTx;

    public Image ProgressImage;
    public Image LoadingImage;

    public void EnterBattle(System.Action _callback)
    {
        SingletonMono<AdsManager>.I.HideBanner();
        gameObject.SetActive(true);
        LoadingImage.DOFade(1, 0.3f);
        canv.DOFade(1, 0.3f).OnComplete(() =>
        {
            StartCoroutine(LoadBattleScene());
            _callback();
        });



    }

    public void HideLoadBattle()
    {
        LoadingImage.DOFade(0, 0.3f);
        canv.DOFade(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    private void OnEnable()
    {

        progressTx.text = "Loading... " + 0 + "%";
        ProgressImage.fillAmount = 0;

    }

    private IEnumerator LoadBattleScene()
    {
        // Players without the remove-ads pack get an interstitial about half the time; either way,
        // loading waits until no interstitial is showing.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") && Random.Range(0, 100) < 50)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
        yield return new WaitUntil(() => !SingletonMono<AdsManager>.I.IsShowInterstitial());

        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(SceneIndex.Battle);
        int progressPercent = 0;
        while (progressPercent < 100f)
        {
            progressPercent = (int)(loadOperation.progress * 100f);
            ProgressImage.fillAmount = progressPercent / 100f;
            progressTx.text = string.Format("Loading... {0}%", progressPercent);
            yield return null;
        }
    }
}
