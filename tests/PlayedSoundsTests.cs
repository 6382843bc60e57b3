// Group 1's sound, letter and word challenges (catalogue items 28-53) played from their catalogue cards to their end as a
// child plays them: a wrong answer first where there is one, then right ones, through their levels, back to Main.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedSoundsTests
{
    // The read-and-select words: the word under the picture pressed among its options, a wrong one first, after which the
    // same word comes again.
    [Fact]
    public void TheReadAndSelectWordsPlayToTheirEnd()
    {
        Play.FreshDevice("read-understand-select");
        Play.ParentInMain();
        bool wrong = false;
        string missed = null;
        Play.ToTheEnd("LIN_KIN_Read_Understand_Select_1", () =>
        {
            var select = Object.FindObjectOfType<Challenge_LIN_KIN_Read_Understand_Select_1>();
            var current = select == null ? null : Get(select, "current");
            if (current == null || !select.prefabOption.parent.GetComponent<CanvasGroup>().interactable) return;
            string id = (string)Get(current, "id");
            if (wrong && missed != null) Assert.Equal(missed, id);
            missed = wrong ? null : id;
            var option = select.prefabOption.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == id) == wrong);
            if (option == null) return;
            wrong = true;
            option.GetComponent<Button>().Tap();
        });
    }

    // The challenges whose cards are dragged onto a box (its trigger entered where their colliders meet), a wrong card first:
    // the phonemic analysis' extra letter to the bin; the information integration's number of words to the red box, then of
    // syllables to the blue one; the consonantal sounds' number of syllables and of letters to their boxes.
    [Fact]
    public void TheDragToBoxChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("drag-to-box");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Phonemic_Analysis_1", () =>
        {
            var analysis = Object.FindObjectOfType<Challenge_LIN_VIS_Phonemic_Analysis_1>();
            var letter = analysis?.m_gridLayoutGroupOptions.GetComponentsInChildren<SimpleCharCard>()
                .FirstOrDefault(c => c.interactable && (bool)Get(c, "correctOption") == wrong);
            if (letter == null) return;
            wrong = true;
            Drag(letter, analysis.m_gridLayoutGroupDropZone.transform.Find("drop_area").GetComponent<Collider2D>());
        });

        wrong = false;
        bool away = false;
        Play.ToTheEnd("LIN_VIS_Information_Integration_Cards_1", () =>
        {
            var integration = Object.FindObjectOfType<Challenge_LIN_VIS_Information_Integration_Cards_1>();
            var number = integration?.m_glgOptions.GetComponentsInChildren<Information_Integration_Number>()
                .FirstOrDefault(c => c.interactable && (bool)Get(c, "correctOption") == wrong);
            if (number == null) return;
            var box = integration.GetComponentsInChildren<Collider2D>().First(b => b.name == integration.gameMode.ToString());
            if (wrong && !away)
            {
                // The first right card drawn over its box and back out of it before it is let go: no drop, the card stays.
                away = true;
                Drag(number, box, back: true);
                Host.Frame();
                Assert.True(number != null && number.interactable, "a card let go outside its box counted as dropped");
                return;
            }
            wrong = true;
            Drag(number, box);
        });

        wrong = false;
        Play.ToTheEnd("LIN_VIS_Sound_Consonantal_Cards_1", () =>
        {
            var sounds = Object.FindObjectOfType<Challenge_LIN_VIS_Sound_Consonantal_Cards_1>();
            var number = sounds?.m_glgOptions.GetComponentsInChildren<Sound_Consonantal_Card_Number>()
                .FirstOrDefault(c => c.interactable && (c.type != "") == wrong);
            if (number == null) return;
            wrong = true;
            Drag(number, sounds.m_glgDropZone.transform.Find(number.type == "" ? "letter" : number.type).GetComponent<Collider2D>());
        });
    }

    // The form-new-words challenge: of the two 3D objects, the button under the word that the two pictures' first syllables
    // form, the other one first.
    [Fact]
    public void TheFormNewWordsPlaysToItsEnd()
    {
        Play.FreshDevice("form-new-words");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Form_New_Words_1", () =>
        {
            var words = Object.FindObjectOfType<Challenge_LIN_VIS_Form_New_Words_1>();
            if (words == null || !words.enableInteracion) return;
            var answer = Get(Get(words, "currentPair"), "anwser");
            var button = words.buttonResponses.First(b => (b.sylWord == answer) == wrong);
            wrong = true;
            button.GetComponent<UnityEngine.UI.Button>().Tap();
        });
    }

    // The first FSC story's questions: once its options have been read out, a wrong option, then each question's right one.
    [Fact]
    public void TheFirstStoryQuestionsPlayToTheirEnd()
    {
        Play.FreshDevice("stories-fsc");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_Stories_FSC_1", StoryQuestions());
    }

    /// <summary>The FSC stories' touches (TheFirstStoryQuestionsPlayToTheirEnd), the try-again heard after the wrong option.</summary>
    internal static System.Action StoryQuestions()
    {
        bool wrong = false, tryAgain = false;
        return () =>
        {
            var story = Object.FindObjectOfType<Challenge_LIN_VIS_Stories_FSC_1>();
            if (story == null || !story.canvasRaycaster.enabled) return;
            // The wrong option judged, the companion's try-again plays as the options take the touch again.
            if (tryAgain) Assert.Equal("companion_oh_try_again", story.sounds[0].clip?.name);
            var option = Object.FindObjectsOfType<UIStorieOptionFSC>().FirstOrDefault(o => o.info.correct == wrong);
            if (option == null) return;
            tryAgain = !wrong;
            wrong = true;
            option.GetComponent<UnityEngine.UI.Button>().Tap();
        };
    }

    // The claw machine, listed in Spanish only (its code groups the words by their Spanish spelling, TR and TL): the claw moved
    // by the joystick (an arrow held until the claw stands over the creature, then let go) and dropped by the launch button, at
    // a creature whose word holds no box's letters first, then at each creature whose word holds them (the creatures lie apart
    // on the floor: README); each word the child reads so (Letra among the TR words) is the one the machine takes to a box.
    [Fact]
    public void TheClawMachinePlaysToItsEnd()
    {
        Play.FreshDevice("claw-machine");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_KIN_Machine_Words_1").EnableForLanguage("EN"));
        bool wrong = false;
        EventTrigger held = null;
        Play.ToTheEnd("LIN_KIN_Machine_Words_1", () =>
        {
            var machine = Challenge_LIN_KIN_Machine_Words_1.instance;
            if (machine?.world == null || machine.world.m_claw.clawStatus != Machine_Claw.ClawStatus.Moving) return;
            var creatures = machine.world.charsContainer.GetComponentsInChildren<Machine_Char>();
            bool Reads(Machine_Char c) => machine.world.boxes.Any(b => c.texts[0].text.ToUpperInvariant().Contains(b.text.text.ToUpperInvariant()));
            Assert.All(creatures, c => Assert.True(Reads(c) == (machine.GetBox(c.group) != null), c.texts[0].text));
            var creature = creatures.FirstOrDefault(c => Reads(c) == wrong);
            if (creature == null) return;
            float away = creature.transform.position.x - machine.world.m_claw.transform.position.x;
            var arrow = machine.joyButtons[away < 0 ? 0 : 1].GetComponent<EventTrigger>();
            if (held != null && (held != arrow || Mathf.Abs(away) < 0.02f))
            {
                held.OnPointerUp(Reach.Pointer(held));
                held = null;
            }
            else if (held == null && Mathf.Abs(away) >= 0.02f) (held = arrow).OnPointerDown(Reach.Pointer(arrow));
            else if (held == null)
            {
                wrong = true;
                machine.joyButtons[2].GetComponent<Button>().Tap();
            }
        });
    }

    // The final consonant: once the word and both cards have been spoken, the other card first, then the card whose name ends
    // with the word's last sound, round after round.
    [Fact]
    public void TheFinalConsonantPlaysToItsEnd()
    {
        Play.FreshDevice("final-consonant");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Final_Consonant_Sound_1", () =>
        {
            var consonant = Object.FindObjectOfType<Challenge_LIN_VIS_Final_Consonant_Sound_1>();
            if (consonant == null || (bool)Get(consonant, "runningInstruction") || !consonant.card0.gameObject.activeInHierarchy) return;
            var card = wrong ? consonant.card0 : consonant.card1;
            wrong = true;
            if (card.interaction) card.OnPointerDown(Reach.Pointer(card));
        });
    }

    // The build-words syllables: a syllable out of order dragged to the next slot first, then each syllable to its slot in
    // turn (pressed, dragged over the slot, released).
    [Fact]
    public void TheBuildWordsPlaysToItsEnd()
    {
        Play.FreshDevice("build-words");
        Play.ParentInMain();
        bool wrong = false;
        GameObject slot = null;
        Play.ToTheEnd("LIN_VIS_Build_Words_Syllables_1", () =>
        {
            var build = Object.FindObjectOfType<Challenge_LIN_VIS_Build_Words_Syllables_1>();
            if (build == null || Input.GetMouseButtonUp(0)) return;
            if (slot != null)
            {
                slot.GetComponent<EventTrigger>().OnPointerEnter(Reach.Pointer(slot.transform));
                Input.SetMouseButton(0, false);
                slot = null;
                return;
            }
            if ((bool)Get(build, "draging") || (float)Get(build, "returning") > 0) return;
            var slots = (System.Collections.Generic.List<Text>)Get(build, "downSyllables");
            int next = (int)Get(build, "syllableIndex");
            if (next >= slots.Count) return;
            var syllable = ((System.Collections.Generic.List<Text>)Get(build, "upSyllables"))
                .FirstOrDefault(t => t != null && t.color.a >= 0.1f && (t.text == slots[next].text) == wrong);
            if (syllable == null) return;
            wrong = true;
            Input.SetMouseButton(0, true);
            syllable.GetComponent<EventTrigger>().OnPointerDown(Reach.Pointer(syllable));
            slot = slots[next].gameObject;
        });
    }

    // The phonemic synthesis cards: a box past the next sound first, then each sound's box in turn, then a wrong number and
    // the number of sounds (each dragged over).
    [Fact]
    public void ThePhonemicSynthesisCardsPlayToTheirEnd()
    {
        Play.FreshDevice("phonemic-synthesis-cards");
        Play.ParentInMain();
        bool wrongBox = false, wrongNumber = false;
        Play.ToTheEnd("LIN_VIS_Phonemic_Synthesis_Cards_1", () =>
        {
            var synthesis = Object.FindObjectOfType<Challenge_LIN_VIS_Phonemic_Synthesis_Cards_1>();
            if (synthesis == null || !(bool)Get(synthesis, "canPlay")) return;
            int sounds = ((System.Array)Get(synthesis, "currentWordSounds")).Length;
            EventTrigger touched;
            if (!synthesis.numbersContainer.activeSelf)
            {
                touched = synthesis.squareContainer.GetChild((int)Get(synthesis, "nextSyllable") + (wrongBox ? 0 : 1)).GetComponent<EventTrigger>();
                wrongBox = true;
            }
            else
            {
                touched = synthesis.numbersContainer.GetComponentsInChildren<EventTrigger>()
                    .First(n => (n.GetComponentInChildren<Text>().text == sounds.ToString()) == wrongNumber);
                wrongNumber = true;
            }
            touched.OnDrag(Pointer(touched));
        });
    }

    // The syllables in space: the device turned to a planet that is not the target and, once the aim has come to it, a shot (the
    // gun's button pressed where the camera shows it) first, then each round the same with the target planet (the gun's
    // animation ends as the engine's event would say). In Spanish, the only language it is listed in (its planets' Spanish syllables).
    [Fact]
    public void TheSyllablesInSpacePlayToTheirEnd()
    {
        Play.FreshDevice("syllables-space");
        Play.ParentInMain("ES");
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Integration_Syllables_Space_1", () =>
        {
            var space = Object.FindObjectOfType<LIN_VIS_Integration_Syllables_Space_1.Challenge_LIN_VIS_Integration_Syllables_Space_1>();
            var gun = Object.FindObjectOfType<LIN_VIS_Capture_Final_Syllable_1.Gun>();
            if (space == null || gun == null) return;
            GunShotEnds(gun);
            if (!(bool)Get(space, "canShoot")) return;
            string target = (string)Get(space, "targetPlanet");
            var planet = Object.FindObjectsOfType<LIN_VIS_Integration_Syllables_Space_1.Planet>().FirstOrDefault(p => (p.id == target) == wrong);
            if (planet == null) return;
            // The press once the device's turn has brought the aim (the challenge's Update) to the planet.
            if (Get(space, "current") == (object)planet)
            {
                wrong = true;
                Press(space.cam, gun.buttonLeft.transform.position);
                return;
            }
            Input.gyro.attitude = PlayedSyllablesTests.Facing(planet.transform.position - space.cam.transform.position);
        });
    }

    // The phonemic synthesis: once Gus has shown the letter, the picture that does not start with it dragged to the target
    // first, then each round's picture that does (pressed, dragged, released over the target).
    [Fact]
    public void ThePhonemicSynthesisPlaysToItsEnd()
    {
        Play.FreshDevice("phonemic-synthesis");
        Play.ParentInMain();
        bool wrong = false, dragging = false;
        Play.ToTheEnd("LIN_VIS_Phonemic_Synthesis_1", () =>
        {
            var synthesis = Object.FindObjectOfType<Challenge_LIN_VIS_Phonemic_Synthesis_1>();
            if (synthesis == null || Input.GetMouseButtonUp(0)) return;
            if (dragging)
            {
                Input.SetMousePosition(synthesis.targetRT.position);
                Input.SetMouseButton(0, false);
                dragging = false;
                return;
            }
            var pictures = (System.Collections.Generic.List<Image>)Get(synthesis, "createdImages");
            if (!(bool)Get(synthesis, "canPlay") || Get(synthesis, "draggingImage") != null || pictures.Count < 3) return;
            // The question's picture, then the right one, then the other.
            var picture = pictures[wrong ? 1 : 2];
            wrong = dragging = true;
            Input.SetMouseButton(0, true);
            picture.GetComponent<EventTrigger>().OnDrag(Pointer(picture));
        });
    }

    // The syllabic integration, in Spanish (its syllable is the first letters of two Spanish names, the catalogue lists it in
    // Spanish only): a wrong piece dragged to the drop zone, then the right one, then a wrong picture and the picture whose
    // word starts with that syllable.
    [Fact]
    public void TheSyllabicIntegrationPlaysToItsEndInSpanish()
    {
        Play.FreshDevice("syllabic-integration");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Manipulation_Integration_Syllabic_1").EnableForLanguage("EN"));
        bool wrongPiece = false, wrongCard = false;
        Play.ToTheEnd("LIN_VIS_Manipulation_Integration_Syllabic_1", () =>
        {
            var integration = Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1.instance;
            if (integration == null) return;
            var piece = integration.GetComponentsInChildren<Manipulation_Integration_Syllabic_DragPiece>()
                .FirstOrDefault(p => p.interactable && (bool)Get(p, "correctOption") == wrongPiece);
            if (piece != null)
            {
                wrongPiece = true;
                Drag(piece, integration.dropZone.GetComponent<Collider2D>());
                return;
            }
            var card = integration.cardsInGameSecond.FirstOrDefault(c => c != null && c.interaction && c.IsCorrect() == wrongCard);
            if (card == null) return;
            wrongCard = true;
            card.OnPointerDown(Pointer(card));
        });
    }

    // The vowels filling: a vowel that is not in the word first, then each gap's vowel, its circle rubbed full (pressed, the
    // pointer moving over it, released).
    [Fact]
    public void TheVowelsFillingPlaysToItsEnd()
    {
        Play.FreshDevice("vowels-filling");
        Play.ParentInMain();
        bool wrong = false;
        float angle = 0;
        Medial_Final_Filling_Letter rubbed = null;
        PointerEventData press = null;
        Play.ToTheEnd("LIN_VIS_Vocal_Medial_Final_Filling_1", () =>
        {
            var filling = Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1.instance;
            if (filling == null || filling.blockInteraction) return;
            var letters = (System.Collections.Generic.List<Medial_Final_Filling_Letter>)Get(filling, "charsInGame");
            if (filling.paintMode && filling.currentCircleToPaint >= 0)
            {
                var gap = letters[filling.currentCircleToPaint];
                if (rubbed != gap)
                {
                    Input.SetMousePosition(gap.transform.position);
                    (rubbed = gap).OnPointerDown(press = Pointer(gap));
                }
                angle += 2;
                Input.SetMousePosition(press.position = gap.transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * (float)Get(gap, "holeRatio") / 2);
                return;
            }
            rubbed?.OnPointerUp(press);
            rubbed = null;
            var next = letters.FirstOrDefault(l => l.vowel == ' ');
            if (filling.paintMode || next == null) return;
            string word = new string(letters.Select(l => char.ToLower(l.letter)).ToArray());
            var vowel = filling.rectVowels.GetComponentsInChildren<Medial_Final_Filling_Vowel>()
                .First(v => wrong ? char.ToLower(v.vowel) == char.ToLower(next.letter) : !word.Contains(char.ToLower(v.vowel)));
            wrong = true;
            vowel.GetComponent<Button>().Tap();
        });
    }

    // The card challenges that judge by Spanish words (the catalogue lists them in Spanish only), in Spanish: the same final
    // syllable (the picture whose name ends like the word Gus says) and the initial consonant against the clock (the pictures
    // whose names start with the letter); a wrong card first, then the right ones.
    [Fact]
    public void TheSpanishCardChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("spanish-cards");
        Play.ParentInMain("ES");
        foreach (var slug in new[] { "LIN_VIS_Same_Final_Syllable_1", "LIN_VIS_Initial_Consonant_Timer_1" })
        {
            Assert.False(Play.Activity(slug).EnableForLanguage("EN"), slug);
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                var card = Object.FindObjectsOfType<ChallengeCard>().FirstOrDefault(c => c.interaction && c.IsCorrect() == wrong);
                wrong |= card != null;
                if (card != null) card.OnPointerDown(Pointer(card));
            });
        }
    }

    // The words classified by their syllables, in Spanish (its words' syllables fit its buckets in Spanish only, where the
    // catalogue lists it): a word dropped on the other bucket first, then each word on the bucket of its number of syllables
    // (pressed, dragged onto the bucket, whose trigger it enters where their colliders meet, released).
    [Fact]
    public void TheSyllableClassificationPlaysToItsEndInSpanish()
    {
        Play.FreshDevice("syllable-classification");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_KIN_Classify_Words_Syllables_1").EnableForLanguage("EN"));
        bool wrong = false;
        Play.ToTheEnd("LIN_KIN_Classify_Words_Syllables_1", () =>
        {
            var classify = Challenge_LIN_KIN_Classify_Words_Syllables_1.instance;
            if (classify == null) return;
            var buckets = classify.containerDropZone.GetComponentsInChildren<LIN_KIN_Classify_Words_Syllables_Bucket>();
            // The child waits while a word goes into its bucket (over the words there).
            var words = classify.containerOptions.GetComponentsInChildren<LIN_KIN_Classify_Words_Syllables_Word>();
            if (words.Any(w => LeanTween.isTweening(w.gameObject))) return;
            foreach (var word in words)
            {
                var bucket = buckets.FirstOrDefault(b => (b.value == word.count) == wrong);
                if (bucket == null || word.transform.localScale.x < 1) continue;
                wrong = true;
                Drag(word, bucket.GetComponent<Collider2D>());
                return;
            }
        });
    }

    // The word search: a press and release on a single letter that is in no word first, then each hidden word stroked from its
    // first letter to its last (the grid pressed, the pointer moved, released), through its two levels.
    [Fact]
    public void TheWordSearchPlaysToItsEnd()
    {
        Play.FreshDevice("word-search");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_KIN_Discover_Words_Start_Letter_1", WordSearch());
    }

    /// <summary>The word search's touches (TheWordSearchPlaysToItsEnd).</summary>
    internal static System.Action WordSearch()
    {
        bool wrong = false;
        Vector3? end = null;
        return () =>
        {
            var search = Object.FindObjectOfType<Challenge_LIN_KIN_Discover_Words_Start_Letter_1>();
            if (search == null || Input.GetMouseButtonUp(0)) return;
            if (end != null)
            {
                Input.SetMousePosition(end.Value);
                end = null;
                return;
            }
            if (Input.GetMouseButton(0))
            {
                Input.SetMouseButton(0, false);
                return;
            }
            if ((bool)Get(search, "locked") || (bool)Get(search, "dragging")) return;
            var words = ((System.Collections.IList)Get(search, "gwords")).Cast<object>().ToArray();
            Component[] Cells(object word) => ((System.Array)Get(word, "cells")).Cast<Component>().ToArray();
            var next = words.FirstOrDefault(w => !(bool)Get(w, "done"));
            if (next == null) return;
            var stroke = wrong ? Cells(next) : new[] { ((System.Array)Get(search, "cells")).Cast<Component>().First(c => !words.Any(w => Cells(w).Contains(c))) };
            wrong = true;
            // Pressed on the first cell, where it shows: the grid's EventTrigger takes the press.
            var press = Pointer(stroke[0]);
            Input.SetMousePosition(press.position);
            Input.SetMouseButton(0, true);
            search.layout.GetComponent<EventTrigger>().OnPointerDown(press);
            end = stroke[stroke.Length - 1].transform.position;
        };
    }
}
