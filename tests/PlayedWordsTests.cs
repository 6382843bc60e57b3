// The LIN word and grammar challenges played from their catalogue cards to their end as a child plays them: one wrong answer
// first, then right ones. A press goes through the pointer, whose ray the stand-in's mouse
// messages follow; where a touch reaches the code through a trigger or a collision (which the stand-in does not raise), the
// test calls the handler with what the engine would give, only where the two colliders meet.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedWordsTests
{
    /// <summary>
    /// Plays a challenge to its end (Play.ToTheEnd), then lets Main start, as it does before a child can tap the next card: its
    /// start reads the child's progress into the challenges' intelligence data, which a challenge opened before it loses.
    /// </summary>
    static void ToTheEnd(string slug, Action touch, bool posts = true)
    {
        Play.ToTheEnd(slug, touch, posts);
        Host.Frame();
    }

    // The cognates' boxes (two taps: hear, then choose), the dobble's stickers, the face parts (touched on the 3D boy) and
    // the body parts' and synonyms' and completed phrases' dragged words.
    [Fact]
    public void TheTouchedAndDroppedWordChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-touched");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Apply_Cognates_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Apply_Cognates_1>();
            var box = Object.FindObjectsOfType<LVAC_Box>().FirstOrDefault(b => challenge.IsCorrect(b.id) == right);
            if (challenge.blockInteraction || box == null) return false;
            Press(challenge.camera3D.GetComponent<Camera>(), box.transform.position);
            Press(challenge.camera3D.GetComponent<Camera>(), box.transform.position);
            return true;
        }, 1));
        ToTheEnd("LIN_VIS_Dobble_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Dobble_1>();
            var sticker = Get<System.Collections.Generic.List<Dobble_Image>>(challenge, "images").FirstOrDefault(i => (i.nameId == challenge.current?.nameId) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || sticker == null) return false;
            sticker.GetComponent<Button>().Tap();
            return true;
        }, 1));
        ToTheEnd("LIN_VIS_Face_Parts_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Face_Parts_1>();
            string word = Get<string>(challenge, "currentWord");
            var part = Object.FindObjectsOfType<LVFP_FacePart>().FirstOrDefault(p => (p.name == word) == right);
            if (word == null || Get<Transform>(challenge, "touchedFacePart") != null || part == null) return false;
            Press(challenge.camera3D.GetComponent<Camera>(), part.transform.position);
            return true;
        }));
        ToTheEnd("LIN_VIS_Body_Parts_1", Child(right =>
        {
            // A word pressed and dragged over the body's slot (its ray meets the slot as it is dragged), let go at the next touch;
            // none while the zoom window shows a part found.
            var dragged = Object.FindObjectsOfType<UniversalDragNDrop>().FirstOrDefault(d => d.dragging);
            if (dragged != null)
            {
                dragged.OnPointerUp(Pointer(dragged));
                return false;
            }
            var word = Object.FindObjectsOfType<LIN_VIS_Body_Parts_BodyPieceDrag>().FirstOrDefault(p => p.GetComponent<UniversalDragNDrop>().enabled);
            var slot = Object.FindObjectsOfType<LIN_VIS_Body_Parts_BodyPieceUI>().FirstOrDefault(s => (s.name == word?.id) == right);
            if (slot == null || Object.FindObjectOfType<Challenge_LIN_VIS_Body_Parts_1>().zoomParent.gameObject.activeSelf) return false;
            var drag = word.GetComponent<UniversalDragNDrop>();
            var pointer = Pointer(word);
            drag.OnPointerDown(pointer);
            pointer.position = OnScreen(slot);
            drag.OnDrag(pointer);
            return true;
        }));
        ToTheEnd("LIN_VIS_Complete_Word_CR_1", Child(right =>
        {
            var phrases = Object.FindObjectsOfType<CWCR_Phrase>();
            var option = Object.FindObjectsOfType<CWCR_Opt>().FirstOrDefault(o => phrases.Any(p => p.id == o.id));
            var phrase = phrases.FirstOrDefault(p => (p.id == option?.id) == right);
            if (phrase == null) return false;
            Drag(option, phrase.GetComponent<Collider2D>());
            return true;
        }));
        ToTheEnd("LIN_VIS_Identifies_Synonyms_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identifies_Synonyms_1>();
            var option = Object.FindObjectsOfType<ISyn_Option>().FirstOrDefault(o => o.correct == right);
            if (!challenge.cgOptions.blocksRaycasts || option == null) return false;
            Drag(option, challenge.synonymWord.transform.parent.GetComponent<Collider2D>());
            return true;
        }));
    }

    // The diminutive words' and the conjunctions' dragged words, the hiatus words' pills (no attempt: their UNAME_AC is
    // "", the code's own) and, in Spanish (its one level is Spanish: listed in Spanish only), the interrogative words
    // selected in their phrase.
    [Fact]
    public void TheDiminutiveHiatusConjunctionAndInterrogativeChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-grammar");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Identify_Diminutive_Words_1", Child(right =>
        {
            var cards = Object.FindObjectsOfType<IDW_Card>().Where(c => c.wordDiminutive != null).ToArray();
            var word = Object.FindObjectsOfType<IDW_Word>().FirstOrDefault(w => w.wordDiminutive != null && w.wordDiminutive.isCorrect && cards.Any(c => c.wordDiminutive.id == w.wordDiminutive.id));
            var card = cards.FirstOrDefault(c => (c.wordDiminutive.id == word?.wordDiminutive.id) == right);
            if (card == null) return false;
            Drag(word, card.GetComponent<Collider2D>());
            return true;
        }));
        ToTheEnd("LIN_VIS_Identify_Hiatus_Words", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Hiatus_Words>();
            var current = Get<object>(challenge, "current");
            var pill = challenge.prefabPill.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf &&
                (bool)current.GetType().GetMethod("IsCorrect").Invoke(current, new object[] { t.name }) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || pill == null) return false;
            pill.GetComponent<Button>().Tap();
            return true;
        }, 1), posts: false);
        ToTheEnd("LIN_VIS_Identify_Conjunctions", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Conjunctions>();
            var option = Object.FindObjectsOfType<LVIConjuntions_Option>().FirstOrDefault(o => (o.name == challenge.uiTextMain.name) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || option == null) return false;
            Drag(option, challenge.uiTextMain.GetComponent<Collider2D>());
            return true;
        }, 1), posts: false);
        Play.FreshDevice("played-words-interrogative");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Interrog_Phrases_1").EnableForLanguage("EN"));
        ToTheEnd("LIN_VIS_Interrog_Phrases_1", Interrogatives());
    }

    static Action Interrogatives() => Child(right =>
    {
        // The child's finger drawn across the first word (or on the first character).
        var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Interrog_Phrases_1>();
        var phrase = Get<Challenge_LIN_VIS_Interrog_Phrases_1.Paragraph>(challenge, "currentPattern");
        if (Get<bool>(challenge, "locked") || phrase == null) return false;
        challenge.buttons[0].GetComponent<Button>().Tap();
        int first = right ? phrase.text.IndexOf(phrase.words[0].text) : 0;
        PlayedGrammarTests.SelectText(challenge.selector, first, right ? first + phrase.words[0].text.Length - 1 : 0);
        return true;
    });

    // The plural words' memory cards (turned by their button; a pair of the word and its plural) and typed plural; the NV, DV,
    // BV and venir words' lines drawn to their rule (press on the word, the pointer entering the rule, release); the
    // articles' buttons and dragged articles. None posts an attempt: their UNAME_AC is "" (the code's own).
    [Fact]
    public void ThePluralRulesAndArticlesChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-rules");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Apply_Plural_Words_3", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Apply_Plural_Words_3>();
            if (Takes(challenge.uiInput) && Get<object>(challenge, "current") is object phrase)
            {
                // The child types the plural that the picture shows.
                string plural = DataController.instance.GetTextNameCharacter(Get<string>(phrase, "plural")).ToLower();
                challenge.uiInput.Type("");
                challenge.uiInput.Type(right ? plural : new string('x', plural.Length));
                return true;
            }
            var picked = Get<System.Collections.Generic.List<int>>(challenge, "pickedIds");
            // A card takes a tap once it has grown in.
            var cards = Get<System.Collections.Generic.List<APW_Card>>(challenge, "cardsInGame")
                .Where(c => c != null && !c.completed && !Get<bool>(c, "open") && c.transform.localScale != Vector3.zero && Takes(c.GetComponent<Button>())).ToArray();
            var card = picked.Count == 0 ? cards.FirstOrDefault() : cards.FirstOrDefault(c => (c.id == picked[0]) == right);
            card?.GetComponent<Button>().Tap();
            return picked.Count == 1 && card != null;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Apply_Rules_NV_DV_BV_Venir", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir>();
            var word = challenge.prefabL.transform.parent.GetComponentsInChildren<LineDraw>().FirstOrDefault(w => w.enabled);
            var rule = challenge.prefabR.transform.parent.GetComponentsInChildren<LineDetect>().FirstOrDefault(d => (d.name == word?.name) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || rule == null) return false;
            word.OnPointerDown(Pointer(word));
            rule.OnPointerEnter(Pointer(rule));
            word.OnPointerUp(Pointer(rule));
            return true;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Article_Definite_Indefinite", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Article_Definite_Indefinite>();
            var current = Get<Challenge_LIN_VIS_Article_Definite_Indefinite.ArticleDefInf>(challenge, "current");
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (challenge.currentLevel == 0)
            {
                var button = challenge.prefabOptionLv1.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == current.correct) == right);
                button?.GetComponent<Button>().Tap();
                return button != null;
            }
            var article = challenge.prefabOptionLv2.transform.parent.GetComponentsInChildren<UniversalDragNDrop>().FirstOrDefault(d => (d.name == current.correct) == right);
            if (article == null) return false;
            Drag(article, challenge.uiPhraseText.GetComponent<Collider2D>());
            return true;
        }, 30), posts: false);
    }

    // The articles dragged to a word (its 3D object from the challenge's bundle) and the initial letter's words dragged to
    // their category (a letter picked first; no attempt, UNAME_AC "", the code's own).
    [Fact]
    public void TheAssociatedArticlesAndInitialLetterWordsPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-associate");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Associate_Articles_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Associate_Articles_1>();
            var current = Get<Challenge_LIN_VIS_Associate_Articles_1.ArticleWord>(challenge, "current");
            var article = challenge.prefabArticle.transform.parent.GetComponentsInChildren<UniversalDragNDrop>().FirstOrDefault(d => (d.name == current?.correct) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").blocksRaycasts || article == null) return false;
            Drag(article, challenge.uiArticleTop.GetComponent<Collider2D>());
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Association_Initial_Letter_Word_4", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Association_Initial_Letter_Word_4>();
            if (challenge.canvasGroupStageSelection.interactable)
            {
                var letter = challenge.stageSelectionPrefab.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf);
                letter?.GetComponent<Button>().Tap();
                return false;
            }
            var word = challenge.optionPrefab.transform.parent.GetComponentsInChildren<Initial_Letter_Word_4_Opt>().FirstOrDefault(o => o.name != "__");
            var category = challenge.categoryPrefab.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == word?.name) == right);
            if (!challenge.canvasGroupGameplay.blocksRaycasts || category == null) return false;
            Drag(word, category.GetComponent<Collider2D>());
            return true;
        }, 30), posts: false);
    }

    // The syllables dragged to complete a word: its phrase (Complete_Word_1) or its slots (Form_Words_Contain_1, a word's
    // 3D object from the challenge's bundle when it is complete); the article dragged to complete a phrase (its Spanish
    // articles and genders, listed in Spanish only: the test plays in Spanish). A drag's release reaches its handler through
    // the drag's trigger with the tagged hit area.
    [Fact]
    public void TheCompletedWordsPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-complete");
        Play.ParentInMain("ES");

        ToTheEnd("LIN_VIS_Complete_Word_1", Syllables());
        // A wrong syllable first in each word (its syllables are its pieces), then its right ones.
        object wronged = null;
        ToTheEnd("LIN_VIS_Form_Words_Contain_1", Child(_ =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Form_Words_Contain_1>();
            var word = Get(challenge, "current");
            bool right = word == wronged;
            var slot = challenge.topContainer.GetComponentsInChildren<UIOptionSyllableFormWords>().FirstOrDefault(s => !s.valueGo.activeSelf);
            var syllable = challenge.bottomContainer.GetComponentsInChildren<UIDragSyllableFormWords>().FirstOrDefault(d => d.GetComponent<UniversalDragNDrop>().enabled && (d.value == slot?.textValue.text) == right);
            if (slot == null || syllable == null) return false;
            Drag(syllable, slot.GetComponent<Collider2D>());
            // The wrong syllable is refused: the slot stays empty, the companion says to try again.
            if (!right) Assert.True(!slot.valueGo.activeSelf && UIViewsController.instance.companionMsg.textMessage.text == DataController.instance.GetTextUI("companion_oh_try_again"));
            wronged = word;
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Identify_Article_1", Articles());
    }

    // The word's syllable dragged to its phrase.
    static Action Syllables() => Child(right =>
    {
        var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Complete_Word_1>();
        var blank = challenge.phrase.GetComponent<UIOptionaIA3>();
        var syllable = Get<System.Collections.Generic.List<UIDragIA2>>(challenge, "ua")?.FirstOrDefault(d => d != null && d.gameObject.activeInHierarchy &&
            d.GetComponent<UniversalDragNDrop>().enabled && (d.value == blank.value) == right);
        if (syllable == null) return false;
        Drag(syllable, challenge.phrase.GetComponent<Collider2D>());
        // The right one completes the phrase, which then reads it.
        if (right) Assert.Contains(syllable.textValue[0].text, challenge.phrase.text);
        return true;
    }, 30);

    // The right article once a word, then the child waits for the next word to show.
    static Action Articles()
    {
        object answered = null;
        return Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Article_1>();
            var blank = challenge.phraseText.GetComponent<UIPhraseTextDrop>();
            var word = Get(challenge, "current");
            var article = challenge.optionsContainer.GetComponentsInChildren<UIDragIA1>().FirstOrDefault(d => d.GetComponent<UniversalDragNDrop>().enabled && (d.value == blank.GetValue()) == right);
            if (article == null || word == answered) return false;
            Drag(article, challenge.phraseText.GetComponent<Collider2D>());
            if (right) answered = word;
            return true;
        }, 30);
    }

    // The second completed words (ge, gi), from the hub of CAL20's page 20, and the third (the adjective of a picture's
    // phrase), from its page 25: the first's class plays them to their end, each phrase read with the part dropped, and posts
    // the attempt under their own cards.
    [Fact]
    public void TheSecondCompletedWordsPlayFromTheirHub()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        CameraLicenceTests.OpenBook("CAL20");
        Play.ToTheEnd("LIN_VIS_Complete_Word_2", Syllables(), open: () => Play.FromHub("LIN_VIS_Complete_Word_2", "marker_cal20_20"));
        Play.ToTheEnd("LIN_VIS_Complete_Word_3", Syllables(), open: () => Play.FromHub("LIN_VIS_Complete_Word_3", "marker_cal20_25"));
        Assert.Equal(new[] { "UAC_COWOR2GE", "UAC_COWOR2GI", "UAC_RACC3" }, ParentDevice.Posted());
    }

    // The interrogative phrases from the hub of CAL20's page 38, in the book's Spanish (their only language): played to their
    // end, posted under their own card.
    [Fact]
    public void TheInterrogativePhrasesPlayFromCal20sPage38Hub()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXL-"), "ES");
        CameraLicenceTests.OpenBook("CAL20");
        Play.ToTheEnd("LIN_VIS_Interrog_Phrases_1", Interrogatives(), open: () => Play.FromHub("LIN_VIS_Interrog_Phrases_1", "marker_cal20_38"));
        Assert.Equal(new[] { "UAC_KWD1" }, ParentDevice.Posted());
    }

    // The second articles (el, la, los, las), from the hub of CAL20's page 52, in the book's Spanish (their only language): the
    // first's class deals their phrases to their end and posts the attempt under their own cards (its second level deals los
    // and las; the first, three of four words, la at least).
    [Fact]
    public void TheSecondArticlesPlayFromTheirHub()
    {
        // The first articles played before from their card, in the same app session (the slug is static).
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook, "ES");
        ToTheEnd("LIN_VIS_Identify_Article_1", Articles());
        var first = ParentDevice.Posted();
        CameraLicenceTests.OpenBook("CAL20");
        Assert.Equal(DataController.LANGUAGE.ES, DataController.lang);
        Play.ToTheEnd("LIN_VIS_Identify_Article_2", Articles(), open: () => Play.FromHub("LIN_VIS_Identify_Article_2", "marker_cal20_52"));
        var posted = ParentDevice.Posted().Except(first).ToHashSet();
        Assert.Subset(new[] { "UAC_IDA2EL", "UAC_IDA2LA", "UAC_IDA2LAS", "UAC_IDA2LOS" }.ToHashSet(), posted);
        Assert.Superset(new[] { "UAC_IDA2LA", "UAC_IDA2LAS", "UAC_IDA2LOS" }.ToHashSet(), posted);
    }

    // The AHA words dragged to their phrase, then typed (no attempt: UNAME_AC "", the code's own); the syllable-word
    // relation's lines (the handle pressed, the other entered, the pointer released).
    [Fact]
    public void TheAhaAndSyllableWordRelationPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-aha");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Correct_Use_AHA", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Correct_Use_AHA>();
            var current = Get<Challenge_LIN_VIS_Correct_Use_AHA.AHAWord>(challenge, "current");
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (challenge.currentLevel == 2)
            {
                // The child clears the field (which keeps the last word typed) and types.
                if (!Takes(challenge.uiInput)) return false;
                challenge.uiInput.Type("");
                challenge.uiInput.Type(right ? current.GetAHA() : "x");
                return true;
            }
            var option = challenge.prefabAHA.transform.parent.GetComponentsInChildren<AHAOpt>().FirstOrDefault(o => (o.name == challenge.uiPhrase.name) == right);
            if (option == null) return false;
            Drag(option, challenge.uiPhrase.GetComponent<Collider2D>());
            return true;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Identify_Syllable_Word_1", Child(RelationLine, 5));
    }

    // The consonant grid: a letter of the grid, then the cards whose name holds its sound (a wrong one first). Its rounds
    // hide the exit button; the child leaves from the completed screen. No attempt: the activity plays the medial sounds
    // (its activitySlug is "", Challenge_LIN_VIS_Grid_Positions_Consonantal.cs:148), whose cards the achievement tables list
    // under LIN_VIS_Grid_Medial_Consonantal_1 (AchievementCardInfo.AchievementSteps.cs:823), the code's own.
    [Fact]
    public void TheConsonantGridPlaysToItsEnd()
    {
        Play.FreshDevice("played-words-grid");
        Play.ParentInMain();
        ToTheEnd("LIN_VIS_Grid_Positions_Consonantal", Child(right =>
        {
            var cards = Object.FindObjectsOfType<ChallengeCard>().Where(c => c.interaction).ToArray();
            var letter = Object.FindObjectsOfType<UIGridGenericCard>().FirstOrDefault(c => Takes(c.GetComponent<Button>()));
            if (cards.Length == 0 && letter != null) letter.GetComponent<Button>().Tap();
            var card = cards.FirstOrDefault(c => c.IsCorrect() == right);
            card?.OnPointerDown(Pointer(card));
            return card != null;
        }, 30), posts: false);
    }

    // The esdrújulas and serious words: their picture cards (a distractor first), then their typed words (a wrong one
    // first; the field's end of editing calls the block's check); the sobresdrújulas: a spelling judged (a wrong verdict
    // first), the accented syllable underlined, the word typed. No attempt: their UNAME_AC is "" (the code's own).
    [Fact]
    public void TheEsdrujulasSeriousAndSobresdrujulasWordsPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-accents");
        Play.ParentInMain();

        foreach (var (slug, type) in new[] { ("LIN_VIS_Identify_Esdrujulas_Words", typeof(Challenge_LIN_VIS_Identify_Esdrujulas_Words)),
                                             ("LIN_VIS_Identify_Serious_Words", typeof(Challenge_LIN_VIS_Identify_Serious_Words)) })
            ToTheEnd(slug, Child(right =>
            {
                var challenge = Object.FindObjectOfType(type);
                if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
                var block = Get<System.Collections.IList>(challenge, "inputsInGame").Cast<ChunkWord_Inputfield>()
                    .FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy && !b.uiCheckmark.activeSelf);
                if (block != null)
                {
                    block.uiInput.Type(right ? DataController.instance.GetTextNameCharacter(block.id) : "x");
                    return true;
                }
                var words = Get<System.Collections.IList>(challenge, "elementsInGame").Cast<object>().ToArray();
                bool Distractor(string id) => words.Any(w => Get<string>(w, "id") == id && Get<bool>(w, "distractor"));
                var card = Get<GameObject>(challenge, "elementPrefab").transform.parent.Cast<Transform>()
                    .FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<Button>().interactable && Distractor(t.name) != right);
                card?.GetComponent<Button>().Tap();
                return card != null;
            }, 30), posts: false);
        ToTheEnd("LIN_VIS_Identify_Sobresdrujulas_Words", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Sobresdrujulas_Words>();
            var word = Get<Challenge_LIN_VIS_Identify_Sobresdrujulas_Words.SobreEsdrujulaWord>(challenge, "currentSobreEsdrujula");
            if (challenge.currentLevel == 0 && word != null)
            {
                // Its "well written" and "badly written" buttons.
                var verdict = challenge.games[0].transform.Find(word.correct == right ? "ButtonWellWritten" : "ButtonBadlyWritten").GetComponent<Button>();
                if (!Takes(verdict)) return false;
                verdict.Tap();
                return true;
            }
            if (challenge.currentLevel == 1)
            {
                // The syllable with the accent mark, underlined by sliding its mark to the end, step by step, and letting go.
                var syllable = Get<System.Collections.Generic.List<LIN_VIS_ISDW_Slider>>(challenge, "idswInGame")?.FirstOrDefault(s => !StringUtils.IsAlpha(s.word));
                if (syllable == null || !Takes(syllable.uiSlider)) return false;
                syllable.uiSlider.Slide(100);
                syllable.uiSlider.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerUp(Pointer(syllable.uiSlider));
                return true;
            }
            if (Takes(challenge.uiInput)) challenge.uiInput.Type(word.GetWord());
            return false;
        }, 40), posts: false);
    }

    // The subject and predicate: a phrase's part touched (a predicate first), then phrase pieces dragged onto their other
    // half (the collision the engine raises where they meet), Ready to see them joined and End to go on; the first join is
    // wrong, so that round ends with fewer than all right (the companion's line for them) and Retry, which plays it again.
    // No attempt: its UNAME_AC is "" (the code's own).
    [Fact]
    public void TheSubjectAndPredicatePlaysToItsEnd()
    {
        Play.FreshDevice("played-words-subject");
        Play.ParentInMain();
        bool joinedWrong = false, retried = false;

        ToTheEnd("LIN_VIS_Identify_Subject_Predicate", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Subject_Predicate>();
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (challenge.currentLevel == 0)
            {
                var part = challenge.prefabItemList.transform.parent.GetComponentsInChildren<Button>()
                    .FirstOrDefault(b => b.GetComponent<Image>().color != UIViewsController.instance.GetColorPleIQ("green") && b.name.EndsWith("|correct") == right);
                part?.Tap();
                return part != null;
            }
            if (Takes(challenge.uiButtonEnd)) challenge.uiButtonEnd.Tap();
            else if (Takes(challenge.uiButtonRetry))
            {
                challenge.uiButtonRetry.Tap();
                retried = true;
            }
            else if (Takes(challenge.uiButtonReady)) challenge.uiButtonReady.Tap();
            else
            {
                // The first join onto another phrase's predicate; a subject whose own predicate a wrong join took, onto another.
                var pieces = challenge.prefabItemDrag.transform.parent.GetComponentsInChildren<ISP_Drag>().Where(d => !d.ignore).ToArray();
                var subject = pieces.FirstOrDefault(d => d.name.StartsWith("s_"));
                var predicates = pieces.Where(d => subject != null && d.name.StartsWith("p_")).ToArray();
                var predicate = predicates.FirstOrDefault(d => (d.name == "p_" + subject.name.Substring(2)) == joinedWrong) ?? predicates.FirstOrDefault();
                if (predicate == null) return false;
                Drag(subject, predicate.GetComponent<Collider2D>(), "OnCollisionEnter2D");
                joinedWrong = true;
            }
            return false;
        }, 30), posts: false);
        Assert.True(retried);
    }

    // The verb tenses: verbs dragged to the phrase's blank, then the tense buttons; the verb time: the verb dragged to its
    // answer, the phrase pieces to their places and the phrase's time picked (no attempt: UNAME_AC "", the code's own).
    [Fact]
    public void TheVerbTensesAndVerbTimePlayToTheirEnd()
    {
        Play.FreshDevice("played-words-verbs");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Identify_Verb_Tenses_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Verb_Tenses_1>();
            if (!Get<CanvasGroup>(challenge, "cgOptions").blocksRaycasts) return false;
            var options = challenge.containerOptions.GetComponentsInChildren<IVT_Option>();
            if (challenge.currentLevel == 3)
            {
                var tense = options.FirstOrDefault(o => (Get<string>(o, "id") == challenge.currentPhrase.ttime.ToString().ToLower()) == right);
                tense?.GetComponent<Button>().Tap();
                return tense != null;
            }
            var blank = challenge.containerPhrase.GetComponentsInChildren<IVT_Word>().FirstOrDefault(w => !string.IsNullOrEmpty(w.id));
            var verb = options.FirstOrDefault(o => (Get<string>(o, "id") == blank?.id) == right);
            if (verb == null) return false;
            Drag(verb, blank.GetComponent<Collider2D>());
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Identify_Verb_Time", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Verb_Time>();
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (challenge.currentLevel == 2)
            {
                // The phrase's time buttons.
                var time = Get<Challenge_LIN_VIS_Identify_Verb_Time.VerbTime>(challenge, "currentVerbTime");
                challenge.transform.Find("Button_" + (right ? time.correct : new[] { "past", "present", "future" }.First(t => t != time.correct))).GetComponent<Button>().Tap();
                return true;
            }
            Transform place;
            IVTime_Option piece;
            if (challenge.currentLevel == 0)
            {
                place = challenge.prefabBox.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetChild(0)).LastOrDefault();
                piece = challenge.prefabOption.transform.parent.GetComponentsInChildren<IVTime_Option>().FirstOrDefault(o => (o.name == place?.name) == right);
            }
            else
            {
                piece = challenge.prefabArrowDrag.transform.parent.GetComponentsInChildren<IVTime_Option>().FirstOrDefault();
                place = challenge.prefabArrowDrop.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<Collider2D>().enabled && (t.name == piece?.name) == right);
            }
            if (piece == null || place == null) return false;
            Drag(piece, place.GetComponent<Collider2D>());
            return true;
        }, 30), posts: false);
    }

    // The noun gender's pills dragged to the phrase; the nouns' objects dragged to the box and validated (a wrong object
    // first; singular or plural picked on the second level), then the words dragged into the phrase's slots and confirmed.
    // No attempt: their UNAME_AC is "" (the code's own).
    [Fact]
    public void TheNounGenderAndNumberPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-nouns");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Noun_Gender", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Noun_Gender>();
            var pill = challenge.pill.transform.parent.GetComponentsInChildren<Noun_Gender_Option>().FirstOrDefault(p => (p.name == challenge.phraseText.name) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || pill == null) return false;
            Drag(pill, challenge.phraseText.GetComponent<Collider2D>());
            return true;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Nouns_Plural_Singular", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Nouns_Plural_Singular>();
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            string target = Get<string>(challenge, "pickedWord").Replace("_s", "");
            int times = Get<int>(challenge, "wordRepeatedTimes");
            var put = Get<System.Collections.Generic.List<string>>(challenge, "objectsPutted");
            if (challenge.currentLevel < 2)
            {
                var item = challenge.g01_shelfObject.transform.parent.GetComponentsInChildren<NPS_Shelf_Object>().FirstOrDefault(o => (Get<string>(o, "id") == target) == right);
                if (item != null && put.Count < (right ? times : 1))
                {
                    Drag(item, challenge.g01_dropZone.Find("Drop").GetComponent<Collider2D>());
                    return false;
                }
                if (put.Count == 0) return false;
                // The validate button; on the second level the singular or plural button shows it, and it is tapped a touch later.
                var validate = challenge.buttonValidate.transform.parent.GetComponent<Button>();
                if (challenge.currentLevel == 1 && !validate.gameObject.activeInHierarchy)
                {
                    (times > 1 ? challenge.buttonPlural : challenge.buttonSingular).transform.parent.GetComponent<Button>().Tap();
                    return false;
                }
                validate.Tap();
                return true;
            }
            if (challenge.g03_btnConfirm.interactable)
            {
                challenge.g03_btnConfirm.Tap();
                return true;
            }
            var sequence = Get<string[]>(Get(challenge, "currentPhrase"), "sequence");
            var slots = challenge.g03_dropObject.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
            var slot = slots.FirstOrDefault(t => string.IsNullOrEmpty(t.GetChild(0).GetComponent<Text>().text));
            var word = challenge.toDrag.transform.parent.GetComponentsInChildren<NPS_Word_Drag>()
                .FirstOrDefault(w => w.transform.localScale != Vector3.zero && slot != null && Get<string>(w, "id") == sequence[slots.IndexOf(slot)]);
            if (word != null) Drag(word, slot.GetComponent<Collider2D>());
            return false;
        }, 20), posts: false);
    }

    // The words of a phrase dragged, in order, onto their slots (a wrong one first).
    [Fact]
    public void TheOrderedWordsPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-order");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Order_Words_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Order_Words_1>();
            var slot = challenge.phraseContainer.GetComponentsInChildren<Order_Words_Slot>().FirstOrDefault(s => s.boxCollider2.enabled);
            var word = challenge.optionContainer.GetComponentsInChildren<Order_Words_Drag_B>().FirstOrDefault(w => (w.id == slot?.name) == right);
            if (word == null) return false;
            Drag(word, slot.boxCollider2);
            return true;
        }, 30));
    }

    // The Bl words: the code plays them in Spanish, but reads their names and syllables in the app's language, and only the
    // Spanish ones hold its bl syllables: the catalogue lists it in Spanish. There a syllable card dragged to the word's
    // empty slot (a wrong one first) completes the word and its first level. Its second level stops at the wooden board,
    // whose syllable "blón" is neither of the cards its code deals (blo, bla: Challenge_LIN_VIS_Completed_Words_Bl_1.cs:157).
    [Fact]
    public void TheBlWordsPlayTheirFirstLevelInSpanish()
    {
        Play.FreshDevice("played-words-bl");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Completed_Words_Bl_1").EnableForLanguage("EN"));
        using var exceptions = new Exceptions();
        Play.OpenCard("LIN_VIS_Completed_Words_Bl_1");
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_Completed_Words_Bl_1", 30);
        var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Completed_Words_Bl_1>();
        var touch = Child(right =>
        {
            var slot = challenge.dropContainer.GetComponentsInChildren<Order_Words_Slot>().FirstOrDefault(s => s.boxCollider2.enabled);
            var syllable = challenge.optionsContainer.GetComponentsInChildren<Completed_Words_Drag>().FirstOrDefault(d => (d.id == slot?.name) == right);
            if (syllable == null) return false;
            Drag(syllable, slot.boxCollider2);
            return true;
        }, 30);
        var within = Run.Within(30);
        while (challenge.currentLevel == 0 && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            touch();
        }
        exceptions.None();
        Assert.Equal(1, challenge.currentLevel);
    }

    // The diphthongs kitchen: the device turned to a food whose word holds no diphthong, the food tapped where the camera shows
    // it (heard) and tapped again (chosen) first, then the right foods; while a food waits on the plate (the arrow shows), the
    // child turns the device to the companion behind it, whom the camera's forward ray meets, and the food goes to the bowl.
    // In Spanish, the only language it is listed in (its foods' Spanish diphthongs).
    [Fact]
    public void TheDiphthongsKitchenPlaysToItsEnd()
    {
        Play.FreshDevice("diphthongs-kitchen");
        Play.ParentInMain("ES");
        Play.ToTheEnd("LIN_KIN_Kitchen_Words_Diphthongs_1", Child(right =>
        {
            var kitchen = Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1.instance;
            if (kitchen == null) return false;
            var food = Object.FindObjectsOfType<KitchenFoodDrag2>().FirstOrDefault(f => f.rightOption == right && Get<bool>(f, "interactable"));
            return PlayedSyllablesTests.TapFood(kitchen, food?.gameObject, kitchen.arrow.gameObject, kitchen.blockInteraction);
        }, 10));
    }
}
