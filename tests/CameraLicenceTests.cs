// The way into AR from Main: the camera permission the app asks for, the cube faces a parent's licence opens, and the object
// a face shows kept under its own slug.
using UnityEngine.Android;
using Vuforia;
using Xunit;

public class CameraLicenceTests : System.IDisposable
{
    public void Dispose() => Play.Leave();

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
    public void ALicensedParentsCubeFaceShowsItsExperience()
    {
        Play.FreshDevice("licensed-face");
        Play.ParentInMain();

        var marker = Play.Marker("cube_04_letter_s");
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => marker.GetComponent<Sun_Experience>() != null);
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
}
