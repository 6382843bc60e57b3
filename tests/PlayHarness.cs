// Harness for the play jobs: the content a device gets beyond Resources/ (marker list, bundle index and manifest, bundles on the
// server stand-in's bundle path), and the Main scene entered through the free trial or as a saved parent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public static class Play
{
    // Bundle key -> the asset paths it holds (a bundle on the stand-in is its asset list, one path a line).
    static readonly Dictionary<string, string[]> Bundles = new Dictionary<string, string[]>
    {
        ["obj/prefabs/sun"] = new[] { "assets/assetbundle/objects/sun.prefab" },
        ["env/sun_environment"] = new[] { "assets/assetbundle/environments/sun_environment.prefab" },
        ["obj/names/en/sun"] = new[] { "assets/assetbundle/names/en/sun.wav" },
    };

    // The marker list: cube 4 (its hub face and its letters).
    const string Markers = @"{""groups"":[{""group"":""Cube4"",""markers"":[
        {""key"":""4"",""trackable"":""cube_04_companion"",""slug"":""""},
        {""key"":""P"",""trackable"":""cube_04_letter_p"",""slug"":""planet""},
        {""key"":""Q"",""trackable"":""cube_04_letter_q"",""slug"":""quixote""},
        {""key"":""R"",""trackable"":""cube_04_letter_r"",""slug"":""robot""},
        {""key"":""S"",""trackable"":""cube_04_letter_s"",""slug"":""sun""},
        {""key"":""T"",""trackable"":""cube_04_letter_t"",""slug"":""turtle_ar""}]},
      {""group"":""CX_TLN1"",""markers"":[{""key"":""0"",""trackable"":""marker_tln1_03_lion"",""book"":""TLN1"",""page"":3}]}]}";

    static string content;
    public static bool Logs;

    /// <summary>
    /// A fresh device (Run.FreshDevice) whose Resources are the repository's plus the content above, with the camera
    /// permission granted and the server stand-in serving the bundles.
    /// </summary>
    public static void FreshDevice(string name)
    {
        Run.FreshDevice(name);
        NewProcess();
        Servers.PointAt(Servers.Server.BaseUrl);
        Host.ResourcesPath = Content();
        Servers.Server.BundlesFolder = Path.Combine(content, "..", "bundles");
        UnityEngine.Android.Permission.granted.Add(UnityEngine.Android.Permission.Camera);
    }

    /// <summary>The project's static state as a new launch of the app finds it: every type initialised again.</summary>
    static void NewProcess()
    {
        foreach (var type in typeof(StartGame).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
            var il = init.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)init.CreateDelegate(typeof(Action)))();
        }
    }

    static string Content()
    {
        if (content != null) return content;
        string root = Path.Combine(Path.GetTempPath(), "play-content-" + Guid.NewGuid().ToString("N"));
        string repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "Resources"))) repo = Path.GetDirectoryName(repo);
        repo = Path.Combine(repo, "Resources");
        content = Path.Combine(root, "Resources");
        foreach (var file in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(content, Path.GetRelativePath(repo, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        Write("Trackables/trackables.json", Markers);
        var items = new List<string>();
        Directory.CreateDirectory(Path.Combine(root, "bundles"));
        foreach (var bundle in Bundles)
        {
            string file = bundle.Key.Replace('/', '_');
            File.WriteAllLines(Path.Combine(root, "bundles", file), bundle.Value);
            items.Add($"{{\"assetBundle\":\"{bundle.Key}\",\"versionHashStr\":\"{Math.Abs(bundle.Key.GetHashCode()):x32}\",\"crc\":0,\"size\":0,\"fileName\":\"{file}\"}}");
        }
        Write("AssetBundleInfo/StandaloneLinux64/assetBundleInfo.json.json", "{\"items\":[" + string.Join(",", items) + "]}");
        return content;
    }

    static void Write(string path, string text)
    {
        string to = Path.Combine(content, path);
        Directory.CreateDirectory(Path.GetDirectoryName(to));
        File.WriteAllText(to, text);
    }

    /// <summary>Starts the app and takes the free trial from the Login scene to Main (English).</summary>
    public static void TrialInMain()
    {
        Host.SceneBuilder = n => { Scenes.Build(n); if (Logs) Debug.unityLogger.logEnabled = true; };
        PlayerPrefs.SetString("LANGUAGE", "EN");
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        UnityEngine.Object.FindObjectOfType<OnboardingLoginSignUp>().OpenFreeTrial();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.vuforiaHasInitialized);
    }

    /// <summary>The marker object of that trackable in the Main scene.</summary>
    public static TrackableBehaviour Marker(string trackable) =>
        UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == trackable);
}
