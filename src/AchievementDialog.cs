/*
 * Shows the saved count of watched ads against a goal of 30, as a text label and a fill bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialog : BaseDialog
{
    public Text CurrentAdsWatched;
    public Image ProgressBar;

    public override void Setup(DialogParams dialogParams)
    {
        int totalAdsWatched = DataManager.I.saveData.totalAdsWatched;
        // Clamped so that 45 watched ads shows 30/30 and a full bar, which keeps fillAmount at
        // most 1.
        if (totalAdsWatched > 30)
        {
            totalAdsWatched = 30;
        }

        CurrentAdsWatched.text = string.Format("{0}/30", totalAdsWatched);
        ProgressBar.fillAmount = (float)totalAdsWatched / 30;
    }

    public void OnBack()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }
}
