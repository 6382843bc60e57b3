/*
 * Runs a syllable-matching round game. The child sees one syllable of a target word, spelled as
 * coloured letters, and touches the picture card of the word that holds that syllable.
 * syllableLocation decides whether that is the initial, medial or final syllable. Start builds the
 * asset lookup paths, fills the level tables and word lists for the active activity slug, then
 * launches the StartGame coroutine. Each StartGame pass checks for a level win, picks an unused
 * target word, adds distractor cards up to the level's option count, lays out the grid, plays the
 * audio and then enables touch. The card callbacks OnTouchCorrectCard and OnTouchIncorrectCard
 * record the answer, and a correct answer starts the next pass, so currentLevel, currentWord, the
 * picked flags and the history lists carry over from round to round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using NorriRex;

/// <summary>
/// Game state is shared through the static instance set in Awake, and through the fields below,
/// which every StartGame pass reads and updates.
/// </summary>
public class Challenge_LIN_VIS_Positions_Syllable_1 : Challenge {

	// *****************************************************************
	//
	//	*** GAME ***
	//
	// *****************************************************************

    [Header("=== GAME ===")]
    private string UNAME_AC = "";

	//*========================== Dependencies =========================
	// UI Dependencies
	public static Challenge_LIN_VIS_Positions_Syllable_1 instance;
    /// <summary>
    /// Font passed only when building letters for the initial syllable; medial and final letters
    /// are built without it.
    /// </summary>
    public Font altFont;
    /// <summary>
    /// Parent of the syllable display. It is hidden at the start of each round, given a computed
    /// scale, and pulsed by PlaySyllableSound from that scale.
    /// </summary>
    public RectTransform rectAllWordContainer;
    public RectTransform rectWordContainerBG;
    /// <summary>
    /// Holds the letter objects for the shown syllable; its width is reset each round from the sum
    /// of the letter sizes.
    /// </summary>
    public RectTransform rectWordContainer;
    /// <summary>
    /// Parent of the answer cards; Awake takes its GridLayoutGroup and CanvasGroup, so both
    /// components must be on this object.
    /// </summary>
    public RectTransform rectOptionsContainer;
	/// <summary>
	/// Grid that places the cards. StartGame turns it off after half a second so manual position
	/// changes are not overwritten.
	/// </summary>
	private GridLayoutGroup m_gridLayoutGroup;
	/// <summary>
	/// Alpha of the cards container: ClearGame sets it to 0 and StartGame fades it back to 1.
	/// </summary>
	private CanvasGroup m_canvasGroup;

    public GameObject letterPrefab;

	public GameObject cardPrefab;

    /// <summary>
    /// Its sprite is chosen per syllable location in Start, and it bounces on a correct answer; its
    /// parent is hidden in IsFSC45 mode.
    /// </summary>
    public Image wormObject;
    public Image wormStick;

    /// <summary>
    /// Component on the same GameObject that supplies shuffling, sequential letter colours and
    /// queued audio playback.
    /// </summary>
    private SyllableController m_syllableController;

	//*========================== Instance Variables =======================
	//Game variables
	private Level[] challengeLevels;
	/// <summary>
	/// Number of cards shown per round, indexed by currentLevel in parallel with challengeLevels;
	/// for example {2,4,6} gives one target plus 1, 3 or 5 distractors.
	/// </summary>
	private int[] challengeLevelsOptions;
	private Level level;

    /// <summary>
    /// Target-word candidates. Each SylWord's level is 1-based and is matched against currentLevel
    /// + 1.
    /// </summary>
    private List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Distractor candidates for the current level. Each one gets its picked flag set once it is
    /// used, and no shown code clears it, so a distractor appears at most once per run.
    /// </summary>
    private List<SylWord> wordsFill = new List<SylWord>();
    /// <summary>
    /// Ids of every target already shown; a word whose id is here is never picked again as a
    /// target, whatever its level.
    /// </summary>
    private List<string> wordsHistory = new List<string>();
    /// <summary>
    /// Uppercased syllables already shown in medial and final mode; cleared on each level win, so
    /// the no-repeat check only spans one level.
    /// </summary>
    private List<string> syllablesHistory = new List<string>();
    /// <summary>
    /// Cards of the current round, rebuilt in StartGame and used to pin cards, play their names and
    /// toggle interaction.
    /// </summary>
    private List<ChallengeCard> cardsInGame;
    /// <summary>
    /// Every letter object created for displayed syllables is appended here.
    /// </summary>
    private List<Count_Syllables_Letter> currentSylInGame = new List<Count_Syllables_Letter>();

    /// <summary>
    /// Target of the current round; set in StartGame and read by the touch callbacks and by
    /// PlaySyllableSound.
    /// </summary>
    private SylWord currentWord;

    /// <summary>
    /// Pool for the initial _2 activity. GetUniqueOptionFromPool removes each draw, so no target
    /// repeats. Awake adds one more region-specific word, giving 13 entries for the 12 draws Start
    /// makes (2+3+3+4).
    /// </summary>
    private List<string> poolInitial_2 = new List<string>{
        "dog",
        "pear",
        "butterfly",
        "raccoon",
        "lemon",
        "book",
        "dragonfly",
        "radio",
        "frog",
        "mouse",
        "branch",
        "dove",
    };

    /// <summary>
    /// Pool for the medial _2 activity. After Awake adds one word it has 10 entries, which covers
    /// the 9 draws Start makes (3 per level).
    /// </summary>
    private List<string> poolMedial_2 = new List<string>{
        "tomato",
        "camera",
        "hammock",
        "rabbit",
        "planet",
        "fork",
        "whale",
        "cookie",
        "bill",
    };

    //Generate dependencies
    private VFS vfs;
    /// <summary>
    /// Lookup for instruction clips, teacher syllable clips and feedback sounds.
    /// </summary>
    private VFS soundsVfs;
    /// <summary>
    /// Lookup for the spoken name of each object card.
    /// </summary>
    private VFS experiencesVfs;

    /// <summary>
    /// Static, so a value set elsewhere or left from an earlier instance survives. When it is
    /// empty, Start fills in a default for the current location, and it selects which word set is
    /// loaded.
    /// </summary>
    public static string activitySlug = "";

    /// <summary>
    /// Which syllable of the target word is shown. The enum name is also used in asset paths and
    /// text keys.
    /// </summary>
    public enum SYLLABLE_LOCATION {
        initial,
        medial,
        final
    };

	/// <summary>
	/// Drives the asset folders, the word set, the target-picking rule, which syllable is
	/// displayed, the worm sprite and the audio variant.
	/// </summary>
	public SYLLABLE_LOCATION syllableLocation = SYLLABLE_LOCATION.initial;

    /// <summary>
    /// Base scale for the pulse in PlaySyllableSound. It is assigned from a Vector3, and the
    /// implicit conversion keeps only x and y.
    /// </summary>
    private Vector2 rectAllWordContainerInitialScale;


	//*========================== Private
	private int currentLevel = 0;
	/// <summary>
	/// Card edge length in canvas units, capped at 100 each time it is computed.
	/// </summary>
	private float cardRatio;
	/// <summary>
	/// Width band used for card sizing: 60% of the canvas width on tablets, 75% otherwise.
	/// </summary>
	private float sizeWidth;

	/// <summary>
	/// Unity calls Awake before Start, so the region-specific words added here are already in the
	/// pools when Start draws from them.
	/// </summary>
	private void Awake(){

        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        m_gridLayoutGroup = rectOptionsContainer.GetComponent<GridLayoutGroup>();
        m_canvasGroup = rectOptionsContainer.GetComponent<CanvasGroup>();

        // Each region adds exactly one word to each pool, so both branches leave the pool sizes
        // the same.
        if (DataController.instance.FromChile()) {
            poolMedial_2.Add("ball_pelota");
            poolInitial_2.Add("peanut");

        }

        else {
            poolMedial_2.Add("dove");
            poolInitial_2.Add("hand");
        }

	}

	/// <summary>
	/// Sets up asset paths and word data for the chosen location and slug, configures the UI, and
	/// starts the first round.
	/// </summary>
	void Start(){
        
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        experiencesVfs = new VFS();

        // When an ABManager exists, lookups use asset-bundle paths keyed by the uppercased
        // language code. Otherwise they use local AssetBundle/ folders.
        if(ABManager.GetInstance() != null){
            vfs.useAB = true;
            soundsVfs.useAB = true;
            experiencesVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            experiencesVfs.AddLocation("/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            experiencesVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else{
            vfs.AddLocation("AssetBundle/Objects Cards/");
            // The enum's ToString is lowercase, so initial mode yields
            // "AssetBundle/Challenges/LIN_VIS_initial_Syllable_1/" here.
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_" + syllableLocation.ToString() + "_Syllable_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_" + syllableLocation.ToString() + "_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_" + syllableLocation.ToString() + "_Syllable_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_" + syllableLocation.ToString() + "_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");

            experiencesVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

		// Called before any code below reads widthCanvas or heightCanvas.
		GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

		ChallengeController.instance.challengeInitiated = true;
				
		ChallengeController.instance.PlayTimer();
        
        // Index for the worm texture: 1 for initial, 2 for medial, 3 for final; it is used in
        // "textures/worm_" + index.
        int wormSprite = 0;

        switch(syllableLocation){

            case SYLLABLE_LOCATION.initial:
                
                // An empty slug defaults to the _1 set for initial, so the _2 branch only runs
                // when the slug was set beforehand.
                if (activitySlug == "")
                    activitySlug = "LIN_VIS_Initial_Syllable_1";

                if(activitySlug == "LIN_VIS_Initial_Syllable_2"){

                    UNAME_AC = "UAC_RSIPC2";

                    // Four levels. The option counts 2, 4, 6 and 6 mean 1, 3, 5 and 5 distractors
                    // per round.
                    challengeLevels = new Level[]{new Level(1,2), new Level(2,3), new Level(3,3), new Level(3,3)};
                    challengeLevelsOptions = new int[]{2,4,6,6};

                    // The first constructor argument is the 1-based level. Targets here are random
                    // draws from poolInitial_2, so each run gets a different, non-repeating set.
                    words.Add(new SylWord(1, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(1, GetUniqueOptionFromPool(poolInitial_2), true));

                    wordsFill.Add(new SylWord(1, "flower",true));
                    wordsFill.Add(new SylWord(1, "clock",true));
                    wordsFill.Add(new SylWord(1, "trumpet",true));
                    wordsFill.Add(new SylWord(1, "dolphin",true));

                    words.Add(new SylWord(2, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(2, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(2, GetUniqueOptionFromPool(poolInitial_2), true));

                    wordsFill.Add(new SylWord(2, "chocolate",true));
                    wordsFill.Add(new SylWord(2, "island",true));
                    wordsFill.Add(new SylWord(2, "rocket",true));
                    wordsFill.Add(new SylWord(2, "volcano",true));
                    wordsFill.Add(new SylWord(2, "monkey",true));
                    wordsFill.Add(new SylWord(2, "bat",true));
                    wordsFill.Add(new SylWord(2, "camel",true));
                    wordsFill.Add(new SylWord(2, "piranha",true));
                    wordsFill.Add(new SylWord(2, "tomato",true));
                    wordsFill.Add(new SylWord(2, "rabbit",true));
                    wordsFill.Add(new SylWord(2, "sun",true));
                    wordsFill.Add(new SylWord(2, "calculator",true));
                    wordsFill.Add(new SylWord(2, "dolphin",true));


                    words.Add(new SylWord(3, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(3, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(3, GetUniqueOptionFromPool(poolInitial_2), true));

                    wordsFill.Add(new SylWord(3, "hippopotamus",true));
                    wordsFill.Add(new SylWord(3, "nest",true));
                    wordsFill.Add(new SylWord(3, "planet",true));
                    wordsFill.Add(new SylWord(3, "dinosaur",true));
                    wordsFill.Add(new SylWord(3, "bear",true));
                    wordsFill.Add(new SylWord(3, "yeti",true));
                    wordsFill.Add(new SylWord(3, "penguin",true));
                    wordsFill.Add(new SylWord(3, "horse",true));
                    
                    wordsFill.Add(new SylWord(3, "harp",true));
                    wordsFill.Add(new SylWord(3, "drum",true));
                    wordsFill.Add(new SylWord(3, "fiddle",true));
                    wordsFill.Add(new SylWord(3, "microphone",true));
                    wordsFill.Add(new SylWord(3, "microscope",true));

                    wordsFill.Add(new SylWord(3, "clock",true));
                    wordsFill.Add(new SylWord(3, "dolphin",true));


                    words.Add(new SylWord(4, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(4, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(4, GetUniqueOptionFromPool(poolInitial_2), true));
                    words.Add(new SylWord(4, GetUniqueOptionFromPool(poolInitial_2), true));

                    wordsFill.Add(new SylWord(4, "guitar",true)); 
                    wordsFill.Add(new SylWord(4, "octopus",true));
                    wordsFill.Add(new SylWord(4, "cow",true));
                    wordsFill.Add(new SylWord(4, "crab",true));
                    wordsFill.Add(new SylWord(4, "shark",true));
                    wordsFill.Add(new SylWord(4, "hammock",true));
                    wordsFill.Add(new SylWord(4, "fork",true));
                    wordsFill.Add(new SylWord(4, "whale",true));
                    wordsFill.Add(new SylWord(4, "cookie",true));
                    wordsFill.Add(new SylWord(4, "bill",true));
                    wordsFill.Add(new SylWord(4, "cheese",true));
                    wordsFill.Add(new SylWord(4, "salt",true));
                    wordsFill.Add(new SylWord(4, "lettuce",true));
                    wordsFill.Add(new SylWord(4, "triangle",true));
                    wordsFill.Add(new SylWord(4, "crocodile",true));
                    wordsFill.Add(new SylWord(4, "chicken",true));
                    wordsFill.Add(new SylWord(4, "honey",true));
                    wordsFill.Add(new SylWord(4, "whistle",true));
                    wordsFill.Add(new SylWord(4, "candy",true));
                    wordsFill.Add(new SylWord(4, "fish",true));
                    wordsFill.Add(new SylWord(4, "sheep",true));
                    wordsFill.Add(new SylWord(4, "ring",true));
                    wordsFill.Add(new SylWord(4, "oyster",true));
                    wordsFill.Add(new SylWord(4, "scarecrow",true));
                    wordsFill.Add(new SylWord(4, "nail",true));
                    wordsFill.Add(new SylWord(4, "caterpillar",true));
                    wordsFill.Add(new SylWord(4, "wave",true));
                    wordsFill.Add(new SylWord(4, "airplane",true));
                    wordsFill.Add(new SylWord(4, "carrot",true));
                    
                    // Region decides the last two level-4 distractors.
                    if (DataController.instance.FromChile()) {
                        wordsFill.Add(new SylWord(4, "car",true)); 
                        wordsFill.Add(new SylWord(4, "avocado",true)); 
                    }
                    
                    else{ 
                        wordsFill.Add(new SylWord(4, "cup",true)); 
                        wordsFill.Add(new SylWord(4, "shovel",true)); 
                    }

                }

                else if(activitySlug == "LIN_VIS_Initial_Syllable_1") {

                // Three levels with 2, 4 and 6 cards. The targets are fixed words instead of pool
                // draws.
                UNAME_AC = "UAC_RSIPC1";

                challengeLevels = new Level[]{new Level(1,2), new Level(2,2), new Level(3,2)};
                challengeLevelsOptions = new int[]{2,4,6};
                
                words.Add(new SylWord(1, "bull",true));
                words.Add(new SylWord(1, "pineapple",true));

                wordsFill.Add(new SylWord(1, "flower",true));
                wordsFill.Add(new SylWord(1, "clock",true));
                wordsFill.Add(new SylWord(1, "trumpet",true));
                wordsFill.Add(new SylWord(1, "dolphin",true));
                wordsFill.Add(new SylWord(1, "butterfly",true));
                wordsFill.Add(new SylWord(1, "spider",true));

                words.Add(new SylWord(2, "camel",true));
                words.Add(new SylWord(2, "piranha",true));
                words.Add(new SylWord(2, "tomato",true));

                wordsFill.Add(new SylWord(2, "chocolate",true));
                wordsFill.Add(new SylWord(2, "island",true));
                wordsFill.Add(new SylWord(2, "rocket",true));
                wordsFill.Add(new SylWord(2, "volcano",true));
                wordsFill.Add(new SylWord(2, "monkey",true));
                wordsFill.Add(new SylWord(2, "bat",true));

                words.Add(new SylWord(3, "horse",true));
                words.Add(new SylWord(3, "tomato",true));

                // Random.Range with ints excludes 100, so values 51 to 99 (49 of 100) choose
                // microphone and 0 to 50 (51 of 100) choose microscope.
                if(Random.Range(0, 100) > 50)
                    words.Add(new SylWord(3, "microphone",true));
                else
                    words.Add(new SylWord(3, "microscope",true));

                wordsFill.Add(new SylWord(3, "hippopotamus",true));
                wordsFill.Add(new SylWord(3, "nest",true));
                wordsFill.Add(new SylWord(3, "planet",true));
                wordsFill.Add(new SylWord(3, "dinosaur",true));
                wordsFill.Add(new SylWord(3, "bear",true));
                wordsFill.Add(new SylWord(3, "yeti",true));
                wordsFill.Add(new SylWord(3, "penguin",true));
                wordsFill.Add(new SylWord(3, "rabbit",true));
                wordsFill.Add(new SylWord(3, "sun",true));
                wordsFill.Add(new SylWord(3, "calculator",true));

                }

                // Set after both slug branches, so any initial slug gets worm_1.
                wormSprite = 1;
                
                break;
            
            case SYLLABLE_LOCATION.medial:
                
                // The medial default is the _2 set, unlike initial and final, whose defaults are
                // the _1 sets.
                if (activitySlug == "")
                    activitySlug = "LIN_VIS_Medial_Syllable_2";

                // Both medial sets share this three-level table; only the option counts and words
                // differ.
                challengeLevels = new Level[]{new Level(1,2), new Level(2,2), new Level(3,2)};

                if(activitySlug == "LIN_VIS_Medial_Syllable_2"){
                
                UNAME_AC = "UAC_RSMP2";
                    
                // Three cards in levels 1 and 2 and four in level 3, so the layout uses the
                // 2-column branch for every round.
                challengeLevelsOptions = new int[]{3,3,4};
                    
                // Three pool draws per level, nine in total, which a 10-word pool always covers.
                words.Add(new SylWord(1, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(1, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(1, GetUniqueOptionFromPool(poolMedial_2), true));

                wordsFill.Add(new SylWord(1, "ant",true));
                wordsFill.Add(new SylWord(1, "chain",true));
                wordsFill.Add(new SylWord(1, "trumpet",true));
                wordsFill.Add(new SylWord(1, "bee",true));
                wordsFill.Add(new SylWord(1, "bottle",true));


                words.Add(new SylWord(2, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(2, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(2, GetUniqueOptionFromPool(poolMedial_2), true));
                
                wordsFill.Add(new SylWord(2, "dining_room",true));
                wordsFill.Add(new SylWord(2, "camel",true));
                wordsFill.Add(new SylWord(2, "chain",true));
                wordsFill.Add(new SylWord(2, "broccoli",true));
                wordsFill.Add(new SylWord(2, "crab",true));
                wordsFill.Add(new SylWord(2, "curtain",true));

                words.Add(new SylWord(3, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(3, GetUniqueOptionFromPool(poolMedial_2), true));
                words.Add(new SylWord(3, GetUniqueOptionFromPool(poolMedial_2), true));
                
                wordsFill.Add(new SylWord(3, "broccoli",true));
                wordsFill.Add(new SylWord(3, "door_knob",true));
                wordsFill.Add(new SylWord(3, "dove",true));
                wordsFill.Add(new SylWord(3, "sheep",true));
                wordsFill.Add(new SylWord(3, "flock",true));
                wordsFill.Add(new SylWord(3, "gazelle",true));
                wordsFill.Add(new SylWord(3, "ghost",true));
                wordsFill.Add(new SylWord(3, "giraffe",true));
                wordsFill.Add(new SylWord(3, "gorilla",true));
                wordsFill.Add(new SylWord(3, "guitar",true));
                wordsFill.Add(new SylWord(3, "hat",true));

                // Region decides three extra level-3 distractors.
                if (DataController.instance.FromChile()) {
                    wordsFill.Add(new SylWord(3, "bedside_table",true)); 
                    wordsFill.Add(new SylWord(3, "cassata",true));
                    wordsFill.Add(new SylWord(3, "banana",true));
                }
                
                else{ 
                    wordsFill.Add(new SylWord(3, "ice_cream",true)); 
                    wordsFill.Add(new SylWord(3, "worm",true)); 
                    wordsFill.Add(new SylWord(3, "guitar",true));
                }
                
                }

                else if(activitySlug == "LIN_VIS_Medial_Syllable_1"){

                UNAME_AC = "UAC_RSMP1";

                // Medial _1 shows 2, 3 and then 4 cards.
                challengeLevelsOptions = new int[]{2,3,4};
                    
                words.Add(new SylWord(1, "horse",true));
                words.Add(new SylWord(1, "dove",true));

                wordsFill.Add(new SylWord(1, "trumpet",true));
                wordsFill.Add(new SylWord(1, "penguin",true));
                wordsFill.Add(new SylWord(1, "rocket",true));
                wordsFill.Add(new SylWord(1, "piranha",true));
                wordsFill.Add(new SylWord(1, "tomato",true));
                wordsFill.Add(new SylWord(1, "camel",true));

                words.Add(new SylWord(2, "tambourine",true));
                words.Add(new SylWord(2, "whistle",true));

                wordsFill.Add(new SylWord(2, "sheep",true));
                wordsFill.Add(new SylWord(2, "fork",true));
                wordsFill.Add(new SylWord(2, "gazelle",true));
                wordsFill.Add(new SylWord(2, "ghost",true));
                wordsFill.Add(new SylWord(2, "gorilla",true));
                wordsFill.Add(new SylWord(2, "karate",true));

                // The region picks the third level-3 target. The _pelota id is stripped later for
                // the card image and looked up again for its audio.
                if (DataController.instance.FromChile()) {
                    words.Add(new SylWord(3, "ball_pelota",true));
                }
                
                else
                    words.Add(new SylWord(3, "dove",true));

                words.Add(new SylWord(3, "chain",true));

                wordsFill.Add(new SylWord(3, "keychain",true));
                wordsFill.Add(new SylWord(3, "koala",true));
                wordsFill.Add(new SylWord(3, "medal",true));
                wordsFill.Add(new SylWord(3, "needle",true));
                wordsFill.Add(new SylWord(3, "orange",true));
                wordsFill.Add(new SylWord(3, "padlock",true));
                wordsFill.Add(new SylWord(3, "paint",true));
                wordsFill.Add(new SylWord(3, "palace",true));
                wordsFill.Add(new SylWord(3, "palm",true));
                wordsFill.Add(new SylWord(3, "raccoon",true));
                wordsFill.Add(new SylWord(3, "shoe",true));

                }

                wormSprite = 2;
                
                break;
                
            case SYLLABLE_LOCATION.final:

                    // Final mode has a single word set, so the slug only gets its default and
                    // never chooses between sets.
                    if (activitySlug == "")
                        activitySlug = "LIN_VIS_Final_Syllable_1";

                    UNAME_AC = "UAC_RSFP1";

                    // Three levels with 2, 3 and 4 cards per round.
                    challengeLevels = new Level[]{new Level(1,2), new Level(2,3), new Level(3,3)};
                    challengeLevelsOptions = new int[]{2,3,4};
                
                words.Add(new SylWord(1, "gazelle",true));
                words.Add(new SylWord(1, "shovel",true));
                words.Add(new SylWord(1, "mouse",true));
                words.Add(new SylWord(1, "melon",true));
                
                // Chile adds one level-1 target, other regions add two.
                if (DataController.instance.FromChile()){
                    words.Add(new SylWord(1, "caterpillar_cl",true));
                }
                else{
                    words.Add(new SylWord(1, "can",true));
                    words.Add(new SylWord(1, "pinata",true));
                }

                words.Add(new SylWord(1, "olive",true));
                words.Add(new SylWord(1, "table",true));
                words.Add(new SylWord(1, "jellyfish",true));

                wordsFill.Add(new SylWord(1, "flower",true));
                wordsFill.Add(new SylWord(1, "clock",true));
                wordsFill.Add(new SylWord(1, "trumpet",true));
                wordsFill.Add(new SylWord(1, "dolphin",true));
                wordsFill.Add(new SylWord(1, "bull",true));
                wordsFill.Add(new SylWord(1, "pineapple",true));
                wordsFill.Add(new SylWord(1, "horse",true));
                wordsFill.Add(new SylWord(1, "whistle",true));
                wordsFill.Add(new SylWord(1, "volcano",true));
                wordsFill.Add(new SylWord(1, "dove",true));
                wordsFill.Add(new SylWord(1, "tambourine",true));

                words.Add(new SylWord(2, "gazelle",true));
                words.Add(new SylWord(2, "shovel",true));
                words.Add(new SylWord(2, "mouse",true));
                words.Add(new SylWord(2, "melon",true));
                
                // Added in levels 2 and 3 for every region. Its "_cl" suffix is stripped for the
                // image, and audio lookup tries the suffixed name first.
                words.Add(new SylWord(2, "caterpillar_cl",true));

                words.Add(new SylWord(2, "olive",true));
                words.Add(new SylWord(2, "table",true));
                words.Add(new SylWord(2, "jellyfish",true));


                wordsFill.Add(new SylWord(2, "chocolate",true));
                wordsFill.Add(new SylWord(2, "rocket",true));
                wordsFill.Add(new SylWord(2, "volcano",true));
                wordsFill.Add(new SylWord(2, "monkey",true));
                wordsFill.Add(new SylWord(2, "bat",true));
                wordsFill.Add(new SylWord(2, "camel",true));
                wordsFill.Add(new SylWord(2, "piranha",true));
                wordsFill.Add(new SylWord(2, "hippopotamus",true));
                wordsFill.Add(new SylWord(2, "nest",true));
                wordsFill.Add(new SylWord(2, "planet",true));
                wordsFill.Add(new SylWord(2, "dinosaur",true));
                wordsFill.Add(new SylWord(2, "bear",true));
                wordsFill.Add(new SylWord(2, "dove",true));

                words.Add(new SylWord(3, "gazelle",true));
                words.Add(new SylWord(3, "shovel",true));
                words.Add(new SylWord(3, "mouse",true));
                words.Add(new SylWord(3, "melon",true));
                words.Add(new SylWord(3, "caterpillar_cl",true));
                words.Add(new SylWord(3, "olive",true));
                words.Add(new SylWord(3, "table",true));
                words.Add(new SylWord(3, "jellyfish",true));

                wordsFill.Add(new SylWord(3, "dove",true));
                wordsFill.Add(new SylWord(3, "nest",true));
                wordsFill.Add(new SylWord(3, "piranha",true));
                wordsFill.Add(new SylWord(3, "planet",true));
                wordsFill.Add(new SylWord(3, "dinosaur",true));
                wordsFill.Add(new SylWord(3, "bear",true));
                wordsFill.Add(new SylWord(3, "yeti",true));
                wordsFill.Add(new SylWord(3, "penguin",true));
                wordsFill.Add(new SylWord(3, "horse",true));
                wordsFill.Add(new SylWord(3, "rabbit",true));
                wordsFill.Add(new SylWord(3, "sun",true));
                wordsFill.Add(new SylWord(3, "calculator",true));
                wordsFill.Add(new SylWord(3, "microphone",true));
                wordsFill.Add(new SylWord(3, "microscope",true));

                wormSprite = 3;

                break;
                
        }
        
        // For example, final mode loads "textures/worm_3" through vfs.
        wormObject.sprite = vfs.Get<Sprite>("textures/worm_" + wormSprite);
        wormStick.sprite = vfs.Get<Sprite>("textures/stick");



        // In this mode the worm is hidden, a companion is instantiated and configured as
        // Linguistic, and both word containers are moved.
        if(DataController.instance.IsFSC45()){

        wormObject.transform.parent.gameObject.SetActive(false);
        companion = Instantiate(companionLevelCompleted) as GameObject;
        companion.transform.position = new Vector3(-0.7f, -0.05f, 5);
                
        companion.GetComponent<Companion_In_Canvas>().needIntelligenceAccesories = false; 
        companion.GetComponent<CompanionAccesoriesSwitcher>().SetCompanionType("Linguistic");

        // Both containers get the same position, so the background stays behind the letters. With
        // widthCanvas 900 and a container height of 80, this is (300, -120).
        rectWordContainer.anchoredPosition = new Vector2(widthCanvas/3, -rectWordContainer.sizeDelta.y*1.5f);
        rectWordContainerBG.anchoredPosition = new Vector2(widthCanvas/3, -rectWordContainer.sizeDelta.y*1.5f);   
        }

        // The level bar receives the same Level array that StartGame walks through.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        
        // The first round uses StartGame's default 0.5-second delay.
        StartCoroutine(StartGame());	
    }

    // Generador genérico para obtener una opción única de un pool y removerla
    private string GetUniqueOptionFromPool(List<string> pool) {
        // Returns "" for an empty pool. Otherwise it picks a random index (the int Range excludes
        // Count) and removes that entry, so the pool shrinks by one per call.
        if (pool.Count == 0) return "";
        int index = UnityEngine.Random.Range(0, pool.Count);
        string selection = pool[index];
        pool.RemoveAt(index);
        return selection;
    }

    /// <summary>
    /// The cards are hidden at once by zeroing alpha. Unity's Destroy removes the old letters and
    /// cards at the end of the frame, not immediately.
    /// </summary>
    private void ClearGame(){

         m_canvasGroup.alpha = 0;

        foreach (Transform childTransform in rectWordContainer) {

            Destroy(childTransform.gameObject);
        }

        foreach (Transform childTransform in rectOptionsContainer) {
            Destroy(childTransform.gameObject);
        }

    }
   
 
    /// <summary>
    /// Sets sizeWidth and the grid spacing by device type, then sets a first cardRatio from the
    /// card count. StartGame may override it in its layout branches.
    /// </summary>
    private void SetSizeLayout(float cellSizePercentageScale, float gridSizePercentageScale, SylWord[] shuffledCards){

        if(WelveLorInfo.IsTablet()){
            sizeWidth = widthCanvas * 0.6f;
            m_gridLayoutGroup.spacing = new Vector2(10,10);
        
        }
        else{
           sizeWidth = widthCanvas * 0.75f;
           m_gridLayoutGroup.spacing = new Vector2(5,5);
        }
        
        // The width band minus 10%, split over the cards. For example, widthCanvas 1000 on a phone
        // gives sizeWidth 750, and with 2 cards (750 − 75) / 2 = 337.5, which the next line caps
        // to 100.
        cardRatio = (sizeWidth - sizeWidth/10) / shuffledCards.Length; 
        cardRatio = cardRatio>100 ? 100 : cardRatio;
    }


    /// <summary>
    /// Runs one round. It first handles a possible level win, then builds and presents the next
    /// round unless the challenge is finished. The delay is 0.5 s at start and 3 s after a correct
    /// answer, so the feedback audio can play.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f){

		// Read before the win check, so it is the level just played that is tested.
		level = challengeLevels[currentLevel];

        // Hidden during the delay, so the old syllable is not seen while the board clears.
        rectAllWordContainer.gameObject.SetActive(false);

        yield return new WaitForSeconds(startDelay);


		ClearGame();

		// On a win, the syllable history resets, the level advances, the level-completed scene is
		// shown for timeShowLevelCompleted, and then it is closed.
		if(level.CheckIfWin()){

			syllablesHistory = new List<string>();

			UIViewsController.instance.companionMsg.HideMessageNow();

			currentLevel = currentLevel + 1;

			// Passing the last level sets finishChallenge, which skips the round setup below.
			if(currentLevel >= challengeLevels.Length){
				//Game complete
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}
		
		// Skipped once the challenge is finished, so no cards are built after the last level.
		if(!ChallengeController.instance.finishChallenge){

			ChallengeController.instance.ShowUICanvas();

            List<SylWord> wordsPicked = new List<SylWord>();

            //Pick suitable word
            foreach (SylWord wp in words) {

                // Eligible targets must be on this level, unpicked and not in wordsHistory.
                // Initial mode takes them as they are; medial and final also reject words whose
                // checked syllable is already in syllablesHistory.
                if (wp.level == currentLevel + 1) {

                    if (!wp.picked) {

                        if (!wordsHistory.Contains(wp.id)) {

                            bool wordAlreadyInGame = false;

                            switch(syllableLocation){
                                case SYLLABLE_LOCATION.initial:
                                    wordsPicked.Add(wp);
                                    break;

                                case SYLLABLE_LOCATION.medial:
                                    // Medial compares syllables[1], so this check reads a second
                                    // syllable from each candidate.
                                    int posSyl = 1;

                                    foreach(string sylInGame in syllablesHistory){
                                        if(wp.syllables[posSyl].ToUpper() == sylInGame.ToUpper()){
                                            wordAlreadyInGame = true;
                                            break;
                                        }
                                    }

                                    // In C#, this continue skips to the next word of the foreach,
                                    // not to the next switch case.
                                    if(wordAlreadyInGame)
                                        continue;

                                    wordsPicked.Add(wp);
                                    break;

                                case SYLLABLE_LOCATION.final:
                                    // Final mode compares the last syllable; for a 3-syllable word
                                    // that is index 2.
                                    int posSyllable = wp.syllables.Count-1;

                                    foreach(string sylInGame in syllablesHistory){
                                        if(wp.syllables[posSyllable].ToUpper() == sylInGame.ToUpper()){
                                            wordAlreadyInGame = true;
                                            break;
                                        }
                                    }

                                    if(!wordAlreadyInGame)
                                        wordsPicked.Add(wp);
                                    break;

                            }
                            
                        }
                    }
                }
            }

            SylWord[] shuffledWords = null;
            shuffledWords = m_syllableController.ShuffleArray(wordsPicked.ToArray());

            // If no word qualifies, it falls back to the first word of this level, even if it was
            // already shown. If the level has no words at all, currentWord keeps the previous
            // round's value.
            if (shuffledWords.Length == 0) {
                foreach (SylWord wp in words) {

                    if (wp.level == currentLevel + 1) {
                        Debug.Log("Specifications error: Filling with Word: " + wp.id);
                        currentWord = wp;
                        break;
                    }
                }
            }
            else {
                currentWord = shuffledWords[0];
            }

            // Marking matches by word text and stops at the first entry with that text. Adding the
            // id to wordsHistory below also keeps the word from being chosen again.
            foreach (SylWord wp in words) {
                if (wp.word == currentWord.word) {
                    wp.picked = true;
                    break;
                }
            }
            
            wordsHistory.Add(currentWord.id);

            //choose fill words
            SylWord[] shuffledWordsFill = null;
            // Shuffled, so taking the first eligible distractor on each pass gives a random
            // choice.
            shuffledWordsFill = m_syllableController.ShuffleArray(wordsFill.ToArray());

            List <SylWord> wordsInGame = new List<SylWord>();
            wordsInGame.Add(currentWord);

            //select remaining cards

            for (int i = 1; i < challengeLevelsOptions[currentLevel]; i++) {

                foreach (SylWord wf in shuffledWordsFill) {

                	if (!wf.picked) {
                        if (wf.level == currentLevel+1) {
                            wf.picked = true;
                            wordsInGame.Add(wf);
                            break;
                        }
                	}
                }
            }
            
            rectAllWordContainer.gameObject.SetActive(true);

            // Sum of the letter widths, used to size the word container.
            float widthContainer = 0;
            string syllableToPlay = "";

            Color secuencialColor = Color.white;
            int pos = 0;

            switch(syllableLocation){

                case SYLLABLE_LOCATION.initial:

                    // The break after the first pass means only syllables[0] is shown. Its letters
                    // share one sequential colour and are placed left to right.
                    foreach (string syll in currentWord.syllables) {

                        char[] chars = syll.ToCharArray();

                        secuencialColor = m_syllableController.GetSecuencialColor();
                        pos = 0;

                        foreach(char li in chars) {
                            Count_Syllables_Letter letterObject = Instantiate(letterPrefab, rectWordContainer.transform).GetComponent<Count_Syllables_Letter>();
                            // Each letter's x offset is size times its index. With size 60, "ca"
                            // puts the letters at 0 and 60 and adds 120 to widthContainer.
                            letterObject.Set(li.ToString(), letterObject.size * pos, secuencialColor, syll, altFont);
                            currentSylInGame.Add(letterObject);
                            widthContainer += letterObject.size;
                            pos++;
                            
                        }

                        syllableToPlay = syll.ToUpper();

                        // Prompt is the localized text for this location followed by the
                        // uppercased syllable and a full stop.
                        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_" + syllableLocation.ToString() + "_syllable") + " " + syllableToPlay + ".");

                        break;
                    }
                    
                    break;

                case SYLLABLE_LOCATION.medial:

                    // The middle syllable by integer division: 3 syllables give index 1, and 4
                    // give index 2.
                    int pickMed = Mathf.FloorToInt(currentWord.syllables.Count / 2);
                    string syllM = currentWord.syllables[pickMed];

                    char[] chars2 = syllM.ToCharArray();

                    secuencialColor = m_syllableController.GetSecuencialColor();
                    pos = 0;

                    foreach(char li in chars2) {
                        Count_Syllables_Letter letterObject = Instantiate(letterPrefab, rectWordContainer.transform).GetComponent<Count_Syllables_Letter>();
                        letterObject.Set(li.ToString(), letterObject.size * pos, secuencialColor, syllM);
                        currentSylInGame.Add(letterObject);
                        widthContainer += letterObject.size;
                        pos++;
                        
                    }

                    syllableToPlay = syllM.ToUpper();
                    // Recorded so later rounds of this level skip targets with the same checked
                    // syllable.
                    syllablesHistory.Add(syllableToPlay);

                    UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_" + syllableLocation.ToString() + "_syllable") + " " + syllableToPlay + ".");
                    break;

                case SYLLABLE_LOCATION.final:

                    // The last syllable; for "gazelle" split into two syllables, this is index 1.
                    int pickFin = currentWord.syllables.Count-1;
                    string syllA = currentWord.syllables[pickFin];

                    char[] chars3 = syllA.ToCharArray();

                    secuencialColor = m_syllableController.GetSecuencialColor();
                    pos = 0;

                    foreach(char li in chars3) {
                        Count_Syllables_Letter letterObject = Instantiate(letterPrefab, rectWordContainer.transform).GetComponent<Count_Syllables_Letter>();
                        letterObject.Set(li.ToString(), letterObject.size * pos, secuencialColor, syllA);
                        currentSylInGame.Add(letterObject);
                        widthContainer += letterObject.size;
                        pos++;
                    }

                    syllableToPlay = syllA.ToUpper();
                    syllablesHistory.Add(syllableToPlay);

                    UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_" + syllableLocation.ToString() + "_syllable") + " " + syllableToPlay + ".");
                    break;

            }

            // Adds 30 units of padding to the letter widths; the background copies the size so it
            // frames the letters exactly.
            rectWordContainer.sizeDelta = new Vector2(widthContainer + 30, rectWordContainer.sizeDelta.y);
            rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;

            cardsInGame = new List<ChallengeCard>();

            SylWord[] shuffledCards = null;
            // Shuffled again so the target is not always first on the board.
            shuffledCards = m_syllableController.ShuffleArray(wordsInGame.ToArray());

            m_gridLayoutGroup.enabled = true;

            // The two percentage arguments are passed here but do not enter the computation above;
            // only the card count does.
            SetSizeLayout(0.6f, 0.8f, shuffledCards);

            //* Disposicion columnas y filas
            if (shuffledCards.Length <= 2) {
                m_gridLayoutGroup.constraintCount = shuffledCards.Length;
                m_gridLayoutGroup.cellSize = new Vector2(cardRatio+cardRatio/8, cardRatio+cardRatio/8); 
            }

            else if(shuffledCards.Length == 3 || shuffledCards.Length == 4){

                m_gridLayoutGroup.constraintCount = 2;

                if(WelveLorInfo.IsTablet())
                    cardRatio = sizeWidth/3.5f;
                else 
                    cardRatio = sizeWidth/3.4f;

                cardRatio = cardRatio>100 ? 100 : cardRatio;

                m_gridLayoutGroup.cellSize = new Vector2(cardRatio+cardRatio/4, cardRatio+cardRatio/4); 
            }
            else if(shuffledCards.Length == 6) {

                m_gridLayoutGroup.constraintCount = 3;

                if(WelveLorInfo.IsTablet())
                    cardRatio = sizeWidth/3;
                else
                    cardRatio = sizeWidth/3.1f;

                cardRatio = cardRatio>100 ? 100 : cardRatio;

                m_gridLayoutGroup.cellSize = new Vector2(cardRatio, cardRatio);
            }
            else if(shuffledCards.Length == 9) {

                m_gridLayoutGroup.constraintCount = 3;

                if(WelveLorInfo.IsTablet())
                    cardRatio = sizeWidth/4.1f;
                else
                    cardRatio = sizeWidth/4.2f;

                cardRatio = cardRatio>100 ? 100 : cardRatio;

                m_gridLayoutGroup.cellSize = new Vector2(cardRatio, cardRatio);
            }

            // Scale follows the width band relative to canvas height, plus 0.2. For sizeWidth 750
            // and heightCanvas 1000, the scale is 0.95.
            float scaleFactor = sizeWidth/heightCanvas;
            rectAllWordContainerInitialScale = new Vector3(scaleFactor + 0.2f, scaleFactor + 0.2f, 1);
            rectAllWordContainer.localScale = rectAllWordContainerInitialScale;

            for (int i = 0; i < shuffledCards.Length; i++) {

                ChallengeCard card = Instantiate(cardPrefab, rectOptionsContainer.transform).GetComponent<ChallengeCard>();

                // "_cl" and "_pelota" are stripped, so "caterpillar_cl" and "ball_pelota" load the
                // plain caterpillar and ball images; the sprite is tried with "_1" and then "_01".
                string fileName = shuffledCards[i].id;

                if(fileName.Contains("_cl"))
                    fileName = fileName.Replace("_cl", "");

                if(fileName.Contains("_pelota"))
                    fileName = fileName.Replace("_pelota", "");

                Sprite imageToShow = vfs.Get<Sprite>(fileName + "_1");

                if(imageToShow == null)
                    imageToShow = vfs.Get<Sprite>(fileName + "_01");

                // The last argument compares references, so only the card built from currentWord
                // itself is marked correct.
                card.Set(gameObject, fileName, imageToShow, (currentWord == shuffledCards[i]));
                // Touch stays off until the instructions, the syllable and every card name have
                // played.
                card.interaction = false;
                cardsInGame.Add(card);

            }

            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage();

            // Gives the grid time to place the cards before it is disabled, so the manual move
            // below is not overwritten.
            yield return new WaitForSeconds(0.5f);

            m_gridLayoutGroup.enabled = false;

            // With 3 cards, the third is moved to x = widthCanvas / 2 − (right + left padding);
            // for example, 1000 width and 20 + 20 padding give 460.
            if(cardsInGame.Count == 3){
                RectTransform rect = cardsInGame[2].GetComponent<RectTransform>();
                rect.anchoredPosition3D = new Vector3(widthCanvas/2 - (m_gridLayoutGroup.padding.right + m_gridLayoutGroup.padding.left), rect.anchoredPosition3D.y, rect.anchoredPosition3D.z);
            }

            LeanTween.alphaCanvas(m_canvasGroup, 1, 1);
            
            // Waits for the clip's length plus 0.2 s so the syllable does not overlap the
            // instruction.
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_select_" + syllableLocation.ToString() + "_syllable");
            aEnv.Play();
            
            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            // ignoreAnimation is true, which skips the busy check, so the syllable plays even if
            // the container is still tweening.
            PlaySyllableSound(syllableToPlay, true);
                               
            yield return new WaitForSeconds(1);
             
            foreach (ChallengeCard c in cardsInGame) {
                
                c.Pin();

                AudioClip audioCard = null;

                // These names were stripped of region suffixes above, so their audio is looked up
                // with "_cl" first and then "_pelota".
                if (c.i18id == "ball" || c.i18id == "caterpillar") {
                    audioCard = experiencesVfs.Get<AudioClip>(c.i18id + "_cl");

                    if (audioCard == null) 
                        audioCard = experiencesVfs.Get<AudioClip>(c.i18id + "_pelota");
                }

                else 
                    audioCard = experiencesVfs.Get<AudioClip>(c.i18id);
                
                 
                 // Each card's name plays in turn; a missing clip still waits 1 s, so the pacing
                 // stays even.
                 if (audioCard != null) {
                     aEnv.PlayOneShot(audioCard);
                     yield return new WaitForSeconds(audioCard.length+ 0.2f);
                 }
                
                 else
                     yield return new WaitForSeconds(1);
                  
            }
                
            
            // Enabled only after all card names have played.
            foreach (ChallengeCard card in cardsInGame) {
                card.interaction = true;
            }
            
        }
                
	}

    /// <summary>
    /// Plays the teacher clip for a syllable and pulses the word container. Without
    /// ignoreAnimation, it does nothing while audio plays or the container is tweening, so taps
    /// cannot stack.
    /// </summary>
    public void PlaySyllableSound(string syl = "", bool ignoreAnimation = false){

        if(!ignoreAnimation)
            if(aEnv.isPlaying || LeanTween.isTweening(rectAllWordContainer.gameObject))
                return;

        // With no syllable given, it falls back to the current word's first syllable, whatever the
        // location.
        if(syl == "")
            if(currentWord != null)
                if (currentWord.syllables.Count > 0)
                    syl = currentWord.syllables[0];

        switch(syllableLocation){
            case SYLLABLE_LOCATION.initial:
                aEnv.PlayOneShot(GetAudioClipTeacherSyllable(soundsVfs, syl));
                break;

            // Medial and final share one call that passes false as the third argument; initial
            // uses the two-argument form.
            case SYLLABLE_LOCATION.medial:
            case SYLLABLE_LOCATION.final:
                aEnv.PlayOneShot(GetAudioClipTeacherSyllable(soundsVfs, syl, false));
                break;
        }

        // Scales to 1.3 times the base over 0.3 s and back once, so the container ends at
        // rectAllWordContainerInitialScale.
        LeanTween.scale(rectAllWordContainer.gameObject, rectAllWordContainerInitialScale * 1.3f, 0.3f).setLoopPingPong(1);
    }

    //
    //  SIGNALS
    //

    public void OnTouchCorrectCard() {

        // Records a correct answer for the current word, tagged with the activity code set in
        // Start.
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, true, UNAME_AC);

        LeanTween.scaleY(wormObject.gameObject, 1.1f, 0.2f).setEase(LeanTweenType.easeInOutCirc).setLoopPingPong(3);
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("kid_laugh"));

        // All cards are disabled at once, so no second answer is taken during the feedback.
        foreach (ChallengeCard c in cardsInGame) 
            c.interaction = false;

        AudioClip i18wordClip = experiencesVfs.Get <AudioClip> (currentWord.id);

        // Plays the success chime, the word's spoken name and a random congratulation in sequence.
        m_syllableController.PlayAudioSecuence(
            new AudioClip[]{GetAudioClip("Touch/card_success"), 
                i18wordClip,
                ChallengeController.instance.GetAudioClipRandomCongratulation(false)});
        
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // The 3 s delay lets the feedback play before StartGame clears the board and checks the
        // level win.
        StartCoroutine(StartGame(3));
    }

    public void OnTouchIncorrectCard(string i18word =  "") {

        // Records a wrong answer against the current target; the cards stay interactive, so the
        // child can try again.
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, false, UNAME_AC);
                                            
        string word = "";
        AudioClip audioCard = null;
        
        // Looks for the touched id among the distractors; only a match sets word and loads its
        // spoken name.
        foreach (SylWord syl in wordsFill) {

            if (syl.id == i18word) {
                word = i18word;
                audioCard = experiencesVfs.Get <AudioClip> (syl.id);
                break;
            }
        }

        // Retries with the "_cl" suffix when the plain name gave no clip.
        if(audioCard == null)
            audioCard = experiencesVfs.Get<AudioClip>(word + "_cl");

        // Plays the error sound, then the touched word's name.
        m_syllableController.PlayAudioSecuence(
            new AudioClip[]{GetAudioClip("Touch/card_wrong"), audioCard});
    }
    
}
