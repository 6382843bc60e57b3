/*
 * Runs a drag-and-drop game where word stickers are sorted into pots by syllable count, over four
 * levels. Start sets asset search paths, fills the per-level word and pot tables, sizes the grids
 * from the canvas width and starts the StartGame coroutine. StartGame clears the board, moves to
 * the next level once the current one is won, then spawns shuffled word options and one pot per
 * syllable count. The word and pot objects call OnDropCorrect, OnDropWrong and the sound methods.
 * Correct drops add to wordCount, and reaching the level's timesToWin restarts StartGame.
 * currentLevel, level, wordCount and uiHandHint are shared between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1 : Challenge {
    [Header("Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1")]
    public int currentLevel;

    /// <summary>
    /// Set in Awake, so it points to the most recently awakened copy of this challenge.
    /// </summary>
    public static Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1 instance;

    public enum ActivitySlug { LIN_VIS_Recognize_Words_Number_Syllables_1 }
    public ActivitySlug slug;

    //==========[[ LEVELS

    public int[] syllablesAmountTargetByLevel;
    /// <summary>
    /// Target words, each tagged with a 1-based level. StartGame takes only the first entry that
    /// matches the level, so of "sun" and "fish" only one appears, depending on the shuffle in
    /// Start.
    /// </summary>
    List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Distractor words tagged with the same 1-based level. Every entry that matches the level is
    /// shown next to the single target word.
    /// </summary>
    List<SylWord> fillWords = new List<SylWord>();

    /// <summary>
    /// Syllable counts of the pots for each level, indexed by the 0-based currentLevel. Each entry
    /// sets both the number of pots and the number each pot stands for.
    /// </summary>
    List<int[]> sylPerLevel = new List<int[]>();

    public RectTransform rtShelf;
    public RectTransform rtOptions;
    public RectTransform rtDropZone;
    public Transform containerOptions;
    public Transform containerDropZone;
    public GridLayoutGroup glgOptions;
    public GridLayoutGroup glgBuckets;

    public Image imgShelf;
    public Image imgFloor;
    public Image imgFloorWood;
    //==========]]
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroup;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    private VFS vfs, soundsVfs;
    /// <summary>
    /// Quarter of the canvas width. All cell sizes, spacings and offsets are fractions of it.
    /// </summary>
    private float blockSize;
    /// <summary>
    /// Stays true until the first correct drop clears it. While true, StartGame records the hint's
    /// start and end objects and shows the drag hint.
    /// </summary>
    private bool uiHandHint = true;
    private Transform uiHandStart, uiHandEnd;
    /// <summary>
    /// Correct drops in the current round. ClearGame resets it, and OnDropCorrect compares it with
    /// level.timesToWin.
    /// </summary>
    int wordCount;
    /// <summary>
    /// Rebuilt by SetACBySlug before each drop is reported. Its value becomes the key passed to
    /// SetOptionInCard.
    /// </summary>
    string UNAME_AC = "";
    /// <summary>
    /// Lookup from word id to the number appended to the report key in SetACBySlug.
    /// </summary>
    List<CountSyllable> countSyllables = new List<CountSyllable> {
        new CountSyllable("sailboat", 3),
        new CountSyllable("sunshade", 3),
        new CountSyllable("sun", 1),
        new CountSyllable("shovel", 2),
        new CountSyllable("hat", 3),
        new CountSyllable("fish", 1),
        new CountSyllable("anchor", 2),
        new CountSyllable("conch", 4),
        new CountSyllable("dolphin", 2),
        new CountSyllable("bottle", 3)
    };

    void Awake() {
        instance = this;

        // Replaces any grid assigned in the inspector with the grid found on the containers
        // themselves.
        glgOptions = containerOptions.GetComponent<GridLayoutGroup>();
        glgBuckets = containerDropZone.GetComponent<GridLayoutGroup>();

        //Get Components
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroup = GetComponent<CanvasGroup>();
    }

    void Start() {

        complexity = TypeComplexity.Moderate;

        //==========[[ VFS
        vfs = new VFS();
        soundsVfs = new VFS();

        // Search in AB
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            // Sounds are kept in a separate VFS, so clip lookups by word id or number search only
            // the sound folders.
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        } else // Search in Assets
          {
            //Aditional sprites
            vfs.AddLocation("AssetBundle/Stickers/");

            //Challenge
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/");

            //Language
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/");

            //Prefabs and sprites
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/prefabs/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/textures/");

            //Sounds challenges/challengeName/language/
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Words_Number_Syllables_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        //==========]]

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug) {
            case ActivitySlug.LIN_VIS_Recognize_Words_Number_Syllables_1:
                syllablesAmountTargetByLevel = new int[] { 1, 2, 3, 4 };
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 1),
                    new NorriRex.Level(2, 1),
                    new NorriRex.Level(3, 1),
                    new NorriRex.Level(4, 1),
                };

                // Each block adds one level: its pot counts, its target words and its fill words.
                // For level 1 the board has one of sun/fish plus sailboat, sunshade and shovel,
                // which makes four options and two pots (1 and 2).
                sylPerLevel.Add(new int[] { 1, 2 });
                words.Add(new SylWord(1, "sun"));
                words.Add(new SylWord(1, "fish"));
                fillWords.Add(new SylWord(1, "sailboat"));
                fillWords.Add(new SylWord(1, "sunshade"));
                fillWords.Add(new SylWord(1, "shovel"));

                sylPerLevel.Add(new int[] { 2, 3 });
                words.Add(new SylWord(2, "anchor"));
                words.Add(new SylWord(2, "shovel"));
                words.Add(new SylWord(2, "dolphin"));
                fillWords.Add(new SylWord(2, "sailboat"));
                fillWords.Add(new SylWord(2, "sunshade"));
                fillWords.Add(new SylWord(2, "sun"));
                fillWords.Add(new SylWord(2, "hat"));
                fillWords.Add(new SylWord(2, "fish"));

                sylPerLevel.Add(new int[] { 1, 2, 3 });
                words.Add(new SylWord(3, "hat"));
                words.Add(new SylWord(3, "sailboat"));
                words.Add(new SylWord(3, "bottle"));
                words.Add(new SylWord(3, "sunshade"));
                fillWords.Add(new SylWord(3, "sun"));
                fillWords.Add(new SylWord(3, "fish"));
                fillWords.Add(new SylWord(3, "anchor"));
                fillWords.Add(new SylWord(3, "shovel"));
                fillWords.Add(new SylWord(3, "dolphin"));
                fillWords.Add(new SylWord(3, "conch"));

                sylPerLevel.Add(new int[] { 2, 3, 4 });
                words.Add(new SylWord(4, "conch"));
                fillWords.Add(new SylWord(4, "sailboat"));
                fillWords.Add(new SylWord(4, "sunshade"));
                fillWords.Add(new SylWord(4, "sun"));
                fillWords.Add(new SylWord(4, "fish"));
                fillWords.Add(new SylWord(4, "anchor"));
                fillWords.Add(new SylWord(4, "shovel"));
                fillWords.Add(new SylWord(4, "dolphin"));
                fillWords.Add(new SylWord(4, "hat"));

                break;
        }

        // Shuffling here makes the target word picked per level and the order of fill words differ
        // between sessions.
        MathUtils.Shuffle(words);
        MathUtils.Shuffle(fillWords);

        // Example: a canvas 1200 wide gives blockSize 300, option cells of 240x240 and a
        // horizontal spacing of 30.
        blockSize = widthCanvas / 4;

        glgOptions.constraintCount = 3;
        glgOptions.cellSize = new Vector2(blockSize * 0.8f, blockSize * 0.8f);
        glgOptions.spacing = new Vector2(blockSize / 10, 0);

        // Shelf is four cells wide and four cells tall, so with the example numbers it is 960x960.
        // The vertical spacing is zero, so its term adds nothing.
        rtShelf.sizeDelta = new Vector2(
            glgOptions.cellSize.x * 4f,
            glgOptions.cellSize.y * 4f + glgOptions.spacing.y * 3f
        );
        rtOptions = glgOptions.GetComponent<RectTransform>();
        rtOptions.anchoredPosition = new Vector2(
            0,
            -glgOptions.cellSize.y / 4.5f
        );

        rtDropZone.anchoredPosition = new Vector2(
            0,
            -blockSize / 6
        );

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        imgShelf.sprite = vfs.Get<Sprite>("shelf");
        imgFloor.sprite = vfs.Get<Sprite>("rug");
        imgFloorWood.sprite = vfs.Get<Sprite>("dustwood");

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        aEnv.volume = 0.4f;
        aEnv.loop = true;
        aEnv.Play();

        // Board stays hidden until StartGame has placed the options and pots and fades it in.
        m_canvasGroup.alpha = 0;
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Hides the board, resets the drop count and removes every option and pot, so a new round
    /// starts from empty containers.
    /// </summary>
    void ClearGame() {
        m_canvasGroup.alpha = 0;
        wordCount = 0;
        foreach (Transform child in containerOptions) {
            Destroy(child.gameObject);
        }
        foreach (Transform child in containerDropZone) {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Runs both the first round and each later round. startDelay is 0.5 s at first and 3 s after a
    /// win, which leaves time for the success sounds.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f) {
        // Captured before the wait. Later in this call, level is not read again after currentLevel
        // is incremented.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // On a won level, the counter advances and the completed-level scene is shown. When the
        // counter passes the last level, finishChallenge is set and no new board is built.
        if (level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;
            if (currentLevel >= challengeLevels.Length) {
                Debug.Log("<challenge> - GAME COMPLETE!!");

                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            this.SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            this.FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            List<SylWord> wordHints = new List<SylWord>();
            // The break keeps only the first matching target word.
            foreach (SylWord word in words) {
                if (word.level == currentLevel + 1) {
                    wordHints.Add(word);
                    break;
                }
            }
            foreach (SylWord word in fillWords) {
                if (word.level == currentLevel + 1) {
                    wordHints.Add(word);
                }
            }

            // Mixes the target word in among the fill words so its position on the shelf varies.
            MathUtils.Shuffle(wordHints);

            glgOptions.enabled = true;
            foreach (SylWord word in wordHints) {
                if (word.level == currentLevel + 1) {
                    LIN_KIN_Classify_Words_Syllables_Word optWord = Instantiate(
                        vfs.Get<GameObject>("Word"),
                        containerOptions
                      ).GetComponent<LIN_KIN_Classify_Words_Syllables_Word>();
                    string tempIdN = word.idNormalized;
                    // Sticker sprite for shovel is named "sticker_shovel_beach_1" instead of
                    // "sticker_shovel_1". The id passed to Set is unchanged.
                    if (tempIdN == "shovel") tempIdN = "shovel_beach";
                    optWord.Set(word.id, DataController.instance.GetTextNameCharacter(word.id),
                        word.syllables.Count,
                        glgOptions.cellSize.x / 2,
                        new Color32(255, 255, 255, 0),
                        vfs.Get<Sprite>("sticker_" + tempIdN + "_1"));
                    // With several matching options, the last one spawned becomes the hint's start
                    // point.
                    if (uiHandHint && word.GetSyllablesCount() == 1) {
                        uiHandStart = optWord.transform;
                    }
                }
            }

            // Layout gets a moment to place the new children. Disabling it afterwards leaves the
            // items where the grid put them, so later changes to them are not reflowed by the
            // grid.
            yield return new WaitForSeconds(0.2f);
            glgOptions.enabled = false;

            // One column per pot keeps all pots in a single row. For 0-based level 2 ({1,2,3})
            // that is three columns.
            glgBuckets.constraintCount = sylPerLevel[currentLevel].Length;
            glgBuckets.cellSize = Vector2.one * blockSize * 0.8f;
            glgBuckets.spacing = Vector2.one * (blockSize / 10f);
            glgBuckets.padding.top = Mathf.RoundToInt(blockSize / 10f);

            int[] countShow = sylPerLevel[currentLevel];
            glgBuckets.enabled = true;
            int n = 0;
            int jSp = 0;
            foreach (int s in countShow) {
                // Pot sprite index cycles through smallpot_0 to smallpot_4. With at most three
                // pots per level here, it goes 0, 1, 2.
                if (jSp > 4) jSp = 0;
                LIN_KIN_Classify_Words_Syllables_Bucket cSprite = Instantiate(
                 vfs.Get<GameObject>("Bucket"),
                 containerDropZone
               ).GetComponent<LIN_KIN_Classify_Words_Syllables_Bucket>();
                cSprite.Set(s, vfs.Get<Sprite>("smallpot_" + jSp), glgBuckets.cellSize);
                if (uiHandHint && n == 0) {
                    uiHandEnd = cSprite.transform;
                }
                n++;
                jSp++;
            }

            yield return new WaitForSeconds(0.2f);
            glgBuckets.enabled = false;

            LeanTween.alphaCanvas(m_canvasGroup, 1, 0.2f);
            // Only the first level plays the intro line. The wait is the value returned by
            // ShowMessageByID plus one second, and then the level prompt follows, for example
            // "companion_find_object_with_2_s" at 0-based level 1.
            if(currentLevel == 0) {
                yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_help_me_classify_words_by_syllables", soundsVfs) + 1f);
            }
            //play phrase depeding of the level
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_find_object_with_" + ( currentLevel + 1) + "_s", soundsVfs);

            // Drag hint goes from a one-syllable option to the first pot spawned.
            if (uiHandHint) {
                UIViewsController.instance.ShowHandHint(uiHandStart, uiHandEnd, 2f, 25f, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Builds the report key from the slug prefix and the word's count in countSyllables. For
    /// "dolphin" it gives "UAC_RWNS2". An id with no match leaves just "UAC_RWNS".
    /// </summary>
    private void SetACBySlug(string opt) {
        switch (slug) {
            case ActivitySlug.LIN_VIS_Recognize_Words_Number_Syllables_1:
                UNAME_AC = "UAC_RWNS";
                break;
        }
        foreach(CountSyllable cs in countSyllables) {
            if(cs.id == opt) {
                UNAME_AC += cs.count; 
                return;
            }
        }
    }

    /// <summary>
    /// Called after a word lands in the matching pot. It reports the result, hides the hint for
    /// good on the first success and fills one step of the level bar.
    /// </summary>
    public void OnDropCorrect(string id) {
        SetACBySlug(id);
        Debug.Log("<ac><challenge> - OnDropCorrect() " + id + " " + UNAME_AC);
        if(UNAME_AC != "") ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        if (uiHandHint) {
            UIViewsController.instance.HideHandHint();
            uiHandHint = false;
        }

        wordCount++;
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // Reaching the target plays the success clip and a congratulation, then restarts StartGame
        // after 3 s, which checks the win and advances the level.
        if (wordCount == level.timesToWin) {
            UIViewsController.instance.companionMsg.HideMessageNow();
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                ChallengeController.instance.GetAudioClipRandomCongratulation()
            });
            StartCoroutine(StartGame(3f));
        }
        else {
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
            });
        }
    }

    /// <summary>
    /// Reports the miss under the same key scheme. It plays the error clip and a try-again clip,
    /// and leaves wordCount and the board unchanged.
    /// </summary>
    public void OnDropWrong(string id) {
        SetACBySlug(id);
        Debug.Log("<ac><challenge> - OnDropWrong() " + id + " " + UNAME_AC);
        if (UNAME_AC != "") ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_wrong", "EN"),
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }
    /// <summary>
    /// Stops whatever sounds[0] is playing so that word names don't overlap, then plays the clip
    /// named by the word id.
    /// </summary>
    public void PlayWordAudio(string id) {
        sounds[0].Stop();
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }

    /// <summary>
    /// Looks up a clip named by the number as text, for example "3". It does not stop the current
    /// sound first.
    /// </summary>
    public void PlayBucketSound(int number) {
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(number.ToString()));
    }
}

/// <summary>
/// Pairs a word id with the number SetACBySlug appends to the report key.
/// </summary>
public class CountSyllable {
    public string id;
    public int count;
    public CountSyllable(string i, int c) {
        id = i;
        count = c;
    }
}
