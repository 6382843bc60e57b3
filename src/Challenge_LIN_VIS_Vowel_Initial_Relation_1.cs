/*
 * Sets up a relation challenge that pairs images sharing the same initial vowel. Start fills
 * matchings with three images per vowel, sets the per-level option counts to 2, 3 and 4, then
 * calls Init. GenerateObjects picks numOptions pairs with distinct vowels. The first image of each
 * pair goes to the left column and the partners, shuffled, to the right column. usedExamples keeps
 * pair keys across rounds so a pair is not repeated in either order, and the first left handle and
 * its partner mark the example.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Challenge_LIN_VIS_Vowel_Initial_Relation_1 : RelationActivityChallengeBase
{
    /// <summary>
    /// Start offset for the scans below, wrapped with modulo over imageIds.Length.
    /// </summary>
    private int exampleIndex;
    private HashSet<string> usedExamples = new HashSet<string>();
    private void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = "UAC_RIVP1";


        // Three images per vowel give three possible pairs per vowel before usedExamples rules
        // that vowel out. A round needs at most four of the five vowels.
        matchings = new Dictionary<string, string>()
        {
            { "airplane", "a" },
            { "spider", "a" },
            { "bee", "a" },

            { "elephant", "e" },
            { "star", "e" },
            { "school", "e" },

            { "island", "i" },
            { "magnet", "i" },
            { "iguana", "i" },

            { "sheep", "o" },
            { "bear", "o" },
            { "oyster", "o" },

            { "unicorn", "u" },
            { "grape", "u" },
            { "one", "u" }
        };
        
        soundOverride["olive"] = "olive_2";

        optionsPerLevel = new int[] {2, 3, 4};
        slug = "LIN_VIS_Vowel_Initial_Relation_1";
        instructionText = "Crea parejas uniendo objetos que comparten la vocal inicial";

        Init(true);
    }



    protected override void GenerateObjects(int numOptions)
    {
        var usedSounds = new HashSet<string>();
        var secondElements = new List<string>();
        var exampleSound = "";

        // We create pairs that share the same sound
        for (int x = 0; x < numOptions; x++)
        {
            // Find a pair of images that share the same sound
            // Check for duplicates in images and sounds
            var foundImagePair = false;
            var imageId = "";
            var sound = "";
            var image2Id = "";
            var sound2 = "";
            for (int i1 = 0; !foundImagePair && i1 < imageIds.Length; i1++)
            {
                // Only images whose vowel is still free this round are tried as the left element.
                imageId = imageIds[(i1 + exampleIndex) % imageIds.Length];
                sound = matchings[imageId];
                if (!usedSounds.Contains(sound))
                {
                    var foundImage2Pair = false;
                    for (int i2 = 0; !foundImage2Pair && i2 < imageIds.Length; i2++)
                    {
                        // Look for an image that shares the same sound as the first image
                        image2Id = imageIds[(i1 + i2 + exampleIndex) % imageIds.Length];
                        sound2 = matchings[image2Id];
                        if (imageId != image2Id && sound2 == sound && !usedSounds.Contains(sound2) 
                                && !usedExamples.Contains(imageId + "_" + image2Id) && !usedExamples.Contains(image2Id + "_" + imageId))
                        {
                            foundImage2Pair = true;
                        }
                    }
                    if (foundImage2Pair)
                    {
                        usedSounds.Add(sound);
                        // Only one orientation is stored, because the test above checks both
                        // orders.
                        usedExamples.Add(imageId + "_" + image2Id);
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

            // The second element on the right column should be at the end
            secondElements.Add(image2Id);
        }

        // Shuffling the partners stops each row from simply repeating its left image's pair.
        MathUtils.Shuffle(secondElements);

        foreach (var imageId in secondElements)
        {
            var handle = AddHandle(imageId, true, matchings[imageId], GetSound(imageId), vfs.Get<Texture2D>(imageId + "_1", true));
            // Vowels are distinct within a round, so one right handle matches exampleSound.
            if (exampleSound == matchings[imageId])
            {
                exampleEnd = handle.mark.transform;
            }
        }
    }


}
