// Stand-in for the tween library (DG.Tweening): tweens advanced once a frame by EngineHost.RunFrames, after LateUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InCubic, OutCubic, InBack, OutBack }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal Action onComplete;

        // Advances by dt; true once finished.
        internal abstract bool Step(float dt);
        internal void Done() { if (onComplete != null) EngineHost.Safe(onComplete); }
    }

    public class Tweener : Tween
    {
        internal float duration, elapsed;
        internal Func<Action<float>> start;
        Action<float> m_Set;

        internal override bool Step(float dt)
        {
            m_Set ??= start();
            elapsed = Math.Min(elapsed + dt, duration);
            m_Set(Eval(duration > 0 ? elapsed / duration : 1));
            return elapsed >= duration;
        }

        float Eval(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t--; return t * t * t + 1;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t--; return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> m_Items = new List<Tween>();
        int m_Index;

        public Sequence Append(Tween t)
        {
            DOTween.s_Tweens.Remove(t);
            m_Items.Add(t);
            return this;
        }

        internal override bool Step(float dt)
        {
            // When an item finishes, its leftover time is dropped, and the next item gets a zero
            // step that frame. A DOTween Sequence runs on one timeline, so the overshoot would
            // carry into the next item.
            for (; m_Index < m_Items.Count; m_Index++, dt = 0)
            {
                if (!m_Items[m_Index].Step(dt)) return false;
                m_Items[m_Index].Done();
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence(), null);
        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration) =>
            Make(null, duration, () => p => setter(startValue + (endValue - startValue) * p));

        internal static T Add<T>(T t, UnityEngine.Object target) where T : Tween
        {
            t.target = target;
            s_Tweens.Add(t);
            return t;
        }

        // The start value is taken when the tween first runs.
        internal static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> start) =>
            Add(new Tweener { duration = duration, start = start }, target);

        internal static void Tick()
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(t)) continue;
                bool fin = false;
                if (t.target is not null && !t.target || !EngineHost.Safe(() => fin = t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)))
                    s_Tweens.Remove(t);
                else if (fin) { s_Tweens.Remove(t); t.Done(); }
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The flag is ignored, and every tween is still removed once it completes; in DOTween,
        /// autoKill false keeps a finished tween alive so it can be replayed.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween => t;
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Make(target, duration, () => { var a = target.alpha; return p => target.alpha = a + (endValue - a) * p; });
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () => { var a = target.localScale; return p => target.localScale = a + (endValue - a) * p; });
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () => { var a = target.position; return p => target.position = a + (endValue - a) * p; });
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                var a = target.localPosition.y;
                return p => { var v = target.localPosition; v.y = a + (endValue - a) * p; target.localPosition = v; };
            });

        public static void Kill(this Tween t) => DOTween.s_Tweens.Remove(t);

        // Kills the component's tweens without completing them.
        public static int DOKill(this Component target) => DOTween.s_Tweens.RemoveAll(t => ReferenceEquals(t.target, target));
    }
}
