/*
 * Shows a not-enough-storage window with the available space reported by DataController and the
 * space needed. Touching the button closes it through UIViewsController, and SetSizeUI sizes it
 * from the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsNeedSpace : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public RectTransform rectWindows;
    public RectTransform button;
    public UIButton uiButton;

    public Text textSpaceEnabled;
    public Text textSpaceNeeded;

    float wW, hW;
    float wB, hB;


    public void TouchButton()
    {
        UIViewsController.instance.HideWindowsNeedSpace();
    }

    public void SetInfoSpace(float mbNeeded)
    {
        textSpaceEnabled.text = DataController.instance.StorageGetAvailableSpace() + " MB";
        // A negative amount displays as 1 MB, so -3 shows "1 MB", while 0 and 2.5 show as given.
        if (mbNeeded < 0)
            mbNeeded = 1;
        textSpaceNeeded.text = mbNeeded + " MB";
    }

    public void SetSizeUI()
    {
        float w;
        float h;

        w = WelveLorInfo.screenWidth;
        h = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(w))
        {
            wW = w * 80f / 100f;
            wB = w / 1.8f;
            hB = wB / 1.4f;
        }
        else
        {
            wW = w * 57f / 100f;
            wB = w / 2.5f;
            hB = wB / 1.4f;
        }

        // Height is 1.3 times width on both phones and tablets; only the width and button size
        // depend on the device.
        hW = wW * 1.3f;

        rectWindows.sizeDelta = new Vector2(wW, hW);
        // Raises the window by 5% of the screen height.
        rectWindows.localPosition = new Vector2(0, (h / 2) * 10 / 100);


        RectTransform rtB = button.GetComponent<RectTransform>();
        rtB.sizeDelta = new Vector2(wB, hB / 2.5f);
        // The button keeps its X position and moves down by 90% of hB. On a 1000-wide phone, hB is
        // about 396.8, giving a Y of about -357.
        rtB.localPosition = new Vector2(rtB.localPosition.x, -hB*90/100);
    }
}
