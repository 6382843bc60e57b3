/*
 * Builds each round of a picture-to-syllable matching activity. Start fills a table from image id
 * to initial syllable and hands control to Init. GenerateObjects then creates one image handle per
 * option and one card for each syllable it picked. Syllables are kept distinct within a round, so
 * each card pairs with a single image. usedExamples lasts across rounds, so images already shown
 * are passed over while unshown ones with a free syllable remain. The first image handle and its
 * syllable card become the example pair through exampleObject and exampleEnd.
 */
using UnityEngine;
using TMPro;
using NorriRex;
using System.Collections.Generic;
using UnityEngine.UI.ProceduralImage;

public class Challenge_LIN_VIS_Identify_Syllable_Word_1 : RelationActivityChallengeBase
{
    /// <summary>
    /// Image ids already shown. It is created in the constructor and never cleared here, so it
    /// spans every call to GenerateObjects.
    /// </summary>
    HashSet<string> usedExamples;

    public Color[]              colorPallete;
    /// <summary>
    /// Audio clip names for image ids whose clip is named differently, checked before falling back
    /// to the id itself.
    /// </summary>
    Dictionary<string, string>  rpls;

    #region Challenge
    // Start is called before the first frame update
    private void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = "UAC_RISW1";
        // Keys are image ids and values the syllable each one starts with. Several images share a
        // syllable, and GenerateObjects uses this value to keep syllables distinct within a round.
        matchings = new Dictionary<string, string>{
                        { "map", "ma" },
                        { "puppet", "ma" },
                        { "butterfly", "ma" },
                        { "hand", "ma" },
                        { "melon", "me" },
                        { "table", "me" },
                        { "jellyfish", "me" },
                        { "microscope", "mi" },
                        { "microphone", "mi" },
                        { "mime", "mi" },
                        { "bus", "mi" },
                        { "backpack", "mo" },
                        { "coin", "mo" },
                        { "motorcycle", "mo" },
                        { "doll", "mu" },
                        { "music", "mu" } };
        optionsPerLevel     = new int[] { 2, 3, 4 };
        slug                = "LIN_VIS_Identify_Syllable_Word_1";
        instructionText     = "Une cada imagen con su sílaba inicial.";

        Init(true);
    }


    protected override void GenerateObjects(int numOptions)
    {
        List<string>        syllables   = new List<string>();
        string              witness     = "";

        for (int i = 0; i < numOptions; i++)
        {
            bool    found   = false;
            string  id      = "";
            string  sl      = "";

            // The first pass wants an image not yet shown whose syllable is also new to this
            // round. For example, if imageIds began map, puppet, melon, the second option would
            // skip puppet (ma, already taken by map) and pick melon.
            for (int x = 0; !found && x < imageIds.Length; x++)
            {
                id  = imageIds[x];
                sl  = matchings[id];
                if (!usedExamples.Contains(id) && !syllables.Contains(sl))
                {
                    syllables.Add(sl);
                    usedExamples.Add(id);
                    found = true;
                }
            }

            if (!found)
            {
                // This fallback runs when every unshown image clashes on syllable: it reuses an
                // image already shown, but still requires a syllable not yet in the round.
                for (int x = 0; !found && x < imageIds.Length; x++)
                {
                    id  = imageIds[x];
                    sl  = matchings[id];
                    if (!syllables.Contains(sl))
                    {
                        syllables.Add(sl);
                        found = true;
                    }
                }
            }

            // The image handle's audio name comes from rpls when present (puppet plays
            // puppet_marioneta); the texture is the id with "_1" appended.
            CircleHandle Handle =
                this.AddHandle
                (
                    id,
                    false,
                    sl,
                    vfs.Get<AudioClip>(rpls.ContainsKey(id) ? rpls[id] : id, true),
                    vfs.Get<Texture2D>(id + "_1", true)
                );
            // Only the first handle built while exampleObject is empty becomes the example;
            // witness keeps its syllable so the matching card can be found below.
            if (exampleObject == null)
            {
                exampleObject   = Handle.mark.transform;
                witness         = sl;
            }
        }

        // Shuffling stops the syllable cards from lining up in the same order as the images.
        MathUtils.Shuffle(syllables);

        foreach (string sy in syllables)
        {
            CircleHandle Handle =
                AddHandle
                (
                    sy,
                    true,
                    sy,
                    Experience.GetSyllableAudioClip(sy),
                    sy
                );
            
            // Each card base takes a random palette colour, so cards may repeat a colour.
            SceneUtils.Find2(Handle.transform, "CardBase").GetComponent<ProceduralImage>().color = colorPallete[Random.Range(0, colorPallete.Length)];

            if (sy == witness)
            {
                exampleEnd = Handle.mark.transform;
            }
        }
    }
    #endregion
  
    
    public Challenge_LIN_VIS_Identify_Syllable_Word_1()
    {
        usedExamples    = new HashSet<string>();
        rpls            = new Dictionary<string, string>
        {
            {"puppet",  "puppet_marioneta"},
            {"bus",     "bus_cl"}
        };
    }
}
