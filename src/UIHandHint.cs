/*
 * Each Show records its targets and calls Begin, which sets a fixed rotation, stops any earlier
 * pass and starts Animate. Animate repeats passes of the chosen mode while loop is set, then hides
 * the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animated hand of the hand-hint canvas that UIViewsController.ShowHandHint creates. Depending
/// on the mode it points at from, taps on it, drags from from to to, or scrubs between them;
/// each pass takes time seconds and repeats while loop is set. UIViewsController.HideHandHint
/// destroys it.
/// </summary>
public class UIHandHint : MonoBehaviour
{
    public Image handImage;
    public Sprite handNormal;
    public Sprite handPressed;

    private Transform fromTransform, toTransform;
    private Vector3 fromPosition, toPosition;

    public void Show(Transform from, Transform to, UIViewsController.HHMode mode, float time, float rotate, bool loop)
    {
        fromTransform = from;
        toTransform = to;
        Begin(mode, time, rotate, loop);
    }

    public void Show(Vector3 from, Vector3 to, UIViewsController.HHMode mode, float time, float rotate, bool loop)
    {
        // Clears targets left by the transform overload, because From and To prefer a transform
        // over a stored position.
        fromTransform = toTransform = null;
        fromPosition = from;
        toPosition = to;
        Begin(mode, time, rotate, loop);
    }

    void Begin(UIViewsController.HHMode mode, float time, float rotate, bool loop)
    {
        transform.rotation = Quaternion.Euler(0, 0, rotate);
        StopAllCoroutines();
        // The 0.1 s floor keeps time above zero before it divides Time.deltaTime, so a time of 0
        // becomes a pass of about 6 frames at 60 fps.
        StartCoroutine(Animate(mode, Mathf.Max(time, 0.1f), loop));
    }

    // Followed each frame, so the hint stays on targets that move.
    Vector3 From { get { return fromTransform != null ? fromTransform.position : fromPosition; } }
    Vector3 To { get { return toTransform != null ? toTransform.position : toPosition; } }

    IEnumerator Animate(UIViewsController.HHMode mode, float time, bool loop)
    {
        do
        {
            float t = 0;
            SetPressed(mode != UIViewsController.HHMode.POINTER);
            while (t < 1f)
            {
                t += Time.deltaTime / time;
                float k = Mathf.Clamp01(t);
                switch (mode)
                {
                    case UIViewsController.HHMode.POINTER:
                        transform.position = From;
                        // Scale grows to 1.1 at mid-pass and returns to 1 at k = 1.
                        transform.localScale = Vector3.one * (1f + 0.1f * Mathf.Sin(k * Mathf.PI));
                        break;
                    case UIViewsController.HHMode.CLICK:
                        transform.position = From;
                        // The hand shows pressed only from 30% to 70% of the pass, so with a time
                        // of 1 the press lasts from 0.3 s to 0.7 s.
                        SetPressed(k > 0.3f && k < 0.7f);
                        break;
                    case UIViewsController.HHMode.DRAG:
                        transform.position = Vector3.Lerp(From, To, Mathf.SmoothStep(0f, 1f, k));
                        break;
                    case UIViewsController.HHMode.SCRAP:
                        // PingPong(k * 4, 1) makes two round trips per pass: at k 0.25 and 0.75
                        // the hand is at To, and at 0.5 and 1 it is back at From.
                        transform.position = Vector3.Lerp(From, To, Mathf.PingPong(k * 4f, 1f));
                        break;
                }
                yield return null;
            }
            SetPressed(false);
            yield return new WaitForSeconds(0.5f);
        } while (loop);

        // Unity starts no coroutine on an inactive object, so the object must be active again
        // before the next Show.
        gameObject.SetActive(false);
    }

    void SetPressed(bool pressed)
    {
        if (handImage != null)
        {
            Sprite s = pressed ? handPressed : handNormal;
            if (s != null)
                handImage.sprite = s;
        }
    }
}
