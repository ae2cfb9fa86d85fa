// Stand-in for DOTween (DG.Tweening): tweens run over the stand-in engine's frames (EngineHost.OnFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Imitates a small part of DOTween: four eases, two loop types (the library also has many more
    /// eases and LoopType.Incremental), scale and UI colour tweens, sequences, and kills by target.
    /// Every tween is advanced by the engine host's OnFrame event rather than by the library's own
    /// updater, and all are dropped when the host's OnReset event fires.
    /// </summary>
    public enum Ease { Linear, OutQuad, InOutBack, InOutElastic }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    /// <summary>
    /// A running tween. Its start value is taken on its first frame; it ends at its target, then calls
    /// OnComplete. A tween whose target is destroyed stops. Loops of -1 run until killed.
    /// </summary>
    public class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed, nested;
        internal Action startup;
        internal Action<float> apply;
        bool started;
        float elapsed;

        /// <summary>Advances by dt; returns the time left over past the end, or -1 while running.</summary>
        internal virtual float Advance(float dt)
        {
            if (!started) { started = true; startup?.Invoke(); }
            elapsed += dt;
            if (duration <= 0 || (loops >= 0 && elapsed >= duration * loops))
            {
                apply?.Invoke(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                return duration <= 0 ? elapsed : elapsed - duration * loops;
            }
            int loop = (int)(elapsed / duration);
            float t = elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply?.Invoke(DOTween.Evaluate(ease, t));
            return -1;
        }

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (complete) { apply?.Invoke(1f); onComplete?.Invoke(); }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Plays its appended tweens and callbacks one after another.</summary>
    public class Sequence : Tween
    {
        readonly Queue<object> items = new Queue<object>();

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Enqueue(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Enqueue(callback);
            return this;
        }

        /// <summary>
        /// Unlike DOTween, where a whole sequence can loop and be eased, this override ignores the
        /// sequence's own loops and ease. It runs each item once and carries leftover time into the
        /// next item.
        /// </summary>
        internal override float Advance(float dt)
        {
            while (items.Count > 0)
            {
                if (items.Peek() is TweenCallback callback) { items.Dequeue(); callback(); continue; }
                var t = (Tween)items.Peek();
                if (t.killed || t.TargetDestroyed) { killed = true; return -1; }
                dt = t.Advance(dt);
                if (dt < 0) return -1;
                items.Dequeue();
                t.onComplete?.Invoke();
            }
            return dt;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.OnFrame += Update;
            EngineHost.OnReset += () => tweens.Clear();
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.nested) { tweens.Remove(t); continue; }
                if (t.TargetDestroyed) { t.killed = true; tweens.Remove(t); continue; }
                float left;
                // Safe mode: a tween whose target or property cannot be reached (e.g. a null target) is killed.
                try { left = t.Advance(dt); } catch (NullReferenceException) { t.killed = true; tweens.Remove(t); continue; }
                if (left < 0) continue;
                tweens.Remove(t);
                if (t.killed) continue;
                t.killed = true;
                t.onComplete?.Invoke();
            }
        }

        /// <summary>Kills the running tweens of the target; returns how many.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (!t.killed && !t.nested && Equals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    return t < 0.5f
                        ? (2 * t) * (2 * t) * ((s + 1) * 2 * t - s) / 2
                        : ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    const float c = 2 * Mathf.PI / 4.5f;
                    return t < 0.5f
                        ? -(Mathf.Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * c)) / 2
                        : Mathf.Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * c) / 2 + 1;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To<V>(object target, Func<V> get, Action<V> set, Func<V, V, float, V> lerp, V end, float duration)
        {
            var t = new Tweener { target = target, duration = duration };
            V start = default;
            t.startup = () => start = get();
            t.apply = p => set(lerp(start, end, p));
            return DOTween.Add(t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, () => target.localScale, v => target.localScale = v, Vector3.LerpUnclamped, endValue, duration);

        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration) =>
            To(target, () => target.color, v => target.color = v, Color.LerpUnclamped, endValue, duration);

        /// <summary>Adds its change to the colour, so it blends with other colour tweens on the target.</summary>
        public static Tweener DOBlendableColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            var t = new Tweener { target = target, duration = duration };
            Color start = default, last = default;
            t.startup = () => start = last = target.color;
            t.apply = p =>
            {
                var v = Color.LerpUnclamped(start, endValue, p);
                target.color += v - last;
                last = v;
            };
            return DOTween.Add(t);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
