// The scene table: for each scene name, the root objects it holds, the project's components on them and the references between them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;

public static partial class Scenes
{
    public const string First = "Start";

    static readonly Assembly Project = typeof(StartGame).Assembly;

    // What a prefab carries next to the project's component: the companion its animator, accessories and voice.
    static readonly Dictionary<string, Type[]> Beside = new Dictionary<string, Type[]>
    {
        ["Companion_In_Canvas"] = new[] { typeof(Animator), Project.GetType("CompanionAccesoriesSwitcher"), Project.GetType("Speak") },
    };

    // The components of the scene being built, for the references between them.
    static readonly List<Component> building = new List<Component>();

    /// <summary>
    /// Builds a scene as Unity loads it: every object is made and every serialized field given its
    /// value before any Awake runs; then the roots become active.
    /// </summary>
    public static void Build(string scene)
    {
        Console.WriteLine($"[scenes] {scene}");
        building.Clear();
        var roots = new List<GameObject>();
        GameObject Root(string name, bool ui = false)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (ui) { go.AddComponent<RectTransform>(); go.AddComponent<Canvas>(); }
            roots.Add(go);
            return go;
        }

        switch (scene)
        {
            case First:
                var start = Root("StartGame").AddComponent<StartGame>();
                start.initialScene = new UnityEngine.Object { name = "Intro" };
                // The managers that keep themselves across scenes (DontDestroyOnLoad).
                var data = Root("DataController");
                foreach (var type in new[] { "DataController", "REST_User", "REST_Login", "REST_School", "REST_SignUp", "REST_Children",
                                             "REST_Intelligences", "REST_Bravefen", "REST_Calbenix", "REST_CaldaRio", "TimeTracker",
                                             "WelveLorAnalytics", "WelveLorScreenTimer", "StatusAppCaligrafia" })
                    Add(data, type);
                var info = Root("WelveLorInfo");
                Add(info, "WelveLorInfo");
                Add(info, "HubAccessActivities");
                foreach (var manager in new[] { "ABManager", "ChallengeController", "ChildrensController", "CoinsController",
                                                "AdaptiveController", "ProcessDeepLinkMngr", "FCM" })
                    Add(Root(manager), manager);
                Add(Root("UIViewsController", ui: true), "UIViewsController");
                break;
            case "Intro":
                Add(Root("CanvasUI", ui: true), "UIIntroApp");
                break;
            case "Loader":
                var loader = Root("CanvasUI", ui: true);
                Add(loader, "UISceneLoader");
                // The bar that shows the bundles' download progress.
                Add(Child(loader, "UIProgressBarLoading"), "UIProgressBarSynchronization");
                break;
            case "Login":
                // The companion model (first, so its voice is set up before the screen greets with it) carries its
                // animator and the voice that moves its mouth.
                var companionModel = Root("Companion");
                companionModel.AddComponent<Animator>();
                Add(companionModel, "Speak");
                Add(companionModel, "Companion_In_Login");
                var login = Add(Root("CanvasUI", ui: true), "OnboardingLoginSignUp");
                // The sign-up views' six avatar colour swatches and three role options (representative, teacher, student).
                Set(login, "colorsAvatars", List(login, "UIColorAvatarSignUp", 6));
                var roles = List(login, "UIRoleOption", 3);
                for (int i = 0; i < (roles?.Count ?? 0); i++)
                    Set((Component)roles[i], "role", Enum.ToObject(roles[i].GetType().GetField("role").FieldType, i + 1));
                Set(login, "roles", roles);
                if ((object)login != null) Set(login, "buttonContinue", Child(login.gameObject, "ButtonContinue").AddComponent<UnityEngine.UI.Button>().gameObject);
                // The five product images of the congratulations view (blank).
                Set(login, "imgsProducts", Sprites(5));
                // The code step's five pictures of where each product's code is found (blank).
                Set(login, "spritesWhereCode", Sprites(5));
                break;
            case "Synchronization":
                var canvas = Root("CanvasUI", ui: true);
                Add(canvas, "UISceneSynchronization");
                // DataController finds the bar by these names.
                Add(Child(canvas, "UIProgressBarLoading"), "UIProgressBarSynchronization");
                break;
            case "Main":
                var arCamera = Root("ARCamera");
                arCamera.AddComponent<Camera>();
                // The device held over the cube or page, the markers (at the origin) below it.
                arCamera.transform.position = new Vector3(0, 20, 0);
                arCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
                var vuforia = arCamera.AddComponent<VuforiaBehaviour>();
                // WelveLorInfo takes ARCamera's first child as the space background and its second, "Lights", as the lights.
                Child(arCamera, "SpaceBackground");
                var lights = Child(arCamera, "Lights");
                var ui = Add(Root("CanvasUI", ui: true), "UIController");
                Add(ui?.gameObject ?? roots.Last(), "PleIQReviewLogs");
                var menu = Add(Root("CanvasUIMenu", ui: true), "UIMenuWindows");
                // The menu's profile removal window: the child's avatar and the button that confirms.
                if ((object)menu != null)
                {
                    Set(menu, "avatarWindowsRemoveConfirmation", Add(Child(menu.gameObject, "avatarWindowsRemoveConfirmation"), "UIAvatarModeCamera")?.gameObject);
                    var removal = Child(menu.gameObject, "windowRemoveConfirmation");
                    Child(removal, "Button_RemoveChildrenProfile").AddComponent<UnityEngine.UI.Button>();
                    Set(menu, "windowRemoveConfirmation", removal);
                }
                // The trial's "more info" window, which its buttons open.
                Add(Child(ui.gameObject, "WindowsTrialMoreInfo"), "UIWindowsTrialMoreInfo");
                Set(ui, "arCamera", arCamera);
                Set(ui, "vuforiaBehaviour", vuforia);
                Set(ui, "lightsCamera", lights);
                // The coin counter of the interface, which the menu finds by its name.
                Set(Add(Child(ui?.gameObject ?? roots.Last(), "Coins_Indicator"), "UICoinsIndicator"), "inMain", true);
                break;
            case "Story":
                Add(Root("Story"), "Story");
                break;
            case "Tutorial":
                Add(Root("CanvasUI", ui: true), "UITutorial");
                break;
            case "Challenge_Explanation":
                Add(Root("CanvasUI", ui: true), "ChallengeExplanation");
                break;
            default:
                // A challenge scene carries the challenge class of its name, where the project has one (or the class that runs it, Scenes.play.cs).
                if (scene.StartsWith("Challenge_"))
                {
                    var challenge = Root("Challenge");
                    Add(challenge, ChallengeClasses.TryGetValue(scene, out var run) ? run : scene);
                    // A level scene of the Magic Words also carries its level's script and the parts that run its levels (Scenes.play.cs).
                    if (MagicWordsLevels.TryGetValue(scene, out var level))
                        foreach (var part in level.parts.Split(' ')) Add(challenge, part);
                }
                else Console.WriteLine($"[scenes] no entry for scene '{scene}'");
                break;
        }
        if (scene != First) Root("EventSystem").AddComponent<EventSystem>();

