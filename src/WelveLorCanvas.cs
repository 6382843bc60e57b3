/*
 * Static canvas helpers: one assigns a render camera from a GameObject's Camera, the other pushes
 * each direct child forward to a local z of -0.1.
 */
using UnityEngine;

public class WelveLorCanvas : MonoBehaviour
{
    public static void SetRenderCameraToCanvas(GameObject canvas, GameObject cam)
    {
        canvas.gameObject.GetComponent<Canvas>().worldCamera = cam.GetComponent<Camera>();
    }

    public static void MoveChildsOfCanvasInZ(GameObject canvas)
    {
        foreach ( Transform child in canvas.transform)
        {
            RectTransform rt = child.GetComponent<RectTransform>();
            // Keeps x and y and replaces only z.
            rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y, -0.1f);
        }
    }
}
