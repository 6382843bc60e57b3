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

        Play.ToTheEnd("LIN_VIS_Apply_Cognates_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Apply_Cognates_1>();
            var box = Object.FindObjectsOfType<LVAC_Box>().FirstOrDefault(b => challenge.IsCorrect(b.id) == right);
            if (challenge.blockInteraction || box == null) return false;
            box.OnMouseDown();
            box.OnMouseDown();
            return true;
        }, 1));
        Play.ToTheEnd("LIN_VIS_Dobble_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Dobble_1>();
            var sticker = Get<System.Collections.Generic.List<Dobble_Image>>(challenge, "images").FirstOrDefault(i => (i.nameId == challenge.current?.nameId) == right);
            if (!Get<CanvasGroup>(challenge, "m_canvasGroupMain").interactable || sticker == null) return false;
            sticker.GetComponent<Button>().onClick.Invoke();
            return true;
        }, 1));
        Play.ToTheEnd("LIN_VIS_Face_Parts_1", Child(right =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Face_Parts_1>();
            string word = Get<string>(challenge, "currentWord");
            var part = Object.FindObjectsOfType<LVFP_FacePart>().FirstOrDefault(p => (p.name == word) == right);
            if (word == null || Get<Transform>(challenge, "touchedFacePart") != null || part == null) return false;
            part.SendMessage("OnMouseDown");
            return true;
        }));
        Play.ToTheEnd("LIN_VIS_Body_Parts_1", Child(right =>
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
        Play.ToTheEnd("LIN_VIS_Complete_Word_CR_1", Child(right =>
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
        Play.ToTheEnd("LIN_VIS_Identifies_Synonyms_1", Child(right =>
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
}
