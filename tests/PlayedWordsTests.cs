// The LIN word and grammar challenges played from their catalogue cards to their end as a child plays them: one wrong answer
// first, then right ones. Where a touch reaches the code through a physics hit, a trigger or a mouse event (which the
// stand-in does not raise), the test calls the handler with what the engine would give.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedWordsTests
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Fields).GetValue(o);
    static void Set(object o, string field, object value) => o.GetType().GetField(field, Fields).SetValue(o, value);
    /// <summary>The engine's trigger message (OnTriggerEnter2D ...) to a component, with the collider it met.</summary>
    static void Trigger(Component c, string message, Collider2D with) => c.GetType().GetMethod(message, Fields).Invoke(c, new object[] { with });
    static readonly PointerEventData Pointer = new PointerEventData(null);

    /// <summary>
    /// Plays a challenge to its end (Play.ToTheEnd), then lets Main start, as it does before a child can tap the next card: its
    /// start reads the child's progress into the challenges' intelligence data, which a challenge opened before it loses.
    /// </summary>
    static void ToTheEnd(string slug, Action touch, bool posts = true)
    {
        Play.ToTheEnd(slug, touch, posts);
        Host.Frame();
    }

    /// <summary>
    /// A child's touches: every few frames, `touch` is given whether this one is to be right (the first that takes place
    /// is wrong); it says whether it touched anything.
    /// </summary>
    static Action Child(Func<bool, bool> touch, int frames = 20)
    {
        int frame = 0;
        bool wrongDone = false;
        return () =>
        {
            if (++frame % frames == 0 && touch(wrongDone)) wrongDone = true;
        };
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
            box.OnMouseDown();
            box.OnMouseDown();
            return true;
        }, 1));
        ToTheEnd("LIN_VIS_Dobble_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Dobble_1>();
            var sticker = Get<System.Collections.Generic.List<Dobble_Image>>(challenge, "images").FirstOrDefault(i => (i.nameId == challenge.current?.nameId) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || sticker == null) return false;
            sticker.GetComponent<Button>().onClick.Invoke();
            return true;
        }, 1));
        ToTheEnd("LIN_VIS_Face_Parts_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Face_Parts_1>();
            string word = Get<string>(challenge, "currentWord");
            var part = Object.FindObjectsOfType<LVFP_FacePart>().FirstOrDefault(p => (p.name == word) == right);
            if (word == null || Get<Transform>(challenge, "touchedFacePart") != null || part == null) return false;
            part.SendMessage("OnMouseDown");
            return true;
        }));
        ToTheEnd("LIN_VIS_Body_Parts_1", Child(right =>
        {
            // The dragged word's ray (Physics2D.Raycast) meets the body's slot it is released over.
            var word = Object.FindObjectsOfType<LIN_VIS_Body_Parts_BodyPieceDrag>().FirstOrDefault(p => p.GetComponent<UniversalDragNDrop>().enabled);
            var slot = Object.FindObjectsOfType<LIN_VIS_Body_Parts_BodyPieceUI>().FirstOrDefault(s => (s.name == word?.id) == right);
            if (slot == null) return false;
            var drag = word.GetComponent<UniversalDragNDrop>();
            drag.OnPointerDown(Pointer);
            Set(word, "hitTransform", slot.transform);
            drag.OnPointerUp(Pointer);
            return true;
        }));
        ToTheEnd("LIN_VIS_Complete_Word_CR_1", Child(right =>
        {
            var phrases = Object.FindObjectsOfType<CWCR_Phrase>();
            var option = Object.FindObjectsOfType<CWCR_Opt>().FirstOrDefault(o => phrases.Any(p => p.id == o.id));
            var phrase = phrases.FirstOrDefault(p => (p.id == option?.id) == right);
            if (phrase == null) return false;
            option.OnPress();
            Trigger(option, "OnTriggerEnter2D", phrase.GetComponent<Collider2D>());
            option.OnRelease();
            return true;
        }));
        ToTheEnd("LIN_VIS_Identifies_Synonyms_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identifies_Synonyms_1>();
            var option = Object.FindObjectsOfType<ISyn_Option>().FirstOrDefault(o => o.correct == right);
            if (!challenge.cgOptions.blocksRaycasts || option == null) return false;
            option.OnPress();
            Trigger(option, "OnTriggerEnter2D", challenge.synonymWord.transform.parent.GetComponent<Collider2D>());
            option.OnRelease();
            return true;
        }));
    }

    // The diminutive words' and the conjunctions' dragged words, the hiatus words' pills (no attempt: their UNAME_AC is
    // "", the code's own) and the interrogative words selected in their phrase.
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
            word.OnDrag();
            Trigger(word, "OnTriggerEnter2D", card.GetComponent<Collider2D>());
            word.OnDrop();
            return true;
        }));
        ToTheEnd("LIN_VIS_Identify_Hiatus_Words", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Hiatus_Words>();
            var current = Get<object>(challenge, "current");
            var pill = challenge.prefabPill.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf &&
                (bool)current.GetType().GetMethod("IsCorrect").Invoke(current, new object[] { t.name }) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || pill == null) return false;
            challenge.Validate(pill);
            return true;
        }, 1), posts: false);
        ToTheEnd("LIN_VIS_Identify_Conjunctions", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Conjunctions>();
            var option = Object.FindObjectsOfType<LVIConjuntions_Option>().FirstOrDefault(o => (o.name == challenge.uiTextMain.name) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || option == null) return false;
            option.OnClick();
            Trigger(option, "OnTriggerEnter2D", challenge.uiTextMain.GetComponent<Collider2D>());
            option.OnUp();
            return true;
        }, 1), posts: false);
        ToTheEnd("LIN_VIS_Interrog_Phrases_1", Child(right =>
        {
            // The selection's first and last characters, as the text's pointer handlers give them.
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Interrog_Phrases_1>();
            var phrase = Get<Challenge_LIN_VIS_Interrog_Phrases_1.Paragraph>(challenge, "currentPattern");
            if (Get<bool>(challenge, "locked") || phrase == null) return false;
            challenge.buttons[0].GetComponent<Button>().onClick.Invoke();
            int first = right ? phrase.text.IndexOf(phrase.words[0].text) : 0;
            challenge.selector.onSelectionEnd(first, right ? first + phrase.words[0].text.Length - 1 : 0);
            return true;
        }));
    }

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
            if (challenge.uiInput.interactable && Get<object>(challenge, "current") is object phrase)
            {
                // The child types the plural that the picture shows.
                string plural = DataController.instance.GetTextNameCharacter((string)phrase.GetType().GetField("plural").GetValue(phrase)).ToLower();
                challenge.uiInput.text = right ? plural : new string('x', plural.Length);
                return true;
            }
            var picked = Get<System.Collections.Generic.List<int>>(challenge, "pickedIds");
            var cards = Get<System.Collections.Generic.List<APW_Card>>(challenge, "cardsInGame").Where(c => c != null && !c.completed && !Get<bool>(c, "open")).ToArray();
            var card = picked.Count == 0 ? cards.FirstOrDefault() : cards.FirstOrDefault(c => (c.id == picked[0]) == right);
            card?.GetComponent<Button>().onClick.Invoke();
            return picked.Count == 1 && card != null;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Apply_Rules_NV_DV_BV_Venir", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir>();
            var word = challenge.prefabL.transform.parent.GetComponentsInChildren<LineDraw>().FirstOrDefault(w => w.enabled);
            var rule = challenge.prefabR.transform.parent.GetComponentsInChildren<LineDetect>().FirstOrDefault(d => (d.name == word?.name) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || rule == null) return false;
            word.OnPointerDown(Pointer);
            rule.OnPointerEnter(Pointer);
            word.OnPointerUp(Pointer);
            return true;
        }, 30), posts: false);
        ToTheEnd("LIN_VIS_Article_Definite_Indefinite", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Article_Definite_Indefinite>();
            var current = Get<Challenge_LIN_VIS_Article_Definite_Indefinite.ArticleDefInf>(challenge, "current");
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable) return false;
            if (challenge.currentLevel == 0)
            {
                // The first level's article buttons (their listener gives the challenge the button touched).
                var button = challenge.prefabOptionLv1.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == current.correct) == right);
                if (button != null) challenge.OnButtonsPress(button);
                return button != null;
            }
            var article = challenge.prefabOptionLv2.transform.parent.GetComponentsInChildren<UniversalDragNDrop>().FirstOrDefault(d => (d.name == current.correct) == right);
            if (article == null) return false;
            article.OnPointerDown(Pointer);
            Trigger(article, "OnTriggerEnter2D", challenge.uiPhraseText.GetComponent<Collider2D>());
            article.OnPointerUp(Pointer);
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
            article.OnPointerDown(Pointer);
            Trigger(article, "OnTriggerEnter2D", challenge.uiArticleTop.GetComponent<Collider2D>());
            article.OnPointerUp(Pointer);
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Association_Initial_Letter_Word_4", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Association_Initial_Letter_Word_4>();
            if (challenge.canvasGroupStageSelection.interactable)
            {
                // A letter's button (its listener gives the challenge the letter's text).
                var letter = challenge.stageSelectionPrefab.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf);
                if (letter != null) challenge.OnClickButtonStageSelection(letter.GetChild(0).GetComponent<Text>());
                return false;
            }
            var word = challenge.optionPrefab.transform.parent.GetComponentsInChildren<Initial_Letter_Word_4_Opt>().FirstOrDefault(o => o.name != "__");
            var category = challenge.categoryPrefab.transform.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == word?.name) == right);
            if (!challenge.canvasGroupGameplay.interactable || category == null) return false;
            Trigger(word, "OnTriggerEnter2D", category.GetComponent<Collider2D>());
            word.Validate();
            return true;
        }, 30), posts: false);
    }

    // The syllables dragged to complete a word: its phrase (Complete_Word_1) or its slots (Form_Words_Contain_1, a word's
    // 3D object from the challenge's bundle when it is complete); the article dragged to complete a phrase. A drag's
    // release reaches its handler through the drag's trigger with the tagged hit area.
    [Fact]
    public void TheCompletedWordsPlayToTheirEnd()
    {
        Play.FreshDevice("played-words-complete");
        Play.ParentInMain();

        ToTheEnd("LIN_VIS_Complete_Word_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Complete_Word_1>();
            var blank = challenge.phrase.GetComponent<UIOptionaIA3>();
            var syllable = Get<System.Collections.Generic.List<UIDragIA2>>(challenge, "ua")?.FirstOrDefault(d => d != null && d.gameObject.activeInHierarchy &&
                d.GetComponent<UniversalDragNDrop>().enabled && (d.value == blank.value) == right);
            if (syllable == null) return false;
            Drag(syllable.GetComponent<UniversalDragNDrop>(), syllable.OnClick, challenge.phrase.GetComponent<Collider2D>(), syllable.CheckDrop);
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Form_Words_Contain_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Form_Words_Contain_1>();
            var slot = challenge.topContainer.GetComponentsInChildren<UIOptionSyllableFormWords>().FirstOrDefault(s => !s.valueGo.activeSelf);
            var syllables = challenge.bottomContainer.GetComponentsInChildren<UIDragSyllableFormWords>().Where(d => d.GetComponent<UniversalDragNDrop>().enabled).ToArray();
            // A word of one syllable has no wrong one to drag.
            var syllable = syllables.FirstOrDefault(d => (d.value == slot?.textValue.text) == (right || syllables.Length == 1));
            if (slot == null || syllable == null) return false;
            Drag(syllable.GetComponent<UniversalDragNDrop>(), syllable.OnClick, slot.GetComponent<Collider2D>(), syllable.CheckDrop);
            return true;
        }, 30));
        ToTheEnd("LIN_VIS_Identify_Article_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Identify_Article_1>();
            var blank = challenge.phraseText.GetComponent<UIPhraseTextDrop>();
            var article = challenge.optionsContainer.GetComponentsInChildren<UIDragIA1>().FirstOrDefault(d => d.GetComponent<UniversalDragNDrop>().enabled && (d.value == blank.GetValue()) == right);
            if (article == null) return false;
            Drag(article.GetComponent<UniversalDragNDrop>(), () => { }, challenge.phraseText.GetComponent<Collider2D>(), article.CheckDrop);
            return true;
        }, 30));
    }

    /// <summary>A drag from its press (with what its press calls) over a collider to its release (with what its release calls).</summary>
    static void Drag(UniversalDragNDrop drag, Action pressed, Collider2D over, Action released)
    {
        drag.OnPointerDown(Pointer);
        pressed();
        Enter(drag.gameObject, over);
        drag.OnPointerUp(Pointer);
        released();
    }

    /// <summary>The engine's OnTriggerEnter2D to each of the object's components that takes it, with the collider it met.</summary>
    static void Enter(GameObject go, Collider2D with)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>().Where(c => c.GetType().GetMethod("OnTriggerEnter2D", Fields) != null)) Trigger(c, "OnTriggerEnter2D", with);
    }
}
