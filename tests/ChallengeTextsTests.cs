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
    // Every challenge of the catalogue, and in Spanish of the Calbenix catalogue, opened in each language it is listed in from
    // its card (Play.OpenCard; the Calbenix ones once the cubes' are done, in Calbenix mode, which the parent turns on: their
    // cards and hubs are only in that mode, which turns the app Spanish, UIController.cs:1857-1864, so a child never meets them
    // in English or Portuguese), runs its first 300 frames with no exception, and what it tells the child in them (instruction,
    // words, colours, body parts, templates...) is read from that language's texts: none shows the missing-key marker, nor a
    // doubled stop.
    [Theory]
    [InlineData("EN")]
    [InlineData("ES")]
    [InlineData("PT")]
    public void ChallengesAskTheChildInTheAppsLanguage(string language)
    {
        Play.FreshDevice("challenge-texts-" + language);
        // The Calbenix products that open the Calbenix catalogue's challenges (DataController.GetProductsWhereUseChallenge).
        Play.ParentInMain(language, language == "ES" ? new[] { "ADIV1", "APLA1", "ATEM1", "ACOL1", "ABLO1" } : new string[0]);
        var info = WelveLorInfo.instance.accessInfo;
        // The Calbenix catalogue, as the sweep reaches it after the catalogue's last challenge: the parent turns Calbenix mode on.
        IEnumerable<ActivityInfo> InCalbenixMode()
        {
            Play.CalbenixOn();
            foreach (var a in info.hubsCalbenix.Concat(info.hubsCalbenixPets).SelectMany(h => h.activities)) yield return a;
        }
        var shown = new List<string>();
        // The element group finds its right card by the word's name from the Spanish and Portuguese words its code lists, and the
        // bl words hide the bl syllable at a place its code gives for the Spanish words: neither is listed in English.
        if (language == "EN") Assert.DoesNotContain(Play.Catalogue(), a => a.EnableForLanguage("EN") && (a.slugActivity == "LIN_VIS_Select_Element_Group_1" || a.slugActivity == "LIN_VIS_Completed_Words_Bl_1"));
        foreach (var slug in Play.Catalogue().Concat(language == "ES" ? InCalbenixMode() : new ActivityInfo[0])
                     .Where(a => a.typeActivity == TYPE_ACTIVITY.CHALLENGE && a.EnableForLanguage(language)).Select(a => a.slugActivity).Distinct())
        {
            using var exceptions = new Exceptions();
            Play.OpenCard(slug);
            Run.Until(() => SceneManager.GetActiveScene().name is var s && s.StartsWith("Challenge_") && s != "Challenge_Explanation", 100, slug);
            var texts = new List<string>();
            for (int frame = 0; frame < 300; frame++)
            {
                Host.Frame();
                if (frame % 25 == 0) texts.AddRange(Shown());
            }
            Assert.True(exceptions.All.Count == 0, slug + " threw:\n" + string.Join("\n", exceptions.All));
            var missing = texts.Where(t => t.Contains("<NF", StringComparison.OrdinalIgnoreCase)).Distinct().ToArray();
            Assert.True(missing.Length == 0, slug + " shows in " + language + ":\n" + string.Join("\n", missing));
            // Where the code ends a text with its own stop, the text itself has none: no "..", "...." or "?." on screen.
            var doubled = texts.Where(t => System.Text.RegularExpressions.Regex.IsMatch(t, @"(?<!\.)\.\.(?!\.)|\.{4}|[?!]\.")).Distinct().ToArray();
            Assert.True(doubled.Length == 0, slug + " shows in " + language + ":\n" + string.Join("\n", doubled));
            shown.AddRange(texts);
            Play.Exit().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        }
        Assert.NotEmpty(shown);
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
