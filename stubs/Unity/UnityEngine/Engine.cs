// Stand-in for Unity's engine services (UnityEngine): Time over game time, Application, Debug (standard
// error), Input (keys the player presses), Screen, PlayerPrefs (one JSON file under GAME_DATA_DIR),
// JsonUtility, and the asset and renderer types the game holds, with no rendering or sound.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            // Each frame here lasts exactly 1/targetFrameRate seconds, or 1/30 s when no rate is
            // set (a rate of 60 gives about 0.0167 s), whereas Unity measures how long each frame
            // really took.
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            unscaledDeltaTime = 1f / fps;
            deltaTime = unscaledDeltaTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            frameCount++;
        }

        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }


    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool hasQuit { get; private set; }

        public static void Quit()
        {
            // Unity closes the player here; this stub only logs and sets hasQuit, so the game
            // keeps running.
            Debug.Log("Application.Quit");
            hasQuit = true;
        }

        /// <summary>
        /// Only logged here; Unity opens the address in the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception e) => Write(LogType.Exception, e);
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyCode> toPress = new List<KeyCode>(), toRelease = new List<KeyCode>();

        static Input()
        {
            EngineLoop.BeforeFrame += () =>
            {
                down.Clear(); up.Clear();
                foreach (KeyCode k in toRelease) { held.Remove(k); up.Add(k); }
                toRelease.Clear();
                foreach (KeyCode k in toPress) { held.Add(k); down.Add(k); toRelease.Add(k); }
                toPress.Clear();
            };
        }

        /// <summary>Stand-in extra: the key goes down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => toPress.Add(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        internal static string Folder => Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d != "" ? d : Directory.GetCurrentDirectory();
        static string FilePath => Path.Combine(Folder, "playerprefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
                }
                return values;
            }
        }

        /// <summary>
        /// Every write is saved to the file at once here; Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) ? Convert.ToInt32(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) ? Convert.ToString(v) : defaultValue;

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        /// <summary>Stand-in extra: forget what was read, so the next call reads the file again (a restart).</summary>
        public static void Reload() => values = null;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new UnityContractResolver() };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        // Unity's serializer: public fields and [SerializeField] private ones, no properties.
        class UnityContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<System.Reflection.MemberInfo>();
                foreach (var f in objectType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized) members.Add(f);
                return members;
            }
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }

    // Assets: named placeholders, no pixels or samples.
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        public Rect rect;
        public float pixelsPerUnit = 100;
    }
    public class Material : Object
    {
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public void SetTextureOffset(string n, Vector2 v) { if (n == "_MainTex") mainTextureOffset = v; }
    }
    public class AudioClip : Object
    {
        public float length = 1;
    }
    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unity's IsAlive stays true after Stop while emitted particles still live; here it only
        /// mirrors isPlaying.
        /// </summary>
        public bool IsAlive() => isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after a non-looping clip would have ended, unlike Unity, where it
        /// turns false when playback finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// Returns the default matrix and ignores its arguments, unlike Unity, which builds the
        /// translation, rotation and scale matrix.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4();
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
