// Progress, sync, play time and the parents' area, on a parent's device opened as the program opens it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A parent's device: a licensed account with one child on the server stand-in, logged in on the device by an earlier run.</summary>
public static class ParentDevice
{
    public static string Email, Token, ChildId;

    /// <summary>Signs the account up on the server (as another device would) and leaves on the device what its login left (in English unless told).</summary>
    public static void Saved(string name, bool roleAndCountry = true, string language = "EN")
    {
        Run.FreshDevice(name);
        Email = name + "-" + Guid.NewGuid().ToString("N") + "@mail.example";
        Token = (string)Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + Email +
            "\",\"password\":\"secret123\",\"password_confirmation\":\"secret123\",\"preferences\":{\"locale\":\"" + language.ToLower() + "\",\"locale2\":\"es\"}}}")["jwt"];
        Servers.Server.GrantLicence(Email, "pleiq_home", DateTime.Today.AddYears(1));
        var child = Run.Call("POST", "children", "{\"child\":{\"name\":\"Tomas\",\"age\":5,\"color\":\"blue\"}}", Token);
        ChildId = (string)child["id"];
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "user_info.json"),
            "{\"jwt\":\"" + Token + "\",\"email\":\"" + Email + "\",\"typeUser\":\"Parent\",\"locale\":\"" + language.ToLower() + "\",\"locale2\":\"es\",\"childrens\":[" + child.ToJsonString() + "]}");
        foreach (var pref in new[] { ("USER_TYPE", "PARENT"), ("MODE_APP", "COMPLETED"), ("LANGUAGE", language) }) PlayerPrefs.SetString(pref.Item1, pref.Item2);
        PlayerPrefs.SetInt("LOGED_USER", 1);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
        // The parent let the app use the camera, and chose a role and a country at sign-up.
        UnityEngine.Android.Permission.granted.Add(UnityEngine.Android.Permission.Camera);
        if (roleAndCountry) Run.Call("PUT", "parents/", "{\"parent\":{\"app_role\":\"representative_app\",\"app_country\":\"AR\"}}", Token);
    }

    /// <summary>Starts the app and runs it until Main is up and settled; gives the scenes loaded.</summary>
    public static List<string> Open()
    {
        var loaded = new List<string>();
        Host.SceneBuilder = n => { loaded.Add(n); Scenes.Build(n); };
        Scenes.Build(Scenes.First);
        Host.Frame();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && UI != null);
        Host.Run(30);
        return loaded;
    }

    public static UIController UI => UnityEngine.Object.FindObjectOfType<UIController>();

    /// <summary>Plays an attempt for the child on another device (the server stand-in keeps it).</summary>
    public static void AttemptElsewhere(string slug, int attempts, int success) =>
        Run.Call("POST", "challenge_attempts", "{\"child_id\":\"" + ChildId + "\",\"challenge_attempt\":{\"challenge_slug\":\"" + slug +
            "\",\"options_data\":[{\"card_slug\":\"U1\",\"options\":[{\"name\":\"q1\",\"attempts\":" + attempts + ",\"success\":" + success + "}]}]}}", Token);

    public static JsonNode Account => Run.Call("GET", "users/details", token: Token);
    public static JsonNode Child => Run.Call("GET", "children", token: Token).AsArray().First(c => (string)c["id"] == ChildId);

    /// <summary>The gate's options as they are shown; touching one is pressing it where it shows for that many seconds.</summary>
    public static UITestAccessOption[] GateOptions => UI.testAccessMenu.GetComponentsInChildren<UITestAccessOption>(true);

    public static void Touch(UITestAccessOption option, float seconds)
    {
        var trigger = option.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        var finger = Reach.Pointer(option);
        trigger.OnPointerDown(finger);
        Host.Run((int)(seconds / Host.FrameStep));
        trigger.OnPointerUp(finger);
        Host.Run(20);
    }

    /// <summary>The camera screen's gear, which opens the parental gate.</summary>
    public static UnityEngine.UI.Button Gear => UI.buttonMenu.GetComponent<UnityEngine.UI.Button>();

    /// <summary>Opens the parents' menu as a parent does: the gear, then holding the gate's right answer.</summary>
    public static void OpenMenu()
    {
        Gear.Tap();
        Touch(GateOptions.First(o => o.isCorrect), 2f);
    }

    /// <summary>Closes the parents' menu by its bar's close button.</summary>
    public static void CloseMenu() => UnityEngine.Object.FindObjectOfType<UIMenuBar>().transform.Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().Tap();

    /// <summary>The menu's account row for that function.</summary>
    public static UIItemAccountNormal Row(TYPE_FUCTION_ACCOUT function) =>
        UnityEngine.Object.FindObjectsOfType<UIItemAccountNormal>().First(r => r.typeItem == function);

    /// <summary>
    /// The child plays the letter cards to the end (Play.ToTheEnd with the letter cards' touches: one wrong card, then the
    /// right ones) and leaves by the completed screen for Main; gives whether a wrong card was touched. They open from their
    /// card in the catalogue, or in the trial, whose catalogue locks them (UIWindowsAccessActivities.cs:887-893), from the
    /// linguistic hub on the cube's face (HubGeneration.FillHubButtons), its button pressed through the camera. Offline, the
    /// device loses its network once they have come in (their bundles need it) and has it back in Main.
    /// </summary>
    public static bool PlayLetterCards(bool trial = false, bool offline = false)
    {
        var wrong = new System.Runtime.CompilerServices.StrongBox<bool>();
        Action open = trial ? () => Play.FromHub("LIN_VIS_1_Cards", "cube_01_companion") : !offline ? null : () =>
        {
            Play.OpenCard("LIN_VIS_1_Cards");
            Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_1_Cards", 30);
            Servers.Server.Unreachable = true;
        };
        try { Play.ToTheEnd("LIN_VIS_1_Cards", PlayedSyllablesTests.LetterCards(wrong), posts: !trial && !offline, open: open); }
        finally { Servers.Server.Unreachable = false; }
        Host.Run(30);
        return wrong.Value;
    }

    public static string ChildFile(string name, string child = null) =>
        Path.Combine(Application.persistentDataPath, child ?? ChildId, name + "_" + (child ?? ChildId) + ".json");

    /// <summary>The child's card scores on the server (the attempts posted).</summary>
    public static JsonArray Cards() => Run.Call("GET", "children/" + ChildId + "/achievement_card_scores/super", null, Token).AsArray();

    /// <summary>The slugs of the child's posted cards, in order.</summary>
    public static string[] Posted() => Cards().Select(c => (string)c["slug"]).OrderBy(s => s).ToArray();
}

