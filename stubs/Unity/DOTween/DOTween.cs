// Stand-in for DOTween (DG.Tweening): the DOTween class; a hidden MonoBehaviour advances every tween by game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            // All three arguments are ignored here, while DOTween applies them as its recycling,
            // safe-mode and logging settings.
            EnsureDriver();
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                // Only the tween's target is compared, since these tweens have no id, while
                // DOTween's Kill matches either a target or an id.
                if (t.active && Equals(t.target, targetOrId))
                {
                    Stop(t, complete);
                    killed++;
                }
            }
            return killed;
        }

        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Add(null, duration, () =>
            {
                Vector3 from = getter().eulerAngles;
                return p => setter(Quaternion.Euler(from + (endValue - from) * p));
            });
        }

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return Add(target, duration, () =>
            {
                float from = get();
                return p => set(from + (endValue - from) * p);
            });
        }

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            EnsureDriver();
            Tweener t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    continue;
                }
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.active = false;
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay)
                {
                    continue;
                }
                float progress = t.duration <= 0f ? 1f : Math.Min(1f, (t.elapsed - t.delay) / t.duration);
                t.Goto(progress);
                if (progress >= 1f)
                {
                    Stop(t, false);
                    t.onComplete?.Invoke();
                }
            }
        }

        private static void Stop(Tween t, bool complete)
        {
            t.active = false;
            tweens.Remove(t);
            if (complete)
            {
                t.Goto(1f);
                t.onComplete?.Invoke();
            }
        }

        private static void EnsureDriver()
        {
            if (driver == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
