/*
 * Follows the same fade-then-load flow as the battle loader but takes any scene index and shows no
 * ad first. ShowBackground fades in, then starts loading. The loop turns the operation's 0–1
 * progress into a whole percent, so 0.456 becomes 45.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadMainMenu : MonoBehaviour
{

    public CanvasGroup canv;
    public Text progressTx;

    public Image ProgressImage;
    public Image LoadingImage;

    public void ShowBackground(int _insceneIndex)
    {

        gameObject.SetActive(true);
        LoadingImage.DOFade(1, 0.3f);
        canv.DOFade(1, 0.3f).OnComplete(() =>
        {

            StartCoroutine(LoadScene(_insceneIndex));
        });



    }

    public void HideBackground()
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

    private IEnumerator LoadScene(int _index)
    {
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(_index);
        int progressPercent = 0;
        while (progressPercent < 100f)
        {
            progressPercent = (int)(loadOperation.progress * 100f);
            ProgressImage.fillAmount = progressPercent / 100f;
            progressTx.text = string.Format("Loading... {0}%", progressPercent);
            yield return null;
        }
        // Once the load finishes, banners return for every scene except battle, which EnterBattle
        // hides them for.
        if (_index != SceneIndex.Battle)
        {
            SingletonMono<AdsManager>.I.ShowBanner();
        }
    }


}
