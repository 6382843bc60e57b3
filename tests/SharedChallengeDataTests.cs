// The data that the challenges share and a child's answers reach: the companion's congratulation clips (found in the
// bundles a challenge loads, in the app's language) and the syllables of the words that the syllable challenges use.
using System.Collections.Generic;
using System.Linq;
using LIN_VIS_Memorice_Initial_Syllable_1;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class SharedChallengeDataTests
{
    // The first syllable filling in English: a rub on another circle first, then each syllable's circle rubbed in turn; the
    // circles each word takes before its round ends are its syllables.
    [Fact]
    public void TheSyllableFillingTakesAsManyCirclesAsEachWordHasSyllables()
    {
        Play.FreshDevice("shared-syllables");
        Play.ParentInMain();
        var circles = new Dictionary<string, int>();
        Play.ToTheEnd("LIN_MAT_Count_Syllables_Filling_1", PlayedSyllablesTests.SyllableFilling(filling =>
            circles[Get<SylWord>(filling, "currentWord").id] = filling.currentCircleToPaint));

        var syllables = new Dictionary<string, int>
        {
            ["monkey"] = 2, ["pig"] = 1, ["bear"] = 1, ["penguin"] = 2, ["horse"] = 1, ["rabbit"] = 2,
            ["elephant"] = 3, ["bat"] = 1, ["butterfly"] = 3,
        };
        Assert.True(circles.Count >= 6, circles.Count + " words");
        foreach (var (id, last) in circles) Assert.True(syllables[id] == last, id + ": " + last + " circles");
    }

    // A right card of the Fl words (its one question) in Spanish and Portuguese: the congratulation clip it waits for is found.
    [Fact]
    public void ARightAnswerWaitsForTheCongratulationClipOfTheAppsLanguage()
    {
        foreach (var language in new[] { "ES", "PT" })
        {
            Play.FreshDevice("shared-clips-" + language);
            Play.ParentInMain(language);
            Play.ToTheEnd("LIN_VIS_Read_Words_Fl_1", () =>
            {
                var card = Object.FindObjectsOfType<ChallengeCard>().FirstOrDefault(c => c.interaction && c.IsCorrect());
                card?.OnPointerDown(Reach.Pointer(card));
            });
        }
    }

    // The memory game of initial syllables in Spanish: two cards of different syllables turned first, then each board's pairs
    // through its three levels; the child leaves once the last level's bar has filled.
    [Fact]
    public void TheInitialSyllableMemoryGamePlaysToItsEnd()
    {
        Play.FreshDevice("shared-memory");
        Play.ParentInMain("ES");
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Memorice_Initial_Syllable_1", () =>
        {
            if (ChallengeController.instance.finishChallenge)
            {
                for (float end = Time.time + 2; Time.time < end;) Host.Frame();
                return;
            }
            var cards = Object.FindObjectsOfType<RotatingCard>();
            var selected = cards.FirstOrDefault(c => c.flipped && !cards.Any(o => o != c && o.flipped && o.syllable == c.syllable));
            var card = selected == null ? cards.FirstOrDefault(c => !c.flipped)
                : cards.FirstOrDefault(c => !c.flipped && (c.syllable == selected.syllable) == wrong);
            wrong |= selected != null && card != null;
            card?.GetComponent<UnityEngine.UI.Button>().Tap();
        });
    }
}
