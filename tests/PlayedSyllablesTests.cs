// The syllable, sound and letter challenges of the catalogue played from their cards to their end as a child plays them:
// one wrong answer where there is one, then right ones, through their levels, to the completed screen and back to Main.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedSyllablesTests
{
    /// <summary>A touch on the cards of a card challenge: a wrong card once, then the right card of each round.</summary>
    static Action WrongThenRightCards()
    {
        bool wrong = false;
        return () =>
        {
            var cards = Object.FindObjectsOfType<ChallengeCard>().Where(c => c.interaction).ToArray();
            var card = wrong ? cards.FirstOrDefault(c => c.IsCorrect()) : cards.FirstOrDefault(c => !c.IsCorrect());
            wrong |= card != null;
            card?.OnPointerDown(null);
        };
    }

    // The syllabic manipulation's and the phonemic integration's cards (the word left, the word heard).
    [Fact]
    public void TheCardChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("syllable-cards");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Manipulation_Sylabic_1", "LIN_VIS_Phonemic_Integration_1" })
            Play.ToTheEnd(slug, WrongThenRightCards());
    }

    // The syllable filling: each syllable's circle rubbed in turn (a rub on another circle first), the pointer moving over it.
    [Fact]
    public void TheSyllableFillingChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("syllable-filling");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_MAT_Count_Syllables_Filling_1", "LIN_MAT_Count_Syllables_Filling_2" })
        {
            bool wrong = false;
            float angle = 0;
            Count_Syllable_Filling_Hole rubbed = null;
            Play.ToTheEnd(slug, () =>
            {
                var filling = Challenge_LIN_MAT_Count_Syllables_Filling_1.instance;
                if (filling == null || filling.blockInteraction) { rubbed?.OnPointerUp(null); rubbed = null; return; }
                var holes = Object.FindObjectsOfType<Count_Syllable_Filling_Hole>();
                var hole = holes.FirstOrDefault(h => (h.circlePosition == filling.currentCircleToPaint) == wrong);
                if (hole == null) return;
                if (!wrong)
                {
                    wrong = true;
                    hole.OnPointerDown(null);
                    Host.Frame();
                    hole.OnPointerUp(null);
                    return;
                }
                if (rubbed != hole) { rubbed?.OnPointerUp(null); (rubbed = hole).OnPointerDown(null); }
                angle += 1;
                Input.SetMousePosition(hole.transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * 10);
            });
        }
    }

    // The syllable count: a wrong number card, then the number of syllables of each word.
    [Fact]
    public void TheSyllableCountPlaysToItsEnd()
    {
        Play.FreshDevice("syllable-count");
        Play.ParentInMain();
        var right = typeof(Count_Syllables_Number).GetField("isCorrect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        bool wrong = false;
        Play.ToTheEnd("LIN_MAT_Count_Syllables_1", () =>
        {
            if (Challenge_LIN_MAT_Count_Syllables.instance?.blockInteraction != false) return;
            var card = Object.FindObjectsOfType<Count_Syllables_Number>().FirstOrDefault(n => (bool)right.GetValue(n) == wrong);
            wrong |= card != null;
            card?.OnPointerDown(null);
        });
    }

    // The vowel relations: a line drawn from a picture to a wrong vowel, then each picture's line to its vowel (the handle
    // pressed, the other entered, the pointer released).
    [Fact]
    public void TheVowelRelationsPlayToTheirEnd()
    {
        Play.FreshDevice("vowel-relations");
        Play.ParentInMain();
        var evaluating = typeof(RelationActivityChallengeBase).GetField("evaluating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        foreach (var slug in new[] { "LIN_VIS_Vowel_Final_Relation_1", "LIN_VIS_Vowel_Initial_Relation_2" })
        {
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                var relation = Object.FindObjectOfType<RelationActivityChallengeBase>();
                if (relation == null || (bool)evaluating.GetValue(relation) || Input.GetMouseButtonUp(0)) return;
                var handles = Object.FindObjectsOfType<CircleHandle>().Where(h => !h.completed && h.onMouseDown != null).ToArray();
                var picture = handles.FirstOrDefault(h => h.isLeft);
                var vowel = handles.FirstOrDefault(h => picture != null && !h.isLeft && (h.id == picture.id) == wrong);
                if (vowel == null) return;
                wrong = true;
                picture.MouseDown();
                vowel.MouseEnter();
                Input.SetMouseButton(0, true);
                Input.SetMouseButton(0, false);
            });
        }
    }
}
