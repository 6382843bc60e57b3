// The play jobs (shelf, bundles, AR markers, hubs, reminders, activities) and the locks and AR gates they rest on.
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ScanningACubeFaceShowsItsExperience()
    {
        Play.FreshDevice("scan");
        Play.TrialInMain();

        var marker = Play.Marker("cube_04_letter_s");
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => marker.GetComponent<Sun_Experience>() != null);

        Assert.NotNull(marker.transform.Find("Character"));
        Assert.Contains("GET /v2.60/StandaloneLinux64/obj_prefabs_sun", Servers.Server.Requests);
    }

    [Fact]
    public void AMarkerOfABookNotOwnedIsRefused()
    {
        Play.FreshDevice("refused");
        Play.TrialInMain();

        var page = Play.Marker("marker_tln1_03_lion");
        page.SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Frame();

        Assert.Null(page.GetComponent<WelveLorGeneration>());
        Assert.Equal(DataController.instance.GetTextUI("ui_this_experience"), UIViewsController.instance.textbarMsg.text);
    }
}
