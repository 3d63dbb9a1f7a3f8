using System;

/// <summary>
/// Opens one view at a time and remembers the ones before it.
/// </summary>
public class ViewManager : SingletonMono<ViewManager>
{
    public ViewIndex currentViewIndex;

    public static void SwitchView(ViewIndex viewIndex, Action callback = null)
    {
        throw new NotImplementedException();
    }

    public static void SwitchPrevious(ViewParams viewParams = null, Action callback = null)
    {
        throw new NotImplementedException();
    }

    public static void BackEmptyWithView(ViewIndex viewIndex, ViewParams viewParams = null, Action callback = null)
    {
        throw new NotImplementedException();
    }

    public static void RefreshView()
    {
        throw new NotImplementedException();
    }

    public static ViewIndex GetPreviousView()
    {
        throw new NotImplementedException();
    }
}
