// The way into AR from Main: the camera permission the app asks for, the cube faces a parent's licence opens and the book
// covers and pages (each showing its experience without an exception, a page only if its book is open to the parent; a page's
// hub of an owned book), the cube a face takes, and the object a face shows kept under its own slug.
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

        window.TouchButton();
        Run.Until(() => DataController.vuforiaHasInitialized && DataController.instance.haveCameraPermission);
    }

    [Fact]
    public void ALicensedParentsCubeFacesAndBookPagesShowTheirExperiences()
    {
        Play.FreshDevice("licensed-faces");
        Play.ParentInMain();
        // The letter, number and symbol faces of the shipped marker list (a companion face opens a hub).
        var cubes = new[] { PleIQARController.Cube1, PleIQARController.Cube2, PleIQARController.Cube3, PleIQARController.Cube4,
                            PleIQARController.Cube5, PleIQARController.Cube6, PleIQARController.Cube7, PleIQARController.Cube8 };
        var faces = cubes.SelectMany(c => c.trackables.Values).Where(t => !t.Contains("companion"));
        // Every book cover and page: those of the books open to every account (QUADAVIK, CIMX) show; the others want a code
        // of their book, which the parent has not.
        var pages = typeof(PleIQARController).GetFields().Where(f => f.FieldType == typeof(WelveLorBookCX))
            .SelectMany(f => ((WelveLorBookCX)f.GetValue(null)).trackables.Values).ToList();
        var hidden = pages.Where(p => p.book is not ("QUADAVIK" or "CIMX")).Select(p => p.nameTrackable).ToList();

        foreach (var face in faces.Concat(pages.Select(p => p.nameTrackable)))
        {
            var marker = Play.Marker(face);
            bool shows = !hidden.Contains(face);
            using var exceptions = new Exceptions();
            marker.SetStatus(TrackableBehaviour.Status.TRACKED);
            // Its experience (or hub) is built from its bundles' prefabs and plays a while; then the marker leaves the camera.
            Run.Until(() => !shows || marker.GetComponents<Letter>().Any(l => !(l is VisualLoaderExperience)) &&
                                      marker.GetComponent<AsyncExperienceLoader>() is not { IsLoading: true });
            UnityEngine.Host.Run(90);
            Assert.True(shows == (marker.GetComponent<WelveLorGeneration>() != null), face);
            marker.SetStatus(TrackableBehaviour.Status.NO_POSE);
            UnityEngine.Host.Run(90);
            Assert.True(exceptions.All.Count == 0, face + ": " + string.Join(" | ", exceptions.All.Select(e => e.Message + e.StackTrace)));
        }
    }

    [Fact]
    public void AnOwnedBooksPageHubShowsItsTypesActivitiesAndOneOpens()
    {
        Play.FreshDevice("book-hub");
        Extra.ParentInMain(email => Servers.Server.GrantBookCode(email, "CXA-", System.DateTime.Today.AddYears(1)));
        UnityEngine.Object.FindObjectOfType<UIController>().DisplayShelfProductsCX();
        UnityEngine.Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "TLN1").GetComponent<Button>().onClick.Invoke();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.cxMode == CXMODE.TLN1 &&
                        DataController.ARDisplay == ARDISPLAY.BOOKS);
        UnityEngine.Host.Run(30);

        // The tracing page's hub ("TracingUpLow") holds the book's letters to trace and the pattern trace, not the blocked button.
        Play.Marker(PleIQARController.CX_TLN1.trackables[7].nameTrackable).SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        var buttons = UnityEngine.Object.FindObjectsOfType<HubButtonInfo>();
        Assert.Equal(new[] { "KIN_LIN_1_Uppercase", "KIN_LIN_2_Lowercase", "KIN_VIS_Pattern_Trace_1" },
            buttons.Select(b => b.infoActivity.slugActivity).OrderBy(s => s));

        buttons.Single(b => b.infoActivity.slugActivity == "KIN_LIN_1_Uppercase").SendMessage("OnMouseDown", null);
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Assert.Equal("KIN_LIN_1_Uppercase", ChallengeController.instance.challengePlayed);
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

    [Fact]
    public void TheHiddenHandwritingToggleOpensACal30PageWithItsHub()
    {
        Play.FreshDevice("cal30-hub");
        Play.ParentInMain();

        // The coin counter's 20th tap turns on the handwriting books' mockups and reloads Main; CAL30 then opens without a code.
        var coins = UnityEngine.Object.FindObjectOfType<UICoinsIndicator>();
        for (int i = 0; i < 20; i++) coins.Touch();
        Run.Until(() => UnityEngine.Object.FindObjectOfType<UICoinsIndicator>() is { } reloaded && reloaded != coins);
        UnityEngine.Object.FindObjectOfType<UIController>().DisplayShelfProductsCX();
        UnityEngine.Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "CAL30").GetComponent<Button>().onClick.Invoke();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.cxMode == CXMODE.CAL30 &&
                        DataController.ARDisplay == ARDISPLAY.BOOKS);
        UnityEngine.Host.Run(30);

        // The book's first page: Sytaro's hub holds the page's activity, not the blocked hub's one button.
        using var exceptions = new Exceptions();
        Play.Marker(PleIQARController.CX_CAL30.trackables[0].nameTrackable).SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        Assert.Equal(new[] { "LIN_VIS_Read_Texts_Fluently" }, UnityEngine.Object.FindObjectsOfType<HubButtonInfo>().Select(b => b.infoActivity.slugActivity));
        exceptions.None();
    }
}