        foreach (var c in building.ToArray()) Serialized(c, 0);
        Play(scene, roots);
        Parts(scene, roots);
        Wire();
        foreach (var root in roots) root.SetActive(true);
        building.Clear();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Adds the project's component of that type name, or logs and skips it while its file is not in the build.</summary>
    public static Component Add(GameObject go, string typeName)
    {
        var type = Project.GetType(typeName);
        if (type == null)
        {
            Console.WriteLine($"[scenes] {typeName} is not in the build: skipped");
            return null;
        }
        var c = go.AddComponent(type);
        building.Add(c);
        return c;
    }

    /// <summary>A serialized list of scene objects, each carrying the project's component of that type.</summary>
    static IList List(Component owner, string typeName, int count)
    {
        var type = Project.GetType(typeName);
        if ((object)owner == null || type == null) return null;
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
        for (int i = 0; i < count; i++) list.Add(Add(Child(owner.gameObject, typeName + i), typeName));
        return list;
    }

    /// <summary>Sets a serialized field by name (the field's type may be out of the build).</summary>
    public static void Set(Component c, string field, object value)
    {
        if ((object)c == null) return;
        var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f == null) Console.WriteLine($"[scenes] {c.GetType().Name} has no field {field}");
        else f.SetValue(c, value);
    }

    // ---- serialized fields ----

    static bool IsSerialized(FieldInfo f) =>
        !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
        && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (IsSerialized(f)) yield return f;
    }

    /// <summary>
    /// Gives the unset serialized fields of a scene component what a scene file gives them: a
    /// reference to another of the scene's objects (a component of the project's type that the scene
    /// holds, or a manager kept from the first scene), else an object of its own under the component's
    /// object; "" for a string; an empty list or array; a new instance of a serializable class.
    /// Art and sound assets stay unset.
    /// </summary>
    static void Serialized(Component c, int depth)
    {
        foreach (var f in SerializedFields(c.GetType()))
        {
            object value = f.GetValue(c);
            if (value is UnityEngine.Object || (value != null && !IsPlainData(f.FieldType))) continue;
            if (value != null) { FillData(value, 0); continue; }
            var type = f.FieldType;
            // A field hidden from the inspector holds no object of the scene: it stays as the code sets it.
            if (f.IsDefined(typeof(HideInInspector)) && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) continue;
            if (type == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name));
            else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(c, Reference(c, f.Name, type, depth));
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var so = ScriptableObject.CreateInstance(type);
                FillData(so, 0);
                f.SetValue(c, so);
            }
            else if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) f.SetValue(c, NewData(type, 0));
        }
    }

    static Component Reference(Component owner, string name, Type type, int depth)
    {
        if (type.IsAbstract || type.IsInterface || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
        if (type.Assembly == Project)
        {
            var held = building.FirstOrDefault(b => b.GetType() == type);
            if ((object)held != null) return held;
            var kept = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                           .FirstOrDefault(s => s.FieldType == type)?.GetValue(null) as Component;
            if (kept != null) return kept;
        }
        var go = Child(owner.gameObject, name);
        var c = go.AddComponent(type);
        if (c is UnityEngine.UI.InputField) InputParts(go);
        if (Beside.TryGetValue(type.Name, out var parts))
            foreach (var part in parts)
            {
                var p = go.AddComponent(part);
                if (part.Assembly == Project) Serialized(p, depth + 1);
            }
        if (type.Name == "UICodeActivation") CodeParts(c, depth);
        // Filled at any depth: each of the project's types is made once in a scene (a held one is reused), so this ends.
        if (type.Assembly == Project)
        {
            building.Add(c);
            Serialized(c, depth + 1);
        }
        return c;
    }

    /// <summary>The app's input fields: a border (coloured by UIViewsController.SetRed/Green/GreyInputfield) over Unity's Text and Placeholder.</summary>
    static void InputParts(GameObject field)
    {
        Child(field, "Border").AddComponent<UnityEngine.UI.Image>();
        Child(field, "Text").AddComponent<UnityEngine.UI.Text>();
        Child(field, "Placeholder").AddComponent<UnityEngine.UI.Text>();
    }

    /// <summary>A product-code entry's three parts, each an input field carrying its UICodeActivationInputfield (I1, I2, I3).</summary>
    static void CodeParts(Component code, int depth)
    {
        for (int i = 0; i < 3; i++)
        {
            var go = Child(code.gameObject, "part" + (i + 1));
            var field = go.AddComponent<UnityEngine.UI.InputField>();
            InputParts(go);
            var part = go.AddComponent(Project.GetType("UICodeActivationInputfield"));
            Set(part, "inputField", field);
            Set(part, "inputPosition", Enum.ToObject(Project.GetType("INPUT_CODE_POS"), i));
            Set(part, "uICodeActivation", code);
            Set(code, "part" + (i + 1), part);
            // Each part checks itself as it changes.
            var change = (UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), part, "ChangeValueInputField");
            field.onValueChanged.AddListener(_ => change());
            Serialized(part, depth + 1);
        }
    }

    static bool IsPlainData(Type type) =>
        type == typeof(string) || type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System")
            && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type))
        || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(type);

    static object NewData(Type type, int depth)
    {
        if (type == typeof(string)) return "";
        if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
        if (!IsPlainData(type) || type.IsAbstract || type.IsGenericTypeDefinition || depth > 7) return null;
        object o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(type, true)
            : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        FillData(o, depth + 1);
        return o;
    }

    static void FillData(object o, int depth)
    {
        if (o is IList || o is UnityEngine.Events.UnityEventBase || o is string) return;
        for (var t = o.GetType(); t != null && t != typeof(object) && t != typeof(ScriptableObject); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (IsSerialized(f) && f.GetValue(o) == null && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(o, NewData(f.FieldType, depth));
    }
}
