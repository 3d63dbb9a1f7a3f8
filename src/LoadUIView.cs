/*
 * Fades an overlay in or out over 0.3 s and runs an optional callback once the fade completes.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoadUIView : MonoBehaviour
{
    public CanvasGroup canv;
    public void StartoadView( Action _callback = null)
    {
        gameObject.SetActive(true);
         
        canv.DOFade(1 , 0.3f).OnComplete(() => 
        { 
            if(_callback != null)
            {
                _callback();
            }
        });
    }

    public void EndLoadView( Action _callback = null)
    { 
        // The callback runs before deactivation, so it still sees the view active.
        canv.DOFade(0, 0.3f).OnComplete(() =>
        {
            if (_callback != null)
            {
                _callback();
            }
            gameObject.SetActive(false);
        });



    }
}
