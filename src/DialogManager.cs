/*
 * Keeps a stack of pooled popup dialogs in which only the top one is current and can be closed.
 * Prefabs are spawned by name from the "DialogManager" spawn pool and parented under this object.
 * Static methods route every call to the singleton instance I. ShowDialog pushes a dialog and
 * walks it in. HideAndRunCallback walks out and despawns the top dialog, frees its listed
 * textures, then walks the one beneath back in before running an optional callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
using PathologicalGames;

public class DialogManager : SingletonMono<DialogManager>
{
    /// <summary>
    /// Maps each dialog ID to the pool prefab name that ShowDialog spawns; an ID with no entry
    /// makes the lookup throw.
    /// </summary>
    private Dictionary<DialogIndex, string> _viewPrefabName;
    /// <summary>
    /// Open dialogs in the order they were shown; the last entry is always the one on top.
    /// </summary>
    private List<BaseDialog> _listDialogShowing;
    /// <summary>
    /// The top of _listDialogShowing, or null when nothing is open; only this dialog may be hidden.
    /// </summary>
    private BaseDialog _currentDialog;
    private SpawnPool _dialogPool;



    /// <summary>
    /// InitDialog runs one frame late, so a Show or Hide call before then finds _dialogPool and the
    /// lists still null.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        InitDialog();
    }
    private void InitDialog()
    {
        _dialogPool = PathologicalGames.PoolManager.Pools["DialogManager"];
        _viewPrefabName = new Dictionary<DialogIndex, string>();
        _viewPrefabName[DialogIndex.MessageDialog] = "MessageDialog";
        _viewPrefabName[DialogIndex.ExitGameDialog] = "ExitGameDialog";
        _viewPrefabName[DialogIndex.DailyLoginDialog] = "DailyLoginDialog";
        _viewPrefabName[DialogIndex.BuyZeniDialog] = "BuyZeniDialog";
        _viewPrefabName[DialogIndex.MessageWithOptionDialog] = "MessageWithOptionDialog";
        _viewPrefabName[DialogIndex.BuyDiamondDialog] = "BuyDiamondDialog";
        _viewPrefabName[DialogIndex.BuyStarterPackDialog] = "BuyStarterPackDialog";
        _viewPrefabName[DialogIndex.BuyComboPack1Dialog] = "BuyComboPack1Dialog";
        _viewPrefabName[DialogIndex.BuyComboPack2Dialog] = "BuyComboPack2Dialog";
        _viewPrefabName[DialogIndex.YesNoDialog] = "YesNoDialog";
        _viewPrefabName[DialogIndex.BoosterDialog] = "BoosterDialog";
        _viewPrefabName[DialogIndex.AchievementDialog] = "AchievementDialog";
        _viewPrefabName[DialogIndex.BuyFighterPack1Dialog] = "BuyFighterPack1Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack2Dialog] = "BuyFighterPack2Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack3Dialog] = "BuyFighterPack3Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack4Dialog] = "BuyFighterPack4Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack50Dialog] = "BuyFighterPack50Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPackAllDialog] = "BuyFighterPackAllDialog";
        _viewPrefabName[DialogIndex.RatingDialog] = "RatingDialog";
        _viewPrefabName[DialogIndex.GiftCodeDialog] = "GiftCodeDialog";
        _viewPrefabName[DialogIndex.NoelPackDialog] = "NoelPackDialog";
        _viewPrefabName[DialogIndex.NoelGiftDialog] = "NoelGiftDialog";
        _viewPrefabName[DialogIndex.BoosterDialogAfterBuyIAP] = "BoosterDialogAfterBuyIAP";
        _viewPrefabName[DialogIndex.DailyRewardDialog] = "DailyRewardDialog";
        _viewPrefabName[DialogIndex.HelpDialog] = "HelpDialog";
        _viewPrefabName[DialogIndex.ShowIAPCharacterDialog] = "ShowIAPCharacterDialog";
        _viewPrefabName[DialogIndex.BuyFighterPack5Dialog] = "BuyFighterPack5Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack6Dialog] = "BuyFighterPack6Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack7Dialog] = "BuyFighterPack7Dialog";
        _viewPrefabName[DialogIndex.BuyFighterPack8Dialog] = "BuyFighterPack8Dialog";
        _viewPrefabName[DialogIndex.PremiumVersionDialog] = "PremiumVersionDialog";
        _viewPrefabName[DialogIndex.BuyFighterDialog] = "BuyFighterDialog";
        _viewPrefabName[DialogIndex.BuyDiamondPackDialog] = "BuyDiamondPackDialog";
        _viewPrefabName[DialogIndex.BuyZenniPackDialog] = "BuyZenniPackDialog";
        _viewPrefabName[DialogIndex.PackLockedDialog] = "PackLockedDialog";
        _listDialogShowing = new List<BaseDialog>();
        _currentDialog = null;
    }

    public static void Show(DialogIndex dialogID)
    {
        Show(dialogID, null);
    }

    public static void Show(DialogIndex dialogID, DialogParams @params)
    {
        I.ShowDialog(dialogID, @params);
    }

    private void ShowDialog(DialogIndex dialogID, DialogParams @params)
    {
        BaseDialog dialog = _dialogPool.Spawn(_viewPrefabName[dialogID]).GetComponent<BaseDialog>();
        if (dialog == null)
        {
            Debug.LogError("View prefab not found " + dialogID);
            return;
        }
        dialog.transform_.SetParent(gameObject.transform);
        dialog.transform_.localScale = Vector3.one;
        dialog.transform_.localPosition = Vector3.zero;
        dialog.dialogID = dialogID;
        dialog.Setup(@params);
        dialog.transform.SetAsLastSibling();
        _listDialogShowing.Add(dialog);
        _currentDialog = dialog;
        // The coroutine is started by name, so renaming ExecuteWalkIn breaks this call without a
        // compile error.
        StartCoroutine("ExecuteWalkIn");
    }

    public static void Hide()
    {
        HideAndRun(I._currentDialog, null);
    }

    

    public static void Hide(BaseDialog dialog)
    {
        HideAndRun(dialog, null);
    }

    public static void HideAndRun(BaseDialog dialog, System.Action callback)
    {
        I.HideAndRunCallback(dialog, callback);
    }

    /// <summary>
    /// Example: with [A, B] open, hiding B walks B out, despawns it and walks A back in; hiding A
    /// instead only logs errors and leaves both open, and the callback does not run.
    /// </summary>
    void HideAndRunCallback(BaseDialog dialog, System.Action callback)
    {
		if (dialog == null) {
			return;
		}
        if (dialog != _currentDialog)
        {
            Debug.LogError("[DialogManager] Hide wrong dialog!!!");
            Debug.LogError("Current dialog: " + (_currentDialog != null ? _currentDialog.dialogID : DialogIndex.None));
            Debug.LogError("Hide dialog: " + dialog.dialogID);
            return;
        }
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so WalkOut is called
        // now, while _currentDialog is still the dialog being hidden.
        StartCoroutine(ExecuteWalkOut());
        _listDialogShowing.Remove(dialog);
        if(_dialogPool.IsSpawned(dialog.gameObject.transform)) 
            _dialogPool.Despawn(dialog.gameObject.transform);
        Resources.UnloadUnusedAssets();
        // _currentDialog has not been reassigned yet, so these are the closing dialog's textures.
        if (_currentDialog != null)
        {
            for (int i = 0; i < _currentDialog.texturesUnloadWhenDestroy.Count; i++)
            {
                if (_currentDialog.texturesUnloadWhenDestroy[i] != null)
                {
                    Resources.UnloadAsset(_currentDialog.texturesUnloadWhenDestroy[i]);
                }
            }
            Resources.UnloadUnusedAssets();
        }
        // The dialog beneath becomes current again and replays its walk-in.
        if (_listDialogShowing.Count > 0)
        {
            _currentDialog = _listDialogShowing[_listDialogShowing.Count - 1];
            StartCoroutine("ExecuteWalkIn");
        }
        else
        {
            _currentDialog = null;
        }
        // The callback runs only after _currentDialog points to the new top, so code in it that
        // calls Show or Hide sees the updated stack.
        if (callback != null)
        {
            callback();
        }
    }

    public static BaseDialog CurrentDialog()
    {
        return I._currentDialog;
    }

    /// <summary>
    /// Each of these coroutines ends right after its call, so neither one waits for the walk-in or
    /// walk-out animation to finish.
    /// </summary>
    IEnumerator ExecuteWalkIn()
    {
        if (_currentDialog != null)
        {
            _currentDialog.WalkIn();   
        }
        yield break;
    }

    IEnumerator ExecuteWalkOut()
    {
        if (_currentDialog != null)
        {
            _currentDialog.WalkOut();
        }
        yield break;
    }
}
