// The scene table, continued: what the Main scene holds for the AR, shelf and activity screens (cameras, markers, hubs, catalogue).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static partial class Scenes
{
    static void Play(string scene, List<GameObject> roots)
    {
        if (scene == First)
        {
            // The message bar is drawn as an image with a shadow.
            var views = roots.Select(r => r.GetComponent<UIViewsController>()).First(c => c != null);
            views.barMsg.AddComponent<Image>();
            views.barMsg.AddComponent<Shadow>();
        }
        if (scene != "Main") return;
        var ui = roots.Select(r => r.GetComponent<UIController>()).FirstOrDefault(c => c != null);
        if (ui == null) return;
        // The AR controller with the marker sets, on its own object.
        var ar = new GameObject("PleIQARController");
        ar.SetActive(false);
        roots.Add(ar);
        var controller = Add(ar, "PleIQARController");
        Serialized(controller, 0);
        Set(controller, "objVisualLoaderExp", Prefab("VisualLoaderExperience", "VisualLoaderHandler"));
        // The image targets, one for each marker of the marker list, each with its tracking handler.
        var markers = Resources.Load<TextAsset>(PleIQARController.TRACKABLES_RESOURCE);
        foreach (Match m in Regex.Matches(markers?.text ?? "", "\"trackable\"\\s*:\\s*\"([^\"]+)\""))
        {
            var target = new GameObject(m.Groups[1].Value);
            target.SetActive(false);
            roots.Add(target);
            target.AddComponent<TrackableBehaviour>().TrackableName = m.Groups[1].Value;
            Add(target, "PleIQTrackableEventHandler");
        }
        // The menu button sits first in the bottom-left bar; the test-access matrix has three rows.
        Child(ui.contMenuBottomLeft, "ButtonMenu");
        ui.matrixOptionRowsLayouts = Enumerable.Range(0, 3).Select(i => Child(ui.matrixOption, "Row" + i).AddComponent<HorizontalLayoutGroup>()).ToArray();
        // The flags of the three app languages (es, en, pt).
        ui.flagSpritesLanguage = Enumerable.Range(0, 3).Select(i => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero)).ToList();
        // A scene's buttons and controls draw with an image of their own.
        foreach (var root in roots)
            foreach (var control in root.GetComponentsInChildren<Selectable>(true))
                if (control.image == null) control.image = control.gameObject.GetComponent<Image>() ?? control.gameObject.AddComponent<Image>();
    }

    /// <summary>A prefab asset (it runs nothing until instantiated) carrying the project's component of that type.</summary>
    static GameObject Prefab(string name, string typeName)
    {
        var prefab = Resources.Load<GameObject>("Prefabs/" + name);
        Serialized(Add(prefab, typeName), 0);
        return prefab;
    }
}
