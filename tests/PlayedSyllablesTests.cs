// The syllable, sound and letter challenges of the catalogue played from their cards to their end as a child plays them:
// one wrong answer where there is one, then right ones, through their levels, to the completed screen and back to Main.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedSyllablesTests
{
    /// <summary>A touch on the cards of a card challenge: a wrong card once, then the right card of each round.</summary>
    internal static Action WrongThenRightCards()
    {
        bool wrong = false;
        return () =>
        {
            var cards = Object.FindObjectsOfType<ChallengeCard>().Where(c => c.interaction && !c.IsDone()).ToArray();
            var card = wrong ? cards.FirstOrDefault(c => c.IsCorrect()) : cards.FirstOrDefault(c => !c.IsCorrect());
            wrong |= card != null;
            if (card != null) card.OnPointerDown(Pointer(card));
        };
    }

    // The syllabic manipulation's, the phonemic integration's, the vowel sequence's and the objects' syllables' cards (the word
    // left, the word heard, the word with the same vowels, the word a syllable and an object make). The vowel sequence pairs
    // its words by the vowels of their Spanish names (Challenge_LIN_VIS_Vowel_Sequence_1.cs:128-146): Spanish only.
    [Fact]
    public void TheCardChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("syllable-cards");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Manipulation_Sylabic_1", "LIN_VIS_Phonemic_Integration_1", "LIN_VIS_Objects_Syllables_1" })
            Play.ToTheEnd(slug, WrongThenRightCards());

        Play.FreshDevice("vowel-sequence");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Vowel_Sequence_1").EnableForLanguage("EN"));
        Play.ToTheEnd("LIN_VIS_Vowel_Sequence_1", WrongThenRightCards());
    }

    // The syllable filling: each syllable's circle rubbed in turn (a rub on another circle first), the pointer moving over it.
    [Fact]
    public void TheSyllableFillingChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("syllable-filling");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_MAT_Count_Syllables_Filling_1", "LIN_MAT_Count_Syllables_Filling_2",
                                     "LIN_MAT_Count_Syllables_Filling_3" })
            Play.ToTheEnd(slug, SyllableFilling());
    }

    // The syllables a Spanish speaker counts in a text: one a vowel (an i or u beside another vowel joins it, save an accented í or ú).
    internal static int SpanishSyllables(string text) =>
        System.Text.RegularExpressions.Regex.Matches(text.ToLower(), "[aeoáéíóú]|(?<![aeoáéíóú])[iuü](?![aeiouáéíóúü])").Count;

    /// <summary>
    /// The syllable filling's touch: a short rub on a circle other than the one to paint, then each syllable's circle rubbed
    /// in turn, the pointer moving over it; `seen` is shown the challenge at each touch.
    /// </summary>
    internal static Action SyllableFilling(Action<Challenge_LIN_MAT_Count_Syllables_Filling_1> seen = null)
    {
        bool wrong = false;
        float angle = 0;
        Count_Syllable_Filling_Hole rubbed = null;
        UnityEngine.EventSystems.PointerEventData press = null;
        return () =>
        {
            var filling = Challenge_LIN_MAT_Count_Syllables_Filling_1.instance;
            if (filling == null || filling.blockInteraction) { rubbed?.OnPointerUp(press); rubbed = null; return; }
            seen?.Invoke(filling);
            var hole = Object.FindObjectsOfType<Count_Syllable_Filling_Hole>().FirstOrDefault(h => (h.circlePosition == filling.currentCircleToPaint) == wrong);
            if (hole == null) return;
            if (!wrong)
            {
                wrong = true;
                press = Pointer(hole);
                hole.OnPointerDown(press);
                Host.Frame();
                hole.OnPointerUp(press);
                return;
            }
            if (rubbed != hole) { rubbed?.OnPointerUp(press); (rubbed = hole).OnPointerDown(press = Pointer(hole)); }
            angle += 1;
            Input.SetMousePosition(press.position = hole.transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * 10);
        };
    }

    // The syllable count: a wrong number card, then the number of syllables of each word.
    [Fact]
    public void TheSyllableCountPlaysToItsEnd()
    {
        Play.FreshDevice("syllable-count");
        Play.ParentInMain();

        bool wrong = false;
        Play.ToTheEnd("LIN_MAT_Count_Syllables_1", () =>
        {
            if (Challenge_LIN_MAT_Count_Syllables.instance?.blockInteraction != false) return;
            var card = Object.FindObjectsOfType<Count_Syllables_Number>().FirstOrDefault(n => Get<bool>(n, "isCorrect") == wrong);
            wrong |= card != null;
            if (card != null) card.OnPointerDown(Pointer(card));
        });
    }

    // The vowel, syllable and word relations: a line drawn from a picture to a wrong match, then each picture's line to its
    // match (the handle pressed, the other entered, the pointer released).
    [Fact]
    public void TheRelationsPlayToTheirEnd()
    {
        Play.FreshDevice("vowel-relations");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Vowel_Final_Relation_1", "LIN_VIS_Vowel_Initial_Relation_2", "LIN_VIS_Syllable_Medial_Relation_1",
                                     "LIN_KIN_Listening_Relation_Words_1", "LIN_KIN_Read_Relation_1", "LIN_KIN_Read_Relation_Words_1",
                                     "LIN_KIN_Words_Rhyme_Relation_1" })
            Play.ToTheEnd(slug, Child(RelationLine, 1));
    }

    // The capture challenges (one class and the scenes that share it): the child turns the device until a bubble is in the
    // sight (a wrong one first, then the right ones, each held there through the think time that turns the sight green) and
    // presses the gun's button; the gun's shot animation tells its end.
    [Fact]
    public void TheCaptureChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("capture");
        Play.ParentInMain();
        var canShoot = typeof(LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1).GetField("canShoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var current = typeof(LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1).GetField("current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        // Capture_Final_Syllable_2 posts no attempt: the base's SetACBySlug has no case for it (LIN_VIS_Capture_Final_Syllable_1.cs:201).
        // It comes last: after a challenge that posts none, the app refreshes the child's progress from the server as Main
        // opens, and a card opened in the same instant has its challenge's data replaced by the refresh.
        foreach (var slug in new[] { "LIN_VIS_Capture_Final_Syllable_1", "LIN_VIS_Consonantal_Groups_Find_Fr_Fl", "LIN_VIS_Consonantal_Groups_Read_Gr",
                                     "LIN_VIS_Found_Words_Qui_1", "LIN_VIS_Identify_Words_Start_Capital_Letter_1", "LIN_VIS_Space_Letters_Handwritten_1",
                                     "LIN_VIS_Capture_Final_Syllable_2" })
        {
            bool wrong = false;
            float up = 0, rested = -1;
            Play.ToTheEnd(slug, () =>
            {
                var capture = Object.FindObjectOfType<LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1>();
                var gun = Object.FindObjectOfType<LIN_VIS_Capture_Final_Syllable_1.Gun>();
                if (capture == null || gun == null) return;
                GunShotEnds(gun);
                // The gun's buttons stay pushed in (half height) until its shot is over.
                up = up == 0 ? gun.buttonLeft.transform.localScale.y : up;
                if (!(bool)canShoot.GetValue(capture) || gun.buttonLeft.transform.localScale.y < up) return;
                var bubble = Object.FindObjectsOfType<LIN_VIS_Capture_Final_Syllable_1.ObjectBubble>().FirstOrDefault(b => !b.attracting && b.rightAnswer == wrong);
                if (bubble == null) return;
                // The press once the sight has settled on the bubble: the capture's aim (its Update, before the camera's turn
                // in the frame) has come to it, and on a right one has rested there through the capture's think time.
                if (current.GetValue(capture) == (object)bubble)
                {
                    rested = rested < 0 ? Time.time : rested;
                    if (bubble.rightAnswer && Time.time - rested < capture.thinkTime) return;
                    wrong = true;
                    rested = -1;
                    Press(capture.cam, gun.buttonLeft.transform.position);
                    return;
                }
                rested = -1;
                // The device's attitude that turns the camera (CameraGyroscope) to look just beside the bubble.
                var look = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(bubble.transform.position.normalized + new Vector3(0.02f, 0.02f, 0.02f));
                Input.gyro.attitude = new Quaternion(look.x, look.y, -look.z, -look.w);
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
            letter = Object.FindObjectsOfType<UIGridGenericCard>().FirstOrDefault(g => Takes(g.GetComponent<UnityEngine.UI.Button>()));
            letter?.GetComponent<UnityEngine.UI.Button>().Tap();
        });
    }

    // The medial and final syllables (the initial syllable's class): the card whose word holds the syllable, a wrong card
    // first. The medial ones take every word's second syllable, so they are listed (and played) in Spanish and Portuguese,
    // whose words have one; English has one-syllable words among them (Challenge_LIN_VIS_Positions_Syllable_1.cs:720).
    [Fact]
    public void TheMedialAndFinalSyllablesPlayToTheirEnd()
    {
        Play.FreshDevice("final-syllable");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_Final_Syllable_1", WrongThenRightCards());

        Play.FreshDevice("medial-syllable");
        Play.ParentInMain("ES");
        foreach (var slug in new[] { "LIN_VIS_Medial_Syllable_1", "LIN_VIS_Medial_Syllable_2" })
        {
            Assert.False(Play.Activity(slug).EnableForLanguage("EN"));
            Play.ToTheEnd(slug, WrongThenRightCards());
        }
    }

    // The alphabet spiral: the rider rides its road down the spiral and runs into an obstacle (a wrong move), the Play button
    // starts a new ride, and the child taps the screen to jump as each obstacle comes near while the rider picks the letters
    // up. The engine raises the rider's trigger where its box meets another's (a letter, an obstacle, the box that lays the
    // road on), not its own parts'.
    [Fact]
    public void TheAlphabetSpiralPlaysToItsEnd()
    {
        Play.FreshDevice("alphabet-spiral");
        Play.ParentInMain();

        bool hit = false;
        var met = new System.Collections.Generic.HashSet<(Collider, Collider)>();
        Play.ToTheEnd("LIN_VIS_1_Alphabet_Spiral", () =>
        {
            var spiral = Challenge_LIN_VIS_1_Alphabet_Spiral.instance;
            if (spiral == null || spiral.companionObject == null) return;
            if (spiral.buttonPlay.activeInHierarchy) { spiral.buttonPlay.GetComponent<UnityEngine.UI.Button>().Tap(); return; }
            var body = spiral.companionObject.GetComponent<Collider>();
            foreach (var other in Object.FindObjectsOfType<Collider>().Where(c => c.GetComponentInParent<SPI_Companion>() == null))
                if (Enters(met, body, other)) { hit |= other.CompareTag("HIT"); body.SendMessage("OnTriggerEnter", other); }
            if (hit && spiral.gameStatus == Challenge_LIN_VIS_1_Alphabet_Spiral.GAME_STATUS.Playing &&
                Object.FindObjectsOfType<SPI_Chunk>().Any(road => Meet(body, road.obstacle.GetComponent<Collider>(), 0.3f)))
                Press(new Vector3(Screen.width / 2f, Screen.height / 2f));
        }, seconds: 400);
        Assert.True(hit);
    }

    // The vowel sequence cards (in Spanish, where the blanks are its words' vowels): a wrong letter dropped on the word, then
    // each right letter dropped on its blank.
    [Fact]
    public void TheVowelSequenceCardsPlayToTheirEnd()
    {
        Play.FreshDevice("vowel-sequence-cards");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Vowel_Sequence_Cards_1").EnableForLanguage("EN"));

        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Vowel_Sequence_Cards_1", () =>
        {
            var sequence = Object.FindObjectOfType<Challenge_LIN_VIS_Vowel_Sequence_Cards_1>();
            if (sequence == null || !sequence.canMoveLetterPiece) return;
            var pieces = Object.FindObjectsOfType<UILetterPiece>().Where(p => p.canDrag).ToArray();
            var piece = pieces.FirstOrDefault(p => p.correctOption == wrong);
            // A wrong letter goes onto a right letter's blank.
            var blank = pieces.Where(p => p == piece || (!wrong && p.correctOption)).SelectMany(p => p.containersToFill).FirstOrDefault(c => c.GetComponent<UILetterPieceEmpty>() != null);
            if (piece == null || blank == null) return;
            wrong = true;
            // Pressed where it shows, dragged to where the blank shows; the drop goes to what the pointer meets there: the piece.
            var drag = Pointer(piece);
            drag.position = RectTransformUtility.WorldToScreenPoint(null, blank.position);
            piece.OnDrag(drag);
            piece.OnDrop(Pointer(piece));
        });
    }

    // The vowels' scratch card: a short rub that uncovers too little, then each letter rubbed row by row (the pointer held
    // down and moved over the card, clear of its edge) and let go.
    [Fact]
    public void TheVowelScratchCardPlaysToItsEnd()
    {
        Play.FreshDevice("vowel-scratch");
        Play.ParentInMain();

        int step = 0, strokes = 0;
        Play.ToTheEnd("LIN_KIN_Vocal_Initial_1", () =>
        {
            var scratch = Object.FindObjectOfType<Challenge_LIN_KIN_Vocal_Initial_1>();
            if (scratch == null || scratch.blockInteraction) return;
            var card = scratch.draw.GetComponent<RectTransform>();
            int brush = scratch.draw.brushSize, columns = (int)(card.sizeDelta.x / brush) - 1, rows = (int)(card.sizeDelta.y / brush) - 1;
            if (scratch.draw.eventData == null)
            {
                step = 0;
                scratch.draw.OnPointerDown(Reach.Pointer(card));
            }
            else if (step == (strokes == 0 ? 5 : columns * rows))
            {
                strokes++;
                scratch.draw.OnPointerUp(Reach.Pointer(scratch.draw));
            }
            else
            {
                scratch.draw.eventData.position = (Vector2)card.position - card.sizeDelta / 2 + new Vector2(step % columns + 0.5f, step / columns + 0.5f) * brush;
                step++;
            }
        });
    }

    // The colourings (syllables, consonants, final syllables): a picture touched before a colour, a wrong colour, the
    // round's colour, the wrong picture (its word read out), the right one; then the child paints it, the pointer held down
    // and moved over the drawing until it is filled. Each round once.
    [Fact]
    public void TheColouringsPlayToTheirEnd()
    {
        Play.FreshDevice("colourings");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Coloring_Syllables_1", "LIN_VIS_Coloring_Consonantal_1", "LIN_VIS_Coloring_Final_Syllable_1" })
        {
            bool pictureFirst = false, wrongColour = false, wrongPicture = false;
            int colourRound = -1, pictureRound = -1, step = 0;
            Play.ToTheEnd(slug, () =>
            {
                var colouring = Object.FindObjectsOfType<Challenge>().FirstOrDefault(c => c.GetType().Name == "Challenge_" + slug);
                if (colouring == null) return;
                var drawing = (Challenge_VIS_NAT_1.FillView)Get(colouring, "fillView");
                int round = (int)Get(colouring, "current_step");
                if (typeof(DDrawer).GetField("state", Fields).GetValue(drawing) != null)
                {
                    var area = SceneUtils.ComputeScreenRect(drawing.canvas_rt);
                    Input.SetMousePosition(new Vector3(area.x + area.width * (step % 20 + 0.5f) / 20, area.y + area.height * (step / 20 % 20 + 0.5f) / 20));
                    Input.SetMouseButton(0, step++ > 0);
                    return;
                }
                step = 0;
                Input.SetMouseButton(0, false);
                // A picture is tapped by its button.
                var pictures = (UnityEngine.UI.RawImage[])Get(colouring, "images");
                if (!(bool)Get(colouring, "colorSelected"))
                {
                    if (!pictureFirst) { pictureFirst = true; pictures[0].GetComponent<UnityEngine.UI.Button>().Tap(); return; }
                    if (colourRound == round) return;
                    var colour = Object.FindObjectsOfType<Challenge_VIS_NAT_1.ColorButton>().FirstOrDefault(b => b.enabledB && b.correct == wrongColour && Takes(b.GetComponent<UnityEngine.UI.Button>()));
                    if (colour == null) return;
                    if (wrongColour) colourRound = round;
                    wrongColour = true;
                    colour.GetComponent<UnityEngine.UI.Button>().Tap();
                    return;
                }
                if ((bool)Get(colouring, "selectingImage") || pictureRound == round) return;
                if (wrongPicture) pictureRound = round;
                pictures[(int)Get(colouring, wrongPicture ? "correctImage" : "wrongImage")].GetComponent<UnityEngine.UI.Button>().Tap();
                wrongPicture = true;
            });
            // The child lifts the finger from the last drawing.
            Input.SetMouseButton(0, false);
        }
    }

    // The syllables' colouring with a grid, the second and the third, and the fourth from FSC45's hub in the workbook's mode
    // (whose scenes run the second's class on their own activity), in Spanish: a picture of the grid, then each picture of its
    // level (those with as many syllables): on the first a wrong number's colour twice (the second, the view counts the syllables
    // out in the teacher's numbers, WordSyllabeView.cs:158-165), then the colour of the number of syllables the child
    // counts in the word shown, the drawing painted; the answers go to the activity's own card. Its code never finishes the
    // challenge: after the level it shows its grid again (Challenge_LIN_VIS_Coloring_Syllables_2.cs:287-301) under the level's
    // celebration, whose exit the child leaves by.
    [Fact]
    public void TheSyllablesColouringWithAGridPlaysItsPictures()
    {
        Play.FreshDevice("colouring-grid");
        Play.ParentInMain("ES");
        foreach (var (slug, card) in new[] { ("LIN_VIS_Coloring_Syllables_2", "UAC_SOSC2"), ("LIN_VIS_Coloring_Syllables_3", "UAC_SOSC3"), ("LIN_VIS_Coloring_Syllables_4", "UAC_SOSC4") })
        {
            if (slug.EndsWith("_4"))
            {
                Extra.ParentInMain(CameraLicenceTests.Own("CXP-"));
                CameraLicenceTests.OpenBook("FSC45");
            }
            using var exceptions = new Exceptions();
            if (slug.EndsWith("_4")) Play.FromHub(slug, "marker_cal20_13");
            else Play.OpenCard(slug);
            Run.Until(() => Object.FindObjectOfType<Challenge_LIN_VIS_Coloring_Syllables_2>() is var c && c != null && (bool)Get(c, "onGrid"), 30);
            var colouring = Object.FindObjectOfType<Challenge_LIN_VIS_Coloring_Syllables_2>();
            Run.Until(() => Object.FindObjectsOfType<UIGridGenericCard>().Any(g => Takes(g.GetComponent<UnityEngine.UI.Button>())));
            Object.FindObjectsOfType<UIGridGenericCard>().First(g => Takes(g.GetComponent<UnityEngine.UI.Button>())).GetComponent<UnityEngine.UI.Button>().Tap();

            int wrongs = 2, step = 0, pictures = 0;
            var within = Run.Within(120);
            while (!(bool)Get(colouring, "onGrid") && exceptions.All.Count == 0 && within())
            {
                Host.Frame();
                var drawing = colouring.fillView;
                if (typeof(DDrawer).GetField("state", Fields).GetValue(drawing) != null)
                {
                    var area = SceneUtils.ComputeScreenRect(drawing.canvas_rt);
                    Input.SetMousePosition(new Vector3(area.x + area.width * (step % 20 + 0.5f) / 20, area.y + area.height * (step / 20 % 20 + 0.5f) / 20));
                    Input.SetMouseButton(0, step++ > 0);
                    continue;
                }
                if (step > 0) pictures++;
                step = 0;
                Input.SetMouseButton(0, false);
                if (!colouring.colorItemContainer.gameObject.activeInHierarchy || (bool)Get(colouring, "evaluatingColor")) continue;
                // The word's letters as shown, side by side in their container, whose syllables the child counts.
                var letters = colouring.syllabeView.syllabeContainer.GetComponentsInChildren<UnityEngine.UI.Text>();
                for (int k = 1; k < letters.Length; k++)
                    Assert.Equal(letters[k - 1].rectTransform.localPosition.x + letters[k - 1].rectTransform.rect.width, letters[k].rectTransform.localPosition.x, 3);
                string syllables = SpanishSyllables(string.Concat(letters.Select(t => t.text))).ToString();
                var colour = colouring.colorItemContainer.GetComponentsInChildren<InteractiveElement>()
                    .FirstOrDefault(e => (e.GetComponentInChildren<UnityEngine.UI.Text>().text == syllables) != wrongs > 0);
                wrongs--;
                colour?.GetComponent<UnityEngine.UI.Button>().Tap();
            }
            exceptions.None();
            Assert.True((bool)Get(colouring, "onGrid"), slug + " did not go back to its grid");
            var objects = (string[])Get(colouring, "levelObjects");
            Assert.Equal(objects.Length, pictures);
            Assert.Equal(objects.OrderBy(o => o), ChallengeController.instance.GetUniqueAchievementCard(card).questionsCard.Select(q => q.questionPlayed).OrderBy(o => o));

            // The level's celebration stays over it (its canvas off, Challenge.cs:227-257, as the level is the last its bar
            // holds): the child leaves by the celebration's exit.
            Play.Leave(0, posts: false, Object.FindObjectOfType<ChallengeLevelCompleted>().buttonExit.GetComponent<UnityEngine.UI.Button>().Tap);
            exceptions.None();
        }
    }

    // The syllables' colouring hides the shared exit (Challenge_LIN_VIS_Coloring_Syllables_2.cs:440), which then takes no
    // touch: from its grid the child leaves by the colouring's own exit (TouchButtonExit), which from a picture goes back to
    // the grid, also just after a colour is tapped.
    [Fact]
    public void TheSyllablesColouringIsLeftByItsOwnExit()
    {
        Play.FreshDevice("colouring-exit");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        Play.OpenCard("LIN_VIS_Coloring_Syllables_2");
        Run.Until(() => Object.FindObjectOfType<Challenge_LIN_VIS_Coloring_Syllables_2>() is var c && c != null && (bool)Get(c, "onGrid"), 30);
        var colouring = Object.FindObjectOfType<Challenge_LIN_VIS_Coloring_Syllables_2>();
        Assert.False(Takes(ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>()));
        // A picture left by the exit just after a colour is tapped: its evaluation does not bring the colours back over the grid.
        Run.Until(() => Object.FindObjectsOfType<UIGridGenericCard>().Any(g => Takes(g.GetComponent<UnityEngine.UI.Button>())));
        Object.FindObjectsOfType<UIGridGenericCard>().First(g => Takes(g.GetComponent<UnityEngine.UI.Button>())).GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => colouring.colorItemContainer.GetComponentsInChildren<UnityEngine.UI.Button>().Any(Takes), 30);
        colouring.colorItemContainer.GetComponentsInChildren<UnityEngine.UI.Button>().First(Takes).Tap();
        colouring.transform.Find("ButtonExit").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.For(15);
        Assert.True((bool)Get(colouring, "onGrid"));
        Assert.False(colouring.colorItemContainer.gameObject.activeInHierarchy, "the colours show over the grid");
        Assert.Null(typeof(DDrawer).GetField("state", Fields).GetValue(colouring.fillView));
        Play.Leave(0, posts: false, colouring.transform.Find("ButtonExit").GetComponent<UnityEngine.UI.Button>().Tap);
        exceptions.None();
    }

    // The letter cards, from the catalogue in the cubes' mode (a word starting with the letter): a wrong card, then each
    // round's right card; and in Spanish, whose every letter has a word.
    [Fact]
    public void TheLetterCardsPlayToTheirEndInEnglishAndSpanish()
    {
        Play.FreshDevice("letter-cards");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_1_Cards", LetterCards());

        // In Spanish every letter has a word starting with it; in Portuguese the Y has none (yeti is "Iéti").
        Play.FreshDevice("letter-cards-es");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_1_Cards").EnableForLanguage("PT"));
        Play.ToTheEnd("LIN_VIS_1_Cards", LetterCards());
    }

    // In Spanish some words start with another letter than their slug (cat, "Gato"; house, "Casa"): no grid holds one as a
    // filler beside the round's right card. Played fifteen times, as the letters and fillers are drawn at random.
    [Fact]
    public void TheLetterCardsGridsHoldOneRightCardInSpanish()
    {
        Play.FreshDevice("letter-cards-one");
        Play.ParentInMain("ES");
        for (int i = 0; i < 15; i++)
        {
            var touch = LetterCards();
            Play.ToTheEnd("LIN_VIS_1_Cards", () =>
            {
                Assert.True(RightCards() <= 1, "a grid holds more than one right card");
                touch();
            });
        }
    }

    // A level's grid shows only the pictures of its difficulty: the words' first pictures on levels 1 and 2, up to their
    // second on level 3 (the picture's number ends the card's name, as PrepareListSprite reads it).
    [Fact]
    public void TheLetterCardsGridsShowTheirLevelsPictures()
    {
        Play.FreshDevice("letter-cards-level");
        Play.ParentInMain();
        var touch = LetterCards();
        Play.ToTheEnd("LIN_VIS_1_Cards", () =>
        {
            var game = Object.FindObjectOfType<Challenge_LIN_VIS_1_Cards>();
            if (game != null && game.canvasRaycaster.enabled)
                foreach (var card in Object.FindObjectsOfType<Challenge_C1_Card>())
                    Assert.True(card.name[card.name.Length - 1] - '0' <= Get<int>(game, "numType"), card.name + " on a grid of pictures up to " + Get<int>(game, "numType"));
            touch();
        });
    }

    /// <summary>How many cards on the letter cards' grid match the round's letter, while the grid takes touches.</summary>
    public static int RightCards()
    {
        var game = Object.FindObjectOfType<Challenge_LIN_VIS_1_Cards>();
        if (game == null || !game.canvasRaycaster.enabled) return 0;
        var letter = char.ToLower(Get<char>(game, "letter"));
        return Object.FindObjectsOfType<Challenge_C1_Card>().Count(c => Matches(c, letter));
    }

    /// <summary>Whether the card's word starts with the letter (in a book's mode, where a vowel's round asks for the word that
    /// ends with it, ends with it).</summary>
    static bool Matches(Challenge_C1_Card card, char letter)
    {
        card.SetId();
        var word = DataController.instance.GetTextNameCharacter(card.wordId);
        bool first = DataController.instance.IsNormalMode();
        return word.Length > 0 && WelveLorInfo.ReviewLetterAcent(first ? word[0] : word[word.Length - 1]) == letter;
    }

    /// <summary>
    /// The letter cards' touch: a card whose word does not match the letter once, in the first round whose grid holds one, and
    /// each round's card whose word does; `wrong` tells whether the wrong one was taken.
    /// </summary>
    public static Action LetterCards(System.Runtime.CompilerServices.StrongBox<bool> wrong = null)
    {
        wrong ??= new System.Runtime.CompilerServices.StrongBox<bool>();
        int frames = 0;
        var shown = new System.Collections.Generic.HashSet<Challenge_C1_Card>();
        return () =>
        {
            // A card takes a touch once it has started (from the frame after it appears); the child taps a card every
            // twentieth frame, not while the previous grid is still going.
            var cards = Object.FindObjectsOfType<Challenge_C1_Card>().Where(c => !shown.Add(c)).ToArray();
            if (++frames % 20 != 0) return;
            var game = Object.FindObjectOfType<Challenge_LIN_VIS_1_Cards>();
            if (game == null || !game.canvasRaycaster.enabled) return;
            var letter = char.ToLower(Get<char>(game, "letter"));
            var touched = (wrong.Value ? null : cards.FirstOrDefault(c => !Matches(c, letter))) ?? cards.FirstOrDefault(c => Matches(c, letter));
            if (touched == null) return;
            wrong.Value |= !Matches(touched, letter);
            touched.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(Pointer(touched));
        };
    }

    // The syllable kitchen, in Spanish (a level takes two foods of the asked syllable count, which only the Spanish names
    // always give): the device turned to a food whose name has other syllables than asked, the food tapped where the camera
    // shows it (heard) and tapped again (chosen) first, then the right foods; while a food waits on the plate (the arrow
    // shows), the child turns the device to the companion behind it, whom the camera's forward ray meets, and the food goes
    // to the bowl.
    [Fact]
    public void TheSyllableKitchenPlaysToItsEnd()
    {
        Play.FreshDevice("syllable-kitchen");
        Play.ParentInMain("ES");
        Play.ToTheEnd("LIN_MAT_Syllable_Kitchen_1", Child(right =>
        {
            var kitchen = Challenge_LIN_MAT_Syllable_Kitchen_1.instance;
            if (kitchen == null) return false;
            var food = Object.FindObjectsOfType<KitchenFoodDrag>().FirstOrDefault(f => f.rightOption == right && Get<bool>(f, "interactable"));
            return TapFood(kitchen, food?.gameObject, kitchen.arrow.gameObject, kitchen.blockInteraction);
        }, 10));
    }

    /// <summary>
    /// A kitchen's food touched: the device turned to the food (to the companion while the arrow shows or no food is left),
    /// then, unless the kitchen is busy, the food tapped where the kitchen's camera shows it (`Shown`: a delivered food on its
    /// way may pass in front of its centre), twice. Says whether it tapped.
    /// </summary>
    internal static bool TapFood(Challenge kitchen, GameObject food, GameObject arrow, bool blocked)
    {
        Input.gyro.attitude = Facing((arrow.activeInHierarchy || food == null ? kitchen.companion : food).transform.position - kitchen.camera3D.transform.position);
        if (blocked || food == null || arrow.activeInHierarchy) return false;
        Host.Frame();
        var camera = kitchen.camera3D.GetComponent<Camera>();
        for (int press = 0; press < 2; press++)
        {
            if (Shown(camera, food) is not Vector3 at) return press > 0;
            Press(camera, at);
        }
        return true;
    }

    /// <summary>
    /// A point of an object where a camera shows it: its collider's centre, or the nearest other point of the collider's
    /// bounds whose pointer's ray meets it first (another object may hang in front of its centre); none when none does.
    /// </summary>
    static Vector3? Shown(Camera camera, GameObject shown)
    {
        var bounds = shown.GetComponent<Collider>().bounds;
        var points = Enumerable.Range(0, 27).Select(i => new Vector3(i % 3 - 1, i / 3 % 3 - 1, i / 9 - 1)).OrderBy(side => side.sqrMagnitude)
            .Select(side => bounds.center + Vector3.Scale(bounds.extents, side * 0.8f));
        foreach (var at in points)
            if (MeetsFirst(camera, camera.WorldToScreenPoint(at), shown))
                return at;
        return null;
    }

    /// <summary>The device's attitude that turns a camera with CameraGyroscope to look that way.</summary>
    public static Quaternion Facing(Vector3 direction)
    {
        var look = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(direction);
        return new Quaternion(look.x, look.y, -look.z, -look.w);
    }
}
