using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colour palette of the painting challenges, added to the instantiated "ColorSelector" panel:
/// each button under it sets the pen of dcanvas to the colour of its own image.
/// </summary>
public class ColorSelector : MonoBehaviour
{
    public DCanvas dcanvas;

    public void Init()
    {
        foreach (Button button in GetComponentsInChildren<Button>(true))
        {
            Image image = button.GetComponent<Image>();
            if (image == null)
                continue;

            button.onClick.AddListener(delegate
            {
                dcanvas.pen_color = image.color;
            });
        }
    }
}
