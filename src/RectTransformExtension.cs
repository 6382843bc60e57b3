using System.Collections;
using UnityEngine;

/// <summary>
/// Screen visibility of UI elements (for lists that show their items only while on screen) and a
/// move of one element onto another.
/// </summary>
public static class RectTransformExtension
{
    /// <summary>
    /// The element's rect in screen pixels, for camera (null: a screen space overlay canvas).
    /// </summary>
    static Rect ScreenRect(RectTransform rectTransform, Camera camera)
    {
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        Vector2 min = RectTransformUtility.WorldToScreenPoint(camera, corners[0]);
        Vector2 max = RectTransformUtility.WorldToScreenPoint(camera, corners[2]);
        return Rect.MinMaxRect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Max(min.x, max.x), Mathf.Max(min.y, max.y));
    }

    /// <summary>
    /// True when the whole element lies inside the screen.
    /// </summary>
    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera = null)
    {
        Rect r = ScreenRect(rectTransform, camera);
        return r.xMin >= 0 && r.yMin >= 0 && r.xMax <= Screen.width && r.yMax <= Screen.height;
    }

    /// <summary>
    /// True when any part of the element lies inside the screen.
    /// </summary>
    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera = null)
    {
        return ScreenRect(rectTransform, camera).Overlaps(new Rect(0, 0, Screen.width, Screen.height));
    }

    /// <summary>
    /// Moves and resizes the element onto target over time seconds (a coroutine).
    /// </summary>
    public static IEnumerator AnimateTo(this RectTransform rectTransform, RectTransform target, float time = 0.5f)
    {
        Vector3 startPosition = rectTransform.position;
        Vector2 startSize = rectTransform.rect.size;
        Vector2 endSize = target.rect.size;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            float k = LerpUtils.EaseOut(t / time);
            rectTransform.position = Vector3.Lerp(startPosition, target.position, k);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(startSize.x, endSize.x, k));
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(startSize.y, endSize.y, k));
            yield return null;
        }
        rectTransform.position = target.position;
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, endSize.x);
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, endSize.y);
    }
}
