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
            var cards = Object.FindObjectsOfType<ChallengeCard>().Where(c => c.interaction && !c.IsDone()).ToArray();
            var card = wrong ? cards.FirstOrDefault(c => c.IsCorrect()) : cards.FirstOrDefault(c => !c.IsCorrect());
            wrong |= card != null;
            card?.OnPointerDown(null);
        };
    }

    // The syllabic manipulation's, the phonemic integration's and the vowel sequence's cards (the word left, the word heard, the word
    // with the same vowels).
    [Fact]
    public void TheCardChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("syllable-cards");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Manipulation_Sylabic_1", "LIN_VIS_Phonemic_Integration_1", "LIN_VIS_Vowel_Sequence_1" })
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

    // The capture challenges (one class and the scenes that share it): the child turns the device until a bubble is in the
    // sight (a wrong one first, then the right ones) and presses the gun's button; the gun's shot animation tells its end.
    [Fact]
    public void TheCaptureChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("capture");
        Play.ParentInMain();
        var canShoot = typeof(LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1).GetField("canShoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        // Capture_Final_Syllable_2 posts no attempt: the base's SetACBySlug has no case for it (LIN_VIS_Capture_Final_Syllable_1.cs:201).
        // It comes last: after a challenge that posts none, the app refreshes the child's progress from the server as Main
        // opens, and a card opened in the same instant has its challenge's data replaced by the refresh.
        foreach (var slug in new[] { "LIN_VIS_Capture_Final_Syllable_1", "LIN_VIS_Consonantal_Groups_Find_Fr_Fl", "LIN_VIS_Consonantal_Groups_Read_Gr",
                                     "LIN_VIS_Found_Words_Qui_1", "LIN_VIS_Identify_Words_Start_Capital_Letter_1", "LIN_VIS_Space_Letters_Handwritten_1",
                                     "LIN_VIS_Capture_Final_Syllable_2" })
        {
            bool wrong = false;
            LIN_VIS_Capture_Final_Syllable_1.ObjectBubble aimed = null;
            float up = 0;
            Play.ToTheEnd(slug, () =>
            {
                var capture = Object.FindObjectOfType<LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1>();
                var gun = Object.FindObjectOfType<LIN_VIS_Capture_Final_Syllable_1.Gun>();
                if (capture == null || gun == null) return;
                gun.OnGunAnimationFinish();
                // The gun's buttons stay pushed in (half height) until its shot is over.
                up = up == 0 ? gun.buttonLeft.transform.localScale.y : up;
                if (!(bool)canShoot.GetValue(capture) || gun.buttonLeft.transform.localScale.y < up) { aimed = null; return; }
                var bubble = Object.FindObjectsOfType<LIN_VIS_Capture_Final_Syllable_1.ObjectBubble>().FirstOrDefault(b => !b.attracting && b.rightAnswer == wrong);
                if (bubble == null) return;
                if (bubble == aimed)
                {
                    wrong = true;
                    aimed = null;
                    gun.buttonLeft.SendMessage("OnMouseDown");
                    return;
                }
                // The device's attitude that turns the camera (CameraGyroscope) to look just beside the bubble.
                var look = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(bubble.transform.position.normalized + new Vector3(0.02f, 0.02f, 0.02f));
                Input.gyro.attitude = new Quaternion(look.x, look.y, -look.z, -look.w);
                aimed = bubble;
            }, posts: slug != "LIN_VIS_Capture_Final_Syllable_2");
        }
    }

    // The initial consonant grid: the first open letter of the grid, then its rounds' cards (a wrong one first); the grid
    // hides the exit button while it plays, so the child leaves from the completed screen.
    [Fact]
    public void TheInitialConsonantGridPlaysToItsEnd()
    {
        Play.FreshDevice("consonant-grid");
        Play.ParentInMain();

        var cards = WrongThenRightCards();
        UIGridGenericCard letter = null;
        Play.ToTheEnd("LIN_VIS_Grid_Initial_Consonantal_1", () =>
        {
            if (letter != null) { cards(); return; }
            letter = Object.FindObjectsOfType<UIGridGenericCard>().FirstOrDefault(g => g.GetComponent<UnityEngine.UI.Button>().interactable);
            letter?.Select();
        }, exit: () =>
        {
            Run.Until(() => Object.FindObjectOfType<ChallengeLevelCompleted>() != null);
            Object.FindObjectOfType<ChallengeLevelCompleted>().ExitChallenge();
        });
    }

    // The medial and final syllables (the initial syllable's class): the card whose word holds the syllable, a wrong card
    // first. The medial one takes every word's second syllable, so it is listed (and played) in Spanish and Portuguese,
    // whose words have one; English has one-syllable words among them (Challenge_LIN_VIS_Positions_Syllable_1.cs:720).
    [Fact]
    public void TheMedialAndFinalSyllablesPlayToTheirEnd()
    {
        Play.FreshDevice("final-syllable");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_Final_Syllable_1", WrongThenRightCards());

        Play.FreshDevice("medial-syllable");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Medial_Syllable_1").EnableForLanguage("EN"));
        Play.ToTheEnd("LIN_VIS_Medial_Syllable_1", WrongThenRightCards());
    }
}
