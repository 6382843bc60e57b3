/*
 * Switches a button between its enabled and disabled looks by setting the image color and shadow
 * color from four inspector colors, and records the state in isEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton : MonoBehaviour {
    public Image button;
    public Shadow shadow;
    public Color colorEnabled;
    public Color colorEnabledBorder;
    public Color colorDisabled;
    public Color colorDisabledBorder;

    [HideInInspector]
    public bool isEnable = false;

    public void SetEnabled() {
        button.color = colorEnabled;
        shadow.effectColor = colorEnabledBorder;
        isEnable = true;
    }

    public void SetDisabled() {
        button.color = colorDisabled;
        shadow.effectColor = colorDisabledBorder;
        isEnable = false;
    }
}
