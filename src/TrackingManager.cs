using System.Collections.Generic;
using RalraLia.Analytics;

/// <summary>
/// Hands every event to each analytics tracker.
/// </summary>
public class TrackingManager : SingletonMono<TrackingManager>
{
    private readonly List<IAnalytics> trackers = new List<IAnalytics> { new FacebookTracker(), new FirebaseTracker() };

    private void Awake()
    {
        foreach (IAnalytics tracker in trackers)
        {
            tracker.Init();
        }
    }

    private void OnApplicationPause(bool paused)
    {
        foreach (IAnalytics tracker in trackers)
        {
            tracker.ApplicationOnPause(paused);
        }
    }

    public void TrackEvent(string eventName)
    {
        foreach (IAnalytics tracker in trackers)
        {
            tracker.TrackEvent(eventName);
        }
    }

    public void TrackEvent(string eventName, string paramName, string paramValue)
    {
        TrackEvent(eventName, new Dictionary<string, object> { { paramName, paramValue } });
    }

    public void TrackEvent(string eventName, Dictionary<string, object> parameters)
    {
        foreach (IAnalytics tracker in trackers)
        {
            tracker.TrackEvent(eventName, parameters);
        }
    }
}

// GameDataManager writes `using RalraLia.Tracking;`; most callers name no namespace, so the class is global.
namespace RalraLia.Tracking
{
}
