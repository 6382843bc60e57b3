using UnityEngine;

/// <summary>
/// Easing curves for a 0..1 interpolator: each maps t (clamped to 0..1) to 0..1, with 0 at 0 and
/// 1 at 1.
/// </summary>
public static class LerpUtils
{
    /// <summary>
    /// Fast start, slow end.
    /// </summary>
    public static float EaseOut(float t)
    {
        t = Mathf.Clamp01(t);
        return Mathf.Sin(t * Mathf.PI * 0.5f);
    }

    /// <summary>
    /// Slow start, fast end.
    /// </summary>
    public static float EaseIn(float t)
    {
        t = Mathf.Clamp01(t);
        return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
    }

    public static float Exponential(float t)
    {
        t = Mathf.Clamp01(t);
        return t * t;
    }

    /// <summary>
    /// Slow start and end: 3t² - 2t³.
    /// </summary>
    public static float Smoothstep(float t)
    {
        t = Mathf.Clamp01(t);
        return t * t * (3f - 2f * t);
    }

    /// <summary>
    /// Slower start and end than Smoothstep: 6t⁵ - 15t⁴ + 10t³.
    /// </summary>
    public static float Smootherstep(float t)
    {
        t = Mathf.Clamp01(t);
        return t * t * t * (t * (6f * t - 15f) + 10f);
    }

    public static float Lerp(float t, LERP_TYPE type)
    {
        switch (type)
        {
            case LERP_TYPE.EASE_IN: return EaseIn(t);
            case LERP_TYPE.EASE_OUT: return EaseOut(t);
            case LERP_TYPE.EXPONENTIAL: return Exponential(t);
            case LERP_TYPE.SMOOTHSTEP: return Smoothstep(t);
            case LERP_TYPE.SMOOTHERSEP: return Smootherstep(t);
            default: return Mathf.Clamp01(t);
        }
    }
}
