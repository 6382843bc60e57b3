// Copies of a prefab (made by Instantiate) played in a challenge: each copy answers its own touch.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedCopiesTests
{
    // The build-words challenge's syllables and slots are copies of two templates whose EventTriggers have the touch
    // entries; each copy listens on its own entry, so a touch on the second syllable picks the second syllable. Its first
    // drop, on the last slot, is wrong; then each slot in turn takes its syllable, to the challenge's end.
    [Fact]
    public void TheBuildWordsSyllablesPickTheTouchedSyllableAndPlayToTheirEnd()
    {
        Play.FreshDevice("played-copies");
        Play.ParentInMain();
        bool first = true;
        Play.ToTheEnd("LIN_VIS_Build_Words_Syllables_1", () =>
        {
            var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Build_Words_Syllables_1>();
            if (challenge == null) return;
            var syllables = challenge.sourceSyllablesContainer.GetComponentsInChildren<Text>();
            var slots = challenge.destSyllablesContainer.GetComponentsInChildren<Text>();
            // The child waits while a syllable is dragged or goes back to its place, and while a slot shows its check mark.
            if (syllables.Length == 0 || syllables.Length != slots.Length || slots.Any(s => s.transform.Find("Checkmark").gameObject.activeSelf)
                || syllables.Count(s => s.color.a < 0.1f) != slots.Count(s => s.color.a >= 0.1f)) return;
            var slot = slots.FirstOrDefault(s => s.color.a < 0.1f);
            if (slot == null) return;
            var syllable = first ? syllables[1] : syllables.First(s => s.color.a >= 0.1f && s.text == slot.text);
            syllable.GetComponent<EventTrigger>().OnPointerDown(Reach.Pointer(syllable));
            if (first)
            {
                Assert.Equal(new[] { false, true, false }, syllables.Select(s => s.color.a < 0.1f));
                Assert.Equal(syllables[1].text, challenge.draggedSyllable.GetComponent<Text>().text);
                slot = slots.Last();
                first = false;
            }
            slot.GetComponent<EventTrigger>().OnPointerEnter(Reach.Pointer(slot));
            Input.SetMouseButton(0, true);
            Input.SetMouseButton(0, false);
        });
    }
}
