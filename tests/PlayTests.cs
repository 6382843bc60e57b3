// The play jobs (shelf, bundles, AR markers, hubs, reminders, activities) and the locks and AR gates they rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using static Reach;

public class PlayTests
{
    /// <summary>
    /// The marker is driven straight to TRACKED, as if the camera had found the sun face; the test
    /// then waits until the face carries its Sun_Experience component before checking for the
    /// "Character" child it spawns.
    /// </summary>
    [Fact]
    public void ScanningACubeFaceShowsItsExperience()
    {
        Play.FreshDevice("scan");
        Play.TrialInMain();

        var marker = Play.Marker("cube_04_letter_s");
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => marker.GetComponent<Sun_Experience>() != null);

        Assert.NotNull(marker.transform.Find("Character"));
        // The test server's request log shows that the face's prefab bundle was fetched over HTTP
        // for this platform.
        Assert.Contains("GET /v2.60/StandaloneLinux64/obj_prefabs_sun", Servers.Server.Requests);
    }

    [Fact]
    public void AMarkerOfABookNotOwnedIsRefused()
    {
        Play.FreshDevice("refused");
        Play.TrialInMain();

        // The page is the first trackable listed for the TLN1 book, which the trial account does
        // not own.
        var page = Play.Marker(PleIQARController.CX_TLN1.trackables[0].GetName());
        page.SetStatus(TrackableBehaviour.Status.TRACKED);
        // Only one frame runs, so the refusal has to be in place by the first update after
        // tracking.
        Host.Frame();

        Assert.Null(page.GetComponent<WelveLorGeneration>());
        // The expected message is looked up through GetTextUI instead of being written out, so the
        // check holds in whatever language the device runs.
        Assert.Equal(DataController.instance.GetTextUI("ui_this_experience"), UIViewsController.instance.textbarMsg.text);
    }

    [Fact]
    public void OpeningAnActivityLoadsItsBundlesFromTheServer()
    {
        Play.FreshDevice("bundles");
        Play.ParentInMain();

        Play.OpenCard("LIN_VIS_Dobble_1");
        // Progress samples the Loader bar's target once per frame until the explanation scene is
        // active.
        var shown = Progress(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");

        // The list equals its sorted copy, so the bar never moves back. For example, 0, 40, 40,
        // 100 passes and 0, 60, 40, 100 fails.
        Assert.Equal(shown.OrderBy(p => p), shown);
        Assert.Equal(0f, shown[0]);
        Assert.Equal(100f, shown[^1]);
        Assert.Contains("GET /v2.60/StandaloneLinux64/challenges_lin_vis_dobble_1", Servers.Server.Requests);
        Assert.NotNull(ABManager.GetInstance().GetAsset<Sprite>("sticker_magnifier_1"));
        // The bundle is also written to the on-disk cache, under a folder whose name is the bundle
        // name with its separator turned into a dash.
        Assert.True(Directory.Exists(Path.Combine(Application.persistentDataPath, "UnityCache", "Shared", "challenges-lin_vis_dobble_1")));
    }

    [Fact]
    public void AnActivitysLoadedBundleGivesItsAssetsAsABaseType()
    {
        Play.FreshDevice("bundles-base-type");
        Play.ParentInMain();

        Play.OpenCard("LIN_VIS_Dobble_1");
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        var manager = ABManager.GetInstance();

        // Asking for the base type Object must return exactly what GetAssets returns for the same
        // bundle.
        Assert.Equal(manager.GetAssets("challenges/lin_vis_dobble_1"), manager.GetList<Object>("challenges/lin_vis_dobble_1"));
        // A Texture lookup by bundle and name returns the asset named sticker_magnifier_1, the
        // same name that was found as a Sprite after the download.
        Assert.Equal("sticker_magnifier_1", manager.GetAsset<Texture>("challenges/lin_vis_dobble_1", "sticker_magnifier_1").name);
    }

    /// <summary>The download progress that the Loader's bar is given each frame, from the Loader's first frame until done.</summary>
    static List<float> Progress(System.Func<bool> done)
    {
        // The Loader scene loads after the card tap. Until it does, FindObjectOfType returns null,
        // so the bar is waited for before it is read.
        Run.Until(() => Object.FindObjectOfType<UIProgressBarSynchronization>() != null);
        var bar = Object.FindObjectOfType<UIProgressBarSynchronization>();
        var shown = new List<float>();
        // The sample is added before done() is checked, so the list also holds the value from the
        // frame on which done first turns true.
        Run.Until(() => { shown.Add(Get<float>(bar, "targetAmount")); return done(); });
        return shown;
    }

    [Fact]
    public void OfflineTheBundleWindowsBackReachesMainAndOnlineTheActivityPlays()
    {
        Play.FreshDevice("bundles-offline");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        var window = UIViewsController.instance.contWindowsMessageAssetBundle;
        // Offline: every host the app calls goes to a closed port.
        var offline = new TcpListener(IPAddress.Loopback, 0);
        offline.Start();
        Servers.PointAt("http://127.0.0.1:" + ((IPEndPoint)offline.LocalEndpoint).Port + "/");
        offline.Stop();
        // The finally block points the app back at the test server even when an assertion fails,
        // so the online half of the test and later tests can still reach it.
        try
        {
            Play.OpenCard("LIN_VIS_Dobble_1");
            // The asset-bundle message window reaches full alpha once the download fails.
            Run.Until(() => window.alpha == 1f);
            window.transform.Find("ButtonBack").GetComponent<Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
            // Thirty more frames show that Back leaves the app in Main, with no later switch to
            // another scene.
            Host.Run(30);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(0f, window.alpha);
        }
        finally { Servers.PointAt(Servers.Server.BaseUrl); }

        // Back online, the same card must download fully, ending at 100, and reach its challenge
        // with the window still hidden.
        Play.OpenCard("LIN_VIS_Dobble_1");
        Assert.Equal(100f, Progress(() => SceneManager.GetActiveScene().name == "Challenge_Explanation").Last());
        Run.Until(() => Challenge_LIN_VIS_Dobble_1.instance != null && Challenge_LIN_VIS_Dobble_1.instance.current.nameId != "", 30);
        Assert.Equal(0f, window.alpha);
        exceptions.None();
    }

    [Fact]
    public void PlayingAChallengeSendsItsAttempt()
    {
        Play.FreshDevice("challenge");
        // ParentInMain returns the child's id, which is used below to read the scores back from
        // the server.
        string child = Play.ParentInMain();
        // The list of loaded scenes is cleared, so the assertion below sees only the scenes loaded
        // from the card tap onward.
        Play.Loaded.Clear();

        Play.OpenCard("LIN_VIS_Dobble_1");
        Run.Until(() => Challenge_LIN_VIS_Dobble_1.instance != null && Challenge_LIN_VIS_Dobble_1.instance.current.nameId != "", 30);
        var game = Challenge_LIN_VIS_Dobble_1.instance;
        // The test waits until the game's CanvasGroup accepts input before it taps the current
        // card.
        Run.Until(() => game.GetComponent<CanvasGroup>().interactable);
        // The server's request count is taken before the tap and handed to Leave.
        int before = Servers.Server.Requests.Count;
        game.current.GetComponent<Button>().Tap();
        Play.Leave(before);

        // Every scene change passes through Loader: explanation, then challenge, then back to
        // Main.
        Assert.Equal(new[] { "Loader", "Challenge_Explanation", "Loader", "Challenge_LIN_VIS_Dobble_1", "Loader", "Main" }, Play.Loaded);
        // The scores are read back through the API with the parent's token. The first super card
        // must be the Dobble card with a full score.
        var cards = Run.Call("GET", "children/" + child + "/achievement_card_scores/super", null, DataController.instance.parent.jwt);
        Assert.Equal("UAC_DOBB1", (string)cards[0]["slug"]);
        Assert.Equal(100f, (float)cards[0]["score"]);
    }

    /// <summary>
    /// Window looks up the UI controller on each use, so it follows whichever Main scene is
    /// currently loaded.
    /// </summary>
    static UIWindowsAccessActivities Window => Object.FindObjectOfType<UIController>().uIWindowsAccessActivities;

    /// <summary>
    /// Single throws if no card, or more than one card, has the slug, so a duplicated catalogue
    /// entry fails the test.
    /// </summary>
    static UIAccessActivityElement Card(string slug) =>
        Window.contentScrollActivities.GetComponentsInChildren<UIAccessActivityElement>().Single(c => c.info.slugActivity == slug);

    [Fact]
    public void TheCatalogueListsTheActivitiesAndACardOpensItsActivity()
    {
        Play.FreshDevice("catalogue");
        Play.ParentInMain();
        using var exceptions = new Exceptions();

        Play.OpenCatalogue();

        Assert.False(Card("LIN_VIS_Face_Parts_1").locked);
        Card("LIN_VIS_Dobble_1").GetComponentInChildren<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        // ChallengeController records which activity the tapped card opened.
        Assert.Equal("LIN_VIS_Dobble_1", ChallengeController.instance.challengePlayed);
        exceptions.None();
    }

    [Fact]
    public void ABooksExperienceCardTappedTellsThePageToScan()
    {
        // In TLN1's mode (the book speaks Spanish) the catalogue opens on the experiences; a card of the book, its picture in,
        // tells the page to scan, numbered as printed.
        Play.FreshDevice("experience-cards");
        Extra.ParentInMain(CameraLicenceTests.Own("CXA-"));
        CameraLicenceTests.OpenBook("TLN1");
        using var exceptions = new Exceptions();
        Play.OpenCatalogue();
        var cards = Window.contentScrollExperiences.GetComponentsInChildren<UIAccessExperienceElement>();
        // No card lists a page under a book whose mode gives it only the no-content companion.
        Assert.DoesNotContain(cards.SelectMany(c => c.infoBook.pagesInBook), p => (p.nameTrackable, p.book) is
            ("marker_cal11_10" or "marker_cal11_15", "CAL20" or "CAL20S") or ("marker_fsc56_01", "FSC45"));
        var card = cards.Last(c => c.infoBook.books.Contains("TLN1"));
        // The card is tapped only after its picture sprite has loaded.
        Run.Until(() => card.imageTrackable.sprite != null);
        card.GetComponent<Button>().Tap();
        var page = card.infoBook.GetInfoPageByBook("TLN1").nameTrackable;
        // The page number is the part after the trackable name's last underscore, parsed as an
        // int, so leading zeros drop. For example, a name ending "_07" yields "Escanea la página
        // 7".
        Assert.Equal("Escanea la página " + int.Parse(page.Substring(page.LastIndexOf('_') + 1)), Window.visualReminder.textLocation.text);
        // The catalogue window fades out, with alpha 0, once the reminder is set.
        Assert.Equal(0f, Window.canvasGroup.alpha);
        exceptions.None();
    }

    [Fact]
    public void TheTrialOpensOnlyItsTrialActivitiesInEachLanguage()
    {
        foreach (var language in new[] { "EN", "ES", "PT" })
        {
            // Each language starts from a fresh device, so no lock state or catalogue from the
            // previous pass carries over.
            Play.FreshDevice("trial-locks");
            Play.TrialInMain(language);
            using var exceptions = new Exceptions();
            var windows = Window;
            Play.OpenCatalogue();
            // The Spanish trial opens on the books tab. A card for each activity (the trial shows them all); the cells that fill
            // the last row are blank.
            windows.headerActivities.GetComponent<Button>().Tap();
            Host.Frame();
            Assert.Equal(Play.Catalogue().Count(), Play.Cards(windows.contentScrollActivities).Length);
            // First throws if the catalogue has no locked activity, or no open trial activity,
            // enabled for the current language.
            var locked = Play.Catalogue().First(a => !a.inTrial && a.EnableForCurrentLanguage());
            var open = Play.Catalogue().First(a => a.inTrial && a.EnableForCurrentLanguage());

            Card(locked.slugActivity).GetComponentInChildren<Button>().Tap();
            // After three frames the locked card has not left Main; it has opened the more-info
            // window instead.
            Host.Run(3);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, windows.canvasGroupMoreInfo.alpha);

            Card(open.slugActivity).GetComponentInChildren<Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
            Assert.Equal(open.slugActivity, ChallengeController.instance.challengePlayed);
            // Its challenge opens after the explanation and runs clean.
            Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_" + open.slugActivity);
            // The challenge runs for 300 frames before the test checks for logged exceptions.
            Host.Run(300);
            exceptions.None();
        }
    }

    /// <summary>
    /// Book throws unless exactly one shelf cover has the slug.
    /// </summary>
    static UIGridCoverCX Book(string slug) => Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == slug);

    [Fact]
    public void ChoosingABookOnTheShelfReopensMainInBookMode()
    {
        Play.FreshDevice("shelf");
        Play.ParentInMain();
        Play.Loaded.Clear();

        // The parents' menu's books row reopens Main in Spanish on the books' shelf; the book chosen there.
        Extra.Shelf();
        Book("CIMX").GetComponent<Button>().Tap();
        // The wait ends only after two scene loads since the clear, with Main active and CIMX set
        // as the book mode.
        Run.Until(() => Play.Loaded.Count == 2 && SceneManager.GetActiveScene().name == "Main" && DataController.cxMode == CXMODE.CIMX);

        // The chosen mode is kept in PlayerPrefs as well as in DataController.
        Assert.Equal("CIMX", PlayerPrefs.GetString("MODE_CX"));
        Assert.Equal("CX", PlayerPrefs.GetString("SELECTED_MODE_APP"));
        Assert.Equal(ARDISPLAY.BOOKS, DataController.ARDisplay);
        // The reopened scene holds its one interface, also once the shelf is built again.
        Host.Run(30);
        // A second UIController, for example one created when the shelf is built again, would fail
        // the Single check.
        Assert.Single(Object.FindObjectsOfType<UIController>());
        // The bar's shelf button opens the shelf again; its exit leaves it.
        var ui = Object.FindObjectOfType<UIController>();
        Extra.Shelf();
        ui.gridShelf.contButtonExitShelf.GetComponent<Button>().Tap();
        // The shelf must be gone within the wait's bound of 5.
        Run.Until(() => !Extra.Shows(ui), 5);
    }

    [Fact]
    public void TheTrialPreviewOpensTheShelfOfItsRowsProduct()
    {
        Play.FreshDevice("trial-shelf");
        Play.TrialInMain();

        // The preview's books row, the trial's form filled and sent.
        Extra.Shelf();
        // A tab for each product, the chosen one first.
        Assert.Equal(new[] { INFO_PREVIEW.CX, INFO_PREVIEW.WELVELOR }, Object.FindObjectsOfType<UIGridShelfPreviewTab>()
            .OrderBy(t => t.GetComponent<RectTransform>().anchoredPosition.x).Select(t => t.infoItem.info));
        Book("CIMX").GetComponent<Button>().Tap();
        Run.Until(() => DataController.ARDisplay == ARDISPLAY.BOOKS);
        Assert.Equal("CIMX", PlayerPrefs.GetString("MODE_CX"));

        // With no book in view, the trial's reminder asks after 10 s whether the child has it.
        var question = Object.FindObjectOfType<PleIQRemindersTracking>().scriptVisualReminder.questionHaveResource;
        Assert.False(question.activeSelf);
        // 11 × 30 = 330 frames. Counting 30 frames a second, as the test's multipliers do, that is
        // one second past the 10 s delay.
        Host.Run(11 * 30);
        Assert.True(question.activeSelf);

        // "No": the catalogue opens on its books tab, a card for each of the books' activities (locked but the trial's own) and no
        // card of the cubes' activities in view; a card tells in which book its activity is found.
        using var exceptions = new Exceptions();
        question.transform.Find("ButtonNo").GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Frame();
        var windows = Window;
        var cards = Play.Cards(windows.contentScrollBooks);
        // One card is expected per distinct activity picture. For example, three enabled
        // activities where two share an imgActivity give 2 cards.
        var books = WelveLorInfo.instance.accessInfo.hubsCX.SelectMany(h => h.activities).Where(a => a.EnableForCurrentLanguage());
        Assert.Equal(books.Select(a => a.imgActivity).Distinct().Count(), cards.Length);
        // The handwriting books' activities are among them.
        var ai = WelveLorInfo.instance.accessInfo;
        // The set gathers the activity pictures of every handwriting book's hub list.
        var handwriting = new[] { ai.hubsCAL11, ai.hubsCAL12, ai.hubsCAL20, ai.hubsCAL30, ai.hubsCAL40, ai.hubsVAL1, ai.hubsFSC45, ai.hubsFSC56 }
            .SelectMany(l => l).SelectMany(h => h.activities).Select(a => a.imgActivity).ToHashSet();
        // The NotEmpty check matters because an empty set is a subset of anything, so the Subset
        // check below would then pass on its own.
        Assert.NotEmpty(handwriting);
        // xUnit's Subset takes the superset first, so every handwriting picture must appear on
        // some card.
        Assert.Subset(cards.Select(c => c.info.imgActivity).ToHashSet(), handwriting);
        Assert.True(windows.contentScrollBooks.gameObject.activeInHierarchy);
        Assert.False(windows.contentScrollActivities.gameObject.activeInHierarchy);
        var locked = cards.First(c => !c.info.inTrial);
        locked.GetComponentInChildren<Button>().Tap();
        Assert.Equal(1f, windows.canvasGroupMoreInfo.alpha);
        // The title must end with the book's localized name in quotes. Its text key is "ui_cx_"
        // plus the book's enum name in lower case, so TLN1 gives "ui_cx_tln1".
        Assert.EndsWith("\"" + DataController.instance.GetTextUI("ui_cx_" + locked.info.books[0].ToString().ToLower()) + "\"", windows.textTitleMoreInfo.text);
        // The books row set Spanish, in which the trial's space letters (a book's activity too) open.
        Assert.Equal("ES", WelveLorInfo.instance.LANGUAGE_APP);
        // Single requires exactly one card for the space letters activity.
        cards.Single(c => c.info.slugActivity == "LIN_VIS_2_Space").GetComponentInChildren<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Assert.Equal("LIN_VIS_2_Space", ChallengeController.instance.challengePlayed);
        exceptions.None();
    }

    [Fact]
    public void ABookWithoutAnActiveLicenceOpensTheCodeWindowInstead()
    {
        Play.FreshDevice("book-locked");
        Play.ParentInMain();
        Extra.Shelf();
        var ui = Object.FindObjectOfType<UIController>();
        // Before the tap, the shelf cover shows that TLN1's licence has never been used.
        Assert.Equal(STATUS_LICENSE.NEVER_USED, Book("TLN1").status);
        Book("TLN1").GetComponent<Button>().Tap();
        Host.Run(30);

        Assert.Equal(1f, ui.gridShelf.uIWindowsCodeActivation.canvasGroup.alpha);
        // PlayerPrefs.GetString returns "" when the key is unset, so the tap neither stored a book
        // mode nor set one in DataController.
        Assert.Equal("", PlayerPrefs.GetString("MODE_CX"));
        Assert.Equal(CXMODE.NULL, DataController.cxMode);
    }

    [Fact]
    public void AHubFaceShowsTheActivitiesOfItsIntelligenceAndAButtonOpensOne()
    {
        Play.FreshDevice("hub");
        Play.TrialInMain();

        // Tracking the companion face of cube 1 brings up the hub, whose buttons appear as
        // HubButtonInfo objects.
        Play.Marker("cube_01_companion").SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        // The trial's hub shows the linguistic activities but the space letters outside Spanish.
        var buttons = Object.FindObjectsOfType<HubButtonInfo>();
        // Both slug lists are sorted, so the check ignores the order in which the buttons were
        // created.
        Assert.Equal(WelveLorInfo.instance.accessInfo.hubsPleIQ.Single(h => h.slugIntelligence == "LIN").activities.Select(a => a.slugActivity)
            .Where(s => s != "LIN_VIS_2_Space").OrderBy(s => s), buttons.Select(b => b.infoActivity.slugActivity).OrderBy(s => s));

        // Press is given the AR camera and the button's world position.
        Press(CameraLicenceTests.ARCamera, buttons.Single(b => b.infoActivity.slugActivity == "LIN_VIS_Dobble_1").transform.position);
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Assert.Equal("LIN_VIS_Dobble_1", ChallengeController.instance.challengePlayed);
    }

    [Fact]
    public void TwoRelatedObjectsOnCubesInViewAreLinked()
    {
        Play.FreshDevice("link");
        Play.TrialInMain();

        var sun = Play.Marker("cube_04_letter_s");
        var xylophone = Play.Marker("cube_05_letter_x");
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => sun.transform.Find("Character") != null);
        // With only one character in view there is no link yet. The second face must produce
        // exactly one CubeConnection.
        Assert.Empty(Object.FindObjectsOfType<CubeConnection>());
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => Object.FindObjectsOfType<CubeConnection>().Length == 1);

        var link = Object.FindObjectOfType<CubeConnection>();
        // The link's a is the face found first, and b is the face found after it.
        Assert.Equal(sun.transform.Find("Character").gameObject, link.a);
        Assert.Equal(xylophone.transform.Find("Character").gameObject, link.b);
    }

    [Fact]
    public void AFaceBackInViewWhileAnotherIsShownKeepsItsExperience()
    {
        Play.FreshDevice("face-back");
        Play.TrialInMain();

        var sun = Play.Marker("cube_04_letter_s");
        var xylophone = Play.Marker("cube_05_letter_x");
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => sun.GetComponent<Sun_Experience>() != null);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => xylophone.GetComponent<Xylophone_Experience>() != null);
        // The sun face is lost for half a second and then tracked again while the xylophone is
        // still shown. Three more seconds give the app time to tear the experience down if it were
        // going to.
        sun.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(0.5f);
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(3);

        Assert.NotNull(sun.GetComponent<Sun_Experience>());
        Assert.NotNull(sun.transform.Find("Character"));
    }

    [Fact]
    public void AFaceBackInViewKeepsItsExperienceWhenAnotherIsFoundAfterIt()
    {
        Play.FreshDevice("face-back-then-other");
        Play.TrialInMain();

        var sun = Play.Marker("cube_04_letter_s");
        var xylophone = Play.Marker("cube_05_letter_x");
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => sun.GetComponent<Sun_Experience>() != null);
        sun.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(0.2f);
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(0.2f);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(3);

        Assert.NotNull(sun.GetComponent<Sun_Experience>());
        Assert.NotNull(sun.transform.Find("Character"));
    }

    [Fact]
    public void AnEighthCubeFaceBackInViewKeepsItsExperienceWhenAnotherComesAndGoes()
    {
        Play.FreshDevice("face-back-eighth");
        Play.TrialInMain();
        // StillAreTracking skips cube 8, so the other face's lost leaves the static isTracking false.

        var plus = Play.Marker("cube_08_symbol_plus");
        var xylophone = Play.Marker("cube_05_letter_x");
        plus.SetStatus(TrackableBehaviour.Status.TRACKED);
        // Any child under the plus marker counts as its content having appeared.
        Run.Until(() => plus.transform.childCount > 0);
        plus.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(0.2f);
        plus.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(0.2f);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(0.2f);
        xylophone.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(3);

        // After the xylophone comes and goes, the plus face must still have its generator and its
        // content.
        Assert.NotNull(plus.GetComponent<WelveLorGeneration>());
        Assert.True(plus.transform.childCount > 0);
    }

    [Fact]
    public void AFaceOutOfViewLeavesTheShownCompanionsSwitchButtons()
    {
        Play.FreshDevice("face-switch");
        Play.TrialInMain();
        var ui = Object.FindObjectOfType<UIController>();

        var xylophone = Play.Marker("cube_05_letter_x");
        var companion = Play.Marker("cube_07_companion");
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => xylophone.GetComponent<Xylophone_Experience>() != null);
        companion.SetStatus(TrackableBehaviour.Status.TRACKED);
        // The inter switch button appears once the companion face is found beside the xylophone.
        Run.Until(() => ui.btSwitchInter.activeSelf);
        xylophone.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Host.Frame();

        // Losing the xylophone face must leave both of the companion's switch buttons shown.
        Assert.True(ui.btSwitchInter.activeSelf);
        Assert.True(ui.btSwitchIntra.activeSelf);
    }

    [Fact]
    public void TheEnyeFaceOutOfViewTakesItsSwitchButtonAfterAnotherFaceWasFound()
    {
        Play.FreshDevice("face-enye");
        Play.TrialInMain("ES");
        var ui = Object.FindObjectOfType<UIController>();

        var nest = Play.Marker("cube_03_letter_n");
        var xylophone = Play.Marker("cube_05_letter_x");
        nest.SetStatus(TrackableBehaviour.Status.TRACKED);
        // The Spanish letter face's own switch button comes up when that face is found.
        Run.Until(() => ui.btSwitchNN.gameObject.activeSelf);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => xylophone.GetComponent<WelveLorGeneration>() != null);
        nest.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Host.Frame();

        // Once the letter face is lost, its button must go, even though the xylophone was found
        // after it.
        Assert.False(ui.btSwitchNN.gameObject.activeSelf);
    }

    [Fact]
    public void ThePetsBookCoverOutOfViewAfterAPageWasFoundEndsItsFirstTimePrompt()
    {
        // The server grants the account the ADIV1 product for a year from today before Main opens.
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ADIV1", System.DateTime.Today.AddYears(1)));
        Extra.Shelf(APPTYPE.CALBENIX);
        var book = Object.FindObjectOfType<UIController>().gridShelf.itemsCalbenix.Single(c => c.slugItem == "ADIV1").GetComponent<Button>();
        book.Tap();
        // The test waits until Takes reports false for the book's button.
        Run.Until(() => !Takes(book));

        var cover = Play.Marker("marker_calbenix_cover_adiv1");
        cover.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => cover.GetComponent<WelveLorGeneration>() != null);
        Play.Marker("marker_calbenix_adiv1_01").SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Frame();
        cover.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Host.Frame();

        // Losing the cover after a page was found marks the book's first-time prompt as done, with
        // the value 1.
        Assert.Equal(1, PlayerPrefs.GetInt("FIRST_TIME_ADIV1"));
    }

    [Fact]
    public void AFaceOutOfViewLeavesTheShownFacesWordSpelling()
    {
        Play.FreshDevice("face-word");
        Play.TrialInMain();

        var sun = Play.Marker("cube_04_letter_s");
        var xylophone = Play.Marker("cube_05_letter_x");
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => sun.GetComponent<Sun_Experience>() != null);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(0.2f);
        sun.SetStatus(TrackableBehaviour.Status.NO_POSE);

        // One LetterInSubstantive is expected per letter of the word, so "xylophone" gives 9. The
        // wait is bounded at 10.
        Run.Until(() => xylophone.GetComponentsInChildren<LetterInSubstantive>().Length == "xylophone".Length, 10);
    }

    [Fact]
    public void AClearedFaceLeavesTheNextShownFaceToResume()
    {
        Play.FreshDevice("face-cleared");
        Play.TrialInMain();

        var sun = Play.Marker("cube_04_letter_s");
        var xylophone = Play.Marker("cube_05_letter_x");
        sun.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => sun.GetComponent<Sun_Experience>() != null);
        sun.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(0.5f);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(3);
        // The sun has been lost for 0.5 s and the xylophone found, so the sun's experience must
        // have been cleared.
        Assert.Null(sun.GetComponent<Sun_Experience>());
        xylophone.SetStatus(TrackableBehaviour.Status.NO_POSE);
        Run.For(0.5f);
        xylophone.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.For(3);

        // Bringing the xylophone back must not duplicate its experience component or its "Text"
        // child.
        Assert.Single(xylophone.GetComponents<Xylophone_Experience>());
        Assert.Single(xylophone.transform.Cast<Transform>(), t => t.name == "Text");
    }

    [Fact]
    public void TheCompanionRemindsAChildWhoLeavesTheCameraIdle()
    {
        Play.FreshDevice("reminder");
        Play.ParentInMain();
        var ui = Object.FindObjectOfType<UIController>();
        var voice = ui.reminderTracking.GetComponent<AudioSource>();

        // The parent leaves the menu for the camera (its close button).
        ParentDevice.OpenMenu();
        Object.FindObjectOfType<UIMenuBar>().transform.Find("ButtonClose").GetComponent<Button>().Tap();
        // 49 × 30 frames pass with no clip, then 2 × 30 more. Counting 30 frames a second, the
        // reminder must start between 49 s and 51 s of idle camera time.
        Host.Run(49 * 30);
        Assert.Null(voice.clip);
        Host.Run(2 * 30);

        // Any one of the five reminder clips is accepted.
        Assert.Contains(voice.clip.name, new[] { "Hello_Are_You_There", "Hello_Are_You_There_Lets_Explore", "Hello_Are_You_There_Lets_Learn",
                                                 "Hello_Are_You_There_Lets_Play", "Hey_Do_You_Want_Play_With_Me" });
        Assert.True(ui.reminderTracking.visualReminder.activeSelf);
    }

    [Fact]
    public void PlayingAStoryOpensItsScriptFromTheStoryBundle()
    {
        Play.FreshDevice("story");
        Play.ParentInMain();
        using var exceptions = new Exceptions();

        Play.OpenCard("K_NAT_Extinction_Dinosaurs");
        // The scene name alone is not enough. The wait also needs the title text to be filled,
        // since the title comes from the script loaded from the bundle.
        Run.Until(() => SceneManager.GetActiveScene().name == "Story" && Object.FindObjectOfType<Story>().titleText.text != "");
        var story = Object.FindObjectOfType<Story>();

        Assert.Equal("Extinction Dinosaurs", story.titleText.text);
        Assert.True(story.titleView.activeSelf);
        // The story bundle's name ends with the app language, here English.
        Assert.Contains("GET /v2.60/StandaloneLinux64/stories_k_nat_extinction_dinosaurs_en", Servers.Server.Requests);

        // "Begin" ends the title chapter with its question (the picture question the story adds); a wrong picture is
        // cleared to try again; its right pictures and "next" turn to the next page.
        story.ui.buttonBegin.GetComponent<Button>().Tap();
        var question = story.uiQuestionMultiImage;
        // The test waits until the question is shown with all four picture options.
        Run.Until(() => question.gameObject.activeSelf && question.optionsContainer.childCount == 4);
        question.optionsContainer.GetComponentsInChildren<UIOptionMultipleSelectionImage>().First(o => !o.isCorrect).GetComponent<Button>().Tap();
        question.buttonNext.GetComponent<Button>().Tap();
        // 300 frames give the wrong pick time to clear before the right pictures are chosen.
        Host.Run(300);
        foreach (var option in question.optionsContainer.GetComponentsInChildren<UIOptionMultipleSelectionImage>().Where(o => o.isCorrect))
            option.GetComponent<Button>().Tap();
        question.buttonNext.GetComponent<Button>().Tap();
        Run.Until(() => story.pageView.activeSelf);
        Assert.Equal("Extinction Dinosaurs.", story.pageText.text);

        // The exit button closes the story back to Main.
        ChallengeController.instance.contButtonExitScene.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        // Each exception's type name and stack trace are listed, so a failure message shows where
        // the exception was raised.
        Assert.Empty(exceptions.All.Select(e => e.GetType().Name + " " + e.StackTrace));
    }

    [Fact]
    public void ThePrintableResourcesAreListedKeptAndOpened()
    {
        Play.FreshDevice("resources");
        Play.ParentInMain();
        var windows = Object.FindObjectOfType<UIController>().uIWindowsAccessActivities;
        // The resource listing is kept as JSON under persistentDataPath, and the test waits for
        // that file to be written.
        string kept = Path.Combine(Application.persistentDataPath, "Resources", "resources_pleiq.json");

        Play.OpenCatalogue();
        Run.Until(() => File.Exists(kept));
        windows.headerResource.GetComponent<Button>().Tap();
        var cards = Object.FindObjectsOfType<UIAccessResourceElement>();
        // The resources tab shows exactly two cards.
        Assert.Equal(2, cards.Length);
        cards.Single(c => c.textTitle.text == "Number cards").GetComponent<Button>().Tap();

        // The kept file holds the other resource's title too, so the whole listing is saved, not
        // only the opened card.
        Assert.Contains("Letter templates", File.ReadAllText(kept));
        // Tapping the card opens the English PDF's address, recorded as the last entry in
        // Host.OpenedURLs.
        Assert.Equal("https://resources-dev.example/Assets/Resources/numbers_en.pdf", Host.OpenedURLs.Last());
    }
}
