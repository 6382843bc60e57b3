// Group 1's sound, letter and word challenges (catalogue items 28-53) played from their catalogue cards to their end as a
// child plays them: a wrong answer first where there is one, then right ones, through their levels, back to Main.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedSoundsTests
{
    static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

    // The read-and-select words: the word under the picture pressed among its options, a wrong one first.
    [Fact]
    public void TheReadAndSelectWordsPlayToTheirEnd()
    {
        Play.FreshDevice("read-understand-select");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("LIN_KIN_Read_Understand_Select_1", () =>
        {
            var select = Object.FindObjectOfType<Challenge_LIN_KIN_Read_Understand_Select_1>();
            var current = select == null ? null : Field(select, "current");
            if (current == null || !select.prefabOption.parent.GetComponent<CanvasGroup>().interactable) return;
            string id = (string)Field(current, "id");
            var option = select.prefabOption.parent.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && (t.name == id) == wrong);
            if (option == null) return;
            wrong = true;
            select.OnPressButton(option);
        });
    }

    // The challenges whose cards are dragged onto a box (each box's trigger raised as the engine would), a wrong card first:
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
                .FirstOrDefault(c => c.interactable && (bool)Field(c, "correctOption") == wrong);
            if (letter == null) return;
            wrong = true;
            Drop(letter, analysis.m_gridLayoutGroupDropZone.transform.Find("drop_area").GetComponent<Collider2D>());
        });

        wrong = false;
        Play.ToTheEnd("LIN_VIS_Information_Integration_Cards_1", () =>
        {
            var integration = Object.FindObjectOfType<Challenge_LIN_VIS_Information_Integration_Cards_1>();
            var number = integration?.m_glgOptions.GetComponentsInChildren<Information_Integration_Number>()
                .FirstOrDefault(c => c.interactable && (bool)Field(c, "correctOption") == wrong);
            if (number == null) return;
            wrong = true;
            Drop(number, integration.GetComponentsInChildren<Collider2D>().First(box => box.name == integration.gameMode.ToString()));
        });

        wrong = false;
        Play.ToTheEnd("LIN_VIS_Sound_Consonantal_Cards_1", () =>
        {
            var sounds = Object.FindObjectOfType<Challenge_LIN_VIS_Sound_Consonantal_Cards_1>();
            var number = sounds?.m_glgOptions.GetComponentsInChildren<Sound_Consonantal_Card_Number>()
                .FirstOrDefault(c => c.interactable && (c.type != "") == wrong);
            if (number == null) return;
            wrong = true;
            Drop(number, sounds.m_glgDropZone.transform.Find(number.type == "" ? "letter" : number.type).GetComponent<Collider2D>());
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
            var answer = Field(Field(words, "currentPair"), "anwser");
            var button = words.buttonResponses.First(b => (b.sylWord == answer) == wrong);
            wrong = true;
            button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        });
    }

    // The syllable and word relations: a line drawn from the left handle to a wrong one, then each left handle's line to its
    // match (the handle pressed, the other entered, the pointer released).
    [Fact]
    public void TheSyllableAndWordRelationsPlayToTheirEnd()
    {
        Play.FreshDevice("word-relations");
        Play.ParentInMain();
        var evaluating = typeof(RelationActivityChallengeBase).GetField("evaluating", BindingFlags.NonPublic | BindingFlags.Instance);

        foreach (var slug in new[] { "LIN_VIS_Syllable_Medial_Relation_1", "LIN_KIN_Listening_Relation_Words_1", "LIN_KIN_Read_Relation_1",
                                     "LIN_KIN_Read_Relation_Words_1", "LIN_KIN_Words_Rhyme_Relation_1" })
        {
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                var relation = Object.FindObjectOfType<RelationActivityChallengeBase>();
                if (relation == null || (bool)evaluating.GetValue(relation) || Input.GetMouseButtonUp(0)) return;
                var handles = Object.FindObjectsOfType<CircleHandle>().Where(h => !h.completed && h.onMouseDown != null).ToArray();
                var left = handles.FirstOrDefault(h => h.isLeft);
                var right = handles.FirstOrDefault(h => left != null && !h.isLeft && (h.id == left.id) == wrong);
                if (right == null) return;
                wrong = true;
                left.MouseDown();
                right.MouseEnter();
                Input.SetMouseButton(0, true);
                Input.SetMouseButton(0, false);
            });
        }
    }

    // The third syllable filling: a rub on another circle first, then each syllable's circle rubbed in turn.
    [Fact]
    public void TheThirdSyllableFillingPlaysToItsEnd()
    {
        Play.FreshDevice("syllable-filling-3");
        Play.ParentInMain();
        bool wrong = false;
        float angle = 0;
        Count_Syllable_Filling_Hole rubbed = null;
        Play.ToTheEnd("LIN_MAT_Count_Syllables_Filling_3", () =>
        {
            var filling = Challenge_LIN_MAT_Count_Syllables_Filling_1.instance;
            if (filling == null || filling.blockInteraction) { rubbed?.OnPointerUp(null); rubbed = null; return; }
            var hole = Object.FindObjectsOfType<Count_Syllable_Filling_Hole>().FirstOrDefault(h => (h.circlePosition == filling.currentCircleToPaint) == wrong);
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

    // The first FSC story's questions: once its options have been read out, a wrong option, then each question's right one.
    [Fact]
    public void TheFirstStoryQuestionsPlayToTheirEnd()
    {
        Play.FreshDevice("stories-fsc");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Stories_FSC_1", () =>
        {
            var story = Object.FindObjectOfType<Challenge_LIN_VIS_Stories_FSC_1>();
            if (story == null || !story.canvasRaycaster.enabled) return;
            var option = Object.FindObjectsOfType<UIStorieOptionFSC>().FirstOrDefault(o => o.info.correct == wrong);
            if (option == null) return;
            wrong = true;
            option.Touch();
        });
    }

    // The claw machine: the claw launched at a creature whose group has no box first, then at each creature of the level's
    // groups (what the claw's downward ray would hit is given to it, as the engine's physics would).
    [Fact]
    public void TheClawMachinePlaysToItsEnd()
    {
        Play.FreshDevice("claw-machine");
        Play.ParentInMain();
        var picked = typeof(Machine_Claw).GetField("picked", BindingFlags.NonPublic | BindingFlags.Instance);
        bool wrong = false;
        Play.ToTheEnd("LIN_KIN_Machine_Words_1", () =>
        {
            var machine = Challenge_LIN_KIN_Machine_Words_1.instance;
            if (machine?.world == null || machine.world.m_claw.clawStatus != Machine_Claw.ClawStatus.Moving) return;
            var creature = machine.world.charsContainer.GetComponentsInChildren<Machine_Char>().FirstOrDefault(c => (machine.GetBox(c.group) != null) == wrong);
            if (creature == null) return;
            wrong = true;
            picked.SetValue(machine.world.m_claw, creature.gameObject);
            machine.LaunchClaw();
        });
    }

    /// <summary>A card pressed and dragged onto a box: the box's trigger entered, then the drag ended.</summary>
    static void Drop(MonoBehaviour card, Collider2D box)
    {
        var drag = new PointerEventData(null);
        ((IPointerDownHandler)card).OnPointerDown(drag);
        ((IBeginDragHandler)card).OnBeginDrag(drag);
        ((IDragHandler)card).OnDrag(drag);
        card.SendMessage("OnTriggerEnter2D", box);
        ((IEndDragHandler)card).OnEndDrag(drag);
    }
}
