using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A palette button that reports itself to the ShapeFillC owner when pressed.
/// </summary>
public class FillColorItem : MonoBehaviour {
    public ShapeFillC cha;
    Button bo;
    void Start() {
        bo = GetComponent<Button>();
        SetColor(bo.colors.normalColor);
    }

    public void highl(bool h) {
        transform.Find("c").gameObject.SetActive(h);
    }

    public void SetColor(Color c) {
        // All button states use the same colour, so the tint does not change on hover or
        // press.
        ColorBlock cb = new ColorBlock ();
        cb.normalColor = c;
        cb.highlightedColor = c;
        cb.pressedColor = c;
        cb.selectedColor = c;
        cb.disabledColor = c;
        cb.colorMultiplier = 1;
        GetComponent<Button>().colors = cb;
    }

    public Color getColor() {
        return GetComponent<Button>().colors.normalColor;
    }

    public void OnMouseDown() {
        cha.SetColor(this);
    }
}
