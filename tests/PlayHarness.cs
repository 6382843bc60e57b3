// Harness for the play jobs: the Main scene entered through the free trial or as a saved parent, and the items a test
// picks from the shipped catalogue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

public static class Play
{
    public static bool Logs;
    /// <summary>The scenes loaded since the app started.</summary>
    public static readonly List<string> Loaded = new List<string>();

    /// <summary>
    /// A fresh device (Run.FreshDevice), with the camera permission granted.
    /// </summary>
    public static void FreshDevice(string name)
    {
        Run.FreshDevice(name);
        NewProcess();
        Loaded.Clear();
        Servers.PointAt(Servers.Server.BaseUrl);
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

    /// <summary>Starts the app and takes the free trial from the Login scene to Main (English unless told).</summary>
    public static void TrialInMain(string language = "EN")
    {
        Host.SceneBuilder = Build;
        PlayerPrefs.SetString("LANGUAGE", language);
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Login");
        UnityEngine.Object.FindObjectOfType<OnboardingLoginSignUp>().rectButtonFreeResource.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.vuforiaHasInitialized);
    }

    /// <summary>
    /// A parent account on the server stand-in (with a running licence and any Calbenix products the test grants, and one child), saved on the device as
    /// an earlier login leaves it; the app starts, synchronizes and opens Main (its camera on, or its permission window up on
    /// a device that has not allowed the camera), in English unless told. Gives the child's id.
    /// </summary>
    public static string ParentInMain(string language = "EN", params string[] calbenixProducts)
    {
        string locale = language.ToLower();
        string email = "parent-" + Guid.NewGuid().ToString("N") + "@mail.example";
        var session = Run.Call("POST", "users/signup/", "{\"user\":{\"first_name\":\"Ana\",\"last_name\":\"Diaz\",\"email\":\"" + email +
            "\",\"password\":\"secret123\",\"password_confirmation\":\"secret123\",\"preferences\":{\"locale\":\"" + locale + "\",\"locale2\":\"es\"}}}");
        string token = (string)session["jwt"];
        Servers.Server.GrantLicence(email, "pleiq_home", DateTime.Today.AddYears(1));
        foreach (var product in calbenixProducts) Servers.Server.GrantCalbenixProduct(email, product, DateTime.Today.AddYears(1));
        var child = Run.Call("POST", "children", "{\"child\":{\"name\":\"Tomas\",\"age\":5,\"color\":\"blue\"}}", token);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "user_info.json"),
            "{\"jwt\":\"" + token + "\",\"email\":\"" + email + "\",\"typeUser\":\"Parent\",\"locale\":\"" + locale + "\",\"locale2\":\"es\",\"childrens\":[" + child.ToJsonString() + "]}");
        foreach (var pref in new[] { ("USER_TYPE", "PARENT"), ("MODE_APP", "COMPLETED"), ("LANGUAGE", language) }) PlayerPrefs.SetString(pref.Item1, pref.Item2);
        PlayerPrefs.SetInt("LOGED_USER", 1);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 1);
        Host.SceneBuilder = Build;
        Scenes.Build(Scenes.First);
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" &&
                        (DataController.vuforiaHasInitialized || UIViewsController.instance.uIWindowsPermission.canvasGroup.alpha == 1f));
        return (string)child["id"];
    }

    /// <summary>
    /// A parent (ParentInMain) whose account also owns those Calbenix products (the test's own grant, as the licence's) turns
    /// Calbenix mode on by the parents' menu's Calbenix row: Main opens again in that mode (in Spanish), whose catalogue holds
    /// the Calbenix products' activities, those of the owned products open. Gives the child's id.
    /// </summary>
    public static string CalbenixInMain(params string[] products)
    {
        string child = ParentInMain("EN", products);
        CalbenixOn();
        return child;
    }

    /// <summary>The parent in Main turns Calbenix mode on by the parents' menu's Calbenix row; Main opens again unless it speaks Spanish already (UIController.cs:1857-1864, 1913-1916).</summary>
    public static void CalbenixOn()
    {
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        bool reloads = DataController.lang != DataController.LANGUAGE.ES;
        ParentDevice.OpenMenu();
        ui.menuWindows.uIMenuAccountSection.itemModeCalbenix.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && UnityEngine.Object.FindObjectOfType<UIController>() is UIController main && (main != ui || !reloads) && DataController.appType == APPTYPE.CALBENIX && DataController.vuforiaHasInitialized);
        Host.Run(30);
    }

    static void Build(string scene)
    {
        Loaded.Add(scene);
        Scenes.Build(scene);
        if (Logs) Debug.unityLogger.logEnabled = true;
    }

    /// <summary>The activity of that slug in the catalogue the app read from Resources (the intelligences', then the Calbenix hubs').</summary>
    public static ActivityInfo Activity(string slug) => Catalogue().Concat(WelveLorInfo.instance.accessInfo.hubsCalbenix.Concat(WelveLorInfo.instance.accessInfo.hubsCalbenixPets)
        .SelectMany(h => h.activities)).First(a => a.slugActivity == slug);

    /// <summary>
    /// Opens a catalogue challenge from its card (OpenCard) and plays it as a child does: after each frame, `touch` makes the
    /// child's next touch (a wrong answer first where there is one, then right ones) until the challenge is finished (within
    /// `seconds` of game time, Run.Within); its exit
    /// button (or the child's way out that `exit` takes, where the challenge hides that button) then goes back to Main. Fails
    /// on any exception on the way, when a text on screen, while it plays or on its completed screen, shows the mark of a text
    /// not found (in any case), and when it posts no attempt unless told. `open` is the child's other way in, where told.
    /// </summary>
    public static void ToTheEnd(string slug, Action touch, bool posts = true, int seconds = 1800, Action exit = null, Action open = null)
    {
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        (open ?? (() => OpenCard(slug)))();
        Run.Until(() => SceneManager.GetActiveScene().name is var s && s.StartsWith("Challenge_") && s != "Challenge_Explanation", 30);
        var within = Run.Within(seconds);
        var notFound = new SortedSet<string>();
        while (!ChallengeController.instance.finishChallenge && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            notFound.UnionWith(NotFound());
            touch();
        }
        exceptions.None();
        Assert.True(notFound.Count == 0, slug + " shows:\n" + string.Join("\n", notFound));
        Assert.True(ChallengeController.instance.finishChallenge, slug + " did not finish");
        // Unless told otherwise, the child leaves by the completed screen's exit button once its results have come in
        // (ChallengeLevelCompleted.DisplayNewView).
        within = Run.Within(30);
        while (exit == null && !ChallengeController.instance.challengeFinished && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            notFound.UnionWith(NotFound());
        }
        exceptions.None();
        Assert.True(exit != null || ChallengeController.instance.challengeFinished, slug + "'s completed screen did not come in");
        notFound.UnionWith(NotFound());
        Assert.True(notFound.Count == 0, slug + "'s completed screen shows:\n" + string.Join("\n", notFound));
        Leave(before, posts, exit ?? LeaveCompleted);
        exceptions.None();
    }

    /// <summary>The texts on screen that show the mark of a text not found (DataController's "&lt;NF [key]&gt;", in any case).</summary>
    static IEnumerable<string> NotFound() => ChallengeTextsTests.Shown().Where(t => t.Contains("<NF", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The child opens Main's activity catalogue by the camera screen's catalogue button and taps the activity's card in its
    /// tab of activities (in Calbenix mode, CalbenixInMain, the catalogue holds the Calbenix products' activities). In a book's
    /// mode, whose catalogue shows the book's experiences and no tab of activities (UIWindowsAccessActivities
    /// .ShowWindowsAccessActivities), the child scans the book's markers until a hub lists it (FromHub). A Calbenix product's
    /// activity is in no card nor hub outside Calbenix mode (README).
    /// </summary>
    public static void OpenCard(string slug)
    {
        var info = WelveLorInfo.instance.accessInfo;
        var held = DataController.appType == APPTYPE.CALBENIX ? info.hubsCalbenix.Concat(info.hubsCalbenixPets).SelectMany(h => h.activities) : Catalogue();
        if (DataController.ARDisplay == ARDISPLAY.BOOKS)
        {
            FromHub(slug);
            return;
        }
        Assert.True(held.Any(a => a.slugActivity == slug), slug + " has no card in this mode");
        var windows = OpenCatalogue();
        var tab = windows.headerActivities.GetComponent<UnityEngine.UI.Button>();
        Run.Until(() => Reach.Takes(tab));
        tab.Tap();
        Host.Frame();
        var card = Cards(windows.contentScrollActivities).Single(c => c.info.slugActivity == slug).GetComponentInChildren<UnityEngine.UI.Button>();
        Run.Until(() => Reach.Takes(card));
        card.Tap();
    }

    /// <summary>
    /// The child holds the open book's markers (its cover and pages, Resources/Trackables) before the camera one by one until
    /// the hub that one shows lists the activity (or holds up the markers given), and presses that hub's button where the AR camera shows it.
    /// </summary>
    public static void FromHub(string slug, params string[] markers)
    {
        string book = DataController.cxMode.ToString();
        foreach (var page in markers.Length > 0 ? markers : CameraLicenceTests.Pages().Where(p => p.book == book).Select(p => p.nameTrackable).Distinct())
        {
            var marker = Marker(page);
            marker.SetStatus(TrackableBehaviour.Status.TRACKED);
            HubButtonInfo Button() => marker.GetComponentsInChildren<HubButtonInfo>().FirstOrDefault(b => b.infoActivity.slugActivity == slug);
            var within = Run.Within(5);
            while (Button() == null && !CameraLicenceTests.Shows(marker) && within()) Host.Frame();
            within = Run.Within(2);
            while (Button() == null && within()) Host.Frame();
            var button = Button();
            if (button != null) Reach.Press(CameraLicenceTests.ARCamera, button.transform.position);
            // The page leaves the camera: the next is held up, or the book is put down as the challenge comes in.
            marker.SetStatus(TrackableBehaviour.Status.NO_POSE);
            if (button != null) return;
            Host.Run(30);
        }
        Assert.Fail("no hub of " + book + " lists " + slug);
    }

    /// <summary>The child opens Main's activity catalogue by the camera screen's catalogue button; gives the catalogue.</summary>
    public static UIWindowsAccessActivities OpenCatalogue()
    {
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        ui.buttonAccessActivitiesView.GetComponent<UnityEngine.UI.Button>().Tap();
        return ui.uIWindowsAccessActivities;
    }

    /// <summary>
    /// The completed screen's exit button, once its results have come in; a new record holds its buttons back
    /// (ChallengeLevelCompleted.HaveNewRecord) until the child has opened the chest that comes in (its own state says it
    /// opened) and closed it again (its canvas gone, the results' canvas back).
    /// </summary>
    public static void LeaveCompleted()
    {
        Run.Until(() => ChallengeController.instance.challengeFinished, 30);
        var completed = UnityEngine.Object.FindObjectOfType<ChallengeLevelCompleted>();
        var exit = completed.buttonExit.GetComponent<UnityEngine.UI.Button>();
        Run.Until(() => Reach.Takes(exit) || UnityEngine.Object.FindObjectOfType<ChallengeLevelCompletedTreasure>() != null);
        if (UnityEngine.Object.FindObjectOfType<ChallengeLevelCompletedTreasure>() is ChallengeLevelCompletedTreasure treasure)
        {
            // The chest comes in, then takes the child's taps.
            var chest = treasure.GetComponent<UnityEngine.UI.Button>();
            Host.Run(30);
            Run.Until(() => Reach.Takes(chest));
            chest.Tap();
            Assert.True(Reach.Get<bool>(treasure, "openChest"), "the chest did not open");
            Host.Run(30);
            chest.Tap();
            Run.Until(() => treasure == null && completed.GetComponent<Canvas>().enabled);
        }
        Run.Until(() => Reach.Takes(exit));
        exit.Tap();
    }

    /// <summary>
    /// The exit the challenge's screen shows: the shared exit button while its group shows it, else the challenge's own exit
    /// or back (named ButtonExit or ButtonBack by the scene table) that takes the touch.
    /// </summary>
    public static UnityEngine.UI.Button Exit()
    {
        var shared = ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>();
        return Reach.Takes(shared) ? shared : UnityEngine.Object.FindObjectsOfType<Challenge>()
            .SelectMany(c => new[] { "ButtonExit", "ButtonBack" }.Select(n => c.transform.Find(n)?.GetComponent<UnityEngine.UI.Button>()))
            .FirstOrDefault(b => b != null && Reach.Takes(b)) ?? shared;
    }

    /// <summary>
    /// Leaves the challenge by the exit its screen shows (or the child's way out that `exit` takes) for Main, with the attempt
    /// posted (of the server's requests after the first `requestsBefore`) unless told; Main's first frame then passes.
    /// </summary>
    public static void Leave(int requestsBefore, bool posts = true, Action exit = null)
    {
        (exit ?? Exit().Tap)();
        // The attempt goes out as the challenge closes; the server stand-in answers it on another thread.
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && (!posts || Servers.Server.Requests.ToArray().Skip(requestsBefore).Contains("POST /challenge_attempts")));
        // Main's first frame reads the child's progress again (UIController.Start): the next card opens after it.
        Host.Frame();
    }

    /// <summary>The activities of the catalogue's intelligences, in order.</summary>
    public static IEnumerable<ActivityInfo> Catalogue() => WelveLorInfo.instance.accessInfo.hubsPleIQ.SelectMany(h => h.activities);

    /// <summary>The cards of a grid of the activity catalogue that take a tap (the blank cells that end a row take none).</summary>
    public static UIAccessActivityElement[] Cards(RectTransform grid) =>
        grid.GetComponentsInChildren<UIAccessActivityElement>().Where(c => c.GetComponentInChildren<UnityEngine.UI.Button>() != null).ToArray();

    /// <summary>The marker object of that trackable in the Main scene.</summary>
    public static TrackableBehaviour Marker(string trackable) =>
        UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == trackable);
}


