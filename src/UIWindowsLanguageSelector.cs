/*
 * Lays out a language window from the screen size: it sizes the window, raises it slightly above
 * centre, and places the title, description and button at fixed fractions of the window or button
 * height.
 */
using UnityEngine;

public class UIWindowsLanguageSelector : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public RectTransform textTitle;
    public RectTransform textDescription;
    public RectTransform button;
    public UIButton uiButton;
    public UIContainerFlagsLanguage containerFlagsLanguage;

    private float wW;
    private float hW;
    private float wTextQuestionTest;
    private float hTextQuestionTest;
    private float wB;
    private float hB;

    /// <summary>
    /// Phones get a window 80% of the screen width with a description about 0.83 of it, while
    /// tablets get 57% with two thirds; the window height is 1.3 times its width in both cases.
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
            this.wTextQuestionTest = this.wW / 1.2f;
            this.hTextQuestionTest = UIViewsController.hTextWindowsTitle * 1.3f;
        }
        else
        {
            this.wW = wScreen * 57 / 100;
            this.wB = wScreen / 2.5f;
            this.hB = this.wB / 1.4f;
            this.wTextQuestionTest = (this.wW) / 1.5f;
            this.hTextQuestionTest = UIViewsController.hTextWindowsTitle * 1.5f;
        }

        this.hW = this.wW * 1.3f;
        RectTransform recW = this.rectWindows;
        recW.sizeDelta = new Vector2(this.wW, this.hW);
        // The raise is 5% of the screen height, e.g. 96 for a 1920 screen.
        recW.localPosition = new Vector2(0, (hScreen / 2) * 10 / 100);

        float yTT = -(this.hW * 12) / 100;
        float yTQT = -(this.hW * 22) / 100;
        // The button offset uses the button height hB, not the window height, so a 1080-wide phone
        // gives -0.9 × 428.6 ≈ -385.7.
        float yB = -this.hB * 90 / 100;

        RectTransform tit = this.textTitle;
        tit.sizeDelta = new Vector2(this.wW, UIViewsController.hTextWindowsTitle);
        tit.anchoredPosition = new Vector2(0, yTT);

        RectTransform q = this.textDescription.GetComponent<RectTransform>();
        q.sizeDelta = new Vector2(this.wTextQuestionTest, this.hTextQuestionTest);
        q.anchoredPosition = new Vector2(0, yTQT);

        RectTransform b = this.button.GetComponent<RectTransform>();
        b.sizeDelta = new Vector2(this.wB, this.hB / 2.5f);
        // Only y is changed, through localPosition; the button keeps whatever x it already had.
        Vector2 locB = b.localPosition;
        b.localPosition = new Vector2(locB.x, yB);
    }
}
