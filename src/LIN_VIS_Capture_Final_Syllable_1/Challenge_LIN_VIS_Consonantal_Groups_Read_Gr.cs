/*
 * Challenge variant in which each bubble shows a word built from 3D letter prefabs, and the player
 * must shoot the bubble that matches a spoken word. Start sets this challenge's slug and
 * instruction names, then calls base.Start. AddObjects builds the bubbles from the level's
 * shuffled words. NewGame then marks as right every bubble whose id equals words[objectIndex] and
 * plays that word's clip. NewLevel waits for the intro clip to finish before the base level setup
 * runs.
 */
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LIN_VIS_Capture_Final_Syllable_1
{
    public class Challenge_LIN_VIS_Consonantal_Groups_Read_Gr : LIN_VIS_Capture_Final_Syllable_1
    {
        /// <summary>
        /// Gap in local units added after each letter in AddObject.
        /// </summary>
        public float letterOffset = 0.01f;
        public Transform lookAtTransform;

        protected override void Start()
        {
            rejectEquals = false;
            challengeSlug = "LIN_VIS_Consonantal_Groups_Read_Gr";
            instructionName = "LIN_VIS_Consonantal_Groups_Read_Gr_level_intro";
            incorrectInstruction = "LIN_VIS_Consonantal_Groups_Read_Gr_level_incorrect";
            neverHideIndicator = true;
            base.Start();
        }
        /// <summary>
        /// Adds the first bubblesCount words of the shuffled list, all marked wrong, redundancy + 1
        /// times because the loop bound is inclusive. Example: redundancy 1 and bubblesCount 3 give
        /// 6 bubbles, two per word. words must hold at least bubblesCount entries.
        /// </summary>
        protected override void AddObjects()
        {
            MathUtils.Shuffle(levels[levelIndex].words);

            for (int i = 0; i <= redundancy; i++)
            {

                for (int o = 0; o < levels[levelIndex].bubblesCount; o++)
                {
                    AddObject(levels[levelIndex].words[o], false);
                }
            }
        }

        /// <summary>
        /// Replays the current target word's clip together with its localized name, then calls
        /// OnTouch on the syllable touch element.
        /// </summary>
        protected override void AfterIncorrectInstruction()
        {
            StartCoroutine(PlayInstruction(canvasElements.syllableTouch.audioSource.clip, DataController.instance.GetTextNameCharacter(levels[levelIndex].words[objectIndex]), false, delegate ()
            {
                canvasElements.syllableTouch.OnTouch();
            }));
        }

        protected override void NewGame()
        {
            // Right answers are set here rather than at creation, so they follow objectIndex for
            // each new round.
            foreach (var o in addedObjects)
                o.rightAnswer = o.id == levels[levelIndex].words[objectIndex];

            canShoot = true;
            // The clip is fetched by word id, the same key AddObject uses for each bubble's clip.
            canvasElements.syllableTouch.audioSource.clip = soundsVfs.Get<AudioClip>(levels[levelIndex].words[objectIndex], true);
            canvasElements.syllableTouch.Show();

            StartCoroutine(PlayInstruction(canvasElements.syllableTouch.audioSource.clip, DataController.instance.GetTextNameCharacter(levels[levelIndex].words[objectIndex]), false, delegate ()
            {
                canvasElements.syllableTouch.OnTouch();
            }));
        }

        /// <summary>
        /// Development check. It logs each word that has no audio clip, and each word whose
        /// localized text starts with "&lt;NF", which is treated as not found. It also logs a text
        /// block with one bundle entry per word.
        /// </summary>
        protected override void IntegrityCheck()
        {
            var ab = "";
            foreach (var level in levels)
            {
                foreach (var s in level.words)
                {
                    if (soundsVfs.Get<AudioClip>(s, true) == null)
                    {
                        Debug.LogError("<error> - Audio not found: " + s);
                    }
                    ab += "  - version: 0\n    bundle: obj/names/*/" + s + "\n    variant: \n    filter: \n";
                }
            }


            foreach (var level in levels)
            {
                foreach (var s in level.words)
                {
                    if (DataController.instance.GetTextNameCharacter(s).StartsWith("<NF"))
                    {
                        Debug.LogError("word not found in i18n " + s);
                    }
                    else
                    {
                        Debug.Log("word " + s + " : " + DataController.instance.GetTextNameCharacter(s));
                    }
                }
            }

            Debug.Log("ab: \n" + ab);
        }

        /// <summary>
        /// Plays the intro clip to the end before base.NewLevel runs, then resets the rotation of
        /// every added bubble.
        /// </summary>
        private IEnumerator NewLevelTransition()
        {
            yield return StartCoroutine(PlayInstruction(i0_level_intro));
            base.NewLevel();

            foreach (var b in addedObjects)
                b.transform.rotation = Quaternion.identity;
        }

        protected override void NewLevel()
        {
            // objectIndex is reset before the transition so the level starts from the first word.
            objectIndex = 0;
            StartCoroutine(NewLevelTransition());
        }

        /// <summary>
        /// No matching table or object list is used; the words come from levels instead.
        /// </summary>
        protected override void LoadData()
        {
            this.objectMatchings = new Dictionary<string, string>();
            this.objectsToUse = new string[0];
        }
        /// <summary>
        /// Builds a bubble whose content is the uppercased localized word, laid out as letter
        /// prefabs loaded from Resources under Prefabs/Letters Numbers/letter_ followed by a name.
        /// </summary>
        protected override ObjectBubble AddObject(string id, bool isCorrect)
        {

            var word = DataController.instance.GetTextNameCharacter(id).ToUpper();
            var letters = new GameObject[word.Length];
            var letterGroup = new GameObject();
            var o = Instantiate(bubblePrefab).GetComponent<ObjectBubble>();
            var offset = 0f;

            for (var i = 0; i < word.Length; i++)
            {
                var l = word[i];

                var name = l.ToString();
                // Six specific character codes are mapped to two-letter prefab names; every other
                // character is used as its own name suffix.
                if (l == 193)
                {
                    name = "AA";
                }
                else if (l == 201)
                {
                    name = "EE";
                }
                else if (l == 205)
                {
                    name = "II";
                }
                else if (l == 218)
                {
                    name = "UU";
                }
                else if (l == 209)
                {
                    name = "NN";
                }
                else if (l == 211)
                {
                    name = "OO";
                }
                Debug.Log(l);
                var letter = Instantiate(Resources.Load<GameObject>("Prefabs/Letters Numbers/letter_" + name));
                // The letter is reset to the origin before measuring, so the bounds reflect its
                // own size. SetParent with false keeps these local values under the group.
                letter.transform.localRotation = Quaternion.identity;
                letter.transform.localScale = Vector3.one;
                letter.transform.localPosition = Vector3.zero;
                var b = MathUtils.ComputeBounds(letter);
                letter.transform.SetParent(letterGroup.transform, false);

                letters[i] = letter;

                // Each letter is placed at minus the running offset plus half its width; the
                // offset then grows by its full width plus letterOffset. Example: two letters 0.2
                // wide with letterOffset 0.01 land at -0.1 and -0.31, leaving offset at 0.42.
                offset += b.extents.x;
                letter.transform.localPosition = new Vector3(-offset, 0, 0);
                offset += b.extents.x;
                offset += letterOffset;
            }

            // Every letter is shifted by half the total offset to bring the group toward its
            // center; in the example the letters end at 0.11 and -0.10.
            foreach (var g in letters)
                g.transform.localPosition += new Vector3(offset * 0.5f, 0, 0);

            o.lookAt = lookAtTransform;
            o.rotSpeed = 0f;
            o.SetObject(letterGroup, id, levels[levelIndex].bubblesColor);
            o.rightAnswer = isCorrect;
            o.targetPoint = this.targetPoint;
            o.clip = soundsVfs.Get<AudioClip>(id, true);
            addedObjects.Add(o);
            return o;
        }
    }
}
