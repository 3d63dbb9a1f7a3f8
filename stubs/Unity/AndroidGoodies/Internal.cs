// Stand-in for the Android Goodies plug-in's helpers (BravoMex.AndroidGoodies.Internal): this is not Android,
// so the checks say so, Java calls answer the type's default and intents go nowhere. The JSON and time
// helpers do their plain work.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoMex.AndroidGoodies.Internal
{
    public static class AGUtils
    {
        public static AndroidJavaObject Activity
        {
            get { return null; }
        }

        public static bool IsNotAndroidCheck()
        {
            return true;
        }

        public static bool HasSystemFeature(string feature)
        {
            return false;
        }

        public static void StartActivity(AndroidJavaObject intent)
        {
        }

        public static void StartActivityWithChooser(AndroidJavaObject intent, string chooserTitle)
        {
        }
    }

    public static class AGSystemService
    {
        public static AndroidJavaObject WifiService
        {
            get { return null; }
        }
    }

    public static class AGFileUtils
    {
        public static Texture2D ImageUriToTexture2D(string uri)
        {
            return null;
        }
    }

    public static class Check
    {
        public static bool IsSdkGreaterOrEqual(int version)
        {
            // With SDK_INT fixed at 0 in this stub, this is true only for a version of 0 or below.
            return AGDeviceInfo.SDK_INT >= version;
        }
    }

    public static class R
    {
        public static int GetAppDrawableId(string name)
        {
            return 0;
        }
    }

    public static class GoodiesSceneHelper
    {
        public static void Queue(Action action)
        {
            // Runs the action at once on the calling thread, whereas the plug-in's helper queues
            // it to run later on Unity's main thread.
            action();
        }
    }

    public static class AndroidUri
    {
        public static AndroidJavaObject Parse(string uri)
        {
            return new AndroidJavaObject("android.net.Uri", uri);
        }
    }

    public class AndroidIntent
    {
        public AndroidJavaObject AJO { get; private set; }

        public AndroidIntent()
        {
            AJO = new AndroidJavaObject("android.content.Intent");
        }

        public AndroidIntent(string action)
        {
            AJO = new AndroidJavaObject("android.content.Intent", action);
        }

        public AndroidIntent SetAction(string action)
        {
            AJO.CallAJO("setAction", action);
            return this;
        }

        public AndroidIntent SetType(string type)
        {
            AJO.CallAJO("setType", type);
            return this;
        }

        public AndroidIntent SetData(AndroidJavaObject uri)
        {
            AJO.CallAJO("setData", uri);
            return this;
        }

        public AndroidIntent PutExtra(string name, AndroidJavaObject value)
        {
            AJO.CallAJO("putExtra", name, value);
            return this;
        }
    }

    public static class JsonUtils
    {
        public static string GetStr(Dictionary<string, object> json, string key)
        {
            object value;
            return json.TryGetValue(key, out value) ? value as string : null;
        }
    }

    public static class CommonUtils
    {
        public static DateTime DateTimeFromMillisSinceEpoch(long millis)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(millis).UtcDateTime;
        }
    }

    public static class AndroidGoodiesExtensions
    {
        public static AndroidJavaObject CallAJO(this AndroidJavaObject ajo, string methodName, params object[] args)
        {
            return ajo?.Call<AndroidJavaObject>(methodName, args);
        }

        public static string CallStr(this AndroidJavaObject ajo, string methodName, params object[] args)
        {
            return ajo?.Call<string>(methodName, args);
        }

        public static int CallInt(this AndroidJavaObject ajo, string methodName, params object[] args)
        {
            return ajo == null ? 0 : ajo.Call<int>(methodName, args);
        }

        public static long CallLong(this AndroidJavaObject ajo, string methodName, params object[] args)
        {
            return ajo == null ? 0 : ajo.Call<long>(methodName, args);
        }

        public static bool CallBool(this AndroidJavaObject ajo, string methodName, params object[] args)
        {
            return ajo != null && ajo.Call<bool>(methodName, args);
        }

        public static string JavaToString(this AndroidJavaObject ajo)
        {
            return ajo?.Call<string>("toString");
        }

        public static AndroidJavaObject Texture2DToAndroidBitmap(this Texture2D texture)
        {
            return null;
        }
    }
}
