// Stands in for LeanTween (the static tween API and the hidden component whose Update runs the tweens).
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;

    /// <summary>
    /// Adds a tween on target. The hidden runner object is made on first use, and made again when
    /// it was destroyed (its tweens went with it).
    /// </summary>
    private static LTDescr push(GameObject target, float time, Action begin, Action<float> apply)
    {
        if (runner == null)
        {
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr { target = target, time = time, begin = begin, apply = apply };
        tweens.Add(d);
        return d;
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            // A callback earlier in this frame may have cancelled it.
            if (!tweens.Contains(d) || d.paused)
                continue;
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Advance(dt))
            {
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }

    private static float Lerp(float from, float to, float t) => from + (to - from) * t;

    private static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

    // The end angle taken the short way round from the start angle (within 180 degrees).
    private static float ClosestAngle(float from, float to)
    {
        if (Mathf.Abs(to - 360f - from) < Mathf.Abs(to - from))
            return to - 360f;
        if (Mathf.Abs(to + 360f - from) < Mathf.Abs(to - from))
            return to + 360f;
        return to;
    }

    private static Vector3 ClosestAngles(Vector3 from, Vector3 to)
    {
        return new Vector3(ClosestAngle(from.x, to.x), ClosestAngle(from.y, to.y), ClosestAngle(from.z, to.z));
    }

    // Tweens one axis (0 x, 1 y, 2 z) of a vector that get reads and set writes, keeping the others.
    private static LTDescr axis(GameObject gameObject, int i, float to, float time, Func<Vector3> get, Action<Vector3> set)
    {
        float from = 0f;
        return push(gameObject, time,
            () => from = get()[i],
            t =>
            {
                Vector3 v = get();
                v[i] = Lerp(from, to, t);
                set(v);
            });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero;
        return push(gameObject, time,
            () => from = trans.localScale,
            t => trans.localScale = Lerp(from, to, t));
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 1, to, time, () => trans.localScale, v => trans.localScale = v);
    }

    /// <summary>Moves to a world position.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero;
        return push(gameObject, time,
            () => from = trans.position,
            t => trans.position = Lerp(from, to, t));
    }

    /// <summary>Moves to a world x and y, keeping z.</summary>
    public static LTDescr move(GameObject gameObject, Vector2 to, float time)
    {
        return move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time);
    }

    /// <summary>Moves to where the other transform is, following it if it moves meanwhile.</summary>
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero;
        return push(gameObject, time,
            () => from = trans.position,
            t => trans.position = Lerp(from, to.position, t));
    }

    /// <summary>Moves along the spline's path, in world space.</summary>
    public static LTDescr move(GameObject gameObject, LTSpline to, float time)
    {
        Transform trans = gameObject.transform;
        return push(gameObject, time, null, t => trans.position = to.point(t));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 0, to, time, () => trans.position, v => trans.position = v);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 1, to, time, () => trans.position, v => trans.position = v);
    }

    public static LTDescr moveZ(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 2, to, time, () => trans.position, v => trans.position = v);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero;
        return push(gameObject, time,
            () => from = trans.localPosition,
            t => trans.localPosition = Lerp(from, to, t));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 0, to, time, () => trans.localPosition, v => trans.localPosition = v);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        return axis(gameObject, 1, to, time, () => trans.localPosition, v => trans.localPosition = v);
    }

    /// <summary>Turns to the given world Euler angles, each the short way round.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero, end = to;
        return push(gameObject, time,
            () =>
            {
                from = trans.eulerAngles;
                end = ClosestAngles(from, to);
            },
            t => trans.eulerAngles = Lerp(from, end, t));
    }

    /// <summary>Turns a UI element by the given degrees about its z axis.</summary>
    public static LTDescr rotate(RectTransform rectTrans, float to, float time)
    {
        return rotateAroundLocal(rectTrans.gameObject, Vector3.forward, to, time);
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform trans = gameObject.transform;
        Vector3 from = Vector3.zero, end = to;
        return push(gameObject, time,
            () =>
            {
                from = trans.localEulerAngles;
                end = ClosestAngles(from, to);
            },
            t => trans.localEulerAngles = Lerp(from, end, t));
    }

    /// <summary>Turns to the given world z angle, the short way round, keeping x and y.</summary>
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform trans = gameObject.transform;
        float from = 0f, end = to;
        return push(gameObject, time,
            () =>
            {
                from = trans.eulerAngles.z;
                end = ClosestAngle(from, to);
            },
            t =>
            {
                Vector3 e = trans.eulerAngles;
                e.z = Lerp(from, end, t);
                trans.eulerAngles = e;
            });
    }

    /// <summary>Turns by the given degrees about an axis in the object's own space.</summary>
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform trans = gameObject.transform;
        Quaternion from = Quaternion.identity;
        return push(gameObject, time,
            () => from = trans.localRotation,
            t => trans.localRotation = from * Quaternion.AngleAxis(add * t, axis));
    }

    /// <summary>Calls onUpdate each frame with a value going from one number to the other.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> onUpdate, float from, float to, float time)
    {
        return push(gameObject, time, null, t => onUpdate(Lerp(from, to, t)));
    }

    public static bool isTweening(GameObject gameObject)
    {
        if (gameObject == null)
            return false;
        foreach (LTDescr d in tweens)
            if (d.target == gameObject)
                return true;
        return false;
    }

    public static void pause(GameObject gameObject)
    {
        foreach (LTDescr d in tweens)
            if (d.target == gameObject)
                d.paused = true;
    }

    /// <summary>Stops the object's tweens where they are, without their callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d => d.target == gameObject);
    }

    /// <summary>Stops every tween, without callbacks.</summary>
    public static void reset()
    {
        tweens.Clear();
    }
}
