/*
 * Drives a modal window for entering and sending a product activation code, with four views: an
 * entry form, a help view on where to find the code, an expired notice and an about-to-expire
 * notice. Callers first lay out the window with SetSizeUI, pick a mode with SetModeActivation,
 * SetModeExpired or SetModeToExpired, and choose the CX book or Calbenix product artwork. Touch
 * handlers move between views and count depth in step, which TouchButtonBack unwinds.
 * TouchButtonActive checks the typed code and routes it to one of two REST activation requests.
 * Their callbacks turn a numeric result into a refresh of shelf covers, a sound and an error
 * message. Update moves the window up while the on-screen keyboard is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

public class UIWindowsCodeActivation : MonoBehaviour {

    /// <summary>
    /// The chosen mode decides which view opens first and how TouchButtonBack unwinds;
    /// SetModeExpired, SetModeActivation and SetModeToExpired each set it and show the matching
    /// view.
    /// </summary>
    public enum MODE_WINDOWS {
        EXPIRED,
        ACTIVATION,
        TO_EXPIRED
    }

    public CanvasGroup canvasGroup;

    public RectTransform rectWindows;

    /// <summary>
    /// Exactly one of these four groups is shown at a time: each view switch below sets one to true
    /// and the other three to false through UIViewsController.
    /// </summary>
    public CanvasGroup cgViewOne;
    public CanvasGroup cgViewTwo;
    public CanvasGroup cgViewExpired;
    public CanvasGroup cgViewToExpired;
    public GameObject viewOne;
    public GameObject viewTwo;
    public GameObject viewExpired;
    public GameObject viewToExpired;
    public GameObject productCalbenix;
    public Image imgProductCalbenix;
    public GameObject bookHorizontal;
    public GameObject bookVertical;
    public CanvasGroup cgBookHorizontal;
    public CanvasGroup cgBookVertical;
    public CanvasGroup cgProductCalbenix;
    public Image imgBookHorizontal;
    public Image imgBookVertical;
    public GameObject antiTouch;
    /// <summary>
    /// Swapped between the two sprites below: SetBookCover puts coverFoundCodeCX here and
    /// SetProductCalbenix puts coverFoundCodeCalbenix here.
    /// </summary>
    public Image imgFoundCode;
    public Sprite coverFoundCodeCX;
    public Sprite coverFoundCodeCalbenix;

    /// <summary>
    /// Used after a successful activation to reach the account section's activities canvas, which
    /// is instantiated. ActivationPleIQCX looks it up by scene object name if the reference is
    /// null.
    /// </summary>
    public UIMenuWindows menuWindows;

    [Header("VIEW 1")]
    public RectTransform textTitle;
    public RectTransform textWhereFound;
    public RectTransform button;
    public UIButton uiButton;

    [Header("INPUT")]
    public RectTransform rectInputCode;
    /// <summary>
    /// Owns the typed code: this window reads its textCode and the part2 and part3 input fields,
    /// asks whether it is complete, and tells it to clear or show error colours.
    /// </summary>
    public UICodeActivation uICodeActivation;

    [Header("VIEW 2")]
    public RectTransform rectCircleExpired;
    public RectTransform textTitle2;
    public RectTransform textDesc1;
    public RectTransform textDesc2;
    public RectTransform buttonObtain;

    [Header("VIEW 0 EXP")]
    public RectTransform textTitleV0;
    public RectTransform textDesc1V0;
    public RectTransform buttonObtainV0;
    public RectTransform buttonActiveV0;

    [Header("VIEW TO EXP")]
    public RectTransform rectCircleToExpired;
    public RectTransform textTitleToExp;
    public RectTransform textDaysLeftToExp;
    public RectTransform textDesc1ToExp;
    public RectTransform buttonObtainToExp;
    public RectTransform buttonActiveToExp;

    [HideInInspector]
    public UIGridCoverCX currentCoverCX;

    [HideInInspector]
    public UIGridCoverCalbenix currentCoverCalbenix;

    /// <summary>
    /// The shelf that hosts this window: it closes the window, holds the CX and Calbenix cover
    /// lists that are refreshed after activation, and holds the Calbenix product sprites.
    /// </summary>
    public UIGridShelf uIGridShelf;

    /// <summary>
    /// Set only by SetSizeUI: wW and hW become the window's width and height, and wB and hB size
    /// the buttons and the input row.
    /// </summary>
    private float wW;
    private float hW;
    private float wB;
    private float hB;

    public GameObject loader;

    [Header("AUDIO")]
    public AudioSource audioSource;

    /// <summary>
    /// Navigation depth inside the current mode: TouchWhereFound and TouchViewActiveCodeFromExpired
    /// add one, TouchButtonBack subtracts one down to zero, and ResetViewStatus sets it to zero.
    /// </summary>
    private int step;

    [HideInInspector]
    public Rect areaKeyboard;
    [HideInInspector]
    public bool statusMovedCanvas;
    /// <summary>
    /// Screen height copied in SetSizeUI. Until then it is zero, so the keyboard area has zero
    /// height and the window is not moved.
    /// </summary>
    private float heightCanvas;
    [HideInInspector]
    public MODE_WINDOWS mode;

    private bool readySerial;
    private int numCharacters;
    private bool eliminateCharacter;

    /// <summary>
    /// Fills the where-found label only when the app's text data is already loaded; otherwise the
    /// label keeps whatever text it had.
    /// </summary>
    public void Awake() {
        if (DataController.isTextAppReady == true) {
            SetTextWhereFoundCode();
        }
    }

    /// <summary>
    /// Polls the platform keyboard on each frame. The statusMovedCanvas flag turns this polling
    /// into a single raise when the keyboard opens and a single reset when it closes.
    /// </summary>
    public void Update() {
        if (TouchScreenKeyboard.visible) {
            MoveCanvasOpenKeyboard(rectWindows);
        }
        else {
            if (statusMovedCanvas == true) {
                MoveCanvasClosedKeyboard(rectWindows);
            }
        }
    }

    /// <summary>
    /// Restores the default where-found text and turns its Button back on, so the label again opens
    /// the help view.
    /// </summary>
    public void SetTextWhereFoundCode() {
        textWhereFound.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_active_where");
        textWhereFound.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Replaces the where-found text with the problem message and turns off its Button, so tapping
    /// the label no longer opens the help view. The invalid-code callbacks use it for items whose
    /// name contains JCS.
    /// </summary>
    public void SetTextProblemWithCodeJCS() {
        textWhereFound.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_problem_cx");
        textWhereFound.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// The area is 40% of heightCanvas, because half minus a tenth is 0.5h − 0.1h; with
    /// heightCanvas 1000 it is 400 high. Its width is the screen width and is not used elsewhere
    /// here.
    /// </summary>
    public void SetAreaKeyboard() {
        areaKeyboard = new Rect(0, 0, Screen.width, heightCanvas / 2 - (heightCanvas / 10));
    }

    /// <summary>
    /// Raises the window once per keyboard opening. A zero height, as before SetSizeUI has run,
    /// leaves it where it is.
    /// </summary>
    public void MoveCanvasOpenKeyboard(RectTransform r) {
        SetAreaKeyboard();
        if (areaKeyboard.height != 0 && statusMovedCanvas == false) {
            statusMovedCanvas = true;
            // With heightCanvas 1000: the area is 400, y is 1000 − 400 = 600, and the local y
            // becomes 600 − 400 = 200, which is 20% of the canvas height.
            float y = heightCanvas - areaKeyboard.height;
            r.localPosition = new Vector2(0, y - areaKeyboard.height);
        }
    }

    /// <summary>
    /// Returns the window to the local origin, which SetSizeUI assumes as the resting spot, and
    /// clears the flag so the next keyboard opening can raise it again.
    /// </summary>
    public void MoveCanvasClosedKeyboard(RectTransform r) {
        if (statusMovedCanvas == true) {
            statusMovedCanvas = false;
            r.localPosition = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Unwinds one navigation step: it chooses the view from the current mode and the step before
    /// decrementing, then lowers step once at the end.
    /// </summary>
    public void TouchButtonBack() {

        // The EXPIRED path is expired view (step 0), then entry view (step 1), then help view
        // (step 2). Back at 2 shows the entry view, back at 1 shows the expired view, and back at
        // 0 closes the window.
        if (mode.Equals(MODE_WINDOWS.EXPIRED) == true) {
            if (step == 0) {
                uIGridShelf.HideWindowsCodeActivation();
            }
            else if (step == 1) {
                UIViewsController.instance.ShowCanvasGroup(cgViewOne, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewExpired, true);
                UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
            }
            else {
                UIViewsController.instance.ShowCanvasGroup(cgViewOne, true);
                UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
            }
        }
        else if (mode.Equals(MODE_WINDOWS.TO_EXPIRED) == true) {
            // The about-to-expire notice has no inner views, so back closes the window whatever
            // step holds.
            uIGridShelf.HideWindowsCodeActivation();
        }
        else if (mode.Equals(MODE_WINDOWS.ACTIVATION) == true) {
            if (step == 0) {
                uIGridShelf.HideWindowsCodeActivation();
            }
            else if (step == 1) {
                UIViewsController.instance.ShowCanvasGroup(cgViewOne, true);
                UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
                UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
            }
        }

        // The decrement runs after the view choice above and stops at zero, so a back press that
        // closes the window leaves step at 0 for the next opening.
        if (step > 0) {
            step--;
        }
    }

    /// <summary>
    /// Opens the help view that explains where the code is printed and records one level of depth
    /// for TouchButtonBack.
    /// </summary>
    public void TouchWhereFound() {
        step++;
        UIViewsController.instance.ShowCanvasGroup(cgViewOne, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, true);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
    }

    /// <summary>
    /// Puts the window back at its entry view with cleared input and zero depth. It does not change
    /// mode, so a caller that needs another mode sets it afterwards.
    /// </summary>
    public void ResetViewStatus() {
        step = 0;
        uICodeActivation.ResetText();
        UIViewsController.instance.ShowCanvasGroup(cgViewOne, true);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
    }

    /// <summary>
    /// Goes from the expired notice to the entry form and adds one level, which lets
    /// TouchButtonBack in EXPIRED mode return to the expired view.
    /// </summary>
    public void TouchViewActiveCodeFromExpired() {
        step++;
        UIViewsController.instance.ShowCanvasGroup(cgViewOne, true);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
    }

    /// <summary>
    /// From the about-to-expire notice: calls RunActived on the current CX cover, then closes the
    /// window without any request.
    /// </summary>
    public void TouchContinueToExpire() {
        currentCoverCX.RunActived();
        uIGridShelf.HideWindowsCodeActivation();
    }

    /// <summary>
    /// Opens the product page URL for the shelf's current item key, which is upper-cased before the
    /// lookup in WelveLorInfo.
    /// </summary>
    public void TouchButtonObtain() {
        Application.OpenURL(WelveLorInfo.instance.GetURLProduct(UIGridShelf.currentItemMoreInfo.ToUpper()));
    }

    /// <summary>
    /// Like TouchButtonObtain, but asks WelveLorInfo for the renovation URL of the same upper-cased
    /// item key.
    /// </summary>
    public void TouchButtonObtainCodeRenovation() {
        Application.OpenURL(WelveLorInfo.instance.GetURLProductRenovation(UIGridShelf.currentItemMoreInfo.ToUpper()));
    }

    /// <summary>
    /// Entry point of the Activate button. With a complete code it blocks touches, shows the loader
    /// and starts exactly one of the two activation requests, whose callbacks undo the blocking.
    /// With an incomplete code it only reports the missing input.
    /// </summary>
    public void TouchButtonActive() {
        if (uICodeActivation.IsReadyCodeActivation() == true) {
            antiTouch.SetActive(true);
            loader.SetActive(true);
            DataController.instance.LoadFileBN3();
            // Builds the key checked against the BN3 list: the second and third input parts
            // upper-cased and joined by a hyphen, for example "ab12" and "cd34" give "AB12-CD34".
            // LoadFileBN3 runs first so the list is loaded before CompareBN3 uses it.
            string codeControllerBN3 = uICodeActivation.part2.inputField.text.ToUpper() + "-" + uICodeActivation.part3.inputField.text.ToUpper();
            // The order of these checks matters. A code that matches BN3 is always sent as a CX
            // serial, even if IsCalbenixCode would also accept it. Only codes that fail both checks
            // are sent as typed.
            if (DataController.instance.CompareBN3(codeControllerBN3) == true) {
                ActivationPleIQCX("CXE-" + codeControllerBN3);
            }
            else if (DataController.instance.IsCalbenixCode(uICodeActivation.textCode) == true) {
                ActivationCalbenix();
            }
            else {
                ActivationPleIQCX(uICodeActivation.textCode);
            }
        }
        else {
            // Incomplete code: a sound, red fields and a message. Only antiTouch is reset here,
            // because the loader was never shown on this path.
            UIViewsController.instance.PlayMissingInputData();
            uICodeActivation.SetAllErrorColor();
            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, true, 0);
            antiTouch.SetActive(false);
        }
    }

    private bool needFirstSignal = true;
    private bool needSecondSignal = true;
    /// <summary>
    /// Sends the full typed code as a Calbenix code and reacts to the integer result passed to the
    /// callback. The request object is built before the connectivity check; without a connection no
    /// coroutine starts and only the overlays are cleared.
    /// </summary>
    public void ActivationCalbenix() {
        REST_SignUp restCtrl = DataController.instance.restSignUp;
        UnityWebRequest request = restCtrl.PUT_AddCalbenixCode_UWR(uICodeActivation.textCode);

        // CheckInternetFast decides whether the coroutine starts at all; the callback runs only on
        // the path where it does.
        if (WelveLorInfo.CheckInternetFast(false, true) == true) {
            StartCoroutine(restCtrl.WaitForRequest_AddCalbenixCode_UWR(
                CASE_ACTIVATION.ACTIVATION,
                request,
                (code) => {
                    // Clearing the touch blocker first means every result code, including ones the
                    // switch does not list, gives input back to the user.
                    antiTouch.SetActive(false);

                    switch (code) {
                        // Code 2 is the success result: user data is saved and the active codes
                        // are reviewed before any view changes, then the window closes on one of
                        // the two branches below.
                        case 2:
                            {
                                Debug.Log("<api><code><calbenix> - Account/Item activated " + UIGridShelfPetsSelection.needActivedPet.ToString());
                                DataController.instance.SaveUserData();
                                DataController.instance.parent.ReviewCodesActived();
                                // When the activation was started from pet selection, the window
                                // closes back into that shelf. Otherwise the Calbenix covers are
                                // refreshed and the activities canvas is opened.
                                if (UIGridShelfPetsSelection.needActivedPet == true) {
                                    loader.SetActive(false);
                                    uIGridShelf.HideWindowsCodeActivation();
                                    PlayCongratSound();
                                    uIGridShelf.ui.gridCalbenixPetSelection.HideShelfView2();
                                }
                                else {
                                    // Covers are refreshed only while the Calbenix shelf is the one
                                    // showing.
                                    if (uIGridShelf.currentShelfCase == UIGridShelf.SHELF_CASE.CALBENIX) {
                                        foreach (UIGridCoverCalbenix c in uIGridShelf.itemsCalbenix) {
                                            c.RefreshStatus();
                                        }
                                    }
                                    loader.SetActive(false);
                                    PlayCongratSound();
                                    uIGridShelf.HideWindowsCodeActivation();
                                    Instantiate(menuWindows.uIMenuAccountSection.canvasContentActivities);
                                }
                                // Runs on both success branches, after the window is closed.
                                uIGridShelf.ui.EnableSwichtMode();
                            }
                            break;

                        // Error
                        case 0:
                            {
                                // Code 0: server error. The message is shown and the loader
                                // hidden, while the window stays open with the code still typed.
                                Debug.Log("<api><code><calbenix> - Error Server");
                                UIViewsController.instance.PlayError();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"), true, true, 0);
                                loader.SetActive(false);
                            }
                            break;

                        // Serial Invalid
                        case 11:
                            {
                                // The null-conditional makes a missing current item count as no
                                // match, so the where-found text is left unchanged.
                                Debug.Log("<api><code><calbenix> - Error Invalid");
                                if (UIGridShelf.currentItemSelected?.ToUpper().Contains("JCS") == true) {
                                    SetTextProblemWithCodeJCS();
                                }

                                UIViewsController.instance.PlaySerialInvalid();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
                                loader.SetActive(false);
                            }
                            break;

                        // Serial In Use
                        case 12:
                            {
                                // Code 12: the code is already in use. It shares the invalid-code
                                // sound and message settings, with its own text key.
                                Debug.Log("<api><code><calbenix> - Error In use");
                                UIViewsController.instance.PlaySerialInvalid();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);
                                loader.SetActive(false);
                            }
                            break;
                        case 13:
                            {
                                // Code 13 shows the ui_error_code_missing text; the CX callback
                                // maps the same code to ui_error_code_ready_license.
                                Debug.Log("<api><code><calbenix> - Error License active");
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);
                                loader.SetActive(false);
                            }
                            break;
                        case 503:
                            {
                                // Code 503 hands control to the maintenance window; this branch
                                // does not change the loader or the input colours.
                                UIViewsController.instance.ShowWindowsMaintenance();
                            }
                            break;
                    }
                }
            ));
        }
        else {
            UIViewsController.instance.PlayNeedInternet();
            antiTouch.SetActive(false);
            loader.SetActive(false);
        }
    }

    /// <summary>
    /// Sends finalcode as a CX serial. Besides the serial typed as is, it receives the CXE-prefixed
    /// BN3 form built in TouchButtonActive. Unlike the Calbenix path, most references are checked
    /// for null and looked up again by scene object name when missing.
    /// </summary>
    public void ActivationPleIQCX(string finalcode) {
        UnityEngine.Debug.Log("<code> ActivationPleIQCX() " + finalcode);

        REST_SignUp restCtrl = DataController.instance.restSignUp;
        // Falls back to the REST_SignUp component on the scene object named "DataController" when
        // the singleton's reference is empty.
        if (restCtrl == null) restCtrl = GameObject.Find("DataController").gameObject.GetComponent<REST_SignUp>();
        UnityWebRequest request = restCtrl.PUT_ActiveSerial_UWR(finalcode);
        // A null request ends the method at once, leaving antiTouch and the loader in the state
        // the caller put them in.
        if (request == null) return;

        if (WelveLorInfo.CheckInternetFast(false, true) == true) {
            StartCoroutine(restCtrl.WaitForRequest_ActiveSerial_UWR(CASE_ACTIVATION.ACTIVATION,
                request,
                (code) => {
                    // Runs for every result code before the switch, so touches are unblocked even
                    // for unlisted codes.
                    if (antiTouch != null) antiTouch.SetActive(false);

                    switch (code) {
                        case 2:
                            {
                                Debug.Log("<api><code> - Account/Item activated");
                                DataController.instance.SaveUserData();
                                DataController.instance.parent.ReviewCodesActived();
                                // The shelf reference is found again by name if it was lost,
                                // because the steps below need its CX covers, its close method and
                                // its UI controller.
                                if (uIGridShelf == null) {
                                    uIGridShelf = GameObject.Find("UIGridShelfProducts").GetComponent<UIGridShelf>();
                                }
                                // All CX covers are refreshed whichever shelf is showing, unlike
                                // the Calbenix path, which refreshes only on the Calbenix shelf.
                                foreach (UIGridCoverCX c in uIGridShelf.coversCX) {
                                    c.RefreshStatus();
                                }

                                if (loader != null) loader.SetActive(false);
                                PlayCongratSound();
                                uIGridShelf.HideWindowsCodeActivation();

                                // Each link in menuWindows, uIMenuAccountSection and
                                // canvasContentActivities is found again by name if null; any link
                                // still missing clears this flag, and the activities canvas is
                                // then not instantiated.
                                bool needSectionAccount = true;
                                if (menuWindows == null) {
                                    menuWindows = GameObject.Find("CanvasUIMenu").GetComponent<UIMenuWindows>();
                                }
                                if (menuWindows == null) needSectionAccount = false;
                                else {
                                    if (menuWindows.uIMenuAccountSection == null) {
                                        menuWindows.uIMenuAccountSection = GameObject.Find("SectionAccount").GetComponent<UIMenuAccountSection>();
                                    }
                                    if (menuWindows.uIMenuAccountSection == null) {
                                        needSectionAccount = false;
                                    } else {
                                        if (menuWindows.uIMenuAccountSection.canvasContentActivities == null)
                                            needSectionAccount = false;
                                    }
                                }
                                // The activities canvas is instantiated only once the whole chain
                                // has been found.
                                if (needSectionAccount == true) {
                                    if (menuWindows.uIMenuAccountSection.canvasContentActivities != null)
                                        Instantiate(menuWindows.uIMenuAccountSection.canvasContentActivities);
                                }

                                // The shelf's UI controller is also found by name if null, so
                                // EnableSwichtMode can run after a successful activation.
                                if (uIGridShelf.ui == null) uIGridShelf.ui = GameObject.Find("CanvasUI").GetComponent<UIController>();
                                uIGridShelf.ui.EnableSwichtMode();
                            }
                            break;

                        // Error
                        case 0:
                            {
                                Debug.Log("<api><code> - Error Server");
                                UIViewsController.instance.PlayError();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"), true, true, 0);
                                if (loader != null) loader.SetActive(false);
                            }
                            break;

                        // Serial Invalid
                        case 11:
                            {
                                Debug.Log("<api><code> - Error Invalid");
                                // A JCS item turns the where-found label into the problem message
                                // and makes it inert, as in the Calbenix callback.
                                if (UIGridShelf.currentItemSelected?.ToUpper().Contains("JCS") == true) {
                                    SetTextProblemWithCodeJCS();
                                }
                                UIViewsController.instance.PlaySerialInvalid();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
                                if (loader != null) loader.SetActive(false);
                            }
                            break;

                        // Serial In Use
                        case 12:
                            {
                                Debug.Log("<api><code> - Error In use");
                                UIViewsController.instance.PlaySerialInvalid();
                                uICodeActivation.SetAllErrorColor();
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);
                                if (loader != null) loader.SetActive(false);
                            }
                            break;
                        case 13:
                            {
                                Debug.Log("<api><code> - Error License active");
                                uICodeActivation.SetAllErrorColor();
                                // Code 13 here uses its own text key, ui_error_code_ready_license.
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_ready_license"), true, false, 7);
                                if (loader != null) loader.SetActive(false);
                            }
                            break;
                        case 503:
                            {
                                UIViewsController.instance.ShowWindowsMaintenance();
                            }
                            break;
                    }
                }
            ));
        }
        else {
            UIViewsController.instance.PlayNeedInternet();
            if (antiTouch != null) antiTouch.SetActive(false);
            if (loader != null) loader.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the about-to-expire notice with the day count of currentCoverCX, which must be set
    /// first.
    /// </summary>
    public void SetModeToExpired() {
        mode = MODE_WINDOWS.TO_EXPIRED;

        // Days
        string textDays = "";
        // Chooses the unit word from the count: 0 and more than 1 use ui_days, 1 uses ui_day, and
        // a negative count also falls to ui_day through the else branch.
        if (currentCoverCX.days > 1) {
            textDays = DataController.instance.GetTextUI("ui_days");
        }
        else if (currentCoverCX.days == 0) {
            textDays = DataController.instance.GetTextUI("ui_days");
        }
        else {
            textDays = DataController.instance.GetTextUI("ui_day");
        }
        // The label is built as the days-left text, a space, the count, a space and the unit, for
        // example 3 with ui_days.
        textDaysLeftToExp.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_days_left") + " " + currentCoverCX.days + " " + textDays;

        UIViewsController.instance.ShowCanvasGroup(cgViewOne, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, true);
    }

    /// <summary>
    /// Shows the expired notice. step is not reset here, so callers that need a fresh path call
    /// ResetViewStatus first and then this method, because ResetViewStatus shows the entry view.
    /// </summary>
    public void SetModeExpired() {
        mode = MODE_WINDOWS.EXPIRED;
        UIViewsController.instance.ShowCanvasGroup(cgViewOne, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, true);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
    }

    /// <summary>
    /// Shows the entry view in ACTIVATION mode, where back at step 0 closes the window.
    /// </summary>
    public void SetModeActivation() {
        mode = MODE_WINDOWS.ACTIVATION;
        UIViewsController.instance.ShowCanvasGroup(cgViewOne, true);
        UIViewsController.instance.ShowCanvasGroup(cgViewTwo, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewExpired, false);
        UIViewsController.instance.ShowCanvasGroup(cgViewToExpired, false);
    }

    /// <summary>
    /// Prepares the window for a CX book: the three texts and the found-code image use the CX
    /// versions, and the cover layout depends on the book name.
    /// </summary>
    public void SetBookCover(string nameBook) {
        textTitle.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_active_title");
        textDesc1.GetComponent<Text>().text = DataController.instance.GetTextUI("login_o_3_3");
        textDesc2.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_not_have_code");
        imgFoundCode.sprite = coverFoundCodeCX;
        // Only the exact, case-sensitive name "BN3" uses the horizontal cover; every other name
        // uses the vertical one.
        if (nameBook == "BN3")
            ShowBookHorizontal(nameBook);
        else
            ShowBookVertical(nameBook);
    }

    /// <summary>
    /// Shows only the horizontal book group, hides the vertical and Calbenix groups, and loads the
    /// cover through the horizontal UIGridCoverCX component.
    /// </summary>
    public void ShowBookHorizontal(string nameBook) {
        UIViewsController.instance.ShowCanvasGroup(cgBookHorizontal, true);
        UIViewsController.instance.ShowCanvasGroup(cgBookVertical, false);
        UIViewsController.instance.ShowCanvasGroup(cgProductCalbenix, false);
        SetImageCover(bookHorizontal.GetComponent<UIGridCoverCX>(), imgBookHorizontal, nameBook);
    }

    /// <summary>
    /// Same as ShowBookHorizontal, but with the vertical book group and its UIGridCoverCX
    /// component.
    /// </summary>
    public void ShowBookVertical(string nameBook) {
        UIViewsController.instance.ShowCanvasGroup(cgBookVertical, true);
        UIViewsController.instance.ShowCanvasGroup(cgBookHorizontal, false);
        UIViewsController.instance.ShowCanvasGroup(cgProductCalbenix, false);
        SetImageCover(bookVertical.GetComponent<UIGridCoverCX>(), imgBookVertical, nameBook);
    }

    /// <summary>
    /// Builds the cover file name from the book name and asks the cover's image downloader to load
    /// it from the CX covers base URL.
    /// </summary>
    private void SetImageCover(UIGridCoverCX uiGridCover, Image img, string nameBook) {
        // These checks are case-sensitive and run before lowercasing, so "c12s" gets the suffix
        // but "C12S" does not.
        if (nameBook.Contains("c11s") ||
            nameBook.Contains("c12s") ||
            nameBook.Contains("c20s") ||
            nameBook.Contains("c12h") ||
            nameBook.Contains("quadavik")) {
            nameBook += "_1";
        }

        // For example, "c12s" gives "cx_cover_c12s_1.jpg" and "BN3" gives "cx_cover_bn3.jpg"; the
        // same name is passed as the file name for the download.
        string fName = "cx_cover_" + nameBook.ToLower() + ".jpg";
        // With no downloader on the cover the image is not loaded and the previous cover stays.
        if (uiGridCover.imgDownload != null) {
            uiGridCover.imgDownload.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + fName, fName, false, true, false, false, false);
        }
    }

    /// <summary>
    /// Lays out every view from the screen size and stores heightCanvas for the keyboard logic, so
    /// it must run before the keyboard can raise the window. Vertical positions are negative
    /// fractions of the window height hW, measured downward.
    /// </summary>
    public void SetSizeUI() {
        float widthScreen = WelveLorInfo.screenWidth;
        heightCanvas = WelveLorInfo.screenHeight;

        // Phone sizing is wider. With width 1000 on a phone, wW is 800, wB is about 555.6 and hB
        // about 396.8; on a tablet wW is 570 and wB is 400.
        if (WelveLorInfo.IsTablet(widthScreen) == false) {
            wW = widthScreen * 80 / 100;
            wB = widthScreen / 1.8f;
            hB = wB / 1.4f;
        }
        else {
            wW = widthScreen * 57 / 100;
            wB = widthScreen / 2.5f;
            hB = wB / 1.4f;
        }
        // The window is always 1.5 times as tall as it is wide, so 800 wide gives 1200 tall, and
        // all positions below scale with it.
        hW = wW * 1.5f;

        // The shared title offset is 11.5% of the window height, -138 for a height of 1200; the
        // four title texts use it.
        Vector2 v2H = new Vector2(0, -hW * 0.115f);

        rectWindows.sizeDelta = new Vector2(wW, hW);

        // Title heights come from UIViewsController.hTextWindowsTitle, so text sizes follow that
        // shared value rather than this window's width.
        textTitle.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 1.5f);
        textTitle.anchoredPosition = new Vector2(0, v2H.y);

        // The input row's height is a third of the button base height hB, not a share of the
        // window height.
        rectInputCode.sizeDelta = new Vector2(wW * 0.8f, hB * 0.33f);
        rectInputCode.anchoredPosition = new Vector2(0, -hW * 0.61f);

        textWhereFound.sizeDelta = new Vector2(wW * 0.9f, hB * 0.2f);
        textWhereFound.anchoredPosition = new Vector2(0, -hW * 0.76f);

        button.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 3);
        button.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.87f);

        // The expired and about-to-expire circle icons are square, 1.3 times the shared title text
        // height.
        float sizeImg = UIViewsController.hTextWindowsTitle * 1.3f;

        // V2
        textTitle2.sizeDelta = new Vector2(wW * 0.85f, UIViewsController.hTextWindowsTitle * 1.5f);
        textTitle2.anchoredPosition = new Vector2(0, v2H.y);

        textDesc1.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 1.3f);
        textDesc1.anchoredPosition = new Vector2(0, hW * -0.21f);

        textDesc2.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 2.0f);
        textDesc2.anchoredPosition = new Vector2(0, -hW * 0.59f);

        buttonObtain.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 2);
        buttonObtain.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.75f);


        // V0 Expired
        textTitleV0.sizeDelta = new Vector2(wW * 0.85f, UIViewsController.hTextWindowsTitle * 1.5f);
        textTitleV0.anchoredPosition = new Vector2(0, v2H.y);

        rectCircleExpired.sizeDelta = new Vector2(sizeImg, sizeImg);
        rectCircleExpired.anchoredPosition = new Vector2(0, hW * -0.19f);

        textDesc1V0.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 5f);
        textDesc1V0.anchoredPosition = new Vector2(0, hW * -0.3f);

        buttonObtainV0.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 3);
        buttonObtainV0.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.73f);

        buttonActiveV0.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 3);
        buttonActiveV0.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.88f);


        // V To Expired
        textTitleToExp.sizeDelta = new Vector2(wW * 0.85f, UIViewsController.hTextWindowsTitle * 1.5f);
        textTitleToExp.anchoredPosition = new Vector2(0, v2H.y);

        rectCircleToExpired.sizeDelta = new Vector2(sizeImg, sizeImg);
        rectCircleToExpired.anchoredPosition = new Vector2(0, hW * -0.22f);

        textDaysLeftToExp.sizeDelta = new Vector2(wW * 0.85f, UIViewsController.hTextWindowsTitle * 1.1f);
        textDaysLeftToExp.anchoredPosition = new Vector2(0, hW * -0.33f);

        textDesc1ToExp.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 2.5f);
        textDesc1ToExp.anchoredPosition = new Vector2(0, hW * -0.43f);

        buttonObtainToExp.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 3);
        buttonObtainToExp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.73f);

        buttonActiveToExp.GetComponent<RectTransform>().sizeDelta = new Vector2(wB, hB / 3);
        buttonActiveToExp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -hW * 0.88f);
    }

    /// <summary>
    /// Stops any current clip before loading and playing the clip at path, which
    /// Experience.GetAudioClip resolves with the "ALL" argument.
    /// </summary>
    public void PlayAudio(string path) {
        if (audioSource.isPlaying == true) audioSource.Stop();
        audioSource.clip = new Experience().GetAudioClip( path, "ALL" );
        audioSource.Play();
    }

    /// <summary>
    /// Plays one of three congratulation clips at random after a successful activation. If the
    /// lookup gives null, nothing new is played and the source is left unchanged.
    /// </summary>
    public void PlayCongratSound() {
        AudioClip ac = null;
        // The integer overload of Random.Range excludes its maximum, so indexAc is 0, 1 or 2 and
        // one of the three branches below is taken.
        int indexAc = Random.Range(0, 3);
        Debug.Log("<audio> - PlayCongratSound() " + indexAc);
        if (indexAc == 0)
            ac = ChallengeController.instance.GetAudioClipCongratulation("companion_excellent", null);
        else if (indexAc == 1)
            ac = ChallengeController.instance.GetAudioClipCongratulation("companion_you_did", null);
        else if (indexAc == 2)
            ac = ChallengeController.instance.GetAudioClipCongratulation("companion_very_good", null);

        // Unlike PlayAudio, this does not stop first; assigning a new clip and calling Play
        // replaces the current one.
        if (ac != null) {
            audioSource.clip = ac;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Prepares the window for a Calbenix product keyed by sp: it sets texts and the found-code
    /// image, loads the product image, and shows only the Calbenix product group.
    /// </summary>
    public void SetProductCalbenix(string sp) {
        // While pet selection is open, the title names the product to activate. Otherwise the
        // generic Calbenix title is used.
        if (UIGridShelfPetsSelection.opened)
            textTitle.GetComponent<Text>().text = "Activa " + DataController.instance.GetTextUI("calbenix_product_" + sp.ToLower()) + " para activar esta mascota";
        else
            textTitle.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_active_calbenix");
        // The two description texts and the found-code sprite are the Calbenix versions, replacing
        // what SetBookCover may have set.
        textDesc1.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_active_calbenix_found_code_inside");
        textDesc2.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_code_activation_active_calbenix_obtain");
        imgFoundCode.sprite = coverFoundCodeCalbenix;

        SetImageProductCalbenix(sp);
        UIViewsController.instance.ShowCanvasGroup(cgBookHorizontal, false);
        UIViewsController.instance.ShowCanvasGroup(cgBookVertical, false);
        UIViewsController.instance.ShowCanvasGroup(cgProductCalbenix, true);
    }

    /// <summary>
    /// Looks for the product sprite in the shelf's imgProductsCalbenix list and stops at the first
    /// sprite whose name matches exactly.
    /// </summary>
    public void SetImageProductCalbenix(string sp) {
        string textToCompare = "";
        // The sprite is matched by exact name, "calbenix_product_" plus the lowercased key. If none
        // matches, the previous image stays.
        foreach (Sprite s in uIGridShelf.imgProductsCalbenix) {
            // For example, sp "Alpha" is compared against the sprite name
            // "calbenix_product_alpha".
            textToCompare = "calbenix_product_" + sp.ToLower();
            if (s.name == textToCompare) {
                imgProductCalbenix.sprite = s;
                return;
            }
        }
    }
}
