/*
 * Configures a matching activity on a relation base class: each image id is paired with a vowel,
 * and the player links each image to its vowel. GenerateObjects builds one board by choosing
 * images whose vowels all differ. It adds an image handle for each, then the vowel handles in
 * shuffled order, and the first pair becomes the example.
 */
using System.Collections.Generic;
using UnityEngine;

public class Challenge_LIN_VIS_Vowel_Final_Relation_1 : RelationActivityChallengeBase {

    void Start()
    {
        complexity = TypeComplexity.Moderate;
        acSlug = "UAC_RVFP1";
        // The two maps differ in two entries, chosen by FromChile.
        if (DataController.instance.FromChile())
        {
            matchings = new Dictionary<string, string>
            {
                { "zebra", "a" },
                { "chocolate", "e" },
                { "broccoli", "i" },
                { "igloo", "u" },
                { "peanut", "i" },
                { "tiger", "e" },
                { "ant", "a" },
                { "butterfly", "a" },
                { "sheep", "a" },
                { "rhino", "e" },
                { "worm", "o" },
                { "horse", "o" },
                { "bamboo", "u" },
            };
        }
        else
        {
            matchings = new Dictionary<string, string>
            {
                { "zebra", "a" },
                { "chocolate", "e" },
                { "broccoli", "i" },
                { "igloo", "u" },
                { "yeti", "i" },
                { "tiger", "e" },
                { "ant", "a" },
                { "butterfly", "a" },
                { "sheep", "a" },
                { "rhino", "e" },
                { "ring", "o" },
                { "horse", "o" },
                { "bamboo", "u" },
            };
        }
        // Handed to the base together with the slug, instruction text and matchings before Init
        // runs.
        optionsPerLevel = new int[] { 2, 3, 4 };
        slug = "LIN_VIS_Vowel_Final_Relation_1";
        instructionText = "Une cada objeto con su vocal final";
        Init(true);
    }

    /// <summary>
    /// Kept between calls, so later boards prefer image ids not shown on earlier ones.
    /// </summary>
    private HashSet<string> usedExamples = new HashSet<string>();
    /// <summary>
    /// Each option first looks, in imageIds order, for an unused id whose vowel is not yet on this
    /// board. If none exists, it allows a used id. Since vowels never repeat on one board, four
    /// options need four distinct vowels.
    /// </summary>
    protected override void GenerateObjects(int numOptions)
    {
        List<string> words = new List<string>();
        string idExample = "";
        for (int i = 0; i < numOptions; i++)
        {
            bool found = false;
            string key = "";
            string value = "";
            for (int ir = 0; !found && ir < imageIds.Length; ir++)
            {
                key = imageIds[ir];
                value = matchings[key];
                if (!usedExamples.Contains(key) && !words.Contains(value))
                {
                    words.Add(value);
                    usedExamples.Add(key);
                    found = true;
                }
            }
            if (!found)
            {
                for (int ir = 0; !found && ir < imageIds.Length; ir++)
                {
                    key = imageIds[ir];
                    value = matchings[key];
                    if (!words.Contains(value))
                    {
                        words.Add(value);
                        found = true;
                    }
                }
            }

            CircleHandle circle = AddHandle(key, false, value, vfs.Get<AudioClip>(key), vfs.Get<Texture2D>(key + "_1"));
            // The first image becomes the example start, and its vowel is remembered so the
            // matching vowel handle can become the example end.
            if (exampleObject == null)
            {
                exampleObject = circle.mark.transform;
                idExample = value;
            }
        }

        // Vowel handles are shuffled so their order does not follow the images.
        MathUtils.Shuffle(words);
        foreach (var item in words)
        {
            CircleHandle circle = AddHandle(item, true, item, vfs.Get<AudioClip>(item), vfs.Get<Texture2D>("letter_challenge_03_fill_" + item));
            if (item == idExample)
            {
                exampleEnd = circle.mark.transform;
            }
        }
    }
}
