// The scene table: for each scene name, the root objects it holds and the project's components on them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public const string First = "Start";

    public static void Build(string scene)
    {
        switch (scene)
        {
            case First:
                var start = new GameObject("StartGame").AddComponent<StartGame>();
                start.initialScene = new UnityEngine.Object { name = "Intro" };
                foreach (var manager in new[] { "DataController", "WelveLorInfo", "ABManager", "ChallengeController", "UIViewsController",
                                                "ChildrensController", "CoinsController", "AdaptiveController" })
                    Add(new GameObject(manager), manager);
                break;
            case "Intro":
                Add(new GameObject("Intro"), "UIIntroApp");
                break;
            default:
                Debug.Log($"[scenes] no entry for scene '{scene}'");
                break;
        }
    }

    /// <summary>Adds the project's component of that type name, or logs and skips it while its file is not in the build.</summary>
    public static Component Add(GameObject go, string typeName)
    {
        var type = typeof(StartGame).Assembly.GetType(typeName);
        if (type == null)
        {
            Console.WriteLine($"[scenes] {typeName} is not in the build yet: skipped");
            return null;
        }
        return go.AddComponent(type);
    }
}
