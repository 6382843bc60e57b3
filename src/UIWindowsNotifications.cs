/*
 * Offers to subscribe to or unsubscribe from notifications, picking the mode from the FCM state
 * each time the layout is applied. Subscribing and skipping both record "NOTIFICATION_FIRST_TIME"
 * as 1 before closing. Unsubscribing waits for FCM to call HideUnsuscribe, swapping the button
 * label for a loader in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsNotifications : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public RectTransform textTitle;
    public RectTransform textDescription;
    public RectTransform buttonSubscribe;
    public RectTransform buttonUnsubscribe;
    public Text textInfo;
    public Text textPass;

    private float wW;
    private float hW;
    private float wTextQuestionTest;
    private float hTextQuestionTest;
    private float wB;
    private float hB;

    public GameObject loader;
    public GameObject textButtonUnsuscribe;

    public void SetMode()
    {
        // Only one of the two buttons stays active, which is why both can share the same position
        // in SetSizeUI.
        if(FCM.instance.NotificationsEnabled())
        {
            ShowUnsubcribe();
        }
        else
        {
            ShowModeSusbcribe();
        }
    }

    private void ShowUnsubcribe()
    {
        // Restores the label and hides the loader in case an earlier unsubscribe attempt left them
        // swapped.
        textButtonUnsuscribe.SetActive(true);
        loader.SetActive(false);

        textInfo.text = DataController.instance.GetTextUI("ui_unsubscribe_info");
        textPass.text = DataController.instance.GetTextUI("ui_subscribe_p2");

        buttonUnsubscribe.gameObject.SetActive(true);
        buttonSubscribe.gameObject.SetActive(false);
    }

    private void ShowModeSusbcribe()
    {
        textInfo.text = DataController.instance.GetTextUI("ui_subscribe_info");
        textPass.text = DataController.instance.GetTextUI("ui_subscribe_p1");

        buttonSubscribe.gameObject.SetActive(true);
        buttonUnsubscribe.gameObject.SetActive(false);
    }

    public void TouchSubscribe()
    {
        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            Debug.Log("<notifications> - Done");

            FCM.instance.EnableNotifications();
            // Stored right after enabling, so subscribing also marks the first-time prompt as
            // handled.
            PlayerPrefs.SetInt("NOTIFICATION_FIRST_TIME", 1);

            Hide();
        }
        else
        {
            UIViewsController.instance.PlayNeedInternet();
        }
    }

    public void TouchUnsubscribe()
    {
        // The label is swapped for the loader before the connectivity check; the offline branch
        // swaps them back.
        textButtonUnsuscribe.SetActive(false);
        loader.SetActive(true);

        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            // HideUnsuscribe is passed as the completion callback and restores the label and
            // loader before closing.
            FCM.instance.DisableNotifications(HideUnsuscribe);
        }
        else
        {
            UIViewsController.instance.PlayNeedInternet();
            textButtonUnsuscribe.SetActive(true);
            loader.SetActive(false);
        }
    }

    public void TouchPass()
    {
        // GetInt returns 0 for a missing key, so the flag is written the first time the user
        // skips.
        if (PlayerPrefs.GetInt("NOTIFICATION_FIRST_TIME") == 0)
        {
            PlayerPrefs.SetInt("NOTIFICATION_FIRST_TIME", 1);
        }

        Hide();
    }

    public void SetSizeUI()
    {
        // SetMode runs before the layout, so each resize also refreshes texts and button
        // visibility from the current FCM state.
        SetMode();
        float wScreen = WelveLorInfo.screenWidth;
        float hScreen = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(wScreen))
        {
            this.wW = wScreen * 80 / 100;
            this.wB = wScreen / 1.8f;
            this.hB = this.wB / 1.4f;
            this.wTextQuestionTest = this.wW / 1.2f;
            this.hTextQuestionTest = UIViewsController.hTextWindowsTitle * 2.7f;
        }
        else
        {
            this.wW = wScreen * 57 / 100;
            this.wB = wScreen / 2.5f;
            this.hB = this.wB / 1.4f;
            this.wTextQuestionTest = (this.wW) / 1.2f;
            this.hTextQuestionTest = UIViewsController.hTextWindowsTitle * 2.7f;
        }

        // The window is square here, unlike the 1.3 or 1.5 ratio used by the other windows.
        this.hW = this.wW * 1f;
        RectTransform recW = this.rectWindows;
        recW.sizeDelta = new Vector2(this.wW, this.hW);
        recW.localPosition = new Vector2(0, (hScreen / 2) * 10 / 100);

        float yTT = -this.hW * 0.09f;
        float yTD = -this.hW * 0.25f;
        float yB = -this.hB * 20 / 100;
        // The skip text sits lower on phones: -0.75 × hB, about -321.4 for a 1080-wide screen,
        // against -0.7 × hB on tablets.
        float yTP = !WelveLorInfo.IsTablet(wScreen) ? -this.hB * 75 / 100 : -this.hB * 70 / 100;

        RectTransform tit = this.textTitle;
        tit.sizeDelta = new Vector2(this.wW, UIViewsController.hTextWindowsTitle);
        tit.anchoredPosition = new Vector2(0, yTT);

        RectTransform des = this.textDescription.GetComponent<RectTransform>();
        des.sizeDelta = new Vector2(this.wTextQuestionTest, this.hTextQuestionTest);
        des.anchoredPosition = new Vector2(0, yTD);

        RectTransform bSCR = this.buttonSubscribe.GetComponent<RectTransform>();
        bSCR.sizeDelta = new Vector2(this.wB, this.hB / 2.5f);
        Vector2 locBS = bSCR.localPosition;
        // Both buttons get the same y, -0.2 × hB, keeping their current x.
        bSCR.localPosition = new Vector2(locBS.x, yB);

        RectTransform bUSCR = this.buttonUnsubscribe.GetComponent<RectTransform>();
        bUSCR.sizeDelta = new Vector2(this.wB, this.hB / 2.5f);
        Vector2 locBU = bUSCR.localPosition;
        bUSCR.localPosition = new Vector2(locBU.x, yB);

        RectTransform tp = this.textPass.GetComponent<RectTransform>();
        tp.sizeDelta = new Vector2(wW * 0.9f, this.hB / 7);
        tp.localPosition = new Vector2(0, yTP);
    }

    public void Hide()
    {
        UIViewsController.instance.HideWindowsNotifications();
    }

    /// <summary>
    /// The flag argument is not read; the method always restores the label, hides the loader and
    /// closes the window.
    /// </summary>
    public void HideUnsuscribe(bool caseUnsuscribe = true)
    {
        textButtonUnsuscribe.SetActive(true);
        loader.SetActive(false);

        UIViewsController.instance.HideWindowsNotifications();
    }
}
