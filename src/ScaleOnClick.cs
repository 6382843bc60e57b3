/*
 * Animates a transform's scale with easing on pointer press and release, and forwards down, up and
 * click events to optional callbacks. All animations share one coroutine handle, so starting one
 * stops whichever was running and two never fight over localScale. ScaleZero shrinks the object to
 * nothing and sets a flag that stops later releases from growing it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScaleOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public string id;
    public Vector2 initialScaleSize = Vector2.one;
    public Vector2 scaleSize = new Vector2(1.2f, 1.2f);
    public float duration = 0.25f;
    public LERP_TYPE scaleType = LERP_TYPE.EASE_OUT;

    /// <summary>
    /// Cached in Start and read by all three scale coroutines.
    /// </summary>
    Transform t;

    /// <summary>
    /// The running scale coroutine, kept so the next animation can stop it first.
    /// </summary>
    IEnumerator scaleCtrl;

    public Action<ScaleOnClick> actionOnPointerDown;
    public Action<ScaleOnClick> actionOnPointerUp;
    public Action<ScaleOnClick> actionOnPointerClick;

    /// <summary>
    /// Set only by ScaleZero; once true, OnMouseUp no longer starts ScaleDown, so a shrunk object
    /// stays shrunk.
    /// </summary>
    bool scaleZero = false;
    // Start is called before the first frame update
    void Start()
    {
        t = transform;
    }

    IEnumerator ScaleUp()
    {
        float interpolator = 0f;
        while (interpolator < 1f)
        {
            // Progress advances by elapsed time over duration; with 0.25 s at 60 fps each frame
            // adds about 0.067, so the loop ends after roughly 15 frames.
            interpolator += Time.deltaTime / duration;
            float percentComplete = LerpUtils.Lerp(interpolator, scaleType);
            // Vector3.Lerp clamps its factor to 0..1, so an overshoot on the last frame stops at
            // scaleSize. The Vector2 fields convert to Vector3 with z set to 0.
            t.localScale = Vector3.Lerp(initialScaleSize, scaleSize, percentComplete);
            yield return null;
        }
    }

    IEnumerator ScaleDown()
    {
        float interpolator = 0f;
        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / duration;
            float percentComplete = LerpUtils.Lerp(interpolator, scaleType);
            // Starts from scaleSize rather than the current scale, so releasing halfway through a
            // scale-up jumps to scaleSize before shrinking.
            t.localScale = Vector3.Lerp(scaleSize, initialScaleSize, percentComplete);
            yield return null;
        }
    }

    public void ScaleZero()
    {
        scaleZero = true;
        if (scaleCtrl != null)
        {
            StopCoroutine(scaleCtrl);
        }
        scaleCtrl = ScaleZeroRtn();
        StartCoroutine(scaleCtrl);
    }

    IEnumerator ScaleZeroRtn()
    {
        float interpolator = 0f;
        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / duration;
            float percentComplete = LerpUtils.Exponential(interpolator);
            // Uses LerpUtils.Exponential instead of scaleType, and starts from scaleSize whatever
            // the current scale is.
            t.localScale = Vector3.Lerp(scaleSize, Vector3.zero, percentComplete);
            yield return null;
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        // EventSystem presses go into the same method that Unity also calls for mouse presses over
        // a collider.
        OnMouseDown();
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        // The callback runs before the scale animation starts.
        if (actionOnPointerDown != null)
        {
            actionOnPointerDown(this);
        }

        if (scaleCtrl != null)
        {
            StopCoroutine(scaleCtrl);
        }
        scaleCtrl = ScaleUp();
        StartCoroutine(scaleCtrl);
    }

    void OnMouseUp()
    {
        if (actionOnPointerUp != null)
        {
            actionOnPointerUp(this);
        }

        if (!scaleZero)
        {
            if (scaleCtrl != null)
            {
                StopCoroutine(scaleCtrl);
            }
            scaleCtrl = ScaleDown();
            StartCoroutine(scaleCtrl);
        }
    }


    /// <summary>
    /// Unity sends this message only through the collider mouse path, so actionOnPointerClick never
    /// fires from the EventSystem handlers above.
    /// </summary>
    void OnMouseUpAsButton()
    {
        if (actionOnPointerClick != null)
        {
            actionOnPointerClick(this);
        }
    }
}
