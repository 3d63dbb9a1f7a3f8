/*
 * Runs a lucky-spin wheel screen where the player can spin for free every 900 seconds, for 30 zeni
 * while that cooldown runs, for diamonds, or by watching a rewarded video. Every spin path sets
 * isSpinning and calls StartReward, which draws a weighted reward and tweens RotateObject to its
 * sector. When the tween finishes, CasinoReward may offer to double the prize with an ad, and
 * GetCasinoReward then grants it and clears isSpinning. The static rewards array and
 * necessaryCharacterIndex are read by Setup, StartReward and the grant step, so they must be
 * filled before any of these run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ease = DG.Tweening.Ease;

public partial class CasinoView : View
{
    private const int PriceSpin = 10;
    /// <summary>
    /// Exclusive upper bound of the random roll in StartReward; each entry's chance uses the same
    /// units, so a chance of 5000 is a 5% share.
    /// </summary>
    private const int SummonPoint = 100000;

    public Sprite[] RewardImageSprites;

    public Text zenie;
    public Text diamond;

    public GameObject RotateObject;

    public Image[] RewardImages;
    public Text[] RewardTexts;
    public Button FreeButton;
    public Button BuyButton;
    public Button AdsButton;

    public Text FreeText;
    public Text FreeCooldownText;
    public Text ZeniText;

    public Text BuyText;
    public Text AdsText;

    /// <summary>
    /// Set when a spin begins and cleared only in GetCasinoReward; it blocks the three spin entry
    /// points and disables their buttons in UpdateUI.
    /// </summary>
    private bool isSpinning = false;

    /// <summary>
    /// Index into configFighter.records for the FIGHTER reward; it is reset to -1 after that
    /// fighter is unlocked.
    /// </summary>
    private int necessaryCharacterIndex = -1;
    private class RewardEntry
    {
        public CasinoRewardType type;
        public int amount;
        public int chance;
        public RewardEntry(CasinoRewardType _type, int _amount, int _chance)
        {
            type = _type;
            amount = _amount;
            chance = _chance;
        }
    }

    /// <summary>
    /// Static, so the reward list is shared by all instances and survives disabling; it is set to
    /// null after a fighter unlock so it gets rebuilt.
    /// </summary>
    static RewardEntry[] rewards = null;
    static string[] charactersName = { "Ultra Instinct Goku", "Boss9", "FU"};
    private void TrackCasino(string SpinType)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Type"] = SpinType;
        SingletonMono<TrackingManager>.I.TrackEvent("USE_CASINO", parameters);
    }
    private void OnEnable()
    {
        GetRewardsData();
        // Paired with the unregister in OnDisable so the ads callback never fires on a disabled
        // view.
        SingletonMono<AdsManager>.I.RegisterAdsAvailableCallback(OnAdsAvailableChanged);
        // 900 seconds is the free-spin cooldown; if saveData is still null, the countdown
        // coroutine waits for it instead.
        if (SingletonMono<DataManager>.I.saveData != null && (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds >= 900)
        {
            FreeText.gameObject.SetActive(true);
            FreeCooldownText.gameObject.SetActive(false);
            ZeniText.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CasinoCountdown());
        }

    }

    private void OnDisable()
    {
        SingletonMono<AdsManager>.I.UnRegisterAdsAvailableCallback(OnAdsAvailableChanged);
    }

    public override void Setup(ViewParams viewParams)
    {
        // RewardImages and RewardTexts must have at least rewards.Length entries, because slot i
        // of the wheel shows rewards[i].
        for (int i = 0; i<rewards.Length;i++)
        {
            if (rewards[i].type == CasinoRewardType.FIGHTER)
            {
                // The first charactersName entry swaps in the "SSj7" avatar in place of the
                // record's own image.
                if (ConfigDataManager.configFighter.records[necessaryCharacterIndex].name == charactersName[0])
                {
                    RewardImages[i].sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", "SSj7"));
                }
                else
                {
                    RewardImages[i].sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", ConfigDataManager.configFighter.records[necessaryCharacterIndex].image));
                }

                RewardImages[i].rectTransform.anchoredPosition = new Vector2(0f, -50f);
                RewardImages[i].rectTransform.sizeDelta = new Vector2(80f, 80f);
                RewardTexts[i].text = string.Empty;

            }
            else
            {
                // RewardImageSprites is indexed by the enum's integer value, so its order must
                // follow CasinoRewardType.
                RewardImages[i].sprite = RewardImageSprites[(int)rewards[i].type];
                RewardImages[i].rectTransform.anchoredPosition = new Vector2(0f, -40f);
                RewardImages[i].rectTransform.sizeDelta = new Vector2(60f, 60f);
                RewardTexts[i].text = rewards[i].amount.ToString();
            }
            RewardImages[i].preserveAspect = rewards[i].type == CasinoRewardType.DIAMOND;
        }

        BuyText.text = "x" + PriceSpin;
        UpdateUI();
    }

    private void UpdateUI()
    {
        zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
        diamond.text = SingletonMono<DataManager>.I.diamond.ToString();

        BuyButton.interactable = !isSpinning;
        AdsButton.interactable = !isSpinning;
        FreeButton.interactable = !isSpinning;

        // A grayscale material marks the ads button when no video is ready; the button stays
        // interactable.
        AdsButton.image.material = SingletonMono<AdsManager>.I.IsVideoAvaiable() ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }

    private IEnumerator CasinoCountdown()
    {
        FreeText.gameObject.SetActive(false);
        FreeCooldownText.gameObject.SetActive(true);
        ZeniText.gameObject.SetActive(true);

        yield return new WaitUntil(() => SingletonMono<DataManager>.I.saveData != null);
        double timeRemain = 0;

        // timeRemain starts at 0, so the body runs at least once; the loop ends on the first tick
        // after the 900 seconds have passed, e.g. last free spin 840 s ago gives 60 and shows
        // "00:01:00".
        while (timeRemain >= 0)
        {
            timeRemain = 900 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
            FreeCooldownText.text = string.Format("Free on {0}", GetStringTimeCountDown((int)timeRemain));
            yield return new WaitForSeconds(1f);
        }
        yield return null;

        FreeText.gameObject.SetActive(true);
        FreeCooldownText.gameObject.SetActive(false);
        ZeniText.gameObject.SetActive(false);

        UpdateUI();
    }


    /// <summary>
    /// Splits whole seconds into h:m:s, e.g. 3725 gives 1, 2, 5 and "01:02:05".
    /// </summary>
    private string GetStringTimeCountDown(int _time)
    {
        int seconds = _time % 60;
        int minutes = _time / 60 % 60;
        int hours = _time / 3600;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    public void FreeSpin()
    {
        if (isSpinning)
            return;
        
        // While the cooldown runs, the button becomes a paid spin costing 30 zeni; with less zeni
        // it returns without any message.
        if (900d - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds > 0)
        {
            if (SingletonMono<DataManager>.I.zeni >= 30)
            {
                SingletonMono<DataManager>.I.SpendZeni(30);
                isSpinning = true;
                StartReward(SpinType.ZenniSpin);
                UpdateUI();
                SingletonMono<DataManager>.I.SaveGameData();
            }
            return;
        }

        isSpinning = true;
        StartReward(SpinType.FreeSpin);
        UpdateUI();
        // The timestamp is written before the countdown starts, so its first tick computes about
        // 900 remaining.
        SingletonMono<DataManager>.I.saveData.lastFreeCasino = DateTimeHelper.GetTimeNow();
        StartCoroutine(CasinoCountdown());
        SingletonMono<DataManager>.I.SaveGameData();
    }
    public void BuySpin()
    {
        if (isSpinning)
            return;

        // Diamonds are spent only after this check passes, so a refused spin costs nothing.
        if (SingletonMono<DataManager>.I.diamond < PriceSpin)
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "You don't have enough resources to spin!!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
            return;
        }
        isSpinning = true;
        SingletonMono<DataManager>.I.SpendDiamond(PriceSpin);
        StartReward(SpinType.DiamondSpin);

        UpdateUI();
    }
    public void AdsSpin()
    {
        if (isSpinning)
            return;

        // Spins from ads are refused once rewardVideoView reaches 20, even if a video is ready.
        if (!SingletonMono<AdsManager>.I.IsVideoAvaiable() || SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20)
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
            return;
        }

        MessageWithOptionDialogParams dialogParam = new MessageWithOptionDialogParams();
        dialogParam.isWatchAds = true;
        dialogParam.msg = string.Format("Watch ads video to spin casion for free!!");
        dialogParam.option = "Watch";
        dialogParam.defaultOption = "Back";
        dialogParam.OnBackButton = delegate
        {
        };
        dialogParam.OnOptionButton = delegate
        {
            // isSpinning is set only once the player accepts, so choosing Back leaves the view
            // free to spin again.
            isSpinning = true;
            SingletonMono<AdsManager>.I.ShowVideo(OnAdsVideoEnd);
        };
        DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParam);

    }

    private void OnAdsAvailableChanged(bool available)
    {
        UpdateUI();
    }

    private void OnAdsVideoEnd(AdsManager.AdsVideoEndError err)
    {
        // The spin is granted whatever err holds, and the ad view is counted each time.
        Singleton<GameDataManager>.I.WatchAds("CASINO");
        SingletonMono<DataManager>.I.ViewRewaredAds();
        StartReward(SpinType.VideoSpin);
        UpdateUI();
    }

    private enum SpinType
    {
        FreeSpin, DiamondSpin, VideoSpin, ZenniSpin
    }
    private void StartReward(SpinType spinType)
    {
        TrackCasino(spinType.ToString());
        int rewardId = 0;
        // Weighted draw: subtract each chance from the roll until one exceeds it, e.g. chances
        // 50000, 30000, 20000 and roll 65000 give 15000 after the first entry, which selects index
        // 1; if the chances sum below the roll, the last index wins.
        int rand = UnityEngine.Random.Range(0, SummonPoint);
        for (int i = 0; i < rewards.Length; i++)
        {
            rewardId = i;
            if (rand < rewards[i].chance)
            {
                break;
            }
            else
            {
                rand -= rewards[i].chance;
            }
        }

        // Each reward index maps to a 45-degree sector; integer Range gives an offset of -10..9
        // and 12..17 full turns, e.g. index 2, offset 5, 15 turns gives rot = -(-90 + 5 + 5400) =
        // -5315.
        float z = -rewardId * 45;
        float randomRotate = UnityEngine.Random.Range(-10, 10);
        int randomSpin = UnityEngine.Random.Range(12, 18);
        var rot = -(z + randomRotate + 360 * randomSpin);
        
        var t = 5.5f;
        
        var r = RotateObject.transform.rotation;
        Ease[] easeList = {Ease.OutSine, Ease.OutQuad, Ease.OutCubic, Ease.OutQuart, Ease.OutQuint, Ease.OutExpo, Ease.OutCirc};
        

        // Tweens for 5.5 seconds with an easing drawn at random; rewardId is captured by the
        // completion callback, which starts the reward step.
        DOTween.To(() => RotateObject.transform.rotation, x => RotateObject.transform.rotation = x, new Vector3(r.x, r.y, rot), t)
            .SetEase(easeList[UnityEngine.Random.Range(0, easeList.Length)])
            .OnComplete(() => { StartCoroutine(CasinoReward(rewards[rewardId].type, rewards[rewardId].amount)); });
        // Runs on every spin start, whatever the spin type.
        SingletonMono<DataManager>.I.UpdateDailyMission((int)DailyTaskType.VIDEO_ADS, 1);
    }

    public void GetCasinoReward(CasinoRewardType type, int amount)
    {
        MessageDialogParams param = new MessageDialogParams();
        if (type == CasinoRewardType.ZENIE)
        {
            SingletonMono<DataManager>.I.AddZeni(amount);
            param.msg = string.Format("Congratulations! You get {0} Zeni from Lucky Spin!!", amount);
        }
        else if (type == CasinoRewardType.DIAMOND)
        {
            SingletonMono<DataManager>.I.AddDiamond(amount);
            param.msg = string.Format("Congratulations! You get {0} Diamond from Lucky Spin!!", amount);
        }
        else if (type == CasinoRewardType.FIGHTER)
        {
            // The fighter is unlocked at a zeni cost of 0, then the index and rewards are cleared
            // and rebuilt, and Setup refreshes the wheel for the new set.
            SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ZENIE, 0, ConfigDataManager.configFighter.records[necessaryCharacterIndex].name);
            param.msg = string.Format("Congratulations! You unlock {0}!!",ConfigDataManager.configFighter.records[necessaryCharacterIndex].display_name);
            necessaryCharacterIndex = -1;
            rewards = null;

            GetRewardsData();
            Setup(null);
        }
        DialogManager.Show(DialogIndex.MessageDialog, param);
        // Clearing isSpinning here is what re-enables spinning after every path, including the
        // doubled-ad path.
        isSpinning = false;
        UpdateUI();
    }

    private IEnumerator CasinoReward(CasinoRewardType type, int amount)
    {
        yield return new WaitForSeconds(0.5f);
        // The offer to double is skipped for fighters and when no video is ready or 20 views are
        // already recorded.
        if (type != CasinoRewardType.FIGHTER &&
            SingletonMono<DataManager>.I.saveData.rewardVideoView < 20 && SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            MessageWithOptionDialogParams dialogParam = new MessageWithOptionDialogParams();
            dialogParam.isWatchAds = true;
            // Any type other than ZENIE is labelled "Diamond".
            dialogParam.msg = string.Format("Watch ads to x2 your reward ({0} {1})!!", amount * 2, type == CasinoRewardType.ZENIE ? "Zeni" : "Diamond");
            dialogParam.option = "Watch";
            dialogParam.defaultOption = "Claim";
            dialogParam.OnBackButton = delegate
            {
                GetCasinoReward(type, amount);
            };
            dialogParam.OnOptionButton = delegate
            {
                SingletonMono<AdsManager>.I.ShowVideo(delegate (AdsManager.AdsVideoEndError error)
                {
                    int x2 = 1;
                    // Only a video that ends with error None doubles the amount; otherwise the
                    // base amount is still granted and the view is still recorded.
                    if (error == AdsManager.AdsVideoEndError.None)
                    {
                        Singleton<GameDataManager>.I.WatchAds("CASINO_REWARD");
                        x2 = 2;
                    }
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    GetCasinoReward(type, amount * x2);
                });
            };
            DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParam);
        }
        else
        {
            GetCasinoReward(type, amount);
        }
    }

    public override bool PreWalkIn()
    {
        // Shows the shop 2D UI before the base walk-in logic runs.
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // Navigation back to MenuView happens inside the loading-view callback, after the
        // transition starts.
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, null);
        });
    }
}
