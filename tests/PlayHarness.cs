// Harness for the play jobs: the content a device gets beyond Resources/ (marker list, catalogue, shelf), and the Main scene
// entered through the free trial or as a saved parent.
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
    /// <summary>A story of the catalogue.</summary>
    public static ActivityInfo Dinosaurs => new ActivityInfo
    {
        slugActivity = "K_NAT_Extinction_Dinosaurs", slugIntelligence = "NAT", typeActivity = TYPE_ACTIVITY.STORY,
        languages = new List<DataController.LANGUAGE> { DataController.LANGUAGE.EN }, books = new List<BOOK_CX>(),
    };

    /// <summary>A challenge of the catalogue: find the sticker of the magnifier among nine (the "Dobble" activity).</summary>
    public static ActivityInfo Dobble => new ActivityInfo
    {
        slugActivity = "LIN_VIS_Dobble_1", slugIntelligence = "LIN", typeActivity = TYPE_ACTIVITY.CHALLENGE,
        languages = new List<DataController.LANGUAGE> { DataController.LANGUAGE.EN }, books = new List<BOOK_CX>(),
    };

    // The marker list: cubes 1, 2, 4 and 5 (faces and the objects they show), a page of a book, and the sun and the xylophone,
    // which link when both are in view.
    const string Markers = @"{""groups"":[{""group"":""Cube1"",""markers"":[
        {""key"":""1"",""trackable"":""cube_01_companion"",""slug"":""""},
        {""key"":""A"",""trackable"":""cube_01_letter_a"",""slug"":""apple""},
        {""key"":""B"",""trackable"":""cube_01_letter_b"",""slug"":""ball""},
        {""key"":""C"",""trackable"":""cube_01_letter_c"",""slug"":""crayons""},
        {""key"":""D"",""trackable"":""cube_01_letter_d"",""slug"":""dinosaur""},
        {""key"":""E"",""trackable"":""cube_01_letter_e"",""slug"":""elephant""}]},
      {""group"":""Cube2"",""markers"":[
        {""key"":""2"",""trackable"":""cube_02_companion"",""slug"":""""},
        {""key"":""F"",""trackable"":""cube_02_letter_f"",""slug"":""""},
        {""key"":""G"",""trackable"":""cube_02_letter_g"",""slug"":""guitar_ar""},
        {""key"":""H"",""trackable"":""cube_02_letter_h"",""slug"":""""},
        {""key"":""I"",""trackable"":""cube_02_letter_i"",""slug"":""""},
        {""key"":""J"",""trackable"":""cube_02_letter_j"",""slug"":""""}]},
      {""group"":""Cube4"",""markers"":[
        {""key"":""4"",""trackable"":""cube_04_companion"",""slug"":""""},
        {""key"":""P"",""trackable"":""cube_04_letter_p"",""slug"":""planet""},
        {""key"":""Q"",""trackable"":""cube_04_letter_q"",""slug"":""quixote""},
        {""key"":""R"",""trackable"":""cube_04_letter_r"",""slug"":""robot""},
        {""key"":""S"",""trackable"":""cube_04_letter_s"",""slug"":""sun""},
        {""key"":""T"",""trackable"":""cube_04_letter_t"",""slug"":""turtle_ar""}]},
      {""group"":""Cube5"",""markers"":[
        {""key"":""U"",""trackable"":""cube_05_letter_u"",""slug"":""umbrella""},
        {""key"":""V"",""trackable"":""cube_05_letter_v"",""slug"":""violin""},
        {""key"":""W"",""trackable"":""cube_05_letter_w"",""slug"":""windsurf""},
        {""key"":""Y"",""trackable"":""cube_05_letter_y"",""slug"":""yeti""},
        {""key"":""X"",""trackable"":""cube_05_letter_x"",""slug"":""xylophone_ar""}]},
      {""group"":""CX_TLN1"",""markers"":[{""key"":""0"",""trackable"":""marker_tln1_03_lion"",""book"":""TLN1"",""page"":3}]}],
      ""relationships"":[{""slug1"":""sun"",""slug2"":""xylophone_ar""}]}";

    // The activity catalogue: three LIN challenges, the first and the last open in the free trial.
    const string Catalogue = @"{""hubsPleIQ"":[{""slugIntelligence"":""LIN"",""activities"":[
        {""slugActivity"":""LIN_VIS_Dobble_1"",""nameActivity"":""act_dobble"",""slugIntelligence"":""LIN"",""languages"":[""EN"",""ES""],""typeActivity"":""CHALLENGE"",""inTrial"":true,""books"":[]},
        {""slugActivity"":""LIN_VIS_Face_Parts_1"",""nameActivity"":""act_face_parts"",""slugIntelligence"":""LIN"",""languages"":[""EN"",""ES""],""typeActivity"":""CHALLENGE"",""inTrial"":false,""books"":[]},
        {""slugActivity"":""LIN_VIS_2_Space"",""nameActivity"":""act_space"",""slugIntelligence"":""LIN"",""languages"":[""EN"",""ES""],""typeActivity"":""CHALLENGE"",""inTrial"":true,""books"":[]}]}]}";

    // The shelf's books: one that needs its code, one always open.
    const string Shelf = @"{""catCXToPrint"":{""type"":""CX"",""idTitle"":""ui_shelf_books"",""idSubTitle"":""ui_shelf_books"",""items"":[
        {""slug"":""TLN1"",""slugSecondary"":"""",""type"":""CX"",""onlyThisCountry"":[]},
        {""slug"":""CIMX"",""slugSecondary"":"""",""type"":""CX"",""onlyThisCountry"":[]}]}}";

    static string content;
    public static bool Logs;
    /// <summary>The scenes loaded since the app started.</summary>
    public static readonly List<string> Loaded = new List<string>();

    /// <summary>
    /// A fresh device (Run.FreshDevice) whose Resources are the repository's plus the content above, with the camera
    /// permission granted.
    /// </summary>
    public static void FreshDevice(string name)
    {
        Run.FreshDevice(name);
        NewProcess();
        Loaded.Clear();
        Servers.PointAt(Servers.Server.BaseUrl);
        Host.ResourcesPath = Content();
        UnityEngine.Android.Permission.granted.Add(UnityEngine.Android.Permission.Camera);
    }

    /// <summary>Back to the repository's Resources.</summary>
    public static void Leave()
    {
        Host.ResourcesPath = null;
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
        Write("SceneData/AccessInfo.json", Catalogue);
        Write("SceneData/UIGridShelf.json", Shelf);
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
    /// an earlier login leaves it; the app starts, synchronizes and opens Main (its camera on, or its permission window up on
    /// a device that has not allowed the camera). Gives the child's id.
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
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" &&
                        (DataController.vuforiaHasInitialized || UIViewsController.instance.uIWindowsPermission.canvasGroup.alpha == 1f));
        return (string)child["id"];
    }

    static void Build(string scene)
    {
        Loaded.Add(scene);
        Scenes.Build(scene);
        if (Logs) Debug.unityLogger.logEnabled = true;
    }

    /// <summary>The marker object of that trackable in the Main scene.</summary>
    public static TrackableBehaviour Marker(string trackable) =>
        UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == trackable);
}
