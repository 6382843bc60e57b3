// The start scene: StartGame loads the scene its initialScene names.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartGameLoadsTheSceneItsInitialSceneNames()
    {
        Host.Reset();
        var asked = new List<string>();
        Host.SceneBuilder = asked.Add;
        new GameObject("StartGame").AddComponent<StartGame>().initialScene = new UnityEngine.Object { name = "Intro" };

        Host.Run(2);

        Assert.Equal(new[] { "Intro" }, asked);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }
}
