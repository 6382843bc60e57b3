/*
 * Sets up a relation challenge that links each image to another image with the same medial
 * syllable, using a word list chosen by region. Start fills matchings (image id to syllable),
 * sound overrides and level settings, then calls Init. Each GenerateObjects call builds numOptions
 * pairs with no syllable repeated inside the round. The first image of each pair goes to the left
 * column, and the partners are shuffled into the right column. The usedExamples field keeps pairs
 * across rounds so the same two images are not offered together again, in either order, and the
 * first pair becomes the example.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Challenge_LIN_VIS_Syllable_Medial_Relation_1 : RelationActivityChallengeBase
{
    /// <summary>
    /// Offsets where the scan of imageIds starts; every index is taken modulo imageIds.Length, so
    /// any value wraps around.
    /// </summary>
    private int exampleIndex;
    /// <summary>
    /// Holds "first_second" pair keys from every GenerateObjects call on this instance. Both orders
    /// are checked before a pair is accepted, so swapping the two images does not make a new pair.
    /// </summary>
    private HashSet<string> usedExamples = new HashSet<string>();
    private void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        acSlug = "UAC_RSMP";


        // The two lists differ in a few entries: this branch uses "ball" and banana/guitar for
        // "ta", while the other uses "beach_ball" and hammock/camera for "ma". Each syllable has
        // exactly two images, so each syllable can form only one pair.
        if (DataController.instance.FromChile()) {

            matchings = new Dictionary<string, string>()
            {
                { "dove", "lo" },
                { "ball", "lo" },

                { "raccoon", "pa" },
                { "shoes", "pa" },

                { "rabbit", "ne" },
                { "planet", "ne" },

                { "banana", "ta" },
                { "guitar", "ta" },

                { "turtle", "tu" },
                { "paint", "tu" },

                { "camel", "me" },
                { "palm", "me" },

                { "padlock", "da" },
                { "medal", "da" },

                { "bottle", "te" },
                { "panther", "te" },

                { "snail", "ra" },
                { "umbrella", "ra" },
            };

        }
        else {

            matchings = new Dictionary<string, string>()
            {
                { "dove", "lo" },
                { "beach_ball", "lo" },

                { "raccoon", "pa" },
                { "shoes", "pa" },

                { "rabbit", "ne" },
                { "planet", "ne" },

                { "hammock", "ma" },
                { "camera", "ma" },

                { "turtle", "tu" },
                { "paint", "tu" },

                { "camel", "me" },
                { "palm", "me" },

                { "padlock", "da" },
                { "medal", "da" },

                { "bottle", "te" },
                { "panther", "te" },

                { "snail", "ra" },
                { "umbrella", "ra" },
            };

        }

        // Both ball ids get the same override, so whichever list is active has an entry.
        soundOverride["beach_ball"] = "ball_pelota";
        soundOverride["ball"] = "ball_pelota";

        optionsPerLevel = new int[] {3, 3, 3};
        slug = "LIN_VIS_Syllable_Medial_Relation_1";
        instructionText = "Une los objetos o animales con la misma sílaba medial";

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
            // The outer scan takes the first image whose syllable is still free this round and
            // stops once that image gets a partner.
            for (int i1 = 0; !foundImagePair && i1 < imageIds.Length; i1++)
            {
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
                                && !usedExamples.Contains(imageId + "_" + image2Id) && !usedExamples.Contains(image2Id + "_" + imageId)
                        )
                        {
                            foundImage2Pair = true;
                        }
                    }
                    if (foundImage2Pair)
                    {
                        usedSounds.Add(sound);
                        usedExamples.Add(imageId + "_" + image2Id);
                        foundImagePair = true;
                    }
                }
            }

            // Left handles are created in search order, and each texture id is the image id plus
            // "_1".
            var firstElement = AddHandle(imageId, false, sound, GetSound(imageId), vfs.Get<Texture2D>(imageId + "_1", true));
            if (exampleObject == null)
            {
                exampleObject = firstElement.mark.transform;
                exampleSound = sound;
            }

            // The second element on the right column should be at the end
            secondElements.Add(image2Id);
        }

        // Only the right column is shuffled, so partners do not line up row by row with the left
        // images.
        MathUtils.Shuffle(secondElements);

        foreach (var imageId in secondElements)
        {
            var handle = AddHandle(imageId, true, matchings[imageId], GetSound(imageId), vfs.Get<Texture2D>(imageId + "_1", true));
            // Syllables are unique within a round, so exactly one right handle matches the example
            // syllable and becomes exampleEnd.
            if (exampleSound == matchings[imageId])
            {
                exampleEnd = handle.mark.transform;
            }
        }
    }


}
