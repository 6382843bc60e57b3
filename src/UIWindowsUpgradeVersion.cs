/*
 * Upgrade prompt. Download opens the store links and quits the app. Postponing hides the window,
 * counts the postponement in player prefs, and continues the intro when the Intro scene is active.
 * The window is sized from the screen width at start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIWindowsUpgradeVersion : MonoBehaviour
{
    public RectTransform rectWindows;
    public CanvasGroup canvasGroup;
    float wW, hW;
    float wB;

    void Start()
    {
        SetSizeUI();
    }

    public void TouchButtonDownload()
    {
        UIViewsController.instance.HideUpgradeVersion();
        Application.OpenURL("itms-apps:///itunes.apple.com/app/id0000000000");
        Application.OpenURL("market://details?id=" + Application.identifier);
        Application.Quit();
    }

    public void TouchTextDownloadAfter( )
    {
        UIViewsController.instance.HideUpgradeVersion();
        int loginOpened = PlayerPrefs.GetInt("CHECK_VERSION_TIMES", 0);
        // The counter stops at 2, so further postponements never raise it.
        if (loginOpened < 2)
        {
            loginOpened++;
            PlayerPrefs.SetInt("CHECK_VERSION_TIMES", loginOpened);
        }

        if (SceneManager.GetActiveScene().name.Equals("Intro"))
        {
            UIIntroApp.Continue();
        }
    }

    public void SetSizeUI()
    {
        float wH = WelveLorInfo.screenWidth;
        float hH = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(wH))
        {
            // Phones get a window 80% of screen width and tablets 57%, with height at 110% of
            // width. A 1000-wide phone screen gives an 800 by 880 window, raised by 5% of the
            // screen height.
            wW = (wH * 80) / 100;

            wB = (wH / 1.8f);
        }
        else
        {
            wW = (wH * 57) / 100;

            wB = (wH / 2.5f);
        }

        hW = wW * 1.1f;
        rectWindows.sizeDelta = new Vector2(wW, hW);
        rectWindows.localPosition = new Vector2(0, hH / 2 * 10 / 100);
    }
}
