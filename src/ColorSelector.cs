using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Palette of the drawing tools: each child swatch (children whose name starts with '_' are
/// decoration, as on the ToolBar) sets the canvas's pen to its image colour when tapped.
/// </summary>
public class ColorSelector : MonoBehaviour
{
    public DCanvas dcanvas;

    public void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform swatch = transform.GetChild(i);
            if (swatch.name.StartsWith("_"))
                continue;

            Image image = swatch.GetComponent<Image>();
            Button button = swatch.GetComponent<Button>();
            if (button == null)
                button = swatch.gameObject.AddComponent<Button>();
            button.onClick.AddListener(() => dcanvas.pen_color = image.color);
        }
    }
}
