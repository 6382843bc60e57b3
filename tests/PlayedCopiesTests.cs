// Copies of a prefab (made by Instantiate) played in a challenge: each copy answers its own touch.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedCopiesTests
{
    // The build-words challenge's syllables are copies of one template whose EventTrigger has the touch entry; each copy
    // listens on its own entry, so a touch on the second syllable picks the second syllable.
    [Fact]
    public void ATouchOnTheSecondSyllablePicksTheSecondSyllable()
    {
        Play.FreshDevice("played-copies");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        WelveLorInfo.instance.HubAccessActivities.OpenActivity(Play.Activity("LIN_VIS_Build_Words_Syllables_1"), true);
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_LIN_VIS_Build_Words_Syllables_1" &&
                        Object.FindObjectOfType<Challenge_LIN_VIS_Build_Words_Syllables_1>().sourceSyllablesContainer.transform.childCount == 3);
        var challenge = Object.FindObjectOfType<Challenge_LIN_VIS_Build_Words_Syllables_1>();
        var syllables = challenge.sourceSyllablesContainer.GetComponentsInChildren<Text>();

        syllables[1].GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
        Host.Frame();

        Assert.Equal(new[] { false, true, false }, syllables.Select(s => s.color.a < 0.1f));
        Assert.Equal(syllables[1].text, challenge.draggedSyllable.GetComponent<Text>().text);
        exceptions.None();
    }
}
