using System.Collections;
using System.Collections.Generic;
using Firebase;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using UnityEngine.SceneManagement;
using UnityEngine.Android;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class UIController : Experience
{

    private Sprite myImage;

    private RectTransform rTrans;

    [Header("UI FOCUS BUTTONS")]
    public UIFocusAnimation focusButtonsWindowsActivities;
    public UIFocusAnimation focusButtonsParentsSection;
    public UIFocusAnimation focusVisualReminder;
    
    [Header("UI WINDOWS LANG")]
    public List<Sprite> flagSpritesLanguage;
    public Image flagPrimaryLang;
    public Image flagSecondaryLang;
    public GameObject flagBorderPrimaryLang;
    public GameObject flagBorderSecondaryLang;
    public Button buttonPrimaryLang;
    public Button buttonSecondaryLang;
    public Text textPrimaryLang;
    public Text textSecondaryLang;

    [Header("CANVAS GROUP")]
    public CanvasGroup canvasGroupUIInterface;
    public CanvasGroup canvasGroupUIMenu;
    public CanvasGroup canvasGroupUITestAccessMenu;
    public UIMenuWindows menuWindows;
    public UITestAccessMatrix testAccessMenu;

    [Header("UI BUTTONS")]
    public Button btSwitchCamera;
    public Button btSwitchSound;
    public Button btSwitchSoundCX;
    public Button btSwitchNN;
    public Button btStore;
    public GameObject btSwitchIntra;
    public GameObject btSwitchInter;
    public GameObject buttonMenu;
    private Color greenWelveLor = new Color(22f / 255f, 204f / 255f, 144f / 255f, 1);

    private bool displayLanguages;

    [Header("UI CONTAINERS")]
    public GameObject windowsLanguages;
    public GameObject contButtonsTop;
    public GameObject contButtonsTopLeft;
    public GameObject contButtonsBottom;
    public GameObject contButtonsBottomLeft;
    public GameObject contButtonsBottomRight;
    public GameObject storeNotificationStoreIndicator;
    public GameObject canvasMenu;
    public GameObject contMenuOptionsBar;
    public GameObject contMenuBottomLeft;
    public RectTransform menuOptionsBar;

    [Header("TEXT")]
    public Text textNotificationStoreIndicator;

    [Header("WINDOWS TEST ACCESS MENU")]
    public UIWindowsAccess uIWindowsAccess;
    public GameObject contWindowsTestAccessMenu;
    public GameObject windowsTestAccessMenu;
    public GameObject buttonExitWindowsTestAccess;
    public GameObject matrixOption;
    public VerticalLayoutGroup matrixOptionLayout;
    public HorizontalLayoutGroup[] matrixOptionRowsLayouts;
    public Text textTitleTest;
    public Text textQuestionTest;

    public GameObject containerRecoverPassword;

    [Header("UI TIMER BREAK")]
    public UIWindowsBreakTime uIWindowsBreakTime;

    [Header("OTHERS")]
    public Text textNameCourseLash;
    public GameObject courseLash;
    public GameObject adviceModeTrial;
    public AudioSource backgroundSound;

    [HideInInspector] public static float scaler;

    [HideInInspector] public static float heightMenuOptionsBar;

    public UIAvatarModeCamera avatar;

    [Header("WINDOWS MENU CONTAINER")] public GameObject windowsContainer;
    
    [Header("WINDOWS ACCESS ACTIVITIES")] 
    public GameObject buttonAccessActivitiesView;

    public UIWindowsAccessActivities uIWindowsAccessActivities;
    public UIWindowsAccessHubActivitiesDeeplink uIWindowsAccessHubActivitiesDeeplink;
    
    [Header("AR CAMERA")] public GameObject arCamera;

    [HideInInspector] public WhiteCircleIntro intro;

    public PleIQReminderPlayTracking reminderTracking;

    //Switch mode AR
    public UISwichModeAR swichModeAR;
    public GameObject buttonSwitchMode;
    public GameObject barAllModesAR;

    [Header("SHELFS")] public UIGridShelf gridShelf;
    public UIGridShelfPreview gridPreview;

    public CanvasGroup canvasGroupShelf;
    public CanvasGroup canvasGroupShelfPreview;
    public CanvasGroup canvasGroupShelfProducts;
    public CanvasGroup canvasGroupShelButtonBack;

    [Header("TRIAL WINDOWS")] 
    public UIWindowsTrialData windowsTrialData;

    #region Events Shelf and reminders

    public void ShowVisualReminderFirstTime()
    {
        if (DataController.instance.IsPleIQMode())
        {
            reminderTracking.ShowVisualReminderFirstTime();
        }
    }

    public void ShowAdviceMsg()
    {
        StartCoroutine(RunShowAdviceMsg());
    }

    IEnumerator RunShowAdviceMsg()
    {
        yield return new WaitForSeconds(2f);
        UIViewsController.instance.DisplayBarAdviceMsg(DataController.instance.GetTextUI("ui_welvelor_advice"), true, true);
    }

    public void ShowShelf(bool s)
    {
        Debug.Log("<ui> - ShowShelf() " + s.ToString());
        if (s)
        {
            if (!canvasGroupShelf.gameObject.activeInHierarchy)
            {
                canvasGroupShelf.gameObject.SetActive(true);
            }
        }
        if (s)
        {
            TurnOnCanvasGroup(canvasGroupShelf);
            TurnOnCanvasGroup(canvasGroupShelButtonBack);
        }
        else
        {
            TurnOffCanvasGroup(canvasGroupShelf);
            TurnOffCanvasGroup(canvasGroupShelButtonBack);
        }
    }

    public void ShowShelfPreview(bool s)
    {
        if (s)
        {
            if (!gridPreview.gameObject.activeInHierarchy)
            {
                gridPreview.gameObject.SetActive(true);
            }
        }
        if (s)
        {
            gridShelf.inShelfProducts = false;
            TurnOnCanvasGroup(canvasGroupShelfPreview);
        }
        else
        {
            TurnOffCanvasGroup(canvasGroupShelfPreview);
        }
    }

    public void ShowShelfProducts(bool s)
    {
        if (s)
        {
            if (!gridShelf.gameObject.activeInHierarchy)
            {
                gridShelf.gameObject.SetActive(true);
            }
        }
        if (s)
        {
            TurnOnCanvasGroup(canvasGroupShelfProducts);
            displayedShelf = true;
        }
        else
        {
            TurnOffCanvasGroup(canvasGroupShelfProducts);
            displayedShelf = false;
        }
    }
    
    public bool SameShelfProducts()
    {
        bool same = UIGridShelfPreviewRow.lastCompanySelected == UIGridShelfPreviewRow.companySelected;
        Debug.Log("<ui><grid><trial> - SameShelfProducts() " + same.ToString() + " " + UIGridShelfPreviewRow.lastCompanySelected + " " + UIGridShelfPreviewRow.companySelected);
        if (same)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void DisplayShelfProductsWelveLor()
    {
        Debug.Log("<ui><grid><trial> - DisplayShelfProductsWelveLor()");
        typeIntroGrid = TYPE_INTRO_GRID.TRIAL_WELVELOR;
        gridShelf.inShelfProducts = true;
        if (!displayedShelf)
        {
            UIGridShelf.touched = false;
            if (HaveCameraPermision())
            {
                needPlayIntro = false;
                PlayIntroTrial();
            }
            else
            {
                needPlayIntro = true;
            }
            if (!gridShelf.gridCreated || !SameShelfProducts())
            {
                gridShelf.BuildGrid(UIGridShelf.SHELF_CASE.TRIAL_WELVELOR, ItemSelected);
            }
            ShowShelfProducts(true);
            StopCameraMainTracking();
        }
    }

    public void DisplayShelfProductsCX()
    {
        if (DataController.instance.InTrialdMode())
        {
            typeIntroGrid = TYPE_INTRO_GRID.TRIAL_CX;
            shelfcase = UIGridShelf.SHELF_CASE.TRIAL_CX;
        }
        else
        {
            typeIntroGrid = TYPE_INTRO_GRID.CX;
            shelfcase = UIGridShelf.SHELF_CASE.COMPLETED_CX;
        }
        
        Debug.Log("<ui><grid><trial> - DisplayShelfProductsCX() Trial: " + DataController.instance.InTrialdMode() + " " + typeIntroGrid);
        gridShelf.inShelfProducts = true;
        if (!displayedShelf)
        {
            UIGridShelf.touched = false;
            ShowShelf(true);
            ShowShelfProducts(true);
            if (HaveCameraPermision())
            {
                needPlayIntro = false;
                PlayIntroCX();
            }
            else
            {
                needPlayIntro = true;
            }
            if (!gridShelf.gridCreated || !SameShelfProducts())
            {
                gridShelf.BuildGrid(shelfcase, ItemSelected);
            }
            StopCameraMainTracking();

            if (ProcessDeepLinkMngr.instance.openFromDeeplink)
            {
                if (ProcessDeepLinkMngr.instance.entryDeeplink == ENTRY_DEEPLINK.OPEN_BOOK)
                {
                    StartCoroutine(SelectBookFromDeepLink());
                }
            }
        }
    }

    IEnumerator SelectBookFromDeepLink()
    {
        Debug.Log("<deeplink> - SelectBookFromDeepLink()");
        yield return new WaitForSeconds(0.5f);
        foreach (UIGridCoverCX cover in gridShelf.coversCX)
        {
            if (cover.option.ToString() == ProcessDeepLinkMngr.instance.openbookHandler.book.ToUpper())
            {
                ProcessDeepLinkMngr.instance.completedOpenBookHandler = true;
                cover.TouchCover();
                if (ProcessDeepLinkMngr.instance.openbookHandler.book == "bn3")
                {
                    ProcessDeepLinkMngr.instance.activitiesHubsTrackables.SetInfoBN3();
                    if (ProcessDeepLinkMngr.instance.activitiesHubsTrackables.IsAHubExperience(ProcessDeepLinkMngr.instance.openbookHandler.marker))
                    {
                        Debug.Log("<deeplink> - SelectBookFromDeepLink() - Display Windows with Challenge");
                        uIWindowsAccessHubActivitiesDeeplink.ShowWindowsHubActivitiesDeeplink(ProcessDeepLinkMngr.instance.activitiesHubsTrackables.pairSelected.nameHub);
                    }
                }
                break;
            }
        }
    }

    public void DisplayShelfProductsCalbenix()
    {
        Debug.Log("<ui><grid><trial> - DisplayShelfProductsCalbenix()");
        typeIntroGrid = TYPE_INTRO_GRID.CALBENIX;
        gridShelf.inShelfProducts = true;
        if (!displayedShelf)
        {
            UIGridShelf.touched = false;
            ShowShelf(true);
            ShowShelfProducts(true);
            if (HaveCameraPermision())
            {
                needPlayIntro = false;
                PlayIntroCalbenix();
            }
            else
            {
                needPlayIntro = true;
            }
            if (!gridShelf.gridCreated || !SameShelfProducts())
            {
                gridShelf.BuildGrid(UIGridShelf.SHELF_CASE.CALBENIX, ItemSelected);
            }
            else
            {
                Debug.LogError("Hey");
            }
            StopCameraMainTracking();
        }
    }

    public void TouchOpenShelf()
    {
        Debug.Log("<ui><grid><trial> = TouchOpenShelf() BEGIN");
        if (DataController.instance.InTrialdMode())
        {
            Debug.Log("<ui><grid><trial> = TouchOpenShelf() - TRIAL MODE");
            DisplayShelfTrialCXWelveLor();
        }
        else
        {
            Debug.Log("<ui><grid><trial> = TouchOpenShelf()");
            if (DataController.appType.Equals(APPTYPE.CX))
            {
                Debug.Log("<ui><grid><trial> = TouchOpenShelf() - CX");
                DisplayShelfProductsCX();
            }
            else if (DataController.appType.Equals(APPTYPE.CALBENIX))
            {
                Debug.Log("<ui><grid><trial> = TouchOpenShelf() - CALBENIX");
                DisplayShelfProductsCalbenix();
            }
            else
            {
                Debug.Log("<ui><grid><trial> = TouchOpenShelf() - DEFAULT");
            }
        }

        Debug.Log("<ui><grid><trial> = TouchOpenShelf() END");
    }

    public void DisplayShelf()
    {
        Debug.Log("<ui><grid><trial><app> = DisplayShelf() " + DataController.ARDisplay + " " + DataController.appMode);
        PleIQReminderPlayTracking.ResetCounterReminderPlay();
        if (DataController.instance.InTrialdMode())
        {
            if (WelveLorInfo.firstTimeOpenApp)
            {
                //Trial mode
                DisplayShelfTrialCXWelveLor();
                WelveLorInfo.firstTimeOpenApp = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetString("SELECTED_MODE_APP", "") == "")
            {
                Debug.LogWarning("<ui><grid><mode><app> By license");
                if (DataController.instance.IsSmartBookMode() && WelveLorInfo.firstTimeOpenApp)
                {
                    if (DataController.instance.IsSmartBookMode())
                    {
                        DisplayShelfProductsCX();
                    }

                    WelveLorInfo.firstTimeOpenApp = false;
                }
                else
                {
                    if (DataController.instance.IsCalbenixMode())
                    {
                        //Calbenix mode
                        Debug.LogWarning("<ui><grid> - Grid calbenix");
                        DisplayShelfProductsCalbenix();
                    }
                    else
                    {
                        if (DataController.instance.IsSmartBookMode())
                        {
                            //Book cubes age mode
                            if (!WelveLorInfo.fromChallenge)
                            {
                                Debug.LogWarning("<ui><grid> - Grid initial");
                                DisplayShelfProductsCX();
                            }
                            else
                            {
                                Debug.LogWarning("<ui><grid> - Not show grid initial");
                                WelveLorInfo.fromChallenge = false;
                                PleIQARController.needSetTrackables = true;
                                ShowVisualReminderFirstTime();
                            }
                        }
                        else
                        {
                            Debug.LogWarning("<ui><grid> - Not show grid initial");
                            PleIQARController.needSetTrackables = true;
                            ShowVisualReminderFirstTime();
                            ShowAdviceMsg();
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("<ui><grid><mode><app> By last mode " + PlayerPrefs.GetString("SELECTED_MODE_APP"));
                string app_mode = PlayerPrefs.GetString("SELECTED_MODE_APP");
                
                if (app_mode.Equals(APPTYPE.CX.ToString()) && WelveLorInfo.firstTimeOpenApp)
                {
                    if (app_mode.Equals(APPTYPE.CX.ToString()))
                    {
                        DisplayShelfProductsCX();
                    }
                    WelveLorInfo.firstTimeOpenApp = false;
                }
                else
                {
                    if (app_mode.Equals(APPTYPE.CALBENIX.ToString()))
                    {
                        //Calbenix mode
                        Debug.LogWarning("<ui><grid> - Grid calbenix");
                        DisplayShelfProductsCalbenix();
                    }
                    else
                    {
                        if (app_mode.Equals(APPTYPE.CX.ToString()))
                        {
                            if (!WelveLorInfo.fromChallenge)
                            {
                                Debug.LogWarning("<ui><grid> - Grid initial");
                                DisplayShelfProductsCX();
                            }
                            else
                            {
                                Debug.LogWarning("<ui><grid> - Not show grid initial");
                                WelveLorInfo.fromChallenge = false;
                                PleIQARController.needSetTrackables = true;
                                ShowVisualReminderFirstTime();
                            }
                        }
                        else
                        {
                            Debug.LogWarning("<ui><grid> - Not show grid initial");
                            PleIQARController.needSetTrackables = true;
                            ShowVisualReminderFirstTime();
                            ShowAdviceMsg();
                        }
                    }
                }
            }
        }
    }

    public void DisplayShelfTrialCXWelveLor()
    {
        Debug.Log("<ui><grid><trial> - DisplayShelfTrialCXWelveLor()");
        typeIntroGrid = TYPE_INTRO_GRID.TRIAL_CX;
        if (!displayedShelf)
        {
            UIGridShelf.touched = false;
            if (HaveCameraPermision())
            {
                needPlayIntro = false;
                PlayIntroTrial();
            }
            else
            {
                needPlayIntro = true;
            }
            if (!gridShelf.gridCreated)
            {
                gridShelf.BuildGrid(UIGridShelf.SHELF_CASE.TRIAL_CXPLEIQ, ItemSelected);
            }
            ShowShelf(true);
            displayedShelf = true;
            StopCameraMainTracking();
        }
    }

    void PlayIntroTrial()
    {
        if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
        {
            audioTitle.clip = gridShelf.clipIntroTrial;
            if (audioTitle.clip != null)
            {
                Debug.Log("<ui><grid><trial> - PlayIntroTrial()");
                audioTitle.Play();
            }
        }
    }

    public void PlayIntroCX()
    {
        if (ProcessDeepLinkMngr.instance.openFromDeeplink)
        {
            if (ProcessDeepLinkMngr.instance.completedOpenBookHandler)
            {
                ContinueSoundCX();
            }
        }
        else
        {
            ContinueSoundCX();
        }
    }
    
    public void ContinueSoundCX()
    {
        if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
        {
            audioTitle.clip = gridShelf.clipIntroCX;
            if (gridShelf.audio.clip != null)
            {
                Debug.Log("<ui><grid><trial> - PlayIntroCX()");
                audioTitle.Play();
            }
        }
    }

    public void PlayIntroCalbenix()
    {
        if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
        {
            audioTitle.clip = gridShelf.clipIntroCalbenix;
            if (gridShelf.audio.clip != null)
            {
                Debug.Log("<ui><grid> - PlayIntroCalbenix()");
                audioTitle.Play();
            }
        }
    }

    private void ItemSelected(string opt)
    {
        Debug.Log("<ui><grid><welvelor> - ItemSelected()");
        PleIQTrackableEventHandler.canScanResource = false;
        if (lastTypeItem != UIGridShelf.currentTypeItem)
        {
            lastTypeItem = UIGridShelf.currentTypeItem;
            PleIQTrackableEventHandler.canScanResource = false;
            PleIQRemindersTracking.TIME_LAPSE = 10f;
        }
        StartCoroutine(BeginHideShelf());
    }

    IEnumerator BeginHideShelf()
    {
        Debug.Log("<ui><grid><welvelor> - BeginHideShelf()");
        yield return new WaitForSeconds(UIGridShelf.timeTitle);
        HideShelf();
        ShowAdviceMsg();
    }

    public void HideShelf()
    {
        Debug.Log("<ui><grid> - HideShelf()");
        PleIQReminderPlayTracking.beginPlayReminder = true;
        PleIQReviewLogs.ResetCounterReviewInternet();
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            DataController.instance.TIMER.Play();
        }
        WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
        PleIQARController.needSetTrackables = true;
        StartCoroutine(HideCanvasShelf());
    }

    IEnumerator HideCanvasShelf()
    {
        yield return new WaitForSeconds(0.5f);
        PostHideCanvasShelf();
    }

    public void HideCanvasShelfNow()
    {
        PostHideCanvasShelf();
    }

    void PostHideCanvasShelf()
    {
        UIViewsController.instance.HideWindowsLoading();
        ShowShelf(false);
        displayedShelf = false;
        TurnOnCanvasGroup(canvasGroupUIInterface);
        reminderTracking.ShowVisualReminderFirstTime();
        if (DataController.instance.InTrialdMode())
        {
            PleIQRemindersTracking.beginPlayReminder = true;
        }
    }

    public AudioSource audioTitle;
    private bool needPlayIntro;
    private TYPE_INTRO_GRID typeIntroGrid;
    private UIGridShelf.TYPE_ITEM lastTypeItem;
    private enum TYPE_INTRO_GRID
    {
        NULL,
        TRIAL_CX,
        CX,
        TRIAL_WELVELOR,
        TRIAL_JH,
        TRIAL_AFLA,
        CALBENIX
    }

    public void Update()
    {
        if (needPlayIntro && DataController.instance.haveCameraPermission)
        {
            needPlayIntro = false;
            switch (typeIntroGrid)
            {
                case TYPE_INTRO_GRID.CX:
                    PlayIntroCX();
                    break;
                case TYPE_INTRO_GRID.TRIAL_CX:
                    PlayIntroCX();
                    break;
                case TYPE_INTRO_GRID.TRIAL_WELVELOR:
                    PlayIntroTrial();
                    break;
                case TYPE_INTRO_GRID.CALBENIX:
                    PlayIntroCalbenix();
                    break;
            }
        }
    }

    private UIGridShelf.SHELF_CASE shelfcase;

    private string primaryLang;
    private string secondaryLang;

    #endregion

    #region Permissions

    bool requestingPerms = false;

    public void TryShowNotifications()
    {
        Debug.Log("<notifications> - TryShowNotifications()");
        if (DataController.isEnabledFirebase && WelveLorInfo.CheckInternetFast(false, true) && !DataController.instance.InTrialdMode())
        {
            if (SceneManager.GetActiveScene().name == "Main" && PlayerPrefs.GetInt("NOTIFICATION_FIRST_TIME") == 0)
            {
                Debug.Log("<notifications> - First Time SHOW");
                UIViewsController.instance.ShowWindowsNotifications();
            }
        }
    }

    bool HaveCameraPermision()
    {
        if (!Permission.HasUserAuthorizedPermission(Permission.Camera))
        {
            DataController.instance.haveCameraPermission = false;
            return false;
        }
        DataController.instance.haveCameraPermission = true;
        return true;
    }

    void ReviewDevicePermissions()
    {
        if (!Permission.HasUserAuthorizedPermission(Permission.Camera))
        {
            StartCoroutine(RequestCameraAccess());
        }
        else
        {
            DataController.instance.haveCameraPermission = true;
            InitVuforia();
        }
    }

    IEnumerator RequestCameraAccess()
    {
        UIViewsController.instance.ShowWindowsPermission();
        yield return new WaitUntil(() => UIViewsController.instance.uIWindowsPermission.granted);
        requestingPerms = true;
        Permission.RequestUserPermission(Permission.Camera);
    }

    void OnApplicationPause(bool inactive)
    {
        if (!inactive && requestingPerms)
        {
            if (Permission.HasUserAuthorizedPermission(Permission.Camera))
            {
                TryShowNotifications();
                InitVuforia();
                DataController.instance.haveCameraPermission = true;
            }
            else
            {
                DataController.instance.haveCameraPermission = false;
                SceneManager.LoadScene("Intro");
            }
        }
    }

    void InitVuforia()
    {
        VuforiaRuntime.Instance.InitVuforia();
        WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
        PleIQARController.needSetTrackables = true;
    }

    #endregion

    #region Events

    IEnumerator Start()
    {
        if (DataController.instance.IsAParent())
        {
            DataController.instance.parent.ReviewCodesActived();
        }

        if (DataController.instance.InTrialdMode() == false)
        {
            DataController.instance.SetAppTypeByLicense();
            Debug.Log("<ui><grid><trial> - Start Logged " + DataController.appMode);
            if (PlayerPrefs.GetInt("FIRSTTIME_CONTENT_VIEW_1", 0) == 0)
            {
                if (DataController.instance.IsAParent())
                {
                    if (DataController.instance.parent.itemsEnabled != null)
                    {
                        if (DataController.instance.parent.itemsEnabled.Count > 0)
                        {
                            Instantiate(menuWindows.uIMenuAccountSection.canvasContentActivities);
                        }
                        else
                        {
                            DisplayShelf();
                        }
                    }
                }
                else
                {
                    Instantiate(menuWindows.uIMenuAccountSection.canvasContentActivities);
                }
            }
            else
            {
                DisplayShelf();
            }
        }
        else
        {
            Debug.Log("<ui><grid><trial> - Start TRIAL");
            if (WelveLorInfo.firstTimeOpenApp)
            {
                Debug.Log("<ui><grid><trial> - Start TRIAL firstTimeOpenApp: " + WelveLorInfo.firstTimeOpenApp);
                ShowShelf(true);
                ShowShelfPreview(true);
            }
            else
            {
                Debug.Log("<ui><grid><trial> - Start TRIAL firstTimeOpenApp: " + WelveLorInfo.firstTimeOpenApp);
                ShowShelf(true);
                ShowShelfProducts(true);
            }
       }

        //Service Background
        WelveLorInfo.instance.BeginProcessInMain();
        if (DataController.instance.IsASchool())
        {
            if (DataController.instance.schoolLocation == null)
                DataController.instance.FillSchoolChildrenLocation();

            if (DataController.instance.HaveSchoolPlusLicense())
            {
                swichModeAR.ShowButtonModeAR();
            }
        }
        else
        {
            EnableSwichtMode();
        }
        ChallengeController.instance.challengeInitiated = false;

        //Reposition canvas childs in z
        WelveLorCanvas.MoveChildsOfCanvasInZ(gameObject);
        //Bar buttons
        SetBarButtons();
        ResizeView();
        ReviewLanguage();
        ReviewSoundBackgroud();
        ChangeUIDataChildren();
        WelveLorInfo.instance.SetDictionariesExperiences();
        
        if (DataController.appMode.Equals(APPMODE.TRIAL))
        {
            buttonMenu.SetActive(false);
            ShowButtonAccessViewActivities(true);
            adviceModeTrial.SetActive(true);
        }
        else
        {
            adviceModeTrial.SetActive(false);
            UIViewsController.instance.uIWindowsBreakTime = uIWindowsBreakTime;
            DataController.instance.TIMER.Play();
        }
        ReviewDevicePermissions();

        yield return new WaitUntil(() => VuforiaRuntime.Instance.InitializationState == VuforiaRuntime.InitState.INITIALIZED);
        DataController.vuforiaHasInitialized = true;
        if (HaveCameraPermision())
        {
            Debug.Log("<notifications> - TryShowNotifications() CASE PERMISION READY");
            TryShowNotifications();
        }

        if (!DataController.instance.InTrialdMode())
        {
            if (PlayerPrefs.GetInt("FIRSTTIME_CONTENT_VIEW_1", 0) == 0)
            {
                PlayerPrefs.SetInt("FIRSTTIME_CONTENT_VIEW_1", 1);
                StopCameraTracking(false, false);
            }
        }
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        ReviewFocusActivation();

        DataController.instance.ANA.LogScreen("camera_mode");

        if (!DataController.instance.IsASchool() && !DataController.instance.InTrialdMode())
        {
            ReviewRoleCountry();
        }
    }

    public void ReviewRoleCountry()
    {
        //Country
        Debug.Log("<role><country> ReviewRoleCountry()");
        if (string.IsNullOrEmpty(DataController.instance.parent.app_country) || DataController.instance.parent.app_country == "null")
        {
            string countryAux = PlayerPrefs.GetString("COUNTRY", "");
            Debug.Log("<role><country> - Need set COUNTRY " + countryAux);
            DataController.instance.parent.app_country = countryAux;
        }

        //Role
        if (string.IsNullOrEmpty(DataController.instance.parent.app_role) || DataController.instance.parent.app_role=="null")
        {
            //Can be null in case of -> Create new account, Recover account, Upgrade and a bug in update of 116 version
            string value = PlayerPrefs.GetString("ROLE_PROFILE_SIGNUP", "");
            Debug.Log("<role><country> - Need set ROLE "+value);
            if (string.IsNullOrEmpty(value))
            {
                Debug.Log("<role><country> - Need set ROLE from Windows");
                UIViewsController.instance.ShowWindowsRoleSelector();
            }
            else
            {
                Debug.Log("<role><country> - Need set ROLE from value in pref");
                DataController.instance.parent.app_role = value + "_app";
                SendInfoRoleCountry();
            }
        }
    }

    public void SendInfoRoleCountry()
    {
        Debug.Log("<role><country> SendInfoRoleCountry()");
        REST_User requestREST = DataController.instance.restUser;
        requestREST.UseLoader(false);
        UnityEngine.Networking.UnityWebRequest request = requestREST.PUT_Parent_UWR(DataController.instance.parent);
        StartCoroutine(requestREST.WaitForRequest_PUT_Parent_UWR(request, (_code) =>
        {
            switch (_code)
            {
                case 0:
                    //Good
                    DataController.instance.SaveUserData();
                    Debug.Log("<role><country> - DONE SEND INFO");
                    break;
                case 1:
                    //Error
                    Debug.Log("<role><country> - Error");
                    break;
            }
        }));
    }

    public void ReviewFocusActivation()
    {
        if (!DataController.appMode.Equals(APPMODE.TRIAL))
        {
            if (PlayerPrefs.GetInt("FOCUS_B1PS", 0)==0)
            {
                focusButtonsParentsSection.Active();
            }
            else if (PlayerPrefs.GetInt("FOCUS_B1PS", 0)==1 && PlayerPrefs.GetInt("FOCUS_B2WA", 0)==0)
            {
                focusButtonsWindowsActivities.Active();
            }
        }
    }

    public void ShowButtonAccessViewActivities(bool t)
    {
        buttonAccessActivitiesView.SetActive(t);
    }

    public void ChangeUIDataChildren()
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count == 0)
            {
                DataController.instance.LoadUserData();
            }
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL") && !courseLash.activeSelf)
        {
            courseLash.SetActive(true);
        }
        ChildrensController.instance.GetChildPlaying();

        WelveLorInfo.SetColorsAvatars();
        if (ChildrensController.instance.childPlaying != null)
        {
            avatar.SetNameChildren(ChildrensController.instance.childPlaying.name);
            avatar.SetAvatarColorBackground(ChildrensController.instance.childPlaying.color);
        }
        else
        {
            Debug.LogError("<child> - Child playing NULL");
        }
        textNameCourseLash.text = ChildrensController.instance.coursePlaying.name;
    }

    private void ResizeView()
    {
        btSwitchNN.gameObject.SetActive(false);
        btSwitchInter.SetActive(false);
        btSwitchIntra.SetActive(false);
        RectTransform ca = gameObject.GetComponent<RectTransform>();
        int screenWidth = (int)ca.rect.width;
        float screenHeight = ca.rect.height;
        WelveLorInfo.screenWidth = screenWidth;
        if (screenWidth <= 145)
        {
            scaler = .7f;
        }
        else if (screenWidth >= 145 && screenWidth <= 200)
        {
            scaler = .8f;
        }
        else
        {
            scaler = 1f;
        }

        var transButtonTop = contButtonsTop.transform;
        var transButtonTopLeft = contButtonsTopLeft.transform;
        var transButtonBottom = contButtonsBottom.transform;
        var transButtonBottomLeft = contButtonsBottomLeft.transform;
        var transMenuBottomLeft = contMenuBottomLeft.transform;
        var transButtonBottomRight = contButtonsBottomRight.transform;

        transButtonBottomRight.localScale = transMenuBottomLeft.localScale = transButtonBottomLeft.localScale = transButtonBottom.localScale = transButtonTopLeft.localScale = transButtonTop.localScale = new Vector3(scaler, scaler, scaler);

        if (DataController.instance.iPhoneX)
        {
            float reposition = screenHeight * 3.1f / 100f;
            RectTransform rt = contButtonsTop.GetComponent<RectTransform>();
            rt.localPosition = new Vector2(rt.localPosition.x, rt.localPosition.y - reposition);
            rt = contButtonsTopLeft.GetComponent<RectTransform>();
            rt.localPosition = new Vector2(rt.localPosition.x, rt.localPosition.y - reposition);
        }

        //Move Options Bar By Variable
        heightMenuOptionsBar = (contMenuBottomLeft.transform.GetChild(0).GetComponent<RectTransform>().rect.width * scaler) + (13f * scaler);
        contMenuOptionsBar.GetComponent<RectTransform>().sizeDelta = new Vector2(screenWidth, heightMenuOptionsBar);
        menuOptionsBar.sizeDelta = new Vector2(screenWidth - heightMenuOptionsBar, heightMenuOptionsBar);


        //Windows content
        rTrans = windowsContainer.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(ca.rect.width, ca.rect.height - heightMenuOptionsBar);
        rTrans.localPosition = new Vector2(rTrans.localPosition.x, rTrans.localPosition.y);

        float smallLeft = 0;
        if (!WelveLorInfo.IsTablet(screenWidth))
        {
            smallLeft = (screenWidth * 8) / 100;
        }
        else
        {
            smallLeft = (screenWidth * 5.5f) / 100;
        }

        //UI Parent zone
        float width = (screenWidth * 57) / 100;
        float heightText1 = 0;
        float heightText2 = 0;
        if (!WelveLorInfo.IsTablet(screenWidth))
        {
            width = (screenWidth * 70) / 100;
            heightText1 = width / 1.2f;
            heightText2 = smallLeft * 1.3f;
        }
        else
        {
            width = (screenWidth * 57) / 100;
            heightText1 = width / 1.5f;
            heightText2 = smallLeft * 1.5f;
        }
        float height = width * 1.3f;
        rTrans = windowsTestAccessMenu.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(width, height);
        rTrans.localPosition = new Vector2(0, 0);
        
        //Texts
        float heightTextTitle = -(height * 12f) / 100f;
        float heightTextQuestion = -(height * 22f) / 100f;
        
        rTrans = textTitleTest.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2((width * 80f) / 100f, smallLeft);
        rTrans.anchoredPosition = new Vector2(0, heightTextTitle);
        
        rTrans = textQuestionTest.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(heightText1, heightText2);
        rTrans.anchoredPosition = new Vector2(0, heightTextQuestion);
        
        //Close test
        rTrans = buttonExitWindowsTestAccess.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2((width * 7) / 100, (width * 7) / 100);
        rTrans.localPosition = new Vector2((-(width * 43) / 100), (height / 2) * 90 / 100);
       
        //Matrix options object
        float finalMatrixSize = (width * 65) / 100f;
        float heightMatrix = finalMatrixSize / 1.6f;
        float spaceMatrix = (finalMatrixSize * 10) / 100f;
        rTrans = matrixOption.GetComponent<RectTransform>();
        rTrans.sizeDelta = new Vector2(finalMatrixSize, finalMatrixSize);
        rTrans.anchoredPosition = new Vector2(0, heightMatrix);
        matrixOptionLayout.spacing = spaceMatrix;
        matrixOptionRowsLayouts[0].spacing = spaceMatrix;
        matrixOptionRowsLayouts[1].spacing = spaceMatrix;
        matrixOptionRowsLayouts[2].spacing = spaceMatrix;
    }

    #endregion

    #region Languages

    public void ReviewLanguage()
    {
        SetLanguagesUser();

        WelveLorInfo.instance.LANGUAGE_APP = PlayerPrefs.GetString("LANGUAGE");
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, primaryLang, System.StringComparison.OrdinalIgnoreCase) || string.Equals(WelveLorInfo.instance.LANGUAGE_APP, secondaryLang, System.StringComparison.OrdinalIgnoreCase))
        {
            Debug.Log("<language> - Have language in app in languages account. " + WelveLorInfo.instance.LANGUAGE_APP);
        }
        else
        {
            Debug.LogWarning("<language> - Language in app different in account. " + WelveLorInfo.instance.LANGUAGE_APP);
            if (PlayerPrefs.GetString("MODE_AR") == "BOOKS" && string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
            {
                //Force ES because is required set ES if mode books
                Debug.LogWarning("<language> - Force ES");
                PlayerPrefs.SetString("LANGUAGE", "es");
                WelveLorInfo.instance.LANGUAGE_APP = "es";
                DataController.instance.SetLanguageByIsocode("es");
            }
            else
            {
                Debug.LogWarning("<language> - Set primary: " + primaryLang);
                PlayerPrefs.SetString("LANGUAGE", primaryLang);
                WelveLorInfo.instance.LANGUAGE_APP = primaryLang;
                DataController.instance.SetLanguageByIsocode(primaryLang);
            }
        }
        
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", System.StringComparison.OrdinalIgnoreCase))
        {
            SetLanguage("EN");
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            SetLanguage("ES");
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            SetLanguage("PT");
        }
        else
        {
            Debug.LogWarning("<language> - Review not set language from user, set provisional in " + DataController.appMode);
            primaryLang = "es";
            secondaryLang = "en";
            DataController.instance.parent.locale = primaryLang;
            DataController.instance.parent.locale2 = secondaryLang;
            SetLanguage("ES");
        }
        SetLanguagesUserInWindows();
    }

    public void DisplayLanguages()
    {
        if (displayLanguages)
        {
            windowsLanguages.SetActive(true);
            displayLanguages = false;
        }
        else
        {
            StartCoroutine(HideLanguages());
        }

    }

    IEnumerator HideLanguages()
    {
        yield return new WaitForSeconds(0.5f);
        windowsLanguages.SetActive(false);
        displayLanguages = true;
    }

    public void SetLanguageByButton(string lang)
    {
        DataController.instance.ANA.LogLanguageSelected(lang);
        SetLanguage(lang);
    }

    void SetLanguagesUser()
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            primaryLang = DataController.instance.parent.locale;
            secondaryLang = DataController.instance.parent.locale2;
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            primaryLang = DataController.instance.schoolUniqueAccount.locale;
            secondaryLang = DataController.instance.schoolUniqueAccount.locale2;
        }
    }

    public void SetLanguagesUserInWindows()
    {
        Debug.Log("<ui><language> - SetLanguagesUserInWindows() - PL: " + primaryLang + " - SL: " + secondaryLang);
        SetImageFlags();
        SetTextLanguageInFlags();
    }

    //Languages flags
    void SetImageFlags()
    {
        flagPrimaryLang.sprite =  GetFlagByIsocode(primaryLang);
        flagSecondaryLang.sprite = GetFlagByIsocode(secondaryLang);
    }

    void SetTextLanguageInFlags()
    {
        textPrimaryLang.text = GetTextLanguageByIsocode(primaryLang);
        textSecondaryLang.text = GetTextLanguageByIsocode(secondaryLang);
    }

    Sprite GetFlagByIsocode(string isocode)
    {
        switch (isocode)
        {
            case "es":
                return flagSpritesLanguage[0];
            case "en":
                return flagSpritesLanguage[1];
            case "pt":
                return flagSpritesLanguage[2];
            default:
                return null;
        }
    }

    string GetTextLanguageByIsocode(string isocode)
    {
        switch (isocode)
        {
            case "es":
                return DataController.instance.GetTextUI("ui_spanish");
            case "en":
                return DataController.instance.GetTextUI("ui_english");
            case "pt":
                return DataController.instance.GetTextUI("ui_portuguese");
        }
        return "";
    }

    public void SetPrimaryLanguage()
    {
        SetLanguagesUser();
        SetLanguage(primaryLang);
        ChallengeController.instance.LoadMainScene();
    }

    public void SetSecondaryLanguage()
    {
        SetLanguagesUser();
        SetLanguage(secondaryLang);
        ChallengeController.instance.LoadMainScene();
    }

    public void SetLanguage(string lang)
    {
        if (!string.IsNullOrEmpty(lang))
        {
            Debug.Log("<language> = SetLanguage() : - " + lang + " = PL: " + primaryLang + " - SL: " + secondaryLang);
            DataController.instance.SetLanguage(DataController.instance.GetLanguageEnumByIsocode(lang));

            if (string.Equals(primaryLang, lang, System.StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log("<language> - PRIMARY " + lang);
                textPrimaryLang.color = greenWelveLor;
                textSecondaryLang.color = Color.black;
                flagBorderPrimaryLang.SetActive(true);
                flagBorderSecondaryLang.SetActive(false);
            }
            else if (string.Equals(secondaryLang, lang, System.StringComparison.OrdinalIgnoreCase))
            {
                Debug.Log("<language> - SECONDARY " + lang);

                textSecondaryLang.color = greenWelveLor;
                textPrimaryLang.color = Color.black;
                flagBorderSecondaryLang.SetActive(true);
                flagBorderPrimaryLang.SetActive(false);
            }

            PlayerPrefs.SetString("LANGUAGE", lang);
            if (WelveLorInfo.instance != null)
                WelveLorInfo.instance.LANGUAGE_APP = lang;

            //Texts windows language
            SetTextLanguageInFlags();

            WelveLorInfo.instance.SetDictionariesExperiences();
            if (string.Equals(lang, "EN", System.StringComparison.OrdinalIgnoreCase))
            {
                HideNN();
            }
            
            if (string.Equals(lang, "ES", System.StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrEmpty(PleIQDataTrackable.trackableFound))
                {
                    if (PleIQDataTrackable.trackableFound.Length > 0)
                    {
                        if (PleIQDataTrackable.trackableFound[PleIQDataTrackable.trackableFound.Length - 1] == 'n')
                        {
                            if (!PleIQDataTrackable.trackableFound.Contains("companion"))
                            {
                                if (PleIQTrackableEventHandler.isTracking)
                                {
                                    DisplayNN();
                                }
                            }
                        }
                    }
                }
            }

            if (PleIQTrackableEventHandler.isTracking)
            {
                if (PleIQDataTrackable.displayExpNN)
                {
                    ChangeExperienceEN();
                    PleIQDataTrackable.displayExpNN = false;
                } else
                {
                    if (!string.IsNullOrEmpty(PleIQDataTrackable.trackableFound))
                    {
                        if (!PleIQDataTrackable.trackableFound.Contains("companion"))
                        {
                            var child = WelveLorGeneration.experience.transform.Find("Text");
                            if (child != null)
                            {
                                Destroy(child.gameObject);
                            }
                            WelveLorGeneration gen = WelveLorGeneration.experience.GetComponent<WelveLorGeneration>();
                            Letter parse = gen.letterScript;
                            if (parse != null)
                            {
                                parse.SetWord(parse.wordFrom); 
                                gen.iteration = 1;
                                gen.continueWord = true;
                                gen.wordFinish = false;
                                gen.AddText3D(WelveLorGeneration.experience.gameObject, parse.cha, parse.sub, true, true, false, parse, null, false, true);

                                if (PleIQDataTrackable.trackableFound.Contains("number"))
                                {
                                    GameObject exp = GameObject.Find(PleIQTrackableEventHandler.experience.name);
                                    Number number = exp.GetComponent<Number>();
                                    number.ChangeLanguageSoundsNumber(exp);
                                }
                            }
                        }
                    }
                }
            }

            //NOTIFY CHANGE LANG FOR OTHER EXPERIENCES
            if (lastLang.Equals(WelveLorInfo.instance.LANGUAGE_APP))
            {
                WelveLorInfo.langChanged = false;
            }
            else
            {
                lastLang = WelveLorInfo.instance.LANGUAGE_APP;
                WelveLorInfo.langChanged = true;
            }
        }
        else
        {
            Debug.LogError("<language> - Lang NULL");
        }
        StartCoroutine(HideLanguages());
    }

    private string lastLang = "";

    #endregion

    #region Sounds

    private void ReviewSoundBackgroud()
    {
        if (WelveLorInfo.instance.SOUND_BACKGROUND_APP)
        {
            SetSoundBackground(true);
        }
        else
        {
            SetSoundBackground(false);
        }
    }

    public void ChangeSoundBackground()
    {
        if (WelveLorInfo.instance.SOUND_BACKGROUND_APP)
        {
            DataController.instance.ANA.LogButtonTouch("disable_sound");
            DisableSoundBackground();
        }
        else
        {
            DataController.instance.ANA.LogButtonTouch("enable_sound");
            EnableSoundBackground();
        }
    }

    public void SetSoundBackground(bool resp)
    {
        if (resp)
        {
            EnableSoundBackground();
        }
        else
        {
            DisableSoundBackground();
        }
    }

    private void EnableSoundBackground()
    {
        Sprite sprite = Resources.Load<Sprite>("UI/ui_icon_sound_switcher_on");

        btSwitchSound.image.sprite = sprite;
        btSwitchSoundCX.image.sprite = sprite;
        WelveLorInfo.instance.SOUND_BACKGROUND_APP = true;
        PlayerPrefs.SetInt("SOUND_BACKGROUND", 1);
        backgroundSound.Play();
    }

    private void DisableSoundBackground()
    {
        Sprite sprite = Resources.Load<Sprite>("UI/ui_icon_sound_switcher_off");

        btSwitchSound.image.sprite = sprite;
        btSwitchSoundCX.image.sprite = sprite;
        WelveLorInfo.instance.SOUND_BACKGROUND_APP = false;
        PlayerPrefs.SetInt("SOUND_BACKGROUND", 2);
        backgroundSound.Stop();
    }


    #endregion

    #region Store

    public void OpenStore()
    {
        Instantiate(Resources.Load("Prefabs/Challenges/CanvasStoreView"));
    }

    #endregion

    #region Experiences

    public void DisplayNN()
    {
        if (!PleIQDataTrackable.displayExpNN)
        {
            myImage = Resources.Load<Sprite>("UI/switch_letter_nn_button_square");
            btSwitchNN.image.sprite = myImage;
        }
        btSwitchNN.gameObject.SetActive(true);
    }

    public void HideNN()
    {
        btSwitchNN.gameObject.SetActive(false);
    }

    public void ChangeExperience()
    {
        if (PleIQTrackableEventHandler.isTracking)
        {
            if (PleIQDataTrackable.displayExpNN)
            {
                myImage = Resources.Load<Sprite>("UI/switch_letter_nn_button_square");
                btSwitchNN.image.sprite = myImage;
                PleIQDataTrackable.displayExpNN = false;
            }
            else
            {
                myImage = Resources.Load<Sprite>("UI/switch_letter_n_button_square");
                btSwitchNN.image.sprite = myImage;
                PleIQDataTrackable.displayExpNN = true;
            }

            GameObject exp = WelveLorGeneration.experience.transform.gameObject;

            if (PleIQDataTrackable.displayExpNN)
            {
                Destroy(exp.GetComponent<Letter_N>());
                Destroy(exp.transform.Find("Environment").gameObject);
            }
            else
            {
                Destroy(exp.GetComponent<Letter_NN>());
                Destroy(exp.transform.Find("Environment").gameObject);
            }
            Destroy(exp.transform.Find("Text").gameObject);
            Destroy(exp.transform.Find("Character").gameObject);

            WelveLorGeneration gen = exp.GetComponent<WelveLorGeneration>();
            gen.wordFinish = false;
            gen.iteration = 1;
            gen.aux = 1;

            if (PleIQDataTrackable.displayExpNN)
            {
                AddNNanduExp(gen, WelveLorGeneration.experience);
            }
            else
            {
                AddNestExp(gen, WelveLorGeneration.experience);
            }
        }
    }

    public void ChangeExperienceEN()
    {
        if (PleIQTrackableEventHandler.isTracking)
        {

            GameObject exp = WelveLorGeneration.experience.transform.gameObject;

            Destroy(exp.GetComponent<Letter_NN>());
            Destroy(exp.transform.Find("Text").gameObject);
            Destroy(exp.transform.Find("Character").gameObject);
            Destroy(exp.transform.Find("Environment").gameObject);

            WelveLorGeneration gen = exp.GetComponent<WelveLorGeneration>();
            gen.wordFinish = false;
            gen.iteration = 1;
            gen.aux = 1;
            AddNestExp(gen, WelveLorGeneration.experience);
        }

    }

    public void AddNestExp(WelveLorGeneration gen, GameObject obj)
    {
        DestroyChilds(obj);

        PleIQDataTrackable.AddExpFromBundle("nest",
            obj,
            gen,
            new string[] { "env/nest_environment", "obj/names/*/nest", "obj/prefabs/nest_nest_body", "obj/prefabs/nest_chicken_01", "obj/prefabs/nest_chicken_02", "obj/prefabs/nest_chicken_03" });
    }

    public void AddNNanduExp(WelveLorGeneration gen, GameObject obj)
    {
        DestroyChilds(obj);


        PleIQDataTrackable.AddExpFromBundle("nnandu",
            obj,
            gen);
    }

    #endregion

    #region Intelligence

    public static GameObject companionHubInterIntra;
    public static bool intraSet;
    public static bool interSet;

    public void DisplayButtonsInterIntra()
    {
        ShowButtonsInterIntra(true);
    }

    public void ShowButtonsInterIntra(bool s)
    {
        btSwitchInter.SetActive(s);
        btSwitchIntra.SetActive(s);
    }

    public void SetExperienceIntra()
    {
        if (PleIQTrackableEventHandler.isTracking)
        {
            DataController.instance.ANA.LogButtonTouch("set_exp_intra");
            intraSet = true;
            interSet = false;
            PleIQDataTrackable.displayExpInter = true;
            CleanObjectsInterIntra(INTELLIGENCE.INTRA);
        }
    }

    public void SetExperienceInter()
    {
        if (PleIQTrackableEventHandler.isTracking)
        {
            DataController.instance.ANA.LogButtonTouch("set_exp_inter");
            intraSet = false;
            interSet = true;
            PleIQDataTrackable.displayExpInter = false;
            CleanObjectsInterIntra(INTELLIGENCE.INTER);
        }
    }

    void CleanObjectsInterIntra(INTELLIGENCE inte)
    {
        Destroy(companionHubInterIntra.GetComponent<Companion_Cube>());
        if (companionHubInterIntra.transform.childCount > 0)
        {
            Destroy(companionHubInterIntra.transform.Find("Character").gameObject);
            Destroy(companionHubInterIntra.transform.Find("Hub(Clone)").gameObject);
            if (companionHubInterIntra.transform != null)
            {
                if (companionHubInterIntra.transform.Find("Mirror(Clone)"))
                {
                    GameObject auxMirror = companionHubInterIntra.transform.Find("Mirror(Clone)").gameObject;
                    if (auxMirror != null)
                    {
                        Destroy(auxMirror);
                    }
                }
            }
        }
        PleIQDataTrackable.AddCompanion(companionHubInterIntra.GetComponent<WelveLorGeneration>(), companionHubInterIntra, inte, false, inte.ToString(), "", false);
    }

    #endregion

    #region Windows Menu

    public void DisplayWindowsAccessMenu()
    {
        if (!DataController.instance.InTrialdMode())
        {
            UIViewsController.instance.OnlyHideMsgBarAR();
            focusButtonsParentsSection.Disable();
            WelveLorInfo.accessWindowsMode = ACCESS_WINDOWS_MODE.Menu;

            DataController.instance.ANA.LogScreenFB("parents_area");
            StopCameraTracking(true, false);
            uIWindowsAccess.SetTextLanguage();
            testAccessMenu.SetInitialProcess();
            TurnOnCanvasGroup(canvasGroupUITestAccessMenu);
        }
    }

    public void DisplayMenu()
    {
        DataController.instance.ANA.LogScreen("menu");
        UIMenuWindows.opened = true;
        StopCameraMainTracking();
        TurnOffCanvasGroup(canvasGroupUIInterface);
        menuWindows.SetInitialProcess();
        TurnOnCanvasGroup(canvasGroupUIMenu);
        UIPointSelectorModeAR.lastMode = DataController.ARDisplay;
    }

    public void StopCameraTracking(bool onlyTracking = true, bool pauseTimePlayed = false)
    {
        Debug.Log("<camera><tracking> - StopCameraTracking()");
        PleIQReviewLogs.stopTimer = true;
        PleIQReminderPlayTracking.beginPlayReminder = false;
        PleIQReminderPlayTracking.donePlayReminder = true;
        if (WelveLorInfo.instance != null)
        {
            if (onlyTracking)
            {
                WelveLorInfo.instance.ActiveTracker(false);
            }
            else
            {
                WelveLorInfo.ActiveCamera(false, vuforiaBehaviour, lightsCamera);
            }
        }
        if (pauseTimePlayed)
        {
            DataController.instance.TIMER.Stop();
        }
    }

    public void StopCameraMainTracking()
    {
        Debug.Log("<camera><tracking> - StopCameraMainTracking()");
        PleIQReviewLogs.stopTimer = true;
        PleIQReminderPlayTracking.beginPlayReminder = false;
        PleIQReminderPlayTracking.donePlayReminder = true;
        if (DataController.instance.InTrialdMode())
        {
            PleIQRemindersTracking.beginPlayReminder = false;
            PleIQRemindersTracking.donePlayReminder = true;
        }
        TurnOffCanvasGroup(canvasGroupUIInterface);
        WelveLorInfo.instance.ActiveTracker(false);
        DataController.instance.TIMER.Stop();
    }

    IEnumerator CameraOff()
    {
        WelveLorInfo.ActiveCamera(false);
        yield return null;
    }

    public void RestartCameraTracking()
    {
        Debug.Log("<tracking> - RestartCameraTracking()");
        PleIQReminderPlayTracking.beginPlayReminder = true;
        PleIQReviewLogs.ResetCounterReviewInternet();
        DataController.instance.TIMER.Play();
        WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
    }

    public void HideWindowsTestAccess()
    {
        ReviewFocusActivation();
        if (WelveLorInfo.instance != null)
        {
            WelveLorInfo.instance.ActiveTracker(true);
        }
        PleIQReminderPlayTracking.observingUI = false;
        PleIQReminderPlayTracking.beginPlayReminder = true;
        DataController.instance.TIMER.Play();
        TurnOffCanvasGroup(canvasGroupUITestAccessMenu);
    }

    public void DisplayWindowsAccessPlayMore()
    {
        if (!DataController.instance.InTrialdMode())
        {
            UIViewsController.instance.OnlyHideMsgBarAR();
            WelveLorInfo.accessWindowsMode = ACCESS_WINDOWS_MODE.PlayMore;
            
            DataController.instance.ANA.LogScreenFB("approve_more_time");
            if (WelveLorInfo.instance != null)
                WelveLorInfo.instance.ActiveTracker(false);
            PleIQReminderPlayTracking.observingUI = true;
            DataController.instance.TIMER.Stop();
            uIWindowsAccess.SetTextLanguage();
            testAccessMenu.SetInitialProcess();
            TurnOnCanvasGroup(canvasGroupUITestAccessMenu);
        }
    }

    #endregion

    #region Play More

    public void AprovedPlayMore()
    {
        Debug.Log("<time><break> - AprovedPlayMore()");
        DisplayWindowsAccessPlayMore();
    }

    #endregion
    
    #region Buttons bar

    [Header("BAR BUTTONS")]
    public GameObject barWelveLor;
    public GameObject barSmartBook;

    public Image iconSprite;
    public Sprite iconBook;
    public Sprite iconCalbenix;

    public void SetBarButtons()
    {
        if (DataController.appMode == APPMODE.COMPLETED)
        {
            if (DataController.appType.Equals(APPTYPE.WELVELOR))
            {
                barWelveLor.SetActive(true);
                barSmartBook.SetActive(false);
            }
            else
            {
                barWelveLor.SetActive(false);
                barSmartBook.SetActive(true);
                SetIconShelfBar();
            }
        }
        else
        {
            barWelveLor.SetActive(false);
            barSmartBook.SetActive(true);
            SetIconShelfBar();
        }
    }

    void SetIconShelfBar()
    {
        if (DataController.appType.Equals(APPTYPE.CALBENIX))
        {
            iconSprite.sprite = iconCalbenix;
        }
        else if (DataController.appType.Equals(APPTYPE.CX))
        {
            iconSprite.sprite = iconBook;
        }
    }
    #endregion

    #region AR Camera
    [Header("CAMERA")] 
    public VuforiaBehaviour vuforiaBehaviour;
    public GameObject lightsCamera; 
    #endregion

    [HideInInspector] public bool displayedShelf;
    [HideInInspector] public bool reload;

    //To re load scene
    public void ReloadProblemCamera()
    {
        ChallengeController.instance.LoadMainScene();
    }

    #region Switch AR Mode

    public void EnableSwichtMode()
    {
        Debug.Log("<ar><mode><ui> - EnableSwichtMode()");
        if (!DataController.instance.InTrialdMode())
        {
            if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes())
            {
                swichModeAR.ShowButtonModeAR();
            }
            else
            {
                if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveProductsCalbenix())
                {
                    if (DataController.ARDisplay != ARDISPLAY.BOOKS)
                    {
                        swichModeAR.ShowButtonModeAR();
                    }
                }
                else
                {
                    if (DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
                    {
                        swichModeAR.ShowButtonModeAR();
                    }
                    else
                    {
                        swichModeAR.HideButtonModeAR();
                    }
                }
            }
        }
    }

    public void EnableModeCalbenix()
    {
        Debug.Log("<calbenix><mode><license> - EnableModeCalbenix()");
        PlayerPrefs.SetString("SELECTED_MODE_APP", APPTYPE.CALBENIX.ToString());
        DataController.appType = APPTYPE.CALBENIX;
        reload = false;
        DataController.ARDisplay = ARDISPLAY.CALBENIX;

        if (!DataController.instance.InTrialdMode())
        {
            if (!string.Equals(DataController.lang.ToString(), "ES", System.StringComparison.OrdinalIgnoreCase))
            {
                UIViewsController.instance.DisplayBarAdviceMsg(DataController.instance.GetTextUI("ui_advice_only_es"), true, true, 0);
                SetLanguage("ES");
                menuWindows.DetectLanguage();
                reload = true;
            }
        }

        PlayerPrefs.SetString("MODE_AR", "CALBENIX");
        DataController.instance.ANA.LogModeARSelected("calbenix");
        string text_header = "";
        string text_product = "";
        if (DataController.calbenixMode == ARTELMODE.ABLO1)
        {
            text_header = DataController.instance.GetTextUI("ui_calbenix_scan_symbol_package_ablo1");
            text_product = DataController.instance.GetTextUI("calbenix_product_" + PlayerPrefs.GetString("MODE_CALBENIX_SECONDARY").ToLower());
        }
        else
        {
            text_header = DataController.instance.GetTextUI("ui_calbenix_scan_symbol_package");
            text_product = DataController.instance.GetTextUI("calbenix_product_" + DataController.calbenixMode.ToString().ToLower());
        }

        if (DataController.calbenixMode == ARTELMODE.ADIV1)
        {
            ShowButtonShelfPetSelection(true);
        }
        else
        {
            ShowButtonShelfPetSelection(false);
        }

        if (DataController.calbenixMode != ARTELMODE.ADIV1)
        {
            reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix(text_header + " " + text_product, null, DataController.calbenixMode);
        }
        else
        {
            if (PlayerPrefs.GetInt("FIRST_TIME_ADIV1") == 0 )
            {
                reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix(DataController.instance.GetTextUI("ui_calbenix_scan_symbol_adiv1_cover"), null, ARTELMODE.NULL);
            }
            else if (UIGridShelfPetsSelection.needScanPet)
            {
                reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix(DataController.instance.GetTextUI("ui_calbenix_scan_symbol_adiv1_cover"), null, ARTELMODE.NULL);
            }
            else
            {
                reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix(DataController.instance.GetTextUI("ui_calbenix_scan_symbol_adiv1_inside"), null, ARTELMODE.ADIV1);
            }
        }

        SetBarButtons();
        if (reload)
        {
            ChallengeController.instance.LoadMainScene();
        }
        else
        {
            if (DataController.calbenixMode == ARTELMODE.NULL && !UIPointSelectorModeAR.fromSelectorModeARSection)
            {
                //From splash
                Debug.Log("<mode><ar> - Open shelf, without calbenix mode");
                TouchOpenShelf();
            }
            else if (DataController.calbenixMode == ARTELMODE.NULL && UIPointSelectorModeAR.fromSelectorModeARSection)
            {
                Debug.Log("<mode><ar> - From parent section, without calbenix mode");
            }
            else
            {
                //From admin UI editor
                Debug.Log("<mode><ar> - From Main swich mode/Parent section, with calbenix mode");
                PleIQARController.needSetTrackables = true;
            }
        }

        UIPointSelectorModeAR.fromSelectorModeARSection = false;
    }

    public void EnableModeBook(bool fromBookSelected = false)
    {
        Debug.Log("<mode><trial><license> - UIController - EnableModeBook()");
        PlayerPrefs.SetString("SELECTED_MODE_APP", APPTYPE.CX.ToString());
        DataController.appType = APPTYPE.CX;
        UIGridShelfPetsSelection.needScanPet = false;
        reload = false;
        DataController.ARDisplay = ARDISPLAY.BOOKS;

        if (!DataController.instance.InTrialdMode())
        {
            if (!string.Equals(DataController.lang.ToString(), "ES", System.StringComparison.OrdinalIgnoreCase))
            {
                UIViewsController.instance.DisplayBarAdviceMsg(DataController.instance.GetTextUI("ui_advice_only_es"), true, true, 0);
                SetLanguage("ES");
                menuWindows.DetectLanguage();
                reload = true;
            }
        }

        PlayerPrefs.SetString("MODE_AR", "BOOKS");
        DataController.instance.ANA.LogModeARSelected("cx");
        reminderTracking.scriptVisualReminder.SetBook();
        if (DataController.instance.IsASchool())
        {
            swichModeAR.EnableIconCube();
        }
        else
        {
            SetOtherIconSwichModeAR();
        }
        SetBarButtons();

        if (reload)
        {
            ChallengeController.instance.LoadMainScene();
        }
        else
        {
            if (DataController.cxMode == CXMODE.NULL && !UIPointSelectorModeAR.fromSelectorModeARSection)
            {
                //From splash
                Debug.Log("<mode><ar> - Open shelf, without cx mode");
                TouchOpenShelf();
            }
            else if (DataController.cxMode == CXMODE.NULL && UIPointSelectorModeAR.fromSelectorModeARSection)
            {
                Debug.Log("<mode><ar> - From parent section, without cx mode");
            }
            else
            {
                //From admin UI editor
                Debug.Log("<mode><ar> - From Main swich mode/Parent section, with cx mode");
                if (!fromBookSelected)
                {
                    PleIQARController.needSetTrackables = true;
                }
            }
        }

        UIPointSelectorModeAR.fromSelectorModeARSection = false;
    }

    public void EnableModeTelteren()
    {
        Debug.Log("<mode><trial><license> - UIController - EnableModeTelteren()");
        PlayerPrefs.SetString("SELECTED_MODE_APP", APPTYPE.AFLA.ToString());
        DataController.appType = APPTYPE.AFLA;
        DataController.ARDisplay = ARDISPLAY.CUBES;
        reminderTracking.scriptVisualReminder.SetAflatoun();

    }

    public void EnableModeCube()
    {
        Debug.Log("<mode><trial><license> - UIController - EnableModeCube()");
        PlayerPrefs.SetString("SELECTED_MODE_APP", APPTYPE.WELVELOR.ToString());
        DataController.appType = APPTYPE.WELVELOR;
        UIGridShelfPetsSelection.needScanPet = false;
        DataController.ARDisplay = ARDISPLAY.CUBES;
        PlayerPrefs.SetString("MODE_AR", "CUBES");
        DataController.instance.ANA.LogModeARSelected("standard");
        ReviewLanguage();
        menuWindows.DetectLanguage();
        reminderTracking.scriptVisualReminder.SetCube();
        PleIQARController.needSetTrackables = true;

        if (DataController.instance.IsASchool())
        {
            swichModeAR.EnableIconBooks();
        }
        else
        {
            SetOtherIconSwichModeAR();
        }
        SetBarButtons();
    }

    void SetOtherIconSwichModeAR()
    {
        if (!DataController.instance.InTrialdMode())
        {
            Debug.LogWarning("<ar><mode><ui> - SetOtherIconSwichModeAR() " + DataController.instance.HavePleIQCubesByCodes() + " " + DataController.instance.HaveCXCodes()+ " " + DataController.instance.HaveProductsCalbenix());
            if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
            {
                if (DataController.appType.Equals(APPTYPE.WELVELOR))
                {
                    swichModeAR.EnableIconCube();
                }
                else if (DataController.appType.Equals(APPTYPE.CX))
                {
                    swichModeAR.EnableIconBooks();
                }
                else if (DataController.appType.Equals(APPTYPE.CALBENIX))
                {
                    swichModeAR.EnableIconCalbenix();
                }
            }
            else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes())
            {
                if (DataController.appType.Equals(APPTYPE.WELVELOR))
                {
                    swichModeAR.EnableIconBooks();
                }
                else if (DataController.appType.Equals(APPTYPE.CX))
                {
                    swichModeAR.EnableIconCube();
                }
            }
            else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveProductsCalbenix())
            {
                if (DataController.appType.Equals(APPTYPE.WELVELOR))
                {
                    swichModeAR.EnableIconCalbenix();
                }
                else if (DataController.appType.Equals(APPTYPE.CALBENIX))
                {
                    swichModeAR.EnableIconCube();
                }
            }
            else if (DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
            {
                if (DataController.appType.Equals(APPTYPE.CX))
                {
                    swichModeAR.EnableIconCalbenix();
                }
                else if (DataController.appType.Equals(APPTYPE.CALBENIX))
                {
                    swichModeAR.EnableIconBooks();
                }
            }
        }

    }
    #endregion

    public void TouchButtonAvatarName()
    {
        if (DataController.instance.InTrialdMode())
        {
            uIWindowsAccessActivities.ShowWindowsAccessActivities(3);
        }
    }

    public void ShowUIInterface()
    {
        TurnOnCanvasGroup(canvasGroupUIInterface);
    }
    
    public void HideUIInterface()
    {
        TurnOffCanvasGroup(canvasGroupUIInterface);
    }

    #region Calbenix
    [Header("CALBENIX PETS")]
    public UIGridShelfPetsSelection gridCalbenixPetSelection;
    public CanvasGroup canvasGroupShelfPetSelection;
    public GameObject buttoShelfPetSelection;
    
    public void TouchButtonPetsSelection()
    {
        Debug.Log("<ui><grid><calbenix> - TouchButtonPetsSelection()");
        DisplayShelfPetsSelection();
    }

    public void DisplayShelfPetsSelection()
    {
        Debug.Log("<ui><grid><calbenix> - DisplayShelfPetsSelection()");
        UIGridShelf.touched = false;
        UIGridShelfPetsSelection.opened = true;
        PleIQReminderPlayTracking.StopReminderByObservingUI();
        ShowShelf(true);
        ShowShelfProducts(false);
        ShowShelfPetsSelection(true);
        gridCalbenixPetSelection.BuildGridPetsSelection();
    }

    public void ShowShelfPetsSelection(bool s)
    {
        if (s)
        {
            if (!gridCalbenixPetSelection.gameObject.activeInHierarchy)
            {
                gridCalbenixPetSelection.gameObject.SetActive(true);
            }
        }
        if (s)
        {
            TurnOnCanvasGroup(canvasGroupShelfPetSelection);
            displayedShelf = true;
        }
        else
        {
            TurnOffCanvasGroup(canvasGroupShelfPetSelection);
            displayedShelf = false;
        }
    }

    public void ShowButtonShelfPetSelection(bool b)
    {
        buttoShelfPetSelection.SetActive(b);
    }

    public void ShowButtonsBottomInARView(bool s)
    {
        Debug.Log("<ar><tracking><calbenix> - HideButtonsBottomInARView " + s.ToString());
        contButtonsBottomLeft.SetActive(s);
        contButtonsBottomRight.SetActive(s);
    }
    #endregion
}
