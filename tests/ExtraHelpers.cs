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
    /// account's e-mail before the app starts (the test's own call to the server stand-in). In English unless told.
    /// </summary>
    public static void ParentInMain(Action<string> grant = null, string language = "EN")
    {
        FreshDevice("extra-parent");
        ParentDevice.Saved("extra-parent", language: language);
        grant?.Invoke(ParentDevice.Email);
        ParentDevice.Open();
        Run.Until(() => DataController.vuforiaHasInitialized);
    }

    /// <summary>
    /// The shelf of that mode (the books' or Calbenix's) opened as the child can on Main's screen: in the trial, the preview's books
    /// row (its form filled and sent where the device never sent it); else the parents' menu's row of that mode, where Main is in
    /// another (Main reopens in it, in Spanish, on its shelf), and the bar's shelf button where it does not show the shelf; done once it shows.
    /// </summary>
    public static void Shelf(APPTYPE mode = APPTYPE.CX)
    {
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        if (DataController.instance.InTrialdMode())
        {
            UnityEngine.Object.FindObjectsOfType<UIGridShelfPreviewRow>().Single(r => r.infoItem.info == INFO_PREVIEW.CX).GetComponent<UnityEngine.UI.Button>().Tap();
            var form = ui.windowsTrialData;
            Run.Until(() => form.containeTrialData.activeSelf || Shows(ui));
            if (form.containeTrialData.activeSelf)
            {
                form.inputTrialDataName.Type("Ana");
                string email = "trial-" + Guid.NewGuid().ToString("N") + "@mail.example";
                foreach (var field in new[] { form.inputTrialDataEmail1, form.inputTrialDataEmail2 }) field.Type(email);
                form.containeTrialData.transform.Find("ButtonContinue").GetComponent<UnityEngine.UI.Button>().Tap();
            }
        }
        else
        {
            if (DataController.appType != mode)
            {
                ParentDevice.OpenMenu();
                UnityEngine.Object.FindObjectsOfType<UIItemAccountExtended>().Single(r => r.appType == mode).GetComponent<UnityEngine.UI.Button>().Tap();
                // A mode in the language already set keeps Main: the menu's close opens the shelf of the mode chosen.
                if (!ui.reload) ParentDevice.CloseMenu();
                Run.Until(() => UnityEngine.Object.FindObjectOfType<UIController>() is { } now && (now != ui || !ui.reload));
                Host.Run(30);
                ui = UnityEngine.Object.FindObjectOfType<UIController>();
            }
            // Main back from a challenge does not open it.
            if (!Shows(ui)) ui.iconSprite.GetComponent<UnityEngine.UI.Button>().Tap();
        }
        Run.Until(() => UnityEngine.Object.FindObjectOfType<UIController>() is { } shown && Shows(shown) && DataController.vuforiaHasInitialized);
    }

    /// <summary>Whether the shelf shows: a cover of its grid takes the touch.</summary>
    public static bool Shows(UIController ui) => ui.gridShelf.contenScrollView.GetComponentsInChildren<UnityEngine.UI.Button>().Any(Reach.Takes);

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
