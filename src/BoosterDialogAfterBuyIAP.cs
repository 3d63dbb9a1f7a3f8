/*
 * Starts a match with all three boost flags on, without checking or spending any booster stock;
 * back only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterDialogAfterBuyIAP : BaseDialog {
    public override void Setup (DialogParams dialogParams) {
    }

    public void OnNext () {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		// The flags are set before OnPlay so the match starts with them.
		SingletonMono<GameManager>.I.BoostPower = true;
        SingletonMono<GameManager>.I.BoostHp = true;
        SingletonMono<GameManager>.I.BoostKi = true;
        SingletonMono<GameManager>.I.OnPlay ();
        DialogManager.Hide ();
    }

    public void OnBack () {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide ();
    }
}
