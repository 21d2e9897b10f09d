// Stand-in for DOTween (DG.Tweening), a third-party tween library: a small replacement whose tweens
// advance once a frame on UnityEngine.Host.Frame (scaled time, or unscaled with SetUpdate(true)), ease,
// loop and complete; a tween whose target was destroyed is dropped silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        InBack,
        OutBack,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal object target;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal bool nested;   // appended to a Sequence, which drives it from then on

        /// <summary>
        /// Stops the tween where it is; with complete true it first jumps to the end and runs OnComplete.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete && !completed && loops >= 0 && !TargetDestroyed())
            {
                Goto(FullDuration);
            }
            killed = true;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal bool TargetDestroyed()
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>
        /// Puts the tween at `time` seconds after its start (start values are read on the first call)
        /// and runs OnComplete once the end is reached.
        /// </summary>
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool end = time >= FullDuration;
            float position;
            if (end)
            {
                position = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f;
            }
            else if (duration <= 0f)
            {
                position = 1f;
            }
            else
            {
                int loop = (int)(time / duration);
                float local = (time - loop * duration) / duration;
                position = loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - local : local;
            }
            Apply(position);
            if (end && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        protected abstract void Startup();

        // position: 0..1 within the current loop, before easing.
        protected abstract void Apply(float position);
    }

    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> setter;

        internal Tweener(object target, float duration, Action startup, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
        }

        protected override void Startup()
        {
            startup?.Invoke();
        }

        protected override void Apply(float position)
        {
            setter(Evaluate(easeType, position));
        }

        private static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// Plays appended tweens one after another on its own clock.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            if (t == null)
            {
                return this;
            }
            t.nested = true;
            children.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.loops < 0 ? t.duration : t.FullDuration;
            return this;
        }

        protected override void Startup()
        {
        }

        protected override void Apply(float position)
        {
            float time = position * duration;
            foreach (KeyValuePair<float, Tween> child in children.ToArray())
            {
                Tween t = child.Value;
                if (t.killed)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.killed = true;
                    continue;
                }
                if (time >= child.Key || t.started)
                {
                    t.Goto(Math.Min(Math.Max(time - child.Key, 0f), t.FullDuration));
                }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();
        private static bool hooked;

        /// <summary>
        /// A tween of a plain value from startValue to endValue, reported through setter.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, null, p => setter(startValue + (endValue - startValue) * p)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Add(new Tweener(null, duration, () => from = getter(), p => setter(from + (endValue - from) * p)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                Host.Frame += Tick;
            }
            active.Add(tween);
            return tween;
        }

        /// <summary>
        /// Drops every tween without callbacks: for Host.Reset, so no tween outlives the world it moved.
        /// </summary>
        internal static void Clear()
        {
            foreach (Tween t in active)
            {
                t.killed = true;
            }
            active.Clear();
        }

        /// <summary>
        /// Kills the running tweens made on that target (DOKill); returns how many.
        /// </summary>
        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && !t.nested && !t.completed && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        private static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.nested || t.completed)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += t.isIndependentUpdate ? unscaledDeltaTime : deltaTime;
                try
                {
                    t.Goto(t.elapsed);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: the failing tween is dropped, the error logged, the frame goes on.
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            active.RemoveAll(t => t.killed || t.nested || t.completed);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Kept for callers; a finished tween is dropped from the frame loop either way (nothing here restarts one).
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>
        /// loops: how many times it plays (-1 endless); Yoyo plays every other loop backwards.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        /// <summary>
        /// isIndependentUpdate true: advances on unscaled time, so it runs while Time.timeScale is 0.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
