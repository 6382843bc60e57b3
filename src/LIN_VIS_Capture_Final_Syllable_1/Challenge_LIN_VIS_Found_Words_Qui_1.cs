/*
 * Word-finding challenge that uses the same letter-bubble layout, with each level having its own
 * correct words plus distractors. Start fills level 0 from objects_que, level 1 from objects_qui
 * and level 2 from both second lists, so levels needs at least three entries. AddObjects marks
 * each bubble right or wrong when it is created, so NewGame only enables shooting. Each level
 * opens with an instruction clip numbered after the level.
 */
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LIN_VIS_Capture_Final_Syllable_1
{

    public class Challenge_LIN_VIS_Found_Words_Qui_1 : LIN_VIS_Capture_Final_Syllable_1
    {
        /// <summary>
        /// Number of wrong bubbles per level; the filler pool must hold at least this many entries.
        /// </summary>
        public int fillerCount = 5;
        /// <summary>
        /// Number of copies of each correct word added per level.
        /// </summary>
        public int objectRedundancy = 3;
        public float letterOffset = 0.01f;
        public string[] fillerObjects;
        public string[] objects_qui;
        public string[] objects_que;
        public string[] objects_qui2;
        public string[] objects_que2;

        public Transform lookAtTransform;

        protected override void Start()
        {
            rejectEquals = false;
            challengeSlug = "LIN_VIS_Found_Words_Qui_1";
            instructionName = "LIN_VIS_Found_Words_Qui_1_instruction_1";
            incorrectInstruction = "none";

            // Each list is passed to MathUtils.Mess before its first entries are taken: 3 words
            // each for levels 0 and 1, and 2 plus 2 for level 2, so each source array needs at
            // least that many items.
            MathUtils.Mess(objects_qui);
            this.levels[1].words = this.objects_qui.Take(3).ToArray();
            MathUtils.Mess(objects_que);
            this.levels[0].words = this.objects_que.Take(3).ToArray();

            MathUtils.Mess(objects_qui2);
            MathUtils.Mess(objects_que2);
            this.levels[2].words = this.objects_que2.Take(2).Concat(this.objects_qui2.Take(2)).ToArray();

            base.Start();
        }
        /// <summary>
        /// Example: bubblesCount 3, objectRedundancy 3 and fillerCount 5 give 9 correct bubbles and
        /// 5 wrong ones.
        /// </summary>
        protected override void AddObjects()
        {
            MathUtils.Shuffle(levels[levelIndex].words);


            for (int o = 0; o < levels[levelIndex].bubblesCount; o++)
            {
                for (int i = 0; i < objectRedundancy; i++)
                {
                    AddObject(levels[levelIndex].words[o], true);
                }
            }

            // Levels 0 and 1 also draw distractors from the other level's whole list: level 0 from
            // objects_qui, level 1 from objects_que. Level 2 uses only fillerObjects.
            if (levelIndex < 2)
            {
                var a = fillerObjects.Concat(levelIndex == 0 ? objects_qui : objects_que).ToArray();
                MathUtils.Shuffle(a);

                for (int i = 0; i < fillerCount; i++)
                    AddObject(a[i], false);
            }
            else {
                MathUtils.Shuffle(fillerObjects);
                for (int i = 0; i < fillerCount; i++)
                    AddObject(fillerObjects[i], false);
            }
        }
        /// <summary>
        /// This override does nothing after a wrong pick.
        /// </summary>
        protected override void AfterIncorrectInstruction()
        {
        }

        /// <summary>
        /// Only re-enables shooting; right answers were fixed when the bubbles were created.
        /// </summary>
        protected override void NewGame()
        {
            canShoot = true;
        }

        /// <summary>
        /// Besides the audio and localization checks, it collects every word lacking a localized
        /// name into lines of the form "word":"" and logs them at the end.
        /// </summary>
        protected override void IntegrityCheck()
        {
            var ab = "";

            var allWords = objects_que2.Concat(objects_qui2).Concat(objects_que).Concat(objects_qui).Concat(fillerObjects);
            foreach (var s in allWords)
            {
                if (soundsVfs.Get<AudioClip>(s, true) == null)
                {
                    Debug.LogError("<error> - Audio not found: " + s);
                }
                ab += "  - version: 0\n    bundle: obj/names/*/" + s + "\n    variant: \n    filter: \n";
            }

            var i18n = "";
            foreach (var s in allWords)
            {
                {
                    if (DataController.instance.GetTextNameCharacter(s).StartsWith("<NF"))
                    {
                        Debug.LogError("word not found in i18n " + s);

                        i18n += "\"" + s + "\":\"\",\n";
                    }
                    else
                    {
                        Debug.Log("word " + s + " : " + DataController.instance.GetTextNameCharacter(s));
                    }
                }
            }

            Debug.Log("i18t: \n" + i18n);
            Debug.Log("ab: \n" + ab);
        }

        private IEnumerator NewLevelTransition()
        {
            // Loads the clip named after the level number into i_incorrect and plays it; for
            // example, levelIndex 0 plays LIN_VIS_Found_Words_Qui_1_instruction_1.
            this.i_incorrect = this.soundsVfs.Get<AudioClip>("LIN_VIS_Found_Words_Qui_1_instruction_" + ((levelIndex+1)) , true);
            yield return StartCoroutine(PlayInstruction(i_incorrect));
            base.NewLevel();

            foreach (var b in addedObjects)
                b.transform.rotation = Quaternion.identity;
        }

        protected override void NewLevel()
        {
            // Base level setup runs only after that clip finishes.
            objectIndex = 0;
            StartCoroutine(NewLevelTransition());
        }

        protected override void LoadData()
        {
            this.objectMatchings = new Dictionary<string, string>();
            this.objectsToUse = new string[0];
        }
        /// <summary>
        /// Builds the word bubble from letter prefabs the same way as
        /// Challenge_LIN_VIS_Consonantal_Groups_Read_Gr. Letters advance along negative x by their
        /// measured widths plus letterOffset, then the whole group is shifted by half the total
        /// offset.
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
                else if (l == 211)
                {
                    name = "OO";
                }
                else if (l == 209)
                {
                    name = "NN";
                }
                Debug.Log(l);
                var letter = Instantiate(Resources.Load<GameObject>("Prefabs/Letters Numbers/letter_" + name));
                letter.transform.localRotation = Quaternion.identity;
                letter.transform.localScale = Vector3.one;
                // Bounds are measured at the origin before parenting, so earlier letters do not
                // affect them.
                letter.transform.localPosition = Vector3.zero;
                var b = MathUtils.ComputeBounds(letter);
                letter.transform.SetParent(letterGroup.transform, false);

                letters[i] = letter;

                offset += b.extents.x;
                letter.transform.localPosition = new Vector3(-offset, 0, 0);
                offset += b.extents.x;
                offset += letterOffset;
            }

            foreach (var g in letters)
                g.transform.localPosition += new Vector3(offset * 0.5f, 0, 0);

            o.lookAt = lookAtTransform;
            o.rotSpeed = 0f;
            // The bubble color comes from the current level.
            o.SetObject(letterGroup, id, levels[levelIndex].bubblesColor);
            o.rightAnswer = isCorrect;
            o.targetPoint = this.targetPoint;
            o.clip = soundsVfs.Get<AudioClip>(id, true);
            addedObjects.Add(o);
            return o;
        }
    }
}
