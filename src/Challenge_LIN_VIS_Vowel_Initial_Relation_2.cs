/*
 * Sets up a challenge that links each image to the letter of its initial vowel, with the word list
 * chosen by region. Start fills matchings, calls Init, then logs an error for each matchings key
 * missing its "_1" texture or its audio clip. GenerateObjects puts numOptions images with distinct
 * vowels in the left column and their vowel letters, shuffled, in the right column. usedExamples
 * stores single image ids across rounds, so images not yet shown are preferred before any is
 * repeated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_LIN_VIS_Vowel_Initial_Relation_2 : RelationActivityChallengeBase
{

    /// <summary>
    /// Holds image ids, not pair keys as in the pair-matching challenges.
    /// </summary>
    private HashSet<string> usedExamples = new HashSet<string>();
    private void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = "UAC_RIVP2";

        // The two lists differ only in the first "a" image: "car" here, "tree" otherwise.
        if (DataController.instance.FromChile()) {

            matchings = new Dictionary<string, string>()
            {
                { "car", "a" },
                { "airplane", "a" },
                { "bee", "a" },

                { "star", "e" },
                { "elephant", "e" },
                { "school", "e" },

                { "island", "i" },
                { "igloo", "i" },
                { "iguana", "i" },

                { "bear", "o" },
                { "sheep", "o" },
                { "oyster", "o" },

                { "unicorn", "u" },
                { "grape", "u" },
                { "one", "u" }
            };

        }
        else {

            matchings = new Dictionary<string, string>()
            {
                { "tree", "a" },
                { "airplane", "a" },
                { "bee", "a" },

                { "star", "e" },
                { "elephant", "e" },
                { "school", "e" },

                { "island", "i" },
                { "igloo", "i" },
                { "iguana", "i" },

                { "bear", "o" },
                { "sheep", "o" },
                { "oyster", "o" },

                { "unicorn", "u" },
                { "grape", "u" },
                { "one", "u" }
            };

        }

        soundOverride["olive"] = "olive_2";

        optionsPerLevel = new int[] {2, 3, 4};
        slug = "LIN_VIS_Vowel_Initial_Relation_2";
        instructionText = "Une cada objeto con su vocal inicial";

        Init(true);


        // QA images
        foreach (var id in matchings.Keys) {
            if (vfs.Get<Texture2D>(id + "_1", true) == null) {
                Debug.LogError("missing asset " + id + "_1");
            }
            if (vfs.Get<AudioClip>(id, true) == null) {
                Debug.LogError("missing asset " + id + ".mp3");
            }
        }

    }





    protected override void GenerateObjects(int numOptions)
    {
        var usedSounds = new List<string>();
        var exampleSound = "";

        // We create pairs that share the same sound
        for (int x = 0; x < numOptions; x++)
        {
            // Find an image whose sound has not been used yet
            // Check for duplicates in images and sounds
            var foundImagePair = false;
            string imageId = "";
            string sound = "";
            // First pass: an image not shown in an earlier round whose vowel is still free in this
            // round.
            for (int i1 = 0; !foundImagePair && i1 < imageIds.Length; i1++)
            {
                imageId = imageIds[i1];
                sound = matchings[imageId];
                if (!usedExamples.Contains(imageId) && !usedSounds.Contains(sound))
                {
                    usedSounds.Add(sound);
                    usedExamples.Add(imageId);
                    foundImagePair = true;
                }
            }
            // Fallback when every image not yet shown has a vowel already used this round: it
            // takes the first image in imageIds order with a free vowel, even if it was shown
            // before, and does not add it to usedExamples.
            if (!foundImagePair)
            {
                for (int i2 = 0; !foundImagePair && i2 < imageIds.Length; i2++)
                {
                    imageId = imageIds[i2];
                    sound = matchings[imageId];
                    if (!usedSounds.Contains(sound))
                    {
                        usedSounds.Add(sound);
                        foundImagePair = true;
                    }
                }
            }

            var firstElement = AddHandle(imageId, false, sound, GetSound(imageId), vfs.Get<Texture2D>(imageId + "_1", true));
            if (exampleObject == null)
            {
                exampleObject = firstElement.mark.transform;
                exampleSound = sound;
            }
        }

        // usedSounds now doubles as the right column's letter list; the left handles already
        // exist, so shuffling changes only the letter order.
        MathUtils.Shuffle(usedSounds);

        foreach (var sound in usedSounds)
        {
            // The right handle uses the vowel as both id and sound, and loads its clip and its
            // letter texture by that vowel.
            var handle = AddHandle(sound, true, sound, vfs.Get<AudioClip>(sound, true), vfs.Get<Texture2D>("letter_challenge_03_fill_" + sound, true));
            if (sound == exampleSound)
            {
                exampleEnd = handle.mark.transform;
            }
        }
    }


}
