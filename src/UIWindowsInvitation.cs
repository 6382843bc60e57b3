/*
 * Runs an invitation window with three panels: an intro, a registration form for a name and a
 * repeated email, and a done panel that links to a store page. ReviewStatus chooses between the
 * form and the done panel using the ABC_INV flag in PlayerPrefs. A successful server request sets
 * that flag to 1, so the form is skipped from then on. Submitting validates the fields, checks the
 * connection, and then sends the name and first email through restABC. Update moves the window
 * while the on-screen keyboard is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsInvitation : MonoBehaviour
{
    [Header("Windows")]
    public REST_CaldaRio restABC;

    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public RectTransform rectCircleCompanion;

    [Header("Intro")]
    public GameObject contIntro;
    public RectTransform rectTitle;
    public RectTransform rectDesc;
    public RectTransform rectPreview;
    public RectTransform rectButton;

    [Header("Register")]
    public GameObject contRegister;
    public RectTransform rectDescRegister;
    public InputField inputName;
    public InputField inputEmail1;
    public InputField inputEmail2;
    public RectTransform rectButtonSent;

    [Header("Done")]
    public GameObject contDone;
    public RectTransform rectCircleCheckamrk;
    public RectTransform rectDescDone;
    public RectTransform rectButtonOK;

    /// <summary>
    /// PlayerPrefs key; GetInt returns 0 when it is unset, so a first visit shows the form.
    /// </summary>
    public const string ABC_INV = "ABC_INV";

    /// <summary>
    /// readyName is updated by ReviewName as the user types; readyEmails is recomputed by
    /// ReviewEmailsSelected on each submit.
    /// </summary>
    bool readyName;
    bool readyEmails;


    float wW, hW;

    float sC;
    float pYC;


    float wB, hB;
    float hDB;
    float hIB;
    float hDD;
    float pYI;
    float pYCC;

    float hBB;


    float hTT;
    float wTT;

    float wIF, hIF;

    float sCC;



    /// <summary>
    /// While the keyboard is visible, the canvas is shifted for the keyboard area every frame. Once
    /// the keyboard hides, the window is moved back only if statusMovedCanvas shows it was moved.
    /// </summary>
    private void Update()
    {
        if (TouchScreenKeyboard.visible)
        {
            UIViewsController.instance.SetAreaKeyboard();
            UIViewsController.instance.MoveCanvasOpenKeyboard(rectWindows);
        }
        else
        {
            if (UIViewsController.instance.statusMovedCanvas)
                UIViewsController.instance.MoveCanvasClosedKeyboard(rectWindows);
        }
    }

    //-------- COMPANION
    public void SetInitialView()
    {
        // Always starts at the intro; the stored flag is read only when the start button is
        // pressed.
        contIntro.SetActive(true);

        contRegister.SetActive(false);
        contDone.SetActive(false);
    }

    public void TouchImgPreview()
    {
        // Only the exact code "EN" opens the English page; any other language opens the default
        // page.
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            Application.OpenURL("https://companion-app.example/en/");
        else
            Application.OpenURL("https://companion-app.example/");
    }

    public void TouchStartButton()
    {
        ReviewStatus();
    }

    public void ReviewStatus()
    {
        contIntro.SetActive(false);

        if (PlayerPrefs.GetInt(ABC_INV) == 0)
        {
            contRegister.SetActive(true);
            contDone.SetActive(false);
        }
        else
        {
            contRegister.SetActive(false);
            contDone.SetActive(true);
        }
    }

    public void TouchSentButton()
    {
        // The emails are re-checked here, but readyName keeps whatever the last ReviewName call
        // left. A name field never edited therefore stays false and turns red.
        ReviewEmailsSelected(inputEmail1.gameObject, inputEmail2.gameObject);
        if (!readyName)
            UIViewsController.SetRedInputfield(inputName.gameObject);

        if (!readyEmails)
        {
            UIViewsController.SetRedInputfield(inputEmail1.gameObject);
            UIViewsController.SetRedInputfield(inputEmail2.gameObject);
        }

        if (readyName && readyEmails)
        {
            // The connection is checked before the request; without one, only an error message is
            // shown and nothing is sent.
            StartCoroutine(WelveLorInfo.CheckInternetConnection(true, (bool isConnected) =>
            {
                if (isConnected)
                {
                    restABC.UseLoader(true);
                    // Only the first email is sent; the second serves just to confirm it.
                    UnityEngine.Networking.UnityWebRequest uwr = restABC.PUT_CaldaRioInvitation_UWR(inputName.text, inputEmail1.text);
                    StartCoroutine(restABC.WaitForRequest_PUT_CaldaRioInvitation_UWR(uwr, (int code) =>
                    {
                        // Code 0 switches to the done panel, logs the event and stores the flag so
                        // later visits skip the form. Code 1 (general error) and code 2 (email
                        // already used) show a message and leave the form open for another try.
                        // Other codes do nothing.
                        switch (code)
                        {
                            case 0:
                                Debug.Log("<abc> - GOOD " + code);
                                contRegister.SetActive(false);
                                contDone.SetActive(true);
                                DataController.instance.ANA.LogABC("request_invitation");
                                PlayerPrefs.SetInt(ABC_INV, 1);
                                break;
                            case 1:
                                Debug.Log("<abc> - ERROR " + code);
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("general_was_a_error"), true, true);
                                break;
                            case 2:
                                Debug.Log("<abc> - EMAIL USED " + code);
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_email_used"), true, true);
                                break;
                            default:
                                break;
                        }
                    }));
                }
                else
                    UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("general_need_internet_to_continue"), true, true);
            }));
        }
    }

    public void TouchOKButton()
    {
        // OK both opens the store page and closes the window.
        TouchButtonDownload();
        UIViewsController.instance.HideWindowsInvitation();
    }

    public void TouchButtonDownload()
    {
        DataController.instance.ANA.LogABC("visit_store");
        string packageName = "com.example.companionapp";
        Application.OpenURL("market://details?id=" + packageName);
    }


    /// <summary>
    /// Any non-empty text counts as a valid name. An empty field turns grey rather than red; red is
    /// set only by TouchSentButton.
    /// </summary>
    public void ReviewName(GameObject obj)
    {
        InputField inputFieldAux = obj.GetComponent<InputField>();

        if (inputFieldAux.text.Length >= 1)
        {
            readyName = true;
            UIViewsController.SetGreenInputfield(obj);
        }
        else
        {
            if (inputFieldAux.text.Length >= 0 && inputFieldAux.text.Length < 1)
                UIViewsController.SetGreyInputfield(obj);
            readyName = false;
        }
    }

    /// <summary>
    /// Lower-cases the text in place before matching, so the field shows the lower-cased address.
    /// This only colours the field and leaves readyEmails unchanged.
    /// </summary>
    public void ReviewEmailSelected(GameObject objAuxEmail)
    {
        InputField inputFieldAux = objAuxEmail.GetComponent<InputField>();
        inputFieldAux.text = inputFieldAux.text.ToLower();

        if (DataController.instance.ReviewEmailExpression(inputFieldAux.text))
        {
            UIViewsController.SetGreenInputfield(objAuxEmail);
        }
        else
            UIViewsController.SetGreyInputfield(objAuxEmail);
    }

    public void ReviewEmailsSelected(GameObject email1, GameObject email2)
    {
        readyEmails = false;

        InputField inputFieldAux1 = email1.GetComponent<InputField>();
        InputField inputFieldAux2 = email2.GetComponent<InputField>();

        // Both equality and format are checked here.
        if (inputFieldAux1.text == inputFieldAux2.text && DataController.instance.ReviewEmailExpression(inputFieldAux1.text))
        {
            readyEmails = true;
            UIViewsController.SetGreenInputfield(email1);
            UIViewsController.SetGreenInputfield(email2);
        }
        else
        {
            readyEmails = false;
            UIViewsController.SetRedInputfield(email1);
            UIViewsController.SetRedInputfield(email2);
        }
    }
    //------------




    public void SetSizeUI()
    {
        // All sizes come from the screen width. On a 1000-wide phone, the window is 800 by 1040,
        // the companion circle 232, the buttons 640 by 140.8 and the inputs 672 by 120.96.
        float w;
        float h;

        // Refreshes the cached screen size before reading it.
        WelveLorInfo.instance.ReviewSizeScreen();
        w = WelveLorInfo.screenWidth;
        h = WelveLorInfo.screenHeight;

        Debug.Log("<location> - SetSize() " + w + " " + h);

        if (!WelveLorInfo.IsTablet(w))
        {
            wW = w * 80f / 100f;
            sC = wW * 0.29f;

            pYC = sC * 0.1f;

            wTT = wW * 0.9f;
            hTT = wW * 0.08f;

            wB = wW * 0.8f;
            hB = wB * 0.22f;

            wIF = wB * 1.05f;


            sCC = wW * 0.38f;
            // Height follows width, so the window keeps a 1.3 ratio on phones and 1.25 on tablets.
            hW = wW * 1.3f;

            hDB = hTT * 3;

            hIB = hB * 2.5f;

            pYI = hW * -0.25f;

            hDD = wTT * 0.3f;
            pYCC = -hTT * 0.7f;

            hBB = w * 0.2f;
        }
        else
        {
            wW = w * 70f / 100f;

            sC = wW * 0.2f;

            pYC = sC * 0.1f;

            wTT = wW * 0.85f;
            hTT = wW * 0.07f;

            wB = wW * 0.7f;
            hB = wB * 0.22f;

            wIF = wB * 1.05f;

            sCC = wW * 0.3f;
            hW = wW * 1.25f;

            hDB = hTT * 2.5f;

            hIB = hB * 3f;

            pYI = hW * -0.2f;

            hDD = wTT * 0.25f;
            pYCC = -hTT * 0.9f;

            hBB = w * 0.12f;
        }

        // Used by both branches: input height is 18% of input width.
        hIF = wIF * 0.18f;

        rectWindows.sizeDelta = new Vector2(wW, hW);
        rectWindows.localPosition = new Vector2(0, 0);

        rectCircleCompanion.sizeDelta = new Vector2(sC, sC);
        rectCircleCompanion.anchoredPosition = new Vector2(0, pYC);

        RectTransform rt = rectTitle;
        rt.sizeDelta = new Vector2(wTT, hTT);
        rt.anchoredPosition = new Vector2(0, -hTT * 1.7f);

        RectTransform rt2 = rectDesc;
        rt2.sizeDelta = new Vector2(wTT, hDB);
        rt2.anchoredPosition = new Vector2(0, hTT * -0.5f);

        RectTransform rt3 = rectPreview;
        rt3.sizeDelta = new Vector2(wTT, hIB);
        rt3.anchoredPosition = new Vector2(0, pYI);

        RectTransform rt4 = rectButton;
        rt4.sizeDelta = new Vector2(wB, hB);
        // The intro, register and done buttons share one size and sit 62% of the window height
        // down, so the button stays in place when panels switch.
        rt4.anchoredPosition = new Vector2(0, hW * -0.62f);


        RectTransform rt5 = rectDescRegister;
        rt5.sizeDelta = new Vector2(wTT, hTT * 0.8f);
        rt5.anchoredPosition = new Vector2(0, -hTT * 0.3f);

        RectTransform rt6 = inputName.GetComponent<RectTransform>();
        rt6.sizeDelta = new Vector2(wIF, hIF);
        // The three inputs step down by 14% of the window height each: 12%, 26% and 40%.
        rt6.anchoredPosition = new Vector2(0, hW * -0.12f);

        RectTransform rt7 = inputEmail1.GetComponent<RectTransform>();
        rt7.sizeDelta = new Vector2(wIF, hIF);
        rt7.anchoredPosition = new Vector2(0, hW * -0.26f);

        RectTransform rt8 = inputEmail2.GetComponent<RectTransform>();
        rt8.sizeDelta = new Vector2(wIF, hIF);
        rt8.anchoredPosition = new Vector2(0, hW * -0.40f);

        RectTransform rt9 = rectButtonSent;
        rt9.sizeDelta = new Vector2(wB, hB);
        rt9.anchoredPosition = new Vector2(0, hW * -0.62f);



        RectTransform rt10 = rectCircleCheckamrk;
        rt10.sizeDelta = new Vector2(sCC, sCC);
        rt10.anchoredPosition = new Vector2(0, pYCC);

        RectTransform rt11 = rectDescDone;
        rt11.sizeDelta = new Vector2(wTT, hDD);
        rt11.anchoredPosition = new Vector2(0, hW * -0.35f);

        RectTransform rt12 = rectButtonOK;
        rt12.sizeDelta = new Vector2(wB, hB);
        rt12.anchoredPosition = new Vector2(0, hW * -0.62f);
    }
}
