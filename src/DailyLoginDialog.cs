/*
 * A daily login popup that adds 15 zeni whenever Setup is called; OK only closes it.
 */
using DG.Tweening;

public class DailyLoginDialog : BaseDialog
{
	public override void Setup(DialogParams dialogParams)
	{
		SingletonMono<DataManager>.I.AddZeni(15);
	}

	public void OnOK()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}
}
