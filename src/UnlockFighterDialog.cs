/// <summary>
/// Shows a dialog that offers an ad to unlock a fighter. Pressing Watch does nothing unless a video
/// is available, and the ad watch is recorded only when the video ends with no error.
/// </summary>
internal sealed class UnlockFighterDialog
{
    internal string fighterName;
    internal int price;

    internal void ShowUnlockDialog()
    {
        MessageWithOptionDialogParams pars = new MessageWithOptionDialogParams();
        pars.isWatchAds = true;
        pars.option = "Watch";
        pars.defaultOption = "Back";
        pars.OnOptionButton = () =>
        {
            if (!SingletonMono<AdsManager>.I.IsVideoAvaiable())
                return;

            SingletonMono<AdsManager>.I.ShowVideo(error =>
            {
                if (error == AdsManager.AdsVideoEndError.None)
                {
                    Singleton<GameDataManager>.I.WatchAds("UNLOCK_CHARACTER");
                }
            });
        };
        pars.msg = "Watch ads to unlock fighter!!";
        DialogManager.Show(DialogIndex.MessageWithOptionDialog, pars);
    }
}
