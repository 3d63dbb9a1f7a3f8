/*
 * Common base for dialogs: it caches the Content child's RectTransform on Awake and gives
 * subclasses empty hooks for setup and for walking in and out.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseDialog : CachedMonoBehaviour
{
    public DialogIndex dialogID;
    public List<Texture2D> texturesUnloadWhenDestroy;
    protected RectTransform ContentRect;

    private void Awake()
    {
        ContentRect = transform_.Find("Content").GetComponent<RectTransform>();
    }

    public virtual void WalkIn() { }
    public virtual void WalkOut() { }

    public void OnBack()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        DialogManager.Hide();
    }

    /// <summary>
    /// Subclasses override this to read dialogParams; the base version does nothing.
    /// </summary>
    public virtual void Setup(DialogParams dialogParams)
    {
    
    }
}
