/*
 * Builds the end-of-match screen for tournament play and sends the player on from it. Setup hides
 * the in-game GUI, then fills in the round, the diamond count and a win or lose title. It shows
 * the two revive buttons only after a loss when no revive has been used, and wires one click
 * handler to each button. Continuing reports the result to TournamentManager and changes scene,
 * while reviving costs either a rewarded video or 5 diamonds before InGameManager.Reborn runs.
 * While the view is enabled, an ads-availability callback greys out the video button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentRewardView : View
{
    public Button TournamentButton, RebornAdsButton, RebornDiamondButton;
    public Text RoundText, DiamondText, TitleText;

    private void OnDisable()
    {
        SingletonMono<AdsManager>.I.UnRegisterAdsAvailableCallback(OnAdsAvailableChange);
    }

    private void OnEnable()
    {
        SingletonMono<AdsManager>.I.RegisterAdsAvailableCallback(OnAdsAvailableChange);
    }

    public override void Setup(ViewParams viewParams)
    {
        SingletonMono<InGameGUI>.I.HideAll();
        // GetRound is zero-based for display, so round 0 shows as "Tournament Round 1".
        RoundText.text = string.Format("Tournament Round {0}", Singleton<TournamentManager>.I.GetRound() + 1);
        DiamondText.text = SingletonMono<DataManager>.I.diamond.ToString();

        TitleText.text = SingletonMono<GameManager>.I.isWin ? "YOU WIN" : "YOU LOSE";
        // Revive is offered only on a loss while RebornCounter is below 1; a win, or a counter of
        // 1 or more, hides both buttons.
        if (!SingletonMono<GameManager>.I.isWin && SingletonMono<InGameManager>.I.RebornCounter < 1)
        {
            RebornAdsButton.gameObject.SetActive(true);
            RebornDiamondButton.gameObject.SetActive(true);
        }
        else
        {
            RebornAdsButton.gameObject.SetActive(false);
            RebornDiamondButton.gameObject.SetActive(false);
        }

        // Clearing listeners first means repeated Setup calls leave one handler per button instead
        // of stacking them, so one click fires one action.
        TournamentButton.onClick.RemoveAllListeners();
        TournamentButton.onClick.AddListener(() =>
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            OnTournament();
        });
        RebornAdsButton.onClick.RemoveAllListeners();
        RebornAdsButton.onClick.AddListener(() =>
        {
            OnReborn();
        });
        RebornDiamondButton.onClick.RemoveAllListeners();
        RebornDiamondButton.onClick.AddListener(() =>
        {
            OnRebornDiamond();
        });

        // Sets the video button's grey state from current availability at once rather than waiting
        // for the callback; the argument is not read.
        OnAdsAvailableChange(false);
    }

    private void OnTournament()
    {
        // The result is read from GameManager.isWin and reported before ClearToTournament runs.
        Singleton<TournamentManager>.I.PlayerEndGame(SingletonMono<GameManager>.I.isWin);
        SingletonMono<GameManager>.I.ClearToTournament();
        SingletonMono<InGameManager>.I.ChangeScene();
        // The interstitial is skipped when the ad-removal pack has been bought.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads"))
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
    }

    public override void WalkedIn()
    {
        // On entry an interstitial shows only for a win without the ad-removal pack.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") && SingletonMono<GameManager>.I.isWin)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
        base.WalkedIn();
    }

    public void OnReborn()
    {
        // Rewarded video is refused once the saved view count reaches 20 or no video is ready; the
        // player sees a message and the screen stays as it is.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20 || !SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            var messageParams = new MessageDialogParams();
            messageParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageParams);
            return;
        }

        // The view switches to EmptyView before the video starts; the callback then either revives
        // the player or ends the match through OnTournament.
        ViewManager.SwitchView(ViewIndex.EmptyView);
        var result = SingletonMono<AdsManager>.I.ShowVideo(
            (status)=>
            {
                // Only a status of None counts as a completed video that earns the reward; any
                // other status is treated as giving up.
                if (status == AdsManager.AdsVideoEndError.None)
                {//success
                    Singleton<GameDataManager>.I.WatchAds("REBORN");
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.VIDEO_ADS, 1);

                    SingletonMono<InGameManager>.I.Reborn(0.2f);
                }
                else
                {
                    OnTournament();
                }
            } 
        );

        // A false result from ShowVideo means no video started, so the message dialog is shown
        // instead.
        if (!result)
        {
            var messageParams = new MessageDialogParams();
            messageParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageParams);
            return;
        }
    }

    /// <summary>
    /// The bool passed in is ignored; availability is queried again, and a null material restores
    /// the button's normal look.
    /// </summary>
    private void OnAdsAvailableChange(bool success)
    {
        var isAvailable = SingletonMono<AdsManager>.I.IsVideoAvaiable();
        RebornAdsButton.GetComponent<Button>().image.material = isAvailable ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }

    public void OnRebornDiamond()
    {
        // At least 5 diamonds are needed: with 4, the message shows and nothing is spent; with 5,
        // the balance drops to 0 and the revive goes ahead.
        if (SingletonMono<DataManager>.I.diamond < 5)
        {
            var messageParams = new MessageDialogParams();
            messageParams.msg = "Don't have enought diamond!!";
            DialogManager.Show(DialogIndex.MessageDialog, messageParams);
            return;
        }

        SingletonMono<DataManager>.I.SpendDiamond(5);
        ViewManager.SwitchView(ViewIndex.EmptyView);
        SingletonMono<InGameManager>.I.Reborn(0.5f);
    }
}
