// Stand-in for Unity's scene management (UnityEngine.SceneManagement): there are no scene files; the start
// registers, per build index, a builder that creates that scene's root objects. A load destroys what is not
// DontDestroyOnLoad, runs the builder, then raises sceneLoaded, at the end of the frame after the call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Stand-in extra: what each build index holds, set by the start.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        /// <summary>Stand-in extra: scene names by build index, set by the start.</summary>
        public static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        static Scene active = new Scene { buildIndex = -1, name = "" };
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int index) => LoadSceneAsync(index);
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            EngineLoop.nextFrame.Add(() =>
            {
                op.progress = 0.9f;
                EngineLoop.endOfFrame.Add(() => { Load(index); op.Finish(); });
            });
            return op;
        }

        /// <summary>Loads at once (the start uses it for the first scene).</summary>
        public static void Load(int index)
        {
            EngineLoop.UnloadScene();
            active = new Scene { buildIndex = index, name = names.TryGetValue(index, out string n) ? n : "Scene" + index };
            if (builders.TryGetValue(index, out Action build)) build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetScenes()
        {
            active = new Scene { buildIndex = -1, name = "" };
            sceneLoaded = null;
        }
    }
}
