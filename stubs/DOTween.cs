// Stand-in for the DOTween library (DG.Tweening): called members only, own code; tweens run over the frames that the engine stand-in steps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, OutQuad }

    public abstract class Tween
    {
        internal object target;
        internal Action onUpdate, onComplete;
        internal Func<float, float> ease = DOTween.EaseOf(Ease.OutQuad);
        internal float elapsed, delay;
        internal bool started, killed, inSequence;

        internal Tween(object target)
        {
            this.target = target;
            DOTween.running.Add(this);
        }

        internal abstract float Duration { get; }
        internal abstract void Begin();
        internal abstract void Apply(float time);

        public void Kill(bool complete = false)
        {
            if (!killed && complete) Goto(Duration);
            killed = true;
        }

        // Advances a free-running tween by dt; true once it is finished or dead.
        internal bool Update(float dt)
        {
            elapsed += dt;
            if (!killed && elapsed >= delay) Goto(elapsed - delay);
            return killed;
        }

        // Shows the tween at local time t: start values on first call, apply, OnUpdate, OnComplete at the end.
        internal void Goto(float t)
        {
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            if (!started) { started = true; Begin(); }
            bool end = t >= Duration - 1e-4f;  // tolerates float sums of frame times
            Apply(end ? Duration : t);
            if (killed) return;
            onUpdate?.Invoke();
            if (end && !killed) { killed = true; onComplete?.Invoke(); }
        }
    }

    public class Tweener : Tween
    {
        internal Func<Action<float>> begin;  // reads start values, returns the setter of eased progress
        internal int pingPong;               // LeanTween: number of there-and-back loops
        readonly float duration;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> begin) : base(target)
        {
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Duration => pingPong > 0 ? duration * 2 * pingPong : duration;
        internal override void Begin() => apply = begin?.Invoke();

        internal override void Apply(float time)
        {
            float p = duration > 0 ? time / duration : 1f;
            if (pingPong > 0) { p %= 2f; if (p > 1f) p = 2f - p; }
            apply?.Invoke(ease(p));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float end, lastStart;

        internal Sequence() : base(null) { }

        internal override float Duration => end;
        internal override void Begin() { }

        internal override void Apply(float time)
        {
            foreach (var (at, tween) in items)
                if (!tween.killed && time >= at) tween.Goto(time - at);
        }

        // Like the real library, a sequence that has started running takes no more items.
        Sequence Add(float at, Tween t)
        {
            if (started) return this;
            t.inSequence = true;
            DOTween.running.Remove(t);
            items.Add((at, t));
            end = Math.Max(end, at + t.Duration);
            return this;
        }

        public Sequence Append(Tween t) { if (!started) lastStart = end; return Add(lastStart, t); }
        public Sequence Join(Tween t) => Add(lastStart, t);
        public Sequence AppendCallback(Action a) => started ? this : Add(end, new Tweener(null, 0f, null) { onComplete = a });
        public Sequence AppendInterval(float seconds) { if (!started) end += seconds; return this; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration) =>
            new Tweener(null, duration, () => k => setter(startValue + (endValue - startValue) * k));

        public static Sequence Sequence() => new Sequence();

        // Called by the engine stand-in once per frame; tweens started meanwhile wait for the next frame.
        internal static void Step(float dt)
        {
            foreach (Tween t in running.ToArray())
                if (!t.inSequence && t.Update(dt)) running.Remove(t);
        }

        internal static Func<float, float> EaseOf(Ease e) => e switch
        {
            Ease.Linear => p => p,
            Ease.InBack => p => p * p * (2.70158f * p - 1.70158f),
            _ => p => p * (2f - p),
        };
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, Action a) where T : Tween { t.onUpdate = a; return t; }
        public static T OnComplete<T>(this T t, Action a) where T : Tween { t.onComplete = a; return t; }
        public static T SetEase<T>(this T t, Ease e) where T : Tween { t.ease = DOTween.EaseOf(e); return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Mix(Vector3 a, Vector3 b, float k) => a + (b - a) * k;

        /// <summary>
        /// The snapping argument is ignored here, while DOTween rounds the position to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            new Tweener(t, duration, () => { Vector3 a = t.position; return k => t.position = Mix(a, endValue, k); });

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.localPosition; return k => t.localPosition = Mix(a, endValue, k); });

        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration) =>
            new Tweener(t, duration, () =>
            {
                Quaternion a = t.rotation;
                Vector3 d = towards - t.position;
                Quaternion b = d.x == 0f && d.y == 0f && d.z == 0f ? a : Quaternion.LookRotation(d);
                return k => t.rotation = Quaternion.Slerp(a, b, k);
            });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.localScale; return k => t.localScale = Mix(a, Vector3.one * endValue, k); });

        public static Tweener DORotate(this Transform t, Vector3 endEulerAngles, float duration) =>
            new Tweener(t, duration, () =>
            {
                Quaternion a = t.rotation, b = Quaternion.Euler(endEulerAngles);
                return k => t.rotation = Quaternion.Slerp(a, b, k);
            });

        // Straight move plus |sin| arcs of height jumpPower, one per jump.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            new Tweener(t, duration, () =>
            {
                Vector3 a = t.position;
                // Each hop follows a sine arc, while DOTween builds its jumps from eased up and
                // down moves, so heights partway through a hop differ.
                return k => t.position = Mix(a, endValue, k) + Vector3.up * (jumpPower * Mathf.Abs(Mathf.Sin(k * numJumps * Mathf.PI)));
            });

        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in DOTween.running.ToArray())
                if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }
    }
}
