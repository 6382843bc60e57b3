/*
 * Shows a result window with a percentage chosen from the challenge's play time. On Start it
 * refreshes the screen size, lays out the window and sets the text; the exit button destroys the
 * parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsWinFIL : MonoBehaviour
{
    public RectTransform rectWindows;
    public Text textNumber;
    float wW, hW;


    void Start()
    {
        WelveLorInfo.instance.ReviewSizeScreen();
        SetSizeUI();

        SetPercentage();
    }

    public void SetSizeUI()
    {
        float w;
        float h;

        w = WelveLorInfo.screenWidth;
        h = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(w))
            wW = w * 65f / 100f;
        else
            wW = w * 57f / 100f;

        hW = wW * 1.3f;


        rectWindows.sizeDelta = new Vector2(wW, hW);
        // Raises the window by 2.5% of the screen height.
        rectWindows.localPosition = new Vector2(0, (h / 2) * 5 / 100);

    }


    //-------
    public void TouchButtonExit()
    {
        // Destroys the parent object, so the whole window goes, not only the object holding this
        // component.
        Destroy(transform.parent.gameObject);
    }

    public void SetPercentage()
    {
        int totalSeconds = 0;
        int seconds = ChallengeController.instance.timePlayingInSeconds;
        // Minutes and seconds are combined: 1 minute 10 seconds is 70 seconds and still gives 15%.
        // From 71 to 150 seconds the result is 10%, and anything longer gives 5%.
        totalSeconds = ChallengeController.instance.timePlayingInMinutes * 60 + seconds;

        if (totalSeconds <= 70)
            textNumber.text = "15%";
        else if (totalSeconds <= 150)
            textNumber.text = "10%";
        else
            textNumber.text = "5%";
    }
}
