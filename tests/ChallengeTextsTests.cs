// The texts that the challenges ask for: what a challenge tells the child (its instruction, its words, colours, body parts and
// templates) is read from the language's texts, so none shows the missing-key marker.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class ChallengeTextsTests
{
    // Challenges whose texts come from different sections: an instruction and a word's syllable (the initial syllable), word
    // names (the synonyms), colours (the balloons), body parts (the body's sight words) and the templates' names (the stickers).
    [Fact]
    public void ChallengesAskTheChildInTheAppsLanguage()
    {
        Play.FreshDevice("challenge-texts");
        Play.ParentInMain("ES");

        foreach (var slug in new[] { "LIN_VIS_Initial_Syllable_1", "LIN_VIS_Identifies_Synonyms_1", "MAT_VIS_1_Balloons",
                                     "LIN_VIS_Body_Parts_1", "VIS_NAT_Stickers_Histories_1" })
        {
            using var exceptions = new Exceptions();
            Play.OpenCard(slug);
            Run.Until(() => SceneManager.GetActiveScene().name is var s && s.StartsWith("Challenge_") && s != "Challenge_Explanation");
            var shown = new List<string>();
            for (int frame = 0; frame < 300; frame++)
            {
                Host.Frame();
                if (frame % 25 == 0) shown.AddRange(Shown());
            }
            exceptions.None();
            Assert.NotEmpty(shown);
            var missing = shown.Where(t => t.Contains("<NF", StringComparison.OrdinalIgnoreCase)).Distinct().ToArray();
            Assert.True(missing.Length == 0, slug + " shows:\n" + string.Join("\n", missing));
            ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        }
    }

    // The texts on screen: UI texts, TextMesh Pro texts and 3D texts (one pass over the scenes, as Play.ToTheEnd reads them each
    // frame).
    internal static IEnumerable<string> Shown() =>
        Object.FindObjectsOfType<Component>().Select(c => c switch
            {
                UnityEngine.UI.Text t => t.text,
                TMPro.TMP_Text t => t.text,
                TextMesh t => t.text,
                _ => null
            })
            .Where(t => !string.IsNullOrEmpty(t));
}
