/*
 * Sets this UI element's RectTransform anchors once at startup from inspector-set min/max pairs.
 * It uses the tablet pair when WelveLorInfo.IsTablet() returns true and the standard phone pair
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ResponsiveAnchors : MonoBehaviour
{
    RectTransform rectTransform;

    [Header("Standard Phone")]
    public Vector2 minAnchorsStandardPhone;
    public Vector2 maxAnchorsStandardPhone;

    [Header("Tablet")]
    public Vector2 minAnchorsStandardTablet;
    public Vector2 maxAnchorsStandardTablet;

    [Header("iPhone X")]
    public Vector2 minAnchorsStandardIphoneX;
    public Vector2 maxAnchorsStandardIphoneX;

    public bool debug = false;
    // Start is called before the first frame update
    void Start()
    {
        // Cached before the anchors are chosen, because SetAnchors writes through this field.
        rectTransform = GetComponent<RectTransform>();
        SetAnchorsByDeviceType();
    }

    void SetAnchorsByDeviceType()
    {
        if (WelveLorInfo.IsTablet())
        {
            SetAnchors(minAnchorsStandardTablet, maxAnchorsStandardTablet);
            // Returning here keeps the phone anchors from overwriting the tablet ones.
            return;
        }

        SetAnchors(minAnchorsStandardPhone, maxAnchorsStandardPhone);
    }

    void SetAnchors(Vector2 min, Vector2 max)
    {
        rectTransform.anchorMin = min;
        rectTransform.anchorMax = max;
    }
}
