// Stands in for LeanTween's LTDescr (one running tween and its chained options).
using System;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float delay;
    internal float passed;
    internal float direction = 1f;
    // Legs still to play, counting the current one: 0 plays once, -1 loops forever.
    internal int loopCount;
    internal LeanTweenType loopType = LeanTweenType.once;
    internal LeanTweenType easeType = LeanTweenType.linear;
    internal bool paused;
    internal bool started;
    // Reads the start values, once the delay has passed.
    internal Action begin;
    // Sets the tweened value for an eased ratio (0 = start value, 1 = end value).
    internal Action<float> apply;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    /// <summary>
    /// Only these ease setters exist here; LeanTween's LTDescr has one for each ease type, such as
    /// setEaseInQuad.
    /// </summary>
    public LTDescr setEaseInSine() => setEase(LeanTweenType.easeInSine);
    public LTDescr setEaseOutSine() => setEase(LeanTweenType.easeOutSine);
    public LTDescr setEaseInOutSine() => setEase(LeanTweenType.easeInOutSine);
    public LTDescr setEaseInOutCirc() => setEase(LeanTweenType.easeInOutCirc);
    public LTDescr setEaseInElastic() => setEase(LeanTweenType.easeInElastic);
    public LTDescr setEaseOutElastic() => setEase(LeanTweenType.easeOutElastic);
    public LTDescr setEaseOutBounce() => setEase(LeanTweenType.easeOutBounce);

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>Back and forth without end.</summary>
    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(0);
    }

    /// <summary>Back and forth the given number of times (there and back is one), then done; 0 is without end.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        loopType = LeanTweenType.pingPong;
        loopCount = loops > 0 ? loops * 2 : -1;
        return this;
    }

    /// <summary>Starts over from the start value each time, without end.</summary>
    public LTDescr setLoopClamp()
    {
        loopType = LeanTweenType.clamp;
        loopCount = -1;
        return this;
    }

    public LTDescr setLoopCount(int loopCount)
    {
        if (loopType == LeanTweenType.once)
            loopType = LeanTweenType.clamp;
        this.loopCount = loopCount;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Moves the tween on by dt seconds and applies its value; true once its last leg is done.</summary>
    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
                return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            begin?.Invoke();
        }

        passed += dt * direction;
        bool legDone = direction > 0f ? passed >= time : passed <= 0f;
        if (legDone)
            passed = direction > 0f ? time : 0f;
        float ratio = time > 0f ? Mathf.Clamp01(passed / time) : (direction > 0f ? 1f : 0f);
        apply(Ease(easeType, ratio));
        if (!legDone)
            return false;

        if (loopCount == 0 || (loopCount > 0 && --loopCount == 0))
            return true;
        if (loopType == LeanTweenType.pingPong)
            direction = -direction;
        else
            passed = 0f;
        return false;
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        const float c1 = 1.70158f;
        float c4 = 2f * Mathf.PI / 3f;
        switch (type)
        {
            case LeanTweenType.easeInSine:
                return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine:
                return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInCirc:
                return 1f - Mathf.Sqrt(1f - t * t);
            case LeanTweenType.easeOutCirc:
                return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f
                    ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f
                    : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
            case LeanTweenType.easeOutBack:
                return 1f + (c1 + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
            case LeanTweenType.easeInElastic:
                if (t <= 0f || t >= 1f)
                    return t;
                return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * c4);
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f)
                    return t;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * c4) + 1f;
            case LeanTweenType.easeOutBounce:
                const float n1 = 7.5625f, d1 = 2.75f;
                if (t < 1f / d1)
                    return n1 * t * t;
                if (t < 2f / d1)
                {
                    t -= 1.5f / d1;
                    return n1 * t * t + 0.75f;
                }
                if (t < 2.5f / d1)
                {
                    t -= 2.25f / d1;
                    return n1 * t * t + 0.9375f;
                }
                t -= 2.625f / d1;
                return n1 * t * t + 0.984375f;
            // Any other ease type runs linearly here, where LeanTween gives the others their own
            // curves.
            default:
                return t;
        }
    }
}
