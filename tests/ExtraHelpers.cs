// Helpers for the extra-job tests: a device in the free trial or logged in as a parent in Main, and scene-like objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Extra
{
    /// <summary>
    /// A fresh device as the play tests make it (the project's static state new), reading the repository's
    /// Resources.
    /// </summary>
    static void FreshDevice(string name)
    {
        Play.FreshDevice(name);
        Host.ResourcesPath = null;
    }

    /// <summary>A fresh device that takes the free trial from the Login scene and reaches Main.</summary>
    public static void TrialInMain()
    {
        FreshDevice("extra-trial");
        Play.TrialInMain();
    }

    /// <summary>
    /// A parent's device (ParentDevice.Saved) launched anew, its app opened to Main with the camera up. grant runs on the
    /// account's e-mail before the app starts (the test's own call to the server stand-in).
    /// </summary>
    public static void ParentInMain(Action<string> grant = null)
    {
        FreshDevice("extra-parent");
        ParentDevice.Saved("extra-parent");
        grant?.Invoke(ParentDevice.Email);
        ParentDevice.Open();
        Run.Until(() => DataController.vuforiaHasInitialized);
    }

    /// <summary>
    /// A UI object of the project's type with its serialized fields filled as the scene table fills
    /// a scene's (its art and sound unset), and its buttons wired as the scene table wires a scene's (its Taps), as a prefab
    /// or scene object would hold it.
    /// </summary>
    public static T Made<T>(string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.AddComponent<RectTransform>();
        var c = Scenes.Add(go, typeof(T).FullName);
        typeof(Scenes).GetMethod("Serialized", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c, 0 });
        typeof(Scenes).GetMethod("Wire", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(IEnumerable<Component>) }).Invoke(null, new object[] { new[] { c } });
        return (T)c;
    }
}
