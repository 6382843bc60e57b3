/*
 * Collects a serial and, once it is complete, sends it to the server through the activation
 * request coroutine. It then maps the reported result code either to an error message or, on
 * success, to enabling the account section's PleIQ mode and closing. Start clears the input and
 * sizes the window from the screen. After that, Update shifts the window up once while the
 * on-screen keyboard shows and back to the origin when it hides, and statusMovedCanvas stops the
 * shift from repeating. antiTouch and loader block input during a request and are lowered again on
 * the outcome paths.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Window where a parent types a serial to unlock the WelveLor toy. Its layout and keyboard handling
/// match the Calbenix window, but any complete code goes straight to the server.
/// </summary>
public class UIWindowsCodeActivationWelveLor : MonoBehaviour
{
    /// <summary>
    /// Resized by SetSizeUI and repositioned by the keyboard methods; the child offsets are
    /// fractions of its height.
    /// </summary>
    public RectTransform rectWindows;

    public GameObject antiTouch;
    public GameObject loader;

    [Header("VIEW 1")]
    public RectTransform textTitle;
    public RectTransform textWhereFound;
    public RectTransform button;
    public UIButton uiButton;

    [Header("INPUT")]
    public RectTransform rectInputCode;
    public UICodeActivation uICodeActivation;

    [Header("AUDIO")]
    public AudioSource audioSource;

    /// <summary>
    /// Never assigned here, yet case 2 dereferences it, so it must be set before a serial can be
    /// activated.
    /// </summary>
    [HideInInspector]
    public UIMenuAccountSection uIMenuAccountSection;
    /// <summary>
    /// Window size and button reference size computed in SetSizeUI.
    /// </summary>
    private float wW;
    private float hW;
    private float wB;
    private float hB;

    /// <summary>
    /// Keyboard area derived from the canvas height alone; it is not measured from the real
    /// keyboard.
    /// </summary>
    [HideInInspector]
    public Rect areaKeyboard;

    /// <summary>
    /// Records that the window is currently raised, so a raise happens once per keyboard opening
    /// and a reset only follows a raise.
    /// </summary>
    [HideInInspector]
    public bool statusMovedCanvas;
    /// <summary>
    /// Stored by SetSizeUI for SetAreaKeyboard; if it were zero the keyboard height would be zero
    /// and no shift would happen.
    /// </summary>
    private float heightCanvas;

    public void Start()
    {
        uICodeActivation.ResetText();
        SetSizeUI();
    }

    public void Update()
    {
        // Checked every frame; the guard flag turns this into a single move per keyboard opening.
        if (TouchScreenKeyboard.visible)
        {
            MoveCanvasOpenKeyboard(rectWindows);
        }
        else
        {
            if (statusMovedCanvas)
            {
                MoveCanvasClosedKeyboard(rectWindows);
            }
        }
    }

    public void TouchButtonBack()
    {
        ResetViewStatus();
        // Deactivates the parent, closing the whole container; ResetViewStatus runs first so the
        // next opening shows an empty code and no loader.
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void TouchButtonActive()
    {
        // Without a complete code nothing is sent; only antiTouch is reset, since the loader was
        // never turned on on this path.
        if (uICodeActivation.IsReadyCodeActivation())
        {
            antiTouch.SetActive(true);
            loader.SetActive(true);

            //Activation WelveLor
            REST_SignUp _restSignUp = DataController.instance.restSignUp;
            // The request exists before connectivity is checked and is simply not used when the
            // device is offline.
            UnityWebRequest _UWR = _restSignUp.PUT_ActiveSerial_UWR(uICodeActivation.textCode);

            if (WelveLorInfo.CheckInternetFast(false, true))
            {
                // antiTouch is cleared for every result code before the switch; hiding the loader
                // is left to each case.
                StartCoroutine(_restSignUp.WaitForRequest_ActiveSerial_UWR(CASE_ACTIVATION.ACTIVATION, _UWR, (int code)=>
                {
                    antiTouch.SetActive(false);
                    switch (code)
                    {
                        // Code 2 means success: the user data is saved, the activated codes are
                        // reviewed again, the WelveLor mode is switched on, and the window closes.
                        case 2:
                            Debug.Log("<api><code> - Account/Item activated");

                            //Update Data and Save in PlayerPrefs
                            DataController.instance.SaveUserData();
                            DataController.instance.parent.ReviewCodesActived();

                            // The loader is not hidden in this case directly; TouchButtonBack
                            // hides it via ResetViewStatus.
                            uIMenuAccountSection.itemModePleIQ.SetEnabledMode();
                            uIMenuAccountSection.modePleIQEnabled = true;

                            TouchButtonBack();

                            break;
                        case 0:
                            Debug.Log("<api><code> - Error Server");

                            //Display Error Msg
                            UIViewsController.instance.PlayError();
                            uICodeActivation.SetAllErrorColor();
                            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"), true, true, 0);

                            //Show/Hide Objects
                            loader.SetActive(false);
                            break;
                        // 11 and 12 share the invalid-serial sound and the red input, with
                        // different message keys.
                        case 11:
                            Debug.Log("<api><code> - Error Invalid");

                            //Display Error Msg
                            UIViewsController.instance.PlaySerialInvalid();
                            uICodeActivation.SetAllErrorColor();
                            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);

                            //Show/Hide Objects
                            loader.SetActive(false);
                            break;
                        case 12:
                            Debug.Log("<api><code> - Error In use");

                            //Display Error Msg
                            UIViewsController.instance.PlaySerialInvalid();
                            uICodeActivation.SetAllErrorColor();
                            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);

                            //Show/Hide Objects
                            loader.SetActive(false);
                            break;
                        // 13 has no sound and reuses the message key of an incomplete code.
                        case 13:
                            Debug.Log("<api><code> - Error License active");

                            //Display Error Msg
                            uICodeActivation.SetAllErrorColor();
                            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);

                            //Show/Hide Objects
                            loader.SetActive(false);
                            break;
                        // 503 shows the maintenance window, whose button returns to the Intro
                        // scene.
                        case 503:
                            UIViewsController.instance.ShowWindowsMaintenance();
                            break;
                    }
                }));
            }
            else
            {
                // Display Error Msg
                UIViewsController.instance.PlayNeedInternet();
                antiTouch.SetActive(false);

                // Show/Hide Objects
                loader.SetActive(false);
            }
        }
        else
        {
            UIViewsController.instance.PlayMissingInputData();
            uICodeActivation.SetAllErrorColor();
            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, true, 0);
            antiTouch.SetActive(false);
        }
    }

    /// <summary>
    /// Resets only the text and the loader; antiTouch is managed by the callers.
    /// </summary>
    public void ResetViewStatus()
    {
        uICodeActivation.ResetText();
        loader.SetActive(false);
    }

    public void TouchWhereBuy()
    {
        // FromMX is checked first, so that branch opens its store page regardless of the app
        // language.
        if(DataController.instance.FromMX())
        {
            Application.OpenURL("https://www.bookstore.example/producto/home-kit");
        }
        else
        {
            // Spanish or Portuguese, compared without case, gets the default product page; every
            // other language gets the English one.
            if ((string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase)) ||
           (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase)))
            {
                Application.OpenURL("https://www.toymaker.example/products/home-kit");
            }
            else
            {
                Application.OpenURL("https://www.toymaker.example/en/products/home-kit");
            }
        }
    }

    /// <summary>
    /// Phones use 80% of the screen width for the window and tablets 57%, with the height fixed at
    /// 1.5 times the width. A 1536-wide tablet gives wW about 875.5, hW about 1313.3, wB 614.4 and
    /// hB about 438.9. Children are placed at -0.115, -0.58, -0.76 and -0.87 of hW.
    /// </summary>
    public void SetSizeUI()
    {
        float wScreen = WelveLorInfo.screenWidth;
        this.heightCanvas = WelveLorInfo.screenHeight;

        //Set size Dimensions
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

        this.hW = this.wW * 1.5f;
        this.rectWindows.sizeDelta = new Vector2(this.wW, this.hW);

        //Set position (Text Title)
        float yTT = -this.hW * 0.115f;
        RectTransform _rct1 = this.textTitle;
        // Uses the shared title height instead of a fraction of the window, so the title keeps its
        // height on any window size.
        _rct1.sizeDelta = new Vector2(this.wW * 0.9f, UIViewsController.hTextWindowsTitle * 1.5f);
        _rct1.anchoredPosition = new Vector2(0, yTT);

        //Set position & size (Input Code)
        float YRIC = -this.hW * 0.58f;
        RectTransform rectIC = this.rectInputCode;
        rectIC.sizeDelta = new Vector2(this.wW * 0.8f, this.hB * 0.33f);
        rectIC.anchoredPosition = new Vector2(0, YRIC);

        //Set position (Text where found)
        float yRoB = -this.hW * 0.76f;
        RectTransform _rct = this.textWhereFound;
        _rct.sizeDelta = new Vector2(this.wW * 0.9f, this.hB * 0.2f);
        _rct.anchoredPosition = new Vector2(0, yRoB);

        //Set position (Button active)
        float yB = -this.hW * 0.87f;
        RectTransform rectB = this.button.GetComponent<RectTransform>();
        rectB.sizeDelta = new Vector2(this.wB, this.hB / 3);
        rectB.anchoredPosition = new Vector2(0, yB);
    }

    public void SetAreaKeyboard()
    {
        // Half the canvas height minus a tenth gives 0.4 of it, e.g. 768 for 1920; the width comes
        // from Screen.width.
        areaKeyboard = new Rect(0, 0, Screen.width, (this.heightCanvas / 2) - this.heightCanvas / 10);
    }

    public void MoveCanvasOpenKeyboard(RectTransform r)
    {
        SetAreaKeyboard();
        if (areaKeyboard.height != 0 && !statusMovedCanvas)
        {
            statusMovedCanvas = true;

            //Calculando la diferencia de posición
            float restWindowsKeyboard = this.heightCanvas - areaKeyboard.height;

            // Since the keyboard height is 0.4H, this places the window at 0.2H, e.g. y = 384 on a
            // 1920 canvas.
            r.localPosition = new Vector2(0, restWindowsKeyboard - areaKeyboard.height);
        }
    }

    public void MoveCanvasClosedKeyboard(RectTransform r)
    {
        if (statusMovedCanvas)
        {
            statusMovedCanvas = false;
            // Resets to (0,0), so the window's resting position is assumed to be the origin.
            r.localPosition = new Vector2(0f, 0f);
        }
    }
}
