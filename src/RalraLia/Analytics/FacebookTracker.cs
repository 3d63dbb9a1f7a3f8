/*
 * Two IAnalytics implementations. FacebookTracker logs events through FB.LogAppEvent and calls
 * FB.ActivateApp on Init and on resume, but only once the Facebook SDK reports it is initialized.
 * FirebaseTracker's Init checks Firebase dependencies asynchronously and, when they are available,
 * stores the default FirebaseApp and logs a login event. Its other methods return early while app
 * is still null.
 */
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using System.Collections.Generic;

namespace RalraLia.Analytics
{
    public class FacebookTracker : IAnalytics
    {
        public void TrackEvent(string eventName, Dictionary<string, object> parameters)
        {
            // Passes null as the value to sum, so only the name and parameters are logged.
            FB.LogAppEvent(eventName, null, parameters);
        }

        private static void OnIntegratedFacebook()
        {
            FB.ActivateApp();
        }

        public void ApplicationOnPause(bool Paused)
        {
            // Only a resume (Paused false) reaches ActivateApp.
            if (Paused)
            {
                return;
            }

            if (!FB.IsInitialized)
            {
                return;
            }

            FB.ActivateApp();
        }

        public void TrackEvent(string eventName)
        {
            FB.LogAppEvent(eventName);
        }

        public void Init()
        {
            if (!FB.IsInitialized)
            {
                return;
            }

            FB.ActivateApp();
        }
    }

    public class FirebaseTracker : IAnalytics
    {
        /// <summary>
        /// Assigned inside the ContinueWith continuation, so it stays null until the dependency
        /// check finishes and succeeds.
        /// </summary>
        private FirebaseApp app;

        public void TrackEvent(string eventName)
        {
            if (app == null)
            {
                return;
            }
        }

        public void TrackEvent(string eventName, Dictionary<string, object> parameters)
        {
            if (app == null)
            {
                return;
            }
        }

        public void ApplicationOnPause(bool Paused)
        {
            if (app == null)
            {
                return;
            }
        }

        public void Init()
        {
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
                {
                    // task.Result rethrows as an AggregateException if the dependency check itself
                    // faulted.
                    var depStatus = task.Result;
                    // On any status other than Available, app stays null, so the tracker's other
                    // methods keep returning early.
                    if (depStatus != DependencyStatus.Available)
                    {
                        return;
                    }

                    app = FirebaseApp.DefaultInstance;
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
                }
            );
        }
    }
}
