/*
 * Shows a character skin with a random idle animation and wires two buttons: one swaps to the pack
 * dialog from the parameters, the other hides the dialog and buys the pack at its index.
 */
using System;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class ShowIAPCharacterDialog : BaseDialog
{
    public SkeletonGraphic CharacterImage;
    public Button SalePackButton;
    public Button BuyButton;

    public override void Setup(DialogParams dialogParams)
    {
        var param = dialogParams as ShowIAPCharacterDialogParams;

        CharacterImage.Skeleton.SetSkin(param.SkinName);
        CharacterImage.Skeleton.SetSlotsToSetupPose();
        // Random.Range with ints excludes the maximum, so the looping animation is idle_1_1,
        // idle_2_1 or idle_3_1.
        CharacterImage.AnimationState.SetAnimation(0, string.Format("idle_{0}_1", UnityEngine.Random.Range(1, 4)), true);

        // Clearing first keeps repeated Setup calls from stacking handlers.
        SalePackButton.onClick.RemoveAllListeners();
        SalePackButton.onClick.AddListener(() => {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            DialogManager.Hide();
            DialogManager.Show(param.PackDialog);
        });

        BuyButton.onClick.RemoveAllListeners();
        BuyButton.onClick.AddListener(() => {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            DialogManager.Hide();
            SingletonMono<ShopManager>.I.BuyAGamePack(param.IAPIndex);
        });
    }
}
