using UnityEngine;

/// <summary>
/// Eases an interpolator t (0 at the start, 1 at the end) for the Lerp calls of the animations.
/// </summary>
public static class LerpUtils
{
    public static float Lerp(float t, LERP_TYPE type)
    {
        switch (type)
        {
            case LERP_TYPE.EASE_IN: return EaseIn(t);
            case LERP_TYPE.EASE_OUT: return EaseOut(t);
            case LERP_TYPE.EXPONENTIAL: return Exponential(t);
            case LERP_TYPE.SMOOTHSTEP: return Smoothstep(t);
            case LERP_TYPE.SMOOTHERSEP: return Smootherstep(t);
            default: return t;
        }
    }

    // Fast start, slow end.
    public static float EaseOut(float t)
    {
        return Mathf.Sin(t * Mathf.PI * 0.5f);
    }

    // Slow start, fast end.
    public static float EaseIn(float t)
    {
        return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
    }

    public static float Exponential(float t)
    {
        return t * t;
    }

    public static float Smoothstep(float t)
    {
        return t * t * (3f - 2f * t);
    }

    public static float Smootherstep(float t)
    {
        return t * t * t * (t * (6f * t - 15f) + 10f);
    }
}
