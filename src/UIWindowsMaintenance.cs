/*
 * Shows a maintenance notice sized from the screen; its only button closes the notice and restarts
 * from the Intro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIWindowsMaintenance : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public RectTransform textTitle;
    public RectTransform button;
    public UIButton uiButton;

    private float wW;
    private float hW;
    private float wB;
    private float hB;

    public void TouchButton()
    {
        UIViewsController.instance.HideWindowsMaintenance();
        // The window is hidden before the scene load, which replaces the current scene.
        SceneManager.LoadScene("Intro");
    }

    /// <summary>
    /// Same sizing as the other windows: 80% of the screen width on phones and 57% on tablets, a
    /// height 1.3 times the width, and a raise of 5% of the screen height.
    /// </summary>
    public void SetSizeUI()
    {
        float wScreen = WelveLorInfo.screenWidth;
        float hScreen = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(wScreen))
        {
            this.wW = wScreen * 80 / 100;
            this.wB = wScreen / 1.8f;
            this.hB = this.wB / 1.4f;
        }
        else
        {
            this.wW = wScreen * 57 / 100;
            this.wB = wScreen / 2.5f;
            this.hB = this.wB / 1.4f;
        }

        this.hW = this.wW * 1.3f;
        RectTransform recW = this.rectWindows;
        recW.sizeDelta = new Vector2(this.wW, this.hW);
        recW.localPosition = new Vector2(0, (hScreen / 2) * 10 / 100);

        float yTT = -(this.hW * 12) / 100;
        // Derived from the button height: -0.9 × hB, i.e. about -385.7 on a 1080-wide phone.
        float yB = -this.hB * 90 / 100;

        RectTransform tit = this.textTitle;
        tit.sizeDelta = new Vector2(this.wW, UIViewsController.hTextWindowsTitle);
        tit.anchoredPosition = new Vector2(0, yTT);

        RectTransform b = this.button.GetComponent<RectTransform>();
        b.sizeDelta = new Vector2(this.wB, this.hB / 2.5f);
        Vector2 locB = b.localPosition;
        // The existing x is kept; only the vertical placement is overridden.
        b.localPosition = new Vector2(locB.x, yB);
    }
}
