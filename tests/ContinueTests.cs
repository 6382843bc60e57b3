// The continue job: an activity played to its end without an exception (its completed screen shown), then played again from the level-completed screen;
// the parents' menu continue switch decides whether that screen offers the continue module.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ContinueTests
{
    // Dobble played to its completed screen without an exception.
    // (the child waits `idle` frames before the first tap).
    static ChallengeLevelCompleted Completed(int idle = 0)
    {
        ChallengeLevelCompleted completed = null;
        using var exceptions = new Exceptions();
        Play.OpenCard("LIN_VIS_Dobble_1");
        Run.Until(() => Challenge_LIN_VIS_Dobble_1.instance != null && Challenge_LIN_VIS_Dobble_1.instance.current.nameId != "", 30);
        Host.Run(idle);
        var game = Challenge_LIN_VIS_Dobble_1.instance;
        Run.Until(() =>
        {
            completed = Object.FindObjectOfType<ChallengeLevelCompleted>();
            if (completed == null && game.current != null && Reach.Takes(game.current.GetComponent<Button>())) game.current.GetComponent<Button>().Tap();
            return completed != null && ChallengeController.instance.challengeFinished;
        }, 60);
        Host.Run(60);
        exceptions.None();
        return completed;
    }

    [Fact]
    public void AChallengePlayedToItsEndIsPlayedAgainFromTheCompletedScreen()
    {
        Play.FreshDevice("replay");
        Play.ParentInMain();
        var completed = Completed();
        Play.Loaded.Clear();

        completed.buttonReset.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_Dobble_1" && Play.Loaded.Count == 2, 30);

        Assert.Equal(new[] { "Loader", "Challenge_LIN_VIS_Dobble_1" }, Play.Loaded);
        Assert.Equal("LIN_VIS_Dobble_1", ChallengeController.instance.challengePlayed);
        Assert.False(ChallengeController.instance.finishChallenge);
    }

    // Played again faster (from Main, after a slow first play, whose screen shows no record), the completed screen shows
    // the new record's bar and ring, then the treasure, which the child taps open (its bonus shown) and closed, back to the
    // screen, whose sum is the coins won, the bonus and their total (the child's coins gained), and its exit to Main.
    [Fact]
    public void AFasterReplayShowsItsRecord()
    {
        Play.FreshDevice("record");
        Play.ParentInMain();
        var first = Completed(idle: 900);
        Assert.False(first.newRecordBar.activeSelf || first.newRecordRing.activeSelf);
        first.buttonExit.GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main", 30);
        Host.Frame();
        using var exceptions = new Exceptions();
        int coins = ChildrensController.instance.childPlaying.coins;
        var completed = Completed();
        Run.Until(() => completed.newRecordBar.activeSelf && completed.newRecordRing.activeSelf, 10);
        Run.Until(() => Object.FindObjectOfType<ChallengeLevelCompletedTreasure>() != null, 10);
        Host.Frame();
        var treasure = Object.FindObjectOfType<ChallengeLevelCompletedTreasure>();
        treasure.GetComponent<Button>().Tap();
        Host.Run(60);
        int bonus = int.Parse(treasure.textBonusTime.GetComponent<Text>().text.TrimStart('+'));
        treasure.GetComponent<Button>().Tap();
        var exit = completed.buttonExit.GetComponent<Button>();
        Run.Until(() => Reach.Takes(exit), 10);
        int gained = ChildrensController.instance.childPlaying.coins - coins;
        Assert.Equal($"{gained - bonus} + {bonus} = {gained}", completed.textCube.GetComponent<Text>().text);
        exit.Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main", 30);
        exceptions.None();
    }

    // The parents' menu continue switch (shown outside the workbooks' mode) holds for the workbooks: with it off, the completed
    // screen of an activity of the FSC45 workbook (its code granted, the book chosen on the shelf) shows no continue module, also
    // after a restart; with it on, it shows it.
    [Fact]
    public void TheContinueSwitchDecidesWhetherTheContinueModuleShows()
    {
        static void Switch()
        {
            ParentDevice.OpenMenu();
            Object.FindObjectsOfType<UIItemAccountExtendedDouble>().First(r => r.typeItem == TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY).transform.Find("ButtonRight").GetComponent<UnityEngine.UI.Button>().Tap();
            Object.FindObjectOfType<UIMenuBar>().transform.Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().Tap();
        }
        static bool Shown() => Completed().rectContinueChallenge.gameObject.activeSelf;
        static void Restart() { Host.Reset(Scenes.First); ParentDevice.Open(); }
        // Main in the FSC45 workbook's mode (reopened when the mode changed the language).
        static void InTheWorkbook(Action touch)
        {
            var ui = ParentDevice.UI;
            touch();
            Run.Until(() => DataController.cxMode == CXMODE.FSC45 && DataController.ARDisplay == ARDISPLAY.BOOKS && (!ui.reload || ParentDevice.UI is { } now && now != ui));
            Host.Run(30);
        }
        Extra.ParentInMain(CameraLicenceTests.Own("CXP-"));
        Switch();
        Extra.Shelf();
        InTheWorkbook(Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "FSC45").GetComponent<Button>().Tap);
        Assert.False(Shown());
        Restart();
        Assert.False(Shown());

        // Switched on in the cubes' mode, back in the workbook's.
        Restart();
        ParentDevice.UI.swichModeAR.buttonIcon.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => DataController.ARDisplay == ARDISPLAY.CUBES);
        Switch();
        InTheWorkbook(ParentDevice.UI.swichModeAR.buttonIcon.GetComponent<Button>().Tap);
        Assert.True(Shown());
    }
}
