/*
 * Shrinks the camera's viewport rect at start so that its height-to-width ratio equals
 * aspect_ratio. The viewport stays centred, which letterboxes or pillarboxes the view.
 */
using UnityEngine;

public class CameraAspectRationFixer : MonoBehaviour
{
    public float aspect_ratio;
    private Camera camera;

    void Start()
    {
        camera = GetComponent<Camera>();
        
        float x1 = camera.rect.xMin * Screen.width;
        float x2 = camera.rect.xMax * Screen.width;
        float y1 = camera.rect.yMin * Screen.height;
        float y2 = camera.rect.yMax * Screen.height;

        // Example: on a 1920x1080 full screen with aspect_ratio 0.75, 1080/1920 = 0.5625 is below
        // 0.75. The width becomes 1080/0.75 = 1440 around 960, so x runs from 240 to 1680 and the
        // rect is (0.125, 0, 0.75, 1).
        if ((y2 - y1) / (x2 - x1) < aspect_ratio)
        {
            float center = (x1 + x2) * 0.5f;
            float screenSpaceWidth = (y2 - y1) / aspect_ratio;
            x1 = center - screenSpaceWidth / 2;
            x2 = center + screenSpaceWidth / 2;
        }
        else
        {
            float center = (y1 + y2) * 0.5f;
            float screenSpaceHeight = (x2 - x1) * aspect_ratio;
            y1 = center - screenSpaceHeight / 2;
            y2 = center + screenSpaceHeight / 2;
        }
        camera.rect = new Rect(x1 / Screen.width, y1 / Screen.height, (x2 - x1) / Screen.width, (y2 - y1) / Screen.height);
    }
}
