/*
 * Makes a square rating window and sends the chosen face value to the rating section: 4 or 5 goes
 * to RateApp, 1 to 3 goes to feedback, and 0 does nothing.
 */
using UnityEngine;

public class UIWindowsRate : MonoBehaviour
{
    public UIMenuRatingSection menuRating;
    public UIFacesRate facesRate;
    public RectTransform rectWindows;
    private float wW;
    private float hW;

    void Start()
    {
        SetSizeUI();
    }

    public void SetSizeUI()
    {
        float wScreen = WelveLorInfo.screenWidth;
        if (!WelveLorInfo.IsTablet(wScreen))
        {
            this.wW = wScreen * 80 / 100;
        }
        else
        {
            this.wW = wScreen * 57 / 100;
        }

        this.hW = this.wW;
        RectTransform recW = this.rectWindows;
        recW.sizeDelta = new Vector2(this.wW, this.hW);
    }

    public void TouchInContinue()
    {
        // A rateValue of 0 means no face was picked, so Continue does nothing and the window stays
        // open.
        if(facesRate.rateValue > 0)
        {
            DataController.instance.ANA.LogButtonTouch("rate_app_continue_" + facesRate.rateValue);
            // Values above 3 trigger RateApp; lower ones send feedback and disable further rating
            // prompts.
            if (facesRate.rateValue > 3)
            {
                menuRating.RateApp();
            }
            else
            {
                menuRating.Feedback();
                menuRating.DisabledUserForRate();
            }
            menuRating.HideWindowsRate();
        }
    }

    public void TouchInSkip()
    {
        menuRating.Skip();
    }
}
