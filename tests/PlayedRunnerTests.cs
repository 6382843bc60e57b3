// The pets' runner (the dog's by day, the cat's by night) played from its Calbenix pets' card as a child plays it: a swipe
// up and swipes to a side (the methods the player's swipe handler calls) to run into a coin's lane, the coin collected, then
// an obstacle met. The stand-in raises no triggers: the test calls the player's OnTriggerEnter with
// the collider the engine's trigger gives, and hands on the road that the player's ray down meets, as its LateUpdate does
// (KIN_VIS_Runner_Player.cs:220-223), so the road goes on. A crash ends the run by the code's own rule: the game is over and
// the "play again" panel comes in. The code never finishes the challenge (nothing starts EndGame,
// Challenge_KIN_VIS_Runner_Pets_1.cs:330): the child leaves with the exit button, which posts the attempt.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Reach;
using Object = UnityEngine.Object;

public class PlayedRunnerTests
{
    [Fact]
    public void TheRunnersCollectACoinAndCrash()
    {
        Play.FreshDevice("played-runner");
        Play.CalbenixInMain("ADIV1");
        foreach (var slug in new[] { "KIN_VIS_Runner_Pets_1", "KIN_VIS_Runner_Pets_2" })
        {
            using var exceptions = new Exceptions();
            int before = Servers.Server.Requests.Count;
            Play.OpenCard(slug);
            Run.Until(() => Challenge_KIN_VIS_Runner_Pets_1.instance != null && Challenge_KIN_VIS_Runner_Pets_1.instance.gameStatus == Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing, 30);
            var game = Challenge_KIN_VIS_Runner_Pets_1.instance;
            var player = game.player.GetComponent<KIN_VIS_Runner_Player>();
            var roads = Object.FindObjectsOfType<KIN_VIS_Runner_Road>();
            int Lane() => Get<int>(player, "xPositionIndex");

            // A swipe up: the pet jumps and lands again.
            Call(player, "Jump");
            Run.Until(() => player.transform.position.y > 0.7f, 5);
            Run.Until(() => Get<bool>(player, "grounded"), 5);

            // What the child runs into next: a coin (or, once one is taken, an obstacle) far enough ahead to reach its lane.
            GameObject target = null;
            var end = DateTime.Now.AddSeconds(25);
            while (game.gameStatus == Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing && exceptions.All.Count == 0 && DateTime.Now < end)
            {
                Host.Frame();
                var at = player.transform.position;
                // The player's ray down, 5 behind it, meets a road's ground: that road goes on ahead.
                var ray = new Ray(new Vector3(0, 2, at.z - 5), Vector3.down);
                var passed = roads.Select(r => r.transform.Find("ground").GetComponent<BoxCollider>())
                    .FirstOrDefault(g => g.gameObject.activeInHierarchy && g.Raycast(ray, out _, Mathf.Infinity));
                if (passed != null) game.NewRoad(passed.transform.parent.GetComponent<KIN_VIS_Runner_Road>());
                if (target == null || !target.activeInHierarchy)
                {
                    target = (Get<int>(game, "totalCoins") == 0
                            ? roads.Where(r => r.currentCoin.activeInHierarchy).Select(r => r.currentCoin)
                            : roads.Where(r => r.gameObject.activeInHierarchy).SelectMany(r => r.obstacles.Cast<Transform>().Select(o => o.gameObject)))
                        .Where(o => o.transform.position.z > at.z + 20).OrderBy(o => o.transform.position.z).FirstOrDefault();
                    continue;
                }
                // Swipes left or right, one lane at a time, to the target's lane.
                float x = target.transform.position.x;
                if (x < game.xPositions[Lane()] - 0.1f) Call(player, "GoLeft");
                else if (x > game.xPositions[Lane()] + 0.1f) Call(player, "GoRight");
                if (at.z < target.transform.position.z - 0.5f) continue;
                // The pet reaches it in its lane: the engine's trigger.
                Assert.Equal(x, at.x, 2);
                int coins = Get<int>(game, "totalCoins");
                Call(player, "OnTriggerEnter", target.GetComponent<Collider>());
                if (target.CompareTag("HIT"))
                {
                    Assert.False(target.activeSelf);
                    Assert.Equal(coins + 1, Get<int>(game, "totalCoins"));
                    target = null;
                }
            }
            exceptions.None();
            Assert.Equal(1, Get<int>(game, "totalCoins"));
            Assert.Equal(Challenge_KIN_VIS_Runner_Pets_1.gamestatus.GameOver, game.gameStatus);

            // The crash shakes the camera; then the "play again" panel comes in and takes a tap.
            Run.Until(() => game.m_canvasGroup.interactable && game.m_canvasGroup.alpha == 1f, 10);
            game.uiRectBtnPlayAgain.GetComponent<UnityEngine.UI.Button>().Tap();
            Assert.Equal(0, Get<int>(game, "totalCoins"));
            Run.Until(() => game.gameStatus == Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing, 20);
            Assert.False(ChallengeController.instance.finishChallenge);

            Play.Leave(before);
            exceptions.None();
        }
    }
}
