// The space letters (LIN_VIS_2_Space) played from its catalogue card to its end as a child plays it: the child turns the
// device until the camera's aim rests on a letter of the word heard, a wrong letter first, then the word's letters in turn.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedSpaceTests
{
    static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    // Listed in Spanish only (the catalogue's card): ten words over four levels. A letter is judged once the aim has rested on
    // it for two seconds of game time, so the run takes one-second frames; the aim sits a hair beside the letter (right on
    // it, the cosine rounds above 1, whose arc cosine at SpaceLetters.cs:490 is no angle).
    [Fact]
    public void TheSpaceLettersPlayToTheirEnd()
    {
        Play.FreshDevice("played-space");
        Play.ParentInMain("ES");
        float step = Host.FrameStep;
        Host.FrameStep = 1f;
        try
        {
            Play.ToTheEnd("LIN_VIS_2_Space", Aim());
        }
        finally
        {
            Host.FrameStep = step;
        }
    }

    // In a book's mode (the Spanish trial's books tab, whose card opens TLN2's LettersSpace activity): the child picks the
    // words of a letter in its grid, then aims at their letters; the trial posts no attempt.
    [Fact]
    public void TheSpaceLettersPlayTheirWordsModeInABooksMode()
    {
        Play.FreshDevice("space-books");
        Play.TrialInMain("ES");
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        var windows = Object.FindObjectOfType<UIController>().uIWindowsAccessActivities;
        Play.OpenCatalogue();
        Host.Frame();
        Play.Cards(windows.contentScrollBooks).First(c => c.info.slugActivity == "LIN_VIS_2_Space").GetComponentInChildren<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_2_Space" && Object.FindObjectOfType<UIGridGenericCard>() != null, 30);
        Assert.False(DataController.instance.IsNormalMode());
        Object.FindObjectsOfType<UIGridGenericCard>().First(c => c.idAC == "Magic").GetComponent<UnityEngine.UI.Button>().Tap();
        float step = Host.FrameStep;
        Host.FrameStep = 1f;
        try
        {
            var aim = Aim();
            var within = Run.Within(300);
            while (!ChallengeController.instance.finishChallenge && exceptions.All.Count == 0 && within())
            {
                Host.Frame();
                aim();
            }
        }
        finally
        {
            Host.FrameStep = step;
        }
        exceptions.None();
        Assert.True(ChallengeController.instance.finishChallenge);
        // The last level's celebration comes over it and stays (Challenge.cs:227-257), the shared exit hidden (SpaceLetters.cs:307):
        // the child leaves by the celebration's exit.
        Run.Until(() => Object.FindObjectOfType<ChallengeLevelCompleted>() is { } shown && Reach.Takes(shown.buttonExit.GetComponent<UnityEngine.UI.Button>()));
        Play.Leave(before, posts: false, Object.FindObjectOfType<ChallengeLevelCompleted>().buttonExit.GetComponent<UnityEngine.UI.Button>().Tap);
        exceptions.None();
    }

    // The words with DR from the hub of CAL20's page 11, in Spanish (the book's mode): the space letters in their override mode
    // (the scene's inspector values), each level two of its words heard and shown; they post under the activity's own card.
    // The space words are listed in Spanish only: outside it the space letters post nothing of theirs (SpaceLetters.cs:576-593).
    [Fact]
    public void TheSpaceWordsWithDrPlayToTheirEndFromCal20sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        var ai = WelveLorInfo.instance.accessInfo;
        Assert.DoesNotContain(new[] { ai.hubsCAL12, ai.hubsCAL20, ai.hubsCALS12, ai.hubsFSC56 }.SelectMany(l => l).SelectMany(h => h.activities),
            a => a.slugActivity.StartsWith("LIN_VIS_2_Space_Words") && (a.EnableForLanguage("EN") || a.EnableForLanguage("PT")));
        CameraLicenceTests.OpenBook("CAL20");
        float step = Host.FrameStep;
        try
        {
            // The hub is pressed at the usual frame rate; the letters are played with one-second frames.
            Play.ToTheEnd("LIN_VIS_2_Space_Words_DR", Aim(), open: () => { Play.FromHub("LIN_VIS_2_Space_Words_DR", "marker_cal20_11"); Host.FrameStep = 1f; });
        }
        finally
        {
            Host.FrameStep = step;
        }
        Assert.Equal(new[] { "UAC_SWDR1" }, ParentDevice.Posted());
    }

    // The child's aim: the device turned so that the camera looks just beside a letter of the word heard (a wrong letter first).
    static System.Action Aim()
    {
        bool wrong = false;
        return () =>
        {
            var game = Object.FindObjectOfType<SpaceLetters>();
            var word = game == null ? null : (string)Field(game, "wordInSpace");
            int at = word == null ? 0 : (int)Field(game, "char_idx");
            if (word == null || at >= word.Length) return;
            wrong |= (bool)Field(game, "wo");
            var letters = Object.FindObjectsOfType<SpaceLetter>().Where(l => !l.taken).ToArray();
            var letter = letters.FirstOrDefault(l => (l.id == word[at]) == wrong);
            if (letter == null) return;
            // The device's attitude that turns the camera (CameraGyroscope) to look just beside the letter, away from its
            // nearest neighbour.
            var aim = letter.transform.position.normalized;
            var near = letters.Where(l => l != letter).OrderByDescending(l => Vector3.Dot(aim, l.transform.position.normalized)).First().transform.position.normalized;
            aim = (aim + (aim - near - Vector3.Dot(aim - near, aim) * aim).normalized * 0.002f).normalized;
            var look = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(aim);
            Input.gyro.attitude = new Quaternion(look.x, look.y, -look.z, -look.w);
        };
    }
}
