// Stand-in for DOTween (not its code): tweens that move their value frame by frame on the player
// loop, with linear ease, loops (yoyo, -1 forever) and sequences.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum LoopType { Restart, Yoyo }

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal float m_duration, m_elapsed;
        internal int m_loops = 1;
        internal LoopType m_loopType;
        internal bool m_autoKill = true, m_complete, m_killed;

        internal Tween() { DOTween.s_active.Add(this); }

        internal virtual void Step(float dt) => GoTo(m_elapsed + dt);

        /// <summary>Applies the value at time t; past the last loop it completes.</summary>
        internal virtual void GoTo(float t)
        {
            m_elapsed = t;
            if (m_loops >= 0 && t >= m_duration * m_loops)
            {
                Apply(m_loopType == LoopType.Yoyo && m_loops % 2 == 0 ? 0 : 1);
                m_complete = true;
                if (m_autoKill) m_killed = true;
                return;
            }
            int pass = (int)(t / m_duration);
            float part = t / m_duration - pass;
            Apply(m_loopType == LoopType.Yoyo && pass % 2 == 1 ? 1 - part : part);
        }

        internal abstract void Apply(float progress);

        public int Loops() => m_loops;

        public void Complete()
        {
            if (m_complete) return;
            Apply(1);
            m_complete = true;
            if (m_autoKill) m_killed = true;
        }

        public void Kill(bool complete = false)
        {
            if (complete) Complete();
            m_killed = true;
        }
    }

    public class Tweener : Tween
    {
        readonly Action m_begin;
        readonly Action<float> m_apply;
        bool m_begun;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            m_duration = duration;
            m_begin = begin;
            m_apply = apply;
        }

        internal override void Apply(float progress)
        {
            if (!m_begun)
            {
                m_begun = true;
                m_begin?.Invoke();
            }
            m_apply(progress);
        }
    }

    /// <summary>Children play at their place on the sequence's timeline. The sequence starts at
    /// the first step after its creation and completes at the end of its last child, an empty one
    /// at once; once started it takes no more children.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> m_children = new List<(float, Tween)>();
        float m_end;
        bool m_started;

        internal Sequence() { }

        public Sequence Append(Tween t) => Insert(m_end, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            if (m_started || m_killed)
            {
                Debug.Log("DOTween: the sequence has started or is killed, it takes no more tweens");
                return this;
            }
            DOTween.s_active.Remove(t);
            m_children.Add((atPosition, t));
            m_end = Math.Max(m_end, atPosition + t.m_duration * Math.Max(t.m_loops, 1));
            return this;
        }

        /// <summary>
        /// A sequence here ignores its own loops and plays once up to m_end, whereas DOTween
        /// repeats a looped sequence.
        /// </summary>
        internal override void Step(float dt)
        {
            m_started = true;
            m_elapsed += dt;
            foreach (var (at, tween) in m_children.ToArray())
            {
                if (m_elapsed <= at) continue;
                tween.GoTo(m_elapsed - at);
                if (tween.m_complete) m_children.Remove((at, tween));
            }
            if (m_elapsed >= m_end)
            {
                m_complete = true;
                if (m_autoKill) m_killed = true;
            }
        }

        internal override void Apply(float progress) { }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_active = new List<Tween>();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => new Tweener(duration, null, p => setter(startValue + (endValue - startValue) * p));

        public static Sequence Sequence() => new Sequence();

        internal static void Step(float dt)
        {
            foreach (Tween t in s_active.ToArray())
            {
                if (!t.m_killed && !t.m_complete) t.Step(dt);
                if (t.m_killed) s_active.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored: every tween here moves linearly, while DOTween eases a tween with
        /// OutQuad unless told otherwise.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.m_loops = loops;
            t.m_loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.m_autoKill = autoKillOnCompletion;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.localScale, p => target.localScale = Vector3.Lerp(from, endValue, p));
        }
    }
}
