/*
 * Runs the onboarding screen. It sizes every panel from the canvas, then takes the user through a
 * login, a five-step sign-up (account fields, role, first child, activation code, congratulations)
 * or straight into a trial. currentOnboarding and stepView choose which panel NextView and
 * BackView show, and TouchButtonContinue checks the current step before moving on. Server calls
 * run as coroutines: most callbacks act directly, but code activation writes the static action and
 * haveResponse fields, which Update polls every frame. After a login, children and intelligence
 * data are downloaded in turn, and Update's check of DataController.DONE_INTELLIGENCES_OBTAINED
 * decides whether to start the app, finish activation or ask for email confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must sit on an object with a RectTransform, because SetUIElements reads this component's own
/// rect to get the canvas width and height that every layout uses.
/// </summary>
public class OnboardingLoginSignUp : MonoBehaviour
{
    private int[] nums = { 0, 1, 2, 3, 4, 5 };
    /// <summary>
    /// currentOnboarding holds one of these; LOGIN and SIGN_UP choose which switch NextView and
    /// BackView run, and TouchButtonContinue acts only in SIGN_UP.
    /// </summary>
    private enum MODE_ONBOARDING
    {
        INITIAL,
        LOGIN,
        SIGN_UP,
    }
    
    /// <summary>
    /// Compared with attempsMadeResendEmail, which grows only on a successful resend, so at most
    /// two resends succeed; failed requests don't use up an attempt.
    /// </summary>
    private int maxAttemptsResendEmail = 2;

    /// <summary>
    /// When true, SignUpInPlatform, SendChildrenUser and ReviewUserSerialProduct skip their network
    /// calls and go down their success path, and BeginPleIQ stops short of loading the next scene.
    /// </summary>
    public bool testing = false;

    [Header("HEADER")]
    public GameObject buttonBack;

    public RectTransform rectPleIQLogo;
    public Text textTitle;
    public RectTransform rectTextTitle;
    public Text textSubTitle;
    public RectTransform rectTextSubTitle;

    [Header("CONTAINER LOGIN")]
    public GameObject contInputFieldsLogin;
    public InputField inputFieldLoginEmail;
    public InputField inputFieldLoginPassword;
    public GameObject contTextForgetPassword;
    public GameObject buttonLogin;
    public RectTransform rectButtonLogin;

    [Header("CONTAINER BUTTONS INITIAL OPTIONS")]
    public GameObject contButtonsInitial;
    public RectTransform rectButtonIWantUseResource;
    public RectTransform rectButtonFreeResource;

    [Header("CONTAINER BUTTONS I WANT USE RESOURCE")]
    public GameObject contButtonsIWantUseReource;
    public RectTransform rectButtonCreateAccount;
    public RectTransform rectButtonLoginAccount;

    [Header("CONTAINER INPUTFIELDS SIGN UP")]
    public GameObject contInputFieldsSignUp;
    public InputField inputFielSignUpName;
    public InputField inputFielSignUpEmail;
    public InputField inputFielSignUpEmailConfirmation;
    public InputField inputFielSignUpPassword;
    public GameObject contTextConditions;
    public GameObject prefabConditions;
    public GameObject canvasConditions;

    [Header("CONTAINER ROLE")]
    public GameObject contRoleOptions;
    public RectTransform rectRoleOption1;
    public RectTransform rectRoleOption2;
    public RectTransform rectRoleOption3;
    public List<UIRoleOption> roles;

    [Header("CONTAINER PROFILE STUDENT")]
    public GameObject contProfileStudent;
    public RectTransform rectSignUpAvatarProfile;
    public InputField inputFieldStudentName;
    public InputField inputFieldStudentAge;
    public RectTransform rectTextSignUpAfterCanAdd;
    public GameObject contColorSelector;
    public GameObject colorAvatarSelector;
    public RectTransform rectSignUpBarColors;
    public Image imgColorAvatarSignUp;
    public List<UIColorAvatarSignUp> colorsAvatars;

    [Header("CONTAINER CODE ACTIVATION")]
    public GameObject contCodeActivation;
    public RectTransform rectCodeActivation;
    public RectTransform rectButtonCodeSupport;
    public RectTransform rectTextWhereCanFoundCode;
    public RectTransform rectTextRememberEachCode;
    public UICodeActivation uICodeActivation;

    [Header("WINDOWS PRODUCT")]
    public GameObject containerFindPleIQSerial;

    public RectTransform rectWindowsProductsCode;
    public GameObject view1WindowsProductCode;
    public GameObject view2WindowsProductCode;

    public Text textInfoCodeLocation;

    public Image imgWindowsProductCode;

    /// <summary>
    /// Static, so the value outlives this component; SetInfoWindowsLocationSerial switches on it to
    /// pick the hint text and sprite.
    /// </summary>
    public static WELVELOR_TYPE pleiqType;
    public List<Sprite> spritesWhereCode;
    public List<UIPleIQTypeSelector> pleiqSelectors;

    /// <summary>
    /// Set by ShowSerialLocation from the screen width: 80% on phones, 60% on tablets, with the
    /// height always 1.2 times the width.
    /// </summary>
    private float wWindowsFindSerial;
    private float hWindowsFindSerial;
    private int iterColor = 0;
    private List<int> numsColor = new List<int>();

    private List<GameObject> colorSelectors;
    /// <summary>
    /// Side length of one color swatch in the avatar bar, 70% of the input field height;
    /// SetUIElements also uses it for the first swatch's x offset.
    /// </summary>
    private float sizeColorAvatarSelector;

    [Header("CONTAINER CONFIRMATION EMAIL")]
    public GameObject contConfirmationEmail;
    public RectTransform rectTextConfirmationEmail;
    public RectTransform rectButtonConfirmationEmail;
    public RectTransform rectButtonContinueEmail;

    [Header("CONTAINER CONGRATS")]
    public GameObject contCongrats;
    public Image imgProductActived;

    [Header("BOTTOM")]
    public Text textCountry;
    public RectTransform rectTextCountry;
    public GameObject buttonContinue;
    public RectTransform rectButtonContinue;

    [Header("COMPANION")]
    public UICameraShiftViewRect uICameraShiftView;
    public Companion_In_Login companionInLogin;

    public ParticleSystem particleSystemStar;

    /// <summary>
    /// Starts as INITIAL, the enum's zero value, so until a mode is picked the back button only
    /// redraws the first buttons.
    /// </summary>
    private MODE_ONBOARDING currentOnboarding;
    /// <summary>
    /// Sign-up step shown: 0 is before the first form, 1 account fields, 2 role, 3 first child, 4
    /// activation code, 5 congratulations. In LOGIN mode only 1, the login form, is used.
    /// </summary>
    private int stepView = 0;

    /// <summary>
    /// Canvas-unit size of this object's rect, written by SetUIElements; static, so other code can
    /// read it, and zero until Start has run.
    /// </summary>
    public static float screenWidth;
    public static float screenHeight;

    private float hTextTitle;
    private float hTextSubTitle;

    private float wTexts;
    private float wButtonNormal;
    private float hButtonNormal;
    private float hButtonDouble;

    private float wInputField;
    private float hInputField;

    private float wLogo;

    /// <summary>
    /// Chosen by WelveLorInfo.IsTablet from the canvas width; it decides both the button
    /// proportions in SetUIElements and the hint window width in ShowSerialLocation.
    /// </summary>
    private bool isTablet;

    /// <summary>
    /// Cached from DataController in Start; LoginInPleIQ and ProcessTypeUser dereference it, so
    /// neither may run before Start.
    /// </summary>
    private REST_Login login;
    /// <summary>
    /// readyEmail is shared: ReviewEmailSelected sets it for whichever email field was edited last,
    /// and both the login check and sign-up step 1 read it.
    /// </summary>
    private bool readyEmail = false;
    private bool readyPassword = false;
    private bool readyName = false;
    private bool readyEmails = false;
    private bool readyRol = false;
    private bool inLogin = false;
    /// <summary>
    /// Set when a login comes back needing activation or confirmation;
    /// ActionFinishDownloadIntelligencesChildren then resumes onboarding instead of calling
    /// BeginPleIQ.
    /// </summary>
    private bool needFinishSignUpProcess = false;
    /// <summary>
    /// Set when an account needing activation already has children; a successful activation then
    /// downloads those children instead of advancing straight to the congratulations view.
    /// </summary>
    private bool needDownloadChildrendAfterActivedAccount = false;

    private int attempsMadeResendEmail = 0;

    /// <summary>
    /// Running y cursor shared by every SetUIView* layout; each one resets it first and then steps
    /// it downward for each element it places.
    /// </summary>
    private float posYElements;
    private float initPosXColorSelector;
    private float sizeAvatar;

    /// <summary>
    /// Must be non-null for sign-up step 2 to advance; otherwise the companion plays its
    /// missing-data clip.
    /// </summary>
    [HideInInspector] public UIRoleOption currentRoleOption;

    /// <summary>
    /// Static mailbox between activation callbacks and Update: a callback stores the result code in
    /// action and raises haveResponse, and Update clears the flag before it dispatches on
    /// typeAction, so each response is handled once, on the main loop.
    /// </summary>
    public static int action = 0;
    public static string typeAction = "";
    public static bool haveResponse = false;
    public static bool disableLoader = false;

    /// <summary>
    /// State of the sequential child upload: childrenSent counts requests issued,
    /// childrenFailedSent counts error replies, and childrenNotSent is raised only when every
    /// request failed.
    /// </summary>
    private List<Children> childrenToSend;
    private List<Children> aux;
    private int childrenSent;
    private int childrenFailedSent;
    private bool childrenNotSent;

    public List<Sprite> imgsProducts;
    /// <summary>
    /// Code sent for a non-Calbenix activation, either the field text or a "CXE-" prefixed form;
    /// SetImageProductByCodeActivation picks the product image from it.
    /// </summary>
    private string finalCodeSet = "";
    /// <summary>
    /// Why ReviewEmailsSelected rejected the pair: byEmailsEmpty when either field is blank,
    /// byEmailsNotEquals when the two differ or either one fails the email check.
    /// </summary>
    private bool byEmailsNotEquals = false;
    private bool byEmailsEmpty = false;

    private bool touchContinue = false;
    /// <summary>
    /// Results of CheckDataChildren; readyDataChildren is true only when both needAge and needName
    /// are false.
    /// </summary>
    private bool needAge;
    private bool needName;
    private bool readyDataChildren;

    /// <summary>
    /// Filled by SaveDataChildren from the child fields, then read by CheckDataChildren and
    /// PrepareChildrenDataUser.
    /// </summary>
    [HideInInspector] public Children childrenProfile;
    /// <summary>
    /// If still null when the child is sent, PrepareChildrenDataUser uses the color of the first
    /// colorsAvatars entry.
    /// </summary>
    [HideInInspector] public PleIQColor pleiqColorAvatar;
    public UIAvatarSignUp avatarStudent;

    [Header("SOUNDS TEACHER")]
    public AudioSource audioSourceTeacher;
    public List<AudioClip> clipsTeacher;
    private AudioClip clip;

    [Header("SOUNDS COMPANION")]
    public List<AudioClip> clipsCompanion;
    /// <summary>
    /// Length of the last clip either audio lookup found; it stays unchanged when no clip matched
    /// or the language isn't ES. BeginTouchContinueRol and RunBeginPleIQ use it as a delay.
    /// </summary>
    private float timeClipWait;

    [HideInInspector]
    public Rect areaKeyboard;

    /// <summary>
    /// True while the canvas is shifted for the keyboard, so repeated open or close calls move it
    /// only once each way.
    /// </summary>
    [HideInInspector] public bool statusMovedCanvas;
    public RectTransform mainCanvas;

    /// <summary>
    /// Order matters: language and colors first, then the layout sizes that every view needs, then
    /// the entry view.
    /// </summary>
    private void Start()
    {
        // The flag is cleared before detection, so language detection runs at most once while it
        // stays false.
        if (WelveLorInfo.needDetectLanguageByEmpty)
        {
            WelveLorInfo.needDetectLanguageByEmpty = false;
            DataController.instance.DetectLanguage(true);
        }

        stepView = 0;

        // Called before FillAvatarColorsOptions, which reads the WelveLorInfo color fields into
        // the six swatches.
        WelveLorInfo.SetColorsAvatars();

        FillAvatarColorsOptions();

        // Has to come before ShowButtonsInitial or the deeplink path, because every SetUIView*
        // method reads the sizes computed here.
        SetUIElements();

        SetTextCounty();

        // If a user object is already loaded, its type is forced to "parent" before the screen is
        // used.
        if (DataController.instance.user != null)
        {
            DataController.instance.user.typeUser = "parent";
        }

        login = DataController.instance.restLogin;

        WelveLorInfo.openedCameraFistTime = true;

        // A deeplink that opens a book skips the first buttons: with internet, ProcessDeeplinkCX
        // checks the linked email and opens the login or sign-up form prefilled; without it, the
        // need-internet message plays and no view is shown.
        if (ProcessDeepLinkMngr.instance.openFromDeeplink && ProcessDeepLinkMngr.instance.entryDeeplink == ENTRY_DEEPLINK.OPEN_BOOK)
        {
            Debug.Log("<deeplink><app> - Open");

            if (WelveLorInfo.CheckInternetFast(false, true))
            {
                ProcessDeeplinkCX();
            }
            else
            {
                UIViewsController.instance.PlayNeedInternet();
            }
        }
        else
        {
            ShowButtonsInitial();
        }

        DataController.instance.ANA.LogScreenFB("login_sign_up");
        DataController.instance.ANA.LogScreen("login_sign_up");
    }

    private void Update()
    {
        bool closeKeyboard = TouchScreenKeyboard.visible;

        // Lets code outside the main loop ask for the loading window to close; the flag is cleared
        // first so it fires once.
        if (disableLoader)
        {
            disableLoader = false;
            UIViewsController.instance.HideWindowsLoading();
        }

        // Only "ReviewUserSerialProduct" is dispatched, so a response with any other typeAction is
        // dropped after the flag is cleared.
        if (haveResponse)
        {
            haveResponse = false;
            switch (typeAction)
            {
                case "ReviewUserSerialProduct":
                    ActionReviewUserSerialProduct();
                    break;
            }
        }

        // ActionFinishDownloadIntelligencesChildren resets this flag itself, so its handling runs
        // once each time the flag is raised.
        if (DataController.instance.DONE_INTELLIGENCES_OBTAINED)
        {
            ActionFinishDownloadIntelligencesChildren();
        }
    }

    /// <summary>
    /// Width is Screen.width in pixels but height comes from the canvas height: 0.4 × screenHeight,
    /// e.g. 1920 gives 960 − 192 = 768.
    /// </summary>
    public void SetAreaKeyboard()
    {
        areaKeyboard = new Rect(0, 0, Screen.width, screenHeight / 2 - (screenHeight / 10));
    }
    /// <summary>
    /// Moves r up by (screenHeight − keyboard height) − keyboard height, i.e. 0.2 × screenHeight:
    /// with 1920, 1152 − 768 = 384. The height check is false only when screenHeight is zero,
    /// before SetUIElements has run.
    /// </summary>
    public void MoveCanvasOpenKeyboard(RectTransform r)
    { 
        SetAreaKeyboard();

        if (areaKeyboard.height != 0)
        {
            if (!statusMovedCanvas)
            {
                statusMovedCanvas = true;

                float moveyy = screenHeight - areaKeyboard.height;

                r.localPosition = new Vector2(0, moveyy - areaKeyboard.height);
            }
        }
    }
    /// <summary>
    /// Puts r back at the origin only if the open call moved it, keeping the two calls paired.
    /// </summary>
    public void MoveCanvasClosedKeyboard(RectTransform r)
    {
        if (statusMovedCanvas)
        {
            statusMovedCanvas = false;
            r.localPosition = new Vector2(0, 0);
        }

    }
    /// <summary>
    /// Computes the shared sizes from the canvas rect and places the header, the first buttons and
    /// the color bar; the per-view SetUIView* methods place the rest.
    /// </summary>
    private void SetUIElements()
    {
        screenWidth = GetComponent<RectTransform>().rect.width;
        screenHeight = GetComponent<RectTransform>().rect.height;

        wTexts = screenWidth * 0.9f;

        // Phone example, width 1080: buttons 648 × 181.4 (double 326.6), input fields 810 × 121.5,
        // logo 360.
        if (!WelveLorInfo.IsTablet(screenWidth))
        {
            isTablet = false;
            wButtonNormal = screenWidth * 0.6f;
            hButtonNormal = wButtonNormal * 0.28f;
            hButtonDouble = hButtonNormal * 1.8f;

            wInputField = wButtonNormal * 1.25f;
            hInputField = wInputField * 0.15f;

            wLogo = screenWidth / 3f;
        }
        else
        {//tablet
            // Tablet example, width 1536: buttons 731.4 × 182.9 (double 329.1), input fields 914.3
            // × 137.1, logo 384.
            isTablet = true;
            wButtonNormal = screenWidth / 2.1f;
            hButtonNormal = wButtonNormal / 4f;
            hButtonDouble = hButtonNormal * 1.8f;

            wInputField = wButtonNormal * 1.25f;
            hInputField = wInputField * 0.15f;

            wLogo = screenWidth / 4f;
        }

        Debug.Log("<ui> SetUIElements() " + screenWidth + " " + screenHeight  + " "+ isTablet);

        // Title and subtitle heights follow the button height, e.g. 63.5 and 54.4 for a 181.4
        // button.
        hTextTitle = hButtonNormal * 0.35f;
        hTextSubTitle = hButtonNormal * 0.3f;

        rectPleIQLogo.sizeDelta = new Vector2(wLogo, wLogo);
        // Header sits in the upper part of the canvas; with height 1920, logo at y 738.5, title at
        // 548.6, subtitle at 468.3.
        rectPleIQLogo.localPosition = new Vector2(0, screenHeight / 2.6f);

        rectTextTitle.sizeDelta = new Vector2(wTexts, hTextTitle);
        rectTextTitle.localPosition = new Vector2(0, screenHeight / 3.5f);

        rectTextSubTitle.sizeDelta = new Vector2(wTexts, hTextSubTitle);
        rectTextSubTitle.localPosition = new Vector2(0, screenHeight / 4.1f);

        // Each pair of first-level buttons stacks a double-height button above a normal one: with
        // a 181.4 button height, the centers are at 381 and 21.8.
        rectButtonIWantUseResource.sizeDelta = new Vector2(wButtonNormal, hButtonDouble);
        rectButtonIWantUseResource.localPosition = new Vector2(0, hButtonNormal * 2.1f);

        rectButtonFreeResource.sizeDelta = new Vector2(wButtonNormal, hButtonNormal);
        rectButtonFreeResource.localPosition = new Vector2(0, hButtonNormal * 0.12f);

        rectButtonCreateAccount.sizeDelta = new Vector2(wButtonNormal, hButtonDouble);
        rectButtonCreateAccount.localPosition = new Vector2(0, hButtonNormal * 2.1f);

        rectButtonLoginAccount.sizeDelta = new Vector2(wButtonNormal, hButtonNormal);
        rectButtonLoginAccount.localPosition = new Vector2(0, hButtonNormal * 0.12f);

        rectTextCountry.sizeDelta = new Vector2(wTexts, hTextSubTitle);
        rectTextCountry.localPosition = new Vector2(0, -(hButtonNormal * 1.5f));

        // The continue and login buttons are only sized here; each view that shows them sets its
        // own y.
        rectButtonContinue.sizeDelta = new Vector2(wButtonNormal * 0.8f, hButtonNormal * 0.8f);
        rectButtonLogin.sizeDelta = new Vector2(wButtonNormal * 0.8f, hButtonNormal * 0.8f);

        RectTransform r1 = contColorSelector.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        // The color bar takes the input field size and sits at 5% of the canvas height, e.g. y 96
        // for 1920, keeping its x.
        r1.localPosition = new Vector2(r1.localPosition.x, (screenHeight * 5 / 100));

        r1 = colorAvatarSelector.GetComponent<RectTransform>();
        sizeColorAvatarSelector = hInputField * 0.7f;
        // First swatch x is the bar's left edge plus a bit under one swatch: with an 810 bar,
        // swatch 85.05 and x −405 + 65.4 = −339.6.
        initPosXColorSelector = -(wInputField / 2) + (sizeColorAvatarSelector / 1.3f);

        r1.localPosition = new Vector2(initPosXColorSelector, r1.localPosition.y);

        sizeAvatar = hInputField;
    }

    /// <summary>
    /// Hides both first-level button containers and the country text before a form view takes the
    /// screen.
    /// </summary>
    public void HideInitialsViews()
    {
        HideButtonsFreeResouce();
        HideButtonsIWantUseMyResouce();
    }
    /*- - - - - - - -  LOGIN - - - - - - - - - - */
    public void ReviewUsersToLogin()
    {
        Debug.Log("<login> - ReviewUsersToLogin() " + readyEmail.ToString() + " " + readyPassword.ToString());
        if (readyEmail && readyPassword)
        {
            // With saved user data, the stored users are checked against the typed email before
            // the login request goes out.
            if (DataController.existUserData)
            {
                login.ReviewUsersEmails(inputFieldLoginEmail.text);
            }

            LoginInPleIQ();
        }
        else
        {
            companionInLogin.PlayMissingInputData();

            if (!readyEmail)
            {
                UIViewsController.SetRedInputfield(inputFieldLoginEmail.gameObject);
            }

            if (!readyPassword)
            {
                UIViewsController.SetRedInputfield(inputFieldLoginPassword.gameObject);
            }
        }
    }
    public void LoginInPleIQ()
    {
        Debug.Log("<login> = LoginInPleIQ()");

        // Marks the later data flow as coming from a login; LoginInPleIQ also clears the saved
        // app-mode choice before calling the server.
        DataController.instance.actionFrom = "FROM_LOGIN";

        PlayerPrefs.SetString("SELECTED_MODE_APP", "");

        if (WelveLorInfo.CheckInternetFast(true, true))
        {
            UIViewsController.instance.SetMessage("LOGIN", 0);

            // Result handler for UnifiedLogin: each ActionResult decides how the user type is set
            // up and which view or download comes next.
            System.Action<ActionResult> resultLogin = code =>
            {
                switch (code)
                {
                    // Account exists but lacks an activated code: it goes to the code view if it
                    // already has children, else to the add-child view, and afterwards
                    // ActionFinishDownloadIntelligencesChildren resumes because
                    // needFinishSignUpProcess is set.
                    case ActionResult.AccountNeedsActivation:
                        {
                            Debug.Log("<login> - 1 Account need active serial - children: " + DataController.instance.parent.childrenCount);
                            PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
                            buttonBack.SetActive(false);
                            inLogin = false;
                            needFinishSignUpProcess = true;

                            // Static flag read later by ActionFinishDownloadIntelligencesChildren
                            // to tell the activation path from the confirmation path.
                            REST_Login.needActivedAccount = true;
                            ProcessTypeUser();

                            if (DataController.instance.parent.childrenCount > 0)
                            {
                                needDownloadChildrendAfterActivedAccount = true;
                                Debug.Log("<login><children> - 1.1 Download children");

                                HideViewLogin();
                                SetCodeActivationView();
                            }
                            else
                            {
                                Debug.Log("<login><children> - 1.2 Need children");

                                HideViewLogin();
                                SetAddChildrenView();
                            }
                        }
                        break;
                    // Email not yet confirmed: children are downloaded, and once the intelligence
                    // data arrives ActionFinishDownloadIntelligencesChildren shows the email
                    // confirmation view, via REST_Login.needConfirmAccount.
                    case ActionResult.NeedsConfirmation:
                        {
                            Debug.Log("<login> - 2 Account need confirm");
                            PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
                            buttonBack.SetActive(false);
                            inLogin = false;
                            needFinishSignUpProcess = true;

                            ProcessTypeUser();

                            DownloadChildrenProfiles();
                        }
                        break;
                    // Successful login: parents get a secondary language and then their children,
                    // and schools continue only when the account is a unique account.
                    case ActionResult.Success:
                        {
                            Debug.Log("<login> - 3 Account Success");
                            DataController.instance.ANA.FBEvent("pq_login_success", false);
                            PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);

                            ProcessTypeUser();

                            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                            {
                                if (DataController.instance.HaveSecondaryLanguage())
                                {
                                    Debug.Log("<login><language> - 3.1 HaveSecondaryLanguage");
                                    DownloadChildrenProfiles();
                                }
                                else
                                {
                                    Debug.Log("<login><language> - 3.1 Not HaveSecondaryLanguage");

                                    // Missing secondary language is derived from the primary,
                                    // ignoring case: ES gets en, EN gets es, PT gets es; any other
                                    // locale leaves locale2 as it was before the update is sent.
                                    if (string.Equals(DataController.instance.parent.locale, "ES", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        DataController.instance.parent.locale2 = "en";
                                    }
                                    else if (string.Equals(DataController.instance.parent.locale, "EN", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        DataController.instance.parent.locale2 = "es";
                                    }
                                    else if (string.Equals(DataController.instance.parent.locale, "PT", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        DataController.instance.parent.locale2 = "es";
                                    }

                                    SetSecondaryLanguageParent();
                                }
                            }
                            else if (DataController.instance.IsASchool())
                            {
                                // Only a school unique account can go on to load levels; any other
                                // school account gets a bar message and stays on the login view.
                                if (DataController.instance.IsAUniqueAccount())
                                {
                                    DataController.requestFrom = "Login";
                                    DataController.instance.GetLevelsSchool(true);
                                }
                                else
                                {
                                    UIViewsController.instance.DisplayBarAdviceMsg(DataController.instance.GetTextUI("ui_msg_school_unique_account"), true, false, 6);
                                }
                            }
                        }
                        break;
                    case ActionResult.Maintenance:
                        UIViewsController.instance.ShowWindowsMaintenance();
                        break;
                    // Unknown errors close the loader and mark both fields red, since the failing
                    // field can't be told apart.
                    case ActionResult.UnknownError:
                        Debug.LogError("<login> - ERROR - General");
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_general_contact"));
                        UIViewsController.instance.HideWindowsLoading();
                        companionInLogin.PlayError();

                        SetRedInputFieldsLogin();
                        break;

                    case ActionResult.SessionCapacityFull:
                        {
                            Debug.LogError("<login> - ERROR - Can’t create a new session at this moment");

                            companionInLogin.PlayLimitSessionError();
                            SetRedInputFieldsLogin();

                        }
                        break;

                    // To tell a wrong password from an unknown account, the typed email is checked
                    // against the server, but only if it has a valid format.
                    case ActionResult.AuthenticationError:
                        {
                            Debug.Log("<login> - ERROR - Couldn’t authenticate with the specified credentials");
                            UIViewsController.instance.DisplayWindowsLoading();
                            if (DataController.instance.ReviewEmailExpression(inputFieldLoginEmail.text))
                            {
                                StartCoroutine(DataController.instance.restSignUp.WaitForRequest_CheckEmail_UWR
                                    (DataController.instance.restSignUp.GET_CheckEmail_UWR(inputFieldLoginEmail.text),
                                        r =>
                                        {
                                            // r == 1 means the email exists, so only the password
                                            // is marked wrong; any other value treats the account
                                            // as missing.
                                            if (r == 1)//Exist
                                            {
                                                Debug.Log("<login> - Exist email, can be problem of password");
                                                UIViewsController.SetGreenInputfield(inputFieldLoginEmail.gameObject);
                                                UIViewsController.SetRedInputfield(inputFieldLoginPassword.gameObject);

                                                companionInLogin.PlayIncorrectData();

                                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_error_password"));
                                                UIViewsController.instance.HideWindowsLoading();
                                            }
                                            else
                                            {//No exist
                                                Debug.Log("<login> - Account with email that not exist");

                                                SetRedInputFieldsLogin();
                                                companionInLogin.PlayUserNotExist();
                                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_unauthorized"));
                                                UIViewsController.instance.HideWindowsLoading();
                                            }
                                        }
                                        )
                                    );
                            }
                            else
                            {
                                Debug.Log("<login> - Not format email");
                                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_unauthorized"));
                                companionInLogin.PlayIncorrectData();

                                SetRedInputFieldsLogin();

                                UIViewsController.instance.HideWindowsLoading();
                            }
                        }
                        break;
                }
            };
            // Loader turned on just before the coroutine starts, so the request shows it from its
            // first frame.
            login.UseLoader(true);
            StartCoroutine(login.UnifiedLogin(inputFieldLoginEmail.text, inputFieldLoginPassword.text, resultLogin));
        }
        else
        {
            // Offline: nothing is sent, both fields go red and the companion asks for internet.
            companionInLogin.PlayNeedInternet();
            SetRedInputFieldsLogin();
            UIViewsController.instance.HideWindowsLoading();
        }
    }

    private void SetRedInputFieldsLogin()
    {
        UIViewsController.SetRedInputfield(inputFieldLoginEmail.gameObject);
        UIViewsController.SetRedInputfield(inputFieldLoginPassword.gameObject);
    }
    /// <summary>
    /// Promotes a successful login to a full-mode user, copies the account data for the detected
    /// type and, for a user id different from the stored one, wipes local data.
    /// DataController.instance.user must be non-null on entry because it is cleared at the end.
    /// </summary>
    private void ProcessTypeUser()
    {
        Debug.Log("<license><mode> - ProcessTypeUser()");
        DataController.appMode = APPMODE.COMPLETED;
        PlayerPrefs.SetString("MODE_APP", "COMPLETED");

        // Read before USER_TYPE is overwritten two lines below, so login still sees the previous
        // type.
        login.oldTypeUser = PlayerPrefs.GetString("USER_TYPE");
        login.ReviewUsersIds();
        // ToUpper turns the server value into the form compared below, e.g. "parent" becomes
        // "PARENT".
        WelveLorInfo.USER_TYPE_APP = DataController.instance.user.typeUser.ToUpper();
        PlayerPrefs.SetString("USER_TYPE", WelveLorInfo.USER_TYPE_APP);

        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            Debug.LogWarning("<user> = ProcessTypeUser - Parent");
            login.PutInfoParent();
            DataController.instance.parent.ReviewLicenseType();
        }
        else if (DataController.instance.IsASchool())
        {
            Debug.LogWarning("<user> = ProcessTypeUser - School - Unique account");
            login.PutInfoUniqueAccount();
            DataController.instance.schoolUniqueAccount.ReviewLicenseType();
        }
        else
        {
            Debug.LogError("<user> = ProcessTypeUser - Unidentified user type");
        }

        // A different user on this device gets fresh logs, an empty child list, deleted files and
        // default sound and sight-word settings.
        if (REST_Login.newUserById)
        {
            DataController.instance.logs = new ElvoNix.WelveLorLogs();
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                DataController.instance.parent.childrens = new List<Children>();
            }

            Debug.Log("<user> - New USER now deleted all files");
            StartCoroutine(DataController.instance.DeleteAllFiles());
            PlayerPrefs.SetInt("SOUND_BACKGROUND", 0);
            PlayerPrefs.SetInt("SIGHT_WORD", 2);
        }
        // The raw user object is dropped only after the parent or school data has been filled from
        // it and saved.
        DataController.instance.user = null;
        DataController.instance.SaveUserData();
    }

    /// <summary>
    /// Clears the login form and both first-level button groups before a sign-up step is shown in
    /// their place.
    /// </summary>
    public void HideViewLogin()
    {
        buttonBack.SetActive(false);
        contInputFieldsLogin.SetActive(false);
        buttonBack.SetActive(false);
        buttonLogin.SetActive(false);

        HideInitialsViews();
    }

    /// <summary>
    /// Jumps straight to step 3 (first child), bypassing the account and role steps a logged-in
    /// user already completed.
    /// </summary>
    public void SetAddChildrenView()
    {
        currentOnboarding = MODE_ONBOARDING.SIGN_UP;
        buttonContinue.SetActive(true);
        NextView(3);
    }
    /// <summary>
    /// Jumps straight to step 4 (activation code).
    /// </summary>
    public void SetCodeActivationView()
    {
        currentOnboarding = MODE_ONBOARDING.SIGN_UP;
        buttonContinue.SetActive(true);
        NextView(4);
    }

    /*- - - - - - - -  CONFIRMATION EMAIL VIEW - - - - - - - - - - */
    public void SetViewEmailConfirmation()
    {
        Debug.Log("<login><signup> - SetViemEmailConfirmation()");
        currentOnboarding = MODE_ONBOARDING.LOGIN;
        buttonBack.SetActive(false);
        contInputFieldsLogin.SetActive(false);
        buttonBack.SetActive(false);
        buttonLogin.SetActive(false);
        HideInitialsViews();

        SetUIViewEmailConfirmation();

    }

    /// <summary>
    /// Each tap checks connectivity, then asks the server to resend the mail while under the
    /// attempt limit; after two successful resends the tap does nothing.
    /// </summary>
    public void TouchResendEmailConfirmation()
    {
        if (attempsMadeResendEmail < maxAttemptsResendEmail)
        {
            StartCoroutine(WelveLorInfo.CheckInternetConnection(true, isConnected => {
                if (isConnected)
                {
                    UIViewsController.instance.SetMessage("SIGN_UP", 3);

                    REST_SignUp rest = DataController.instance.GetComponent<REST_SignUp>();
                    rest.UseLoader(true);
                    UnityEngine.Networking.UnityWebRequest api =
                        rest.POST_ResendEmailConfirmation_UWR();

                    StartCoroutine(rest.WaitForRequest_ResendEmailConfirmation_UWR(api, code => {
                        switch (code)
                        {
                            // Code 0 plays the error clip without touching the attempt counter;
                            // only code 1 counts as a sent mail.
                            case 0:
                                Debug.LogError("<login><signup> - ResendEmailConfirmation - ERROR - General");
                                companionInLogin.PlayError();
                                break;
                            case 1:
                                Debug.Log("<login><signup> - ResendEmailConfirmation-  RESEND EMAIL");
                                attempsMadeResendEmail++;
                                companionInLogin.PlayNewEmailSent();
                                break;
                        }
                    }));
                }
                else
                {
                    companionInLogin.PlayNeedInternet();
                }
            }));

            
        }
    }
    public void TouchContinueEmailConfirmation()
    {
        BeginPleIQ();
    }

    /*- - - - - - - -  OPTIONS BEFORE VIEWS - - - - - - - - - - */
    private void NeedLoginView()
    {
        HideButtonsFreeResouce();
        HideButtonsIWantUseMyResouce();

        currentOnboarding = MODE_ONBOARDING.LOGIN;
        stepView = 1;
        SetUIViewLoginInPleIQ();
    }

    private void NeedSignUpView()
    {
        HideButtonsFreeResouce();
        HideButtonsIWantUseMyResouce();

        currentOnboarding = MODE_ONBOARDING.SIGN_UP;
        stepView = 1;
        SetUIViewSingUpInPleIQ();
    }

    /// <summary>
    /// Same jump to step 3 as SetAddChildrenView; when called from the confirmation view it hides
    /// that panel first.
    /// </summary>
    private void NeedChildrenSetView(bool fromConfirmation = false)
    {
        Debug.Log("<login> - Account not have children, set view to add child.");

        if (fromConfirmation)
        {
            contConfirmationEmail.SetActive(false);
        }
        currentOnboarding = MODE_ONBOARDING.SIGN_UP;
        buttonContinue.SetActive(true);
        NextView(3);
    }

    /*- - - - - - - -  INPUTS - - - - - - - - - - */
    public void ReviewEmailSelected(GameObject objAuxEmail)
    {
        InputField objInputFieldEmail = objAuxEmail.GetComponent<InputField>();
        objInputFieldEmail.text = objInputFieldEmail.text.ToLower();

        if (DataController.instance.ReviewEmailExpression(objInputFieldEmail.text))
        {
            UIViewsController.SetGreenInputfield(objAuxEmail);
            readyEmail = true;
        }
        else
        {
            UIViewsController.SetGreyInputfield(objAuxEmail);
            readyEmail = false;
        }
    }

    public void ReviewPassword(GameObject objAuxPassword)
    {
        // Only the length is checked: eight characters or more turns the field green and sets
        // readyPassword.
        if (objAuxPassword.GetComponent<InputField>().text.Length >= 8)
        {
            UIViewsController.SetGreenInputfield(objAuxPassword);
            readyPassword = true;
        }
        else
        {
            UIViewsController.SetGreyInputfield(objAuxPassword);
            readyPassword = false;
        }
    }

    /// <summary>
    /// Any non-empty name passes; an empty field goes grey rather than red and clears readyName.
    /// </summary>
    public void ReviewUserName(GameObject obj)
    {
        InputField inputField = obj.GetComponent<InputField>();

        if (inputField.text.Length >= 1)
        {
            readyName = true;
            UIViewsController.SetGreenInputfield(obj);
            return;
        }
        else if (inputField.text.Length >= 0 && inputField.text.Length < 1)
        {
            UIViewsController.SetGreyInputfield(obj);
        }

        readyName = false;
    }

    /*- - - - - - - -  RECOVER PASSWORD - - - - - - - - - - */
    public void TouchRecoverPassword()
    {
        DataController.instance.ANA.FBEvent("pq_button_recover_password");
        ShowRecoveryPassword();
    }
    public void ShowRecoveryPassword()
    {
        UIViewsController.instance.DisplayWindowsForget();
    }
    public void CloseWindowRecoverPassword()
    {
        UIViewsController.instance.HideWindowsForget();
    }

    /*- - - - - - - -  VIEWS - - - - - - - - - - */

    public void SetUIViewEmailConfirmation()
    {
        SetTitleText("ui_email_confirmation_confirm_account");
        SetSubTitleText("ui_email_confirmation_need_confirm_email");
        contConfirmationEmail.SetActive(true);

        // Starts a third of the way into the bottom half: with height 1920, text at −624 and the
        // resend button 364.5 lower at −988.5.
        posYElements = -screenHeight / 2f + (screenHeight / 2) * 0.35f;

        RectTransform r1 = rectTextConfirmationEmail;
        r1.sizeDelta = new Vector2(wInputField, hInputField * 2.5f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = rectButtonConfirmationEmail;
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 3);
        r1.anchoredPosition = new Vector2(0, posYElements);

        rectButtonContinueEmail.sizeDelta = new Vector2(wButtonNormal * 0.8f, hButtonNormal * 0.8f);
        rectButtonContinueEmail.localPosition = new Vector2(0, -((screenHeight / 2) * 0.25f));


    }

    public void SetUIViewLoginInPleIQ()
    {
        SetTitleText("login_log_1");
        SetSubTitleText("ui_login_set_data");
        contInputFieldsLogin.SetActive(true);
       
        // Login fields start two field heights above the bottom edge: with 1920 × 121.5, email at
        // −717, password at −862.8, forgot-password text at −1008.6, login button at −240.
        posYElements = -screenHeight / 2f + (hInputField * 2);

        RectTransform r1 = inputFieldLoginEmail.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = inputFieldLoginPassword.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = contTextForgetPassword.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField * 0.75f, hInputField * 0.4f);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        rectButtonLogin.localPosition = new Vector2(0, -((screenHeight / 2) * 0.25f));
        buttonLogin.SetActive(true);
    }

    public void SetUIViewSingUpInPleIQ()
    {
        SetTitleText("ui_singup_register_in_pleiq");
        SetSubTitleText("", false);

        contInputFieldsSignUp.SetActive(true);

        // Four fields and the terms text step down by 1.2 field heights from 40% into the bottom
        // half: −576, −721.8, −867.6, −1013.4 and −1159.2 for a 1920 canvas.
        posYElements = -screenHeight / 2f + (screenHeight / 2) * 0.4f;

        RectTransform r1 = inputFielSignUpName.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = inputFielSignUpEmail.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = inputFielSignUpEmailConfirmation.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = inputFielSignUpPassword.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = contTextConditions.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField * 0.75f, hInputField * 0.75f);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        rectButtonContinue.localPosition = new Vector2(0, -((screenHeight / 2) * 0.45f));
        buttonContinue.SetActive(true);

        // The companion moves lower for this taller form; the role and first-level views move it
        // back.
        MoveCompanionDownPosition();
    }
    public void SetUIViewWhoIsTheRol()
    {
        SetTitleText("ui_singup_what_is_your_role");
        SetSubTitleText("", false);
        contRoleOptions.SetActive(true);

        // Role buttons are wider and slightly shorter than normal: 745.2 × 172.4 for a 648 × 181.4
        // button, each stepped 198.2 below the last, starting from −432.
        float wButton = wButtonNormal * 1.15f;
        float hButton = hButtonNormal * 0.95f;

        posYElements = -screenHeight / 2f + (screenHeight / 2) * 0.55f;

        rectRoleOption1.sizeDelta = new Vector2(wButton, hButton);
        posYElements = posYElements + (-hButton * 1.15f);
        rectRoleOption1.anchoredPosition = new Vector2(0, posYElements);

        rectRoleOption2.sizeDelta = new Vector2(wButton, hButton);
        posYElements = posYElements + (-hButton * 1.15f);
        rectRoleOption2.anchoredPosition = new Vector2(0, posYElements);

        rectRoleOption3.sizeDelta = new Vector2(wButton, hButton);
        posYElements = posYElements + (-hButton * 1.15f);
        rectRoleOption3.anchoredPosition = new Vector2(0, posYElements);

        rectButtonContinue.localPosition = new Vector2(0, -((screenHeight / 2) * 0.25f));

        MoveCompanionNormalPosition();
    }

    public void SetUIViewProfileStudent()
    {
        SetTitleText("login_reg_1");
        SetSubTitleText("ui_signup_above_student");
        contProfileStudent.SetActive(true);

        // The avatar and the color bar share the same y, at −624 on a 1920 canvas, so the bar
        // appears over the avatar when shown.
        posYElements = -screenHeight / 2f + (screenHeight / 2) * 0.35f;

        rectSignUpAvatarProfile.sizeDelta = new Vector2(wInputField * 1.1f, hInputField * 1.1f);
        rectSignUpAvatarProfile.anchoredPosition = new Vector2(0, posYElements);

        rectSignUpBarColors.sizeDelta = new Vector2(wInputField, hInputField);
        rectSignUpBarColors.anchoredPosition = new Vector2(0, posYElements);

        RectTransform r1 = inputFieldStudentName.GetComponent<RectTransform>();
        r1.sizeDelta = new Vector2(wInputField, hInputField);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        r1 = inputFieldStudentAge.GetComponent<RectTransform>();
        // The age field is three quarters of the normal height; the name and age fields sit at
        // −769.8 and −915.6 on a 1920 canvas.
        r1.sizeDelta = new Vector2(wInputField, hInputField * 0.75f);
        posYElements = posYElements + (-hInputField * 1.2f);
        r1.anchoredPosition = new Vector2(0, posYElements);

        rectTextSignUpAfterCanAdd.sizeDelta = new Vector2(wInputField * 0.75f, hInputField * 0.75f);
        posYElements = posYElements + (-hInputField * 1.0f);
        rectTextSignUpAfterCanAdd.anchoredPosition = new Vector2(0, posYElements);

        rectButtonContinue.localPosition = new Vector2(0, -((screenHeight / 2) * 0.25f));
    }
    public void SetUIViewCodeActivation()
    {

        SetTitleText("login_reg_1");
        SetSubTitleText("ui_signup_set_activation_code");
        contCodeActivation.SetActive(true);

        posYElements = -screenHeight / 2f + (screenHeight / 2) * 0.25f;

        rectCodeActivation.sizeDelta = new Vector2(wInputField * 0.9f, hInputField * 1.1f);
        rectCodeActivation.anchoredPosition = new Vector2(0, posYElements);

        // The square support button sits just right of the code field: x = 810 / 2 × 1.1 = 445.5
        // for an 810 field.
        rectButtonCodeSupport.sizeDelta = new Vector2(hInputField, hInputField);
        rectButtonCodeSupport.anchoredPosition = new Vector2((wInputField / 2f) * 1.1f, posYElements);

        rectTextWhereCanFoundCode.sizeDelta = new Vector2(wInputField * 0.75f, hInputField * 0.75f);
        posYElements = posYElements + (-hInputField * 1.1f);
        rectTextWhereCanFoundCode.anchoredPosition = new Vector2(0, posYElements);

        rectTextRememberEachCode.sizeDelta = new Vector2(wInputField * 0.75f, hInputField * 0.75f);
        posYElements = posYElements + (-hInputField * 1.05f);
        rectTextRememberEachCode.anchoredPosition = new Vector2(0, posYElements);

        rectButtonContinue.localPosition = new Vector2(0, -((screenHeight / 2) * 0.25f));
    }
    /// <summary>
    /// Final sign-up view: back and continue are hidden, the product image and stars are shown, and
    /// RunBeginPleIQ starts the app after a delay.
    /// </summary>
    public void SetUIViewCongrats()
    {
        SetTitleText("login_reg_2");
        SetSubTitleText("login_regs_8");
        contCongrats.SetActive(true);

        buttonBack.SetActive(false);
        buttonContinue.SetActive(false);

        companionInLogin.SetCelebration();

        RectTransform r1 = imgProductActived.GetComponent<RectTransform>();
        float size = wInputField * 0.7f;
        r1.sizeDelta = new Vector2(size, size);
        r1.anchoredPosition = new Vector2(0, 0);

        particleSystemStar.Play();

        StartCoroutine(RunBeginPleIQ());
    }

    /*- - - - -WINDOWS PRODUCT - - - - - - - -*/
    public void TouchTextWhereFoundCode()
    {
        ShowSerialLocation();
    }

    public void CloseWindowFindSerial()
    {
        containerFindPleIQSerial.SetActive(false);
    }
    /// <summary>
    /// Opens the serial hint window centered, sized 864 × 1036.8 for a 1080-wide phone or 921.6 ×
    /// 1105.9 for a 1536-wide tablet, always on its first page.
    /// </summary>
    public void ShowSerialLocation()
    {
        view1WindowsProductCode.SetActive(true);
        view2WindowsProductCode.SetActive(false);

        if (!isTablet)
        {
            wWindowsFindSerial = (screenWidth * 0.8f);
            hWindowsFindSerial = wWindowsFindSerial * 1.2f;
        }
        else
        {
            wWindowsFindSerial = (screenWidth * 0.6f);
            hWindowsFindSerial = wWindowsFindSerial * 1.2f;
        }

        rectWindowsProductsCode.sizeDelta = new Vector2(wWindowsFindSerial, hWindowsFindSerial);
        rectWindowsProductsCode.localPosition = (new Vector2(0, 0));

        containerFindPleIQSerial.SetActive(true);
    }

    /// <summary>
    /// Clears the selection on every product type selector.
    /// </summary>
    public void ResetPleIQSelectors()
    {
        foreach (UIPleIQTypeSelector auxPT in pleiqSelectors)
        {
            auxPT.SetUnSelected();
        }
    }

    /// <summary>
    /// Sprite indices 0 to 4 follow the WELVELOR_TYPE order handled here, so spritesWhereCode must
    /// hold at least five entries in that order.
    /// </summary>
    public void SetInfoWindowsLocationSerial()
    {
        switch (pleiqType)
        {
            case WELVELOR_TYPE.Cubes:
                textInfoCodeLocation.GetComponent<Text>().text = DataController.instance.GetTextUI("login_o_3");
                imgWindowsProductCode.sprite = spritesWhereCode[0];
                break;
            case WELVELOR_TYPE.Paper:
                textInfoCodeLocation.text = DataController.instance.GetTextUI("login_o_3_1");
                imgWindowsProductCode.sprite = spritesWhereCode[1];
                break;
            case WELVELOR_TYPE.Digital:
                textInfoCodeLocation.text = DataController.instance.GetTextUI("login_o_3_2");
                imgWindowsProductCode.sprite = spritesWhereCode[2];
                break;
            case WELVELOR_TYPE.Bravefen:
                textInfoCodeLocation.text = DataController.instance.GetTextUI("login_o_3_3");
                imgWindowsProductCode.sprite = spritesWhereCode[3];
                break;
                
            case WELVELOR_TYPE.Calbenix:
                textInfoCodeLocation.text = DataController.instance.GetTextUI("ui_code_activation_active_calbenix_found_code_inside");
                imgWindowsProductCode.sprite = spritesWhereCode[4];
                break;
        }
    }

    public void TouchButtonSupport()
    {
        UIViewsController.instance.ShowWindowsSupport();
    }

    /*- - - - - - - -  COLORS - - - - - - - - - - */
    public void ShowBarColors()
    {
        rectSignUpBarColors.gameObject.SetActive(true);
    }

    public void HideBarColors()
    {
        rectSignUpBarColors.gameObject.SetActive(false);
    }

    public void ResetColors()
    {
        foreach (UIColorAvatarSignUp uI in colorsAvatars)
        {
            uI.SetEnabled();
        }
    }

    /// <summary>
    /// Fixed mapping from swatch index to color; colorsAvatars needs at least six entries.
    /// </summary>
    public void FillAvatarColorsOptions()
    {
        colorsAvatars[0].SetColorPleIQ(WelveLorInfo.green);
        colorsAvatars[1].SetColorPleIQ(WelveLorInfo.yellow);
        colorsAvatars[2].SetColorPleIQ(WelveLorInfo.orange);
        colorsAvatars[3].SetColorPleIQ(WelveLorInfo.blue);
        colorsAvatars[4].SetColorPleIQ(WelveLorInfo.purple);
        colorsAvatars[5].SetColorPleIQ(WelveLorInfo.pink);
    }

    /*- - - - - - - -  BUTTONS INITIAL OPTIONS - - - - - - - - - - */
    public void TouchButtonIWantUseMyResouce()
    {
        DataController.instance.ANA.FBEvent("pq_button_want_use_resource");
        ShowButtonsIWantUseMyResouce();
    }

    public void TouchButtonFreeResouce()
    {
        DataController.instance.ANA.FBEvent("pq_button_free_resources");
        OpenFreeTrial();
    }

    /*- - -  BUTTONS I WANT USE MY RESOURCE  - - - - - - - - - */
    public void TouchCreateAccount()
    {
        // canTouchCreate blocks repeat taps while the teacher clip plays; BeginCreateAccount opens
        // the first sign-up step when the returned length has passed.
        if (canTouchCreate)
        {
            DataController.instance.ANA.FBEvent("pq_button_create_account");
            StartCoroutine(BeginCreateAccount(PlayAudioTeacher("create_account")));
        }
    }

    /// <summary>
    /// Waits the clip length plus 0.25 s returned by PlayAudioTeacher, or no time when none played,
    /// then sets SIGN_UP and advances to step 1.
    /// </summary>
    private IEnumerator BeginCreateAccount(float t)
    {
        canTouchCreate = false;
        yield return new WaitForSeconds(t);
            
        currentOnboarding = MODE_ONBOARDING.SIGN_UP;
        NextView(0);
        canTouchCreate = true;
    }

    /// <summary>
    /// Same guarded pattern as TouchCreateAccount, ending on the login form.
    /// </summary>
    public void TouchButtonLoginAccount()
    {
        if (canTouchLogin)
        {
            DataController.instance.ANA.FBEvent("pq_button_login_my_account");

            StartCoroutine(BeginLoginAccount(PlayAudioTeacher("login_account")));
        }
    }
    private IEnumerator BeginLoginAccount(float t)
    {
        canTouchLogin = false;
        yield return new WaitForSeconds(t);

        currentOnboarding = MODE_ONBOARDING.LOGIN;
        NextView(0);
        canTouchLogin = true;
    }

    /*- - - - - - - - VIEWS - - - - - - - - - */
    public void ShowButtonsInitial()
    {
        // Resets the screen to the first choice: back and continue hidden, first buttons and
        // country text shown.
        buttonBack.SetActive(false);
        buttonContinue.SetActive(false);

        SetTitleText("login_log_0");
        SetSubTitleText("login_regs_0");

        contButtonsInitial.SetActive(true);

        textCountry.gameObject.SetActive(true);
        contButtonsIWantUseReource.SetActive(false);

        companionInLogin.PlayWelcome();
    }

    public void ShowButtonsIWantUseMyResouce()
    {
        // Second-level choice between creating an account and logging in; it also hides any form,
        // so BackView from step 1 of either mode lands here.
        buttonBack.SetActive(true);
        buttonContinue.SetActive(false);
        buttonLogin.SetActive(false);
        contInputFieldsLogin.SetActive(false);
        contInputFieldsSignUp.SetActive(false);

        SetTitleText("login_log_title_very_good");
        SetSubTitleText("login_log_subtitle_choose_option");

        contButtonsInitial.SetActive(false);
        textCountry.gameObject.SetActive(false);
        contButtonsIWantUseReource.SetActive(true);

        MoveCompanionNormalPosition();
        companionInLogin.PlayAudio(GetAudioCompanioOnboarding("chosee_create_or_login"));
    }

    /// <summary>
    /// Hides the first-level buttons and the country text, i.e. the container for the initial
    /// options.
    /// </summary>
    public void HideButtonsIWantUseMyResouce()
    {
        contButtonsInitial.SetActive(false);
        textCountry.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the create-account and login buttons container.
    /// </summary>
    public void HideButtonsFreeResouce()
    {
        contButtonsIWantUseReource.SetActive(false);
    }
    /*- - - - - - - - OTHERS  - - - - - - - - - */
    public void TouchOpenConditions()
    {
        // The terms view is a new prefab instance under canvasConditions; false keeps the prefab's
        // local layout when it is parented.
        DataController.instance.ANA.LogScreen("terms_and_conditions");
        GameObject view = Instantiate(prefabConditions);
        view.transform.SetParent(canvasConditions.transform, false);
    }

    /*- - - - - - - -  TRIAL  - - - - - - - - - - */
    public void OpenFreeTrial()
    {
        // The trial needs a fast connectivity check to pass before any trial data is set.
        Debug.Log("<trial> - OpenFreeTrial()");
        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            GoToTrial();
        }
        else
        {
            companionInLogin.PlayNeedInternet();
        }
    }
    /*- - - - - - - -  BEGIN FREE TRIAL - - - - - - - - - - */
    private void GoToTrial()
    {
        // User type and languages are set before the main scene loads, so the scene starts in
        // trial mode.
        Debug.Log("<trial> - GoToTrial()");
        SetTrialUserType();
        ChallengeController.instance.LoadMainScene();
    }

    private void SetTrialUserType()
    {
        Debug.Log("<trial> - SetTrialUserType()");
        WelveLorInfo.firstTimeOpenApp = true;
        DataController.appMode = APPMODE.TRIAL;
        PlayerPrefs.SetString("MODE_APP", "TRIAL");

        WelveLorInfo.USER_TYPE_APP = "PARENT";
        PlayerPrefs.SetString("USER_TYPE", WelveLorInfo.USER_TYPE_APP);

        string l1 = "";
        string l2 = "";
        // App language maps to a primary/secondary pair: ES gives es/en, EN gives en/es, PT gives
        // pt/es, anything else gives es/en.
        if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
        {
            l1 = "es";
            l2 = "en";
        }
        else if (WelveLorInfo.instance.LANGUAGE_APP == "EN")
        {
            l1 = "en";
            l2 = "es";
        }
        else if (WelveLorInfo.instance.LANGUAGE_APP == "PT")
        {
            l1 = "pt";
            l2 = "es";
        }
        else
        {//default es en
            l1 = "es";
            l2 = "en";
        }
        // The trial parent carries one built-in child; the primary language is also stored
        // uppercased as the app language.
        DataController.instance.parent = GetTrialParent(GetTrialChild(), l1, l2);
        PlayerPrefs.SetString("LANGUAGE", l1.ToUpper());

        if (WelveLorInfo.instance != null)
        {
            WelveLorInfo.instance.LANGUAGE_APP = l1.ToUpper();
        }
    }
    /// <summary>
    /// Builds a placeholder parent with fixed identity values, no activation, empty code and
    /// product lists, and the given child and language pair.
    /// </summary>
    private Parent GetTrialParent(Children c1, string l1, string l2)
    {
        string _avatarType = "";
        string _id = "idUser";
        string _name = "Trial";
        string _gender = "";
        string _phoneNumber = "";
        string _email = "trial.user@mail.example";
        string _password = "";
        string _typeUser = "Parent";
        bool _activated = false;
        string _createdTime = "";
        bool _hasOwnCode = false;
        string _intelligencesQuantity = "";
        string _countrySubdivision = "";
        bool _needsConfirmation = false;
        bool _enabled = false;

        List<Children> _childrens = new List<Children>();
        _childrens.Add(c1);

        return new Parent(_avatarType, _id, _name, _gender, _phoneNumber, _email, _password,
                               _typeUser, _activated, _createdTime, _hasOwnCode, _intelligencesQuantity, _countrySubdivision, _needsConfirmation, _enabled, _childrens,
                               l1, l2, "", "", false, 1, new List<PleIQCodeInfo>(), new List<CalbenixProductInfo>(), "", "");
    }
    private Children GetTrialChild()
    {
        return new Children("children12345", "PleIQ", "8", 8, "green");
    }
    public void SetTitleText(string id)
    {
        textTitle.text = DataController.instance.GetTextUI(id);
    }
    /// <summary>
    /// Text is always set; show only toggles whether the subtitle object is active.
    /// </summary>
    public void SetSubTitleText(string id, bool show = true)
    {
        textSubTitle.text = DataController.instance.GetTextUI(id);
        if (!show)
        {
            textSubTitle.gameObject.SetActive(false);
        }
        else
        {
            textSubTitle.gameObject.SetActive(true);
        }
    }

    private void SetTextCounty()
    {
        // The saved country code picks a localized name key, e.g. "MX" looks up "ui_country_mx";
        // with no saved code the text is left as is.
        string countryCode = PlayerPrefs.GetString("COUNTRY");
        if (!string.IsNullOrEmpty(countryCode))
        {
            textCountry.GetComponent<Text>().text = DataController.instance.GetTextCountryName("ui_country_" + countryCode.ToLower());
        }
    }

    public void TouchTextCountry()
    {
        UIViewsController.instance.ShowWindowsCountrySelector();
    }

    private void MoveCompanionNormalPosition()
    {
        uICameraShiftView.offset = new Vector2(0, 0.335f);
    }

    private void MoveCompanionDownPosition()
    {
        uICameraShiftView.offset = new Vector2(0, 0.45f);
    }

    /// <summary>
    /// Used after activation for accounts that already had children: it replaces the local list
    /// with the server's and always continues to the intelligence data, even when the list is
    /// empty.
    /// </summary>
    private void DownloadChildrenProfilesThatReadyHave()
    {
        Debug.Log("<user><children> = DownloadChildrenProfilesThatReadyHave()");

        REST_Children rest = DataController.instance.GetComponent<REST_Children>();
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        rest.UseLoader(true);
        UnityEngine.Networking.UnityWebRequest api =
            rest.GET_GetChildren_UWR();

        StartCoroutine(rest.WaitForRequest_GetChildren_UWR(api, code => {
            switch (code)
            {
                case 0:
                    Debug.LogError("<user><children> = DownloadChildrenProfilesThatReadyHave - ERROR");
                    break;
                case 1:
                    Debug.LogWarning("<user><children> = DownloadChildrenProfilesThatReadyHave - DONE");

                    // Old file cleanup gets the old and new counts before the local list is
                    // replaced by the parsed one.
                    ChildrensController.instance.CleanOldChildrenFiles(DataController.instance.parent.childrens.Count, REST_Children.childrenParse.Count);
                    DataController.instance.parent.childrens = REST_Children.childrenParse;
                    DataController.instance.SaveUserData();

                    DownloadInfoIntelligences();
                    break;
            }
        }));
    }

    /// <summary>
    /// Downloads the base intelligence info only when no local file exists, then in both cases asks
    /// for the children's intelligence data that ends the chain.
    /// </summary>
    private void DownloadInfoIntelligences()
    {
            UIViewsController.instance.SetMessage("SYN_NORMAL", 2);
            if (!DataController.instance.ExistInfoIntelligencesFile())
            {
                REST_Intelligences rest = DataController.instance.restIntelligences;
                rest.UseLoader(true);
                UnityEngine.Networking.UnityWebRequest api =
                    rest.GET_GetIntelligences_UWR();

                StartCoroutine(rest.WaitForRequest_GET_GetIntelligences_UWR(api, code => {
                    switch (code)
                    {
                        case 0:
                            Debug.LogError("<user> = DownloadInfoIntelligences - ERROR");
                            break;
                        case 1:
                            Debug.LogWarning("<user> = DownloadInfoIntelligences  - DONE");
                            
                            DataController.instance.SaveIntelligencesBaseData();
                            // Base info saved and marked as no longer needed before the per-child
                            // request starts.
                            PleIQRequest.needBaseInfoIntelligences = false;

                            DataController.instance.GetIntelligencesPlatformChildren();
                            break;
                    }                    
                }));
            } else
            {
                DataController.instance.GetIntelligencesPlatformChildren();
            }
    }
    /// <summary>
    /// Login-time children download: if any children exist the chain continues to intelligence
    /// data, otherwise the add-child view opens and only the base intelligence info is fetched.
    /// </summary>
    private void DownloadChildrenProfiles()
    {
        Debug.Log("<user><children> = DownloadChildrenProfiles - Onboarding ");

        REST_Children rest = DataController.instance.GetComponent<REST_Children>();
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        rest.UseLoader(true);
        UnityEngine.Networking.UnityWebRequest api =
            rest.GET_GetChildren_UWR();

        StartCoroutine(rest.WaitForRequest_GetChildren_UWR(api, code => {
            switch (code)
            {
                // On error only a log is written; the loader and view are left as they are.
                case 0:
                    Debug.LogError("<user><children> = DownloadChildrenProfiles - ERROR");
                    break;
                case 1:
                    Debug.LogWarning("<user><children> = DownloadChildrenProfiles - DONE");

                    ChildrensController.instance.CleanOldChildrenFiles(DataController.instance.parent.childrens.Count, REST_Children.childrenParse.Count);
                    DataController.instance.parent.childrens = REST_Children.childrenParse;
                    DataController.instance.SaveUserData();

                    if (DataController.instance.parent.childrens.Count > 0)
                    {
                        Debug.LogWarning("<user><children> - Account with children");
                        DownloadInfoIntelligences();                       
                    }
                    else
                    {
                        Debug.LogWarning("<user><children> - Account need add children");
                        NeedChildrenSetView(false);
                        DataController.instance.GetInfoBaseIntelligences(false, false);
                    }
                    break;
            }
        }));
    }

    /// <summary>
    /// Runs when the intelligence data is ready. A normal login of a parent with children, or any
    /// school login, starts the app; a login that still needs activation or confirmation continues
    /// onboarding instead.
    /// </summary>
    public void ActionFinishDownloadIntelligencesChildren()
    {
        // Cleared first so Update doesn't call this again on the next frame.
        DataController.instance.DONE_INTELLIGENCES_OBTAINED = false;

        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count > 0)
            {
                // Without a pending sign-up step the app starts right away; a parent with no
                // children does nothing here.
                if (!needFinishSignUpProcess)
                {
                    BeginPleIQ();
                }
                else
                {
                    // Activation path: both branches advance one step, from step 4 (code) to step
                    // 5 (congratulations).
                    if (REST_Login.needActivedAccount)
                    {
                        Debug.LogWarning("<login><user> - ActionFinishDownloadIntelligencesChildren() - 1 Account need o was actived");

                        if (needDownloadChildrendAfterActivedAccount)
                        {
                            Debug.LogWarning("<login><user> - ActionFinishDownloadIntelligencesChildren() - 1.1 Account need o was actived");
                            NextView(0);
                        }
                        else
                        {
                            Debug.LogWarning("<login><user> - ActionFinishDownloadIntelligencesChildren() - 1.2");
                            NextView(0);
                        }
                    }
                    else if (REST_Login.needConfirmAccount)
                    {
                        // Confirmation path: the user is marked as logged in before the
                        // confirmation view is shown.
                        Debug.LogWarning("<login><user> - ActionFinishDownloadIntelligencesChildren() - 2 Account need confirm");
                        PlayerPrefs.SetInt("LOGED_USER", 1);
                        SetViewEmailConfirmation();
                    }
                }
            }
        }
        else if (DataController.instance.IsASchool())
        {
            BeginPleIQ();
        }
    }
    /*- - - - - - - -  BEGIN PLEIQ - - - - - - - - - - */

    private IEnumerator RunBeginPleIQ()
    {
        // The wait is 4 s for non-ES languages and timeClipWait in ES, read when the coroutine
        // reaches its first yield.
        DataController.instance.ANA.FBEvent("pq_signup_begin_pleiq", true);
        
        if (!DataController.lang.Equals(DataController.LANGUAGE.ES))
        { 
            yield return new WaitForSeconds(4f);
        }
        else
        {
            yield return new WaitForSeconds(timeClipWait);
        }
        BeginPleIQ();
    }

    
    /// <summary>
    /// Marks the user logged in and in full mode, keeps downloaded images, then, unless testing,
    /// loads the content downloader scene.
    /// </summary>
    public void BeginPleIQ()
    {
        Debug.Log("<app> = Begin PleIQ");
        PlayerPrefs.SetInt("LOGED_USER", 1);
        DataController.appMode = APPMODE.COMPLETED;
        PlayerPrefs.SetString("MODE_APP", "COMPLETED");

        UIImagesLoading.keepView = true;//keep images downloaded.
        
        if (!testing)
        {
            ChallengeController.instance.LoadContentDownloaderScene();
        }
    }

    /// <summary>
    /// At INITIAL the first buttons are redrawn; in both other modes BackView steps back.
    /// </summary>
    public void TouchButtonBack()
    {
        if (currentOnboarding.Equals(MODE_ONBOARDING.INITIAL))
        {
            ShowButtonsInitial();
        }
        else if (currentOnboarding.Equals(MODE_ONBOARDING.SIGN_UP))
        {
            BackView();
        }
        else if (currentOnboarding.Equals(MODE_ONBOARDING.LOGIN))
        {
            BackView();
        }
    }

    private void ClearInputFieldsSignUp()
    {
        inputFielSignUpName.text = ""; inputFielSignUpEmail.text = ""; inputFielSignUpEmailConfirmation.text = ""; inputFielSignUpPassword.text = "";
    }
    /// <summary>
    /// Blocks repeat taps for the companion clip length plus 0.25 s, then advances from role to
    /// child.
    /// </summary>
    private IEnumerator BeginTouchContinueRol( float t)
    {
        canTouchContinueRol = false;
        yield return  new WaitForSeconds(t + 0.25f);//item selected
        canTouchContinueRol = true;
        NextView(0);
    }
    /// <summary>
    /// Tap guards cleared at the start of their coroutines and set again at the end.
    /// </summary>
    private bool canTouchCreate = true;
    private bool canTouchLogin = true;
    private bool canTouchContinueRol = true;
    /// <summary>
    /// Continue button handler for sign-up steps 1 to 4; each case validates its own panel and
    /// either starts the server work or marks what is missing. Step 5 has no continue button.
    /// </summary>
    public void TouchButtonContinue()
    {
        Debug.Log("<signup> - TouchButtonContinue() " + stepView);

        if (currentOnboarding.Equals(MODE_ONBOARDING.SIGN_UP))
        {
            switch (stepView)
            {
                case 0:
                    break;
                case 1:
                    // Both account and server checks run in ReviewUsersEmailsInfo; here only the
                    // live flags set while typing are checked.
                    if (readyName && readyEmail && readyPassword)
                    {
                        ReviewUsersEmailsInfo();
                    }
                    else
                    {
                        if (!readyName)
                        {
                            UIViewsController.SetRedInputfield(inputFielSignUpName.gameObject);
                        }

                        // Only blank email fields are marked red here; invalid or mismatching ones
                        // are handled in ReviewUsersEmailsInfo.
                        if (!readyEmail)
                        {
                            if (inputFielSignUpEmail.text.Length <= 0)
                            {
                                UIViewsController.SetRedInputfield(inputFielSignUpEmail.gameObject);
                            }
                            if (inputFielSignUpEmailConfirmation.text.Length <= 0)
                            {
                                UIViewsController.SetRedInputfield(inputFielSignUpEmailConfirmation.gameObject);
                            }
                        }

                        if (!readyPassword)
                        {
                            UIViewsController.SetRedInputfield(inputFielSignUpPassword.gameObject);
                        }

                        if (!readyName || !readyEmail || !readyPassword)
                        {
                            companionInLogin.PlayMissingInputData();
                        }
                    }

                    break;
                // With a role chosen, the "very good" clip is fetched first, so timeClipWait holds
                // its length before the delayed advance starts.
                case 2:
                    if (currentRoleOption != null)
                    {
                        if (canTouchContinueRol)
                        {
                            companionInLogin.PlayAudio(GetAudioCompanioOnboarding("very_good"));
                            StartCoroutine(BeginTouchContinueRol(timeClipWait));
                        }
                    }
                    else
                    {
                        companionInLogin.PlayMissingInputData();
                    }
                    break;
                case 3:
                    // Uses the values saved in childrenProfile, not the fields; a passing child is
                    // sent only after the connectivity check succeeds.
                    CheckDataChildren();
                    if (readyDataChildren)
                    {
                        if (WelveLorInfo.CheckInternetFast(true, true))
                        {
                            PrepareChildrenDataUser();
                            SendChildrenUser();
                        }
                        else
                        {
                            companionInLogin.PlayNeedInternet();
                        }
                    }
                    else
                    {
                        if (needAge || needName)
                        {
                            companionInLogin.PlayMissingInputData();
                        }
                    }
                    break;
                case 4:
                    // The code is checked again inside ReviewUserSerialProduct before sending.
                    if (uICodeActivation.IsReadyCodeActivation())
                    {
                        ReviewUserSerialProduct();
                    }
                    else
                    {
                        companionInLogin.PlayMissingInputData();
                        uICodeActivation.SetAllErrorColor();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// needView of zero advances one step; any other value jumps to that step, e.g. NextView(4)
    /// sets stepView to 3 and then increments to 4.
    /// </summary>
    public void NextView(int needView = 0)
    {
        if (needView != 0)
        {
            stepView = needView - 1;
        }

        stepView++;

        // Each sign-up case hides the previous step's panel, lays out the new one, plays its
        // companion clip and logs an analytics event.
        if (currentOnboarding.Equals(MODE_ONBOARDING.SIGN_UP))
        {
            switch (stepView)
            {
                case 1:
                    HideButtonsFreeResouce();
                    HideButtonsIWantUseMyResouce();
                    SetUIViewSingUpInPleIQ();

                    companionInLogin.PlayAudio(GetAudioCompanioOnboarding("please_set_data"));

                    DataController.instance.ANA.FBEvent("pq_signup_email_name_password", true);
                    break;
                case 2:
                    contInputFieldsSignUp.SetActive(false);
                    SetUIViewWhoIsTheRol();

                    companionInLogin.PlayAudio(GetAudioCompanioOnboarding("tell_us_above_role"));

                    DataController.instance.ANA.FBEvent("pq_signup_rol", true);
                    break;
                case 3:
                    contRoleOptions.SetActive(false);
                    SetUIViewProfileStudent();

                    companionInLogin.PlayAudio(GetAudioCompanioOnboarding("tell_us_above_child"));

                    DataController.instance.ANA.FBEvent("pq_signup_above_student", true);
                    break;
                case 4:
                    contProfileStudent.SetActive(false);
                    SetUIViewCodeActivation();

                    companionInLogin.PlayAudio(GetAudioCompanioOnboarding("now_code_activation"));

                    DataController.instance.ANA.FBEvent("pq_signup_code_activation", true);
                    break;
                // Showing the congratulations view also starts the delayed BeginPleIQ.
                case 5:
                    contCodeActivation.SetActive(false);
                    SetUIViewCongrats();

                    companionInLogin.PlayAudio(GetAudioCompanioOnboarding("very_good_account_and_activation_ready"));

                    DataController.instance.ANA.FBEvent("pq_signup_congratulation", true);
                    break;
            }
        }
        else if (currentOnboarding.Equals(MODE_ONBOARDING.LOGIN))
        {
            // Login mode has only one step, the login form.
            switch (stepView)
            {
                case 1:
                    HideButtonsFreeResouce();
                    HideButtonsIWantUseMyResouce();
                    SetUIViewLoginInPleIQ();
                    break;
            }
        }
    }

    /// <summary>
    /// Decrements first and then redraws the step now current, hiding the one after it. Going back
    /// to 0 returns to the create-or-login choice, and in SIGN_UP also clears the sign-up fields.
    /// </summary>
    public void BackView()
    {
        stepView--;

        if (currentOnboarding.Equals(MODE_ONBOARDING.SIGN_UP))
        {
            switch (stepView)
            {
                case 0:
                    currentOnboarding = MODE_ONBOARDING.INITIAL;
                    ShowButtonsIWantUseMyResouce();
                    ClearInputFieldsSignUp();
                    break;
                case 1:
                    contRoleOptions.SetActive(false);
                    SetUIViewSingUpInPleIQ();
                    break;
                case 2:
                    contProfileStudent.SetActive(false);
                    SetUIViewWhoIsTheRol();
                    break;
                case 3:
                    contCodeActivation.SetActive(false);
                    SetUIViewProfileStudent();
                    break;
                case 4:
                    contCongrats.SetActive(false);
                    SetUIViewCodeActivation();
                    break;
           }
        }
        else if (currentOnboarding.Equals(MODE_ONBOARDING.LOGIN))
        {
            switch (stepView)
            {
                case 0:
                    currentOnboarding = MODE_ONBOARDING.INITIAL;
                    ShowButtonsIWantUseMyResouce();
                    break;
            }
        }
    }

    private void PrepareChildrenDataUser()
    {
        // Continue is disabled until ReviewChildrenSent finishes, so a second tap can't start a
        // second upload.
        UIViewsController.instance.SetMessage("SIGN_UP", 2);
        buttonContinue.GetComponent<Button>().interactable = false;

        childrenToSend = new List<Children>();
        if (pleiqColorAvatar == null)
        {
            pleiqColorAvatar = colorsAvatars[0].color;
        }

        // c1 refers to the same object as childrenProfile, so the color and name formatting below
        // change the stored profile as well.
        Children c1 = childrenProfile;
        // This overwrites the color SaveDataChildren stored with the chosen swatch's name.
        c1.color = pleiqColorAvatar.name;
        c1.ReviewFormatName();
        childrenToSend.Add(c1);
        Debug.Log("<signup><children> - PrepareChildrenDataUser() for " + c1.name + " " + c1.id);
    }

    private void SendChildrenUser()
    {
        // The parent's child list is rebuilt only from successful server replies during this
        // upload.
        DataController.instance.parent.childrens = new List<Children>();
        childrenSent = 0;
        childrenFailedSent = 0;
        childrenNotSent = false;
        Debug.LogWarning("<signup><children> = SendChildrenUser - CHILDS TO SEND: " + childrenToSend.Count);

        if(!testing)
            SendChild(0, childrenToSend);
        else
        {
            NextView();
            UIViewsController.instance.HideWindowsLoading();
            buttonContinue.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Sends toSend[pos] and, through ReviewChildrenSent, the next one after its reply, so children
    /// go up one at a time in list order.
    /// </summary>
    private void SendChild(int pos, List<Children> toSend)
    {
        REST_Children rest = DataController.instance.GetComponent<REST_Children>();
        rest.UseLoader(true);
        UnityEngine.Networking.UnityWebRequest api =
            rest.POST_AddChild_UWR(toSend[pos]);
        // Counted when the request is made, so ReviewChildrenSent can tell when the last child has
        // had its reply.
        childrenSent++;

        StartCoroutine(rest.WaitForRequest_AddChild_UWR(api, code => {
            switch (code)
            {
                case 0:
                    Debug.Log("<signup><children> = SendChild - ADD CHILD - ERROR Child POS: " + pos + " " + toSend[pos].name);
                    childrenFailedSent++;
                    ReviewChildrenSent(pos, toSend);
                    break;
                case 1:
                    Debug.Log("<signup><children> = SendChild - ADD CHILD - GOOD Child POS: " + pos + " " + toSend[pos].name);
                    if (REST_Children.childParse != null)
                    {
                        DataController.instance.parent.childrens.Add(REST_Children.childParse);
                    }
                    ReviewChildrenSent(pos, toSend);
                    break;
                // A 503 shows the maintenance window and does not call ReviewChildrenSent, so the
                // chain stops here.
                case 503:
                    UIViewsController.instance.ShowWindowsMaintenance();
                    break;
            }
        }));
    }

    /// <summary>
    /// After each reply it sends the next child until childrenSent equals the list length. Example
    /// with one child: its reply makes the count 1 of 1, so the results are judged straight away.
    /// </summary>
    private void ReviewChildrenSent(int pos, List<Children> toSend)
    {
        if (childrenSent == toSend.Count)
        {//all children have delt with
            Debug.Log("<signup><children> - ReviewChildrenSent - All children to send process");
            if (childrenFailedSent > 0)
            {
                if (childrenFailedSent == toSend.Count)
                {
                    Debug.LogError("<signup><children> - ReviewChildrenSent - Not send any child");
                    childrenNotSent = true;
                }
                else
                {
                    Debug.LogError("<signup><children> - ReviewChildrenSent - Not send child");
                }
            }

            // Success needs at least one child stored; the first child becomes the selected child,
            // both saved and in memory.
            if (!childrenNotSent && DataController.instance.parent.childrens.Count > 0)
            {//Good. sent all children
                Debug.Log("<signup><children> - ReviewChildrenSent - Children sent DONE");
                PlayerPrefs.SetString("CHILD_SET", DataController.instance.parent.childrens[0].id);
                WelveLorInfo.CHILD_SET_APP = DataController.instance.parent.childrens[0].id;
                buttonBack.SetActive(false);

                // Only an account not yet activated goes on to the code step; an activated one
                // stays on this view after saving.
                if (!DataController.instance.parent.activated)
                {
                    NextView();
                }
                DataController.instance.SaveUserData();
            }
            else
            { //bad sent children
                Debug.LogError("<signup><children> - ReviewChildrenSent - All Children not sent, try again.");
                companionInLogin.PlayError();
            }
            // Continue is enabled again whatever the outcome, so a failed upload can be retried.
            buttonContinue.GetComponent<Button>().interactable = true;
        }
        else
        {//not all children have dealt
            SendChild(pos + 1, toSend);
        }
    }

    /// <summary>
    /// The checks run in order (Calbenix, CX prefix, PP, PD, then the default), so a code matching
    /// several is shown with the first match. The sprite indices must match the order of
    /// imgsProducts.
    /// </summary>
    private void SetImageProductByCodeActivation()
    {
        // Example: "cxe-ab12-cd34" becomes "CXE-AB12-CD34", its first dash part is a CX prefix, so
        // image 3 is used; "PP…" gives 1, "PD…" 2, anything else 0. When the checks get this far,
        // the code must have at least two characters.
        string code = finalCodeSet.ToUpper();
        Debug.Log("<code> - SetImageProductByCodeActivation() " + code);
        //Calbenix
        if (DataController.instance.IsCalbenixCode(code))
        {
            imgProductActived.sprite = imgsProducts[4];
        }
        else
        if (IsCXCode(code))
        {
            imgProductActived.sprite = imgsProducts[3];
        }
        else if (code[0] == 'P' && code[1] == 'P')
        {
            imgProductActived.sprite = imgsProducts[1];
        }
        else if (code[0] == 'P' && code[1] == 'D')
        {
            imgProductActived.sprite = imgsProducts[2];
        }
        else
        {
            imgProductActived.sprite = imgsProducts[0];
        }

    }

    private bool IsCXCode(string c)
    {
        // Only the text before the first dash is compared, so "CXA-1234" and plain "CXA" both
        // match.
        string cx = c.Split('-')[0].ToUpper();

        if (cx == "CXA" ||
            cx == "CXB" ||
            cx == "CXC" ||
            cx == "CXD" ||
            cx == "CXE" ||
            cx == "CXF" ||
            cx == "CXH" ||
            cx == "CXI" ||
            cx == "CXJ" ||
            cx == "CXK" ||
            cx == "CXL" ||
            cx == "CXM" ||
            cx == "CXN" ||
            cx == "CXO" ||
            cx == "CXP" ||
            cx == "CXQ")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sends the typed activation code. Calbenix codes go to their own endpoint; any other code may
    /// be rewritten to a CXE form first. The reply comes back through the static
    /// action/haveResponse pair and Update.
    /// </summary>
    private void ReviewUserSerialProduct()
    {
        Debug.LogWarning("<signup><code><license> = ReviewUserSerialProduct");
        if (uICodeActivation.IsReadyCodeActivation())
        {
            //do activation
            if (WelveLorInfo.CheckInternetFast(true, true))
            {
                // Set before the request so that Update routes the response to
                // ActionReviewUserSerialProduct.
                typeAction = "ReviewUserSerialProduct";
                UIViewsController.instance.SetMessage("SIGN_UP", 1);

                if (!testing)
                {
                    REST_SignUp rest = (REST_SignUp)DataController.instance.GetComponent<REST_SignUp>();

                    // Calbenix codes go to their own endpoint as typed, without changing
                    // finalCodeSet or the product image.
                    if (DataController.instance.IsCalbenixCode(uICodeActivation.textCode))
                    {
                        Debug.LogWarning("<signup><code><license> = ReviewUserSerialProduct - CALBENIX CASE");
                        rest.UseLoader(true);
                        UnityEngine.Networking.UnityWebRequest api =
                            rest.PUT_AddCalbenixCode_UWR (uICodeActivation.textCode);

                        StartCoroutine(rest.WaitForRequest_AddCalbenixCode_UWR(
                            CASE_ACTIVATION.SIGN_UP,
                            api,
                            code => {
                                // The callback only stores the result; the handling waits for the
                                // next Update on the main loop.
                                action = code;
                                haveResponse = true;
                            }));
                    }
                    else
                    {
                        Debug.LogWarning("<signup><code><license> = ReviewUserSerialProduct - OTHERS");
                        rest.UseLoader(true);

                        DataController.instance.LoadFileBN3();
                        // The second and third code parts are joined uppercased, e.g. "ab12" and
                        // "cd34" give "AB12-CD34"; if CompareBN3 accepts that, the code sent is
                        // "CXE-AB12-CD34".
                        string auxCodeCX = uICodeActivation.part2.inputField.text.ToUpper() + "-" + uICodeActivation.part3.inputField.text.ToUpper();


                        if (DataController.instance.CompareBN3(auxCodeCX))
                        {
                            finalCodeSet = "CXE-" + auxCodeCX;
                        }
                        else
                        {
                            finalCodeSet = uICodeActivation.textCode;
                        }

                        // The product image is picked before the request, from the code about to
                        // be sent.
                        SetImageProductByCodeActivation();

                        UnityEngine.Networking.UnityWebRequest api =
                            rest.PUT_ActiveSerial_UWR(finalCodeSet);

                        StartCoroutine(rest.WaitForRequest_ActiveSerial_UWR(
                            CASE_ACTIVATION.SIGN_UP,
                            api,
                            code => {
                                action = code;
                                haveResponse = true;
                            }));
                    }
                }
                else
                {

                    // Testing mode marks the parent as activated and posts result 2, as a
                    // successful server reply would.
                    DataController.appMode = APPMODE.COMPLETED;
                    PlayerPrefs.SetString("MODE_APP", "COMPLETED");

                    DataController.instance.parent.activated = true;
                    action = 2;
                    haveResponse = true;

                }
            }
            else
            {
                companionInLogin.PlayNeedInternet();
                uICodeActivation.SetAllErrorColor();
                UIViewsController.instance.HideWindowsLoading();
            }
        }
        else
        {
            companionInLogin.PlayMissingInputData();
            uICodeActivation.SetAllErrorColor();
        }
    }

    /// <summary>
    /// Maps activation result codes to feedback: error codes keep the user on the code view with
    /// the fields in red, 503 shows maintenance, and 2 saves and moves on.
    /// </summary>
    private void ActionReviewUserSerialProduct()
    {
        Debug.LogWarning("<api><code> = ActionReviewUserSerialProduct");
        switch (action)
        {
            case 0://ERROR SERVER
                Debug.Log("<api><code> - Error Server");
                companionInLogin.PlayError();

                uICodeActivation.SetAllErrorColor();
                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"));
                break;
            case 1://ERROR SERIAL
                Debug.Log("<api><code> - Error Serial");
                companionInLogin.PlaySerialNotValid();

                uICodeActivation.SetAllErrorColor();

                UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"));
                break;
            case 11: //UnauthorizedError: INVALID CODE         
                Debug.Log("<api><code> - Error Invalid");
                companionInLogin.PlaySerialNotValid();

                uICodeActivation.SetAllErrorColor();
                UIViewsController.instance.DisplayErrorMsg(
                    DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
                break;

            case 12://ALREADY USED BY A PARENT ACCOUNT
                Debug.Log("<api><code> - Error In use");
                companionInLogin.PlaySerialNotValid();

                uICodeActivation.SetAllErrorColor();
                UIViewsController.instance.DisplayErrorMsg(
                    DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);
                break;

            // Code 13 marks the fields and shows the missing-code message without a companion
            // clip.
            case 13://LICENSE ALREADY IN USE
                Debug.Log("<api><code> - Error License active");

                uICodeActivation.SetAllErrorColor();
                UIViewsController.instance.DisplayErrorMsg(
                    DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);
                break;

            case 503:
                Debug.Log("<api><code> - Maintenace");
                UIViewsController.instance.ShowWindowsMaintenance();
                break;

            case 2:

                Debug.Log("<api><code> - Account was activated");
                DataController.instance.SaveUserData();

                // Accounts that came from login with existing children fetch them first; the
                // advance to congratulations then comes from
                // ActionFinishDownloadIntelligencesChildren.
                if (needDownloadChildrendAfterActivedAccount)
                {
                    DownloadChildrenProfilesThatReadyHave();
                }
                else
                {
                    NextView();
                }

                if (testing)
                {
                    UIViewsController.instance.HideWindowsLoading();
                }
                break;
        }
    }

    /// <summary>
    /// Second stage of sign-up step 1: the two email fields must agree before the server is asked
    /// whether the email is taken, and only a free email leads to SignUpInPlatform.
    /// </summary>
    private void ReviewUsersEmailsInfo()
    {
        ReviewEmailsSelected(inputFielSignUpEmail.gameObject, inputFielSignUpEmailConfirmation.gameObject);
        Debug.LogWarning("<signup> = ReviewUserEmailInfo() " + readyEmail.ToString() + " " + readyEmails.ToString() + " " + readyPassword.ToString());

        // Blank fields get the missing-data clip; mismatched or malformed ones get the
        // incorrect-data clip.
        if (readyEmails == false)
        {
            if (byEmailsEmpty)
            {
                companionInLogin.PlayMissingInputData();
            }
            else if (byEmailsNotEquals)
            {
                companionInLogin.PlayIncorrectData();
            }
        }
        else
        {
            if (readyEmail && readyEmails && readyPassword)
            {
                if (WelveLorInfo.CheckInternetFast(true, true))
                {
                    StartCoroutine(DataController.instance.restSignUp.WaitForRequest_CheckEmail_UWR
                        (DataController.instance.restSignUp.GET_CheckEmail_UWR(inputFielSignUpEmail.text),
                            r =>
                            {
                                // r == 1 means the email is taken, so both email fields go red and
                                // sign-up stops.
                                if (r == 1)//Exist
                                {
                                    Debug.Log("<signup> - Exist email");
                                    UIViewsController.SetRedInputfield(inputFielSignUpEmail.gameObject);
                                    UIViewsController.SetRedInputfield(inputFielSignUpEmailConfirmation.gameObject);

                                    companionInLogin.PlayIncorrectData();

                                    UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_email_ready_used"), true, false, 5);
                                    UIViewsController.instance.HideWindowsLoading();
                                }
                                else
                                {//Not exist
                                    Debug.Log("<signup> - Not exist account with email continue");
                                    SignUpInPlatform();
                                }
                            }
                        )
                    );
                }
                else
                {
                    UIViewsController.SetRedInputfield(inputFielSignUpEmail.gameObject);
                    UIViewsController.SetRedInputfield(inputFielSignUpEmailConfirmation.gameObject);
                    companionInLogin.PlayNeedInternet();
                    UIViewsController.instance.HideWindowsLoading();
                }
            }
            else
            {
                companionInLogin.PlayMissingInputData();
                // Both email fields go red only when readyEmail and readyEmails are both false.
                if (!readyEmail && !readyEmails)
                {
                    UIViewsController.SetRedInputfield(inputFielSignUpEmail.gameObject);
                    UIViewsController.SetRedInputfield(inputFielSignUpEmailConfirmation.gameObject);
                }

                if (!readyPassword)
                {
                    UIViewsController.SetRedInputfield(inputFielSignUpPassword.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Resets all three result flags first, so each call reflects only the current field contents.
    /// </summary>
    public void ReviewEmailsSelected(GameObject email1, GameObject email2)
    {
        readyEmails = false;
        byEmailsNotEquals = false;
        byEmailsEmpty = false;

        InputField auxInput1 = email1.GetComponent<InputField>();
        InputField auxInput2 = email2.GetComponent<InputField>();

        Debug.Log("<signup><email> - ReviewEmailsSelected() " + auxInput1.text + " " + auxInput2.text);

        if (auxInput1.text.Length >= 1 && auxInput2.text.Length >= 1)
        {
            if (DataController.instance.ReviewEmailExpression(auxInput1.text) && DataController.instance.ReviewEmailExpression(auxInput2.text))
            {
                // Plain ordinal comparison; ReviewEmailSelected lowercases each field as it is
                // edited, so case differences are usually gone by now.
                if (auxInput1.text == auxInput2.text)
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
                    byEmailsNotEquals = true;
                }
            }
            else
            {
                if (!DataController.instance.ReviewEmailExpression(auxInput1.text))
                {
                    UIViewsController.SetRedInputfield(email1);
                }

                if (!DataController.instance.ReviewEmailExpression(auxInput2.text))
                {
                    UIViewsController.SetRedInputfield(email2);
                }
                // A bad format is reported through byEmailsNotEquals too, so it gets the same
                // incorrect-data feedback as a mismatch.
                byEmailsNotEquals = true;
            }
        }
        else
        {
            if (auxInput1.text.Length <= 0)
            {
                UIViewsController.SetRedInputfield(email1);
            }

            if (auxInput2.text.Length <= 0)
            {
                UIViewsController.SetRedInputfield(email2);
            }
            byEmailsEmpty = true;
        }
    }

    public void ReviewNameChildren()
    {
        if (HaveNameCorrect(inputFieldStudentName.text))
        {
            UIViewsController.SetGreenInputfield(inputFieldStudentName.gameObject);
        }
        else
        {
            UIViewsController.SetRedInputfield(inputFieldStudentName.gameObject);
        }

    }

    /// <summary>
    /// A child's name needs at least two characters.
    /// </summary>
    private bool HaveNameCorrect(string name)
    {
        if (name.Length >= 2)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void ReviewAgeChildren()
    {
        int numAge = 0;
        if (inputFieldStudentAge.text != "")
        {
            // An empty field counts as age 0, which fails the check below and shows the age
            // warning.
            numAge = int.Parse(inputFieldStudentAge.text);
        }
        else
        {
            numAge = 0;
        }

        if (HaveAgeCorrect(numAge))
        {
            UIViewsController.SetGreenInputfield(inputFieldStudentAge.gameObject);
        }
        else
        {
            UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_warning_age"));
            UIViewsController.SetRedInputfield(inputFieldStudentAge.gameObject);
        }
    }
    /// <summary>
    /// Valid ages run from 1 to 12 inclusive, e.g. 12 passes and 13 or 0 fail.
    /// </summary>
    private bool HaveAgeCorrect(int age)
    {
        if (age >= 1 && age <= 12)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public string GetPrimaryLanguage()
    {
        return WelveLorInfo.instance.LANGUAGE_APP.ToLower();
    }

    /// <summary>
    /// Secondary language defaults to "es"; only a primary of "es" gives "en".
    /// </summary>
    public string GetSecodaryLanguage()
    {
        string l1 = GetPrimaryLanguage();

        Debug.Log("<language> - GetPrimaryLanguage() " + l1);
        string l2 = "es";
        if (l1 == "es")
        {
            l2 = "en";
        }
        else if (l1 == "en")
        {
            l2 = "es";
        }
        else if (l1 == "pt")
        {
            l2 = "es";
        }

        Debug.Log("<language> - GetSecodaryLanguage() " + l1);
        return l2;
    }

    /// <summary>
    /// Creates the account from the step 1 fields with the language pair from GetPrimaryLanguage
    /// and GetSecodaryLanguage; on success it wipes local files, stores the parent and advances to
    /// the role step.
    /// </summary>
    private void SignUpInPlatform()
    {
        Debug.LogWarning("<signup> = SignUpInPlatform()");
        UIViewsController.instance.SetMessage("SIGN_UP", 0);

        if (!testing)
        {
            REST_SignUp rest = DataController.instance.GetComponent<REST_SignUp>();
            rest.UseLoader(true);
            UnityEngine.Networking.UnityWebRequest api =
                     rest.POST_SignUp_UWR(
                    inputFielSignUpName.text, 
                    "", 
                    inputFielSignUpEmail.text, 
                    inputFielSignUpPassword.text, 
                    GetPrimaryLanguage(), 
                    GetSecodaryLanguage());

            StartCoroutine(rest.WaitForRequest_SignUp_UWR(api, code => {
                switch (code)
                {
                    case 0:
                        Debug.Log("<signup> - ERROR " + code);
                        companionInLogin.PlayError();
                        break;
                    case 1:
                        Debug.Log("<signup> - GOOD");

                        PlayerPrefs.SetString("USER_TYPE", "PARENT");
                        WelveLorInfo.USER_TYPE_APP = "PARENT";

                        // A new account starts from clean local state: files deleted, child list
                        // empty, sound and sight-word settings reset.
                        StartCoroutine(DataController.instance.DeleteAllFiles());

                        DataController.instance.parent.childrens = new List<Children>();

                        PlayerPrefs.SetInt("SOUND_BACKGROUND", 0);
                        PlayerPrefs.SetInt("SIGHT_WORD", 2);
                        // SaveParentAccountData saves the parent built from the server user and
                        // then clears that user object.
                        SaveParentAccountData();

                        buttonBack.SetActive(false);
                        NextView();
                        break;
                    case 503://MAINTENANCE
                        Debug.Log("<signup> - ERROR Maintenance");
                        UIViewsController.instance.ShowWindowsMaintenance();
                        break;
                }
            }));
        }
        else
        {
            Debug.Log("<signup><testing> - GOOD");

            UIViewsController.instance.HideWindowsLoading();
            PlayerPrefs.SetString("USER_TYPE", "PARENT");
            WelveLorInfo.USER_TYPE_APP = "PARENT";
            StartCoroutine(DataController.instance.DeleteAllFiles());
            DataController.instance.parent.childrens = new List<Children>();
            SaveParentAccountData();
            buttonBack.SetActive(false);
            NextView();
        }
    }

    /// <summary>
    /// Checks the saved childrenProfile rather than the fields, so SaveDataChildren has to have run
    /// for the current values to count.
    /// </summary>
    private void CheckDataChildren()
    {
        Debug.Log("<signuo><child> = CheckDataChildren()");

        touchContinue = true;
        needAge = !HaveAgeCorrect(childrenProfile.age);
        needName = !HaveNameCorrect(childrenProfile.name);

        if (!needAge && !needName)
        {
            readyDataChildren = true;
        }
        else
        {
            readyDataChildren = false;
            if (needAge)
            {
                UIViewsController.SetRedInputfield(inputFieldStudentAge.gameObject);
            }
            if (needName)
            {
                UIViewsController.SetRedInputfield(inputFieldStudentName.gameObject);
            }
        }
    }
    private void SaveParentAccountData()
    {
        Debug.LogWarning("<data> = SaveParentAccountData " + WelveLorInfo.USER_TYPE_APP);
        DataController.instance.restLogin.PutInfoParent();
        DataController.instance.SaveUserData();
        DataController.instance.user = null;
    }

    /// <summary>
    /// Creates the profile on first use and copies the fields into it; an empty age field is stored
    /// as 0.
    /// </summary>
    public void SaveDataChildren()
    {
        if (childrenProfile == null)
        {
            childrenProfile = new Children();
        }

        int numAge;
        if (inputFieldStudentAge.text == "")
        {
            numAge = 0;
        }
        else
        {
            numAge = System.Convert.ToInt32(inputFieldStudentAge.text);
        }

        childrenProfile.name = inputFieldStudentName.text;
        childrenProfile.age = numAge;
        childrenProfile.color = avatarStudent.avatarColor.color.ToString();
    }

    /// <summary>
    /// Sends the parent with its derived secondary language; only code 0 saves the data locally,
    /// but the children download follows in either case.
    /// </summary>
    public void SetSecondaryLanguageParent()
    {
        REST_User rest = DataController.instance.restUser;
        rest.UseLoader(true);
        UnityEngine.Networking.UnityWebRequest api =
        rest.PUT_Parent_UWR(DataController.instance.parent);

        StartCoroutine(rest.WaitForRequest_PUT_Parent_UWR(api, code => {
            if (code == 0)
            {
                DataController.instance.SaveUserData();
                Debug.Log("<language> - DONE SET SECONDARY");
                DownloadChildrenProfiles();
            }
            else
            {
                DownloadChildrenProfiles();
            }

        }));
    }

    /// <summary>
    /// Only ES has companion clips: it looks up "companion_onboarding_" + n by name and returns
    /// null for other languages or when nothing matches, setting timeClipWait only on a match.
    /// </summary>
    public AudioClip GetAudioCompanioOnboarding(string n)
    {
        if (DataController.lang.Equals(DataController.LANGUAGE.ES))
        {
            string nameAudio = "companion_onboarding_" + n;
            clip = null;
            Debug.Log("<audio> - GetAudioCompanioOnboarding " + nameAudio);

            foreach (AudioClip auxClip in clipsCompanion)
            {
                if (auxClip.name == nameAudio)
                {
                    clip = auxClip;
                    timeClipWait = clip.length;
                    break;
                }
            }

            return clip;
        }

        return null;
    }

    /// <summary>
    /// Plays "teacher_onboarding_" + n in ES and returns how long callers should wait: clip length
    /// plus 0.25 s, or 0 when no clip played.
    /// </summary>
    public float PlayAudioTeacher(string n)
    {
        Debug.Log("<audio> - PlayAudioTeacher() " + n);

        if (DataController.lang.Equals(DataController.LANGUAGE.ES))
        {
            string nameAudio = "teacher_onboarding_" + n;
            clip = null;
            Debug.Log("<audio> - PlayAudioTeacher() " + nameAudio);

            foreach (AudioClip auxClip in clipsTeacher)
            {
                if (auxClip.name == nameAudio)
                {
                    clip = auxClip;
                    timeClipWait = clip.length;
                    break;
                }
            }



            if (clip != null)
            {
                // Any teacher clip still playing is stopped so the new one starts at once.
                if (audioSourceTeacher.isPlaying)
                {
                    audioSourceTeacher.Stop();
                }
                audioSourceTeacher.clip = clip;
                audioSourceTeacher.Play();
                return clip.length + 0.25f;
            }
            else
            {
                return 0f;
            }
        }
        else
        {
            Debug.Log("<audio> - PlayAudioTeacher() NOT ES");
            return 0f;
        }
    }

    /// <summary>
    /// Decides the entry view for a book deeplink by asking the server whether the linked email
    /// exists.
    /// </summary>
    public void ProcessDeeplinkCX()
    {
        REST_SignUp rest = DataController.instance.restSignUp;
        StartCoroutine(rest.WaitForRequest_CheckEmail_UWR
            (rest.GET_CheckEmail_UWR(ProcessDeepLinkMngr.instance.openbookHandler.email),
                r =>
                {
                    Debug.Log("<deeplink><app><api> - Check exist account: " + r);
                    // An existing account gets the login form with the email filled in and marked
                    // green; the password is still required.
                    if (r == 1)
                    {//Exist --> go to login
                        Debug.Log("<deeplink><app> - Set login");
                        NeedLoginView();

                        inputFieldLoginEmail.text = ProcessDeepLinkMngr.instance.openbookHandler.email;
                        UIViewsController.SetGreenInputfield(inputFieldLoginEmail.gameObject);
                    }
                    else
                    {//Not exist --> set data info and wait for action user
                        Debug.Log("<deeplink><app> - Set Sign Up");
                        // A new account gets the sign-up form, plus the code and child name that
                        // later steps use, all filled in ahead of time.
                        NeedSignUpView();

                        inputFielSignUpName.text = ProcessDeepLinkMngr.instance.openbookHandler.firstName + " " +
                                                ProcessDeepLinkMngr.instance.openbookHandler.lasttName;

                        inputFielSignUpEmail.text = ProcessDeepLinkMngr.instance.openbookHandler.email;
                        inputFielSignUpEmailConfirmation.text = ProcessDeepLinkMngr.instance.openbookHandler.email;

                        // Running the check on both fields lowercases them and leaves readyEmail
                        // reflecting the confirmation field.
                        ReviewEmailSelected(inputFielSignUpEmail.gameObject);
                        ReviewEmailSelected(inputFielSignUpEmailConfirmation.gameObject);

                        uICodeActivation.SetCode(ProcessDeepLinkMngr.instance.openbookHandler.code);

                        inputFieldStudentName.text = ProcessDeepLinkMngr.instance.openbookHandler.child;
                    }
                }
            )
        );
    }
}
