// The pets' runner (the dog's by day, the cat's by night) played from its Calbenix pets' card as a child plays it on a tablet:
// a swipe up and swipes to a side (the touches the player reads there, KIN_VIS_Runner_Player.cs:91-141) to run into a coin's
// lane, round what stands in its way, the coin collected, then an obstacle met. The player's own ray down hands the road on
// (:220-224). The stand-in raises no triggers: the test calls the player's OnTriggerEnter as the engine does, with each
// trigger its box comes to meet. A crash ends the run by the code's own rule: the game is over and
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
            var box = player.GetComponent<BoxCollider>();
            var touching = new Collider[0];
            // A frame, and the engine's OnTriggerEnter for each trigger that the pet's box comes to meet in it.
            void Frame()
            {
                Host.Frame();
                var met = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && Meet(box, c)).ToArray();
                foreach (var c in met.Except(touching)) Call(player, "OnTriggerEnter", c);
                touching = met;
            }
            // A swipe on the tablet: a finger down mid-screen, then up 100 pixels on, in the next frame.
            void Swipe(Vector2 way)
            {
                var at = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
                Frame();
                Input.SetTouches(new Touch { position = at + way * 100, phase = TouchPhase.Ended });
                Frame();
                Input.SetTouches();
            }
            Application.platform = RuntimePlatform.Android;
            try
            {
                // A swipe up: the pet jumps and lands again.
                Swipe(Vector2.up);
                Run.Until(() => player.transform.position.y > 0.7f, 5);
                Run.Until(() => Get<bool>(player, "grounded"), 5);

                // What the child runs into next: a coin (or, once one is taken, an obstacle) far enough ahead to reach its lane.
                GameObject target = null;
                var within = Run.Within(60);
                while (game.gameStatus == Challenge_KIN_VIS_Runner_Pets_1.gamestatus.Playing && exceptions.All.Count == 0 && within())
                {
                    Frame();
                    var at = player.transform.position;
                    if (target == null || !target.activeInHierarchy)
                    {
                        target = (Get<int>(game, "totalCoins") == 0
                                ? roads.Where(r => r.currentCoin.activeInHierarchy).Select(r => r.currentCoin)
                                : roads.Where(r => r.gameObject.activeInHierarchy).SelectMany(r => r.obstacles.Cast<Transform>().Select(o => o.gameObject)))
                            .Where(o => o.transform.position.z > at.z + 20).OrderBy(o => o.transform.position.z).FirstOrDefault();
                        continue;
                    }
                    // Swipes left or right, one lane at a time, to the target's lane, or to the nearest lane clear of the
                    // obstacles and power-ups before it while they stand in that one.
                    var inWay = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && !c.CompareTag("HIT") && c.gameObject != target
                        && c.bounds.max.z > box.bounds.min.z && c.bounds.min.z < target.transform.position.z).ToArray();
                    bool Clear(int lane) => !inWay.Any(c => Mathf.Abs(c.transform.position.x - game.xPositions[lane]) < 0.4f);
                    int lanes = game.xPositions.Length, want = Enumerable.Range(0, lanes).OrderBy(l => Mathf.Abs(game.xPositions[l] - target.transform.position.x)).First();
                    if (!Clear(want)) want = Enumerable.Range(0, lanes).Where(Clear).OrderBy(l => Math.Abs(l - Lane())).DefaultIfEmpty(Lane()).First();
                    if (want < Lane()) Swipe(new Vector2(-1, 0));
                    else if (want > Lane()) Swipe(Vector2.right);
                }
            }
            finally { Application.platform = RuntimePlatform.LinuxPlayer; }
            exceptions.None();
            Assert.True(Get<int>(game, "totalCoins") > 0);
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
