// The scene table, continued: the prefabs that the AR experiences load from bundles (and the Resources prefabs they add), with the parts their code reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // An experience's prefabs by their path in the bundle (or in Resources): "child/child: Component Component; ..."
    // ("" is the prefab itself; children are made in the order given, for the code that takes them by index).
    static readonly Dictionary<string, string> BundleParts = new Dictionary<string, string>
    {
        ["obj/prefabs/apple"] = ": SoundsHandler; Model: Animator",
        ["env/guitar_environment"] = "guitar_sheets_container; guitar_environment/guitar_case_base; SightWordController",
        ["obj/prefabs/camel"] = ": Animator SoundsHandler",
        ["env/elephant_environment"] = ": SoundsHandler; SightWordController (2)",
        ["obj/prefabs/elephant"] = ": Animator SoundsHandler",
        ["obj/prefabs/flower"] = ": Animator SoundsHandler",
        ["env/flower_environment"] = ": SoundsHandler",
    };

    /// <summary>A prefab of an AR experience that BundleParts describes (its asset path in a bundle, or its Resources path).</summary>
    static GameObject BundlePrefab(string path)
    {
        string key = path.StartsWith("assets/assetbundle/") ? path.Substring("assets/assetbundle/".Length) : path;
        if (key.StartsWith("obj/realistic/"))
        {
            // A pet's realistic model: the pet (with what it requires: its animator, voice, sounds and collider) and its body.
            var pet = Template(key.Substring("obj/realistic/".Length), "PetRealistic");
            Child(pet, "Body").AddComponent<SkinnedMeshRenderer>();
            pet.GetComponent<PetRealistic>().petType = key.Contains("dog") ? PetRealistic.PetType.dog : PetRealistic.PetType.cat;
            return pet;
        }
        if (!BundleParts.TryGetValue(key, out var parts)) return null;
        var prefab = Template(key.Substring(key.LastIndexOf('/') + 1));
        foreach (var part in parts.Split(';'))
        {
            var go = prefab;
            string[] at = part.Split(':');
            foreach (var name in at[0].Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
                go = go.transform.Find(name)?.gameObject ?? Child(go, name);
            foreach (var type in at.Length > 1 ? at[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                var engine = typeof(GameObject).Assembly.GetType("UnityEngine." + type);
                if (engine != null) go.AddComponent(engine);
                else Serialized(Add(go, type), 0);
            }
        }
        return prefab;
    }
}