/// <summary>
/// What the play tests reach past the stand-in with: the code's fields and methods of any access (the engine's messages, a
/// field the code keeps private), and the touches that come to the code through them.
/// </summary>
public static class Reach
{
    public const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>A pointer's event data as the tests' touches give it.</summary>
    public static readonly UnityEngine.EventSystems.PointerEventData PointerEvent = new UnityEngine.EventSystems.PointerEventData(null);
    static readonly FieldInfo Evaluating = typeof(RelationActivityChallengeBase).GetField("evaluating", Fields);

    /// <summary>The value of a field that the object's own type declares.</summary>
    public static object Get(object o, string field) => o.GetType().GetField(field, Fields).GetValue(o);
    public static T Get<T>(object o, string field) => (T)Get(o, field);
    public static void Set(object o, string field, object value) => o.GetType().GetField(field, Fields).SetValue(o, value);
    /// <summary>A method that the object's own type declares (an engine message, a private handler), called with args.</summary>
    public static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Fields).Invoke(o, args);

    /// <summary>A button tapped by the child: only while it shows and takes the touch.</summary>
    public static void Tap(this UnityEngine.UI.Button button)
    {
        Assert.True(Takes(button), button.name + " takes no touch now");
        button.onClick.Invoke();
    }

    /// <summary>
    /// The child's finger on the screen at a point: pressed in one frame, moved to `to` over `frames` frames when given (the
    /// drag), released in the next; the engine sends the mouse messages to what the pointer's ray meets.
    /// </summary>
    public static void Press(Vector3 at, Vector3? to = null, int frames = 5)
    {
        Input.SetMousePosition(at);
        Input.SetMouseButton(0, true);
        Host.Frame();
        for (int frame = 1; to != null && frame <= frames; frame++)
        {
            Input.SetMousePosition(Vector3.Lerp(at, to.Value, (float)frame / frames));
            Host.Frame();
        }
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    /// <summary>The finger on where a camera shows a world point (and dragged to where it shows `to`).</summary>
    public static void Press(Camera camera, Vector3 at, Vector3? to = null, int frames = 5) =>
        Press(camera.WorldToScreenPoint(at), to == null ? (Vector3?)null : camera.WorldToScreenPoint(to.Value), frames);

    /// <summary>Whether the pointer's ray from a camera through a screen point meets that object first.</summary>
    public static bool MeetsFirst(Camera camera, Vector3 screen, GameObject shown) =>
        Physics.Raycast(camera.ScreenPointToRay(screen), out var hit, camera.farClipPlane, Physics.DefaultRaycastLayers) && hit.collider.gameObject == shown;

    /// <summary>A stroke painted by the finger on a drawing: pressed at a point where the pointer's raycast meets it, dragged 30 to the right.</summary>
    public static void Stroke(BrushDrawer drawer, Vector3 at)
    {
        Input.SetMousePosition(at);
        drawer.OnPointerDown(Pointer(drawer, at));
        Press(at, at + new Vector3(30, 0, 0));
    }

    /// <summary>A stroke painted (Stroke), then undone and redone by the drawing canvas's buttons.</summary>
    public static void StrokeUndoneRedone(BrushDrawer drawer, GameObject drawingCanvas, Vector3 at)
    {
        Stroke(drawer, at);
        var canvas = drawer.drawingCanvas;
        Assert.True(canvas.canUndo);
        drawingCanvas.transform.Find("undoButton").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.True(canvas.canRedo && !canvas.canUndo);
        drawingCanvas.transform.Find("redoButton").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.True(canvas.canUndo && !canvas.canRedo);
    }

    /// <summary>A slider slid by the child's finger to `to`, a step a frame: only while it takes input.</summary>
    public static void Slide(this UnityEngine.UI.Slider slider, float to, int steps = 5)
    {
        float from = slider.value;
        for (int step = 1; step <= steps; step++)
        {
            Assert.True(Takes(slider), slider.name + " takes no slide now");
            slider.value = step == steps ? to : Mathf.Lerp(from, to, (float)step / steps);
            Host.Frame();
        }
    }

    /// <summary>Text typed by the child into an input: only while it takes input; tapped, typed into, and left (its edit ends).</summary>
    public static void Type(this UnityEngine.UI.InputField input, string text)
    {
        Assert.True(Takes(input), input.name + " takes no typing now");
        input.ActivateInputField();
        input.text = text;
        input.DeactivateInputField();
    }

    /// <summary>
    /// Whether a control takes a touch now, as Unity honours it: active and enabled, interactable, its canvases on, and
    /// each canvas group above it (up to one that ignores its parents) lets the pointer through.
    /// </summary>
    public static bool Takes(UnityEngine.UI.Selectable control)
    {
        bool groups = true;
        for (var t = control.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
            if (groups && t.GetComponent<CanvasGroup>() is CanvasGroup group && group.enabled)
            {
                if (!group.blocksRaycasts) return false;
                groups = !group.ignoreParentGroups;
            }
        }
        return control.IsActive() && control.IsInteractable();
    }

    /// <summary>
    /// A child's touches: every few frames, `touch` is given whether this one is to be right (the first that takes place
    /// is wrong); it says whether it touched anything.
    /// </summary>
    public static Action Child(Func<bool, bool> touch, int frames = 20)
    {
        int frame = 0;
        bool wrongDone = false;
        return () =>
        {
            if (++frame % frames == 0 && touch(wrongDone)) wrongDone = true;
        };
    }

    /// <summary>
    /// An object (a UI piece, or one dragged by its UniversalDragNDrop) pressed by the finger where it shows, once the
    /// pointer's raycast there meets it first (`Pointer`), dragged in steps to where the collider's centre shows and let go:
    /// its own pointer handlers take the pointer; the engine's contact (`message`: a trigger or a collision) comes, as
    /// Unity raises it, to the scripts of both objects (of the dragged one alone when `both` is false) only where their
    /// colliders then meet, both on. With `back`, it is dragged back to where it was before it is let go, and the trigger is
    /// left (OnTriggerExit2D) once the colliders no longer meet.
    /// </summary>
    public static void Drag(Component dragged, Collider2D over, string message = "OnTriggerEnter2D", bool both = true, bool back = false)
    {
        var pointer = Pointer(dragged);
        var handlers = dragged.GetComponents<MonoBehaviour>();
        void Each<T>(Action<T> handle) { foreach (var handler in handlers.OfType<T>()) handle(handler); }
        Each<UnityEngine.EventSystems.IPointerDownHandler>(h => h.OnPointerDown(pointer));
        Each<UnityEngine.EventSystems.IBeginDragHandler>(h => h.OnBeginDrag(pointer));
        Vector2 from = pointer.position, to = OnScreen(over, over.bounds.center);
        for (int step = 1; step <= 5; step++)
        {
            pointer.position = Vector2.Lerp(from, to, step / 5f);
            Each<UnityEngine.EventSystems.IDragHandler>(h => h.OnDrag(pointer));
        }
        var own = dragged.GetComponent<Collider2D>();
        var pairs = both ? new[] { (own, over), (over, own) } : new[] { (own, over) };
        bool met = own != null && Meet(own, over);
        if (met)
            foreach (var (one, other) in pairs)
                one.gameObject.SendMessage(message, message.Contains("Collision") ? Contact(other) : (object)other, SendMessageOptions.DontRequireReceiver);
        if (back)
        {
            pointer.position = from;
            Each<UnityEngine.EventSystems.IDragHandler>(h => h.OnDrag(pointer));
            if (met && !Meet(own, over))
                foreach (var (one, other) in pairs)
                    one.gameObject.SendMessage("OnTriggerExit2D", other, SendMessageOptions.DontRequireReceiver);
        }
        Each<UnityEngine.EventSystems.IEndDragHandler>(h => h.OnEndDrag(pointer));
        Each<UnityEngine.EventSystems.IPointerUpHandler>(h => h.OnPointerUp(pointer));
    }

    /// <summary>The engine's account of a 2D collision with that collider.</summary>
    static Collision2D Contact(Collider2D with)
    {
        var collision = new Collision2D();
        typeof(Collision2D).GetProperty("collider").SetValue(collision, with);
        return collision;
    }

    /// <summary>
    /// Whether two colliders, both on, overlap (in 3D, or in the plane), as the engine's contacts need; touching counts, unless
    /// `within` (below 0) asks them to go that far into each other.
    /// </summary>
    public static bool Meet(Collider a, Collider b, float within = 0) => a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && Overlap(a.bounds, b.bounds, 3, within);
    /// <summary>Whether the two colliders start to meet now, as the engine raises an enter: `met` keeps the pairs that meet.</summary>
    public static bool Enters(HashSet<(Collider, Collider)> met, Collider a, Collider b, float within = 0) =>
        Meet(a, b, within) ? met.Add((a, b)) : met.Remove((a, b)) && false;
    public static bool Meet(Collider2D a, Collider2D b) => a.isActiveAndEnabled && b.isActiveAndEnabled && Overlap(a.bounds, b.bounds, 2, 0);
    static bool Overlap(Bounds a, Bounds b, int axes, float within) => Enumerable.Range(0, axes).All(i => a.min[i] <= b.max[i] + within && b.min[i] <= a.max[i] + within);

    /// <summary>
    /// The finger on a control where it shows on screen: the EventSystem's raycast there meets the control (or a child of
    /// it) first (or at the screen point `at` on it). Returns the pointer's event for the control's handlers, with the raycast
    /// that the press met, as the input module gives it.
    /// </summary>
    public static UnityEngine.EventSystems.PointerEventData Pointer(Component control, Vector2? at = null)
    {
        var pointer = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = at ?? OnScreen(control) };
        var hits = new List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointer, hits);
        var met = hits.Count > 0 ? hits[0].gameObject.transform : null;
        while (met != null && met != control.transform) met = met.parent;
        Assert.True(met != null, control.name + " is not under the pointer" + (hits.Count > 0 ? ": " + Path(hits[0].gameObject.transform) + " is" : ""));
        pointer.pointerPressRaycast = hits[0];
        return pointer;
    }

    /// <summary>Where a UI part (or a point of it) shows on the screen, through its canvas's camera (none for an overlay).</summary>
    public static Vector2 OnScreen(Component part, Vector3? at = null) =>
        RectTransformUtility.WorldToScreenPoint(part.GetComponentInParent<UnityEngine.UI.GraphicRaycaster>()?.eventCamera, at ?? part.transform.position);

    static string Path(Transform t) => t == null ? "" : Path(t.parent) + "/" + t.name;

    /// <summary>
    /// A UI piece dragged by the pointer: pressed where it shows (the topmost that the pointer's raycast meets there), moved
    /// onto the target and released over it; its DragUI judges the drop by the raycast where the pointer is.
    /// </summary>
    public static void DropOn(DragUI dragged, Transform target)
    {
        var pointer = Pointer(dragged);
        dragged.OnBeginDrag(pointer);
        pointer.position = OnScreen(target);
        dragged.OnDrag(pointer);
        dragged.OnEndDrag(pointer);
    }

    static readonly FieldInfo GunShooting = typeof(LIN_VIS_Capture_Final_Syllable_1.Gun).GetField("playingAnimation", Fields);
    static float shotAt = -1;

    /// <summary>
    /// The engine's animation event at the end of the gun's shot (OnGunAnimationFinish): half a second after a shot began
    /// (Gun.Shot), and at no other time.
    /// </summary>
    public static void GunShotEnds(LIN_VIS_Capture_Final_Syllable_1.Gun gun)
    {
        if (!(bool)GunShooting.GetValue(gun)) shotAt = -1;
        else if (shotAt < 0) shotAt = Time.time;
        else if (Time.time - shotAt >= 0.5f) gun.OnGunAnimationFinish();
    }

    /// <summary>
    /// A line of a relation challenge: the first open picture's handle pressed, a handle of the other side entered (the
    /// picture's match when `right`, another when not), the pointer released. Says whether it drew one (none while the
    /// challenge checks a line, nor in the frame the pointer was released).
    /// </summary>
    public static bool RelationLine(bool right)
    {
        var relation = UnityEngine.Object.FindObjectOfType<RelationActivityChallengeBase>();
        if (relation == null || (bool)Evaluating.GetValue(relation) || Input.GetMouseButtonUp(0)) return false;
        var handles = UnityEngine.Object.FindObjectsOfType<CircleHandle>().Where(h => !h.completed && h.onMouseDown != null).ToArray();
        var picture = handles.FirstOrDefault(h => h.isLeft);
        var match = handles.FirstOrDefault(h => picture != null && !h.isLeft && (h.id == picture.id) == right);
        if (match == null) return false;
        // The finger down on the picture's handle, moved onto the match (leaving the one, entering the other) and lifted.
        var press = Pointer(picture);
        Input.SetMousePosition(press.position);
        Input.SetMouseButton(0, true);
        picture.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(press);
        Host.Frame();
        var enter = Pointer(match);
        Input.SetMousePosition(enter.position);
        picture.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerExit(enter);
        match.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerEnter(enter);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame();
        return true;
    }
}
