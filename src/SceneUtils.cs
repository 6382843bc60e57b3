using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene helpers for the activities: coroutines that move, scale or place objects over time, a
/// delayed call, the screen rect of a UI element and a search for a child by name (also as
/// transform.Find2(name) and transform.GetObject(name)).
/// </summary>
public static class SceneUtils
{
    /// <summary>
    /// Eases 0..1 in and out (smoothstep), for TransformObjectLocal.
    /// </summary>
    public static float SmoothMap(float t)
    {
        t = Mathf.Clamp01(t);
        return t * t * (3f - 2f * t);
    }

    /// <summary>
    /// Moves the object in a straight line from where it is to target (world position) in time
    /// seconds, then calls onDone. The object may be destroyed on the way; the move then stops.
    /// </summary>
    public static IEnumerator MoveObject(GameObject obj, Vector3 target, float time, Action onDone = null)
    {
        Vector3 start = obj.transform.position;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            if (obj == null)
                yield break;
            obj.transform.position = Vector3.Lerp(start, target, t / time);
            yield return null;
        }
        if (obj == null)
            yield break;
        obj.transform.position = target;
        if (onDone != null)
            onDone();
    }

    /// <summary>
    /// Moves the transform from the position of one transform to the position of another in time
    /// seconds, then calls onDone.
    /// </summary>
    public static IEnumerator MoveObject(Transform obj, Transform from, Transform to, float time, Action onDone = null)
    {
        obj.position = from.position;
        yield return MoveObject(obj.gameObject, to.position, time, onDone);
    }

    /// <summary>
    /// Takes the object from its local position and rotation to the given ones in time seconds,
    /// with map shaping the progress (e.g. SmoothMap).
    /// </summary>
    public static IEnumerator TransformObjectLocal(GameObject obj, Vector3 localPosition, Quaternion localRotation, float time, Func<float, float> map = null)
    {
        Vector3 startPosition = obj.transform.localPosition;
        Quaternion startRotation = obj.transform.localRotation;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            float k = map != null ? map(t / time) : t / time;
            obj.transform.localPosition = Vector3.Lerp(startPosition, localPosition, k);
            obj.transform.localRotation = Quaternion.Slerp(startRotation, localRotation, k);
            yield return null;
        }
        obj.transform.localPosition = localPosition;
        obj.transform.localRotation = localRotation;
    }

    /// <summary>
    /// Grows the object to scale times its size in the first half of time and back in the second
    /// half, e.g. a pulse on a hint button.
    /// </summary>
    public static IEnumerator ScaleUpDownObject(GameObject obj, float scale, float time)
    {
        Vector3 initial = obj.transform.localScale;
        Vector3 big = initial * scale;
        float half = time / 2f;
        for (float t = 0f; t < half; t += Time.deltaTime)
        {
            obj.transform.localScale = Vector3.Lerp(initial, big, SmoothMap(t / half));
            yield return null;
        }
        for (float t = 0f; t < half; t += Time.deltaTime)
        {
            obj.transform.localScale = Vector3.Lerp(big, initial, SmoothMap(t / half));
            yield return null;
        }
        obj.transform.localScale = initial;
    }

    /// <summary>
    /// Calls action after delay seconds, on a coroutine of host.
    /// </summary>
    public static Coroutine ExecDelayed(MonoBehaviour host, Action action, float delay)
    {
        return host.StartCoroutine(ExecAfter(action, delay));
    }

    static IEnumerator ExecAfter(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// The element's rect in screen pixels (x, y from the bottom left), for the camera of its canvas.
    /// </summary>
    public static Rect ComputeScreenRect(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();
        Camera cam = (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : canvas.worldCamera;
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        Vector2 min = RectTransformUtility.WorldToScreenPoint(cam, corners[0]);
        Vector2 max = RectTransformUtility.WorldToScreenPoint(cam, corners[2]);
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }

    /// <summary>
    /// The first transform named name under root (root included, depth first), or null.
    /// </summary>
    public static Transform GetObject(this Transform root, string name)
    {
        if (root.name == name)
            return root;
        foreach (Transform child in root)
        {
            Transform found = GetObject(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// The transform named name closest to root (root included, level by level), or null.
    /// </summary>
    public static Transform Find2(this Transform root, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(root);
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            if (t.name == name)
                return t;
            foreach (Transform child in t)
                queue.Enqueue(child);
        }
        return null;
    }
}
