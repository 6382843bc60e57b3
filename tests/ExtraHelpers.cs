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
    /// Resources: the tests here give the marker sets they scan themselves.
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
    /// A fresh device where a parent with a running licence is saved as logged in: the app
    /// synchronizes with the server stand-in and reaches Main. grant runs on the new account's
    /// e-mail before the app starts (the test's own call to the server stand-in).
    /// </summary>
    public static void ParentInMain(Action<string> grant = null)
    {
        FreshDevice("extra-parent");
        string email = "extra-" + Guid.NewGuid().ToString("N") + "@mail.example";
        var session = Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"secret123\",\"password_confirmation\":\"secret123\",\"preferences\":{\"locale\":\"en\",\"locale2\":\"es\"}}}");
        string token = (string)session["jwt"];
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        grant?.Invoke(email);
        var child = Run.Call("POST", "children", "{\"child\":{\"name\":\"Tomas\",\"age\":5,\"color\":\"blue\"}}", token);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "user_info.json"),
            "{\"jwt\":\"" + token + "\",\"email\":\"" + email + "\",\"typeUser\":\"Parent\",\"locale\":\"en\",\"locale2\":\"es\",\"childrens\":[" + child.ToJsonString() + "]}");
        foreach (var pref in new[] { ("USER_TYPE", "PARENT"), ("MODE_APP", "COMPLETED"), ("LANGUAGE", "EN") }) PlayerPrefs.SetString(pref.Item1, pref.Item2);
        PlayerPrefs.SetInt("LOGED_USER", 1);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.vuforiaHasInitialized);
    }

    /// <summary>
    /// A UI object of the project's type with its serialized fields filled as the scene table fills
    /// a scene's (its art and sound unset), as a prefab or scene object would hold it.
    /// </summary>
    public static T Made<T>(string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.AddComponent<RectTransform>();
        var c = Scenes.Add(go, typeof(T).FullName);
        typeof(Scenes).GetMethod("Serialized", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { c, 0 });
        return (T)c;
    }
}
