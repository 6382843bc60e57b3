using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers for the activities: random orders and picks, array mapping, word search in a text
/// and fitting, measuring and turning 3D objects. The list and array helpers also work as
/// extension methods, e.g. options.Shuffle() or levels.MapArray(...).
/// </summary>
public static class MathUtils
{
    /// <summary>
    /// Puts the elements in a random order in place (Fisher-Yates, with UnityEngine.Random).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    /// <summary>
    /// Mixes up the array in place, in the same random order as Shuffle, and returns it, so it can
    /// be used in an expression: options.Where(...).ToArray().Mess().
    /// </summary>
    public static T[] Mess<T>(this T[] array)
    {
        Shuffle(array);
        return array;
    }

    /// <summary>
    /// One random element of a non-empty list or array.
    /// </summary>
    public static T PeekRandom<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// A new array with map(element, index) for each element, e.g. {3, 4}.MapArray((e, i) => e + i)
    /// gives {3, 5}.
    /// </summary>
    public static R[] MapArray<T, R>(this T[] array, Func<T, int, R> map)
    {
        R[] result = new R[array.Length];
        for (int i = 0; i < array.Length; i++)
            result[i] = map(array[i], i);
        return result;
    }

    public static void Swap<T>(ref T a, ref T b)
    {
        T tmp = a;
        a = b;
        b = tmp;
    }

    /// <summary>
    /// The numbers 0 to n - 1 in a random order.
    /// </summary>
    public static int[] RandomPermut(int n)
    {
        int[] result = new int[n];
        for (int i = 0; i < n; i++)
            result[i] = i;
        Shuffle(result);
        return result;
    }

    /// <summary>
    /// count different numbers from 0 to n - 1 in a random order, e.g. RandomPermut(7, 4) may give
    /// {5, 0, 3, 6}.
    /// </summary>
    public static int[] RandomPermut(int n, int count)
    {
        int[] all = RandomPermut(n);
        int[] result = new int[Mathf.Min(count, n)];
        Array.Copy(all, result, result.Length);
        return result;
    }

    /// <summary>
    /// Character indexes where word appears in text as a whole word (not inside a longer word),
    /// case-sensitive, e.g. "el sol y el mar".FindAllWords("el") gives {0, 9}.
    /// </summary>
    public static int[] FindAllWords(this string text, string word)
    {
        List<int> found = new List<int>();
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(word))
            return found.ToArray();
        int pos = text.IndexOf(word, StringComparison.Ordinal);
        while (pos >= 0)
        {
            int end = pos + word.Length;
            bool startOk = pos == 0 || !char.IsLetterOrDigit(text[pos - 1]);
            bool endOk = end == text.Length || !char.IsLetterOrDigit(text[end]);
            if (startOk && endOk)
                found.Add(pos);
            pos = text.IndexOf(word, pos + 1, StringComparison.Ordinal);
        }
        return found.ToArray();
    }

    /// <summary>
    /// Upper-cases the first letter, e.g. "perro" gives "Perro".
    /// </summary>
    public static string Capitalize(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        return char.ToUpper(text[0]) + text.Substring(1);
    }

    /// <summary>
    /// Width over height of the bounds (x over y), e.g. of a sprite, for an AspectRatioFitter.
    /// </summary>
    public static float GetAspectRatioXY(this Bounds bounds)
    {
        return bounds.size.x / bounds.size.y;
    }

    /// <summary>
    /// World bounds of all renderers of the object and its children. An object without renderers
    /// gives an empty box at its position.
    /// </summary>
    public static Bounds ComputeBounds(GameObject obj)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
            return new Bounds(obj.transform.position, Vector3.zero);
        Bounds bounds = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
            bounds.Encapsulate(renderers[i].bounds);
        return bounds;
    }

    /// <summary>
    /// Scales the object so that its bounds fit a sphere of the given radius, and moves it so the
    /// centre of its bounds is where its pivot was. An object without renderers is left as it is.
    /// </summary>
    public static void FixObjectIntoSphere(GameObject obj, float radius = 1f)
    {
        Vector3 pivot = obj.transform.position;
        Bounds bounds = ComputeBounds(obj);
        float size = bounds.extents.magnitude;
        if (size <= 0f)
            return;
        obj.transform.localScale = obj.transform.localScale * (radius / size);
        bounds = ComputeBounds(obj);
        obj.transform.position += pivot - bounds.center;
    }

    /// <summary>
    /// Turns the transform so its local axis points towards direction, by at most maxDegrees.
    /// </summary>
    public static void AlignAxis(Transform transform, Vector3 axis, Vector3 direction, float maxDegrees)
    {
        if (direction.sqrMagnitude < 1e-8f)
            return;
        Vector3 current = transform.rotation * axis;
        Quaternion turn = Quaternion.FromToRotation(current, direction);
        transform.rotation = Quaternion.RotateTowards(Quaternion.identity, turn, maxDegrees) * transform.rotation;
    }

    /// <summary>
    /// True while the mouse or touch position is inside the rect on screen.
    /// </summary>
    public static bool MouseOverRT(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();
        Camera cam = (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : canvas.worldCamera;
        return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition, cam);
    }
}
