/*
 * A persistent singleton that owns the shared overlay UI: the login and password-recovery windows,
 * a loading window with an optional process label, a timed advice/error bar, and a set of modal
 * windows shown and hidden through their CanvasGroups. At Start it derives every size from the
 * canvas width, using phone or tablet proportions, and stores the results in private fields.
 * EnableMessage, DisableMessage and the bar layout methods reuse those fields later, so
 * ResizeUIELements must run before them. Input handlers set ready flags that gate LoginUser and
 * RecoveryPassword. Those two check connectivity, run REST coroutines through DataController, then
 * react to result codes by recoloring inputs, playing companion audio or loading scenes via
 * ChallengeController. It also offers layout ratios, render-texture binding, hand-hint prefabs and
 * a color palette whose sequential indices persist on the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// TurnOnCanvasGroup, TurnOffCanvasGroup and GetAudioClip are called here without being declared in
/// this class, so they come from Experience or its ancestors.
/// </summary>
public class UIViewsController : Experience
{
    // ============================================
    //  Elements UI
    // ============================================
    /// <summary>
    /// Instance of class(This).
    /// </summary>
    public static UIViewsController instance;
    /// <summary>
    /// A mini game owl, show the message of system.
    /// </summary>
    [Header("UI BANNER COMPANION")]
    public UICompanionMessage companionMsg;

    // Elements of login window
    [Header("UI LOGING")]
    public CanvasGroup canvasGroupWindowsLogin;
    /// <summary>
    /// Sized in ResizeUIELements, which also parents the instantiated login button to this object.
    /// </summary>
    public GameObject windowsLogin;
    /// <summary>
    /// Both labels are filled by SetText from textWindowsTitle[0] and textParagraph[0], and laid
    /// out by ResizeUIELements.
    /// </summary>
    public Text textTitleTest;
    public Text textQuestionTest;
    /// <summary>
    /// Failure paths treat child 0 of this container as the email input and child 1 as the password
    /// input, so the hierarchy order here matters.
    /// </summary>
    public GameObject containerEmailPasswordLogin;
    public InputField inputEmailUserLogin;
    public InputField inputPasswordUserLogin;
    /// <summary>
    /// Receives textOthers[0] in SetText; plusForgetPassword is a square icon placed on the same
    /// row.
    /// </summary>
    public Text textForgetPassword;
    public GameObject plusForgetPassword;

    // Elements for bar Advice/Error
    [Header("UI ERROR/ADVICE MSG")]
    public GameObject barMsg;
    /// <summary>
    /// Visibility of the bar is driven only through this group's alpha, interactable and
    /// blocksRaycasts, never by activating or deactivating barMsg.
    /// </summary>
    public CanvasGroup cGBarMsg;
    public Text textbarMsg;
    /// <summary>
    /// DisplayErrorMsg copies the error pair and DisplayBarAdviceMsg copies the advice pair onto
    /// the bar's Image and Shadow, so one bar serves both purposes.
    /// </summary>
    public Color errorColorBar;
    public Color errorColorShadow;
    public Color adviceColorBar;
    public Color adviceColorShadow;
    /// <summary>
    /// Assigned from the prefab instantiated in ResizeUIELements rather than from the Inspector.
    /// </summary>
    [HideInInspector]
    public Button buttonBeginLogin;

    // Elements loader, to load scenes or processes
    [Header("UI LOADER")]
    public CanvasGroup canvasGroupWindowsLoading;
    /// <summary>
    /// EnableMessage and DisableMessage resize this window, depending on whether the process label
    /// is shown.
    /// </summary>
    public GameObject windowsLoading;
    /// <summary>
    /// Kept as a square of side sLoader; only its vertical offset changes between the two loader
    /// layouts.
    /// </summary>
    public GameObject cubeLoader;
    public Text textLoading;
    /// <summary>
    /// Written by SetMessage, emptied by CleanMessage, and switched on or off by EnableMessage and
    /// DisableMessage.
    /// </summary>
    public Text textProcess;

    // Elements for messages
    [Header("UI MESSAGE")]
    public CanvasGroup canvasGroupWindowsMessage;
    public GameObject windowsMessage;
    /// <summary>
    /// DisplayWindowsMessage activates this button only when the case is "main_signup".
    /// </summary>
    public GameObject buttonBackWindowsMessage;
    public Text textAdvice;
    /// <summary>
    /// DisplayWindowsMessage fills it with the localized text looked up by key.
    /// </summary>
    public Text textMessage;

    // Elements for windows forget
    [Header("UI RECOVER PASSWORD")]
    public CanvasGroup canvasGroupWindowsForget;
    public GameObject windowsForgetPassword;
    public Text textTileWindowsRecovery;
    public Text textInfoRecovery;
    /// <summary>
    /// ReviewEmailRecoverSelected lowercases and validates this field; its result gates
    /// RecoveryPassword.
    /// </summary>
    public InputField inputEmailRecovery;
    public Button buttonRecoverPassword;
    public Text textButtonForget;

    // Windows timer to play
    [Header("UI BREAK TIME")]
    [HideInInspector]
    public UIWindowsBreakTime uIWindowsBreakTime;

    // Others
    private RectTransform rTrans;
    /// <summary>
    /// The only AudioSource PlayAudio uses, so starting a new companion clip cuts off the one
    /// playing.
    /// </summary>
    public AudioSource sound;
    /// <summary>
    /// Layout cache computed in ResizeUIELements: canvas size, button size (wB, hB) and input size
    /// (wIF, hIF); the bar layout methods reuse wCanvas and hIF.
    /// </summary>
    private float wCanvas, hCanvas, wB, hB, wIF, hIF;
    // Rest login and signup
    private REST_Login restLogin;
    /// <summary>
    /// Reassigned through GetCompanionInLogin right before each use instead of being cached once.
    /// </summary>
    private Companion_In_Login companionLogin;

    // Windows languages selector
    [Header("UI WINDOWS LANG")]
    public UIWindowsLanguageSelector uIWindowsLanguageSelector;

    // UI windows country selector
    [Header("UI WINDOWS COUNTRY")]
    public UIWindowsCountrySelector uIWindowsCountrySelector;

    // UI windows role selector
    [Header("UI WINDOWS ROLE")]
    public UIWindowsRoleSelector uIWindowsRoleSelector;

    // UI windows school Invitation
    [Header("UI WINDOWS INVITATION")]
    public UIWindowsInvitation uIWindowsInvitation;

    // UI windows Maintenance
    [Header("UI WINDOWS MANTENANCE")]
    public UIWindowsMaintenance uIWindowsMaintenance;

    // UI windows Permission
    [Header("UI WINDOWS PERMISSION")]
    public UIWindowsPermission uIWindowsPermission;

    // UI windows settings notifications
    [Header("UI WINDOWS NOTIFICATIONS")]
    public UIWindowsNotifications uIWindowsNotifications;

    // UI windows set timer to play
    [Header("UI WINDOWS TIMER TO PLAY")]
    public UIWindowsTimerToPlay uIWindowsTimerToPlay;

    // Support
    [Header("UI WINDOWS SUPPORT")]
    public CanvasGroup canvasGroupWindowsSupport;
    /// <summary>
    /// Container for the support window; its visibility is switched through
    /// canvasGroupWindowsSupport.
    /// </summary>
    public GameObject contWindowsQuestion;
    /// <summary>
    /// Resized and recentred by SetSizeWindowsQuestion each time the support window opens.
    /// </summary>
    public RectTransform rectWindowsQuestion;
    public List<HandlerImageInController> loadedImagesCovers;
    /// <summary>
    /// Last size computed for the support window, with height always 1.2 times width.
    /// </summary>
    private float wWQ, hWQ;

    // Keyboard
    [HideInInspector]
    public Rect areaKeyboard;
    /// <summary>
    /// Tell if the canvas have moved.
    /// </summary>
    [HideInInspector]
    public bool statusMovedCanvas;
    /// <summary>
    /// Filled from rectCanvasUILogin by SetAreaKeyboard; heightCanvas then drives the offset
    /// applied in MoveCanvasOpenKeyboard.
    /// </summary>
    private float widthCanvas, heightCanvas;
    /// <summary>
    /// Serialized reference; the keyboard methods take the RectTransform to move as a parameter
    /// instead of reading this field.
    /// </summary>
    public RectTransform mainCanvas;
    
    // Windows size Support
    private string[] textWindowsTitle;
    /// <summary>
    /// These localized arrays stay null until DetectLanguage runs; each index matches the numeric
    /// suffix of the key it was loaded from.
    /// </summary>
    private string[] textExtra;
    private string[] textOthers;
    private string[] textParagraph;
    private string[] textButton;
    private string[] textInputPlaceholders;

    // LoadSceneMode, MainPleiq, SynchronizationPleiq
    private string[] textMsgSchool;
    /// <summary>
    /// Process-label texts, one array per SetMessage type; the valid indices are 0 to 3 for
    /// platform and sign-up, 0 to 1 for school, and 0 for login.
    /// </summary>
    private string[] textMsgPlatform;
    private string[] textMsgSignUp;
    private string[] textMsgLogin;

    /// <summary>
    /// Last Screen.width seen by ReviewSizeDevice; it starts at 0, so the first call always
    /// refreshes the stored canvas size.
    /// </summary>
    private int prevSize;
    /// <summary>
    /// Static, so other code can read the title height; it is recomputed on every ResizeUIELements
    /// call.
    /// </summary>
    public static float hTextWindowsTitle;
    /// <summary>
    /// posYWindows lifts the login and forget windows above centre; posYButtonBottom places both
    /// bottom buttons at the same height.
    /// </summary>
    private float posYWindows, posYButtonBottom;
    private float wWindowsLoginMenu, hWindowsLoginMenu;
    private float wWindowsForget, hWindowsForget;
    private float wTextQuestionTest, hTextQuestionTest;
    /// <summary>
    /// Loader sizes: the window is as wide as the forget window and 0.7 times as tall, and the cube
    /// side sLoader is 40% of that width.
    /// </summary>
    private float wWindowsLoading, hWindowsLoading, sLoader, hTextLoading;
    /// <summary>
    /// The login button created from a prefab in ResizeUIELements.
    /// </summary>
    private GameObject buttonLogin;

    // UI
    public RectTransform rectCanvasUILogin;

    // UI windows loading
    /// <summary>
    /// Display / Hide windows loading.
    /// </summary>
    public bool displayedWindowsLoading;

    // UI windows timer to play
    /// <summary>
    /// Display / Hide windows timer.
    /// </summary>
    public bool displayedWindowsTimer;

    // Parameters to user (from, to)
    private string caseDisplayed;

    // Windows break time
    private float widthWBT, heightWBT;

    /// <summary>
    /// Instance button to login.
    /// </summary>
    private Button button;
    /// <summary>
    /// Email is not empty.
    /// </summary>
    private bool readyEmail;
    /// <summary>
    /// Password is not empty.
    /// </summary>
    private bool readyPassword;
    /// <summary>
    /// Email to recover password is not empty.
    /// </summary>
    private bool readyEmailRecover;
    /// <summary>
    /// Bar message is displayed.
    /// </summary>
    private bool displayed;
    /// <summary>
    /// Bar advice banner.
    /// </summary>
    private bool adviceBarAR;

    // Windows message asset bundle
    [Header("UI MESSAGE ASSET BUNDLE")]
    public CanvasGroup contWindowsMessageAssetBundle;
    /// <summary>
    /// Stays 0 until SetSizeWindowsAssetBundle runs; ShowWindowProblemAssetBundles tests that to
    /// size the window lazily on first use.
    /// </summary>
    public RectTransform windowsMessageAssetBundle;
    /// <summary>
    /// Title and description text are swapped by ShowWindowProblemAssetBundles according to the
    /// ConnectivityError passed in.
    /// </summary>
    public Text textTitleWMAB;
    public Text textDescriptionWMAB;
    private float widthWAB, heightWAB;

    // Windows need space
    [Header("UI WINDOWS NEED SPACE")]
    public GameObject prefabWindowsNeedSpace;
    /// <summary>
    /// Holds the single instantiated need-space window; readyDisplayedNeedSpace blocks a second
    /// instance until HideWindowsNeedSpace clears it.
    /// </summary>
    private GameObject objectWindowsNeedSpace;
    private bool readyDisplayedNeedSpace;

    // Windows upgrade version
    [Header("UI WINDOWS UPGRADE VERSION")]
    public GameObject prefabWindowsUpgradeSpace;
    /// <summary>
    /// Keeps the most recently instantiated upgrade window, which is the one HideUpgradeVersion
    /// destroys.
    /// </summary>
    private GameObject objectUpgradeSpace;

    /// <summary>
    /// Label of process in loader is active.
    /// </summary>
    public static bool messageActived = true;

    #region SUPPORT WINDOWS
    /// <summary>
    /// Set size of windows question.
    /// </summary>
    public void SetSizeWindowsQuestion()
    {
        // Uses the width stored on DataController, which ReviewSizeDevice keeps in canvas units.
        float w = DataController.instance.width;
        if (!WelveLorInfo.IsTablet())
        {
            // On phones the window takes 80% of the width: a width of 1000 gives wWQ 800 and hWQ
            // 960.
            wWQ = (w * 80) / 100;
        }
        else
        {
            wWQ = (w * 50) / 100;
        }
        hWQ = wWQ * 1.2f;
        rectWindowsQuestion.sizeDelta = new Vector2(wWQ, hWQ);
        // Recentred on every call, so any earlier offset is discarded.
        rectWindowsQuestion.anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Show windows support.
    /// </summary>
    public void ShowWindowsSupport()
    {
        // Sizing comes before the group is turned on, so the window never appears at a stale size.
        SetSizeWindowsQuestion();
        TurnOnCanvasGroup(canvasGroupWindowsSupport);
    }

    /// <summary>
    /// Hide Windows support.
    /// </summary>
    public void HideWindowsSupport()
    {
        TurnOffCanvasGroup(canvasGroupWindowsSupport);
    }
    #endregion

    // ============================================
    //  MonoBehaviors
    // ============================================
    private void Awake()
    {
        // Keeps the first instance alive across scene loads.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            // Returning here stops the first instance from reaching the duplicate check below.
            return;
        }
        if (instance != this)
        {
            // Any later copy, such as one in a scene that is loaded again, removes itself so
            // instance keeps pointing at the original.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        // Layout runs once at Start; it must precede the loader and bar methods, which read the
        // size fields it sets.
        ResizeUIELements();
        // Moving to the last sibling draws this UI after its siblings, on top of them.
        transform.SetAsLastSibling();
    }

    // ============================================
    //  Methods
    // ============================================
    #region UTILITIES
    /// <summary>
    /// Set area in device for keyboard.
    /// </summary>
    public void SetAreaKeyboard()
    {
        // Reads the login canvas, so the keyboard area is expressed in canvas units.
        rTrans = rectCanvasUILogin;
        widthCanvas = rTrans.rect.width;
        heightCanvas = rTrans.rect.height;
        // The keyboard area is 40% of the canvas height (half minus a tenth): a canvas 2000 tall
        // gives 800.
        areaKeyboard = new Rect(0, 0, Screen.width, (heightCanvas / 2) - (heightCanvas / 10));
    }

    /// <summary>
    /// Move canvas when open keyboard.
    /// </summary>
    /// <param name="r"> Rectangle transform of main canvas.</param>
    public void MoveCanvasOpenKeyboard(RectTransform r)
    {
        SetAreaKeyboard();
        // statusMovedCanvas makes the shift happen once per opening, so repeated calls don't stack
        // offsets; a zero-height area leaves the canvas where it is.
        if (areaKeyboard.height != 0 && statusMovedCanvas == false)
        {
            statusMovedCanvas = true;
            float heightAboveKeyboard = (heightCanvas - areaKeyboard.height);
            // With heightCanvas 2000 and area 800, the space above the keyboard is 1200 and the
            // canvas moves to y = 1200 - 800 = 400.
            r.localPosition = new Vector2(0, heightAboveKeyboard - areaKeyboard.height);
        }
    }

    /// <summary>
    /// Move canvas when close keyboard.
    /// </summary>
    /// <param name="r"> Rectangle transform of main canvas.</param>
    public void MoveCanvasClosedKeyboard(RectTransform r)
    {
        // Resets only if MoveCanvasOpenKeyboard moved the canvas, then clears the flag so the next
        // opening can move it again.
        if (statusMovedCanvas == true)
        {
            statusMovedCanvas = false;
            r.localPosition = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Detect language of app.
    /// </summary>
    public void DetectLanguage()
    {
        // The texts are fetched again on every call, so a language change shows up the next time a
        // window is opened.
        textWindowsTitle = new string[] { DataController.instance.GetTextUI("vc_twt_0"), DataController.instance.GetTextUI("vc_twt_1") };
        textParagraph = new string[] { DataController.instance.GetTextUI("vc_tp_0"), DataController.instance.GetTextUI("vc_tp_1") };
        textInputPlaceholders = new string[] { DataController.instance.GetTextUI("vc_tip_0"), DataController.instance.GetTextUI("vc_tip_1") };
        textExtra = new string[] { DataController.instance.GetTextUI("vc_te_0") };
        textOthers = new string[] { DataController.instance.GetTextUI("vc_to_0") };
        textButton = new string[] { DataController.instance.GetTextUI("vc_tb_0"), DataController.instance.GetTextUI("vc_tb_1") };

        // SetMessage indexes these arrays directly with its n argument, so n must stay inside each
        // array's length.
        textMsgPlatform = new string[] { DataController.instance.GetTextUI("vc_tmp_0"), DataController.instance.GetTextUI("vc_tmp_1"), DataController.instance.GetTextUI("vc_tmp_2"), DataController.instance.GetTextUI("vc_tmp_3") };
        textMsgSchool = new string[] { DataController.instance.GetTextUI("vc_tms_0"), DataController.instance.GetTextUI("vc_tms_1") };
        textMsgSignUp = new string[] { DataController.instance.GetTextUI("vc_tmsu_0"), DataController.instance.GetTextUI("vc_tmsu_1"), DataController.instance.GetTextUI("vc_tmsu_2"), DataController.instance.GetTextUI("vc_tmsu_3") };
        textMsgLogin = new string[] { DataController.instance.GetTextUI("vc_tml_0") };

        // SetText reads the arrays built just above, so it must run after them.
        SetText();
    }

    /// <summary>
    /// Set text on components.
    /// </summary>
    private void SetText()
    {
        // For login
        textTitleTest.text = textWindowsTitle[0];
        // Index 0 of each pair belongs to the login window and index 1 to the recovery window.
        textQuestionTest.text = textParagraph[0];
        textForgetPassword.text = textOthers[0];

        // For forget 
        textTileWindowsRecovery.text = textWindowsTitle[1];
        textInfoRecovery.text = textParagraph[1];
        // textButton[1] labels the recovery button; textButton[0] is loaded but not assigned in
        // SetText.
        textButtonForget.text = textButton[1];

        // For loading
        textLoading.text = textExtra[0];
    }

    /// <summary>
    /// Review size of device(width/height).
    /// </summary>
    public void ReviewSizeDevice()
    {
        // Refreshes when the screen width changed since the last call or when no width has been
        // stored yet (0 or less).
        if (prevSize != Screen.width || DataController.instance.width <= 0)
        {
            RectTransform r = rectCanvasUILogin;
            // The stored values are the login canvas rect, in canvas units rather than pixels.
            DataController.instance.width = r.rect.width;
            DataController.instance.height = r.rect.height;
            prevSize = Screen.width;
        }
    }

    /// <summary>
    /// Resize elements of UI.
    /// </summary>
    public void ResizeUIELements()
    {
        // Set width device
        WelveLorInfo.SetWidthDevice(rectCanvasUILogin.rect.width);

        // Auxiliaries
        rTrans = canvasGroupWindowsLoading.gameObject.GetComponent<RectTransform>();
        // Sizes come from the loading window's group rect.
        wCanvas = rTrans.rect.width;
        hCanvas = rTrans.rect.height;
        // posYWindows is 5% of the canvas height: a height of 2000 gives 100.
        posYWindows = (hCanvas / 2) * 10 / 100;

        // Auxiliaries
        if (!WelveLorInfo.IsTablet(wCanvas))
        {
            // In phones
            wB = wCanvas / 1.8f;
            // Phone example with wCanvas 1000: wB is 555.6, hB 396.8, hTextWindowsTitle 80 and
            // hTextLoading 64.
            hB = wB / 1.4f;
            hTextWindowsTitle = (wCanvas * 8) / 100;
            hTextLoading = hTextWindowsTitle * 0.8f;
        }
        else
        {
            // In tablet
            wB = wCanvas / 2;
            // Tablets use a half-width button with a flatter 1.6 ratio and a smaller title at 5.5%
            // of the width.
            hB = wB / 1.6f;
            hTextWindowsTitle = (wCanvas * 5.5f) / 100;
            hTextLoading = hTextWindowsTitle * 0.8f;
        }
        wIF = wB;
        // Input fields are as wide as the button; in the phone example hIF is 396.8 / 3.5, about
        // 113.4.
        hIF = hB / 3.5f;

        // For login windows
        if (!WelveLorInfo.IsTablet(wCanvas))
        {
            // Phones use 80% of the width for the login and forget windows, tablets 57%; the
            // question text is narrower still.
            wWindowsLoginMenu = (wCanvas * 80) / 100;
            wWindowsForget = wWindowsLoginMenu;
            wTextQuestionTest = wWindowsLoginMenu / 1.2f;
            hTextQuestionTest = hTextWindowsTitle * 1.3f;
        }
        else
        {
            wWindowsLoginMenu = (wCanvas * 57) / 100;
            wWindowsForget = wWindowsLoginMenu;
            wTextQuestionTest = wWindowsLoginMenu / 1.5f;
            hTextQuestionTest = hTextWindowsTitle * 1.5f;
        }

        // Both windows are 1.2 times as tall as wide: 800 wide gives 960 tall.
        hWindowsLoginMenu = wWindowsLoginMenu * 1.2f;
        hWindowsForget = wWindowsForget * 1.2f;
        // Auxiliaries
        wWindowsLoading = wWindowsForget;
        // Continuing the phone example, the loader is 800 by 560 with a cube side of 320.
        hWindowsLoading = wWindowsLoading * 0.7f;
        sLoader = (wWindowsLoading * 40) / 100;
        // The bottom buttons sit 75% of hB below centre: -297.6 in the phone example.
        posYButtonBottom = -((hB * 75) / 100);

        // Size of bar centered (default 1 line)
        rTrans = barMsg.GetComponent<RectTransform>();
        // Initial bar layout: 90% of the width, one input height tall, raised by one input height;
        // SetBarLinesMode later overrides it.
        rTrans.sizeDelta = new Vector2((wCanvas * 90) / 100, hIF);
        rTrans.anchoredPosition = new Vector2(0, hIF);

        // Size of login window
        rTrans = windowsLogin.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsLoginMenu, hWindowsLoginMenu);
        // Raised by posYWindows so the window sits a little above centre.
        rTrans.localPosition = new Vector2(0, posYWindows);

        // Auxiliaries
        float htt = -((hWindowsLoginMenu * 12) / 100);
        // The title sits 12% and the question 22% of the window height below the anchor: 960 gives
        // -115.2 and -211.2.
        float htqt = -((hWindowsLoginMenu * 22) / 100);

        // Text test
        rTrans = textTitleTest.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsLoginMenu, hTextWindowsTitle);
        rTrans.anchoredPosition = new Vector2(0, htt);
        rTrans = textQuestionTest.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wTextQuestionTest, hTextQuestionTest);
        rTrans.anchoredPosition = new Vector2(0, htqt);

        // Container inputs login
        rTrans = containerEmailPasswordLogin.GetComponent<RectTransform>();
        // The input container sits 1% of the canvas height above centre and is tall enough for two
        // inputs.
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, (hCanvas / 2) * 2 / 100);
        rTrans.sizeDelta = new Vector2(wWindowsLoginMenu, hIF * 2);
        rTrans = inputEmailUserLogin.gameObject.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wIF, hIF);
        // Email and password sit 0.6 input heights above and below the container centre, 1.2
        // heights apart centre to centre.
        rTrans.localPosition = new Vector2(0, hIF * 0.6f);
        rTrans = inputPasswordUserLogin.gameObject.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wIF, hIF);
        rTrans.localPosition = new Vector2(0, hIF * -0.6f);

        // Button re-size
        buttonLogin = Instantiate(Resources.Load("Prefabs/UI/ButtonWindowsLogin") as GameObject);
        buttonBeginLogin = buttonLogin.GetComponent<Button>();
        // Passing false keeps the prefab's local layout relative to the login window, rather than
        // its world position.
        buttonLogin.transform.SetParent(windowsLogin.transform, false);
        AddEventOnClickButtonLogin(buttonLogin);
        rTrans = buttonBeginLogin.GetComponent<RectTransform>();
        // The button is 2.5 times flatter than hB; the recovery button below gets the same size.
        rTrans.sizeDelta = new Vector2(wB, hB / 2.5f);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, posYButtonBottom);

        // Text forget password
        rTrans = textForgetPassword.GetComponent<RectTransform>();
        // The forget-password label spans 95% of the button width and sits 0.4 hB below centre.
        rTrans.sizeDelta = new Vector2((wB * 95) / 100, hB / 11);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, -(hB * 0.4f));
        rTrans = plusForgetPassword.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wB / 14, wB / 14);
        // The plus icon is a square wB/14 on a side, offset wB/3 to the right on the label's row.
        rTrans.localPosition = new Vector2((wB / 3), -(hB * 0.4f));

        // Size of bar default 1 line
        EnableMessage();

        // Size for windows forget
        rTrans = windowsForgetPassword.GetComponent<RectTransform>();
        // Same size as the login window and lifted by the same posYWindows.
        rTrans.sizeDelta = new Vector2(wWindowsForget, hWindowsForget);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, posYWindows);

        // Text test
        rTrans = textTileWindowsRecovery.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsForget, hTextWindowsTitle);
        // Positions are fractions of half the window height: in a window 960 tall the title is at
        // 336, the info at 144 and the input at -96.
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, (hWindowsForget / 2) * 70 / 100);
        rTrans = textInfoRecovery.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wTextQuestionTest, (hWindowsForget * 27) / 100);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, (hWindowsForget / 2) * 30 / 100);
        rTrans = inputEmailRecovery.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wIF, hIF);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, (hWindowsForget / 2) * -20 / 100);

        // Button re-size
        rTrans = buttonRecoverPassword.GetComponent<RectTransform>();
        // Matches the login button in size and height so both windows line up.
        rTrans.sizeDelta = new Vector2(wB, hB / 2.5f);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, posYButtonBottom);
    }

    /// <summary>
    /// Set position in safe area.
    /// </summary>
    /// <param name="obj">Object transform.</param>
    public void SafeAreaY(RectTransform obj)
    {
        // Acts only when the anchored y is below the bottom inset of Screen.safeArea.
        if (obj.anchoredPosition.y < Screen.safeArea.y)
        {
            // Uses the root canvas rect and falls back to the direct parent; with neither, it logs
            // an error and leaves the object where it is.
            RectTransform p = obj.root.GetComponent<RectTransform>();
            if (p == null) { p = obj.parent.GetComponent<RectTransform>(); }
            if (p == null) { Debug.LogError("<SafeAreaY> " + obj.name + " is not a child of a canvas."); return; }
            // The object moves down by 4% of that height: a root 2000 tall shifts it by 80.
            float safeAreaDelta = p.rect.height * 4 / 100;
            obj.anchoredPosition = new Vector2(obj.anchoredPosition.x, obj.anchoredPosition.y - safeAreaDelta);
        }
    }
    #endregion

    #region UI RESPOSIVE OPTIONAL AROUND IN CANVAS

    /// <summary>
    /// Get size of a square.
    /// </summary>
    /// <param name="widthCanvas">Width of canvas.</param>
    /// <param name="options">Amount of squares.</param>
    /// <param name="maxCardSize">Size maximum in scale unity.</param>
    /// <returns></returns>
    public float GetCardRatio(float widthCanvas, int options = 1, int maxCardSize = 100)
    {

        // The usable width is 80% of the canvas on tablets and 90% on phones.
        float scale = WelveLorInfo.IsTablet() ? (widthCanvas * 80 / 100) : (widthCanvas * 90 / 100);
        float mod = (scale - (scale / 10)) / options;// Offset
        // One tenth of the usable width is kept as margin, the rest is split among the options,
        // and the result is capped: width 1000 on a phone, 3 options, gives (900 - 90) / 3 = 270,
        // capped to 100.
        mod = (mod > maxCardSize) ? maxCardSize : mod;
        return mod;
    }

    /// <summary>
    /// Get space between cards.
    /// </summary>
    /// <returns></returns>
    public Vector2 GetSpacingRatio()
    {
        if (!WelveLorInfo.IsTablet())
        {
            // Phones get 5 units of spacing on both axes, tablets 10.
            return new Vector2(5f, 5f);
        }
        else
        {
            return new Vector2(10f, 10f);
        }
    }

    /// <summary>
    /// Get border of a square.
    /// </summary>
    /// <param name="widthCanvas">Width of canvas.</param>
    /// <returns></returns>
    public float GetBorderRatio(float widthCanvas)
    {
        float sizeCanvasPercent = widthCanvas / 100;
        // The border is 0.9% of the canvas width on phones and 0.7% on tablets: a width of 1000
        // gives 9 on a phone.
        return (WelveLorInfo.IsTablet()) ? sizeCanvasPercent * 0.7f : sizeCanvasPercent * 0.9f;
    }

    #endregion

    #region USER LOGIN
    /// <summary>
    /// Display windows login.
    /// </summary>
    public void DisplayWindowsLogin()
    {
        Debug.Log("<windows><login> = Display Windows Login");
        TurnOnCanvasGroup(canvasGroupWindowsLogin);
        // Marking the session expired makes LoginUser send even a different user through
        // LoginForRenewJWT.
        DataController.sessionExpired = true;

        // In Main the reminder, tracker and clock are paused; HideWindowsLogin restarts the clock,
        // and a successful login restarts the tracker.
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            // Stop all processes
            PleIQReminderPlayTracking.needStopReminder = true;
            if (WelveLorInfo.instance != null) { WelveLorInfo.instance.ActiveTracker(false); }
            // Stop clock
            DataController.instance.TIMER.Stop();

            Debug.Log("<windows><login> = From MAIN");
        }

        // When opened from the menu, the loader that was covering the transition is removed.
        if (DataController.instance.actionFrom.Equals("FROM_MENU"))
        {
            // Hide loading
            HideWindowsLoading();
            Debug.Log("<windows><login> = From MENU");
        }

        // The open-app case only logs here; its routing happens after a successful login.
        if (DataController.instance.actionFrom.Equals("FROM_OPEN_APP"))
        {
            Debug.Log("<windows><login> = From OPEN APP");
        }
    }

    /// <summary>
    /// Hide windows login.
    /// </summary>
    public void HideWindowsLogin()
    {
        TurnOffCanvasGroup(canvasGroupWindowsLogin);
        // Restarts the clock that DisplayWindowsLogin stopped in Main.
        DataController.instance.TIMER.Play();
    }
    #endregion

    #region USER FORGET PASSWORD
    /// <summary>
    /// Display windows forget password.
    /// </summary>
    public void DisplayWindowsForget()
    {
        // Refreshes the localized labels before showing the window, then pauses the clock.
        DetectLanguage();
        TurnOnCanvasGroup(canvasGroupWindowsForget);
        DataController.instance.TIMER.Stop();
    }

    /// <summary>
    /// Hide windows forget password.
    /// </summary>
    public void HideWindowsForget()
    {
        TurnOffCanvasGroup(canvasGroupWindowsForget);
    }
    #endregion

    #region WINDOWS LOADING
    /// <summary>
    /// Display windows loading.
    /// </summary>
    public void DisplayWindowsLoading()
    {
        Debug.Log("<api><intelligence> = DisplayWindowsLoading()");
        // Sets the public flag first so other code can check whether the loader is up.
        displayedWindowsLoading = true;
        TurnOnCanvasGroup(canvasGroupWindowsLoading);
    }

    /// <summary>
    /// Hide windows loading.
    /// </summary>
    public void HideWindowsLoading()
    {
        displayedWindowsLoading = false;
        TurnOffCanvasGroup(canvasGroupWindowsLoading);
    }
    #endregion

    #region WINDOWS MESSAGE SCHOOL NOT VALID
    /// <summary>
    /// Display windows message explain.
    /// </summary>
    /// <param name="msg">Parameter to localize of DataController.</param>
    /// <param name="goTo">Value of case displayed.</param>
    public void DisplayWindowsMessage(string msg, string goTo = "")
    {
        // The case is stored so later actions know where the message came from.
        caseDisplayed = goTo;
        // Set message
        instance.textMessage.text = DataController.instance.GetTextUI(msg);
        // Display
        TurnOnCanvasGroup(canvasGroupWindowsMessage);
        // Only the "main_signup" case offers the back button.
        if (caseDisplayed == "main_signup")
        {
            buttonBackWindowsMessage.SetActive(true);
        }
        else
        {
            buttonBackWindowsMessage.SetActive(false);
        }
    }

    /// <summary>
    /// Touch Button ok, to back to sing up/log in.
    /// </summary>
    public void TouchOKButton()
    {
        // Clears the static response state before returning to the login/sign-up scene, then
        // closes both overlays.
        DataController.haveResponse = false;
        DataController.typeAction = "";
        HideWindowsMessage();
        HideWindowsLoading();
        ChallengeController.instance.LoadLoginSingUpScene();
    }

    /// <summary>
    /// Hide windows message explain.
    /// </summary>
    public void HideWindowsMessage()
    {
        TurnOffCanvasGroup(canvasGroupWindowsMessage);
    }
    #endregion

    #region WINDOWS TIMER TO PLAY
    /// <summary>
    /// Display windows timer.
    /// </summary>
    public void DisplayWindowsTimer()
    {
        Debug.Log("<windows><time><break> - DisplayWindowsTimer()");
        // Sizing runs before the animation and message start, so the window shakes at its final
        // size.
        displayedWindowsTimer = true;
        SetSizeWindowsBreakTime();
        uIWindowsBreakTime.ShakeWindows();
        uIWindowsBreakTime.PlayMessage();
        // Stop tracker
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            // In Main, the play reminder and tracker are paused while the break window is up.
            PleIQReminderPlayTracking.needStopReminder = true;
            if (WelveLorInfo.instance != null) { WelveLorInfo.instance.ActiveTracker(false); }
        }
        TurnOnCanvasGroup(uIWindowsBreakTime.canvasGroupWindowsBreakTime);
    }

    /// <summary>
    /// Display windows timer to set.
    /// </summary>
    public void DisplayWindowsTimerToPlay()
    {
        Debug.Log("<windows><time><break> - DisplayWindowsTimerToPlay()");
        DisplayWindowsTimer();
    }

    /// <summary>
    /// Hide windows timer to set.
    /// </summary>
    public void HideWindowsTimerToPlay()
    {
        Debug.Log("<windows><time><break> - HideWindowsTimerToPlay()");
        // Undoes DisplayWindowsTimer: hides the window, re-enables the tracker in Main, clears
        // observingUI and stops the message.
        TurnOffCanvasGroup(uIWindowsBreakTime.canvasGroupWindowsBreakTime);
        if (SceneManager.GetActiveScene().name.Equals("Main"))
        {
            if (WelveLorInfo.instance != null) { WelveLorInfo.instance.ActiveTracker(true); }
        }
        PleIQReminderPlayTracking.observingUI = false;
        uIWindowsBreakTime.StopMessage();
        // Resetting before Play starts the play clock from zero after the break.
        DataController.instance.TIMER.Reset();
        DataController.instance.TIMER.Play();
    }
    #endregion

    #region WINDOWS ASSET BUNDLE
    /// <summary>
    /// Set size of windows message asset bundle/First load.
    /// </summary>
    public void SetSizeWindowsAssetBundle()
    {
        // Phones use 70% of the canvas width, tablets 57%: width 1000 on a phone gives 700 by 840.
        rTrans = rectCanvasUILogin;
        float w = rTrans.rect.width;
        float h = rTrans.rect.height;
        if (!WelveLorInfo.IsTablet())
        {
            widthWAB = (w * 70) / 100;
        }
        else
        {
            widthWAB = (w * 57) / 100;
        }
        heightWAB = widthWAB * 1.2f;
        windowsMessageAssetBundle.sizeDelta = new Vector2(widthWAB, heightWAB);
    }

    /// <summary>
    /// Set windows size break time.
    /// </summary>
    public void SetSizeWindowsBreakTime()
    {
        // Returns early without sizing if the canvas, WelveLorInfo, the break window or its object
        // is missing.
        if (rectCanvasUILogin == null || WelveLorInfo.instance == null || uIWindowsBreakTime == null || uIWindowsBreakTime.windowsBreakTime == null) { return; }
        rTrans = rectCanvasUILogin;
        float w = rTrans.rect.width;
        float h = rTrans.rect.height;
        if (!WelveLorInfo.IsTablet())
        {
            // Uses the same proportions as the asset-bundle window.
            widthWBT = (w * 70) / 100;
        }
        else
        {
            widthWBT = (w * 57) / 100;
        }
        heightWBT = widthWBT * 1.2f;
        uIWindowsBreakTime.windowsBreakTime.GetComponent<RectTransform>().sizeDelta = new Vector2(widthWBT, heightWBT);
    }
    #endregion

    #region RT
    /// <summary>
    /// Display render texture(sets cam, raw) in RT OutSideRender.
    /// </summary>
    /// <param name="rt">Name of render texture.</param>
    /// <param name="cam">Camera for display.</param>
    /// <param name="raw">Raw image.</param>
    public void DisplayRenderTexture(string rt, Camera cam, RawImage raw)
    {
        // Loads the named asset from Resources/RT and binds it to both ends, so the camera renders
        // into the texture the RawImage shows.
        RenderTexture renderTexture = Resources.Load<RenderTexture>("RT/" + rt);
        cam.targetTexture = renderTexture;
        raw.texture = renderTexture;
    }

    /// <summary>
    /// Display render texture(sets cam, raw) in RT OutSideRender.
    /// </summary>
    /// <param name="rt">Name of render texture.</param>
    /// <param name="cam">Camera for display.</param>
    /// <param name="raw">Raw image.</param>
    public void DisplayRenderTexture(string rt, Camera cam, RawImage[] raw)
    {
        // Each image is bound through the single-image overload, so all of them show the same
        // camera output.
        foreach (RawImage raws in raw)
        {
            DisplayRenderTexture(rt, cam, raws);
        }
    }

    /// <summary>
    /// Display render texture(sets cam, raw) in RT OutSideRender(512x512).
    /// </summary>
    /// <param name="cam">Camera for display.</param>
    /// <param name="raw">Raw image.</param>
    public void DisplayRenderTexture(Camera cam, RawImage raw)
    {
        // Builds a new RenderTexture from the rt_512 asset's settings, so each call gets its own
        // texture instead of sharing the asset.
        RenderTexture renderTexture = new RenderTexture(Resources.Load<RenderTexture>("RT/rt_512"));
        cam.targetTexture = renderTexture;
        raw.texture = renderTexture;
    }
    #endregion

    #region LOGIN OF USER
    /// <summary>
    /// Login user.
    /// </summary>
    public void LoginUser()
    {
        Debug.Log("<user><login> - LoginUser");
        // Both flags come from the field review handlers, so the request is only attempted after
        // the email matched and the password reached eight characters.
        if (readyEmail && readyPassword)
        {
            restLogin = DataController.instance.GetComponent<REST_Login>();
            Debug.Log("<login> = Exist user data");
            // REST_Login.newUserByEmail is read right after this call to choose the route.
            restLogin.ReviewUsersEmails(inputEmailUserLogin.text);
            if (REST_Login.newUserByEmail)
            {
                Debug.Log("<login> = Other USER");
                // A different user with an expired session must log in again; with a live session,
                // Main is loaded straight away.
                if (DataController.sessionExpired)
                {
                    Debug.Log("<login> - Session Expired");
                    // Login method
                    LoginForRenewJWT();
                }
                else
                {
                    Debug.Log("<login> - New");
                    // Load main scene
                    LoadMainScene();
                }
            }
            else
            {
                // The same user always goes through the login request.
                Debug.Log("<login> = Same USER");
                // Login method
                LoginForRenewJWT();
            }
        }
        else
        {
            // Plays the missing-data clip and marks in red only the fields that are not ready.
            PlayMissingInputData();
            if (!readyEmail) { SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(0).gameObject); }
            if (!readyPassword) { SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(1).gameObject); }
        }
    }

    /// <summary>
    /// Button listener.
    /// </summary>
    /// <param name="bt">Button.</param>
    public void AddEventOnClickButtonLogin(GameObject bt)
    {
        // AddListener adds to the existing listeners, so calling this twice on one button would
        // run LoginUser twice per click.
        button = bt.GetComponent<Button>();
        button.onClick.AddListener(delegate ()
        {
            LoginUser();
        });
    }

    /// <summary>
    /// Login to renew JWT.
    /// </summary>
    public void LoginForRenewJWT()
    {
        // The login request is sent only after the connection check reports a connection.
        StartCoroutine(WelveLorInfo.CheckInternetConnection(true, (isConnected) =>
        {
            if (isConnected)
            {
                restLogin = DataController.instance.GetComponent<REST_Login>();
                // Turns on the REST helper's loader before the request starts.
                restLogin.UseLoader(true);
                StartCoroutine(restLogin.UnifiedLogin(
                    inputEmailUserLogin.text,
                    inputPasswordUserLogin.text,
                    (code) =>
                    {
                        // The callback maps the ActionResult code to the UI reaction; cases not
                        // listed here leave the UI as it is.
                        switch (code)
                        {
                            // A login that needs confirmation still closes the window and clears
                            // both fields; only a new user id is marked logged and sent to
                            // synchronization.
                            case ActionResult.NeedsConfirmation:
                                Debug.Log("<login> - NEED CONFIRM");
                                restLogin.RefreshDataTypeUser();
                                HideWindowsLogin();
                                inputEmailUserLogin.text = "";
                                inputPasswordUserLogin.text = "";
                                if (REST_Login.newUserById)
                                {
                                    PlayerPrefs.SetInt("LOGED_USER", 1);
                                    ChallengeController.instance.LoadSynchronizationScene();
                                }
                                break;
                            // Success closes the window and clears the inputs first, then routes
                            // according to DataController.actionFrom.
                            case ActionResult.Success:
                                restLogin.RefreshDataTypeUser();
                                HideWindowsLogin();
                                inputEmailUserLogin.text = "";
                                inputPasswordUserLogin.text = "";
                                // From Main, a new user id is synchronized from scratch; the same
                                // user goes through ProcessLogs instead.
                                if (DataController.instance.actionFrom.Equals("FROM_MAIN"))
                                {
                                    Debug.Log("<login> - GOOD FROM_MAIN");
                                    if (REST_Login.newUserById)
                                    {
                                        PlayerPrefs.SetInt("LOGED_USER", 1);
                                        // Syncrhonize from scratch
                                        ChallengeController.instance.LoadSynchronizationScene();
                                    }
                                    else
                                    {
                                        // Sending logs and method LoadMainScene() to try Activity()
                                        DataController.instance.ProcessLogs("FROM_MAIN");
                                    }
                                }
                                else if (DataController.instance.actionFrom.Equals("FROM_MENU"))
                                {
                                    // From the menu, ProcessLogs handles the way back.
                                    Debug.LogWarning("<login> - GOOD FROM_MENU");
                                    // Sending logs and method LoadMainScene() to try Activity()
                                    DataController.instance.ProcessLogs("FROM_MENU");
                                }
                                else if (DataController.instance.actionFrom.Equals("FROM_OPEN_APP"))
                                {
                                    // From app start, the synchronization scene always loads.
                                    Debug.Log("<login> - GOOD FROM_OPEN_APP");
                                    // Synchronize from server
                                    ChallengeController.instance.LoadSynchronizationScene();
                                }
                                // Others condition when you are in MAIN and you need logout
                                if (SceneManager.GetActiveScene().name.Equals("Main"))
                                {
                                    // In Main, the reminder and tracker paused by
                                    // DisplayWindowsLogin start again, except when the login came
                                    // from the menu.
                                    if (!DataController.instance.actionFrom.Equals("FROM_MENU"))
                                    {
                                        PleIQReminderPlayTracking.beginPlayReminder = true;
                                        if (WelveLorInfo.instance != null) { WelveLorInfo.instance.ActiveTracker(true); }
                                    }
                                }
                                break;
                            // Wrong credentials: both fields turn red and the incorrect-data clip
                            // plays.
                            case ActionResult.AuthenticationError:
                                Debug.LogError("<login> - Couldn’t authenticate with the specified credentials");
                                PlayIncorrectData();
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(0).gameObject);
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(1).gameObject);
                                break;
                            case ActionResult.Error:
                                break;
                            case ActionResult.AccountNeedsActivation:
                                break;
                            case ActionResult.UnknownError:
                                Debug.LogError("<login> - " + "General");
                                PlayError();
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(0).gameObject);
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(1).gameObject);
                                break;
                            // The session limit plays its own clip and marks both fields.
                            case ActionResult.SessionCapacityFull:
                                Debug.LogError("<login> - " + "Can’t create a new session at this moment");
                                PlayLimitSessionError();
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(0).gameObject);
                                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(1).gameObject);
                                break;
                            // Maintenance opens the maintenance window instead of marking the
                            // fields.
                            case ActionResult.Maintenance:
                                instance.ShowWindowsMaintenance();
                                break;
                        }
                    }
                ));
            }
            else
            {
                // With no connection, no request is made and both fields turn red.
                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(0).gameObject);
                SetRedInputfield(containerEmailPasswordLogin.transform.GetChild(1).gameObject);
                PlayNeedInternet();
            }
        }));
    }
    #endregion

    #region RECOVERY PASSWORD
    /// <summary>
    /// Recovery password of account.
    /// </summary>
    public void RecoveryPassword()
    {
        Debug.Log("<password> = RecoveryPassword");
        // readyEmailRecover is set by ReviewEmailRecoverSelected; without it only the missing-data
        // feedback runs.
        if (readyEmailRecover)
        {
            StartCoroutine(WelveLorInfo.CheckInternetConnection(true, (isConnected) =>
            {
                if (isConnected)
                {
                    // Request if email already exist
                    StartCoroutine(DataController.instance.restSignUp.WaitForRequest_CheckEmail_UWR(DataController.instance.restSignUp.GET_CheckEmail_UWR(inputEmailRecovery.text), (r) =>
                    {
                        // The email check reports 1 when the account exists; any other value is
                        // handled as an unknown email.
                        if (r == 1)
                        {
                            Debug.Log("<password> - Exist email ");
                            SetGreenInputfield(inputEmailRecovery.gameObject);
                            // Event
                            restLogin = DataController.instance.GetComponent<REST_Login>();
                            restLogin.UseLoader(true);
                            // The request is built first and then awaited by the matching
                            // coroutine, which reports 0 for failure and 1 for sent.
                            UnityWebRequest www = restLogin.POST_RecoveryPassword_UWR(inputEmailRecovery.text);
                            StartCoroutine(restLogin.WaitForRequest_RecoveryPassword_UWR(www, (code) =>
                            {
                                switch (code)
                                {
                                    case 0:
                                        Debug.Log("<password> - ERROR - General");
                                        // In the Login scene the scene's companion gives the
                                        // feedback; elsewhere this object's own audio does.
                                        if (SceneManager.GetActiveScene().name.Equals("Login"))
                                        {
                                            companionLogin = GetCompanionInLogin();
                                            companionLogin.PlayError();
                                        }
                                        else
                                        {
                                            PlayError();
                                        }
                                        SetRedInputfield(inputEmailRecovery.gameObject);
                                        break;
                                    // Once sent, the window closes and the field is cleared for
                                    // the next use.
                                    case 1:
                                        Debug.Log("<password> - EMAIL SENT ");
                                        if (SceneManager.GetActiveScene().name.Equals("Login"))
                                        {
                                            companionLogin = GetCompanionInLogin();
                                            companionLogin.PlayNewEmailSent();
                                        }
                                        else
                                        {
                                            PlayNewEmailSent();
                                        }
                                        HideWindowsForget();
                                        inputEmailRecovery.text = "";
                                        break;
                                }
                            }));
                        }
                        else
                        {
                            Debug.Log("<password> - Account with email that not exist");
                            SetRedInputfield(inputEmailRecovery.gameObject);
                            PlayUserNotExist();
                            // An unknown email also shows the unauthorized text in the one-line
                            // error bar and removes the loader.
                            DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_unauthorized"), true, true);
                            HideWindowsLoading();
                        }
                    }));
                }
                else
                {
                    // The no-connection clip follows the same Login-scene rule as the other
                    // messages.
                    if (SceneManager.GetActiveScene().name.Equals("Login"))
                    {
                        companionLogin = GetCompanionInLogin();
                        companionLogin.PlayNeedInternet();
                    }
                    else
                    {
                        PlayNeedInternet();
                    }
                }
            }));
        }
        else
        {
            // Missing input also marks the field red, whichever companion speaks.
            if (SceneManager.GetActiveScene().name.Equals("Login"))
            {
                companionLogin = GetCompanionInLogin();
                companionLogin.PlayMissingInputData();
            }
            else
            {
                PlayMissingInputData();
            }
            SetRedInputfield(inputEmailRecovery.gameObject);
        }
    }

    /// <summary>
    /// Search companion in login.
    /// </summary>
    /// <returns> Companion atached in scrip.</returns>
    private Companion_In_Login GetCompanionInLogin()
    {
        // Requires an active object named CanvasUI with an OnboardingLoginSignUp component;
        // otherwise Find returns null and the lookup throws.
        return GameObject.Find("CanvasUI").GetComponent<OnboardingLoginSignUp>().companionInLogin;
    }
    #endregion

    #region REVIEW FIELDS
    /// <summary>
    /// Review fields.
    /// </summary>
    /// <param name="objAuxEmail">Input mail.</param>
    public void ReviewEmailSelected(GameObject objAuxEmail)
    {
        InputField it = objAuxEmail.GetComponent<InputField>();
        // The field is lowercased in place before validation, so the stored email is always lower
        // case.
        it.text = it.text.ToLower();
        if (DataController.instance.ReviewEmailExpression(it.text))
        {
            // A match turns the field green and allows login; anything else turns it grey, not
            // red, until a login attempt fails.
            SetGreenInputfield(objAuxEmail);
            readyEmail = true;
        }
        else
        {
            SetGreyInputfield(objAuxEmail);
            readyEmail = false;
        }
    }

    /// <summary>
    /// Review password.
    /// </summary>
    /// <param name="objAuxPassword">Input Password.</param>
    public void ReviewPassword(GameObject objAuxPassword)
    {
        // Only length is checked: "abc12345" has 8 characters and passes, "abc1234" does not.
        if (objAuxPassword.GetComponent<InputField>().text.Length >= 8)
        {
            SetGreenInputfield(objAuxPassword);
            readyPassword = true;
        }
        else
        {
            SetGreyInputfield(objAuxPassword);
            readyPassword = false;
        }
    }

    /// <summary>
    /// Review email.
    /// </summary>
    /// <param name="objAuxEmail">Input mail for recovery.</param>
    public void ReviewEmailRecoverSelected(GameObject objAuxEmail)
    {
        InputField it = objAuxEmail.GetComponent<InputField>();
        // Same rules as the login email, but the result goes to readyEmailRecover.
        it.text = it.text.ToLower();
        if (DataController.instance.ReviewEmailExpression(it.text))
        {
            SetGreenInputfield(objAuxEmail);
            readyEmailRecover = true;
        }
        else
        {
            SetGreyInputfield(objAuxEmail);
            readyEmailRecover = false;
        }
    }
    #endregion

    #region COMPANION
    /// <summary>
    /// Play audio no internet.
    /// </summary>
    public void PlayNeedInternet()
    {
        // Each companion method below names a clip under "Companion/Login SignUp/" and hands it to
        // PlayAudio.
        PlayAudio("Companion/Login SignUp/" + "Internet_Need");
    }

    /// <summary>
    /// Play audio no missing data.
    /// </summary>
    public void PlayMissingInputData()
    {
        PlayAudio("Companion/Login SignUp/" + "Missing_Input_Data");
    }

    /// <summary>
    /// Play audio no error.
    /// </summary>
    public void PlayError()
    {
        PlayAudio("Companion/Login SignUp/" + "Error");
    }

    /// <summary>
    /// Play audio session full.
    /// </summary>
    public void PlayLimitSessionError()
    {
        PlayAudio("Companion/Login SignUp/" + "Sessions_Limit");
    }

    /// <summary>
    /// Play audio incorrect data.
    /// </summary>
    public void PlayIncorrectData()
    {
        PlayAudio("Companion/Login SignUp/" + "Try_Again_Incorrect_Data");
    }

    /// <summary>
    /// Play audio new email sent.
    /// </summary>
    public void PlayNewEmailSent()
    {
        PlayAudio("Companion/Login SignUp/" + "Email_New_Sent");
    }

    /// <summary>
    /// Play audio serial not valid.
    /// </summary>
    public void PlaySerialInvalid()
    {
        PlayAudio("Companion/Login SignUp/" + "Serial_Not_Valid");
    }

    /// <summary>
    /// Play audio user not exist.
    /// </summary>
    public void PlayUserNotExist()
    {
        PlayAudio("Companion/Login SignUp/" + "User_Not_Exist");
    }

    /// <summary>
    /// Play audio.
    /// </summary>
    /// <param name="path">Path for audio in resources.</param>
    public void PlayAudio(string path)
    {
        // Stops any current clip first, so the newest message always wins.
        if (sound.isPlaying) { sound.Stop(); }
        // The clip comes from GetAudioClip with the path and the "ALL" argument.
        sound.clip = GetAudioClip(path, "ALL");
        sound.Play();
    }
    #endregion

    #region HANDLE LOADER MESSAGE

    /// <summary>
    /// Message process.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="n"></param>
    public void SetMessage(string type, int n)
    {
        // The texts are reloaded on each call, which also rewrites the window labels through
        // SetText.
        DetectLanguage();
        // Restores the full loader layout when the label was hidden before.
        if (messageActived == false)
        {
            EnableMessage();
        }
        // An unknown type leaves the label text as it was, though the label is still shown.
        if (type.Equals("SYN_SCHOOL"))
        {
            textProcess.text = textMsgSchool[n];
        }
        else if (type.Equals("SYN_NORMAL"))
        {
            textProcess.text = textMsgPlatform[n];
        }
        else if (type.Equals("SIGN_UP"))
        {
            textProcess.text = textMsgSignUp[n];
        }
        else if (type.Equals("LOGIN"))
        {
            textProcess.text = textMsgLogin[n];
        }
    }

    /// <summary>
    /// Clean process labeled
    /// </summary>
    public void CleanMessage()
    {
        // Returns the loader to its compact layout and empties the label.
        if (messageActived == true)
        {
            DisableMessage();
        }
        textProcess.text = "";
    }

    /// <summary>
    /// Enable label and resize loader.
    /// </summary>
    public void EnableMessage()
    {
        // Resize windows
        rTrans = windowsLoading.GetComponent<RectTransform>();
        // Full layout: the loader uses the size from ResizeUIELements and the message window is
        // 1.2 times taller.
        rTrans.sizeDelta = new Vector2(wWindowsLoading, hWindowsLoading);
        // Windows message
        rTrans = windowsMessage.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsLoading, hWindowsLoading * 1.2f);
        // Cube loader 
        rTrans = cubeLoader.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(sLoader, sLoader);
        // The cube sits 20% of the loader height above centre, leaving room for the two labels
        // below.
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, hWindowsLoading * 20 / 100);
        // Text loading
        rTrans = textLoading.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsForget, hTextWindowsTitle * 1.2f);
        // Loading text at -18% and process text at -33% of the loader height: 560 gives -100.8 and
        // -184.8.
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, -((hWindowsLoading * 18) / 100));
        // Text Message
        rTrans = textProcess.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsForget * 80 / 100, hTextLoading);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, -((hWindowsLoading * 33) / 100));
        rTrans.gameObject.SetActive(true);
        // The static flag lets SetMessage and CleanMessage switch layouts only when needed.
        messageActived = true;
    }

    /// <summary>
    /// Disable label and resize loader.
    /// </summary>
    public void DisableMessage()
    {
        // Resize windows
        rTrans = windowsLoading.GetComponent<RectTransform>();
        // Compact layout: a square of 0.8 times the loader height, 448 when the height is 560.
        rTrans.sizeDelta = new Vector2(hWindowsLoading * 0.8f, hWindowsLoading * 0.8f);
        // Cube loader 
        rTrans = cubeLoader.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(sLoader, sLoader);
        // Without the label, the cube rises only 10% and the loading text drops to -25%.
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, hWindowsLoading * 10 / 100);
        // Text loading
        rTrans = textLoading.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsForget, hTextWindowsTitle * 1.2f);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, -((hWindowsLoading * 25) / 100));
        // Text Message
        rTrans = textProcess.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(wWindowsForget * 80 / 100, hTextLoading);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, -((hWindowsLoading * 33) / 100));
        // The label keeps its size but is deactivated, and the flag records that.
        rTrans.gameObject.SetActive(false);
        messageActived = false;
    }
    #endregion

    #region BAR ADVICE/ERROR
    /// <summary>
    /// Set message Bar.
    /// </summary>
    /// <param name="t">Text.</param>
    public void SetErrorMsg(string t)
    {
        // Changes only the text; colors, size and visibility are left as they are.
        textbarMsg.text = t;
    }
    /// <summary>
    /// Display error bar.
    /// </summary>
    /// <param name="time">Time in seconds.</param>
    /// <returns></returns>
    public IEnumerator DisplayMsgBar(int time)
    {
        // displayed keeps a second timer from starting while this one runs; the bar is visible and
        // clickable until the wait ends.
        displayed = true;
        cGBarMsg.interactable = true;
        cGBarMsg.alpha = 1;
        // The bar hides after the given number of seconds, even if its text was replaced
        // meanwhile.
        yield return new WaitForSeconds(time);
        cGBarMsg.alpha = 0;
        cGBarMsg.interactable = false;
        displayed = false;
    }

    /// <summary>
    /// Only display bar advice.
    /// </summary>
    public void OnlyDisplayMsgBarAR()
    {
        // The persistent AR advice appears only while the "MSG_AR_ADVICE" preference is still 0.
        if (PlayerPrefs.GetInt("MSG_AR_ADVICE", 0) == 0)
        {
            displayed = true;
            cGBarMsg.interactable = true;
            // Unlike the timed bar, this mode also blocks raycasts so the bar itself can receive
            // the tap.
            cGBarMsg.blocksRaycasts = true;
            cGBarMsg.alpha = 1;
        }
    }

    /// <summary>
    /// Only hide bar error.
    /// </summary>
    public void OnlyHideMsgBarAR()
    {
        // Storing 1 means OnlyDisplayMsgBarAR never shows this advice again; nothing here sets it
        // back to 0.
        PlayerPrefs.SetInt("MSG_AR_ADVICE", 1);
        displayed = false;
        cGBarMsg.interactable = false;
        cGBarMsg.blocksRaycasts = false;
        cGBarMsg.alpha = 0;
    }

    /// <summary>
    /// Settings size Bar Msg Error.
    /// </summary>
    /// <param name="oneLine">1/2 lines.</param>
    public void SetBarLinesMode(bool oneLine = true)
    {
        // Width is 70% of the canvas on tablets and 90% on phones; the layout is placed just above
        // the bottom.
        cGBarMsg.interactable = false;
        // Get rect transform of bar component.
        rTrans = barMsg.GetComponent<RectTransform>();
        float h = 0, y = 0, wc = 0;
        // Size of windows (set width)
        if (WelveLorInfo.IsTablet()) { wc = wCanvas * 0.7f; } else { wc = wCanvas * 0.9f; }
        // Size of one or two lines.
        Debug.Log("<bar> - SetBarLinesMode " + oneLine);
        // One line: 1.5 input heights tall, raised 0.8 heights; with hIF 113.4 that gives 170 and
        // 90.7. Two lines: 2 heights tall, raised 0.6.
        if (oneLine)
        {
            h = hIF * 1.5f;
            y = hIF * 0.8f;
        }
        else
        {
            h = hIF * 2;
            y = hIF * 0.6f;
        }
        // Uses anchoredPosition, so the offset is measured from the bar's anchors.
        rTrans.sizeDelta = new Vector2(wc, h);
        rTrans.anchoredPosition = new Vector2(0, y);
    }

    /// <summary>
    /// Settings size Bar Msg Error.
    /// </summary>
    /// <param name="oneLine">1/2 lines.</param>
    public void SetBarLinesModeUp(bool oneLine = true)
    {
        // Get rect transform of bar component.
        rTrans = barMsg.GetComponent<RectTransform>();
        float h = 0, y = 0, wc = 0;
        // Size of windows (set width)
        if (WelveLorInfo.IsTablet()) { wc = wCanvas * 0.7f; } else { wc = wCanvas * 0.9f; }
        // Size of one or two lines.
        Debug.Log("<bar> - SetBarLinesModeUp " + oneLine);
        if (oneLine)
        {
            // The higher layout uses 80% of the width on tablets for one line.
            if (WelveLorInfo.IsTablet()) { wc = wCanvas * 80 / 100; } else { wc = wCanvas * 0.9f; }
            h = hIF * 1.5f;
            // Raised 2.5 input heights for one line or 3.5 for two, clear of lower UI.
            y = hIF * 2.5f;
        }
        else
        {
            h = hIF * 2;
            y = hIF * 3.5f;
        }
        rTrans.sizeDelta = new Vector2(wc, h);
        rTrans.anchoredPosition = new Vector2(0, y);
    }

    /// <summary>
    /// Touch. Bar advice in AR Menu.
    /// </summary>
    public void TouchBarAdviceAR()
    {
        // Only a bar shown in persistent AR mode hides on tap; timed bars ignore it.
        Debug.Log("<bar> - HideBarAdviceAR() " + adviceBarAR);
        if (adviceBarAR)
        {
            OnlyHideMsgBarAR();
        }
    }

    /// <summary>
    /// Settings in Bar Msg Advice and display bar.
    /// </summary>
    /// <param name="t">Text message.</param>
    /// <param name="show">Telll if it will be displayed.</param>
    /// <param name="oneLine">Size of bar(1/2 lines).</param> 
    /// <param name="specialTime">Special time to display O to not display.</param>
    public void DisplayBarAdviceMsg(string t, bool show = false, bool oneLine = true, int specialTime = 0)
    {
        if (show)
        {
            // Cleared first so that a timed advice cannot be dismissed as AR advice.
            adviceBarAR = false;
            // specialTime -1 selects the higher layout.
            if (specialTime == -1) { SetBarLinesModeUp(oneLine); } else { SetBarLinesMode(oneLine);}
            barMsg.GetComponent<Image>().color = adviceColorBar;
            barMsg.GetComponent<Shadow>().effectColor = adviceColorShadow;
            textbarMsg.text = t;
            int time = 0;
            // The default duration is 3 seconds for one line and 6 for two.
            if (oneLine) { time = 3; } else { time = 6; }
            // In AR mode no timer starts; the bar stays until TouchBarAdviceAR.
            if (specialTime == -1) { adviceBarAR = true; OnlyDisplayMsgBarAR(); return; }
            // Any other nonzero specialTime replaces the default duration, and 0 keeps it.
            if (specialTime != 0) { time = specialTime; }
            // If a bar is already visible, only its text and colors change and the running timer
            // still decides when it hides.
            if (!displayed) { StartCoroutine(DisplayMsgBar(time)); }
        }
    }

    /// <summary>
    /// Settings in Bar Msg Error and display bar.
    /// </summary>
    /// <param name="t">Text message.</param>
    /// <param name="show">Telll if it will be displayed.</param>
    /// <param name="oneLine">Size of bar(1/2 lines).</param> 
    /// <param name="specialTime">Special time to display O to not display.</param>
    public void DisplayErrorMsg(string t, bool show = false, bool oneLine = true, int specialTime = 0)
    {
        if (show)
        {
            adviceBarAR = false;
            // Errors always use the lower layout and the error colors.
            SetBarLinesMode(oneLine);
            barMsg.GetComponent<Image>().color = errorColorBar;
            barMsg.GetComponent<Shadow>().effectColor = errorColorShadow;
            textbarMsg.text = t;
            int time = 0;
            if (oneLine) { time = 3; } else { time = 6; }
            // Example: two lines with specialTime 0 stay 6 seconds; specialTime 10 stays 10.
            if (specialTime != 0) { time = specialTime; }
            if (!displayed) { StartCoroutine(DisplayMsgBar(time)); }
            Debug.LogWarning("<error> - " + t);
        }
    }
    #endregion

    #region AND MAIN SCENES
    /// <summary>
    /// Load scene main.
    /// </summary>
    public void LoadMainScene()
    {
        Debug.Log("<logout> - LoadMainScene() - Main");
        // Delegates to ChallengeController, which performs the scene load.
        ChallengeController.instance.LoadMainScene();
    }
    #endregion

    #region ASSET BUNDLES AND CONNECTIVITY

    /// <summary>
    /// Show windows asset bundles.
    /// </summary>
    /// <param name="show">Show or hide.</param>
    /// <param name="ce">Type of connectivity error.</param>
    public void ShowWindowProblemAssetBundles(bool show, ConnectivityError ce = ConnectivityError.NO_INTERNET, string msj = "")
    {
        // The window is sized on first use only, while widthWAB is still 0.
        Debug.Log("<windows><assetbundles> - ShowWindowProblemAssetBundles()");
        // Change size of windows
        if (widthWAB == 0) { SetSizeWindowsAssetBundle(); }
        // Set title for type of error
        switch (ce)
        {
            // Each error type sets its own localized title and description; other values keep the
            // previous text.
            case ConnectivityError.NO_INTERNET:
                textTitleWMAB.text = DataController.instance.GetTextUI("ui_internet_lost_title_advice");
                textDescriptionWMAB.text = DataController.instance.GetTextUI("ui_internet_lost_description_advice");
                break;
            case ConnectivityError.AB_NOT_FOUND:
                textTitleWMAB.text = DataController.instance.GetTextUI("ui_internet_lost_assetbundles_title_advice");
                textDescriptionWMAB.text = DataController.instance.GetTextUI("ui_internet_lost_assetbundles_description_advice");
                break;
        }
        // Show or hide window
        if (show)
        {
            contWindowsMessageAssetBundle.alpha = 1;
        }
        else
        {
            contWindowsMessageAssetBundle.alpha = 0;
        }
        // Input blocking follows the show flag, so a hidden window lets touches through.
        contWindowsMessageAssetBundle.blocksRaycasts = show;
        contWindowsMessageAssetBundle.interactable = show;
    }

    /// <summary>
    /// Go back message problem.
    /// </summary>
    public void GoBackMessageProblem()
    {
        Debug.Log("<ui><windows> - GoBackMessageProblem()");
        // Hides with default arguments, which also resets the text to the no-internet message,
        // then returns to Main.
        ShowWindowProblemAssetBundles(false, ConnectivityError.NO_INTERNET);
        LoadMainScene();
    }
    #endregion

    #region SHOW BUTTON EXIT
    /// <summary>
    /// Show buttons two or one.
    /// </summary>
    /// <param name="s">Show or hide.</param>
    public void ShowButtonsExit(bool s)
    {
        if (s)
        {
            // Both exit buttons on ChallengeController always change together.
            ChallengeController.instance.cgButtonExitScene.alpha = 1;
            ChallengeController.instance.cgButtonExitScene.blocksRaycasts = true;
            ChallengeController.instance.cgButtonExitScene.interactable = true;
            ChallengeController.instance.cgButtonExitOneScene.alpha = 1;
            ChallengeController.instance.cgButtonExitOneScene.blocksRaycasts = true;
            ChallengeController.instance.cgButtonExitOneScene.interactable = true;
        }
        else
        {
            ChallengeController.instance.cgButtonExitScene.alpha = 0;
            ChallengeController.instance.cgButtonExitScene.blocksRaycasts = false;
            ChallengeController.instance.cgButtonExitScene.interactable = false;
            ChallengeController.instance.cgButtonExitOneScene.alpha = 0;
            ChallengeController.instance.cgButtonExitOneScene.blocksRaycasts = false;
            ChallengeController.instance.cgButtonExitOneScene.interactable = false;
        }
    }

    /// <summary>
    /// Show or hide one canvasGroup UI.
    /// </summary>
    /// <param name="cg">Component AlphaGroup.</param>
    /// <param name="s">Show/Hide.</param>
    public void ShowCanvasGroup(CanvasGroup cg, bool s)
    {
        if (s)
        {
            // Alpha, raycast blocking and interactivity are switched together so a hidden group
            // neither shows nor catches touches.
            cg.alpha = 1;
            cg.blocksRaycasts = true;
            cg.interactable = true;
        }
        else
        {
            cg.alpha = 0;
            cg.blocksRaycasts = false;
            cg.interactable = false;
        }
    }
    #endregion

    #region WINDOWS COUNTRY SELECTOR

    /// <summary>
    /// Show windows country selector.
    /// </summary>
    public void ShowWindowsCountrySelector()
    {
        // Sizing and info are refreshed before the window is shown.
        uIWindowsCountrySelector.SetSizeUI();
        uIWindowsCountrySelector.SetInfo();
        TurnOnCanvasGroup(uIWindowsCountrySelector.canvasGroup);
    }

    /// <summary>
    /// Hide windows country selector.
    /// </summary>
    public void HideWindowsCountrySelector()
    {
        TurnOffCanvasGroup(uIWindowsCountrySelector.canvasGroup);
    }

    /// <summary>
    /// Go back to SignUp from Country Selector.
    /// </summary>
    public void GoBackCountrySelector()
    {
        // Going back only hides the selector; nothing else in the sign-up state changes.
        HideWindowsCountrySelector();
    }
    #endregion

    #region WINDOWS ROLE SELECTOR

    /// <summary>
    /// Show windows role selector.
    /// </summary>
    public void ShowWindowsRoleSelector()
    {
        uIWindowsRoleSelector.SetSizeUI();
        uIWindowsRoleSelector.SetInfo();
        TurnOnCanvasGroup(uIWindowsRoleSelector.canvasGroup);
    }

    /// <summary>
    /// Hide windows role selector.
    /// </summary>
    public void HideWindowsRoleSelector()
    {
        TurnOffCanvasGroup(uIWindowsRoleSelector.canvasGroup);
    }

    /// <summary>
    /// Go back to SignUp from Role Selector.
    /// </summary>
    public void GoBackRoleSelector()
    {
        HideWindowsRoleSelector();
    }
    #endregion

    #region WINDOWS MAINTENANCE
    /// <summary>
    /// Show windows maintenance.
    /// </summary>
    public void ShowWindowsMaintenance()
    {
        // Sized on each opening, so the current canvas size is used.
        uIWindowsMaintenance.SetSizeUI();
        TurnOnCanvasGroup(uIWindowsMaintenance.canvasGroup);
    }

    /// <summary>
    /// Hide windows maintenance.
    /// </summary>
    public void HideWindowsMaintenance()
    {
        TurnOffCanvasGroup(uIWindowsMaintenance.canvasGroup);
    }
    #endregion

    #region WINDOWS PERMISSION
    /// <summary>
    /// Show windows permisson.
    /// </summary>
    public void ShowWindowsPermission()
    {
        // Same pattern as the other windows: size first, then show.
        uIWindowsPermission.SetSizeUI();
        TurnOnCanvasGroup(uIWindowsPermission.canvasGroup);
    }

    /// <summary>
    /// Hide windows permission.
    /// </summary>
    public void HideWindowsPermission()
    {
        TurnOffCanvasGroup(uIWindowsPermission.canvasGroup);
    }
    #endregion

    #region WINDOWS INVITATION
    /// <summary>
    /// Show windows Invitation.
    /// </summary>
    public void ShowWindowsInvitation()
    {
        // The invitation window returns to its initial view each time it opens.
        uIWindowsInvitation.SetSizeUI();
        uIWindowsInvitation.SetInitialView();
        TurnOnCanvasGroup(uIWindowsInvitation.canvasGroup);
    }

    /// <summary>
    /// Hide windows Invitation.
    /// </summary>
    public void HideWindowsInvitation()
    {
        TurnOffCanvasGroup(uIWindowsInvitation.canvasGroup);
    }
    #endregion

    #region WINDOWS LANG SELECTOR
    /// <summary>
    /// Show windows lang selector.
    /// </summary>
    public void ShowWindowsLangSelector()
    {
        uIWindowsLanguageSelector.SetSizeUI();
        // Both flag rows are set from the current state before the window appears.
        uIWindowsLanguageSelector.containerFlagsLanguage.SetPrimaryFlagLanguage();
        uIWindowsLanguageSelector.containerFlagsLanguage.SetSecondaryFlagLanguage();
        TurnOnCanvasGroup(uIWindowsLanguageSelector.canvasGroup);
    }

    /// <summary>
    /// Hide windows lang selector.
    /// </summary>
    public void HideWindowsLangSelector()
    {
        TurnOffCanvasGroup(uIWindowsLanguageSelector.canvasGroup);
    }

    /// <summary>
    /// Go back to SignUp from Languages Selector.
    /// </summary>
    public void GoBackLanguagesSelector()
    {
        HideWindowsLangSelector();
    }

    /// <summary>
    /// Touch save language.
    /// </summary>
    public void TouchSaveLanguage()
    {
        // The current locales are read before the assignments below, so they keep the previous
        // values for comparison.
        string primaryActual = DataController.instance.parent.locale;
        string secondaryActual = DataController.instance.parent.locale2;
        bool okChanged = true, okChangedPrimary = true, okChangedSecondary = true;
        // Nothing happens until the selector reports a complete selection.
        if (uIWindowsLanguageSelector.containerFlagsLanguage.ReadySelection())
        {
            Parent newParent = DataController.instance.parent;
            // The selected values are stored as their lowercase names.
            newParent.locale = uIWindowsLanguageSelector.containerFlagsLanguage.primarySelected.ToString().ToLower();
            newParent.locale2 = uIWindowsLanguageSelector.containerFlagsLanguage.secondarySelected.ToString().ToLower();
            // In Main the update is sent only if at least one locale changed; otherwise the window
            // just closes.
            if (SceneManager.GetActiveScene().name == "Main")
            {
                if (primaryActual == newParent.locale)
                {
                    okChangedPrimary = false;
                }
                if (secondaryActual == newParent.locale2)
                {
                    okChangedSecondary = false;
                }
                if (!okChangedPrimary && !okChangedSecondary)
                {
                    okChanged = false;
                }

                if (okChanged)
                {
                    CallUpdateParent(newParent);
                }
                else
                {
                    // Close window language
                    HideWindowsLangSelector();
                }
            }
            else
            {
                // Outside Main the update is always sent.
                CallUpdateParent(newParent);
            }
        }
    }

    /// <summary>
    /// Call method update parent.
    /// </summary>
    /// <param name="parent"> Data parent.</param>
    public void CallUpdateParent(Parent parent)
    {
        // The request runs only after a connection check; with no connection the window closes and
        // the no-internet clip plays.
        StartCoroutine(WelveLorInfo.CheckInternetConnection(true, (isConnected) =>
        {
            if (isConnected)
            {
                REST_User rUser = DataController.instance.restUser;
                rUser.UseLoader(true);
                UnityWebRequest www = rUser.PUT_Parent_UWR(parent);
                StartCoroutine(rUser.WaitForRequest_PUT_Parent_UWR(www, (code) =>
                {
                    switch (code)
                    {
                        // Code 0 saves user data locally, closes the window and, in Main, reloads
                        // content through the downloader scene.
                        case 0:
                            DataController.instance.SaveUserData();
                            HideWindowsLangSelector();
                            if (SceneManager.GetActiveScene().name == "Main")
                            {
                                ChallengeController.instance.LoadContentDownloaderScene();
                            }
                            break;
                        // Code 1 is a general error and code 2 the session limit; both close the
                        // window after their clip.
                        case 1:
                            PlayError();
                            HideWindowsLangSelector();
                            break;
                        case 2:
                            PlayLimitSessionError();
                            HideWindowsLangSelector();
                            break;
                    }
                }));
            }
            else
            {
                PlayNeedInternet();
                HideWindowsLangSelector();
            }
        }));
    }
    #endregion

    #region WINDOWS NOTIFICATIONS
    /// <summary>
    /// Show windows settings notifications.
    /// </summary>
    public void ShowWindowsNotifications()
    {
        Debug.Log("<notifications> - ShowWindowsNotifications()");
        uIWindowsNotifications.SetSizeUI();
        TurnOnCanvasGroup(uIWindowsNotifications.canvasGroup);
    }

    /// <summary>
    /// Hide windows settings notifications.
    /// </summary>
    public void HideWindowsNotifications()
    {
        TurnOffCanvasGroup(uIWindowsNotifications.canvasGroup);
    }
    #endregion

    #region WINDOWS NEED SPACE

    /// <summary>
    /// Show windows need space.
    /// </summary>
    /// <param name="mbNeeded">MBytes needed.</param>
    public void ShowWindowsNeedSpace(float mbNeeded = 0)
    {
        // Logs the needed size against the available storage reported by DataController.
        Debug.Log("<space><data> - ShowWindowsNeedSpace() - Needed: " + mbNeeded + " Available: " + DataController.instance.StorageGetAvailableSpace());
        // Only one window can exist until HideWindowsNeedSpace resets the flag.
        if (!readyDisplayedNeedSpace)
        {
            readyDisplayedNeedSpace = true;
            objectWindowsNeedSpace = Instantiate(prefabWindowsNeedSpace);
            // The component is looked up on the ContainerNeedSpace child; if it is missing, a
            // warning is logged and the window stays unconfigured.
            UIWindowsNeedSpace windowsInUI = objectWindowsNeedSpace.transform.Find("ContainerNeedSpace").GetComponent<UIWindowsNeedSpace>();
            if (windowsInUI != null)
            {
                windowsInUI.SetSizeUI();
                windowsInUI.SetInfoSpace(mbNeeded);
            }
            else
            {
                Debug.LogWarning("<space><data> - Not found script");
            }
        }
    }

    /// <summary>
    /// Hide windows need space.
    /// </summary>
    public void HideWindowsNeedSpace()
    {
        Debug.Log("<space><data> - HideWindowsNeedSpace()");
        // The flag is cleared even if the object is already gone, so the next call can create a
        // new window.
        readyDisplayedNeedSpace = false;
        if (objectWindowsNeedSpace != null)
        {
            Destroy(objectWindowsNeedSpace);
        }
    }

    #endregion

    #region WINDOWS UPGRADE VERSION

    /// <summary>
    /// Show windows upgrade version.
    /// </summary>
    public void ShowWindowsUpgradeVersion()
    {
        Debug.Log("<app><version> - ShowWindowsUpgradeVersion()");
        // Each call instantiates a new window and overwrites the stored reference.
        objectUpgradeSpace = Instantiate(prefabWindowsUpgradeSpace);
        UIWindowsUpgradeVersion windowsInUI = objectUpgradeSpace.transform.Find("ContainerUpgradeVersion").GetComponent<UIWindowsUpgradeVersion>();
        if (windowsInUI == null)
        {
            Debug.LogWarning("<app><version> - Not found script");
        }
    }

    /// <summary>
    /// Hide windows upgrade version.
    /// </summary>
    public void HideUpgradeVersion()
    {
        Debug.Log("<app><version> - HideUpgradeVersion()");
        if (objectUpgradeSpace != null)
        {
            Destroy(objectUpgradeSpace);
        }
    }
    #endregion

    #region WINDOWS TIMER TO PLAY
    /// <summary>
    /// Show windows set timer to play.
    /// </summary>
    public void ShowWindowsSetTimerToPlay()
    {
        uIWindowsTimerToPlay.SetSizeUI();
        uIWindowsTimerToPlay.SetInfo();
        TurnOnCanvasGroup(uIWindowsTimerToPlay.canvasGroup);
    }

    /// <summary>
    /// Hide windows set timer to play.
    /// </summary>
    public void HideWindowsSetTimerToPlay()
    {
        TurnOffCanvasGroup(uIWindowsTimerToPlay.canvasGroup);
    }
    #endregion

    #region COLORS PLEIQ
    /// <summary>
    /// Set text labels to Red.
    /// </summary>
    /// <param name="obj">Window with input.</param>
    public static void SetRedInputfield(GameObject obj)
    {
        // The shared palette is set up before its colors are read; the input needs children named
        // Border, Text and Placeholder.
        WelveLorInfo.SetColorsAvatars();
        obj.transform.Find("Border").GetComponent<Image>().color = WelveLorInfo.red.color;
        obj.transform.Find("Text").GetComponent<Text>().color = WelveLorInfo.red.color;
        obj.transform.Find("Placeholder").GetComponent<Text>().color = WelveLorInfo.red.color;
    }

    /// <summary>
    /// Set text labels to Green.
    /// </summary>
    /// <param name="obj">Window with input.</param>
    public static void SetGreenInputfield(GameObject obj)
    {
        WelveLorInfo.SetColorsAvatars();
        obj.transform.Find("Border").GetComponent<Image>().color = WelveLorInfo.green.color;
        obj.transform.Find("Text").GetComponent<Text>().color = WelveLorInfo.green.color;
        obj.transform.Find("Placeholder").GetComponent<Text>().color = WelveLorInfo.green.color;
    }

    /// <summary>
    /// Set text labels to Grey.
    /// </summary>
    /// <param name="obj">Window with input.</param>
    public static void SetGreyInputfield(GameObject obj)
    {
        WelveLorInfo.SetColorsAvatars();
        // Grey uses a lighter border with dark-grey texts, to mark the neutral state.
        obj.transform.Find("Border").GetComponent<Image>().color = WelveLorInfo.grey.color;
        obj.transform.Find("Text").GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
        obj.transform.Find("Placeholder").GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
    }
    #endregion

    #region HAND HINT PLEIQ

    #region SHOW / HIDE HAND HINT
#pragma warning disable 0219
    /// <summary>
    /// Show Hand Hint.
    /// </summary>
    /// <param name="from">Transform to</param>
    /// <param name="to">Transform from</param>
    /// <param name="time">Speed to execute in seconds</param>
    /// <returns></returns>
    public GameObject ShowHandHint(Transform from, Transform to, float time = 2f, float rotate = 25f, bool loop = true, HHMode handHintMode = HHMode.DRAG)
    {
        // Instantiates the hint canvas and keeps the child that has UIHandHint; that child is what
        // gets named and returned.
        GameObject uiHandHint = Instantiate(Resources.Load<GameObject>("Prefabs/UI/PleIQCanvasHandHint")).GetComponentInChildren<UIHandHint>().gameObject;
        // The fixed name lets HideHandHint find the hint when no object is passed.
        uiHandHint.name = "HHINT_PleIQ_Hint";
        uiHandHint.GetComponent<UIHandHint>().Show(from, to, handHintMode, time, rotate, loop);
        return uiHandHint;
    }

    /// <summary>
    /// Show Hand Hint.
    /// </summary>
    /// <param name="from">Vector3 to</param>
    /// <param name="to">Vector3 from</param>
    /// <param name="time">Speed to execute in seconds</param>
    /// <returns></returns>
    public GameObject ShowHandHint(Vector3 from, Vector3 to, float time = 2f, float rotate = 25f, bool loop = true, HHMode handHintMode = HHMode.DRAG)
    {
        // Same as the Transform overload, but with fixed positions instead of transforms.
        GameObject uiHandHint = Instantiate(Resources.Load<GameObject>("Prefabs/UI/PleIQCanvasHandHint")).GetComponentInChildren<UIHandHint>().gameObject;
        uiHandHint.name = "HHINT_PleIQ_Hint";
        uiHandHint.GetComponent<UIHandHint>().Show(from, to, handHintMode, time, rotate, loop);
        return uiHandHint;
    }
#pragma warning restore 0219
    /// <summary>
    /// Hide Hand Hint.
    /// </summary>
    /// <param name="handHintObject">GameObject using called</param>
    public void HideHandHint(GameObject handHintObject = null)
    {
        // Without an argument, only the first active hint found by name is destroyed.
        if (handHintObject == null)
        {
            GameObject handHint = GameObject.Find("HHINT_PleIQ_Hint");
            if (handHint != null)
            {
                Destroy(handHint);
            }
        }
        else
        {
            Destroy(handHintObject);
        }
    }

    /// <summary>
    /// Hide Hand Hint using a delay.
    /// </summary>
    /// <param name="delay">Time to wait</param>
    /// <param name="handHintObject">GameObject using called</param>
    public void HideHandHint(int delay, GameObject handHintObject = null)
    {
        // The delay is handled by a coroutine on this object.
        StartCoroutine(HideHandHintCR(delay, handHintObject));
    }

    /// <summary>
    /// Coroutine to wait time to hide hand hint.
    /// </summary>
    /// <param name="delay">Time to wait</param>
    /// <param name="handHintObject">GameObject using called</param>
    /// <returns></returns>
    IEnumerator HideHandHintCR(int delay, GameObject handHintObject)
    {
        // If the given hint was destroyed during the wait, Unity's null comparison treats it as
        // null and the hint is searched by name instead.
        yield return new WaitForSeconds(delay);
        HideHandHint(handHintObject);
    }
    #endregion

    #region COLORS PLEIQ SYSTEM
    /// <summary>
    /// Each entry pairs a name with a color; GetColorSecondary matches by these names.
    /// </summary>
    BaseColor[] colorsPrimary = new BaseColor[]
    {
        new BaseColor("red",new Color32(224,0,37,255)),
        new BaseColor("yellow",new Color32(249,245,0,255)),
        new BaseColor("blue",new Color32(7,105,178,255)),
    };
    BaseColor[] colorsSecondary = new BaseColor[]
    {
        new BaseColor("green",new Color32(0,159,61,255)),
        new BaseColor("purple",new Color32(180,0,125,255)),
        new BaseColor("orange",new Color32(255,127,39,255))
    };

    /// <summary>
    /// This palette is searched by name in GetColorPleIQ and GetColorPleIQHex.
    /// </summary>
    BaseColor[] colorsPleiq = new BaseColor[]
    {
        new BaseColor("green",new Color32(22,204,145,255)),
        new BaseColor("yellow",new Color32(242,195,2,255)),
        new BaseColor("red",new Color32(244,105,58,255)),
        new BaseColor("blue",new Color32(75,157,254,255)),
    };

    /// <summary>
    /// Primary color random.
    /// </summary>
    /// <returns></returns>
    public Color32 GetColorPrimaryRandom()
    {
        // Random.Range with int bounds excludes the upper bound, so any index 0 to 2 can come out.
        return colorsPrimary[UnityEngine.Random.Range(0, colorsPrimary.Length)].color;
    }

    private int currentColorPrimaryIndex = 0;
    /// <summary>
    /// Primary from a index secuential.
    /// </summary>
    /// <returns></returns>
    public Color32 GetColorPrimarySecuencial()
    {
        // Returns the current color, then advances the index with wrap-around: 0, 1, 2, 0 and so
        // on.
        Color32 res = colorsPrimary[currentColorPrimaryIndex].color;
        if (currentColorPrimaryIndex >= (colorsPrimary.Length - 1))
        {
            currentColorPrimaryIndex = 0;
        }
        else
        {
            currentColorPrimaryIndex++;
        }
        return res;
    }

    /// <summary>
    /// Secondary color random.
    /// </summary>
    /// <returns></returns>
    public Color32 GetColorSecondaryRandom()
    {
        return colorsSecondary[UnityEngine.Random.Range(0, colorsPrimary.Length)].color;
    }

    private int currentColorSecondaryIndex = 0;
    /// <summary>
    /// Secondary color from a index sequential.
    /// </summary>
    /// <param name="exclude">Excludes some especial colors</param>
    /// <returns></returns>
    public Color32 GetColorSecondarySecuencial(Color32[] exclude = null)
    {
        // The excluded colors are checked in order; each match moves to the next color before the
        // usual step.
        Color32 res = colorsSecondary[currentColorSecondaryIndex].color;
        if (exclude != null)
        {
            foreach (Color32 toExclude in exclude)
            {
                if (res.Equals(toExclude))
                {
                    // Example: index 0 (green) with exclude {green} moves to 1 (purple), then the
                    // normal step sets the index to 2 and purple is returned.
                    if (currentColorSecondaryIndex >= (colorsPrimary.Length - 1))
                    {
                        currentColorSecondaryIndex = 0;
                    }
                    else
                    {
                        currentColorSecondaryIndex++;
                    }
                    res = colorsSecondary[currentColorSecondaryIndex].color;
                }
            }
        }
        // The usual step that advances the shared index for the next call, wrapping to 0.
        if (currentColorSecondaryIndex >= (colorsPrimary.Length - 1))
        {
            currentColorSecondaryIndex = 0;
        }
        else
        {
            currentColorSecondaryIndex++;
        }
        return res;
    }

    /// <summary>
    /// Get color secondary depending of the tow primary colors.
    /// </summary>
    /// <param name="primary1"></param>
    /// <param name="primary2"></param>
    /// <returns></returns>
    public Color32 GetColorSecondary(Color32 primary1, Color32 primary2)
    {
        string name = "";
        // Position in colorsPrimary decides the pair regardless of order: 0 with 1 gives orange, 0
        // with 2 purple, 1 with 2 green.
        if ((primary1.Equals(colorsPrimary[0].color) && primary2.Equals(colorsPrimary[1].color)) ||
            (primary1.Equals(colorsPrimary[1].color) && primary2.Equals(colorsPrimary[0].color)))
        {
            name = "orange";
        }
        else if ((primary1.Equals(colorsPrimary[0].color) && primary2.Equals(colorsPrimary[2].color)) ||
    (primary1.Equals(colorsPrimary[2].color) && primary2.Equals(colorsPrimary[0].color)))
        {
            name = "purple";
        }
        else if ((primary1.Equals(colorsPrimary[1].color) && primary2.Equals(colorsPrimary[2].color)) ||
    (primary1.Equals(colorsPrimary[2].color) && primary2.Equals(colorsPrimary[1].color)))
        {
            name = "green";
        }
        // Any other pair, including the same color twice, leaves the name empty and returns black.
        Color32 res = Color.black;
        foreach (BaseColor c in colorsSecondary)
        {
            if (c.colorName == name)
            {
                res = c.color;
                break;
            }
        }
        return res;
    }

    private int currentColorPleiqIndex = 0;
    /// <summary>
    /// Colorpleiq from a index secuential.
    /// </summary>
    /// <returns></returns>
    public Color32 GetColorPleIQSecuencial()
    {
        // Returns the current color and then steps the index, wrapping after the last of the four.
        Color32 res = colorsPleiq[currentColorPleiqIndex].color;
        if (currentColorPleiqIndex >= (colorsPleiq.Length - 1))
        {
            currentColorPleiqIndex = 0;
        }
        else
        {
            currentColorPleiqIndex++;
        }
        return res;
    }

    /// <summary>
    /// Colorpleiq random.
    /// </summary>
    /// <returns></returns>
    public Color32 GetColorPleIQRandom()
    {
        // Random index over all four colors.
        return colorsPleiq[UnityEngine.Random.Range(0, colorsPleiq.Length)].color;
    }

    /// <summary>
    /// Colorpleiq by string.
    /// </summary>
    /// <param name="color">Color to search.</param>
    /// <returns></returns>
    public Color32 GetColorPleIQ(string color)
    {
        // The name must match exactly, including case; an unknown name falls through to magenta.
        foreach (BaseColor c in colorsPleiq)
        {
            if (c.colorName == color)
            {
                return c.color;
            }
        }
        return Color.magenta;
    }

    /// <summary>
    /// Get hex color by string.
    /// </summary>
    /// <param name="color"> Color with string.</param>
    /// <param name="withGato"> Add gato for hex.</param>
    /// <returns></returns>
    public string GetColorPleIQHex(string color, bool withGato = false)
    {
        Color32 c = Color.magenta;
        foreach (BaseColor bc in colorsPleiq)
        {
            if (bc.colorName == color)
            {
                c = bc.color;
                break;
            }
        }
        // ToHtmlStringRGBA gives eight hex digits including alpha; an unknown name returns
        // "FF00FFFF", or "#FF00FFFF" with withGato.
        string hex = ColorUtility.ToHtmlStringRGBA(c);
        return (withGato) ? "#" + hex : hex;
    }

    public bool IsIPhone()
    {
        return false;
    }

    #endregion
    #endregion

    #region ENUNS
    /// <summary>
    /// Animation modes passed to UIHandHint.Show; both ShowHandHint overloads default to DRAG.
    /// </summary>
    public enum HHMode
    {
        POINTER,
        CLICK,
        DRAG,
        SCRAP
    }
    #endregion
}
