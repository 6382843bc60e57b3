// The LIN word and grammar challenges (the catalogue's second group, from the ordered sentences on) played from their
// catalogue cards to their end as a child plays them: one wrong answer first, then right ones. Where a touch reaches the
// code through a trigger (which the stand-in does not raise), the dragged object is moved onto its target and the handler
// called with the target's collider only where the two colliders meet (Reach.Drag).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedGrammarTests
{
    // The underlined word (its slider slid full; in Spanish, the only language it is listed in: its words sound "ll"), the
    // professions', synonyms' and riddles' option buttons, the DR phrases' true and false, and the pronouns and the common and
    // proper nouns selected in their text.
    [Fact]
    public void TheUnderlinedAndTappedWordChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-grammar-tapped-es");
        Play.ParentInMain("ES");

        Play.ToTheEnd("LIN_VIS_Underline_Word_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Underline_Word_1>();
            var word = challenge.phraseContainer.GetComponentsInChildren<UnderlineMark>().FirstOrDefault(m => Get<bool>(m, "isCorrect") == right && m.mark.value == 0);
            if (!challenge.phraseContainer.GetComponent<CanvasGroup>().interactable || word == null) return false;
            word.mark.Slide(1);
            return true;
        }));
        Play.FreshDevice("played-grammar-tapped");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_Vocabulary_Professions_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Vocabulary_Professions_1>();
            var answer = Get<Challenge_LIN_VIS_Vocabulary_Professions_1.ProfessionMatch>(challenge, "current")?.correct;
            var options = challenge.prefabOption.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            var option = options.FirstOrDefault(t => (t.name == answer) == right);
            if (!Get<CanvasGroup>(challenge, "canvasGroupMain").interactable || option == null) return false;
            Assert.Equal(2, options.Length);
            option.GetComponent<Button>().Tap();
            return true;
        }));
        bool tappedAgain = false;
        Play.ToTheEnd("LIN_VIS_Recognize_Synonym_1", Child(right =>
        {
            var options = Object.FindObjectsOfType<LIN_VIS_Recognize_Synonym_Opt>();
            var option = options.FirstOrDefault(o => o.correct == right);
            if (option == null) return false;
            Assert.Equal(2, options.Length);
            option.GetComponent<Button>().Tap();
            if (right && !tappedAgain)
            {
                // The first right card, still shown, tapped again a frame later: its round counts once.
                tappedAgain = true;
                Host.Frame();
                option.GetComponent<Button>().Tap();
                Assert.Equal(1, ChallengeController.instance.leverBar.infoLevels[0].wins);
            }
            return true;
        }, 40));
        Play.ToTheEnd("LIN_VIS_identify_Personal_Pronouns_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_identify_Personal_Pronouns_1>();
            var text = Get<object>(challenge, "currentText");
            if (Get<bool>(challenge, "locked") || text == null) return false;
            if (!right)
            {
                SelectText(challenge.selector, 0, 0);
                return true;
            }
            foreach (var found in (System.Collections.IEnumerable)Get<object>(text, "words"))
            {
                int index = Get<int>(found, "index");
                if (challenge.selector.Marked(index)) continue;
                SelectText(challenge.selector, index, index + Get<Challenge_LIN_VIS_identify_Personal_Pronouns_1.Word>(found, "word").text.Length - 1);
                return true;
            }
            return false;
        }));
        bool selectedAgain = false;
        Play.ToTheEnd("LIN_VIS_Recognize_Common_Proper_Nouns_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Recognize_Common_Proper_Nouns_1>();
            var paragraph = Get<Challenge_LIN_VIS_Recognize_Common_Proper_Nouns_1.Paragraph>(challenge, "currentPattern");
            if (Get<bool>(challenge, "locked") || paragraph == null) return false;
            foreach (var noun in paragraph.words)
            {
                int index = Get<int[]>(noun, "indexes")[0];
                if (challenge.selector.Marked(index))
                {
                    if (selectedAgain) continue;
                    // The first noun found, selected again: it is not found twice, so its paragraph goes on.
                    selectedAgain = true;
                    SelectText(challenge.selector, index, index + noun.text.Length - 1);
                    Assert.False(Get<bool>(challenge, "locked"));
                    return true;
                }
                // The colour of its kind (or of the other kind), then the noun selected.
                challenge.buttons[right ? noun.kind : 1 - noun.kind].GetComponent<Button>().Tap();
                SelectText(challenge.selector, index, index + noun.text.Length - 1);
                return true;
            }
            return false;
        }));
        // The DR phrases' true and false buttons.
        Play.ToTheEnd("LIN_VIS_Read_Words_DR_1", Child(right =>
        {
            var row = Object.FindObjectsOfType<LVRW_DR1_Block>().FirstOrDefault(b => b.btnTrue.interactable);
            if (row == null) return false;
            (Get<bool>(row, "correct") == right ? row.btnTrue : row.btnFalse).Tap();
            return true;
        }, 40));
        Play.ToTheEnd("LIN_VIS_Riddle_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Riddle_1>();
            var options = challenge.prefabOption.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            var option = options.FirstOrDefault(t => (t.name == challenge.current.getCorrect(t.name)) == right);
            if (!challenge.GetComponent<CanvasGroup>().interactable || option == null) return false;
            Assert.Equal(2, options.Length);
            option.GetComponent<Button>().Tap();
            return true;
        }, 40));
    }

    /// <summary>
    /// The child's finger drawn across a text selector's text from its first to its last character, where the stand-in lays
    /// them out (TMP_TextUtilities: one monospace line across the text's rect): pressed there, dragged, released.
    /// </summary>
    public static void SelectText(TMP_Selector selector, int first, int last)
    {
        var pointer = Pointer(selector, Character(selector, first));
        selector.OnPointerDown(pointer);
        pointer.position = Pointer(selector, Character(selector, last)).position;
        selector.OnDrag(pointer);
        selector.OnPointerUp(pointer);
    }

    static Vector2 Character(TMP_Selector selector, int index)
    {
        var rect = selector.textMesh.rectTransform.rect;
        var local = new Vector3(rect.xMin + (index + 0.5f) / selector.textMesh.textInfo.characterCount * rect.width, (rect.yMin + rect.yMax) / 2);
        return OnScreen(selector, selector.textMesh.transform.TransformPoint(local));
    }

    // The singular and plural words dropped in their number's bucket and in their phrase, the CL syllables dropped in
    // their word, the r and gender words dropped in their buckets, the sentence's words on their slots, the GL words on their
    // picture and the cards on their description.
    [Fact]
    public void TheDroppedWordChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-grammar-dropped");
        Play.ParentInMain();

        // The first right word of each part drawn over its bucket or phrase and back out before it is let go: no drop, it stays.
        var partsDrawnBack = new HashSet<bool>();
        void DragOnto(WSP_Opt word, BoxCollider2D onto, bool right, bool firstPart)
        {
            bool back = right && partsDrawnBack.Add(firstPart);
            Drag(word, onto, back: back);
            if (back) { Host.Frame(); Assert.True(word != null, "a word let go outside its bucket or phrase counted as dropped"); }
        }
        Play.ToTheEnd("LIN_VIS_Words_Singular_Plural_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Words_Singular_Plural_1>();
            var words = Object.FindObjectsOfType<WSP_Opt>();
            if (challenge.activityParts[0].activeSelf)
            {
                foreach (var word in words)
                    foreach (var box in Object.FindObjectsOfType<WSP_Box>())
                        if ((word.gramarNumber == box.id) == right)
                        {
                            DragOnto(word, box.GetComponent<BoxCollider2D>(), right, true);
                            return true;
                        }
                return false;
            }
            var answer = words.FirstOrDefault(w => (w.id == challenge.uiTextPhrase.name) == right);
            if (answer == null) return false;
            DragOnto(answer, challenge.uiTextPhrase.GetComponent<BoxCollider2D>(), right, false);
            return true;
        }));
        Play.ToTheEnd("LIN_VIS_Recognize_Strong_Soft_R_2", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Recognize_Strong_Soft_R_2>();
            var bucket = Object.FindObjectsOfType<SSR2_Bucket>().FirstOrDefault(b => b.value == challenge.currentType);
            var word = Object.FindObjectsOfType<SSR2_Word>().FirstOrDefault(w => w.transform.localScale.x > 0.9f && (w.rType == challenge.currentType) == right);
            if (bucket == null || word == null) return false;
            Drag(word, bucket.GetComponent<BoxCollider2D>());
            return true;
        }, 40));
        // The GL words dropped on the picture, and the cards dropped on their description.
        Play.ToTheEnd("LIN_VIS_Read_Words_GL_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Read_Words_GL_1>();
            var word = Object.FindObjectsOfType<LVRW_GL_Opt>().FirstOrDefault(o => (o.id == challenge.prefabDrop.name) == right);
            if (word == null) return false;
            Assert.NotEqual("", word.uiTexts[0].text);
            Drag(word, challenge.prefabDrop.GetComponent<BoxCollider2D>());
            return true;
        }, 40));
        Play.ToTheEnd("LIN_VIS_Read_Description_Word_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Read_Description_Word_1>();
            var card = Object.FindObjectsOfType<Read_Description_Drag>().FirstOrDefault(o => (o.id == challenge.rdp2.id) == right);
            if (!challenge.rdp2.bc2D.enabled || !challenge.gameZone.interactable || card == null) return false;
            Drag(card, challenge.rdp2.bc2D);
            return true;
        }, 40));
        // The gender words dropped in their gender's bucket, then the pills tapped.
        Play.ToTheEnd("LIN_VIS_Use_Gender_Words_1", Child(right =>
        {
            var pill = Object.FindObjectsOfType<UGW_Pill>().FirstOrDefault(p => p.isCorrect == right && p.GetComponent<Button>().enabled);
            if (pill != null)
            {
                pill.GetComponent<Button>().Tap();
                return true;
            }
            foreach (var word in Object.FindObjectsOfType<UGW_Word>())
                foreach (var bucket in Object.FindObjectsOfType<UGW_Bucket>())
                    if ((Get<string>(word, "gender") == bucket.gender) == right)
                    {
                        Drag(word, bucket.GetComponent<BoxCollider2D>());
                        return true;
                    }
            return false;
        }, 40));

        // The CL syllables and the sentence's words, in Spanish, the only language they are listed in (the CL words' syllables
        // set Spanish; the sentences' words in Spanish order).
        Play.FreshDevice("played-grammar-dropped-es");
        Play.ParentInMain("ES");
        Play.ToTheEnd("LIN_VIS_Read_Words_CL_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Read_Words_CL_1>();
            var answer = Get<Challenge_LIN_VIS_Read_Words_CL_1.Word>(challenge, "currentWord")?.correct;
            var syllable = Object.FindObjectsOfType<RWCL_Opt>().FirstOrDefault(o => (Get<string>(o, "syllable") == answer) == right);
            if (syllable == null) return false;
            Assert.Equal(Get<string>(syllable, "syllable"), syllable.uiText[0].text);
            Drag(syllable, challenge.uiTextPhrase.GetComponent<BoxCollider2D>());
            return true;
        }, 40));
        Play.ToTheEnd("LIN_VIS_Order_Words_Sentence_1", Child(right =>
        {
            foreach (var word in Object.FindObjectsOfType<Order_Words_Drag>())
                foreach (var slot in Object.FindObjectsOfType<Order_Words_Slot>().Where(s => s.boxCollider2.enabled))
                    if ((word.id == slot.name) == right)
                    {
                        Drag(word, slot.boxCollider2);
                        return true;
                    }
            return false;
        }, 40));
    }

    /// <summary>A child's taps on the answer cards (twice on a card that asks for confirmation: chosen, then confirmed).</summary>
    static Action Cards(bool confirmed) => Child(right =>
    {
        var card = Object.FindObjectsOfType<ChallengeCard>().FirstOrDefault(c => c.interaction && c.IsCorrect() == right);
        if (card == null) return false;
        card.OnPointerDown(Pointer(card));
        if (confirmed) card.OnPointerDown(Pointer(card));
        return true;
    }, 40);

    // The J and RR words' cards (each chosen, then confirmed), the Fl words' cards, and in Spanish the ñ words', the vowel
    // words' and the element group's cards and the article's pictures, and the F and syllable-count words dropped in their
    // buckets; a relation's lines drawn (the picture's handle
    // pressed, the vowel's entered, the pointer released); the r words coloured; the room's objects put over or under the
    // shelf.
    [Fact]
    public void TheCardAndRelationChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-grammar-cards");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Select_Words_J_1", "LIN_VIS_Select_Words_RR_1" })
            Play.ToTheEnd(slug, Cards(true));
        Play.ToTheEnd("LIN_VIS_Read_Words_Fl_1", Cards(false));
        Play.ToTheEnd("LIN_VIS_Vowel_Initial_Relation_1", Child(RelationLine, 1));

        // The r words coloured: a word's colour picked (the wrong one first), then the pointer held down and moved over the
        // word a little at a time, a frame each, and let go.
        int stroke = -1, word = 0;
        bool wrongColour = true;
        Play.ToTheEnd("LIN_VIS_Recognize_Strong_Soft_R_1", () =>
        {
            var colouring = Object.FindObjectOfType<Challenge_LIN_VIS_Recognize_Strong_Soft_R_1>();
            if (colouring == null || colouring.currentOptions == null || colouring.currentOptions.Count < 3) return;
            if (stroke < 0)
            {
                word = Array.FindIndex(colouring.textCanvas, t => !t.transform.Find("Checkmark").gameObject.activeSelf && !t.transform.Find("X").gameObject.activeSelf);
                if (word < 0) return;
                bool strong = colouring.currentOptions[word].strong != wrongColour;
                (strong ? colouring.buttonStrong : colouring.buttonWeak).GetComponent<Button>().Tap();
                wrongColour = false;
                stroke = 0;
                return;
            }
            var area = SceneUtils.ComputeScreenRect(colouring.textCanvas[word].GetComponent<RectTransform>());
            if (stroke < 400)
            {
                Input.SetMousePosition(new Vector3(area.x + (stroke % 20 + 0.5f) / 20 * area.width, area.y + (stroke / 20 + 0.5f) / 20 * area.height, 0));
                if (stroke++ == 0) Input.SetMouseButton(0, true);
                return;
            }
            Input.SetMouseButton(0, false);
            stroke = -1;
        });
        // The pointer's presses and releases (the lines' and the colouring's) end with these challenges: the stand-in's input
        // keeps the frames they fell on past a new device (Host.Reset restarts the frame count), where a later test's frames
        // would meet them again.
        Input.ResetInputAxes();

        // The room's objects: an object pressed where the camera shows it, dragged to where it shows the drop box once it shows
        // and let go there (its mouse-up's ray meets the box).
        bool placed = false;
        Play.ToTheEnd("LIN_VIS_Position_Objects_1", Child(right =>
        {
            var room = Object.FindObjectOfType<Challenge_LIN_VIS_Position_Objects_1>();
            bool shown = room != null && room.dropBox.GetComponent<MeshRenderer>().enabled;
            placed &= shown;
            var target = room == null ? null : Get<Challenge_LIN_VIS_Position_Objects_1.RoomObject>(room, "currentObject");
            var item = Object.FindObjectsOfType<LIN_VIS_RoomObject>().FirstOrDefault(o => (o.name == target?.id) == right);
            if (placed || !shown || target == null || item == null) return false;
            Press(Camera.main, item.GetComponent<BoxCollider>().bounds.center, room.dropBox.position);
            placed = right;
            return true;
        }, 10));

        // The challenges whose code judges a card by its Spanish name (a name holding "ñ"; a name starting with the vowel),
        // listed in Spanish only, and the element group, in Spanish.
        Play.FreshDevice("played-grammar-cards-es");
        Play.ParentInMain("ES");
        foreach (var slug in new[] { "LIN_VIS_Read_Words_1", "LIN_VIS_Recognize_Words_1", "LIN_VIS_Select_Element_Group_1" })
        {
            Assert.False(Play.Activity(slug).EnableForLanguage("EN"));
            Play.ToTheEnd(slug, Cards(false));
        }
        // The article's pictures (Spanish articles and instruction, listed in Spanish only), each chosen, then confirmed.
        Assert.False(Play.Activity("LIN_VIS_Select_Image_Article_1").EnableForLanguage("EN"));
        Play.ToTheEnd("LIN_VIS_Select_Image_Article_1", Cards(true));
        // The F words and the words by their number of syllables, listed in Spanish only (their levels ask for words of two to
        // four syllables that only the Spanish names have), each dropped in the bucket of its count.
        foreach (var slug in new[] { "LIN_VIS_Read_Words_F_1", "LIN_VIS_Recognize_Words_Number_Syllables_1" })
        {
            Assert.False(Play.Activity(slug).EnableForLanguage("EN"));
            Play.ToTheEnd(slug, Child(right =>
            {
                var byCount = Object.FindObjectOfType<Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1>();
                int asked = byCount != null ? byCount.syllablesAmountTargetByLevel[byCount.currentLevel] : -1;
                foreach (var word in Object.FindObjectsOfType<LIN_KIN_Classify_Words_Syllables_Word>().Where(w => w.transform.localScale.x > 0.9f))
                    foreach (var bucket in Object.FindObjectsOfType<LIN_KIN_Classify_Words_Syllables_Bucket>())
                        if ((word.count == bucket.value && (asked < 0 || bucket.value == asked)) == right)
                        {
                            Drag(word, bucket.GetComponent<BoxCollider2D>());
                            return true;
                        }
                return false;
            }, 40));
        }
    }

    // The second article's pictures, from the hub of its book's page (CAL11 p. 10), to their end (each chosen, then
    // confirmed): its own articles' sets (las, los), whose answers its attempt posts under its own cards.
    [Fact]
    public void TheSecondArticlesPicturesPostTheirAttemptUnderTheirOwnCards()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        CameraLicenceTests.OpenBook("CAL11");
        Play.ToTheEnd("LIN_VIS_Select_Image_Article_2", Cards(true));
        Assert.Equal(new[] { "UAC_SAID2LAS", "UAC_SAID2LOS" }, ParentDevice.Posted());
    }

    // The second element group from the hub of CAL20's page 6, in Spanish (the book's mode; listed in Spanish only, as its code
    // judges a card by its name and only the Spanish names hold its cr and cl in every round): each card's picture from its
    // bundle, its attempt under its own cards.
    [Fact]
    public void TheSecondElementGroupPlaysToItsEndFromCal20sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        CameraLicenceTests.OpenBook("CAL20");
        var touch = Cards(false);
        bool pictured = true;
        Play.ToTheEnd("LIN_VIS_Select_Element_Group_2", () => { pictured &= Object.FindObjectsOfType<ChallengeCard>().All(c => c.icon.sprite != null); touch(); },
            open: () => Play.FromHub("LIN_VIS_Select_Element_Group_2", "marker_cal20_06"));
        Assert.True(pictured, "a card shows no picture");
        Assert.Equal(new[] { "UAC_SEGCL2", "UAC_SEGCR2" }, ParentDevice.Posted());
    }

    // The challenges that record no answer (their UNAME_AC is "", so they post no attempt): the demonstratives' picture
    // cards, then phrase pills, then the adjective typed; the words sorted into their numbered boxes; the qualifying
    // adjectives' buttons; the personal pronouns tapped, dragged and typed; the tale's adjectives and descriptions; the
    // vowels rubbed; and, in Spanish (the crossword's language), the crossword's clue tapped, then its word typed a letter
    // at a time.
    [Fact]
    public void TheChallengesThatRecordNoAnswerPlayToTheirEnd()
    {
        Play.FreshDevice("played-grammar-no-answer");
        Play.ParentInMain();
        Play.ToTheEnd("LIN_VIS_Select_Demonstrative_Adjectives", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Select_Demonstrative_Adjectives>();
            var word = Get<Challenge_LIN_VIS_Select_Demonstrative_Adjectives.DemoAdjWord>(challenge, "current");
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || word == null) return false;
            if (challenge.currentLevel == 2)
            {
                if (!Takes(challenge.uiInput)) return false;
                // The last round's answer erased, then the answer typed.
                challenge.uiInput.Type("");
                challenge.uiInput.Type(right ? word.GetAdjective() : new string('x', word.GetAdjective().Length));
                return true;
            }
            var template = challenge.currentLevel == 0 ? challenge.prefabCard : challenge.prefabTextPill;
            var answer = template.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == word.correctCurrent?.id) == right);
            if (answer == null) return false;
            answer.GetComponent<Button>().Tap();
            return true;
        }, 40), posts: false);

        Play.ToTheEnd("LIN_VIS_Sort_Alpha", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Sort_Alpha>();
            if (challenge.GetComponent<CanvasGroup>().alpha < 1) return false;
            var boxes = challenge.prefabDropBox.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            foreach (var word in Object.FindObjectsOfType<Sort_Alpha_Option>())
                foreach (var box in boxes)
                    if ((box.name == word.sortWord.id) == right)
                    {
                        Drag(word, box.GetComponent<BoxCollider2D>());
                        return true;
                    }
            return false;
        }, 40), posts: false);

        Play.ToTheEnd("LIN_VIS_Use_Qualifying_Adjectives_Correctly", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly>();
            var word = Get<Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly.QAdjWord>(challenge, "current");
            if (!challenge.GetComponent<CanvasGroup>().interactable || word == null) return false;
            var option = challenge.prefab.transform.parent.Cast<Transform>()
                .FirstOrDefault(t => t.gameObject.activeSelf && word.options.Any(o => o.id == t.name && o.correct) == right);
            if (option == null) return false;
            option.GetComponent<Button>().Tap();
            return true;
        }, 40), posts: false);

        // The personal pronouns' buttons, then pronouns dragged onto the sentence, then the pronoun typed (its edit's end, the
        // keyboard's Done, checks it): first an empty answer and another pronoun, each refused as a miss (the field stays,
        // the pronoun's text cleared; the third miss, the buttons' one and the empty answer before it, shows the error line), then the right one.
        int typed = 0;
        Play.ToTheEnd("LIN_VIS_Replace_Subject_Personal_Pronoun", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun>();
            var sentence = Get<Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun.PPWord>(challenge, "current");
            if (!challenge.GetComponent<CanvasGroup>().interactable || sentence == null) return false;
            if (challenge.currentLevel < 2)
            {
                var template = challenge.currentLevel == 0 ? challenge.prefab : challenge.pieceDrag;
                var pronoun = template.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == sentence.correct) == right);
                if (pronoun == null) return false;
                if (challenge.currentLevel == 0) pronoun.GetComponent<Button>().Tap();
                else Drag(pronoun, challenge.pieceLeft.GetComponent<BoxCollider2D>());
                return true;
            }
            if (!Takes(challenge.uiInput)) return false;
            string other = DataController.instance.GetTextNameCharacter(sentence.correct == "ella" ? "pronoun_el" : "pronoun_ella");
            challenge.uiInput.Type(new[] { "", other }.ElementAtOrDefault(typed) ?? sentence.GetCorrect());
            if (typed++ < 2) Assert.True(Takes(challenge.uiInput));
            if (typed == 2) Assert.True(challenge.uiInput.text == "" && UIViewsController.instance.companionMsg.textMessage.text == DataController.instance.GetTextActivities("companion_lvrspp_error"));
            return true;
        }, 40), posts: false);

        // The qualifying adjectives dragged onto their characters' cards; a character chosen and described (too few words
        // first, which its button refuses), then a longer description; each confirmed and saved with two presses.
        Play.ToTheEnd("LIN_VIS_Qualifying_Adjective_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Qualifying_Adjective_1>();
            if (challenge.currentLevel == 0)
            {
                foreach (var adjective in Object.FindObjectsOfType<TaleCharacter_Option>())
                    foreach (var card in Object.FindObjectsOfType<TaleCharacter_Card>())
                        if (Get<TaleCharacter>(card, "taleCharacter").adjectives.Contains(adjective.id) == right)
                        {
                            Drag(adjective, card.GetComponent<BoxCollider2D>());
                            return true;
                        }
                return false;
            }
            var characters = challenge.s2_characterPrefab.transform.parent;
            if (challenge.currentLevel == 1 && characters.gameObject.activeSelf)
            {
                characters.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && Takes(t.GetComponent<Button>()))?.GetComponent<Button>().Tap();
                return false;
            }
            var text = challenge.currentLevel == 1 ? challenge.s2_textInput : challenge.s3_textInput;
            var confirm = (challenge.currentLevel == 1 ? challenge.s2_confirmButton : challenge.s3_confirmButton).GetComponent<Button>();
            if (!Takes(text) || !Takes(confirm)) return false;
            text.Type(right ? "a b c d e f g" : "a b");
            confirm.Tap();
            if (right) confirm.Tap();
            return true;
        }, 40), posts: false);

        // The vowel rubbed off its letter: a short rub first (too little to be judged), then a whole one; the pointer held
        // down is moved over the drawing a brush's width at a time, a frame each (the class records no answer: it never
        // calls SetOptionInCard).
        int stroke = 0;
        bool shortRubbed = false;
        Play.ToTheEnd("LIN_VIS_Vocal_Initial_1", () =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Vocal_Initial_1>();
            if (challenge == null || challenge.blockInteraction) return;
            if (stroke == 0) challenge.draw.OnPointerDown(Reach.Pointer(challenge.draw));
            if (stroke < (shortRubbed ? 100 : 3))
            {
                // Inside the 64-pixel drawing, clear of its edges; the short rub's first touch at its top right corner, where the
                // brush passes the drawing's edge (DrawInTexture.cs:129).
                challenge.draw.eventData.position = challenge.draw.transform.TransformPoint(stroke == 0 && !shortRubbed ? new Vector3(31, 31, 0) : new Vector3(6 + stroke % 10 * 5 - 32, 6 + stroke / 10 * 5 - 32, 0));
                stroke++;
                return;
            }
            challenge.draw.OnPointerUp(Reach.Pointer(challenge.draw));
            shortRubbed = true;
            stroke = 0;
        }, posts: false);

        Play.FreshDevice("played-grammar-crossword");
        Play.ParentInMain("ES");
        Play.ToTheEnd("LIN_VIS_Write_Nouns_4", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Write_Nouns_4>();
            var crossword = challenge.crossWordEngine;
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (crossword.current == null || !crossword.current.go.activeSelf)
            {
                crossword.highLights.FirstOrDefault(h => h.go.activeSelf)?.go.GetComponent<Button>().Tap();
                return false;
            }
            string word = crossword.wordSelected.word, typed = crossword.uiInput.text;
            crossword.uiInput.Type(typed + (right ? word[typed.Length] : 'x'));
            return typed.Length + 1 == word.Length;
        }, 5), posts: false);
    }
}
