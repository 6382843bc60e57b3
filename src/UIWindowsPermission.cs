/*
 * Lays out a permission window with a companion circle, title and button, and sets granted once
 * its button is touched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsPermission : MonoBehaviour
{
    [Header("Windows")]
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;

    public RectTransform rectCircleCompanion;
    public GameObject contIntro;
    public RectTransform rectTitle;
    public RectTransform textTitle;
    public RectTransform rectButton;

    private float wW;
    private float hW;

    private float sC;
    private float pYC;
    private float wB;
    private float hB;
    private float hTT;
    private float wTT;

    public bool granted;

    public void TouchButton()
    {
        UIViewsController.instance.HideWindowsPermission();
        // The window is hidden first and granted is set afterwards.
        granted = true;
    }

    public void SetSizeUI()
    {
        // Screen size is refreshed before it is read, so the layout reflects the current
        // dimensions.
        WelveLorInfo.instance.ReviewSizeScreen();

        float wScreen = WelveLorInfo.screenWidth;
        float hScreen = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(wScreen))
        {
            this.wW = wScreen * 80 / 100;
        }
        else
        {
            this.wW = wScreen * 57 / 100;
        }

        // Every size is derived from wW. For wW 864, the circle is about 250.6, the title 777.6 by
        // 69.1, the button about 483.8 by 152.1, and the window height 1468.8.
        this.sC = this.wW * 0.29f;
        this.pYC = this.sC * 0.1f;
        this.wTT = this.wW * 0.9f;
        this.hTT = this.wW * 0.08f;
        this.wB = this.wW * 0.8f;
        this.hB = this.wB * 0.22f;

        this.hW = this.wW * 1.7f;
        RectTransform recW = this.rectWindows;
        recW.sizeDelta = new Vector2(this.wW, this.hW);
        recW.localPosition = new Vector2(0, 0);

        RectTransform recC = this.rectCircleCompanion;
        recC.sizeDelta = new Vector2(this.sC, this.sC);
        recC.anchoredPosition = new Vector2(0, this.pYC);

        RectTransform recTitle = this.rectTitle;
        recTitle.sizeDelta = new Vector2(this.wTT, this.hTT);
        recTitle.anchoredPosition = new Vector2(0, -this.hTT * 1.7f);

        RectTransform recButton = this.rectButton;
        recButton.sizeDelta = new Vector2(this.wB * 0.7f, this.hB);
        // The button sits at -0.66 of the window height, about -969.4 for a window 864 wide.
        recButton.anchoredPosition = new Vector2(0, this.hW * -0.66f);
    }
}
