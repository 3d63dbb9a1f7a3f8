using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens one view at a time and remembers the ones before it. A view's prefab is Resources
/// "Views/" + its ViewIndex name; a view is made once and kept, hidden, while another is open.
/// </summary>
public class ViewManager : SingletonMono<ViewManager>
{
    public ViewIndex currentViewIndex = ViewIndex.None;
    private View currentView;
    private readonly Dictionary<ViewIndex, View> views = new Dictionary<ViewIndex, View>();
    private readonly List<ViewIndex> history = new List<ViewIndex>();

    public static void SwitchView(ViewIndex viewIndex, Action callback = null)
    {
        I.StartCoroutine(I.Switch(viewIndex, null, callback, true));
    }

    public static void SwitchPrevious(ViewParams viewParams = null, Action callback = null)
    {
        ViewIndex previous = GetPreviousView();
        if (previous == ViewIndex.None)
        {
            return;
        }
        I.history.RemoveAt(I.history.Count - 1);
        I.StartCoroutine(I.Switch(previous, viewParams, callback, false));
    }

    public static void BackEmptyWithView(ViewIndex viewIndex, ViewParams viewParams = null, Action callback = null)
    {
        I.history.Clear();
        I.StartCoroutine(I.Switch(viewIndex, viewParams, callback, false));
    }

    public static void RefreshView()
    {
        if (I.currentView != null)
        {
            I.currentView.Refresh();
        }
    }

    public static ViewIndex GetPreviousView()
    {
        return I.history.Count > 0 ? I.history[I.history.Count - 1] : ViewIndex.None;
    }

    private IEnumerator Switch(ViewIndex viewIndex, ViewParams viewParams, Action callback, bool remember)
    {
        View old = currentView;
        if (old != null)
        {
            if (!old.PreWalkOut())
            {
                yield break;
            }
            float walkOut = old.WalkOut();
            if (walkOut > 0)
            {
                yield return new WaitForSeconds(walkOut);
            }
            old.WalkedOut();
            if (remember)
            {
                history.Add(currentViewIndex);
            }
            old.gameObject.SetActive(false);
        }

        View view;
        if (views.TryGetValue(viewIndex, out view) && view != null)
        {
            view.gameObject.SetActive(true);
        }
        else
        {
            GameObject prefab = Resources.Load<GameObject>("Views/" + viewIndex);
            if (prefab == null)
            {
                Debug.LogError("View prefab not found " + viewIndex);
                yield break;
            }
            view = Instantiate(prefab, transform).GetComponent<View>();
            view.name = prefab.name;
            view.viewID = viewIndex;
            views[viewIndex] = view;
        }
        view.transform.SetAsLastSibling();
        currentView = view;
        currentViewIndex = viewIndex;
        view.Setup(viewParams);
        if (view.PreWalkIn())
        {
            float walkIn = view.WalkIn();
            if (walkIn > 0)
            {
                yield return new WaitForSeconds(walkIn);
            }
            view.WalkedIn();
        }
        if (callback != null)
        {
            callback();
        }
    }
}
