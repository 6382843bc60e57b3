// The letter cards in a book's mode (TLN1, whose page 14's hub opens them), played from their card to their end as a child
// plays them: a vowel's round asks for the word that ends with it.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedBookCardsTests
{
    // A parent owning TLN1's workbook code chooses the book on the shelf (Spanish, whose five vowels each end a word of the
    // book's list); then a card whose word does not end with the round's vowel once, in the first round, and each round's
    // card whose word does.
    [Fact]
    public void TheLetterCardsPlayToTheirEndInTheBooksMode()
    {
        TheBook();
        var wrong = new System.Runtime.CompilerServices.StrongBox<bool>();
        Play.ToTheEnd("LIN_VIS_1_Cards", PlayedSyllablesTests.LetterCards(wrong));
        Assert.True(wrong.Value, "no wrong card was touched");
    }

    // No grid holds a filler whose word ends with the round's vowel beside its right card (guitar, "Guitarra", and turtle,
    // "Tortuga", in A's round). Played five times, as the vowels and fillers are drawn at random.
    [Fact]
    public void TheLetterCardsGridsHoldOneRightCardInTheBooksMode()
    {
        TheBook();
        for (int i = 0; i < 5; i++)
        {
            var touch = PlayedSyllablesTests.LetterCards();
            Play.ToTheEnd("LIN_VIS_1_Cards", () =>
            {
                Assert.True(PlayedSyllablesTests.RightCards() <= 1, "a grid holds more than one right card");
                touch();
            });
        }
    }

    /// <summary>A parent owning TLN1's workbook code chooses the book on the shelf; Main comes back in the book's mode.</summary>
    static void TheBook()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXA-"));
        Extra.Shelf();
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "TLN1").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        Assert.False(DataController.instance.IsNormalMode());
        // Main in the book's mode settles first: the child's progress that it asks the server for comes back.
        Run.For(5);
    }
    // The Magic Words in BN3's mode (page 5's MagicWords hub opens its level 3, the cubes' level 1 having no script in src):
    // the cubes stacked in turns with the companion (a cube touched in the companion's turn first, then the child's cubes
    // dragged onto the stack, the engine's mouse messages), then each question level's magic word (the other word first),
    // level after level through the level-completed scene, to the last one's completed screen; its exit goes back to Main.
    [Fact]
    public void TheMagicWordsPlayTheirLevelsInTheBooksMode()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXE-"));
        Extra.Shelf();
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "BN3").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        Run.For(5);
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        Play.OpenCard("INTER_LIN_1_Magic_Words");
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_INTER_LIN_1_Magic_Words_Level_3_A", 30);

        var scenes = new System.Collections.Generic.List<string>();
        var answered = new System.Collections.Generic.HashSet<OptionInfo>();
        bool badMoment = false;
        var within = Run.Within(120);
        while (!(ChallengeController.instance.finishChallenge && Object.FindObjectOfType<ChallengeLevelCompleted>() is { fromScene: true }) && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if (!scenes.Contains(scene)) scenes.Add(scene);
            if (Time.frameCount % 10 != 0) continue;
            if (Object.FindObjectOfType<Level3a>() is Level3a stack)
            {
                var cube = Object.FindObjectsOfType<Level3aCube>().FirstOrDefault(c => !c.posed);
                if (cube == null) continue;
                if (stack.turn != 0 && !badMoment)
                {
                    Reach.Press(Camera.main, cube.transform.position);
                    badMoment = stack.cubeTouchBadMoment;
                }
                // The child's cube dragged by the finger onto the stack's next place, where it snaps.
                else if (stack.turn == 0 && stack.your_turn.gameObject.activeSelf && badMoment)
                    Reach.Press(Camera.main, cube.transform.position, stack.ctarget);
                continue;
            }
            var answer = Object.FindObjectsOfType<OptionInfo>().Where(o => o.GetComponent<UnityEngine.UI.Button>() != null && !answered.Contains(o))
                .OrderBy(o => o.optionCorrect).FirstOrDefault();
            if (answer == null) continue;
            answered.Add(answer);
            answer.GetComponent<UnityEngine.UI.Button>().Tap();
        }
        exceptions.None();
        Assert.True(badMoment);
        Assert.Equal(new[] { "Challenge_INTER_LIN_1_Magic_Words_Level_3_A", "Loader", "Challenge_Level_Completed", "Challenge_INTER_LIN_1_Magic_Words_Level_3_B",
            "Challenge_INTER_LIN_1_Magic_Words_Level_4_D" }, scenes);
        Assert.Equal(4, answered.Count);
        var completed = Object.FindObjectOfType<ChallengeLevelCompleted>();
        Host.Run(60);
        Play.Leave(before, exit: completed.buttonExit.GetComponent<UnityEngine.UI.Button>().Tap);
        exceptions.None();
    }
}
