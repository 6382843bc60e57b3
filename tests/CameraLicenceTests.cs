// The way into AR from Main: the camera permission the app asks for, the cube faces a parent's licence opens and the book
// covers and pages of the books the parent owns (each showing its experience without an exception, in the cubes' mode and in
// its book's own mode; a page's hub), the cube a face takes, and the object a face shows kept under its own slug.
using System.Linq;
using RalraRa;
using UnityEngine.Android;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class CameraLicenceTests
{
    [Fact]
    public void TappingThePermissionWindowStartsTheCamera()
    {
        Play.FreshDevice("permission");
        Permission.granted.Clear();
        Play.ParentInMain();
        var window = UIViewsController.instance.uIWindowsPermission;
        Assert.Equal(1f, window.canvasGroup.alpha);
        Assert.False(DataController.instance.haveCameraPermission);

        window.rectButton.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => DataController.vuforiaHasInitialized && DataController.instance.haveCameraPermission);
    }

    [Fact]
    public void ALicensedParentsCubeFacesAndBookPagesShowTheirExperiences()
    {
        Play.FreshDevice("licensed-faces");
        Extra.ParentInMain(OwnEveryBook);
        // The letter, number and symbol faces of the shipped marker list (a companion face opens a hub).
        var cubes = new[] { PleIQARController.Cube1, PleIQARController.Cube2, PleIQARController.Cube3, PleIQARController.Cube4,
                            PleIQARController.Cube5, PleIQARController.Cube6, PleIQARController.Cube7, PleIQARController.Cube8 };
        var faces = cubes.SelectMany(c => c.trackables.Values).Where(t => !t.Contains("companion"));

        foreach (var face in faces) Scan(face);
        // Every book cover and page, in the cubes' mode: the parent owns every book (the TV's marker is of none).
        foreach (var page in Pages()) Scan(page.nameTrackable, !string.IsNullOrEmpty(page.book));
    }

    [Fact]
    public void EveryBooksPagesShowTheirExperiencesInTheBooksOwnMode()
    {
        Extra.ParentInMain(OwnEveryBook); // the app reads its marker lists as it starts
        foreach (var book in Pages().GroupBy(p => p.book).Where(b => !string.IsNullOrEmpty(b.Key)).ToList())
        {
            // Each book on a device just started, chosen on the shelf; the coin counter's hidden toggle opens the handwriting
            // books CAL30 and CAL40 here instead of their own app.
            Extra.ParentInMain(OwnEveryBook);
            if (book.Key is "CAL30" or "CAL40") HandwritingMockups();
            OpenBook(book.Key);
            foreach (var page in book) Scan(page.nameTrackable);
        }
    }

    /// <summary>A code of every book among the parent's active codes (the test's own call, as accepted codes would list them).</summary>
    internal static void OwnEveryBook(string email)
    {
        foreach (char c in "ABCDEFHIJKLMNOPQRSTUV") Own("CX" + c + "-")(email);
    }

    /// <summary>One book's code among the parent's active codes (the test's own call).</summary>
    internal static System.Action<string> Own(string code) => email => Servers.Server.GrantBookCode(email, code, System.DateTime.Today.AddYears(1));

    /// <summary>The covers and pages of every book that the app's marker lists hold.</summary>
    internal static System.Collections.Generic.List<InfoPage> Pages() => typeof(PleIQARController).GetFields().Where(f => f.FieldType == typeof(WelveLorBookCX))
        .SelectMany(f => ((WelveLorBookCX)f.GetValue(null)).trackables.Values).ToList();

    /// <summary>Chooses the book on the shelf, opened as the child can: Main is then in its mode.</summary>
    internal static void OpenBook(string book)
    {
        Extra.Shelf();
        UnityEngine.Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == book).GetComponent<Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.cxMode.ToString() == book &&
                        DataController.ARDisplay == ARDISPLAY.BOOKS);
        UnityEngine.Host.Run(30);
    }

    /// <summary>Main's camera, held over the cube or page (a hub's button is pressed where it shows).</summary>
    public static UnityEngine.Camera ARCamera => UnityEngine.GameObject.Find("ARCamera").GetComponent<UnityEngine.Camera>();

    /// <summary>The coin counter's 20th tap turns on the handwriting books' mockups and reloads Main; CAL30 and CAL40 then open here.</summary>
    static void HandwritingMockups()
    {
        var coins = UnityEngine.Object.FindObjectOfType<UICoinsIndicator>();
        for (int i = 0; i < 20; i++) coins.coinCounter.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.Object.FindObjectOfType<UICoinsIndicator>() is { } reloaded && reloaded != coins);
    }

    // The page's hub, held up, opens the activity: its challenge's scene comes in.
    internal static void PlaysFromHub(string slug, string page)
    {
        Play.FromHub(slug, page);
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name is var s && s.StartsWith("Challenge_") && s != "Challenge_Explanation");
        Assert.Equal(slug, ChallengeController.instance.challengePlayed);
    }

    // The marker held up is refused: no experience, the bar says so.
    internal static void Refused(string name)
    {
        var views = UIViewsController.instance;
        var marker = Play.Marker(name);
        Run.Until(() => views.cGBarMsg.alpha == 0);
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => views.cGBarMsg.alpha == 1 && views.textbarMsg.text == DataController.instance.GetTextUI("ui_this_experience"));
        Assert.Null(marker.GetComponent<WelveLorGeneration>());
        marker.SetStatus(TrackableBehaviour.Status.NO_POSE);
    }

    /// <summary>
    /// The marker comes into view: its experience (or hub) is built from its bundles' prefabs and plays a while; then the marker
    /// leaves the camera. Nothing throws.
    /// </summary>
    internal static void Scan(string face, bool shows = true)
    {
        var marker = Play.Marker(face);
        using var exceptions = new Exceptions();
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        var within = Run.Within(shows ? 3 : 0);
        while (!Shows(marker) && within()) UnityEngine.Host.Frame();
        UnityEngine.Host.Run(90);
        Assert.True(shows == (marker.GetComponent<WelveLorGeneration>() != null), face);
        marker.SetStatus(TrackableBehaviour.Status.NO_POSE);
        UnityEngine.Host.Run(90);
        Assert.True(exceptions.All.Count == 0, face + ": " + string.Join(" | ", exceptions.All.Select(e => e.Message + e.StackTrace)));
    }

    /// <summary>The marker's experience (or hub's character) is built from its bundles' prefabs.</summary>
    internal static bool Shows(TrackableBehaviour marker) =>
        marker.GetComponents<Letter>().Any(l => !(l is VisualLoaderExperience)) && marker.GetComponent<AsyncExperienceLoader>() is not { IsLoading: true };

    // A parent owning TLN1's workbook code chooses the book on the shelf and scans that page: its hub's buttons.
    static HubButtonInfo[] Tln1PageHub(int page)
    {
        Extra.ParentInMain(Own("CXA-"));
        OpenBook("TLN1");
        Play.Marker(PleIQARController.CX_TLN1.trackables[page].nameTrackable).SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        return UnityEngine.Object.FindObjectsOfType<HubButtonInfo>();
    }

    [Fact]
    public void AnOwnedBooksPageHubShowsItsTypesActivitiesAndOneOpens()
    {
        // The tracing page's hub ("TracingUpLow") holds the book's letters to trace and the pattern trace, not the blocked button.
        var buttons = Tln1PageHub(7);
        Assert.Equal(new[] { "KIN_LIN_1_Uppercase", "KIN_LIN_2_Lowercase", "KIN_VIS_Pattern_Trace_1" },
            buttons.Select(b => b.infoActivity.slugActivity).OrderBy(s => s));

        Reach.Press(ARCamera, buttons.Single(b => b.infoActivity.slugActivity == "KIN_LIN_1_Uppercase").transform.position);
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Assert.Equal("KIN_LIN_1_Uppercase", ChallengeController.instance.challengePlayed);
    }

    [Fact]
    public void TheCardsHubOfTln1sPage14PlaysTheCardsInTheBooksMode()
    {
        // Page 14's hub ("Cards") opens the letter cards in TLN1's mode, which run a while.
        var buttons = Tln1PageHub(14);
        using var exceptions = new Exceptions();
        Reach.Press(ARCamera, buttons.Single(b => b.infoActivity.slugActivity == "LIN_VIS_1_Cards").transform.position);
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_1_Cards");
        UnityEngine.Host.Run(300);
        exceptions.None();
    }

    [Fact]
    public void AnSEditionsOwnerHoldsUpItsCoversAndPlaysItsPagesHubAndOneWhoOwnsNeitherEditionIsRefused()
    {
        // A parent owning only an S edition's code chooses it on the shelf: its book's covers show, and a page's hub (a
        // page of its book's) opens its activity.
        foreach (var (book, code, page, slug) in new (string, string, System.Func<InfoPage>, string)[] {
            ("CAL11S", "CXM-", () => PleIQARController.CX_CAL11.trackables[1], "KIN_LIN_Script_Letters_Pair_Vocals"),
            ("CAL12S", "CXN-", () => PleIQARController.CX_CAL12.trackables[1], "LIN_MAT_Count_Syllables_Filling_3"),
            ("CAL20S", "CXO-", () => PleIQARController.CX_CAL20.trackables[3], "LIN_VIS_Select_Element_Group_1") })
        {
            Extra.ParentInMain(Own(code));
            OpenBook(book);
            foreach (var cover in PleIQARController.CX_COVERS.trackables.Values.Where(c => c.book == book[..^1])) Scan(cover.nameTrackable);
            PlaysFromHub(slug, page().nameTrackable);
        }

        // One who owns CAL12S but neither CAL11 nor CAL11S holds up CAL11's cover and a page in his book's mode: each refused, the bar says so.
        Extra.ParentInMain(Own("CXN-"));
        OpenBook("CAL12S");
        foreach (var refused in new[] { PleIQARController.CX_COVERS.trackables[8], PleIQARController.CX_CAL11.trackables[1] })
            Refused(refused.nameTrackable);
    }

    [Fact]
    public void AWorkbooksOwnerPlaysItsHubOnAnotherBooksPageAndIsRefusedAPageItsBookDoesNotHold()
    {
        // A parent owning only FSC45 chooses it on the shelf: JCS1's page 1, not among FSC45's pages, is refused, the bar says
        // so; JCS1's page 6, one of FSC45's, opens its mode's hub, whose initial syllable opens.
        Extra.ParentInMain(Own("CXP-"));
        OpenBook("FSC45");
        Refused("marker_jcs1_01");

        PlaysFromHub("LIN_VIS_Initial_Syllable_1", "marker_jcs1_06");
    }

    [Fact]
    public void Val1sOwnerIsRefusedJcs1sPage15InTheCubesModeAndPlaysItsHubInVal1s()
    {
        // A parent owning only VAL1 holds up JCS1's page 15, one of VAL1's, in the cubes' mode: refused (JCS1's content), the
        // bar says so; chosen on the shelf, VAL1's hub on it opens its activity.
        Extra.ParentInMain(Own("CXT-"));
        Refused("marker_jcs1_15");

        OpenBook("VAL1");
        PlaysFromHub("LIN_KIN_Read_Relation_Words_2", "marker_jcs1_15");
    }

    [Fact]
    public void ANumberFaceTakesItsOwnCube()
    {
        Play.FreshDevice("number-cube");
        Play.ParentInMain();
        string three = PleIQARController.Cube6.trackables['3'], four = PleIQARController.Cube6.trackables['4'];
        string k = PleIQARController.Cube3.trackables['K'];

        // With cube 6's "3" in view a face of cube 3 shows, and cube 6's "4" is refused.
        foreach (var face in new[] { three, k, four }) Play.Marker(face).SetStatus(TrackableBehaviour.Status.TRACKED);
        UnityEngine.Host.Frame();

        Assert.Equal(new[] { three, k }, PleIQDataTrackable.trackableInTracking);
    }

    [Fact]
    public void TheGuitarFaceIsKeptAsTheGuitar()
    {
        Play.FreshDevice("guitar");
        Play.ParentInMain();

        Play.Marker("cube_02_letter_g").SetStatus(TrackableBehaviour.Status.TRACKED);
        UnityEngine.Host.Frame();

        Assert.Contains("guitar_ar", PleIQDataTrackable.slugsObjectsInTracking);
    }

    // VAL1's chimney (its page on CAL12's marker 7, in the book's mode, which is in Spanish): its name's letters come in over it,
    // and a touch on it puffs a cloud from it.
    [Fact]
    public void Val1sChimneyShowsItsNameAndPuffsACloudAtATouch()
    {
        Extra.ParentInMain(Own("CXT-"));
        OpenBook("VAL1");
        using var exceptions = new Exceptions();
        var marker = Play.Marker("marker_cal12_07");
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        string Spelled() => string.Concat(marker.GetComponentsInChildren<Substantive>().Where(w => w.name == "wordStringchimney").SelectMany(w => w.transform.Cast<UnityEngine.Transform>()).Select(l => l.name));
        Run.Until(() => Spelled() == "chimenea", 10, Spelled());
        var chimney = marker.GetComponentInChildren<Chimney>();
        Reach.Press(ARCamera, chimney.GetComponent<UnityEngine.Collider>().bounds.center);

        Assert.Contains(chimney.GetComponentsInChildren<UnityEngine.ParticleSystem>(), cloud => cloud.isPlaying);
        exceptions.None();
    }

    [Fact]
    public void TheHiddenHandwritingToggleOpensACal30PageWithItsHub()
    {
        Play.FreshDevice("cal30-hub");
        Play.ParentInMain();

        // With the handwriting books' mockups on, CAL30 opens without a code.
        HandwritingMockups();
        OpenBook("CAL30");

        // The book's first page: Sytaro's hub holds the page's activity, not the blocked hub's one button.
        using var exceptions = new Exceptions();
        Play.Marker(PleIQARController.CX_CAL30.trackables[0].nameTrackable).SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        Assert.Equal(new[] { "LIN_VIS_Read_Texts_Fluently" }, UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Select(b => b.infoActivity.slugActivity));
        exceptions.None();
    }

    // A Calbenix parent holds the clay page up twice: its hub is built each time (the pets' hubs searched with it), and
    // the Calbenix hub list stays as the app read it.
    [Fact]
    public void ACalbenixPageHubBuiltTwiceLeavesTheCalbenixHubsAsRead()
    {
        Play.FreshDevice("calbenix-hub-twice");
        Play.CalbenixInMain("APLA1");
        int hubs = WelveLorInfo.instance.accessInfo.hubsCalbenix.Count;
        for (int i = 0; i < 2; i++) Scan(PleIQDataTrackable.ReviewPA(PleIQARController.PlaCalbenix, 0));
        Assert.Equal(hubs, WelveLorInfo.instance.accessInfo.hubsCalbenix.Count);
    }
}
