/*
 * Shows the closing window after the tutorial, with the companion at the bottom and the animated
 * 3D model. It records the finished model in PlayerPrefs, and its AR button hides the window and
 * opens the AR view for the selected item.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixWindowsFinish : MonoBehaviour {

    #region variables

    public RectTransform rectButton;
    public CanvasGroup canvasGroup;

    float w;
    float h;

    public Challenge_KIN_VIS_Modeling_Clay_1 mainScript;

    #endregion

    #region DISPLAY WINDOWS
    public void SetSizeWindows() {
        float bs = WelveLorInfo.screenWidth;
        // The button is 40% of the screen width and half as tall. It is sized once, because
        // DisplayWindows calls this only while w is still zero.
        w = bs * 0.4f;
        h = w * 0.5f;
        rectButton.sizeDelta = new Vector2(w, h);

        rectButton.GetComponentInChildren<Text>().fontSize = Mathf.RoundToInt(mainScript.blockSize / 4f);
    }
    #endregion

    #region DISPLAY WINDOWS
    public void DisplayWindows() {
        if (w == 0) {
            SetSizeWindows();
        }
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        mainScript.ShowCompanionInBottom();
        mainScript.ShowExperience3DAnimated();

        // The stored flag is keyed by the static objectSelected of the main script, not by
        // itemSelected.
        string s = "modeling_clay_" + Challenge_KIN_VIS_Modeling_Clay_1.objectSelected;
        Debug.LogWarning("<ar><ui><challenge>  - DisplayWindows() " + s);
        PlayerPrefs.SetInt(s, 1);
    }
    #endregion

    #region HIDE WINDOWS
    public void HideWindows() {
        mainScript.HideExperience3DAnimated();
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
    }
    public void OnArButtonPress() {
        string slug = mainScript.itemSelected.slugObject3D;

        Debug.Log("<ar><challenge> - OnArButtonPress - Create AR for " + slug);
        mainScript.windowsFinish.HideWindows();
        mainScript.viewAR.SetImageTrackableTarget();
        mainScript.viewAR.EnableAR();
        mainScript.viewAR.DisplayARView();
    }
    #endregion

}
