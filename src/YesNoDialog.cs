/*
 * Shows a message with yes and no buttons and runs the caller's action for the button pressed,
 * after hiding the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class YesNoDialog : BaseDialog
{
    public Text msg;

    private Action OnYesOption;
    private Action OnNoOption;

    /// <summary>
    /// dialogParams must be a YesNoDialogParams: the as cast gives null for any other type, and
    /// reading msg from it then throws.
    /// </summary>
    public override void Setup(DialogParams dialogParams)
    {
        YesNoDialogParams yesNoDialogParams = dialogParams as YesNoDialogParams;
        msg.text = yesNoDialogParams.msg;
        OnYesOption = yesNoDialogParams.OnYesOption;
        OnNoOption = yesNoDialogParams.OnNoOption;
    }

    public void OnYes()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        // Hides the dialog before the action runs; a null action is skipped.
        DialogManager.Hide();
        if (OnYesOption != null)
            OnYesOption();
    }

    public void OnNo()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
        if (OnNoOption != null)
            OnNoOption();
    }

    public void OnYesButtonClicked()
    {
        OnYes();
    }

    public void OnNoButtonClicked()
    {
        OnNo();
    }
}
