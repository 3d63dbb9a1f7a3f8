// Stand-in for the Facebook SDK (Facebook.Unity.FB): counts as initialized from the start; app events are
// written to the log (Debug.Log) instead of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized
        {
            get { return true; }
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string text = "Facebook: event " + logEvent;
            if (valueToSum.HasValue)
            {
                text += " value=" + valueToSum.Value;
            }
            if (parameters != null)
            {
                text += " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
            }
            Debug.Log(text);
        }
    }
}
