using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutines for UI effects.
/// </summary>
public static class UIEfects
{
    private const float FADE_TIME = 0.3f;

    /// <summary>
    /// Fades the group from transparent to opaque in FADE_TIME seconds.
    /// </summary>
    public static IEnumerator FadeIn(CanvasGroup group)
    {
        float t = 0;
        group.alpha = 0;
        while (t < 1)
        {
            t += Time.deltaTime / FADE_TIME;
            group.alpha = Mathf.Clamp01(t);
            yield return null;
        }
    }
}
