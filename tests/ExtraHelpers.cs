// Helpers for the extra-job tests: a device in the free trial or logged in as a parent in Main, scene-like objects, and the log of opened URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Extra
{
    /// <summary>A fresh device that takes the free trial from the Login scene and reaches Main.</summary>
    public static void TrialInMain()
    {
        Run.FreshDevice("extra-trial");
        Host.SceneBuilder = Scenes.Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        UnityEngine.Object.FindObjectOfType<OnboardingLoginSignUp>().OpenFreeTrial();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        Host.Run(30);
    }

    /// <summary>
    /// A fresh device where a parent with a running licence is saved as logged in: the app
    /// synchronizes with the server stand-in and reaches Main. grant runs on the new account's
    /// e-mail before the app starts (the test's own call to the server stand-in).
    /// </summary>
    public static void ParentInMain(Action<string> grant = null)
    {
        Run.FreshDevice("extra-parent");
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
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        Host.Run(30);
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

    /// <summary>What the project logs while it runs (not printed), and the URLs it opens.</summary>
    public sealed class Log : ILogHandler, IDisposable
    {
        readonly ILogHandler previous = Debug.unityLogger.logHandler;
        readonly bool wasEnabled = Debug.unityLogger.logEnabled;
        public readonly List<string> Lines = new List<string>();

        public Log()
        {
            Debug.unityLogger.logHandler = this;
            Debug.unityLogger.logEnabled = true;
        }

        public IEnumerable<string> Urls =>
            Lines.Where(l => l.StartsWith("Application.OpenURL: ")).Select(l => l.Substring("Application.OpenURL: ".Length));

        public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args) =>
            Lines.Add(args == null || args.Length == 0 ? format : string.Format(format, args));

        public void LogException(Exception exception, UnityEngine.Object context) => Lines.Add("Exception: " + exception);

        public void Dispose()
        {
            Debug.unityLogger.logHandler = previous;
            Debug.unityLogger.logEnabled = wasEnabled;
        }
    }
}
