/*
 * Runs a word-sound card challenge. Start picks a language, asset lookup paths, levels,
 * instruction keys, card counts and a pool of EG_BRBL candidates for the chosen slug, with some
 * candidates chosen at random. StartGame then runs as a coroutine for each round: it clears the
 * board, moves on to the next level when the current one is won, and lays out the cards for the
 * current level and round. It then speaks the instruction and each card name, and only after that
 * enables the cards. Card touches arrive in OnTouchCorrectCard or OnTouchIncorrectCard, which
 * report the result to ChallengeController and play feedback; a correct touch advances the round
 * and restarts StartGame after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Challenge_LIN_VIS_Select_Element_Group_1 : Challenge
{
    [Header("Challenge_LIN_VIS_Select_Element_Group_1")]
    public int currentLevel;
    /// <summary>
    /// Assigned in Awake, so it points at whichever instance awoke last.
    /// </summary>
    public static Challenge_LIN_VIS_Select_Element_Group_1 instance;
    /// <summary>
    /// Chooses the word pool, instruction keys and card counts in Start, and the suffix that
    /// SetACBySlug puts on the activity code.
    /// </summary>
    public ActivitySlug  slug;

    /// <summary>
    /// First candidate of the round, in shuffled order, whose localized name passes its search
    /// test; its target is spoken in the instruction and highlighted in the revealed word.
    /// ClearGame resets it to null.
    /// </summary>
    private EG_BRBL current;
    private int[] levelCardsAmount;
    private string[] instructionPerLevel;
    public GameObject cardPrefab;
    public Transform cardsContainer;
    public RectTransform word;
    public Text wordText;

    private GridLayoutGroup  m_glgOptions;
    ProceduralImageGroup     m_proceduralImageGroup;

    //Questions

    List<EG_BRBL> options = new List<EG_BRBL>();
    List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    /// <summary>
    /// Runs 1 to 2 within a level: a correct touch increments it and ClearGame wraps any value
    /// above 2 back to 1.
    /// </summary>
    private int round = 1;
    
    //Level Activity
    Level[] challengeLevels;
    Level level;
    VFS vfs;
    VFS soundsVfs;
    AudioPlayer m_audioPlayer;

    /// <summary>
    /// One sixth of the canvas width; the unit for the font, the word banner height, card cell size
    /// and banner width.
    /// </summary>
    float blockSize;

    /// <summary>
    /// Activity code sent with each answer, rebuilt on every touch from correctPartAC and
    /// lastPartAC.
    /// </summary>
    private string UNAME_AC = "";
    string correctOption = "";
    string correctPartAC = "";
    string lastPartAC = "";

    /// <summary>
    /// Goes from 0 to 1 when the first correct card is created and from 1 to 2 on the first correct
    /// touch, which hides the hand hint; it never goes back, so that happens once per challenge.
    /// </summary>
    int hint = 0;
    /// <summary>
    /// One candidate card: the level and round it belongs to, the asset word used for sprite and
    /// sound lookups, and the letter group to test. Whether the card is correct is not stored;
    /// StartGame works it out from the localized name.
    /// </summary>
    public class EG_BRBL
    {
        public int level;
        public int round;
        public string word;
        public string target;
        public SearchMode searchMode;

        /// <summary>
        /// Starts requires the lowercased localized name to begin with target; Contains accepts it
        /// anywhere.
        /// </summary>
        public enum SearchMode
        {
            Starts,
            Contains
        }

        public EG_BRBL(int _level, int _round, string _word, string _target, SearchMode _searchMode)
        {
            level = _level;
            round = _round;
            word = _word;
            target = _target;
            searchMode = _searchMode;
        }
    }

    public enum ActivitySlug
    {
        LIN_VIS_Select_Element_Group_1,
        LIN_VIS_Select_Element_Group_2
    }

    #region UNITY
    /// <summary>
    /// Runs before Start, so the grid and image group are cached before Start resizes them; an
    /// AudioPlayer is added only if the object has none.
    /// </summary>
    private void Awake()
    {
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();

        m_glgOptions           = cardsContainer.GetComponent<GridLayoutGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    // Use this for initialization
    private void Start()
    {
        // The language must be set before the lookup paths below, because every path embeds it in
        // upper case.
        DataController.lang = DataController.LANGUAGE.ES;
        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        

        // When an ABManager instance exists, both lookups read from root-relative locations with
        // useAB on; otherwise they use folder paths under AssetBundle built from the slug.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug.ToString() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug.ToString() + "/"
                                                      + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug.ToString() + "/"
                                                            + DataController.lang.ToString().ToUpper()
                                                            + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug.ToString() + "/"
                                                            + DataController.lang.ToString().ToUpper()
                                                            + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug.ToString() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
        }


        // Runs before widthCanvas is read further down for blockSize.
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        var auxRandom = 0;
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Select_Element_Group_1:
                // Each level is given to Level with a second value of 2, matching the two rounds
                // that ClearGame cycles through.
                challengeLevels = new Level[]
                {
                    new Level(1, 2),
                    new Level(2, 2),
                    new Level(3, 2),
                };

                instructionPerLevel = new string[]
                {
                    "companion_select_element_starts_group_consonantic",
                    "companion_select_element_starts_contains_consonantic",
                    "companion_select_element_starts_group_consonantic"
                };

                // Every (level, round) in this pool gets exactly four entries, so the card cap
                // keeps all of them and shuffling only changes their order.
                levelCardsAmount = new int[] {4, 4, 4};

                // Random.Range with ints returns 0 to 99, so the three branches below take 33, 33
                // and 34 of the 100 values.
                auxRandom = Random.Range(0, 100);
                options.Add(new EG_BRBL(1, 1, "tree", "br", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(1, 1, "stair", "br", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(1, 1, "tie", "br", EG_BRBL.SearchMode.Starts));

                if (auxRandom < 33)
                {
                    options.Add(new EG_BRBL(1, 1, "witch", "br", EG_BRBL.SearchMode.Starts));
                }
                else if (auxRandom >= 33 && auxRandom < 66)
                {
                    options.Add(new EG_BRBL(1, 1, "arm", "br", EG_BRBL.SearchMode.Starts));
                }
                else
                {
                    options.Add(new EG_BRBL(1, 1, "brazil", "br", EG_BRBL.SearchMode.Starts));
                }

                options.Add(new EG_BRBL(1, 2, "dragonfly", "bl", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(1, 2, "candle", "bl", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(1, 2, "broccoli", "bl", EG_BRBL.SearchMode.Starts));

                auxRandom = Random.Range(0, 100);
                // The first branch covers 0 to 50, 51 of the 100 values.
                if (auxRandom <= 50)
                {
                    options.Add(new EG_BRBL(1, 2, "blouse", "bl", EG_BRBL.SearchMode.Starts));
                }
                else
                {
                    options.Add(new EG_BRBL(1, 2, "block_sheets", "bl", EG_BRBL.SearchMode.Starts));
                }

                options.Add(new EG_BRBL(2, 1, "tree", "br", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 1, "elephant", "br", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 1, "whistle", "br", EG_BRBL.SearchMode.Contains));

                auxRandom = Random.Range(0, 100);

                if (auxRandom < 33)
                {
                    options.Add(new EG_BRBL(2, 1, "hat", "br", EG_BRBL.SearchMode.Contains));
                }
                else if (auxRandom >= 33 && auxRandom < 66)
                {
                    options.Add(new EG_BRBL(2, 1, "zebra", "br", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(2, 1, "sunshade_2", "br", EG_BRBL.SearchMode.Contains));
                }

                options.Add(new EG_BRBL(2, 2, "witch", "bl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 2, "broccoli", "bl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 2, "zebra", "bl", EG_BRBL.SearchMode.Contains));

                auxRandom = Random.Range(0, 100);
                if (auxRandom <= 50)
                {
                    options.Add(new EG_BRBL(2, 2, "wire", "bl", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(2, 2, "furniture", "bl", EG_BRBL.SearchMode.Contains));
                }

                // This random pick may put a Contains entry among the Starts entries of level 3,
                // round 1.
                auxRandom = Random.Range(0, 100);
                if (auxRandom < 33)
                {
                    options.Add(new EG_BRBL(3, 1, "white", "bl", EG_BRBL.SearchMode.Starts));
                }
                else if (auxRandom >= 33 && auxRandom < 66)
                {
                    options.Add(new EG_BRBL(3, 1, "town", "bl", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(3, 1, "raincoat", "bl", EG_BRBL.SearchMode.Contains));
                }

                options.Add(new EG_BRBL(3, 1, "book", "bl", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(3, 1, "broccoli", "bl", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(3, 1, "whistle", "bl", EG_BRBL.SearchMode.Starts));

                auxRandom = Random.Range(0, 100);
                if (auxRandom < 33)
                {
                    options.Add(new EG_BRBL(3, 2, "broccoli", "br", EG_BRBL.SearchMode.Starts));
                }
                else if (auxRandom >= 33 & auxRandom < 66)
                {
                    options.Add(new EG_BRBL(3, 2, "skewer", "br", EG_BRBL.SearchMode.Starts));
                }
                else
                {
                    options.Add(new EG_BRBL(3, 2, "compass", "br", EG_BRBL.SearchMode.Starts));
                }

                options.Add(new EG_BRBL(3, 2, "drum", "br", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(3, 2, "whistle", "br", EG_BRBL.SearchMode.Starts));
                options.Add(new EG_BRBL(3, 2, "notebook", "br", EG_BRBL.SearchMode.Starts));


                break;
            case ActivitySlug.LIN_VIS_Select_Element_Group_2:
                challengeLevels = new Level[]
                {
                    new Level(1, 2),
                    new Level(2, 2),
                    new Level(3, 2)
                };

                instructionPerLevel = new string[]
                {
                    "companion_select_element_writes_group_consonantic",
                    "companion_select_element_writes_group_consonantic",
                    "companion_select_word_writes_group_consonantic"
                };

                // Level 3 shows six cards, and each of its rounds below has six entries (five
                // fixed plus one random).
                levelCardsAmount = new int[]
                {
                    4
                    ,4
                    ,6
                };

                auxRandom = Random.Range(0, 100);
                options.Add(new EG_BRBL(1, 1, "motorcycle", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(1, 1, "killer_whale", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(1, 1, "camera", "cr", EG_BRBL.SearchMode.Contains));
                
                // Greater than 50 leaves 49 of the 100 values for the first branch.
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(1, 1, "crayon_s", "cr", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(1, 1, "cruise", "cr", EG_BRBL.SearchMode.Contains));
                }
                
                options.Add(new EG_BRBL(1, 2, "necklace", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(1, 2, "curtain", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(1, 2, "stair", "cl", EG_BRBL.SearchMode.Contains));
                
                auxRandom = Random.Range(0, 100);
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(1, 2, "nail_clavo", "cl", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(1, 2, "carnation", "cl", EG_BRBL.SearchMode.Contains));
                }

                options.Add(new EG_BRBL(2, 1, "motorcycle", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 1, "heart", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 1, "square", "cr", EG_BRBL.SearchMode.Contains));
                
                auxRandom = Random.Range(0, 100);
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(2, 1, "microphone", "cr", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(2, 1, "microbus", "cr", EG_BRBL.SearchMode.Contains));
                }

                options.Add(new EG_BRBL(2, 2, "microphone", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 2, "motorcycle", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(2, 2, "snail", "cl", EG_BRBL.SearchMode.Contains));
                
                auxRandom = Random.Range(0, 100);
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(2, 2, "eclipse", "cl", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(2, 2, "anchor", "cl", EG_BRBL.SearchMode.Contains));
                }
                
                options.Add(new EG_BRBL(3, 1, "cradle", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 1, "killer_whale", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 1, "notebook", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 1, "tie", "cr", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 1, "pig", "cr", EG_BRBL.SearchMode.Contains));
                
                auxRandom = Random.Range(0, 100);
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(3, 1, "microscope", "cr", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(3, 1, "acrobat", "cr", EG_BRBL.SearchMode.Contains));
                }
                
                options.Add(new EG_BRBL(3, 2, "snail", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 2, "cradle", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 2, "microscope", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 2, "killer_whale", "cl", EG_BRBL.SearchMode.Contains));
                options.Add(new EG_BRBL(3, 2, "microphone", "cl", EG_BRBL.SearchMode.Contains));
                
                auxRandom = Random.Range(0, 100);
                if (auxRandom > 50)
                {
                    options.Add(new EG_BRBL(3, 2, "eclipse", "cl", EG_BRBL.SearchMode.Contains));
                }
                else
                {
                    options.Add(new EG_BRBL(3, 2, "bicycle", "cl", EG_BRBL.SearchMode.Contains));
                }

        
                break;
        }




        // StartGame shuffles again each round, so this first shuffle only sets the initial order.
        MathUtils.Shuffle(options);


        // For example, a 1200-unit-wide canvas gives blockSize 200, font size 100 and a banner
        // 153.8 high.
        blockSize = widthCanvas/6f;
        wordText.fontSize = Mathf.RoundToInt(blockSize/2);
        word.sizeDelta    = new Vector2(0, blockSize/1.3f);

        m_proceduralImageGroup.Set(blockSize/24, blockSize/5f);
        m_proceduralImageGroup.Set(blockSize/24, blockSize/6f);

        

        // The word banner stays hidden until a correct touch fills it in.
        word.gameObject.SetActive(false);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        // Starts the level bar at index 0 with the level list; IncreaseLevelBar moves it on each
        // correct answer.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);


       
        // Uses the default 0.5 s delay for the first round.
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Prepares a fresh round: drops the card list, hides the banner, forgets current and wraps
    /// round after the second round of a level.
    /// </summary>
    void ClearGame()
    {
        cardsInGame = new List<ChallengeCard>();

        word.gameObject.SetActive(false);
        current = null;
        foreach (Transform item in cardsContainer)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old cards remain until
            // then.
            Destroy(item.gameObject);
        }

        

        if (round > 2)
        {
            round = 1;
        }
    }

    /// <summary>
    /// Runs each round; startDelay lets correct-answer feedback finish before the board is cleared.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Read before any level advance below, so CheckIfWin tests the level just played.
        level = challengeLevels[currentLevel];


        yield return new WaitForSeconds(startDelay);

        ClearGame();


        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel += 1;

            // Once every level is done, the finishChallenge check below stops the coroutine before
            // currentLevel, now equal to the array length, indexes levelCardsAmount or
            // instructionPerLevel.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            //// Mostramos explosión de estrellas al completar el nivel
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            // The grid is on only long enough to place the new cards; it is turned off again after
            // 0.1 s.
            m_glgOptions.enabled = true;

            MathUtils.Shuffle(options);
            foreach (var item in options)
            {
                // Picks only entries for the current level and round; levelCardsAmount caps how
                // many of them become cards.
                if (item.level == (currentLevel + 1) && item.round == round)
                {

                    if (cardsInGame.Count < levelCardsAmount[currentLevel])
                    {
                        bool show = false;
                        // The test runs on the lowercased localized name, not on the asset word,
                        // so the same word can be correct or wrong depending on the language text.
                        switch (item.searchMode)
                        {
                            case EG_BRBL.SearchMode.Starts:
                                show = DataController.instance.GetTextNameCharacter(item.word).ToLower().StartsWith(item.target);
                                break;

                            case EG_BRBL.SearchMode.Contains:
                                show = DataController.instance.GetTextNameCharacter(item.word).ToLower().Contains(item.target);
                                break;
                        }

                        // The first passing item becomes current. Building the instruction later
                        // needs at least one passing item per round.
                        if (show && current == null)
                        {
                            current = item;
                        }
                        
                        if (show)
                        {
                            // Both fields come from current, not from this item, so later matching
                            // items leave them unchanged.
                            correctPartAC = current.target;
                            correctOption = current.word;
                        }

                        string word = item.word;
                        Debug.Log("=== " + DataController.instance.GetTextNameCharacter(word));

                        // Sprite names add "_1" after removing "_cl". For example, "tree" becomes
                        // "tree_1" and "sunshade_2" becomes "sunshade_2_1", which the next line
                        // turns into "sunshade_1". "nail_clavo" is excluded because removing "_cl"
                        // would give "nailavo_1".
                        var name = word != "nail_clavo" ? (word.Replace("_cl", "")+"_1") : (word + "_1");
                        name = name == "sunshade_2_1" ? "sunshade_1" : name;
                        name = name == "microbus_1" ? "bus_1" : name;
                        name = name.Replace("microbus", "bus");
                        
                        var newOption = Instantiate(cardPrefab, cardsContainer).GetComponent<ChallengeCard>();
                        // Passes show as the card's correctness, with the sprite looked up by the
                        // mapped name and the raw word as its id.
                        newOption.Set(gameObject, word, vfs.Get<Sprite>(name), show, false, false);
                        if (newOption.IsCorrect() && hint == 0)
                        {
                            hint = 1;
                        }

                        // Cards stay untouchable until the instruction and every name have been
                        // played.
                        newOption.interaction = false;
                        Debug.Log(cardsInGame.Count+ "  =  " +levelCardsAmount[currentLevel]);
                        cardsInGame.Add(newOption);
                    }
                }
            }

            // Four cards get 2 × blockSize cells (400 for blockSize 200); the six-card level gets
            // 1.6 × blockSize (320).
            if (cardsInGame.Count == 4)
            {
                m_glgOptions.cellSize = new Vector2(blockSize*2.0f, blockSize*2.0f);
            }
            else
            {
                m_glgOptions.cellSize = new Vector2(blockSize*1.6f, blockSize*1.6f);
            }

            // Waits for the grid to position the cards, then disables it so those positions stay
            // fixed.
            yield return new WaitForSeconds(0.1f);
            m_glgOptions.enabled = false;

            var instructionKey = instructionPerLevel[currentLevel];

            // The spoken text ends with current's target, such as "br", and the audio plays the
            // instruction clip followed by a clip named after that target.
            var instruction = DataController.instance.GetTextActivities(instructionKey) +" "+current.target+ ".";
            var time = UIViewsController.instance.companionMsg.ShowMessageWithAudio(instruction, new AudioClip[]
            {
                soundsVfs.Get<AudioClip>(instructionKey),
                soundsVfs.Get<AudioClip>(current.target), 
            }
            ,false);

            // Waits for the length that ShowMessageWithAudio returns before reading card names.
            yield return new WaitForSeconds(time);

            foreach (var card in cardsInGame)
            {
                // Cards whose checkmark is already showing are skipped. Each other card is pinned
                // and its name clip is played, with a 0.2 s gap after it; a missing clip is
                // skipped without waiting.
                if (!card.checkmark.activeInHierarchy)
                {
                    card.Pin();
                    var uname = card.i18id;
                    AudioClip clip = soundsVfs.Get<AudioClip>(uname);
                    if (clip != null)
                    {
                        aEnv.PlayOneShot(clip);
                        yield return new WaitForSeconds(clip.length + 0.2f);
                    }

                }
            }


            // Touches are enabled only after all audio above has finished.
            foreach (var card in cardsInGame)
            {
                card.interaction = true;
            }
        }
    }



    #endregion
    /// <summary>
    /// Sets the last character of the activity code from the slug.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Select_Element_Group_1:
                lastPartAC = "1";
                break;
            case ActivitySlug.LIN_VIS_Select_Element_Group_2:
                lastPartAC = "2";
                break;

        }
    }

    //APP UTILITIES

    #region CALLBACKS ACTIONS CHALLENGES

    public void OnTouchCorrectCard(string id)
    {
        SetACBySlug();

        // For example, target "br" in the Group_1 slug gives "UAC_SEGBR1".
        UNAME_AC = "UAC_SEG" + correctPartAC.ToUpper() + lastPartAC;
 
        Debug.Log("<challenge> OnTouchCorrectCard() " + id +" "+UNAME_AC);
        ChallengeController.instance.SetOptionInCard(correctOption, true, UNAME_AC);


        // A correct touch ends the round, and ClearGame wraps the value after the second round.
        round++;

        // Locks every card so no further touch is counted during the 3 s before the next round.
        foreach (ChallengeCard card in cardsInGame)
        {
            card.interaction = false;
        }

        if (hint == 1)
        {
            hint = 2;
            UIViewsController.instance.HideHandHint();
        }

        var w = DataController.instance.GetTextNameCharacter(id);

        // Estimates the banner width as blockSize/5 plus blockSize/6 for each 'i' or 'I' and
        // blockSize/3 for each other character. For example, with blockSize 200, a four-letter
        // name with one 'i' gives 40 + 33.3 + 3 × 66.7 = 273.3.
        float calcWidth = blockSize / 5f;
        foreach (char direction in w.ToCharArray())
        {
            if (direction == 'i' || direction == 'I')
            {
                calcWidth += blockSize/6;
            }
            else
            {
                calcWidth += blockSize/3;
            }
        }
        
        // The name is lowercased and every occurrence of current's target is wrapped in a
        // rich-text colour tag, so the letter group shows in blue.
        w = w.ToLower().Replace(current.target, "<color=#4c91ff>" + current.target + "</color>");
        
        word.sizeDelta = new Vector2(calcWidth, word.sizeDelta.y);
        wordText.text = w;
        word.gameObject.SetActive(true);

        // Sound ids differ from card ids for these two words, so the names are remapped before the
        // clip lookup.
        id = id.Replace("frame", "frame_cuadro").Replace("motorcycle", "motorcycle_2");

        // Plays the success sound, then the card's name, then a random congratulation, with 0.1
        // passed as the gap.
        m_audioPlayer.PlaySequence(sounds[0],
                                   new[] 
                                   {
                                        GetAudioClip("Touch/card_success", "EN"), 
                                        soundsVfs.Get<AudioClip>(id),
                                        ChallengeController.instance.GetAudioClipRandomCongratulation()
                                   },0.1f);

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // The 3 s delay lets this feedback play before StartGame clears the board.
        StartCoroutine(StartGame(3f));
    }

    /// <summary>
    /// Reports a wrong answer with the same activity code and plays the wrong sound, the card's
    /// name and a try-again clip; round and card interaction stay as they are, so the player can
    /// keep choosing.
    /// </summary>
    public void OnTouchIncorrectCard(string id)
    {
        SetACBySlug();
        UNAME_AC = "UAC_SEG" + correctPartAC.ToUpper() + lastPartAC;
        Debug.Log("<challenge> OnTouchCorrectCard() " + id + " " + UNAME_AC);
        ChallengeController.instance.SetOptionInCard(correctOption, false, UNAME_AC);


        id = id.Replace("frame", "frame_cuadro").Replace("motorcycle", "motorcycle_2");
        m_audioPlayer.PlaySequence(sounds[0],
                                   new[]
                                   {
                                        GetAudioClip("Touch/card_wrong", "EN"),
                                        soundsVfs.Get<AudioClip>(id),
                                        ChallengeController.instance.GetAudioClipTryAgain()
                                   },0.1f);
    }

    #endregion
}
