// Stand-in for DOTween (DG.Tweening): Tween/Tweener, Ease, LogBehaviour and the chained settings the game uses.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only eight Out eases. Their numbers differ from DOTween's Ease, which begins with Unset and
    /// Linear, so a cast int does not carry over.
    /// </summary>
    public enum Ease
    {
        OutSine,
        OutQuad,
        OutCubic,
        OutQuart,
        OutQuint,
        OutExpo,
        OutCirc,
        OutBack
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal Func<Action<float>> begin;
        internal Action<float> apply;

        internal void Goto(float progress)
        {
            if (apply == null)
            {
                apply = begin();
            }
            apply(EaseValue(ease, progress));
        }

        internal static float EaseValue(Ease ease, float p)
        {
            float q = 1f - p;
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(p * Math.PI / 2);
                case Ease.OutCubic:
                    return 1f - q * q * q;
                case Ease.OutQuart:
                    return 1f - q * q * q * q;
                case Ease.OutQuint:
                    return 1f - q * q * q * q * q;
                case Ease.OutExpo:
                    return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - q * q);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1f + q * q * (-(s + 1f) * q + s);
                default:
                    return 1f - q * q;
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }
}
