// Stand-in for the LeanTween library: called members only, own code; tweens run on the DOTween stand-in's frame step.
using System;
using DG.Tweening;
using UnityEngine;

public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInQuad, easeOutBack }

public class LTDescr : Tweener
{
    internal Action<float> onValue;

    internal LTDescr(GameObject go, float time, Func<LTDescr, Action<float>> begin) : base(go, time, null) => this.begin = () => begin(this);

    public LTDescr setLoopPingPong(int loops) { pingPong = Math.Max(1, loops); return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onValue = a; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }

    public LTDescr setEase(LeanTweenType t)
    {
        ease = t switch
        {
            LeanTweenType.linear => p => p,
            LeanTweenType.easeInSine => p => 1f - Mathf.Cos(p * Mathf.PI / 2f),
            LeanTweenType.easeOutSine => p => Mathf.Sin(p * Mathf.PI / 2f),
            LeanTweenType.easeInQuad => p => p * p,
            _ => p => 1f + 2.70158f * (p - 1f) * (p - 1f) * (p - 1f) + 1.70158f * (p - 1f) * (p - 1f),
        };
        return this;
    }
}

public static class LeanTween
{
    // Stops without completing.
    public static void cancel(GameObject go)
    {
        foreach (Tween t in DOTween.running)
            if (t is LTDescr && ReferenceEquals(t.target, go)) t.Kill();
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time) => new LTDescr(go, time, d =>
    {
        Vector3 a = go.transform.localScale;
        return k => go.transform.localScale = a + (to - a) * k;
    });

    public static LTDescr move(GameObject go, Vector3 to, float time) => new LTDescr(go, time, d =>
    {
        Vector3 a = go.transform.position;
        return k => go.transform.position = a + (to - a) * k;
    });

    public static LTDescr value(GameObject go, float from, float to, float time) =>
        new LTDescr(go, time, d => k => d.onValue?.Invoke(from + (to - from) * k));
}