public class ProgressSettingsTests
{
    // The gate asks a product; a wrong answer closes it and the menu stays shut, holding the right one opens the menu.
    [Fact]
    public void ParentalGateOpensTheMenuOnlyOnTheRightAnswer()
    {
        ParentDevice.Saved("gate");
        ParentDevice.Open();
        var ui = ParentDevice.UI;

        ParentDevice.Gear.Tap();
        var options = ParentDevice.GateOptions;
        Assert.Single(options, o => o.isCorrect);
        var question = ui.testAccessMenu.textQuestion.text.Split(' ');
        Assert.Equal(int.Parse(question[0]) * int.Parse(question[2]), int.Parse(options.Single(o => o.isCorrect).textOption.text));
        Assert.Equal(1, ui.canvasGroupUITestAccessMenu.alpha);
        ParentDevice.Touch(options.First(o => !o.isCorrect), 2f);
        Assert.Equal(0, ui.canvasGroupUITestAccessMenu.alpha);
        Assert.Equal(0, ui.canvasGroupUIMenu.alpha);

        ParentDevice.OpenMenu();
        Assert.Equal(0, ui.canvasGroupUIInterface.alpha);
        Assert.Equal(1, ui.canvasGroupUIMenu.alpha);
        Assert.True(UIMenuWindows.opened);
    }

    // Opening the progress section fetches the child's scores (here from an attempt played on another device meanwhile),
    // fills the intelligence bars with them and keeps them in the child's intelligence file.
    [Fact]
    public void ProgressSectionShowsTheChildsScores()
    {
        ParentDevice.Saved("progress");
        ParentDevice.Open();
        ParentDevice.AttemptElsewhere("LIN_VIS_1_Cards", 4, 3);

        ParentDevice.OpenMenu();
        var bars = UnityEngine.Object.FindObjectsOfType<UIProgressChild>();
        Run.Until(() => Math.Abs(bars.Single(b => b.name == "LIN").barProgress.fillAmount - 0.75f) < 0.001f);
        Assert.All(bars.Where(b => b.name != "LIN"), b => Assert.Equal(0f, b.barProgress.fillAmount));
        string file = Path.Combine(Application.persistentDataPath, ParentDevice.ChildId, "lin_data_" + ParentDevice.ChildId + ".json");
        Assert.Equal(75f, JsonUtility.FromJson<IntelligenceData>(File.ReadAllText(file)).proIntePlataform);
    }

