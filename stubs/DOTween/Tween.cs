// Stand-in for DOTween (DG.Tweening): tweens, their settings and the list that runs them on the engine loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InQuart,
        InOutCubic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true;

        internal Func<Action<float>> m_Startup;
        private Action<float> m_Apply;
        private float m_Elapsed;

        // startup reads the start value when the tween begins (after its delay) and returns the
        // setter that takes the eased position, 0 at the start value and 1 at the end value.
        internal Tween(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            m_Startup = startup;
            DOTween.s_Tweens.Add(this);
        }

        public void Kill()
        {
            active = false;
        }

        // Puts the target back at the value the tween started from, as at its first frame.
        public void Rewind()
        {
            if (active && m_Apply != null)
            {
                m_Apply(0f);
            }
            m_Elapsed = 0f;
        }

        internal void Update(float deltaTime)
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            if (!ReferenceEquals(unityTarget, null) && !unityTarget)
            {
                // The target was destroyed: the tween dies quietly, as in DOTween's safe mode.
                active = false;
                return;
            }
            if (delay > 0)
            {
                delay -= deltaTime;
                if (delay > 0)
                {
                    return;
                }
                deltaTime = -delay;
                delay = 0;
            }
            if (m_Apply == null)
            {
                m_Apply = m_Startup();
            }
            m_Elapsed += deltaTime;

            bool complete = loops >= 0 && (duration <= 0 || m_Elapsed >= duration * loops);
            int cycle;
            float position;
            if (complete)
            {
                cycle = Math.Max(loops, 1) - 1;
                position = 1f;
            }
            else
            {
                cycle = duration > 0 ? (int)(m_Elapsed / duration) : 0;
                position = duration > 0 ? (m_Elapsed - cycle * duration) / duration : 1f;
            }
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                position = 1f - position;
            }
            m_Apply(Evaluate(ease, position));

            if (complete)
            {
                active = false;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.InOutCubic:
                    if (t < 0.5f)
                    {
                        return 4f * t * t * t;
                    }
                    float f = -2f * t + 2f;
                    return 1f - f * f * f / 2f;
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Action<float>> startup)
            : base(target, duration, startup)
        {
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.onStep += Update;
        }

        private static void Update(float stepTime)
        {
            // Tweens run on scaled time, as DOTween's default update does. Tweens made during this
            // update (e.g. in OnComplete) start on the next one.
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.active)
                {
                    tween.Update(Time.deltaTime);
                }
            }
            s_Tweens.RemoveAll(t => !t.active);
        }

        internal static int Kill(object target)
        {
            int count = 0;
            foreach (Tween tween in s_Tweens)
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    tween.active = false;
                    count++;
                }
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // loops is the number of cycles, -1 for ever; a Yoyo cycle runs backwards every second time.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
