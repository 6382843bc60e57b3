// The continue job: an activity played to its end without an exception (its completed screen shown), then played again from the level-completed screen.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ContinueTests
{
    [Fact]
    public void AChallengePlayedToItsEndIsPlayedAgainFromTheCompletedScreen()
    {
        Play.FreshDevice("replay");
        Play.ParentInMain();
        ChallengeLevelCompleted completed = null;
        using (var exceptions = new Exceptions())
        {
            WelveLorInfo.instance.HubAccessActivities.OpenActivity(Play.Activity("LIN_VIS_Dobble_1"), true);
            Run.Until(() => Challenge_LIN_VIS_Dobble_1.instance != null && Challenge_LIN_VIS_Dobble_1.instance.current.nameId != "", 30);
            var game = Challenge_LIN_VIS_Dobble_1.instance;
            Run.Until(() =>
            {
                completed = Object.FindObjectOfType<ChallengeLevelCompleted>();
                if (completed == null && game.current != null && game.GetComponent<CanvasGroup>().interactable) game.current.GetComponent<Button>().onClick.Invoke();
                return completed != null && ChallengeController.instance.challengeFinished;
            }, 60);
            Host.Run(60);
            // The challenge is played to its completed screen without an exception.
            exceptions.None();
        }
        Play.Loaded.Clear();

        completed.buttonReset.GetComponent<Button>().onClick.Invoke();
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_Dobble_1" && Play.Loaded.Count == 2, 30);

        Assert.Equal(new[] { "Loader", "Challenge_LIN_VIS_Dobble_1" }, Play.Loaded);
        Assert.Equal("LIN_VIS_Dobble_1", ChallengeController.instance.challengePlayed);
        Assert.False(ChallengeController.instance.finishChallenge);
    }
}
