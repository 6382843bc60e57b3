/*
 * Shows the window where a product activation code is typed, and sends that code to the server. A
 * touch on the activate button checks the input locally, blocks further touches with antiTouch,
 * and starts the request coroutine. Its callback maps the returned code to a success path or to an
 * error sound and message. Update moves the window up while the on-screen keyboard is visible and
 * back down once it closes; statusMovedCanvas makes each move happen once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class UICalbenixWindowsActivationModeling : MonoBehaviour {

    #region variables
    public RectTransform rectWindows;
    public CanvasGroup canvasGroup;
    public Image imageProduct;
    public Text text;
    public Challenge_KIN_VIS_Modeling_Clay_1 mainScript;

    #region INPUT
    [Header("INPUT")]
    public UICodeActivation uICodeActivation;
    public GameObject antiTouch;
    #endregion
    #endregion

    /// <summary>
    /// Window size. A zero width means it has not been sized yet, so DisplayWindows sizes it on
    /// first display only.
    /// </summary>
    float w;
    float h;

    /// <summary>
    /// Set by SetProductInfo and read by TouchNotHaveProduct, so a window must be displayed before
    /// that touch is used.
    /// </summary>
    string product;

    #region KEYBOARD
    [HideInInspector]
    public Rect areaKeyboard;
    [HideInInspector]
    public bool statusMovedCanvas;
    float heightCanvas;
    #endregion

    public void Update() {
        if (TouchScreenKeyboard.visible) {
            MoveCanvasOpenKeyboard(rectWindows);
        } else {
            if (statusMovedCanvas) {
                MoveCanvasClosedKeyboard(rectWindows);
            }
        }
    }

    #region DISPLAY WINDOWS
    /// <summary>
    /// The width is 60% of the screen on tablets and 80% on phones, and the height is 1.7× the
    /// width. For example, a 1080-wide phone gives 864 × 1468.8.
    /// </summary>
    public void SetSizeWindows() {
        float bs = WelveLorInfo.screenWidth;
        if (WelveLorInfo.IsTablet()) {
            w = bs * 0.6f;
        } else {
            w = bs * 0.8f;
        }
        h = w * 1.7f;
        rectWindows.sizeDelta = new Vector2(w, h);
    }

    public void DisplayWindows(string product) {
        SetProductInfo(product);
        if (w == 0) {
            SetSizeWindows();
        }
        UIViewsController.instance.companionMsg.HideMessageNow();
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
    }
    #endregion

    #region HIDE WINDOWS ACTIVATION
    public void HideWindowsActivation() {
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.ShowMessage(0);
    }
    #endregion

    #region TOUCH BUTTON ACTIVATION
    public void TouchButtonActivation() {
        if (uICodeActivation.IsReadyCodeActivation()) {
            // Blocks touches while the code is checked and the request runs; every callback below
            // releases it.
            antiTouch.SetActive(true);
            if (DataController.instance.IsCalbenixCode(uICodeActivation.textCode)) {
                Debug.Log("<ui><challenge> - activation code entered");
                ActivationCalbenix();
            }
        } else {
            UIViewsController.instance.PlayMissingInputData();
            uICodeActivation.SetAllErrorColor();
            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, true, 0);
            antiTouch.SetActive(false);
        }
    }

    public void ActivationCalbenix() {
        REST_SignUp restSignUp = DataController.instance.restSignUp;
        // The request is built before connectivity is checked. Without a connection it is never
        // started.
        UnityWebRequest request = restSignUp.PUT_AddCalbenixCode_UWR(uICodeActivation.textCode);
        if (WelveLorInfo.CheckInternetFast(false, true)) {
            // The callback receives an int status. Codes without a case, other than 2, 0, 11, 12,
            // 13 and 503, only release antiTouch.
            StartCoroutine(restSignUp.WaitForRequest_AddCalbenixCode_UWR(CASE_ACTIVATION.ACTIVATION, request, (code) => {
                antiTouch.SetActive(false);
                switch (code) {
                    case 2: //Deu certo
                        Debug.Log("<api><code><calbenix> - Account/Item activated");
                        // On success the user data is saved and the active codes reviewed before
                        // the grid covers are refreshed, so each option is drawn with the new
                        // status.
                        DataController.instance.SaveUserData();
                        DataController.instance.parent.ReviewCodesActived();
                        foreach (UICalbenixItemGridOptionModeling option in mainScript.gridOptions) {
                            mainScript.ReviewStatusCover(option);
                        }
                        HideWindowsActivation();
                        // The input is cleared only on success, so after an error the typed code
                        // stays in place with error colouring.
                        uICodeActivation.ResetText();
                        break;
                    case 0: //Erro na API
                        Debug.Log("<api><code><calbenix> - Error Server");
                        UIViewsController.instance.PlayError();
                        uICodeActivation.SetAllErrorColor();
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"), true, true, 0);
                        break;
                    case 11: // Code is invalid
                        Debug.Log("<api><code><calbenix> - Error Invalid");
                        UIViewsController.instance.PlaySerialInvalid();
                        uICodeActivation.SetAllErrorColor();
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
                        break;
                    case 12: // Code is in use
                        Debug.Log("<api><code><calbenix> - Error In use");
                        UIViewsController.instance.PlaySerialInvalid();
                        uICodeActivation.SetAllErrorColor();
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);
                        break;
                    case 13: // Code license is active
                        Debug.Log("<api><code><calbenix> - Error License active");
                        uICodeActivation.SetAllErrorColor();
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);
                        break;
                    case 503: //Server in maintenance
                        UIViewsController.instance.ShowWindowsMaintenance();
                        break;
                }
            }));
        } else {
            UIViewsController.instance.PlayNeedInternet();
            antiTouch.SetActive(false);
        }
    }
    #endregion

    public void TouchBackground() {
        HideWindowsActivation();
    }

    public void TouchNotHaveProduct() {
        // Uses the product set by the last SetProductInfo, upper-cased, to get the link to open.
        Application.OpenURL(WelveLorInfo.instance.GetURLProduct(product.ToUpper()));
    }

    public void SetProductInfo(string p) {
        product = p;
        // The same prefixed key selects both the localized text, with "_twolines" added, and the
        // sprite name.
        p = "calbenix_product_" + p;
        Debug.Log("<ui><challenge> - SetProductInfo() " + p);
        text.text = DataController.instance.GetTextUI(p + "_twolines");
        // Sprites are matched by name "calbenix_product_<product>"; with several matches the last
        // one wins, with none the old sprite stays.
        foreach (Sprite img in mainScript.imgsProducts) {
            if (img.name == p) {
                imageProduct.sprite = img;
            }
        }
    }

    //Status keyboard (MOVE CANVAS)
    #region OPEN KEYBOARD

    public void SetAreaKeyboard() {
        // The keyboard area is taken as the bottom 40% of heightCanvas (a half minus a tenth). For
        // example, a heightCanvas of 1000 gives 400.
        areaKeyboard = new Rect(0f, 0f, (float)UnityEngine.Screen.width, heightCanvas / 2f - (heightCanvas / 10f));
    }

    public void MoveCanvasOpenKeyboard(RectTransform r) {
        SetAreaKeyboard();
        // A zero height skips the move. The flag keeps the window from shifting again on later
        // frames while the keyboard stays open.
        if (areaKeyboard.height != 0 && !statusMovedCanvas) {
            statusMovedCanvas = true;
            // With a heightCanvas of 1000 and an area of 400, h is 600 and the window is placed at
            // y = 600 − 400 = 200.
            float h = heightCanvas - areaKeyboard.height;
            r.localPosition = new Vector2(0, h - areaKeyboard.height);
        }
    }
    public void MoveCanvasClosedKeyboard(RectTransform r) {
        if (statusMovedCanvas) {
            statusMovedCanvas = false;
            r.localPosition = new Vector2(0, 0);
        }
    }
    #endregion

}