    // Opening the app sends what was kept on the device while offline, in DataController.ProcessLogs' order (child changes,
    // attempts, visited experiences, coins), then refreshes the account, its children and each child's scores (the intelligences
    // are kept from its first opening); the server holds it all and the device's log file is left empty.
    [Fact]
    public void OpeningTheAppSendsTheOfflineLogsInOrder()
    {
        ParentDevice.Saved("sync");
        ParentDevice.Open();
        ParentDevice.OpenMenu();
        var menu = UnityEngine.Object.FindObjectOfType<UIMenuWindows>();
        menu.rectButtonAddNProfile.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => menu.contAddProfile.activeSelf);
        // The network is lost as the parent adds a profile in the menu, and again as the child plays the letter cards and wins
        // coins; in between the child shows two cube faces, whose visits are kept on the device for the next sync.
        Servers.Server.Unreachable = true;
        try
        {
            menu.inputNameChildren.Type("Sofia");
            menu.inputAgeChildren.Type("4");
            menu.contAddProfile.transform.Find("ButtonAddProfile").GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => !menu.contAddProfile.activeSelf);
        }
        finally { Servers.Server.Unreachable = false; }
        ParentDevice.CloseMenu();
        foreach (var face in new[] { "cube_02_letter_g", "cube_03_letter_k" }) CameraLicenceTests.Scan(face);
        ParentDevice.PlayLetterCards(offline: true);
        int coins = JsonUtility.FromJson<Parent>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json"))).childrens.Single(c => c.id == ParentDevice.ChildId).coins;
        int before = Servers.Server.Requests.Count;

        Host.Reset(Scenes.First);
        Assert.Equal(new[] { "Intro", "Loader", "Synchronization", "Loader", "Main" }, ParentDevice.Open());

        var children = Run.Call("GET", "children", token: ParentDevice.Token).AsArray();
        string sofia = (string)children.Single(c => (string)c["name"] == "Sofia")["id"];
        var sent = Servers.Server.Requests.ToArray().Skip(before).Where(r => !r.EndsWith("/time")).ToList();
        Assert.Equal(new[] { "POST /children", "POST /challenge_attempts", "PUT /parents/visited_experiences", "PUT /children/" + ParentDevice.ChildId + "/coins",
                             "GET /users/details", "GET /children" }, sent.Take(6));
        Assert.Equal(new[] { ParentDevice.ChildId, sofia }.Select(id => "GET /children/" + id + "/intelligence_scores/current").OrderBy(r => r), sent.Skip(6).Take(2).OrderBy(r => r));
        Assert.True(coins >= 11);
        Assert.Equal(coins, (int)ParentDevice.Child["coins"]);
        Assert.Equal(new[] { "cube_02_letter_g", "cube_03_letter_k" }, ParentDevice.Account["visited_experiences"].AsArray().Select(v => (string)v));
        Assert.Equal("lin", (string)Run.Call("GET", "children/" + ParentDevice.ChildId + "/intelligence_scores/current", token: ParentDevice.Token).AsArray().Single()["intelligence_id"]);
        var left = JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_logs.json")));
        Assert.Empty(left.childrenlogs.Concat<object>(left.challengesPlayedLogs).Concat(left.experiencesCollectedLogs).Concat(left.coinsLogs));
    }

    // The parent sets the play time in the menu; once the child has used it up in Main the break window shows and the
    // count starts again, and only the gate's right answer grants more time.
    [Fact]
    public void ScreenTimeLimitShowsTheBreakAndMoreTimeNeedsTheGate()
    {
        ParentDevice.Saved("screen-time");
        ParentDevice.Open();
        ParentDevice.OpenMenu();
        UnityEngine.Object.FindObjectsOfType<UIItemAccountExtendedDouble>().First(r => r.typeItem == TYPE_FUCTION_ACCOUT.BREAK_TIME).transform.Find("ButtonLeft").GetComponent<UnityEngine.UI.Button>().Tap();
        var setTime = UIViewsController.instance.uIWindowsTimerToPlay;
        setTime.inputFieldTime.Type("11");
        setTime.canvasGroup.transform.Find("ButtonSave").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(11 * 60, PlayerPrefs.GetInt("SCREEN_TIME_LIMIT"));
        // Its time field hides with it.
        Assert.False(Reach.Takes(setTime.inputFieldTime));

        ParentDevice.CloseMenu();
        string used = "SCREEN_TIME" + ParentDevice.ChildId;
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt(used) == 10 * 60, 12 * 60 * 30));
        Assert.False(UIViewsController.instance.displayedWindowsTimer);
        Assert.True(Host.RunUntil(() => UIViewsController.instance.displayedWindowsTimer, 2 * 60 * 30));
        Assert.Equal(0, PlayerPrefs.GetInt(used));
        var breakWindow = UIViewsController.instance.uIWindowsBreakTime.canvasGroupWindowsBreakTime;

        var more = breakWindow.transform.Find("ButtonPlayMore").GetComponent<UnityEngine.UI.Button>();
        more.Tap();
        ParentDevice.Touch(ParentDevice.GateOptions.First(o => !o.isCorrect), 2f);
        Assert.Equal(1, breakWindow.alpha);
        more.Tap();
        ParentDevice.Touch(ParentDevice.GateOptions.First(o => o.isCorrect), 2f);
        Assert.Equal(0, breakWindow.alpha);
        int counted = PlayerPrefs.GetInt(used);
        Host.Run(5 * 30);
        Assert.InRange(PlayerPrefs.GetInt(used), counted + 4, counted + 6);
    }

    // While the server is in maintenance (503) the opening sync keeps the played attempt on the device and shows the
    // maintenance window; its button restarts from the Intro, and once the server is back the attempt goes up.
    [Fact]
    public void MaintenanceKeepsTheLogsAndRetriesFromTheIntro()
    {
        ParentDevice.Saved("maintenance");
        ParentDevice.Open();
        ParentDevice.PlayLetterCards(offline: true);
        string file = Path.Combine(Application.persistentDataPath, "user_logs.json");
        Servers.Server.InMaintenance = true;
        try
        {
            Host.Reset(Scenes.First);
            Host.SceneBuilder = Scenes.Build;
            Scenes.Build(Scenes.First);
            var maintenance = () => UIViewsController.instance.uIWindowsMaintenance.canvasGroup.alpha == 1;
            Run.Until(() => SceneManager.GetActiveScene().name == "Synchronization" && maintenance());
            Host.Run(60);
            Assert.Equal("Synchronization", SceneManager.GetActiveScene().name);
            Assert.Single(JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(file)).challengesPlayedLogs);

            Servers.Server.InMaintenance = false;
            UIViewsController.instance.uIWindowsMaintenance.button.GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
            Assert.Empty(JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(file)).challengesPlayedLogs);
            var scores = Run.Call("GET", "children/" + ParentDevice.ChildId + "/intelligence_scores/current", token: ParentDevice.Token);
            Assert.Equal("lin", (string)scores.AsArray().Single()["intelligence_id"]);
        }
        finally { Servers.Server.InMaintenance = false; }
    }

    // The parent picks Portuguese and English in the menu's language window; saving sends them (PUT /parents/), keeps them on
    // the device and reloads Main, where switching to the main language loads the Portuguese texts.
    [Fact]
    public void LanguagesChosenInTheMenuAreSavedAndTheTextsFollow()
    {
        ParentDevice.Saved("language");
        ParentDevice.Open();
        Assert.Equal("Your country", DataController.instance.GetTextUI("ui_your_country"));
        ParentDevice.OpenMenu();
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.LANGUAGE).GetComponent<UnityEngine.UI.Button>().Tap();
        var flags = UIViewsController.instance.uIWindowsLanguageSelector.containerFlagsLanguage;
        Assert.Equal((DataController.LANGUAGE.EN, DataController.LANGUAGE.ES), (flags.primarySelected, flags.secondarySelected));
        var portuguese = flags.primaryOptions.Single(f => f.optionLang == DataController.LANGUAGE.PT);
        portuguese.OnPointerClick(Reach.Pointer(portuguese));
        var english = flags.secondaryOptions.Single(f => f.optionLang == DataController.LANGUAGE.EN);
        english.OnPointerClick(Reach.Pointer(english));
        var loaded = new List<string>();
        Host.SceneBuilder = n => { loaded.Add(n); Scenes.Build(n); };

        UIViewsController.instance.uIWindowsLanguageSelector.button.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => loaded.LastOrDefault() == "Main" && ParentDevice.UI != null);
        var preferences = ParentDevice.Account["preferences"];
        Assert.Equal(("pt", "en"), ((string)preferences["locale"], (string)preferences["locale2"]));
        Assert.Equal("pt", JsonUtility.FromJson<Parent>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json"))).locale);

        Host.Run(30);
        ParentDevice.UI.transform.Find("ButtonLanguages").GetComponent<UnityEngine.UI.Button>().Tap();
        ParentDevice.UI.buttonPrimaryLang.Tap();
        Assert.Equal("pt", PlayerPrefs.GetString("LANGUAGE").ToLower());
        Assert.Equal(DataController.LANGUAGE.PT, DataController.lang);
        Assert.Equal("Seu país", DataController.instance.GetTextUI("ui_your_country"));
    }

    // The main language chosen on the camera screen while a cube's face shows its experience opens Main again.
    [Fact]
    public void TheMainLanguageChosenWhileAFaceShowsOpensMainAgain()
    {
        Play.FreshDevice("language-face");
        Play.ParentInMain();
        var marker = Play.Marker("cube_04_letter_s");
        marker.SetStatus(Vuforia.TrackableBehaviour.Status.TRACKED);
        Run.Until(() => marker.GetComponent<Sun_Experience>() != null);
        Play.Loaded.Clear();

        ParentDevice.UI.transform.Find("ButtonLanguages").GetComponent<UnityEngine.UI.Button>().Tap();
        ParentDevice.UI.buttonPrimaryLang.Tap();
        Run.Until(() => Play.Loaded.LastOrDefault() == "Main");
    }

    // A parent with no role yet is asked for it when Main opens, and the choice is sent; the country chosen in the menu is
    // kept (pref COUNTRY) and sent, then the app synchronizes again.
    [Fact]
    public void RoleAskedInMainAndCountryChosenInTheMenuAreSent()
    {
        ParentDevice.Saved("country", roleAndCountry: false);
        ParentDevice.Open();
        var role = UIViewsController.instance.uIWindowsRoleSelector;
        Assert.Equal(1, role.canvasGroup.alpha);
        Assert.True(Reach.Takes(role.dropdown));
        role.dropdown.value = role.listHandler.IndexOf(DataController.instance.GetTextUI("ui_onboarding_teacher"));
        role.button.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => role.canvasGroup.alpha == 0);
        Assert.Equal("teacher_app", (string)ParentDevice.Account["app_role"]);

        ParentDevice.OpenMenu();
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.COUNTRY).GetComponent<UnityEngine.UI.Button>().Tap();
        var country = UIViewsController.instance.uIWindowsCountrySelector;
        Assert.True(Reach.Takes(country.dropdown));
        country.dropdown.value = country.listHandler.IndexOf("Chile");
        var loaded = new List<string>();
        Host.SceneBuilder = n => { loaded.Add(n); Scenes.Build(n); };
        country.button.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => loaded.LastOrDefault() == "Main");
        Assert.Equal(new[] { "Synchronization", "Loader", "Main" }, loaded);
        Assert.Equal("CL", PlayerPrefs.GetString("COUNTRY"));
        Assert.Equal(("teacher_app", "CL"), ((string)ParentDevice.Account["app_role"], (string)ParentDevice.Account["app_country"]));
    }

    // As shipped (DataController.isEnabledFirebase off) the app neither offers notifications nor lists them in the menu; in a
    // Firebase build the first Main offers them, subscribing joins the FCM topic, and the menu's row leaves it again.
    [Fact]
    public void NotificationsOnlyInAFirebaseBuild()
    {
        ParentDevice.Saved("notifications");
        ParentDevice.Open();
        Assert.Equal(0, UIViewsController.instance.uIWindowsNotifications.canvasGroup.alpha);
        ParentDevice.OpenMenu();
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<UIItemAccountNormal>(), r => r.typeItem == TYPE_FUCTION_ACCOUT.NOTIFICATIONS);

        DataController.isEnabledFirebase = true;
        try
        {
            ParentDevice.Saved("notifications-fcm");
            ParentDevice.Open();
            var window = UIViewsController.instance.uIWindowsNotifications;
            Assert.Equal(1, window.canvasGroup.alpha);
            window.buttonSubscribe.GetComponent<UnityEngine.UI.Button>().Tap();
            Assert.Contains(FCM.TOPIC, Firebase.Messaging.FirebaseMessaging.Topics);
            Assert.Equal((0f, 1), (window.canvasGroup.alpha, PlayerPrefs.GetInt("NOTIFICATION_FIRST_TIME")));

            ParentDevice.OpenMenu();
            ParentDevice.Row(TYPE_FUCTION_ACCOUT.NOTIFICATIONS).GetComponent<UnityEngine.UI.Button>().Tap();
            Assert.True(window.buttonUnsubscribe.gameObject.activeSelf);
            window.buttonUnsubscribe.GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => window.canvasGroup.alpha == 0);
            Assert.DoesNotContain(FCM.TOPIC, Firebase.Messaging.FirebaseMessaging.Topics);
        }
        finally { DataController.isEnabledFirebase = false; }
    }

    // Screens and buttons go to Unity Analytics; Firebase Analytics gets events only in a Firebase build.
    [Fact]
    public void AnalyticsRecordsScreensAndFirebaseOnlyWhenEnabled()
    {
        ParentDevice.Saved("analytics");
        ParentDevice.Open();
        int unity = UnityEngine.Analytics.AnalyticsEvent.sent.Count, firebase = Firebase.Analytics.FirebaseAnalytics.LoggedEvents.Count;
        ParentDevice.OpenMenu();
        var screens = UnityEngine.Analytics.AnalyticsEvent.sent.Skip(unity).Where(e => e.Key == "welvelor_screen_view").Select(e => (string)e.Value["name_screen_view"]);
        Assert.Contains("menu", screens);
        Assert.Equal(firebase, Firebase.Analytics.FirebaseAnalytics.LoggedEvents.Count);

        DataController.isEnabledFirebase = true;
        try
        {
            ParentDevice.CloseMenu();
            ParentDevice.Gear.Tap();
            Assert.Equal("parents_area", Firebase.Analytics.FirebaseAnalytics.LoggedEvents.Skip(firebase).First().Key);
        }
        finally { DataController.isEnabledFirebase = false; }
    }

    // The menu's FAQ opens the page in the app's language; rating with a happy face opens the store, with a sad one the
    // feedback form, and then the app stops asking.
    [Fact]
    public void FaqRateAndFeedbackOpenTheirPages()
    {
        ParentDevice.Saved("rate");
        ParentDevice.Open();
        ParentDevice.OpenMenu();
        int opened = Host.OpenedURLs.Count;
        var rate = ParentDevice.UI.menuWindows.menuRatingSection.windowsRate;

        ParentDevice.Row(TYPE_FUCTION_ACCOUT.FAQ).GetComponent<UnityEngine.UI.Button>().Tap();
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.RATE_APP).GetComponent<UnityEngine.UI.Button>().Tap();
        rate.facesRate.faces[4].Tap();
        rate.transform.Find("ButtonContinue").GetComponent<UnityEngine.UI.Button>().Tap();
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.RATE_APP).GetComponent<UnityEngine.UI.Button>().Tap();
        rate.facesRate.faces[1].Tap();
        rate.transform.Find("ButtonContinue").GetComponent<UnityEngine.UI.Button>().Tap();

        Assert.Equal(new[] { "https://learnapp.example/en/faq/", "market://details?id=" + Application.identifier, "https://feedback.example/form-en" },
                     Host.OpenedURLs.Skip(opened));
        Assert.True(ParentDevice.UI.menuWindows.menuRatingSection.DisabledUser());
    }

    // The menu's tutorial opens the Tutorial scene with its five pages, each with its title and text; its shop link opens
    // the store, and going on returns a logged-in parent to Main.
    [Fact]
    public void TutorialFromTheMenuReturnsToMain()
    {
        ParentDevice.Saved("tutorial");
        ParentDevice.Open();
        ParentDevice.OpenMenu();
        var loaded = new List<string>();
        Host.SceneBuilder = n => { loaded.Add(n); Scenes.Build(n); };

        ParentDevice.Row(TYPE_FUCTION_ACCOUT.TUTORIAL).GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.Object.FindObjectsOfType<UITutorialSlider>().Length == 5);
        var tutorial = UnityEngine.Object.FindObjectOfType<UITutorial>();
        Assert.All(tutorial.sliders, page => Assert.DoesNotContain("<NF", page.textTitle.text + page.textInfo.text));
        Assert.Equal("Enter the parents' area", tutorial.sliders[4].textTitle.text);
        tutorial.buttonBuyWelveLor.GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal("https://welvelor.example/en", Host.OpenedURLs.Last());
        tutorial.buttonContinue.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        Assert.Equal(new[] { "Loader", "Tutorial", "Loader", "Main" }, loaded);
    }

    // The time the child plays is kept on the device when the app quits (user_timer_tracker.json), sent when it opens again
    // (PUT /children/{id}/time), and then reported every minute.
    [Fact]
    public void PlayTimeIsKeptAtQuitAndReportedAfterwards()
    {
        ParentDevice.Saved("play-time");
        ParentDevice.Open();
        Host.Run(10 * 30);
        Application.Quit();
        var kept = JsonUtility.FromJson<TimeTracker.TimesTracked>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_timer_tracker.json")));
        int played = kept.childrenTimes.Single(t => t.childId == ParentDevice.ChildId).time;
        Assert.InRange(played, 10, 20);

        Host.Reset(Scenes.First);
        string time = "PUT /children/" + ParentDevice.ChildId + "/time";
        ParentDevice.Open();
        Run.Until(() => Servers.Server.Requests.Contains(time));
        Assert.Equal(played, (int)ParentDevice.Child["total_time"]);
        Host.Run(61 * 30);
        Run.Until(() => Servers.Server.Requests.ToArray().Count(r => r == time) == 2);
        Assert.InRange((int)ParentDevice.Child["total_time"], played + 59, played + 62);
    }

    // The internet check asks the check host, which the start sends to the server stand-in on 127.0.0.1; a host that does not
    // answer, or no network at all, counts as offline.
    [Fact]
    public void InternetCheckGoesToTheStandIn()
    {
        ParentDevice.Saved("internet");
        ParentDevice.Open();
        bool? Check()
        {
            bool? online = null;
            UIViewsController.instance.StartCoroutine(WelveLorInfo.CheckInternetConnection(false, r => online = r));
            Run.Until(() => online != null, 30);
            return online;
        }
        int before = Servers.Server.Requests.Count;
        Assert.True(Check());
        Assert.Contains("GET /", Servers.Server.Requests.ToArray().Skip(before));
        Assert.StartsWith("http://127.0.0.1:", UnityEngine.Networking.UnityWebRequest.hostRedirects["google.com"]);

        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            UnityEngine.Networking.UnityWebRequest.hostRedirects["google.com"] = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/";
            Assert.False(Check());
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(Check());
        }
        finally
        {
            listener.Stop();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Servers.PointAt(Servers.Server.BaseUrl);
        }
    }

    // Background sound and sight words switch from the camera screen, break time and continue-activity from the menu;
    // each choice is kept in prefs, break time off stops the play-time count, and a reopened app starts with them.
    [Fact]
    public void TogglesAreKeptAndTakeEffect()
    {
        ParentDevice.Saved("toggles");
        ParentDevice.Open();
        var ui = ParentDevice.UI;
        Assert.True(WelveLorInfo.instance.SOUND_BACKGROUND_APP);
        ui.btSwitchSound.Tap();
        Assert.Equal((2, false), (PlayerPrefs.GetInt("SOUND_BACKGROUND"), WelveLorInfo.instance.SOUND_BACKGROUND_APP));
        UnityEngine.Object.FindObjectOfType<SightWordSwitcher>().GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(1, PlayerPrefs.GetInt("SIGHT_WORD"));

        ParentDevice.OpenMenu();
        var rows = UnityEngine.Object.FindObjectsOfType<UIItemAccountExtendedDouble>();
        rows.First(r => r.typeItem == TYPE_FUCTION_ACCOUT.BREAK_TIME).transform.Find("ButtonRight").GetComponent<UnityEngine.UI.Button>().Tap();
        rows.First(r => r.typeItem == TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY).transform.Find("ButtonRight").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("BREAK_TIME_ACTIVED"), PlayerPrefs.GetInt("CONTINUE_ACTIVITY_ACTIVED")));
        ParentDevice.CloseMenu();
        string used = "SCREEN_TIME" + ParentDevice.ChildId;
        int counted = PlayerPrefs.GetInt(used);
        Host.Run(5 * 30);
        Assert.Equal(counted, PlayerPrefs.GetInt(used));

        Host.Reset(Scenes.First);
        ParentDevice.Open();
        Assert.False(WelveLorInfo.instance.SOUND_BACKGROUND_APP);
        Assert.True(WelveLorInfo.instance.SIGHT_WORD_APP);
    }

    // Closing a played challenge keeps its progress in the child's folder: the intelligence file (the challenge's and the
    // intelligence's progress from the cards) and the cards file (each question's attempts and successes).
    [Fact]
    public void ClosingAChallengeStoresItsProgressOnTheDevice()
    {
        ParentDevice.Saved("store");
        ParentDevice.Open();
        Assert.True(ParentDevice.PlayLetterCards(), "no wrong card was touched");

        var lin = JsonUtility.FromJson<IntelligenceData>(File.ReadAllText(ParentDevice.ChildFile("lin_data")));
        float played = lin.challenges.Single(c => c.name == "LIN_VIS_1_Cards").progressChallenge;
        Assert.True(played > 0);
        // the intelligence's progress also counts what a sync running alongside may have listed, so only its presence is fixed
        Assert.True(lin.proInteDevice > 0);
        var cards = JsonNode.Parse(File.ReadAllText(ParentDevice.ChildFile("cards")))["cards"]["unique"].AsArray();
        var asked = cards.Where(c => c["questionsCard"].AsArray().Count > 0)
                         .ToDictionary(c => (string)c["id"], c => ((int)c["questionsCard"][0]["attempts"], (int)c["questionsCard"][0]["success"]));
        // Each letter asked is its card's question, answered right; the one wrong card counts as an attempt of its round's
        // letter; the four levels take 3, 3, 4 and 5 right cards, at least (the wrong one starts its level's count again).
        Assert.All(asked, a => Assert.Matches("^UAC_COL[A-Z]$", a.Key));
        Assert.All(asked.Values, a => Assert.True(a.Item2 >= 1));
        Assert.Equal(asked.Values.Sum(a => a.Item2) + 1, asked.Values.Sum(a => a.Item1));
        Assert.True(asked.Values.Sum(a => a.Item2) >= 15);
    }

    // The coins won in a challenge go to the child (kept in the device's user file) and to the coins log; the menu's sync sends
    // them (PUT /children/{id}/coins) and empties the log.
    [Fact]
    public void CoinsWonAreKeptThenSentByTheMenuSync()
    {
        ParentDevice.Saved("coins");
        ParentDevice.Open();
        ParentDevice.PlayLetterCards();

        // Low complexity: the four levels give 1, 2, 3 and 5 coins (the challenge scene, running alongside, may add its own).
        var saved = JsonUtility.FromJson<Parent>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_info.json")));
        int coins = saved.childrens.Single(c => c.id == ParentDevice.ChildId).coins;
        Assert.True(coins >= 11);
        string logs = Path.Combine(Application.persistentDataPath, "user_logs.json");
        Assert.Equal(coins, JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(logs)).coinsLogs.Single(c => c.id == ParentDevice.ChildId).coins);
        Assert.Equal(0, (int)ParentDevice.Child["coins"]);

        ParentDevice.OpenMenu();
        ParentDevice.Row(TYPE_FUCTION_ACCOUT.SYNCHRO).GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => (int)ParentDevice.Child["coins"] == coins);
        Run.Until(() => JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(logs)).coinsLogs.Count == 0);
    }

    // A session ended elsewhere (the token no longer accepted) stops the opening sync at its first request; the app logs out
    // to Login and the attempt stays on the device for the next login.
    [Fact]
    public void AnExpiredSessionStopsTheSyncAndKeepsTheLogs()
    {
        ParentDevice.Saved("expired");
        ParentDevice.Open();
        ParentDevice.PlayLetterCards(offline: true);
        string file = Path.Combine(Application.persistentDataPath, "user_logs.json");
        Run.Call("DELETE", "users/logout", token: ParentDevice.Token);

        Host.Reset(Scenes.First);
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        Assert.Equal(0, PlayerPrefs.GetInt("LOGED_USER"));
        Assert.Single(JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(file)).challengesPlayedLogs);
        string token = (string)Run.Call("POST", "users/login/", "{\"auth\":{\"email\":\"" + ParentDevice.Email + "\",\"password\":\"secret123\"}}")["jwt"];
        Assert.Empty(Run.Call("GET", "children/" + ParentDevice.ChildId + "/intelligence_scores/current", token: token).AsArray());
    }

    // The free trial keeps nothing of a played challenge: no progress or cards on the device, no attempt or coins sent or
    // logged, and the parents' area stays closed.
    [Fact]
    public void TheTrialStoresAndSendsNothing()
    {
        Extra.TrialInMain();
        int before = Servers.Server.Requests.Count;
        ParentDevice.PlayLetterCards(trial: true);

        // Opening the challenge may leave its blank files; nothing played is in them.
        string child = ChildrensController.instance.childPlaying.id, cards = ParentDevice.ChildFile("cards", child), lin = ParentDevice.ChildFile("lin_data", child);
        if (File.Exists(cards))
            Assert.All(JsonNode.Parse(File.ReadAllText(cards))["cards"]["unique"].AsArray(), c => Assert.Empty(c["questionsCard"].AsArray()));
        if (File.Exists(lin))
            Assert.Empty(JsonUtility.FromJson<IntelligenceData>(File.ReadAllText(lin)).challenges);
        string logs = Path.Combine(Application.persistentDataPath, "user_logs.json");
        var kept = File.Exists(logs) ? JsonUtility.FromJson<ElvoNix.WelveLorLogs>(File.ReadAllText(logs)) : new ElvoNix.WelveLorLogs();
        Assert.Empty(kept.challengesPlayedLogs.Concat<object>(kept.coinsLogs));
        Assert.DoesNotContain(Servers.Server.Requests.ToArray().Skip(before), r => r.StartsWith("POST /challenge_attempts") || r.EndsWith("/coins") || r.EndsWith("/time"));
        Assert.False(Reach.Takes(ParentDevice.Gear));
    }

    // The account section offers every row the code shows a licensed parent; the first start and the content row open the activity
    // catalogue over a stopped camera, which is on again once the catalogue closes, and the Calbenix switch, with no Calbenix
    // product, opens its code window, which turns away another product's code.
    [Fact]
    public void MenuRowsOpenTheContentAndTheCalbenixCodeWindow()
    {
        ParentDevice.Saved("menu-rows");
        ParentDevice.Open();
        Run.Until(() => DataController.vuforiaHasInitialized);
        var ui = ParentDevice.UI;
        var catalogue = ui.uIWindowsAccessActivities;
        Assert.Equal((1f, false), (catalogue.canvasGroup.alpha, ui.vuforiaBehaviour.enabled));
        catalogue.canvasGroup.transform.Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Frame();
        Assert.True(ui.vuforiaBehaviour.enabled && ui.lightsCamera.activeSelf);
        ParentDevice.OpenMenu();
        var account = ParentDevice.UI.menuWindows.uIMenuAccountSection;
        var shown = account.contentScrollView.GetComponentsInChildren<UIItemAccountNormal>().Select(r => r.typeItem).ToArray();

        Assert.Equal(3, account.contentScrollView.GetComponentsInChildren<UIItemAccountExtended>().Length);
        Assert.Contains(TYPE_FUCTION_ACCOUT.CONTENT, shown);
        Assert.Contains(TYPE_FUCTION_ACCOUT.LICENSE, shown);
        Assert.Contains(TYPE_FUCTION_ACCOUT.ROLE, shown);
        Assert.DoesNotContain(TYPE_FUCTION_ACCOUT.ELIMINATE, shown);
        using (var exceptions = new Exceptions())
        {
            ParentDevice.Row(TYPE_FUCTION_ACCOUT.CONTENT).GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Frame();
            exceptions.None();
        }
        Assert.False(ui.vuforiaBehaviour.enabled || ui.lightsCamera.activeSelf);
        Assert.Equal(1f, catalogue.canvasGroup.alpha);
        Assert.Contains(catalogue.contentScrollActivities.GetComponentsInChildren<UIAccessActivityElement>(), c => c.info.slugActivity == "LIN_VIS_Dobble_1");
        catalogue.canvasGroup.transform.Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Frame();
        Assert.True(ui.vuforiaBehaviour.enabled && ui.lightsCamera.activeSelf);

        account.itemModeCalbenix.GetComponent<UnityEngine.UI.Button>().Tap();
        var window = account.windowsCalbenix;
        Assert.True(window.gameObject.activeInHierarchy);
        var code = window.uICodeActivation;
        foreach (var (part, text) in new[] { (code.part1, "CXA"), (code.part2, "123"), (code.part3, "456") })
            part.inputField.Type(text);
        window.button.GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(DataController.instance.GetTextUI("ui_calbenix_not_code"), UIViewsController.instance.textbarMsg.text);
        Assert.False(account.modeCalbenixEnabled);
    }

    // A download larger than the free space shows the no-space window with the space needed.
    [Fact]
    public void ShortStorageShowsTheNoSpaceWindow()
    {
        ParentDevice.Saved("no-space");
        ParentDevice.Open();
        float needed = SimpleDiskUtils.DiskUtils.CheckAvailableSpace() + 100;

        Assert.False(DataController.instance.StorageCheckAvailableSpace(needed));
        Assert.Equal(needed + " MB", UnityEngine.Object.FindObjectOfType<UIWindowsNeedSpace>().textSpaceNeeded.text);
    }
}
