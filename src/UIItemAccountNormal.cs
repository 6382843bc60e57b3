/*
 * Drives a single-action account-menu row whose text is hidden while its rect is not fully visible
 * and shown once it is. TouchButton plays the touch effect when menuAccount is set, then
 * dispatches on typeItem to open windows through UIViewsController, instantiate content canvases,
 * load scenes, open web pages, or run the sync and logout flows. Network actions check
 * connectivity through WelveLorInfo first and fall back to the menu's need-internet feedback.
 * Logout is a chain of coroutines: connectivity check, report lock, logout request, then cleanup
 * on success and release of the lock for every response.
 */
using UnityEngine;

public class UIItemAccountNormal : UIItemAccount
{
    [HideInInspector] public TYPE_FUCTION_ACCOUT typeItem;

    private bool needRefresh = false;
    private bool hided = false;
    private bool firstTime = true;

    RectTransform rect;

    public GameObject adviceExpired;

    /// <summary>
    /// Same visibility flip as the other rows, applied to text only: hided holds the current state
    /// and Hide(hided) inverts it, at most once per frame.
    /// </summary>
    void Update()
    {
        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        if (rect.IsFullyVisibleFrom(null))
        {
            if (hided == true)
            {
                needRefresh = true;
            }
            else
            {
                if (firstTime == true)
                {
                    ShowText(true);
                    firstTime = false;
                }
            }
        }
        else
        {
            if (hided == false)
            {
                needRefresh = true;
            }
        }

        if (needRefresh == true)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    private void Hide(bool h)
    {
        ShowText(h);
        hided = !hided;
    }

    private void ShowText(bool h)
    {
        if (text != null)
        {
            text.gameObject.SetActive(h);
        }
    }

    public void TouchButton()
    {
        // Only the effect is guarded; the CONTENT, RATE_APP and LICENSE cases read menuAccount
        // directly and need it set.
        if(menuAccount != null)
        {
            menuAccount.PlayTouchEffect();
        }

        // typeItem values without a case do nothing beyond the touch effect.
        switch (typeItem)
        {
            case TYPE_FUCTION_ACCOUT.CONTENT:
                {
                    WelveLorInfo.ActiveCamera(false);
                    Instantiate(menuAccount.canvasContentActivities);
                }
                break;
            case TYPE_FUCTION_ACCOUT.SYNCHRO:
                {
                    SynchronizeData();
                }
                break;
            case TYPE_FUCTION_ACCOUT.LANGUAGE:
                {
                    ShowLanguageWindows();
                }
                break;
            case TYPE_FUCTION_ACCOUT.COUNTRY:
                {
                    UIViewsController.instance.ShowWindowsCountrySelector();
                }
                break;
            case TYPE_FUCTION_ACCOUT.ROLE:
                {
                    UIViewsController.instance.ShowWindowsRoleSelector();
                }
                break;
            case TYPE_FUCTION_ACCOUT.LOGOUT:
                {
                    LogoutUser();
                }                
                break;
            case TYPE_FUCTION_ACCOUT.ELIMINATE:
                {
                    Debug.Log("<user> - Eliminate");
                    OpenURLEliminateAccount();
                }
                break;
            case TYPE_FUCTION_ACCOUT.FAQ:
                {
                    OpenFAQ();
                }
                break;
            case TYPE_FUCTION_ACCOUT.TUTORIAL:
                {
                    SeeTutorial();
                }
                break;
            case TYPE_FUCTION_ACCOUT.RATE_APP:
                {
                    // GetInt returns 0 for a missing key, so the rate window opens unless
                    // RATE_DISABLED is stored as exactly 1.
                    if(PlayerPrefs.GetInt("RATE_DISABLED") != 1)
                    {
                        menuAccount.menu.menuRatingSection.ShowWindowsRate();
                    }                   
                }
                break;
            case TYPE_FUCTION_ACCOUT.LICENSE:
                {
                    Instantiate(menuAccount.canvasContentLicense);
                }
                break;
            case TYPE_FUCTION_ACCOUT.NOTIFICATIONS:
                {
                    UIViewsController.instance.ShowWindowsNotifications();
                }
                break;
        }
    }

    /// <summary>
    /// The touch is logged before the network check, so it is recorded even offline. The deletion
    /// page gets DataController.lang as lower-case text, so a value printing as ES is sent as es.
    /// </summary>
    public void OpenURLEliminateAccount()
    {
        DataController.instance.ANA.LogButtonTouch("eliminate_account");

        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            Application.OpenURL("https://app.learnapp.example/delete?lang=" + DataController.lang.ToString().ToLower());
        }
        else
        {
            if (menuAccount != null)
            {
                menuAccount.menu.PlayNeedInternet();
            }
        }
    }

