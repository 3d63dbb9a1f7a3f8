// Stand-in for the Unity player's loop (no such public class in Unity): holds the scene's objects and
// runs frames in Unity's order: Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys,
// scene loads. The console player and the tests call Frame/Run; Reset clears everything for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static bool buildingAsset;
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        /// <summary>Runs before each frame's scripts (input edges).</summary>
        public static event Action BeforeFrame;

        internal static void Register(GameObject go) => sceneObjects.Add(go);

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return null;
            try
            {
                object r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // Update and LateUpdate included. Unity does this only for Start and some event
                // messages, and reports an error for an Update written as a coroutine.
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                return null;
            }
        }

        /// <summary>Tests set this so a script's exception fails the test instead of only being logged.</summary>
        public static bool RethrowExceptions;

        internal static void Send(GameObject go, string method, object value)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed) Call(c, method, value);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabledFlag && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.awoken) Awaken(c);
                else if (c is Behaviour b && b.enabledFlag && !c.destroyed) Call(c, "OnEnable");
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelfFlag) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelfFlag) Deactivate(t.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c is Behaviour b && b.enabledFlag && c.awoken && !c.destroyed) Call(c, "OnDisable");
            }
        }

        internal static void EnableChanged(Behaviour b, bool value) => Call(b, value ? "OnEnable" : "OnDisable");

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now) { go.activeSelfFlag = true; Deactivate(go); }
            else if (!wasActive && now) Activate(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            owner.coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (!endOfFrame && !(co.waitFor is WaitForEndOfFrame) && co.frame == Time.frameCount) return false;
            switch (co.waitFor)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.waitUntil;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame;
            }
        }

        // Runs the coroutine until its next yield.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Finish(co);
                    Debug.LogException(ex);
                    if (RethrowExceptions) throw;
                    return;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                if (y is CustomYieldInstruction cy)
                {
                    if (!cy.keepWaiting) continue;
                    co.stack.Push(cy);
                    co.waitFor = null;
                    return;
                }
                co.waitFor = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
            Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Behaviours<MonoBehaviour>(false))
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (co.done) continue;
                    // A yielded CustomYieldInstruction sits on the stack: polling it is a MoveNext.
                    if (co.stack.Peek() is CustomYieldInstruction cy)
                    {
                        if (endOfFrame || cy.keepWaiting) continue;
                        co.stack.Pop();
                        Step(co);
                    }
                    else if (Ready(co, endOfFrame)) Step(co);
                }
        }

        static List<T> Behaviours<T>(bool enabledOnly) where T : Behaviour
        {
            var list = new List<T>();
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T b && !c.destroyed && c.awoken && (!enabledOnly || b.enabledFlag)) list.Add(b);
            }
            return list;
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.Advance();
            BeforeFrame?.Invoke();
            foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); Guard(a); }
            foreach (MonoBehaviour mb in Behaviours<MonoBehaviour>(true))
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            foreach (Behaviour b in Behaviours<Behaviour>(true))
                if (!b.destroyed && b.isActiveAndEnabled && (!(b is MonoBehaviour m) || m.started)) Call(b, "Update");
            ResumeCoroutines(false);
            RunInvokes();
            foreach (Behaviour b in Behaviours<Behaviour>(true))
                if (!b.destroyed && b.isActiveAndEnabled && (!(b is MonoBehaviour m) || m.started)) Call(b, "LateUpdate");
            ResumeCoroutines(true);
            foreach (Action a in endOfFrame.ToArray()) { endOfFrame.Remove(a); Guard(a); }
            RunDestroys();
        }

        // An exception in a script is logged and the frame goes on, as in Unity's player.
        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                if (RethrowExceptions) throw;
            }
        }

        /// <summary>Runs frames for that much game time (unscaled: frames, not timeScale, measure it).</summary>
        public static void Run(float seconds)
        {
            float until = Time.unscaledTime + seconds - 1e-4f;
            do Frame(); while (Time.unscaledTime < until);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours<MonoBehaviour>(false))
                foreach (var inv in mb.invokes.ToArray())
                {
                    if (inv.at > Time.time || mb.destroyed || !mb.invokes.Contains(inv)) continue;
                    mb.invokes.Remove(inv);
                    Call(mb, inv.method);
                }
        }

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            foreach (var d in pendingDestroy.ToArray())
            {
                if (d.at > Time.time) continue;
                pendingDestroy.Remove(d);
                if (d.obj) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // Passing a Transform destroys its whole GameObject here, whereas Unity refuses to
            // destroy a Transform component on its own and logs an error.
            if (obj is Transform) obj = ((Transform)obj).gameObject;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabledFlag && c.awoken && c.go.activeInHierarchy) Call(c, "OnDisable");
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            sceneObjects.Remove(go);
        }

        /// <summary>Destroys what is not DontDestroyOnLoad (a scene change).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
        }

        /// <summary>Destroys every object and starts time from zero (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            sceneObjects.Clear();
            pendingDestroy.Clear();
            endOfFrame.Clear();
            nextFrame.Clear();
            Time.ResetClock();
            SceneManager.ResetScenes();
            Resources.ClearCache();
        }
    }
}
