// The way into AR from Main: the camera permission the app asks for, the cube faces a parent's licence opens (each showing its
// experience without an exception), and the object a face shows kept under its own slug.
using System.Linq;
using UnityEngine.Android;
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
    public void ALicensedParentsCubeFacesShowTheirExperiences()
    {
        Play.FreshDevice("licensed-faces");
        Play.ParentInMain();
        // The letter, number and symbol faces of the shipped marker list (a companion face opens a hub).
        var cubes = new[] { PleIQARController.Cube1, PleIQARController.Cube2, PleIQARController.Cube3, PleIQARController.Cube4,
                            PleIQARController.Cube5, PleIQARController.Cube6, PleIQARController.Cube7, PleIQARController.Cube8 };
        var faces = cubes.SelectMany(c => c.trackables.Values).Where(t => !t.Contains("companion"));

        foreach (var face in faces)
        {
            var marker = Play.Marker(face);
            using var exceptions = new Exceptions();
            marker.SetStatus(TrackableBehaviour.Status.TRACKED);
            // Its experience is built from its bundles' prefabs and plays a while; then the face leaves the camera.
            Run.Until(() => marker.GetComponents<Letter>().Any(l => !(l is VisualLoaderExperience)) &&
                            marker.GetComponent<AsyncExperienceLoader>() is { IsLoading: false });
            UnityEngine.Host.Run(90);
            marker.SetStatus(TrackableBehaviour.Status.NO_POSE);
            UnityEngine.Host.Run(90);
            Assert.True(exceptions.All.Count == 0, face + ": " + string.Join(" | ", exceptions.All.Select(e => e.Message + e.StackTrace)));
        }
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
