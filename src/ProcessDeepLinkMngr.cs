using System;
using UnityEngine;

/// <summary>
/// Receives the link the app was opened with, or one opened while it runs, and keeps what it says
/// for the screens that act on it. An open-book link carries the query keys email, name, book,
/// code, marker and child (e.g. ...?email=ana@mail.example&amp;book=bn3&amp;child=Tomas). The Login
/// scene (OnboardingLoginSignUp.ProcessDeeplinkCX) prefills login or sign-up from it, and the Main
/// scene (UIController.SelectBookFromDeepLink) opens the book. A link arriving while one of them is
/// shown is handed to it at once. It lives on its own object across scenes.
/// </summary>
public class ProcessDeepLinkMngr : Singleton<ProcessDeepLinkMngr>
{
    public bool openFromDeeplink = false;
    public ENTRY_DEEPLINK entryDeeplink = ENTRY_DEEPLINK._NULL;
    public DeeplinkOpenbookHandler openbookHandler = new DeeplinkOpenbookHandler();
    public bool completedOpenBookHandler = false;
    public ActivitiesHubsTrackables activitiesHubsTrackables;

    protected override void Awake()
    {
        base.Awake();
        if (instance != this)
            return;

        activitiesHubsTrackables = GetComponent<ActivitiesHubsTrackables>();
        if (activitiesHubsTrackables == null)
            activitiesHubsTrackables = gameObject.AddComponent<ActivitiesHubsTrackables>();

        Application.deepLinkActivated += OnDeepLinkActivated;
        if (!string.IsNullOrEmpty(Application.absoluteURL))
            OnDeepLinkActivated(Application.absoluteURL);
    }

    void OnDestroy()
    {
        if (instance == this)
            Application.deepLinkActivated -= OnDeepLinkActivated;
    }

    void OnDeepLinkActivated(string url)
    {
        Debug.Log("<deeplink> - OnDeepLinkActivated() " + url);
        DeeplinkOpenbookHandler handler = new DeeplinkOpenbookHandler();
        int q = url.IndexOf('?');
        if (q < 0)
            return;

        foreach (string pair in url.Substring(q + 1).Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq <= 0)
                continue;
            string key = pair.Substring(0, eq);
            string value = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            switch (key)
            {
                case "email": handler.email = value; break;
                case "name": handler.name = value; break;
                case "book": handler.book = value.ToLower(); break;
                case "code": handler.code = value; break;
                case "marker": handler.marker = value; break;
                case "child": handler.child = value; break;
            }
        }

        // Only the open-book link is known; anything else leaves the current state as it was.
        if (string.IsNullOrEmpty(handler.book))
            return;

        handler.name = handler.name ?? "";
        handler.ProcessName();
        openbookHandler = handler;
        entryDeeplink = ENTRY_DEEPLINK.OPEN_BOOK;
        completedOpenBookHandler = false;
        openFromDeeplink = true;

        OnboardingLoginSignUp login = FindObjectOfType<OnboardingLoginSignUp>();
        if (login != null)
        {
            if (WelveLorInfo.CheckInternetFast(false, true))
                login.ProcessDeeplinkCX();
            else
                UIViewsController.instance.PlayNeedInternet();
            return;
        }

        UIController ui = FindObjectOfType<UIController>();
        if (ui != null)
            ui.DisplayShelfProductsCX();
    }
}