    public void SynchronizeData()
    {
        DataController.instance.ANA.LogButtonTouch("sync_up");

        if (WelveLorInfo.CheckInternetFast(true, true))
        {
            // haveSyncro is set before ProcessLogs runs, so it is already true while the logs are
            // processed.
            WelveLorInfo.haveSyncro = true;
            DataController.instance.ProcessLogs("FROM_MENU");
        }
        else
        {
            UIViewsController.instance.HideWindowsLoading();
            if (menuAccount != null)
            {
                menuAccount.menu.PlayNeedInternet();
            }
        }
    }

    public void ShowLanguageWindows()
    {
        UIViewsController.instance.ShowWindowsLangSelector();
    }

    public void LogoutUser()
    {      
        
        Debug.Log("<logout> - LogoutUser()");
        DataController.instance.ANA.LogButtonTouch("logout");
        // Every step runs as a coroutine on this component, so the chain stops if it is disabled
        // or its object destroyed. When offline nothing is locked and only the need-internet
        // feedback plays.
        StartCoroutine(WelveLorInfo.CheckInternetConnection(true, (isConnected) => {
            if (isConnected) {
                // The report lock is taken before the time is reported and the logout request
                // sent; the response callback releases it.
                StartCoroutine(DataController.instance.GetComponent<TimeTracker>().LockReport(() => {
                    if (DataController.instance.timeTracker != null)
                    {
                        DataController.instance.timeTracker.ReportTime();
                    }
                    System.Action<int> callback = delegate (int code)
                    {
                        // Code 0 is failure and 1 success; any other code skips both branches but
                        // still releases the report lock.
                        switch (code)
                        {
                            case 0:
                                {
                                    Debug.Log("<logout> - ERROR");
                                    UIViewsController.instance.HideWindowsLoading();
                                    if (menuAccount != null)
                                    {
                                        menuAccount.menu.PlayError();
                                    }
                                }
                                break;
                            case 1:
                                {
                                    Debug.Log("<logout> - GOOD");
                                    // File deletion starts as a coroutine and runs only until its
                                    // first yield, so the prefs cleanup and login scene load
                                    // follow right after without waiting for it.
                                    StartCoroutine(DataController.instance.DeleteAllFiles());
                                    UIViewsController.instance.HideWindowsLoading();
                                    DataController.instance.CleanPlayerPrefsLogout();
                                    ChallengeController.instance.LoadLoginSingUpScene();
                                    if (DataController.isEnabledFirebase)
                                    {
                                        FCM.instance.DisableNotifications(null);
                                    }

                                }
                                break;
                        }
                        // Runs for every response code, pairing with LockReport above.
                        DataController.instance.GetComponent<TimeTracker>().UnlockReport();
                    };

                    REST_Login rest = DataController.instance.restLogin;
                    UnityEngine.Networking.UnityWebRequest uwr = rest.DELETE_Logout_UWR();
                    StartCoroutine(rest.WaitForRequest_Logout_UWR(uwr, callback));
                }));
            } else  {
                if (menuAccount != null)
                {
                    menuAccount.menu.PlayNeedInternet();
                }
            }
        }));
    }

    /// <summary>
    /// Logs the touch before the tutorial scene load begins.
    /// </summary>
    public void SeeTutorial()
    {
        DataController.instance.ANA.LogButtonTouch("view_tutorial");

        ChallengeController.instance.LoadTutorialScene();
    }

    public void OpenFAQ()
    {
        // The comparison ignores case, so es or Es also select the Spanish page; any other value,
        // null included, falls through to the English page.
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            Application.OpenURL("https://learnapp.example/es/faq/");
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            Application.OpenURL("https://learnapp.example/pt/faq/");
        }
        else
        {
            Application.OpenURL("https://learnapp.example/en/faq/");
        }
    }

}
