using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales the font of its Text by the screen density: sizeText is the designed size, and the
/// Text gets WelveLorInfo.GetSizeByDpi(sizeText) whenever sizeText changes.
/// </summary>
[RequireComponent(typeof(Text))]
public class WelveLorDpiText : MonoBehaviour
{
    public int sizeText;

    private Text text;
    private int sizeApplied = -1;

    void LateUpdate()
    {
        if (sizeText != sizeApplied)
        {
            if (text == null)
            {
                text = GetComponent<Text>();
            }
            text.fontSize = Mathf.RoundToInt(WelveLorInfo.GetSizeByDpi(sizeText));
            sizeApplied = sizeText;
        }
    }
}
