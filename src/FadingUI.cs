/*
 * Fades run as coroutines on this component, with one slot for group fades and one for graphic
 * fades. A new fade of the same kind stops the old one and starts from the current alpha, while a
 * group fade and a graphic fade can run together.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed alpha fades for a UI element. The *Group fades and AlphaOne/AlphaZero act on the
/// CanvasGroup of the object (added when missing); FadeIn/FadeOut act on its Graphic.
/// </summary>
public class FadingUI : MonoBehaviour
{
    /// <summary>
    /// Duration of the next fades, in milliseconds.
    /// </summary>
    public float milliseconds = 500f;

    private CanvasGroup canvasGroup;
    private Graphic graphic;
    private Coroutine fadeGroup;
    private Coroutine fadeGraphic;

    public void FadeInGroup()
    {
        CanvasGroup group = GetGroup();
        // Input turns on when a fade-in starts but off when a fade-out starts, so an element that
        // is fading out stops taking clicks at once.
        group.blocksRaycasts = true;
        group.interactable = true;
        fadeGroup = Restart(fadeGroup, FadeGroup(group, 1f));
    }

    public void FadeOutGroup()
    {
        CanvasGroup group = GetGroup();
        group.blocksRaycasts = false;
        group.interactable = false;
        fadeGroup = Restart(fadeGroup, FadeGroup(group, 0f));
    }

    public void FadeIn()
    {
        fadeGraphic = Restart(fadeGraphic, FadeGraphic(GetGraphic(), 1f));
    }

    public void FadeOut()
    {
        fadeGraphic = Restart(fadeGraphic, FadeGraphic(GetGraphic(), 0f));
    }

    public void AlphaOne()
    {
        if (fadeGroup != null)
        {
            StopCoroutine(fadeGroup);
            fadeGroup = null;
        }
        // Only the group fade is stopped; a graphic fade started by FadeIn or FadeOut keeps
        // running.
        GetGroup().alpha = 1f;
    }

    public void AlphaZero()
    {
        if (fadeGroup != null)
        {
            StopCoroutine(fadeGroup);
            fadeGroup = null;
        }
        GetGroup().alpha = 0f;
    }

    Coroutine Restart(Coroutine running, IEnumerator fade)
    {
        if (running != null)
        {
            StopCoroutine(running);
        }
        return StartCoroutine(fade);
    }

    IEnumerator FadeGroup(CanvasGroup group, float target)
    {
        float start = group.alpha;
        float duration = milliseconds / 1000f;
        float t = 0;
        while (t < 1f)
        {
            // Example: 500 ms gives 0.5 s, so at 60 fps t gains about 0.033 a frame and the fade
            // takes about 30 frames. A duration of 0 or less jumps to the target on the first
            // frame. Time.deltaTime is scaled, so a timeScale of 0 freezes the fade.
            t = duration > 0 ? t + Time.deltaTime / duration : 1f;
            group.alpha = Mathf.Lerp(start, target, t);
            yield return null;
        }
        fadeGroup = null;
    }

    IEnumerator FadeGraphic(Graphic g, float target)
    {
        float start = g.color.a;
        float duration = milliseconds / 1000f;
        float t = 0;
        while (t < 1f)
        {
            t = duration > 0 ? t + Time.deltaTime / duration : 1f;
            Color c = g.color;
            c.a = Mathf.Lerp(start, target, t);
            g.color = c;
            yield return null;
        }
        fadeGraphic = null;
    }

    CanvasGroup GetGroup()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }
        return canvasGroup;
    }

    Graphic GetGraphic()
    {
        if (graphic == null)
        {
            // Unlike GetGroup, this adds nothing when the object has no Graphic.
            graphic = GetComponent<Graphic>();
        }
        return graphic;
    }
}
