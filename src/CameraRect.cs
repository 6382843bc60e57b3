/*
 * Keeps a camera's viewport matched to this UI element. Each frame it finds the element's
 * rectangle in screen pixels and converts it to the 0–1 viewport fractions that a camera rect
 * uses.
 */
using UnityEngine;

public class CameraRect : MonoBehaviour
{
    public Camera targetCamera;

    /// <summary>
    /// Scales the local rect size by lossyScale to get a size in world units, then centres that
    /// size on the world position. This matches pixel coordinates only when the canvas maps world
    /// units to pixels.
    /// </summary>
    public static Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        
        return new Rect((Vector2)transform.position - (size * 0.5f), size);
    }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        RectTransform rectTransform = GetComponent<RectTransform>();
        Vector2 size = Vector2.Scale(rectTransform.rect.size, rectTransform.lossyScale);
        Rect rt = new Rect((Vector2)rectTransform.position - (size * 0.5f), size);

        // Example: a 200x100 rect centred at (400,300) on an 800x600 screen has its min at
        // (300,250), so the viewport is (0.375, 0.4167, 0.25, 0.1667).
        targetCamera.rect = new Rect(rt.min.x / Screen.width, rt.min.y / Screen.height, rt.size.x / Screen.width, rt.size.y / Screen.height);
    }
}
