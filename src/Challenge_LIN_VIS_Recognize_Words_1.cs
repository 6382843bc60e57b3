/*
 * Runs six variants of a word-recognition card game, chosen by the slug field, in which the child
 * picks pictures whose names start with, end with or contain a given letter or syllable. Start
 * sets up two asset lookups, fills the level table and a shuffled list of VowelWords sets for the
 * chosen variant, sizes the layout from the canvas width and launches the StartGame coroutine.
 * Each StartGame call checks whether the current level is won, takes one unpicked set for the
 * level, builds a card per word and marks each card correct by testing its name text against the
 * set's string. It then plays the instruction and the card names before enabling touch. Card
 * touches come back through the public handlers, which all end in OnTouchCorrectCard; it scores
 * the touch, plays feedback and then waits for another answer, replays the instruction or starts
 * the next round. ClearGame resets the counters, phase and card list each round, while hint and
 * currentLevel carry across rounds.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

/// <summary>
/// One component instance serves one variant, fixed by slug before Start; every per-variant choice
/// below compares activitySlug against the variant names as strings.
/// </summary>
public class Challenge_LIN_VIS_Recognize_Words_1: Challenge {
    [System.Serializable]
    public class VowelWords {
        /// <summary>
        /// STARTS is the default for both constructors; only variant 5 passes ENDS.
        /// </summary>
        public enum VowelEvaluateLocation { STARTS, ENDS };
        VowelEvaluateLocation evaluate;
        public int level;
        public string vowel;
        public string[] words;
        public string[] fill;
        public bool picked;

        /// <summary>
        /// Constructor for sets without fill words; fill stays null, and GetFills on such a set
        /// would throw when foreach reaches the null array. Words goes through MathUtils.Shuffle
        /// here, and the order that call leaves is the one GetWords walks.
        /// </summary>
        public VowelWords(int l, string v, string[] w, VowelEvaluateLocation e = VowelEvaluateLocation.STARTS) {
            level = l;
            vowel = v;
            words = w;
            MathUtils.Shuffle(words);
            picked = false;
            evaluate = e;
        }

        /// <summary>
        /// Used by variants 4 and 5, which deal both target words and fill words; both arrays go
        /// through MathUtils.Shuffle here, so every round dealt from this set sees the order fixed
        /// at construction.
        /// </summary>
        public VowelWords(int l, string v, string[] w, string[] fw, VowelEvaluateLocation e = VowelEvaluateLocation.STARTS) {
            level = l;
            vowel = v;
            words = w;
            fill = fw;
            MathUtils.Shuffle(words);
            MathUtils.Shuffle(fill);
            picked = false;
            evaluate = e;
        }

        /// <summary>
        /// Returns up to amount ids from the front of words: with amount 2 and four words it stops
        /// after the second. With fewer words than amount it returns them all, and since the count
        /// is checked only after an add, an amount of 0 or less also returns every word.
        /// </summary>
        public string[] GetWords(int amount) {
            List<string> retorno = new List<string>();
            foreach (string s in words) {
                retorno.Add(s);
                if (retorno.Count == amount) break;
            }
            return retorno.ToArray();
        }
        /// <summary>
        /// Same walk as GetWords over fill; for example, GetFills(4) on a nine-entry fill yields
        /// its first four entries.
        /// </summary>
        public string[] GetFills(int amount) {
            List<string> retorno = new List<string>();
            foreach (string s in fill) {
                retorno.Add(s);
                if (retorno.Count == amount) break;
            }
            return retorno.ToArray();
        }
    }

    /// <summary>
    /// Each member's ToString is the activitySlug string that Start and the handlers switch on, so
    /// renaming a member changes which branch runs.
    /// </summary>
    public enum challenges {
        LIN_VIS_Recognize_Words_1,
        LIN_VIS_Recognize_Words_2,
        LIN_VIS_Recognize_Words_3,
        LIN_VIS_Recognize_Words_4,
        LIN_VIS_Recognize_Words_5,
        LIN_VIS_Recognize_Words_6
    };

    [Header("====GAME===")]
    public GameObject cardPrefab;
    public Transform cardsContainer;
    public Transform obj3dContainer;
    public RectTransform word;
    public Text wordText;

    /// <summary>
    /// Level table for the chosen variant; currentLevel indexes it, and the same array goes to the
    /// level bar in Start.
    /// </summary>
    Level[] challengeLevels;
    Level level;
    public challenges slug = 0;
    string activitySlug;
    
    /// <summary>
    /// All sets for the variant, shuffled once in Start; StartGame consumes them by level and
    /// picked flag.
    /// </summary>
    List<VowelWords> words = new List<VowelWords>();
    /// <summary>
    /// Set of the round in progress, read by PlayInstruction and by the touch handlers.
    /// </summary>
    VowelWords current;
    List<VowelWords> fillWords = new List<VowelWords>();
    /// <summary>
    /// Cards of the current round; ClearGame replaces the list and destroys the card objects.
    /// </summary>
    List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    /// <summary>
    /// One sixth of the canvas width; the sizes set in Start, ShowText and OnFirstTouchCard all
    /// scale from it.
    /// </summary>
    float blockSize;

    /// <summary>
    /// Result key passed to SetOptionInCard, rebuilt on every scored touch from FIRST_PART_AC and
    /// the set's string.
    /// </summary>
    string UNAME_AC = "";

    string instructionId;
    string instructionText;
    AudioClip[] instructionAudios;

    SyllableController m_syllableController;
    GridLayoutGroup m_glgOptions;
    CanvasGroup m_canvasGroupOptions;
    ProceduralImageGroup m_proceduralImageGroup;
    /// <summary>
    /// Stays 0 until the first correct card is created, is 1 while the hand hint is pending, and
    /// becomes 2 after the first correct touch. ClearGame does not reset it, so hintTransform is
    /// only set in the first round.
    /// </summary>
    int hint = 0;

    /// <summary>
    /// vfs finds sprites and 3D objects, soundsVfs finds audio clips; both get their search
    /// locations in Start.
    /// </summary>
    VFS vfs;
    VFS soundsVfs;
    GameObject obj3d;

    /// <summary>
    /// 0-based index into challengeLevels; VowelWords.level is 1-based, so StartGame matches level
    /// == currentLevel + 1.
    /// </summary>
    int currentLevel;
    /// <summary>
    /// Correct touches in the current round for variants 4 and 5, which need two before advancing.
    /// </summary>
    int experienceInLevelCorrectCount;
    /// <summary>
    /// In OnTouchCorrectCard, phase 1 sends a correct touch to Again on the same board and phase 2
    /// starts the next round; StartGame sets it to 2 for every one of the six variant names.
    /// </summary>
    int phase = 1;

    /// <summary>
    /// Id of the last created card whose name passed the test, reported with every scored touch; in
    /// variants 4 and 5, where two cards pass, it holds whichever came later in cardWords.
    /// </summary>
    string correctOption;

    /// <summary>
    /// Caches components before Start and the handlers use them; cardsContainer must carry a
    /// GridLayoutGroup and a CanvasGroup.
    /// </summary>
    void Awake() {
        m_syllableController = GetComponent<SyllableController>();
        
        m_glgOptions = cardsContainer.GetComponent<GridLayoutGroup>();
        m_canvasGroupOptions = cardsContainer.GetComponent<CanvasGroup>();

        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    void Start () {
        // The enum member name becomes the slug string; for example,
        // challenges.LIN_VIS_Recognize_Words_3 gives the string matched by the third case below.
        activitySlug  = slug.ToString();
        Challenge.complexity = TypeComplexity.Moderate;

        vfs       = new VFS();
        soundsVfs = new VFS();

        // With an ABManager instance, locations under the upper-cased language folder and then the
        // root are added; otherwise local AssetBundle folders for objects, foods, names, phonetics
        // and this challenge are added, in this order.
        if (ABManager.GetInstance() != null) {
            vfs.useAB       = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Foods/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Alphabet Phonetics/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // The int overload of Random.Range returns 0 to 99, so a test of r < 50 chooses the first
        // of two word lists half the time; variant 2 redraws r before each such choice.
        float r = Random.Range(0, 100);

        switch (activitySlug) {
            case "LIN_VIS_Recognize_Words_1":
                instructionId = "companion_select_element_starts_with_vowel";

                // Five level entries here line up with the VowelWords levels 1 to 5 below.
                challengeLevels = new Level[] {
                    new Level(1, 1),
                    new Level(2, 1),
                    new Level(3, 1),
                    new Level(4, 1),
                    new Level(5, 1)
                };

                // Three alternative sets share level 1; each round picks one, and the shuffle at
                // the end of Start decides which comes first.
                words.Add(new VowelWords(1, "A", new string[] {"bee", "train", "caterpillar", "unicorn"}));
                words.Add(new VowelWords(1, "A", new string[] {"tree", "train", "caterpillar", "unicorn"}));
                words.Add(new VowelWords(1, "A", new string[] {"pin", "train", "caterpillar", "unicorn"}));

                words.Add(new VowelWords(2, "E", new string[] {"elephant", "tiger", "eraser", "dolphin"}));
                words.Add(new VowelWords(2, "E", new string[] {"school", "tiger", "eraser", "dolphin"}));

                words.Add(new VowelWords(3, "I", new string[] {"igloo", "caterpillar", "tomato", "pencil"}));
                words.Add(new VowelWords(3, "I", new string[] {"island", "caterpillar", "tomato", "pencil"}));
                words.Add(new VowelWords(3, "I", new string[] {"magnet", "caterpillar", "tomato", "pencil"}));

                words.Add(new VowelWords(4, "O", new string[] {"bear", "tree", "unicorn", "dove"}));
                words.Add(new VowelWords(4, "O", new string[] {"caterpillar", "tree", "unicorn", "dove"}));
                words.Add(new VowelWords(4, "O", new string[] {"wave", "tree", "unicorn", "dove"}));

                words.Add(new VowelWords(5, "U", new string[] {"unicorn", "guitar", "killer_whale", "eagle"}));
                words.Add(new VowelWords(5, "U", new string[] {"nail", "guitar", "killer_whale", "eagle"}));
                words.Add(new VowelWords(5, "U", new string[] {"grape", "guitar", "killer_whale", "eagle"}));
                
                break;
            case "LIN_VIS_Recognize_Words_2":
                instructionId = "companion_select_element_starts_with_syllable";

                challengeLevels = new Level[] {
                    new Level(1, 3),
                    new Level(2, 3),
                    new Level(2, 3)
                };

                r = Random.Range(0, 100);
                words.Add(new VowelWords(1, "CA", new string[] {"house", "cradle", "cup", "coconut", "cube", "koala"}));
                if (r < 50) words.Add(new VowelWords(1, "CU", new string[] {"house", "karate", "cup", "coconut", "cube", "colour"}));
                else words.Add(new VowelWords(1, "CU", new string[] {"house", "cradle", "cup", "coconut", "karate", "colour"}));
                words.Add(new VowelWords(1, "CO", new string[] {"house", "cradle", "cup", "coconut", "cube", "karate"}));

                r = Random.Range(0, 100);
                if (r < 50) words.Add(new VowelWords(2, "CA", new string[] {"strainer", "chain", "rocket", "coconut", "cupola", "karate"}));
                else words.Add(new VowelWords(2, "CA", new string[] {"camel", "coconut", "rocket", "strainer", "cupola", "karate"}));
                words.Add(new VowelWords(2, "CU", new string[] {"camel", "chain", "rocket", "strainer", "cupola", "padlock"}));
                r = Random.Range(0, 100);
                if (r < 50) words.Add(new VowelWords(2, "CO", new string[] {"camel", "chain", "padlock", "strainer", "cupola", "chameleon"}));
                else words.Add(new VowelWords(2, "CO", new string[] {"camel", "chain", "rocket", "padlock", "cupola", "chameleon"}));

                r = Random.Range(0, 100);
                if (r < 50) words.Add(new VowelWords(3, "CA", new string[] {"camera", "rabbit", "heart", "strainer", "spoon", "knife"}));
                else words.Add(new VowelWords(3, "CA", new string[] {"shrimp", "rabbit", "heart", "strainer", "spoon", "knife"}));

                r = Random.Range(0, 100);
                if (r < 50) words.Add(new VowelWords(3, "CU", new string[] {"camera", "rabbit", "heart", "strainer", "spoon", "chameleon"}));
                else words.Add(new VowelWords(3, "CU", new string[] {"shrimp", "rabbit", "heart", "strainer", "chameleon", "knife"}));

                r = Random.Range(0, 100);
                if (r < 50) words.Add(new VowelWords(3, "CO", new string[] {"camera", "camel", "heart", "shrimp", "spoon", "knife"}));
                else words.Add(new VowelWords(3, "CO", new string[] {"shrimp", "chain", "padlock", "strainer", "spoon", "knife"}));

                break;
            case "LIN_VIS_Recognize_Words_3":
                instructionId = "companion_select_image_starts_with_syllable";

                challengeLevels = new Level[] {
                    new Level(1, 1),
                    new Level(2, 1),
                    new Level(3, 1),
                    new Level(4, 1),
                    new Level(5, 1)
                };

                // Draws one of four complete PA/PE/PI/PO/PU blocks with equal chance, giving one
                // set per level for the five levels.
                int[] numbers = new int[] {0, 1, 2, 3};
                switch (numbers[Random.Range(0, numbers.Length)]) {
                    case 0:
                        words.Add(new VowelWords(1, "PA", new string[] {"straw", "pear", "dog", "smoking_pipe"}));
                        words.Add(new VowelWords(2, "PE", new string[] {"ball_pelota", "piranha", "duck", "dove"}));
                        words.Add(new VowelWords(3, "PI", new string[] {"piranha", "cougar", "umbrella", "chicken_cl"}));
                        words.Add(new VowelWords(4, "PO", new string[] {"tshirt", "weight", "duck", "fist"}));
                        words.Add(new VowelWords(5, "PU", new string[] {"cougar", "piranha", "pear", "duck"}));
                    break;
                    case 1:
                        words.Add(new VowelWords(1, "PA", new string[] {"umbrella", "pear", "dog", "smoking_pipe"}));
                        words.Add(new VowelWords(2, "PE", new string[] {"pear", "piranha", "duck", "dove"}));
                        words.Add(new VowelWords(3, "PI", new string[] {"pineapple", "cougar", "umbrella", "chicken_cl"}));
                        words.Add(new VowelWords(4, "PO", new string[] {"bean_s", "weight", "duck", "fist"}));
                        words.Add(new VowelWords(5, "PU", new string[] {"fist", "piranha", "pear", "duck"}));
                    break;
                    case 2:
                        words.Add(new VowelWords(1, "PA", new string[] {"shovel", "pear", "dog", "smoking_pipe"}));
                        words.Add(new VowelWords(2, "PE", new string[] {"weight", "piranha", "duck", "dove"}));
                        words.Add(new VowelWords(3, "PI", new string[] {"battery", "cougar", "umbrella", "chicken_cl"}));
                        words.Add(new VowelWords(4, "PO", new string[] {"grapefruit", "weight", "duck", "fist"}));
                        words.Add(new VowelWords(5, "PU", new string[] {"pudu", "piranha", "pear", "duck"}));
                    break;
                    case 3:
                        words.Add(new VowelWords(1, "PA", new string[] {"dove", "pear", "dog", "smoking_pipe"}));
                        words.Add(new VowelWords(2, "PE", new string[] {"dog", "piranha", "duck", "dove"}));
                        words.Add(new VowelWords(3, "PI", new string[] {"smoking_pipe", "cougar", "umbrella", "chicken_cl"}));
                        words.Add(new VowelWords(4, "PO", new string[] {"chicken_cl", "weight", "duck", "fist"}));
                        words.Add(new VowelWords(5, "PU", new string[] {"mashed_potatoes", "piranha", "pear", "duck"}));
                    break;
                }
                break;
            case "LIN_VIS_Recognize_Words_4":
                instructionId = "companion_select_both_elements_start_with";

                challengeLevels = new Level[] {
                    new Level(1, 1),
                    new Level(2, 1),
                    new Level(3, 1)
                };

                // Passing fw by name selects the constructor with fill words. The round deals two
                // of words and four of fill, and a card counts as correct by its name test, not by
                // which array it came from.
                words.Add(new VowelWords(1, "GA", new string[] {"chicken", "cookie", "gazelle"},
                                              fw: new string[] {"eraser", "worm", "tree", "apple"}));
                words.Add(new VowelWords(2, "GO", new string[] {"gorilla", "drop", "eraser"},
                                              fw: new string[] {"lemon", "fork", "house", "cat"}));
                words.Add(new VowelWords(3, "GU", new string[] {"worm", "glove_s"},
                                              fw: new string[] {"umbrella", "pear", "pinata", "lemon"}));
                break;
            case "LIN_VIS_Recognize_Words_5":
                instructionId = "companion_select_both_elements_ends_with";

                challengeLevels = new Level[] {
                    new Level(1, 1),
                    new Level(2, 1),
                    new Level(3, 1)
                };

                // ENDS is stored on the set, but the card test in StartGame is chosen from
                // activitySlug, which for this variant is EndsWith.
                words.Add(new VowelWords(1, "GA", new string[] {"turtle", "caterpillar", "lettuce"},
                                              new string[] {"castle", "piranha", "umbrella", "glove_s", "lemon", "cat", "house", "shoe", "fork"},
                                              VowelWords.VowelEvaluateLocation.ENDS));
                words.Add(new VowelWords(2, "GO", new string[] {"mushroom_cl", "juice"},
                                              new string[] {"castle", "piranha", "umbrella", "glove_s", "lemon", "cat", "house", "shoe", "fork"},
                                              VowelWords.VowelEvaluateLocation.ENDS));
                words.Add(new VowelWords(3, "GO", new string[] {"fire", "bat"},
                                              new string[] {"castle", "piranha", "umbrella", "glove_s", "lemon", "cat", "house", "shoe", "fork"},
                                              VowelWords.VowelEvaluateLocation.ENDS));
                break;
            case "LIN_VIS_Recognize_Words_6":
                instructionId = "companion_select_element_contains_syllable";

                challengeLevels = new Level[] {
                    new Level(1, 3),
                    new Level(2, 2),
                    new Level(3, 2)
                };

                // Here the test is > 50, which holds for 49 of the 100 possible draws, so the
                // first list is chosen slightly less than half the time.
                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(1, "GA", new string[] {"organ", "eraser", "camera", "camel", "coat", "jaguar"}));
                else words.Add(new VowelWords(1, "GA", new string[] {"eraser", "turtle", "camera", "camel", "coat", "jaguar"}));
                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(1, "GO", new string[] {"eraser", "turtle", "ant", "balloon", "book", "bottle"}));
                else words.Add(new VowelWords(1, "GO", new string[] {"turtle", "drop", "ant", "balloon", "book", "bottle"}));

                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(1, "GU", new string[] {"eraser", "worm", "brush", "tiger", "jupiter", "mouse"}));
                else words.Add(new VowelWords(1, "GU", new string[] {"needle", "eraser", "brush", "tiger", "jupiter", "mouse"}));

                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(2, "GUI", new string[] {"guitar", "cheese", "school", "gardener", "glove_s", "honey"}));
                else words.Add(new VowelWords(2, "GUI", new string[] {"cheese", "eagle", "school", "gardener", "glove_s", "honey"}));

                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(2, "GUE", new string[] {"eagle", "hose", "cheese", "coffee", "penguin", "iguana"}));
                else words.Add(new VowelWords(2, "GUE", new string[] {"lab_rod", "eagle", "cheese", "coffee", "penguin", "iguana"}));

                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(3, "GE", new string[] {"school", "genius", "candle", "candy", "caterpillar", "eagle"}));
                else words.Add(new VowelWords(3, "GE", new string[] {"twins", "school", "candle", "candy", "caterpillar", "eagle"}));

                if (Random.Range(0, 100) > 50) words.Add(new VowelWords(3, "GI", new string[] {"penguin", "sunflower", "cat", "flute", "giraffe", "nest"}));
                else words.Add(new VowelWords(3, "GI", new string[] {"magical", "penguin", "cat", "flute", "giraffe", "nest"}));

                break;
        }

        // Shuffling the whole list randomizes which same-level set StartGame picks first; levels
        // stay separate because picking filters by level.
        MathUtils.Shuffle(words);

        // Example: a 1200-wide canvas gives blockSize 200, font size 100, a label 153.8 high,
        // procedural image values 8.33 and 40, and 300 by 300 card cells.
        blockSize = widthCanvas / 6f;
        wordText.fontSize = Mathf.RoundToInt(blockSize / 2f);
        word.sizeDelta = new Vector2(0, blockSize / 1.3f);
        m_proceduralImageGroup.Set(blockSize / 24f, blockSize / 5f);
        m_glgOptions.cellSize = new Vector2(blockSize * 1.5f, blockSize * 1.5f);

        ChallengeController.instance.challengeInitiated = true;

        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        
        // The word label stays hidden until OnFirstTouchCard or ShowText fills it.
        word.gameObject.SetActive(false);

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Resets per-round state: counters, phase, card list, label and option visibility, and the
    /// card and 3D object children.
    /// </summary>
    void ClearGame() {
        experienceInLevelCorrectCount = 0;
        phase = 1;
        cardsInGame = new List<ChallengeCard>();
        word.gameObject.SetActive(false);
        m_canvasGroupOptions.alpha = 1;
        foreach(Transform t in cardsContainer) Destroy(t.gameObject);
        foreach(Transform t in obj3dContainer) Destroy(t.gameObject);
    }

    /// <summary>
    /// startDelay lets the caller's feedback audio or 3D animation finish before the board is
    /// cleared; the default of 0.5 s is used for the first round.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f) {
        // level is read before currentLevel can change below, so CheckIfWin tests the level just
        // played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // On a win the level advances and the completion view shows for timeShowLevelCompleted.
        // After the last entry, finishChallenge is set and no new board is dealt; otherwise the
        // next level's round is dealt in this same call.
        if (level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            if (currentLevel >= challengeLevels.Length) {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            // For slug _100 the set is taken by index from the shuffled list; the six enum
            // variants take the first unpicked set of the matching level instead.
            if (activitySlug == "LIN_VIS_Recognize_Words_100") {
                current = words[currentLevel];
            }
            else if (activitySlug.Equals("LIN_VIS_Recognize_Words_1") || activitySlug.Equals("LIN_VIS_Recognize_Words_2") || activitySlug.Equals("LIN_VIS_Recognize_Words_3") ||
                     activitySlug.Equals("LIN_VIS_Recognize_Words_4") || activitySlug.Equals("LIN_VIS_Recognize_Words_5") || activitySlug.Equals("LIN_VIS_Recognize_Words_6")) {
                phase = 2;
                // Marking picked before the round is played means each set is dealt at most once
                // by this loop; if no unpicked set of the level is left, current keeps the
                // previous round's set.
                foreach (VowelWords vw in words) {
                    if (vw.level == currentLevel + 1 && !vw.picked) {
                        vw.picked = true;
                        current = vw;
                        break;
                    }
                }
            }

            // The grid layout is on while cards are added and for 0.1 s after, and is then turned
            // off.
            m_glgOptions.enabled = true;

            Transform hintTransform = null;

            bool hasTheSameLetter = false;
            bool doubleTap = true;
            string currentID = "";
            // For variants 1, 2, 3 and 6 the cards are the set's words in their constructed order.
            string[] cardWords = current.words;

            if (activitySlug.Equals("LIN_VIS_Recognize_Words_4") || activitySlug.Equals("LIN_VIS_Recognize_Words_5")) {
                // Example: a GO set yields two of its words plus four fill ids, giving six cards,
                // reshuffled so the targets are not always first.
                cardWords = current.GetWords(2).Concat(current.GetFills(4)).ToArray();
                MathUtils.Shuffle(cardWords);
            }

            foreach (string id in cardWords) {
                // The test uses the name text for the id, passed through RemoveAccents and
                // upper-cased, never the id itself; a name text Cake becomes CAKE, which starts
                // with CA, ends with KE and contains AK.
                string preId = m_syllableController.RemoveAccents(DataController.instance.GetTextNameCharacter(id));
                hasTheSameLetter = false;

                // The comparison comes from activitySlug, not from the set's evaluate field:
                // EndsWith for variant 5, Contains for variant 6, StartsWith for the rest.
                if (activitySlug.Equals("LIN_VIS_Recognize_Words_5")) {
                    hasTheSameLetter = preId.ToUpper().EndsWith(current.vowel);
                }
                else if (activitySlug.Equals("LIN_VIS_Recognize_Words_6")) {
                    hasTheSameLetter = preId.ToUpper().Contains(current.vowel);
                }
                else {
                    hasTheSameLetter = preId.ToUpper().StartsWith(current.vowel);
                }
                currentID = id;

                if (hasTheSameLetter) {
                    correctOption = id;
                }
                doubleTap = true;
                // Variants 1 and 2 make single-tap cards, and CreateCard sets sendCard on those.
                if (activitySlug.Equals("LIN_VIS_Recognize_Words_1") || activitySlug.Equals("LIN_VIS_Recognize_Words_2")) {
                    doubleTap = false;
                }
                CreateCard(currentID, hasTheSameLetter, doubleTap, ref hintTransform);
            }

            // PlayInstruction returns the message duration, so the card names start after the
            // instruction.
            yield return new WaitForSeconds(0.1f);
            m_glgOptions.enabled = false;

            yield return new WaitForSeconds(PlayInstruction());

            // Reads each card's name aloud in turn, pinning it and waiting the clip length plus
            // 0.2 s; cards with an active checkmark are skipped, and a card with no clip is pinned
            // without waiting.
            foreach (ChallengeCard cc in cardsInGame) {
                if (!cc.checkmark.activeInHierarchy) {
                    cc.Pin();
                    AudioClip aC = soundsVfs.Get<AudioClip>(cc.i18id);
                    if (aC != null) {
                        aEnv.PlayOneShot(aC);
                        yield return new WaitForSeconds(aC.length + 0.2f);
                    }
                }
            }

            // hintTransform is only set in the round where hint was still 0, so the hand hint
            // appears once per component.
            if (hintTransform != null) UIViewsController.instance.ShowHandHint(hintTransform, hintTransform, 2, 25, true, UIViewsController.HHMode.CLICK);

            // Cards were created with interaction off and are enabled only here, after the
            // instruction and names have played.
            foreach (ChallengeCard cc in cardsInGame) cc.interaction = true;
        }
    }

    /// <summary>
    /// Builds one card under cardsContainer. The sprite name drops the _pelota and _cl tags, maps
    /// castle to palace and magical to magic, and appends _1; for example, ball_pelota looks up
    /// ball_1 and chicken_cl looks up chicken_1.
    /// </summary>
    void CreateCard(string wordId, bool isCorrect, bool doubleTapCard, ref Transform hintTransform) {
        ChallengeCard cardInGame = Instantiate(cardPrefab, cardsContainer).GetComponent<ChallengeCard>();
        cardInGame.Set(this.gameObject, wordId, vfs.Get<Sprite>(wordId.Replace("_pelota", "").Replace("_cl", "").Replace("castle", "palace").Replace("magical","magic") + "_1"), isCorrect, false, doubleTapCard);
        
        // Records the first correct card of the first round as the hint target; hint moves to 1,
        // so later cards and rounds leave hintTransform null.
        if (cardInGame.IsCorrect() && hint == 0) {
            hint = 1;
            hintTransform = cardInGame.transform;
        }

        cardInGame.interaction = false;
        if (!doubleTapCard) cardInGame.sendCard = true;

        cardsInGame.Add(cardInGame);
    }

    /// <summary>
    /// Sizes the label to the text: blockSize/5 plus blockSize/6 for each i and blockSize/3 for
    /// each other character. With blockSize 200, pin gives 40 + 66.7 + 33.3 + 66.7 = 206.7.
    /// </summary>
    void ShowText(string id) {
        string text = DataController.instance.GetTextNameCharacter(id);
        float size = blockSize / 5f;

        foreach (char c in text.ToCharArray()) {
            if (c == 'i' || c == 'I') size += blockSize / 6f;
            else size += blockSize / 3f;
        }
        word.sizeDelta = new Vector2(size, word.sizeDelta.y);
        wordText.text = text;
    }

    /// <summary>
    /// Builds the instruction from the activity text, a space, the set's string and a period, plays
    /// the clips for instructionId and for the string, and returns the playing time for callers to
    /// wait on. Invoke calls it by name, so the name must stay.
    /// </summary>
    float PlayInstruction() {
        instructionText = DataController.instance.GetTextActivities(instructionId) + " " + current.vowel  + ".";
        instructionAudios = new AudioClip[]{soundsVfs.Get<AudioClip>(instructionId), soundsVfs.Get<AudioClip>(current.vowel)};
        return UIViewsController.instance.companionMsg.ShowMessageWithAudio(instructionText, instructionAudios);
    }

    /// <summary>
    /// Replays the stored instruction, removes the 3D object, shows the options again and
    /// re-enables every card not yet done; Invoke reaches it from OnTouchCorrectCard when phase is
    /// 1.
    /// </summary>
    void Again() {
        UIViewsController.instance.companionMsg.ShowMessageWithAudio(instructionText, instructionAudios);
        foreach(Transform t in obj3dContainer) Destroy(t.gameObject);
        m_canvasGroupOptions.alpha = 1;
        foreach (ChallengeCard cc in cardsInGame) {
            if (!cc.IsDone()) cc.interaction = true;
        }
    }

    /// <summary>
    /// On the first touch of a card, other cards' tweens reset, and the label shows the card's
    /// name, or a syllable in some variants, with its audio.
    /// </summary>
    public void OnFirstTouchCard(ChallengeCard cc) {
        Debug.Log("<challenge> - OnFirstTouchCard() " + current.vowel + " " + cc.i18id);

        foreach (ChallengeCard cCard in cardsInGame) {
            if (cCard.i18id != cc.i18id) cCard.ResetTween();
        }

        string messageId = cc.i18id;
        string textToView = DataController.instance.GetTextNameCharacter(cc.i18id);

        // In variants 3 and 4 the first level shows and speaks only the first syllable; variant 5
        // always uses the last syllable, matching its ends-with test.
        if (activitySlug.Equals("LIN_VIS_Recognize_Words_3") || activitySlug.Equals("LIN_VIS_Recognize_Words_4")) {
            if (currentLevel == 0) {
                SylWord sylWord = new SylWord(0, cc.i18id);
                messageId = sylWord.GetFirstSyllable();
                textToView = messageId.ToUpper();
            }
        }

        if (activitySlug.Equals("LIN_VIS_Recognize_Words_5")) {
            SylWord sylWord = new SylWord(0, cc.i18id);
            messageId = sylWord.GetLastSyllable();
            textToView = messageId.ToUpper();
        }

        // The audio id follows messageId, so a syllable is spoken when one is shown.
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(messageId));

        // Same width rule as ShowText, applied to the text actually shown.
        float size = blockSize / 5f;
        foreach (char c in textToView.ToCharArray()) {
            if (c == 'i' || c == 'I') size += blockSize / 6f;
            else size += blockSize / 3f;
        }
        word.sizeDelta = new Vector2(size, word.sizeDelta.y);
        wordText.text = textToView;
        word.gameObject.SetActive(true);
    }

    /// <summary>
    /// Second touches share the scoring path; OnTouchCorrectCard decides by cc.IsCorrect, not by
    /// which handler was called.
    /// </summary>
    public void OnSecondTouchCard(ChallengeCard cc) {
        OnTouchCorrectCard(cc);
    }

    /// <summary>
    /// Incorrect touches also go through OnTouchCorrectCard, whose else branch handles them.
    /// </summary>
    public void OnTouchIncorrectCard(ChallengeCard cc) {
        OnTouchCorrectCard(cc);
    }

    /// <summary>
    /// Scores a touch. The result is reported for correctOption rather than the touched card, under
    /// a key such as UAC_RECW2 plus CA, which gives UAC_RECW2CA.
    /// </summary>
    public void OnTouchCorrectCard(ChallengeCard cc) {
        Debug.Log("<challenge> - OnSecondTouchCard() " + cc.i18id + " " + current.vowel + " " + cc.IsCorrect().ToString());

        SetACByCase();
        UNAME_AC = FIRST_PART_AC + current.vowel.ToUpper();

        if (cc.IsCorrect()) {
            ChallengeController.instance.SetOptionInCard(correctOption, true, UNAME_AC);

            // The first correct touch removes the hand hint for good by moving hint to 2.
            if (hint == 1) {
                hint = 2;
                UIViewsController.instance.HideHandHint();
            }

            UIViewsController.instance.companionMsg.HideMessageNow();

            // Variants 4 and 5 need two correct cards per round. The first correct touch replays
            // the instruction after the feedback audio; the second raises the level bar and starts
            // the next round once that audio ends.
            if (activitySlug.Equals("LIN_VIS_Recognize_Words_4") || activitySlug.Equals("LIN_VIS_Recognize_Words_5")) {
                experienceInLevelCorrectCount++;
                float tS = m_syllableController.PlayAudioSecuence(new AudioClip[] {GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(cc.i18id), ChallengeController.instance.GetAudioClipRandomCongratulation()});
                cc.AnimateCorrect();
                ShowText(cc.i18id);
                if (experienceInLevelCorrectCount == 2) {
                    ChallengeController.instance.leverBar.IncreaseLevelBar();
                    StartCoroutine(StartGame(tS + 0.5f));
                }
                else {
                    Invoke("PlayInstruction", tS + 0.5f);
                }
                return;
            }

            // Other variants end the round on one correct touch: options are hidden, touch is
            // disabled, and the card's 3D object is created with the same name mapping as the
            // sprite, minus the _1 suffix.
            m_canvasGroupOptions.alpha = 0;
            foreach (ChallengeCard cCard in cardsInGame) cCard.interaction = false;
            cc.AnimateCorrect();

            obj3d = CreateExperience(cc.i18id.Replace("_pelota", "").Replace("castle", "palace").Replace("_cl", "").Replace("magical","magic"), vfs, obj3dContainer);
            // The 3D animation time plus 2 s is the wait before Again or the next StartGame.
            float timeToExerise = AnimateExperience(obj3d, 0) + 2;

            // Variants 3 and 6 also show and speak the card's name between the success sound and
            // the congratulation.
            if (activitySlug.Equals("LIN_VIS_Recognize_Words_3") || activitySlug.Equals("LIN_VIS_Recognize_Words_6")) {
                ShowText(cc.i18id);
                m_syllableController.PlayAudioSecuence(new AudioClip[] {GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(cc.i18id), ChallengeController.instance.GetAudioClipRandomCongratulation()});
            }
            else {
                m_syllableController.PlayAudioSecuence(new AudioClip[] {GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation()});
            }

            ChallengeController.instance.leverBar.IncreaseLevelBar();
            if (phase == 1) {
                phase = 2;
                Invoke("Again", timeToExerise);
            }
            else {
                StartCoroutine(StartGame(timeToExerise));
            }
        }
        else {
            // A wrong touch reports failure for correctOption, then replays the instruction once
            // the wrong sound and the try-again clip finish.
            ChallengeController.instance.SetOptionInCard(correctOption, false, UNAME_AC);
            cc.AnimateIncorrect();
            float tT = m_syllableController.PlayAudioSecuence(new AudioClip[] {GetAudioClip("Touch/card_wrong"), soundsVfs.Get<AudioClip>("companion_oh_try_again")});
            Invoke("PlayInstruction", tT);
        }
    }

    /// <summary>
    /// Prefix of the result key, one per variant; an unrecognized slug leaves its last value, which
    /// is initially empty.
    /// </summary>
    string FIRST_PART_AC = "";
    /// <summary>
    /// Called before each scored touch so that UNAME_AC uses the current variant's prefix.
    /// </summary>
    public void SetACByCase() {
        switch (activitySlug) {
            case "LIN_VIS_Recognize_Words_1":
                FIRST_PART_AC = "UAC_RECW1";
                break;
            case "LIN_VIS_Recognize_Words_2":
                FIRST_PART_AC = "UAC_RECW2";
                break;
            case "LIN_VIS_Recognize_Words_3":
                FIRST_PART_AC = "UAC_RECW3";
                break;
            case "LIN_VIS_Recognize_Words_4":
                FIRST_PART_AC = "UAC_RECW4";
                break;
            case "LIN_VIS_Recognize_Words_5":
                FIRST_PART_AC = "UAC_RECW5";
                break;
            case "LIN_VIS_Recognize_Words_6":
                FIRST_PART_AC = "UAC_RECW6";
                break;
        }
        Debug.Log("<challenge> SetACByCase() " + activitySlug + " " + FIRST_PART_AC);
    }
}
