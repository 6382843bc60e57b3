// Harness for the play jobs: the content a device gets beyond Resources/ (bundle index and manifest, bundles on the server
// stand-in's bundle path), and the Main scene entered through the free trial or as a saved parent.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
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
        ["obj/prefabs/xylophone_ar"] = new[] { "assets/assetbundle/objects/xylophone_ar.prefab" },
        ["env/xylophone_environment"] = new[] { "assets/assetbundle/environments/xylophone_environment.prefab" },
        ["obj/names/en/xylophone"] = new[] { "assets/assetbundle/names/en/xylophone.wav" },
        ["challenges/lin_vis_dobble_1"] = new[] { "assets/assetbundle/challenges/lin_vis_dobble_1/sticker_magnifier_1.png" },
    };

    // Bundles with content (a zip of asset path -> text): a story's script and the narration of its pages.
    static readonly Dictionary<string, (string path, string text)[]> Zips = new Dictionary<string, (string, string)[]>
    {
        ["stories/k_inter_my_pink_skateboard/en"] = new[]
        {
            ("assets/assetbundle/stories/k_inter_my_pink_skateboard/script/script_en.json",
             "{\"chapters\":[{\"pages\":[{\"title\":true,\"text\":\"My pink skateboard\",\"id\":\"p0\",\"image\":\"cover\"}]}," +
             "{\"pages\":[{\"title\":false,\"text\":\"Ana rides her skateboard.\",\"id\":\"p1\",\"image\":\"p1\"}]}],\"keywords\":{}}"),
            ("assets/assetbundle/stories/k_inter_my_pink_skateboard/en/sounds/p0.wav", ""),
            ("assets/assetbundle/stories/k_inter_my_pink_skateboard/en/sounds/p1.wav", ""),
            ("assets/assetbundle/stories/k_inter_my_pink_skateboard/en/images/cover.png", ""),
            ("assets/assetbundle/stories/k_inter_my_pink_skateboard/en/images/p1.png", ""),
        },
    };

    // The bundle index: the bundles each activity needs.
    static readonly Dictionary<string, string> Activities = new Dictionary<string, string>
    {
        ["LIN_VIS_Dobble_1"] = "challenges/lin_vis_dobble_1",
    };

    static string content;
    public static bool Logs;
    /// <summary>The scenes loaded since the app started.</summary>
    public static readonly List<string> Loaded = new List<string>();

    /// <summary>
    /// A fresh device (Run.FreshDevice) whose Resources are the repository's plus the content above, with the camera
    /// permission granted and the server stand-in serving the bundles.
    /// </summary>
    public static void FreshDevice(string name)
    {
        Run.FreshDevice(name);
        NewProcess();
        Loaded.Clear();
        Servers.PointAt(Servers.Server.BaseUrl);
        Host.ResourcesPath = Content();
        Servers.Server.BundlesFolder = Path.Combine(content, "..", "bundles");
        UnityEngine.Android.Permission.granted.Add(UnityEngine.Android.Permission.Camera);
    }

    /// <summary>Back to the repository's Resources and a server stand-in without bundles.</summary>
    public static void Leave()
    {
        Host.ResourcesPath = null;
        Servers.Server.BundlesFolder = null;
        Servers.Server.PrintableResources = new System.Text.Json.Nodes.JsonArray();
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
        var items = new List<string>();
        Directory.CreateDirectory(Path.Combine(root, "bundles"));
        foreach (var bundle in Bundles)
        {
            string file = bundle.Key.Replace('/', '_');
            File.WriteAllLines(Path.Combine(root, "bundles", file), bundle.Value);
            items.Add($"{{\"assetBundle\":\"{bundle.Key}\",\"versionHashStr\":\"{Math.Abs(bundle.Key.GetHashCode()):x32}\",\"crc\":0,\"size\":0,\"fileName\":\"{file}\"}}");
        }
        foreach (var bundle in Zips)
        {
            string file = bundle.Key.Replace('/', '_');
            using (var zip = ZipFile.Open(Path.Combine(root, "bundles", file), ZipArchiveMode.Create))
                foreach (var asset in bundle.Value)
                    using (var entry = new StreamWriter(zip.CreateEntry(asset.path).Open())) entry.Write(asset.text);
            items.Add($"{{\"assetBundle\":\"{bundle.Key}\",\"versionHashStr\":\"{Math.Abs(bundle.Key.GetHashCode()):x32}\",\"crc\":0,\"size\":0,\"fileName\":\"{file}\"}}");
        }
        Write("AssetBundleInfo/StandaloneLinux64/assetBundleInfo.json.json", "{\"items\":[" + string.Join(",", items) + "]}");
        foreach (var activity in Activities)
            Write("_AssetsBundlesIndex/" + activity.Key + ".json", "{\"assetBundleData\":[{\"bundle\":\"" + activity.Value + "\",\"variant\":\"\",\"version\":0,\"filter\":\"\"}]}");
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
        Host.SceneBuilder = Build;
        PlayerPrefs.SetString("LANGUAGE", "EN");
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        UnityEngine.Object.FindObjectOfType<OnboardingLoginSignUp>().OpenFreeTrial();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.vuforiaHasInitialized);
    }

    /// <summary>
    /// A parent account on the server stand-in (with a running licence the test grants and one child), saved on the device as
    /// an earlier login leaves it; the app starts, synchronizes and opens Main. Gives the child's id.
    /// </summary>
    public static string ParentInMain()
    {
        string email = "parent-" + Guid.NewGuid().ToString("N") + "@mail.example";
        var session = Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"secret123\",\"password_confirmation\":\"secret123\",\"preferences\":{\"locale\":\"en\",\"locale2\":\"es\"}}}");
        string token = (string)session["jwt"];
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        var child = Run.Call("POST", "children", "{\"child\":{\"name\":\"Tomas\",\"age\":5,\"color\":\"blue\"}}", token);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "user_info.json"),
            "{\"jwt\":\"" + token + "\",\"email\":\"" + email + "\",\"typeUser\":\"Parent\",\"locale\":\"en\",\"locale2\":\"es\",\"childrens\":[" + child.ToJsonString() + "]}");
        foreach (var pref in new[] { ("USER_TYPE", "PARENT"), ("MODE_APP", "COMPLETED"), ("LANGUAGE", "EN") }) PlayerPrefs.SetString(pref.Item1, pref.Item2);
        PlayerPrefs.SetInt("LOGED_USER", 1);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
        Host.SceneBuilder = Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.vuforiaHasInitialized);
        return (string)child["id"];
    }

    static void Build(string scene)
    {
        Loaded.Add(scene);
        Scenes.Build(scene);
        if (Logs) Debug.unityLogger.logEnabled = true;
    }

    /// <summary>The activity of that slug in the catalogue the app read from Resources.</summary>
    public static ActivityInfo Activity(string slug) => Catalogue().First(a => a.slugActivity == slug);

    /// <summary>The activities of the catalogue's intelligences, in order.</summary>
    public static IEnumerable<ActivityInfo> Catalogue() => WelveLorInfo.instance.accessInfo.hubsPleIQ.SelectMany(h => h.activities);

    /// <summary>The marker object of that trackable in the Main scene.</summary>
    public static TrackableBehaviour Marker(string trackable) =>
        UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == trackable);
}
