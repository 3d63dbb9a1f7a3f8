// Stand-in for Firebase (Firebase.FirebaseApp, Firebase.Analytics.FirebaseAnalytics): the dependency check
// completes at once as available; analytics events are written to the log (Debug.Log) instead of being sent.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";

        public static void LogEvent(string name)
        {
            Debug.Log("Firebase: event " + name);
        }
    }
}
