/*
 * Runs a 3D look-and-shoot game: bubbles holding object models are spread over a sphere around the
 * world origin, and the player aims the camera at a bubble and presses a gun button to capture it.
 * Start sets up asset lookup locations, loads the object-to-syllable table and the object order,
 * spawns the gun and calls NewLevel. NewLevel fills addedObjects and places the bubbles, and
 * NewGame picks the target syllable and flags every bubble whose object shares it as rightAnswer.
 * Update tracks the bubble in view as current. ShootGun, started by OnButtonClick, either pulls
 * that bubble to targetPoint and advances objectIndex, optionIndex and levelIndex, or plays wrong
 * feedback. canShoot blocks both Update and new shots while a shot is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;

namespace LIN_VIS_Capture_Final_Syllable_1
{
    public class LIN_VIS_Capture_Final_Syllable_1 : Challenge
    {
        /// <summary>
        /// Arrow that points toward the nearest correct bubble while that bubble is off screen;
        /// Update shows it only on the first level unless neverHideIndicator is set.
        /// </summary>
        public SpaceGuide indicator;
        public bool neverHideIndicator = false;

        /// <summary>
        /// Created in Start from the GunContainer prefab as a child of the camera; both of its
        /// buttons call OnButtonClick.
        /// </summary>
        protected Gun gun;

        /// <summary>
        /// When true, a wrong shot waits for the incorrect instruction and then
        /// AfterIncorrectInstruction before shooting is allowed again.
        /// </summary>
        protected bool playIncorrectInstruction = true;

        /// <summary>
        /// Passed to PlayInstruction, which then appends the current canvas word to the prompt text
        /// and plays the syllable sound after the clip.
        /// </summary>
        protected bool playLetterAfterIncorrectInstruction = false;

        /// <summary>
        /// False while a shot coroutine runs, so Update returns early and button presses are
        /// ignored; NewGame or the end of wrong-shot feedback sets it back to true.
        /// </summary>
        protected bool canShoot = true;

        /// <summary>
        /// vfs serves the definition text, prefabs and skybox, soundsVfs serves clips and modelsVfs
        /// serves object prefabs; Start adds their search locations before anything is loaded.
        /// </summary>
        protected VFS vfs, soundsVfs, modelsVfs;

        public AudioSource rightAudio, wrongAudio, bgAudio, audioSource, audioSourceInstruction;
        /// <summary>
        /// Loaded in Start by instructionName, correctInstruction and incorrectInstruction; if
        /// i_incorrect is null, PlayIncorrectInstruction plays nothing.
        /// </summary>
        protected AudioClip i0_level_intro, i_correct, i_incorrect;

        /// <summary>
        /// When true, the syllable touch widget is hidden as soon as a focused correct bubble is
        /// confirmed by the think timer or hit by a shot.
        /// </summary>
        protected bool shouldHideTarget;

        /// <summary>
        /// Correct captures needed to finish a level; also the number of consecutive objectsToUse
        /// entries, starting at objectIndex, that AddObjects places, and the step count of each
        /// level bar segment.
        /// </summary>
        public int optionsPerLevel = 3;
        public Transform compassTransform;
        /// <summary>
        /// How many times AddObjects adds each target object: 3 options with redundancy 2 give six
        /// target bubbles.
        /// </summary>
        public int redundancy = 1;
        /// <summary>
        /// World units per second at which a captured bubble is pulled toward targetPoint.
        /// </summary>
        public float dragVelocity = 4;
        /// <summary>
        /// When true, a correct capture also removes and shrinks every other bubble with the same
        /// id.
        /// </summary>
        public bool eliminateSimilar = false;

        [Serializable]
        public struct LevelDef
        {
            public int bubblesCount;
            public Color bubblesColor;
            public string[] words;
        }

        /// <summary>
        /// Indexed by levelIndex; once levelIndex reaches Length, NextLevelTransition ends the
        /// challenge.
        /// </summary>
        public LevelDef[] levels;
        /// <summary>
        /// Bubbles currently in play, rebuilt by NewLevel and shrunk on each capture; Update
        /// searches it every frame for the focused and the nearest correct bubble.
        /// </summary>
        protected List<ObjectBubble> addedObjects = new List<ObjectBubble>();
        /// <summary>
        /// Fraction of the camera's vertical field of view used as the focus cone half-angle: 0.212
        /// with a 60 degree view gives about 12.7 degrees.
        /// </summary>
        [Range(0f, 1f)] public float circle_angle = .212f;
        /// <summary>
        /// Overwritten by NewLevel with the level's bubblesCount; AddObjects stops adding
        /// distractors once addedObjects reaches it.
        /// </summary>
        private int maxObjects = 24;
        /// <summary>
        /// lastOption and lastAC are stored when the handwritten-letters branch of SetACBySlug
        /// matches one of its six ids, and a wrong shot in that challenge reports them.
        /// </summary>
        private string lastOption;
        private string lastAC;
        /// <summary>
        /// Number of grid cells along each side of a cube face, recomputed by NewLevel from the
        /// bubble count.
        /// </summary>
        private int spaceResolution = 6;
        /// <summary>
        /// randomPull is the largest random offset added to a bubble's position; distance is the
        /// radius of the sphere bubbles sit on.
        /// </summary>
        public float randomPull = 1;
        public float distance = 3;

        /// <summary>
        /// Syllable asked in the previous round; NewGame compares it against the next target when
        /// rejectEquals is true.
        /// </summary>
        private string lastSyllable = "";
        protected bool rejectEquals = true;

        /// <summary>
        /// Names the definition text asset loaded by LoadData, the asset folders searched in Start
        /// and the branch taken in SetACBySlug.
        /// </summary>
        protected string challengeSlug = "LIN_VIS_Capture_Final_Syllable_1";
        protected string instructionName = "companion_capture_syllabes_level_intro";
        /// <summary>
        /// Set by SetACBySlug and sent with SetOptionInCard; a correct shot reports only when it is
        /// non-empty.
        /// </summary>
        protected string acSlug = "";
        protected string correctInstruction = "companion_capture_syllabes_ok";
        protected string incorrectInstruction = "companion_capture_syllabes_wrong";

        /// <summary>
        /// True while PlayInstruction waits on its clip; meanwhile Update plays no bubble name
        /// sound and starts no correct-instruction prompt.
        /// </summary>
        protected bool playingInstruction;

        [Serializable]
        public class Definition
        {
            public Dictionary<string, string> objectSyllables;
            public string[] objectsToUse;
        }

        protected Dictionary<string, string> objectMatchings;
        /// <summary>
        /// Shuffled once in Start; objectIndex walks through it across all levels, so each level
        /// takes the next block of optionsPerLevel entries.
        /// </summary>
        protected string[] objectsToUse;
        protected GameObject bubblePrefab;
        /// <summary>
        /// Advances by one per correct capture and is not reset by NewLevel, so level two starts
        /// where level one stopped.
        /// </summary>
        protected int objectIndex = 0;
        private int gridCounter = 0;
        /// <summary>
        /// Cells of the six cube faces, spaceResolution squared per face; the cells not taken by
        /// bubbles stay null, so shuffling spreads the bubbles out.
        /// </summary>
        private ObjectBubble[] grid;

        /// <summary>
        /// Runs after ShootGun has already incremented levelIndex. Past the last level it flags the
        /// challenge finished, hides the UI and shows the completion screen; otherwise it plays the
        /// level animation, restarts the music and builds the next level.
        /// </summary>
        protected virtual IEnumerator NextLevelTransition()
        {
            bgAudio.Stop();
            if (levelIndex >= levels.Length)
            {
                ChallengeController.instance.finishChallenge = true;
                ChallengeController.instance.HideUICanvas();
                ChallengeController.instance.HideProgressBar();
                UIViewsController.instance.companionMsg.HideMessageNow();
                SetCameraElements3DInLevelCompleted(3, GetComponent<Canvas>());
                yield return new WaitForSeconds(timeShowLevelCompleted);
                FinishLevelCompleted(GetComponent<Canvas>(), 3);
            }
            else
            {
                yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
                bgAudio.Play();
                NewLevel();
            }
        }

        protected int levelIndex = 0;
        /// <summary>
        /// Correct captures made in the current level; NewLevel resets it to zero.
        /// </summary>
        private int optionIndex = 0;

        /// <summary>
        /// Called once per correct capture, with true when that capture finishes the level; the
        /// base version only advances the level bar and ignores the flag.
        /// </summary>
        protected virtual void OptionCompleted(bool levelCompleted)
        {
            ChallengeController.instance.leverBar.IncreaseLevelBar();
        }

        /// <summary>
        /// Hook that runs after the incorrect instruction has finished and before canShoot is
        /// restored.
        /// </summary>
        protected virtual void AfterIncorrectInstruction()
        {
        }

        /// <summary>
        /// Chooses acSlug from challengeSlug. The branches that inspect an id read the field
        /// current.
        /// </summary>
        protected virtual void SetACBySlug(ObjectBubble bubble)
        {
            string s;
            switch (challengeSlug)
            {
                case "LIN_VIS_Capture_Final_Syllable_1":
                    acSlug = "UAC_RSFJTS";
                    break;
                case "LIN_VIS_Consonantal_Groups_Read_Gr":
                    acSlug = "UAC_CGRGR";
                    break;
                case "LIN_VIS_Found_Words_Qui_1":
                    // The suffix comes from the upper-cased text name: a name containing QUI gets
                    // QUI, and any other name gets QUE.
                    s = DataController.instance.GetTextNameCharacter(current.id).ToUpper();
                    acSlug = "UAC_FOUWQUI1";
                    if (s.Contains("QUE"))
                    {
                        acSlug += "QUE";
                    }
                    else if (s.Contains("QUI"))
                    {
                        acSlug += "QUI";
                    }
                    else
                    {
                        acSlug += "QUE";
                    }
                    break;
                case "LIN_VIS_Consonantal_Groups_Find_Fr_Fl":
                    // Same pattern: a name containing FL gets FL, and any other name gets FR.
                    s = DataController.instance.GetTextNameCharacter(current.id).ToUpper();
                    acSlug = "UAC_CONGRO";
                    if (s.Contains("FR"))
                    {
                        acSlug += "FR";
                    }
                    else if (s.Contains("FL"))
                    {
                        acSlug += "FL";
                    }
                    else
                    {
                        acSlug += "FR";
                    }

                    break;
                case "LIN_VIS_Identify_Words_Start_Capital_Letter_1":
                    acSlug = "UAC_IWCL1";
                    break;
                // Only these six ids set acSlug here, and each also records lastAC and lastOption;
                // any other id leaves acSlug unchanged from the previous call.
                case "LIN_VIS_Space_Letters_Handwritten_1":
                    if (current.id == "X")
                    {
                        acSlug = "UAC_SLH1XU";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }
                    else if (current.id == "x")
                    {
                        acSlug = "UAC_SLH1XL";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }
                    else if (current.id == "Y")
                    {
                        acSlug = "UAC_SLH1YU";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }
                    else if (current.id == "y")
                    {
                        acSlug = "UAC_SLH1YL";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }
                    else if (current.id == "Z")
                    {
                        acSlug = "UAC_SLH1ZU";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }
                    else if (current.id == "z")
                    {
                        acSlug = "UAC_SLH1ZL";
                        lastAC = acSlug;
                        lastOption = current.id;
                    }

                    break;
                // The placeholder value is non-empty, so a correct shot still calls
                // SetOptionInCard with it.
                default:
                    Debug.LogWarning("<challenge><ac> - Undefined ac logic for challenge");
                    acSlug = "TODO";
                    break;
            }
        }

        /// <summary>
        /// One shot from start to finish: canShoot stays false throughout, both gun buttons are
        /// pressed, and current decides whether this is a capture or a miss. Both outcomes end by
        /// releasing the buttons and clearing current.
        /// </summary>
        private IEnumerator ShootGun()
        {
            canShoot = false;

            gun.buttonLeft.Press();
            gun.buttonRight.Press();

            // Colours the target by the outcome before the shot animation plays.
            if (current)
            {
                canvasElements.SetTargetState(current.rightAnswer ? TargetState.TargettingGreen : TargetState.TargettingRed);
            }

            if (current && current.rightAnswer && shouldHideTarget)
            {
                canvasElements.syllableTouch.Hide();
            }

            // Waits for the gun's shot animation; the flag tells it whether the bubble was hit.
            yield return StartCoroutine(gun.Shot(current && current.rightAnswer));

            if (current && current.rightAnswer)
            {
                // Reports the capture on the option card, and only when SetACBySlug produced a
                // non-empty slug.
                SetACBySlug(current);
                if (!String.IsNullOrEmpty(acSlug))
                {
                    ChallengeController.instance.SetOptionInCard(current.id, true, acSlug);
                }

                gun.target = current.transform;

                current.attracting = true;

                var dir = Vector3.zero;

                // Each frame the bubble moves at most deltaTime times dragVelocity toward
                // targetPoint, and the Min stops the last step from overshooting. At 3 units away,
                // velocity 4 and 60 fps, each step is about 0.067, so the pull takes about 45
                // frames and stops once within 0.01.
                while ((dir = targetPoint.position - current.transform.position).magnitude > .01f)
                {
                    var mag = dir.magnitude;
                    current.transform.position +=
                        dir * (Mathf.Min(mag, Time.deltaTime * dragVelocity) / mag);


                    yield return null;
                }

                gun.target = null;

                gun.StopShot();

                // Reparenting with world position kept makes the bubble follow targetPoint from
                // now on.
                current.transform.SetParent(targetPoint, true);

                rightAudio.Play();

                canvasElements.ShowMark(current.transform, true);

                yield return new WaitForSeconds(rightAudio.clip.length + 1);

                canvasElements.HideMark();

                canvasElements.syllableTouch.audioSource.clip = null;
                canvasElements.syllableTouch.Hide();

                audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
                audioSource.Play();

                // optionIndex has not been incremented yet, so with 3 options per level the third
                // capture (optionIndex 2) passes true.
                OptionCompleted(optionIndex + 1 >= optionsPerLevel);

                yield return new WaitForSeconds(rightAudio.clip.length + 1);

                // Removed from the list before it shrinks, so Update no longer focuses on it or
                // picks it as nearest.
                addedObjects.Remove(current);
                StartCoroutine(current.Eliminate());
                if (eliminateSimilar)
                {
                    // The predicate starts the shrink coroutine for each match as it removes it
                    // from the list.
                    addedObjects.RemoveAll((o) =>
                    {
                        if (o.id == current.id)
                        {
                            StartCoroutine(o.Eliminate());
                            return true;
                        }

                        return false;
                    });
                }

                yield return new WaitForSeconds(1);

                // A finished level runs NextLevelTransition with canShoot still false; otherwise
                // NewGame sets up the next target and turns shooting back on.
                objectIndex++;
                optionIndex++;
                if (optionIndex >= optionsPerLevel)
                {
                    levelIndex++;
                    StartCoroutine(NextLevelTransition());
                }
                else
                {
                    NewGame();
                }
            }
            else
            {
                // Reached on a wrong bubble or when nothing was in focus.
                wrongAudio.Play();

                if (current)
                {
                    canvasElements.ShowMark(current.transform, false);

                    // The miss is reported against the nearest correct bubble's id. In the
                    // handwritten-letters challenge, the last recorded letter and its slug are
                    // reported instead.
                    SetACBySlug(nearest);
                    if (challengeSlug == "LIN_VIS_Space_Letters_Handwritten_1")
                    {
                        if (!String.IsNullOrEmpty(lastAC))
                        {
                            ChallengeController.instance.SetOptionInCard(lastOption, false, lastAC);
                        }

                    }
                    else
                    {
                        ChallengeController.instance.SetOptionInCard(nearest.id, false, acSlug);

                    }
                }

                yield return new WaitForSeconds(wrongAudio.clip.length + 1);

                canvasElements.HideMark();

                gun.StopShot();

                if (playIncorrectInstruction)
                {
                    yield return StartCoroutine(PlayIncorrectInstruction());
                    AfterIncorrectInstruction();
                }

                canShoot = true;
            }

            // Clearing current makes the next Update detect focus afresh, replay the focused
            // bubble's sound and restart the think timer.
            gun.buttonLeft.Unpress();
            gun.buttonRight.Unpress();

            current = null;
            canvasElements.SetTargetState(TargetState.NeutralNoKnob);
        }

        protected virtual IEnumerator PlayIncorrectInstruction()
        {
            if (i_incorrect != null)
            {
                yield return StartCoroutine(PlayInstruction(i_incorrect, playLetterAfterIncorrectInstruction));
            }
        }

        /// <summary>
        /// Shows the companion text for the clip length plus one second, plays the clip and waits
        /// for it, then optionally plays the syllable sound, clears playingInstruction and runs
        /// onEnd.
        /// </summary>
        protected IEnumerator PlayInstruction(AudioClip clip, string text, bool playLetter = false, Action onEnd = null)
        {
            playingInstruction = true;
            audioSourceInstruction.clip = clip;
            UIViewsController.instance.companionMsg.SetLinesByLeght(text + (playLetter ? " " +canvasElements.text.text : ""));
            UIViewsController.instance.companionMsg.ShowMessage(clip.length + 1, false);
            audioSourceInstruction.Play();
            yield return new WaitForSeconds(clip.length);

            if (playLetter)
            {
                canvasElements.syllableTouch.audioSource.Play();
            }

            playingInstruction = false;
            onEnd?.Invoke();
        }

        /// <summary>
        /// Looks up the text by the clip's name, so clip must not be null.
        /// </summary>
        protected IEnumerator PlayInstruction(AudioClip clip, bool playLetter = false, Action onEnd = null)
        {
            return PlayInstruction(clip, DataController.instance.GetTextActivities(clip.name), playLetter, onEnd);
        }

        public void OnButtonClick()
        {
            if (!canShoot)
            {
                return;
            }

            StartCoroutine(ShootGun());
        }

        /// <summary>
        /// Instantiates the model prefab named by id and a bubble around it, tints the bubble with
        /// the level colour and gives it the sound clip with the same id. Once the list holds at
        /// least two bubbles, the new one goes at a random index below Count, never at the end.
        /// </summary>
        protected virtual ObjectBubble AddObject(string id, bool isCorrect)
        {
            GameObject model = Instantiate(modelsVfs.Get<GameObject>(id));

            var bubble = Instantiate(bubblePrefab).GetComponent<ObjectBubble>();
            bubble.SetObject(model, id, levels[levelIndex].bubblesColor);
            bubble.rightAnswer = isCorrect;
            bubble.targetPoint = targetPoint;

            bubble.clip = soundsVfs.Get<AudioClip>(id);

            if (addedObjects.Count > 1)
            {
                addedObjects.Insert(UnityEngine.Random.Range(0, addedObjects.Count), bubble);
            }
            else
            {
                addedObjects.Add(bubble);
            }

            return bubble;
        }

        /// <summary>
        /// Rebuilds the level: clears the old bubbles, adds new ones, places them on a sphere
        /// around the origin and starts the first round.
        /// </summary>
        protected virtual void NewLevel()
        {
            optionIndex = 0;
            maxObjects = levels[levelIndex].bubblesCount;
            ChallengeController.instance.ShowUICanvas();

            // The null check skips bubbles already destroyed by Eliminate.
            foreach (var o in addedObjects)
            {
                if (o)
                {
                    Destroy(o.gameObject);
                }
            }

            addedObjects.Clear();

            AddObjects();

            // Takes the smallest face side n with 6n squared at least the bubble count, never
            // below 1. For 20 bubbles: 20/6 is 3.33, its square root is 1.83 and the ceiling is 2,
            // giving 24 cells; the check below adds one if rounding left too few.
            spaceResolution = (int) Mathf.Max(1,
                Mathf.Ceil(Mathf.Sqrt(
                    ((float) addedObjects.Count) / 6
                )));
            if ((spaceResolution * spaceResolution * 6) < addedObjects.Count)
            {
                spaceResolution += 1;
            }

            grid = new ObjectBubble[spaceResolution * spaceResolution * 6];
            gridCounter = 0;
            foreach (var o in addedObjects)
            {
                grid[gridCounter++] = o;
            }

            grid.Shuffle();

            // Builds the six cube faces. Because Mathf.Sign(0) is 1, i = 0, 1, 2 give normals +x,
            // +y, +z and i = 3, 4, 5 give -x, -y, -z, while a and b are the two other axes
            // spanning each face.
            for (int i = 0; i < 6; i++)
            {
                Vector3 d = Vector3.zero;

                Vector3 a = Vector3.zero;
                Vector3 b = Vector3.zero;


                d[i % 3] = Mathf.Sign(2 - i);

                a[(i + 1) % 3] = 1;
                b[(i + 2) % 3] = 1;



                for (int x = 0; x < spaceResolution; x++)
                {
                    // Cell centres sit strictly inside the face: with n = 2 the coordinates are
                    // -1/3 and 1/3.
                    var xf = 2 * ((float) (x + 1) / (spaceResolution + 1)) - 1;
                    for (int y = 0; y < spaceResolution; y++)
                    {
                        var yf = 2 * ((float) (y + 1) / (spaceResolution + 1)) - 1;

                        var o = grid[i * spaceResolution * spaceResolution + x * spaceResolution + y];
                        if (o)
                        {
                            // The face point is projected onto the sphere of radius distance and
                            // then pushed by a random offset of up to randomPull.
                            o.transform.position =
                                (d + xf * a + yf * b).normalized * distance + UnityEngine.Random.rotation * Vector3.up * (randomPull * UnityEngine.Random.value);
                        }
                    }
                }
            }

            // Faces every bubble toward the origin, the same point from which the aim code
            // measures directions.
            foreach (var o in addedObjects)
            {
                o.transform.LookAt(Vector3.zero);
            }

            NewGame();
        }

        /// <summary>
        /// Adds the next optionsPerLevel objects from objectIndex, redundancy times each, and then
        /// random distractors whose syllable differs from every target's, until maxObjects is
        /// reached. objectIndex plus optionsPerLevel must not exceed objectsToUse.Length. With 3
        /// options, redundancy 1 and bubblesCount 12, that is 3 targets plus up to 9 distractors,
        /// each distractor object used at most once.
        /// </summary>
        protected virtual void AddObjects()
        {
            var objectsCopy = objectMatchings.Keys.ToArray();
            objectsCopy.Shuffle();

            HashSet<string> addedSyllables = new HashSet<string>();

            for (int j = 0; j < redundancy; j++)
            {
                for (int i = 0; i < optionsPerLevel; i++)
                {
                    var value = objectMatchings[objectsToUse[objectIndex + i]];
                    addedSyllables.Add(value);
                    AddObject(objectsToUse[objectIndex + i], false);
                }
            }

            for (int i = 0; i < objectsCopy.Length && addedObjects.Count < maxObjects; i++)
            {
                if (!addedSyllables.Contains(objectMatchings[objectsCopy[i]]))
                {
                    AddObject(objectsCopy[i], false);
                }
            }
        }

        /// <summary>
        /// Starts a round. The swap search is bounded by the end of this level's block: with
        /// objectIndex 4, optionIndex 1 and 3 options, it checks indices 4 and 5.
        /// </summary>
        protected virtual void NewGame()
        {
            // Keeps the same syllable from being asked twice in a row: swaps in the first later
            // object of this level whose syllable differs. If none differs, the repeat stays.
            if (rejectEquals && (lastSyllable == objectMatchings[objectsToUse[objectIndex]]))
            {
                for (int i = objectIndex; i < objectsToUse.Length && i < objectIndex - optionIndex + optionsPerLevel; i++)
                {
                    if ((objectMatchings[objectsToUse[i]] != lastSyllable))
                    {
                        MathUtils.Swap(ref objectsToUse[objectIndex], ref objectsToUse[i]);
                        break;
                    }
                }
            }

            // Every bubble whose object maps to the chosen syllable counts as right, not only the
            // chosen object.
            var correct = objectsToUse[objectIndex];
            var syllable = objectMatchings[correct];
            lastSyllable = syllable;
            foreach (var o in addedObjects)
            {
                o.rightAnswer = (objectMatchings[o.id] == syllable);
            }

            Debug.Log("<challenge> - NewGame() - object: " + correct);
            canvasElements.SetWord(syllable.ToUpper());
            canShoot = true;

            // The syllable's own sound is looked up by the syllable string itself.
            canvasElements.syllableTouch.audioSource.clip = soundsVfs.Get<AudioClip>(syllable);
            canvasElements.syllableTouch.Show();
            // Plays the level intro, then triggers the syllable touch so the syllable is heard
            // after it.
            StartCoroutine(PlayInstruction(i0_level_intro, false, () => canvasElements.syllableTouch.OnTouch()));
        }

        /// <summary>
        /// One level bar entry per LevelDef, numbered from 1, each with optionsPerLevel steps,
        /// starting at index 0.
        /// </summary>
        protected virtual void InitLevelBar()
        {
            ChallengeController.instance.leverBar.SetLevelInfo(levels.MapArray((element, index) =>
                    {
                        return new Level(index + 1, optionsPerLevel);
                    }),
                    0);
        }

        /// <summary>
        /// Parses the text asset named challengeSlug into the syllable table and the target order.
        /// </summary>
        protected virtual void LoadData()
        {
            var json = NotSoSimpleJSON.Parse<Definition>(
                vfs.Get<TextAsset>(challengeSlug).text
            );

            objectMatchings = json.objectSyllables;
            objectsToUse = json.objectsToUse;
        }

        /// <summary>
        /// The order of steps matters: lookup locations come before LoadData, LoadData before the
        /// shuffle and any clip loads, and InitLevelBar before NewLevel. The asset-bundle manager's
        /// presence decides between bundle-relative and local AssetBundle folder paths.
        /// </summary>
        protected virtual void Start()
        {
            complexity = TypeComplexity.Moderate;
            vfs = new VFS();
            soundsVfs = new VFS();
            modelsVfs = new VFS();
            Debug.Log("Starting " + DataController.lang.ToString().ToUpper());

            if (ABManager.GetInstance() != null)
            {
                vfs.useAB = true;
                soundsVfs.useAB = true;
                modelsVfs.useAB = true;

                vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
                vfs.AddLocation("/");

                soundsVfs.AddLocation("//Sounds/");
                soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
                soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

                modelsVfs.AddLocation("/Prefabs/experiences/");
                modelsVfs.AddLocation("/Objects/");

                soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
                soundsVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            }
            else
            {
                vfs.AddLocation("AssetBundle/Challenges/" +
                                "LIN_VIS_Capture_Final_Syllable_Common" + "/");
                vfs.AddLocation("AssetBundle/Challenges/" +
                                "LIN_VIS_Capture_Final_Syllable_Common" + "/"
                                + DataController.lang.ToString().ToUpper() + "/");
                modelsVfs.AddLocation("AssetBundle/Challenges/" +
                                      "LIN_VIS_Capture_Final_Syllable_Common" +
                                      "/Prefabs/experiences/");

                vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/");
                vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" +
                                DataController.lang.ToString().ToUpper() +
                                "/");
                vfs.AddLocation("AssetBundle/TextAssets/Definitions/" +
                                DataController.lang.ToString().ToUpper() + "/");

                modelsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug +
                                      "/Prefabs/experiences/");

                modelsVfs.AddLocation("AssetBundle/experiences/Container_1/");

                modelsVfs.AddLocation("AssetBundle/experiences/Container_2/");

                modelsVfs.AddLocation("AssetBundle/experiences/Container_3/");
                modelsVfs.AddLocation("AssetBundle/experiences/Container_4/");
                modelsVfs.AddLocation("AssetBundle/experiences/Container_4/");
                modelsVfs.AddLocation("AssetBundle/Objects/");


                soundsVfs.AddLocation(
                    "AssetBundle/Challenges/" + "LIN_VIS_Capture_Final_Syllable_Common" + "/" +
                    DataController.lang.ToString().ToUpper() +
                    "/Sounds/");


                soundsVfs.AddLocation(
                    "AssetBundle/Challenges/" + "LIN_VIS_Capture_Final_Syllable_Common" +
                    "/Sounds/");
                soundsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" +
                                      DataController.lang.ToString().ToUpper() +
                                      "/");


                soundsVfs.AddLocation(
                    "AssetBundle/Challenges/" + challengeSlug + "/" +
                    DataController.lang.ToString().ToUpper() + "/Sounds/");


                soundsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/Sounds/");

                soundsVfs.AddLocation("AssetBundle/Objects Names/" +
                                      DataController.lang.ToString().ToUpper() + "/");
                soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Experiences/" +
                                      DataController.lang.ToString().ToUpper() + "/");
                soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" +
                                      DataController.lang.ToString().ToUpper() + "/");
            }

            LoadData();


            bubblePrefab = vfs.Get<GameObject>("Prefabs/wordBubble");

            i0_level_intro = soundsVfs.Get<AudioClip>(instructionName);
            i_correct = soundsVfs.Get<AudioClip>(correctInstruction);
            i_incorrect = soundsVfs.Get<AudioClip>(incorrectInstruction);

            // Shuffled once per run, so the targets come in a random order.
            objectsToUse.Shuffle();

            // The gun is parented to the camera with a small forward offset, so it follows the
            // view.
            var gunGO =
                Instantiate(vfs.Get<GameObject>("Prefabs/GunContainer"), cam.transform, false);
            gunGO.transform.localPosition = new Vector3(0, 0, .017f);

            gun = gunGO.GetComponent<Gun>();

            bgAudio.clip = soundsVfs.Get<AudioClip>("background_music");
            bgAudio.Play();

            gun.buttonLeft.onClick.AddListener(OnButtonClick);
            gun.buttonRight.onClick.AddListener(OnButtonClick);

            ChallengeController.instance.challengeInitiated = true;
            ChallengeController.instance.PlayTimer();
            ChallengeController.instance.ShowUICanvas();

            RenderSettings.skybox = vfs.Get<Material>("skybox/Skybox");

            InitLevelBar();
            NewLevel();
        }

        /// <summary>
        /// Logs each object id that has no sound clip or no model prefab in the lookup locations.
        /// </summary>
        protected virtual void IntegrityCheck()
        {
            foreach (var word in objectMatchings.Keys)
            {
                if (soundsVfs.Get<AudioClip>(word) == null)
                {
                    Debug.LogError("<error> - Audio not found: " + word);
                }
            }

            foreach (var word in objectMatchings.Keys)
            {
                if (modelsVfs.Get<GameObject>(word) == null)
                {
                    Debug.LogError("<error> - Prefab not found: " + word);
                }
            }
        }

        /// <summary>
        /// Seconds a bubble must stay in focus before the target turns green or red.
        /// </summary>
        public float thinkTime = 2;

        private float thinkingTime;
        /// <summary>
        /// Bubble in focus, set by Update and cleared at the end of ShootGun; ShootGun decides hit
        /// or miss from it.
        /// </summary>
        private ObjectBubble current;

        public CanvasElements canvasElements;
        public Camera cam;
        public Transform targetPoint;

        /// <summary>
        /// Measures each bubble's direction from the origin against the camera's forward vector and
        /// keeps those inside the cone of circle_angle times fieldOfView degrees. Of those, it
        /// picks the one with the largest dot product, which is the smallest angle; it returns null
        /// when none is inside.
        /// </summary>
        private ObjectBubble findBubbleInFocus()
        {
            float maxAngle = 0;

            var forward = cam.transform.TransformVector(new Vector3(0, 0, 1)).normalized;

            ObjectBubble closest = null;

            foreach (var a in addedObjects)
            {
                var normalPos = a.transform.position.normalized;

                var dot = Vector3.Dot(forward, normalPos);

                if (Mathf.Rad2Deg * Mathf.Acos(dot) < circle_angle * cam.fieldOfView)
                {
                    if (dot > maxAngle)
                    {
                        closest = a;
                        maxAngle = dot;
                    }
                }
            }

            return closest;
        }

        /// <summary>
        /// Correct bubble closest to the view direction, whether on screen or not; recomputed each
        /// frame and used by the indicator and by wrong-shot reporting.
        /// </summary>
        private ObjectBubble nearest = null;

        protected virtual void Update()
        {
            if (!canShoot)
            {
                return;
            }

            var foundBubble = findBubbleInFocus();

            // Focus changed: plays the new bubble's sound unless an instruction is playing,
            // restarts the think timer and sets the target to blue, or to neutral when nothing is
            // in focus.
            if (foundBubble != current)
            {
                if (!playingInstruction)
                {
                    if (foundBubble && foundBubble.clip != null)
                    {
                        audioSource.clip = foundBubble.clip;
                        audioSource.Play();
                    }
                }

                thinkingTime = thinkTime;
                current = foundBubble;
                canvasElements.SetTargetState(current ? TargetState.TargettingBlue : TargetState.NeutralNoKnob);
                canvasElements.syllableTouch.Show();
            }

            var forward = cam.transform.TransformVector(new Vector3(0, 0, 1)).normalized;

            nearest = null;
            // Starts very low so any correct bubble qualifies, even one behind the camera.
            float maxAngle = -100000;
            foreach (var a in addedObjects)
            {
                if (!a)
                {
                    continue;
                }

                var normalPos = a.transform.position.normalized;

                var dot = Vector3.Dot(forward, normalPos);

                if (a.rightAnswer)
                {
                    if (dot > maxAngle)
                    {
                        nearest = a;
                        maxAngle = dot;
                    }
                }
            }


            // The arrow appears only when the nearest correct bubble is behind the camera (z at or
            // below 0) or outside the 0 to 1 viewport range.
            if ((levelIndex == 0 || neverHideIndicator) && nearest != null)
            {
                var viewPortPoint = cam.GetComponent<Camera>().WorldToViewportPoint(nearest.transform.position);

                if (!(viewPortPoint.z > 0 && viewPortPoint.x > 0 && viewPortPoint.x < 1 && viewPortPoint.y > 0 &&
                      viewPortPoint.y < 1))
                {
                    indicator.show();

                    var nearestPos = nearest.transform.position.normalized;

                    // The cross product of forward and the target direction, taken in camera
                    // space, becomes an angle through Atan2(x, y). A target straight right gives
                    // cross (0,1,0) and angle 0; a target straight up gives (-1,0,0), angle -90,
                    // and so a 90 degree rotation.
                    Vector3 cross = Vector3.Cross(forward, nearestPos);

                    var worldToLocalMatrix = cam.transform.worldToLocalMatrix;

                    Vector3 local = worldToLocalMatrix.MultiplyVector(cross);

                    float angle = Mathf.Atan2(local.x, local.y) * 180 / Mathf.PI;

                    indicator.transform.localRotation = Quaternion.Euler(0, 0, -angle);
                }
                else
                {
                    indicator.hide();
                }
            }
            else if (!neverHideIndicator)
            {
                indicator.hide();
            }


            // Counts down only while something is in focus; when it reaches zero the target turns
            // green for a correct bubble, with the correct instruction if none is playing, or red
            // otherwise.
            if (thinkingTime > 0 && current)
            {
                thinkingTime -= Time.deltaTime;
                if (thinkingTime <= 0)
                {
                    if (current.rightAnswer)
                    {
                        if (shouldHideTarget)
                        {
                            canvasElements.syllableTouch.Hide();
                        }

                        canvasElements.SetTargetState(TargetState.TargettingGreen);
                        if (!playingInstruction)
                        {
                            StartCoroutine(PlayInstruction(i_correct));
                        }
                    }
                    else
                    {
                        canvasElements.SetTargetState(TargetState.TargettingRed);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one object model plus its id, sound, rightAnswer flag and target point, and spins
    /// around its own Y axis.
    /// </summary>
    public class ObjectBubble : MonoBehaviour
    {
        public bool rightAnswer;

        public float objectSize = 1;
        public float maxDistance = 3;
        public float minDistance = 1;
        public float rotSpeed = 1;
        public float attractionForce = 1;
        public float repulsionForce = 1f;

        public Bounds bb;

        public bool attracting;

        public Transform targetPoint;

        public Renderer render;

        public AudioClip clip;
        
        public string ac;

        /// <summary>
        /// Shrinks the bubble linearly to zero over about one second of frames, then destroys it.
        /// </summary>
        public IEnumerator Eliminate()
        {
            float t = 0;
            var startScale = transform.localScale;
            while (t < 1)
            {
                t += Time.deltaTime;

                transform.localScale = startScale * (1 - t);

                yield return null;
            }

            Destroy(gameObject);
        }

        /// <summary>
        /// Parents the model, merges the world bounds of all its mesh and skinned mesh renderers,
        /// and scales the model so the bounds' half-diagonal equals objectSize. For example, an
        /// extents magnitude of 2 with objectSize 1 gives a scale of 0.5. It then shifts the model
        /// so the bounds centre lands on the bubble and tints the bubble's renderer.
        /// </summary>
        public void SetObject(GameObject o, string id, Color color)
        {
            this.id = id;
            o.transform.SetParent(this.transform);

            o.transform.localPosition = Vector3.zero;

            Bounds bounds = new Bounds();
            bool first = false;

            foreach (var r in o.GetComponentsInChildren<MeshRenderer>(true))
            {
                if (!first)
                {
                    bounds = r.bounds;
                    first = true;
                }
                else
                {
                    bounds.Encapsulate(r.bounds);
                }
            }

            foreach (var r in o.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                if (!first)
                {
                    bounds = r.bounds;
                    first = true;
                }
                else
                {
                    bounds.Encapsulate(r.bounds);
                }
            }
            
            var scale = objectSize / bounds.extents.magnitude;
            
            o.transform.localScale *= scale;

            o.transform.position += (-bounds.center + transform.position) * scale;

            render.material.color = color;

            bb = bounds;
            ob = o;
        }


        public string id;
        internal GameObject ob;

        private Rigidbody rb;
        public Transform lookAt;
        Vector3 vel;

        [HideInInspector] public bool reached;

        void BeginStep()
        {
        }

        void SolveStep()
        {
        }

        void IntegrateStep()
        {
        }

        /// <summary>
        /// A positive rotSpeed is replaced by a random 30 to 50 degrees per second in a random
        /// direction, while zero leaves the bubble still.
        /// </summary>
        void Start()
        {
            if (rotSpeed > 0)
            {
                rotSpeed = Mathf.Sign(UnityEngine.Random.value * 2 - 1) * UnityEngine.Random.Range(30f, 50);
            }

            rb = GetComponent<Rigidbody>();
        }



        /// <summary>
        /// Spins the bubble; when lookAt is set, the model copies that rotation, which cancels the
        /// spin for the model itself.
        /// </summary>
        void Update()
        {
            transform.Rotate(0, rotSpeed * Time.deltaTime, 0, Space.Self);
            if (lookAt)
            {
                ob.transform.rotation = lookAt.rotation;
            }
        }

        void FixedUpdate()
        {
        }
    }
}
