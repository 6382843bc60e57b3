using UnityEngine;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Keeps the corners of a ProceduralImage with a FreeModifier in proportion to its size: each
/// corner radius is radiusRatio of the shorter side, but never under the minimum set for that
/// corner (x top-left, y top-right, z bottom-right, w bottom-left). Starts disabled where the
/// modifier is added at run time.
/// </summary>
[RequireComponent(typeof(ProceduralImage))]
public class ProceduralImageResponsiveBorder : MonoBehaviour
{
    public float radiusRatio = 0.2f;
    public Vector4 minimunBorders;

    private RectTransform rect;
    private FreeModifier modifier;

    public void SetMinimunBorders(Vector4 borders)
    {
        minimunBorders = borders;
    }

    void LateUpdate()
    {
        if (modifier == null)
        {
            modifier = GetComponent<FreeModifier>();
            if (modifier == null)
                return;
            rect = GetComponent<RectTransform>();
        }

        float r = Mathf.Min(rect.rect.width, rect.rect.height) * radiusRatio;
        modifier.Radius = new Vector4(
            Mathf.Max(r, minimunBorders.x), Mathf.Max(r, minimunBorders.y),
            Mathf.Max(r, minimunBorders.z), Mathf.Max(r, minimunBorders.w));
    }
}
