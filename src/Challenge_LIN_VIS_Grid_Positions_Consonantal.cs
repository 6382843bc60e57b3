/*
 * Runs a consonant-sound picture challenge. The player picks a letter from a grid, then finds
 * among shuffled picture cards the two whose names carry that letter's sound, first with 4 cards
 * and then with 6. Start picks the word sets by activitySlug and by country or mode, builds the
 * letter grid with its star and lock overlays, and sets HandleActionCX as the grid callback.
 * HandleActionCX clears the picked flags and starts the StartGame coroutine, which lays out one
 * round and plays the instruction and every card name before it enables touch. OnTouchCorrectCard
 * and OnTouchIncorrectCard handle touches, and the second correct touch of a round starts the next
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Grid_Positions_Consonantal : Challenge
{
    #region Unity Interface

    public Text debugText;

    /// <summary>
    /// StartGame shows buttonBack and hides buttonBackMain; Start replaces buttonBackMain with the
    /// exit button of ChallengeController.
    /// </summary>
    public GameObject buttonBack;
    public GameObject buttonBackMain;
    public GameObject cardPrefab;
    public Text uiTextLetter;
    /// <summary>
    /// Start gives wormObject a sprite chosen by the activity folder, and it bounces on each
    /// correct touch; wormStick gets the stick sprite.
    /// </summary>
    public Image wormObject, wormStick;
    public GameObject optionsContainer;
    public GameObject wordContainer;

    #endregion

    #region Components

    /// <summary>
    /// m_gridLayoutGroupCards arranges the round's cards and is turned off once they are faded in;
    /// m_gridLayoutGroupWord only gets a cell size, in SetSizeLayout.
    /// </summary>
    private GridLayoutGroup m_gridLayoutGroupCards, m_gridLayoutGroupWord;
    /// <summary>
    /// m_canvasGroupGenericGrid is added at runtime in Awake. Its alpha and interactable flag hide
    /// the letter grid and block its input during a round.
    /// </summary>
    private CanvasGroup m_canvasGroupCards, m_canvasGroupGenericGrid;

    /// <summary>
    /// prefabUiLock is the overlay put over each locked letter card. companionGus shows letters,
    /// reacts to answers and replays the letter sound when touched.
    /// </summary>
    private GameObject prefabUiLock;
    private Companion_Gus companionGus;

    #endregion

    #region [variables]

    /// <summary>
    /// currentGroup holds the two correct words of the running round. It is null until the first
    /// round starts, which PlayPhonetic and PlayPhoneticButton check.
    /// </summary>
    private ConsonanticGroup currentGroup;
    private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    /// <summary>
    /// groups holds every letter group of the chosen activity. A group's picked flag stops it from
    /// being reused within one letter session, and HandleActionCX clears these flags.
    /// </summary>
    private readonly List<ConsonanticGroup> groups = new List<ConsonanticGroup>();
    /// <summary>
    /// wordsFill holds the level-0 distractor words. Their picked flags stop a distractor from
    /// repeating across rounds until HandleActionCX clears them, and OnTouchIncorrectCard looks up
    /// the touched word's sound here.
    /// </summary>
    private readonly List<SylWord> wordsFill = new List<SylWord>();

    [Header("===GAME===")]
    private string UNAME_AC = "";
    /// <summary>
    /// currentLevel indexes both challengeLevels and the card counts in StartGame. currentPhase
    /// counts the correct touches of the running round and is reset to 0 by ClearGame.
    /// </summary>
    private int currentLevel, currentPhase;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    public UIGridGeneric gridGeneric;
    public static string activitySlug = "";
    private string selectedLetterFromGrid = "";
    private string companionMsg = "";
    /// <summary>
    /// Caps how many wrong touches per round are recorded through SetOptionInCard.
    /// </summary>
    private int numAttemps = 2; /// default 2
    /// <summary>
    /// optionsGrid lists the grid letters in display order. HandleLocks reads each entry's locked
    /// flag to decide whether that letter's card may be covered.
    /// </summary>
    private List<GridLetter> optionsGrid = new List<GridLetter>();
    private List<GameObject> locksList = new List<GameObject>();
    /// <summary>
    /// Caches the grid card transforms in row order on the first RefreshStarsAndLocks call, so
    /// later refreshes walk the same order without rescanning the scroll view.
    /// </summary>
    private List<Transform> cardOrderInGrid = new List<Transform>();

    /// <summary>
    /// vfs resolves sprites and prefabs and soundsVfs resolves audio clips; Start gives both their
    /// lookup locations.
    /// </summary>
    private VFS vfs, soundsVfs;
    private SyllableController m_syllableController;
    /// <summary>
    /// Carries state from one HandleLocks call to the next while the grid is walked in order.
    /// </summary>
    private bool lockEverythingAfter = false;
    /// <summary>
    /// sizeWidth is the usable width taken from widthCanvas, and cardRatio is the card side length,
    /// capped at 100.
    /// </summary>
    private float cardRatio, sizeWidth;
    /// <summary>
    /// Holds the round's correct words; a wrong touch is recorded against a random one of them.
    /// </summary>
    private List<SylWord> correctOptions;
    private bool touchedIncorrect = false;
    /// <summary>
    /// doneAttempts stops recording wrong touches once currentAttempts reaches numAttemps;
    /// StartGame resets both at each round.
    /// </summary>
    private bool doneAttempts = false;
    private int currentAttempts = 0;

    #endregion

    /************************************************************/


    #region [METHODS]

    // Use this for initialization
    private void Awake()
    {
        // Fetches the components in Awake so they exist before Start builds the grid. The
        // CanvasGroup on gridGeneric is added here instead of being taken from the scene.
        m_canvasGroupCards = optionsContainer.GetComponent<CanvasGroup>();
        m_canvasGroupGenericGrid = gridGeneric.gameObject.AddComponent<CanvasGroup>();
        m_gridLayoutGroupCards = optionsContainer.GetComponent<GridLayoutGroup>();
        m_gridLayoutGroupWord = wordContainer.GetComponent<GridLayoutGroup>();
        m_syllableController = GetComponent<SyllableController>();
    }

    // Use this for initialization
    private void Start()
    {
        // With an asset bundle manager present, lookups use bundle paths rooted at the upper-case
        // language code; otherwise they use folders under AssetBundle for all three activity
        // variants, so one setup serves any slug. Example: a lang that prints as "es" gives the
        // bundle location "/ES/".
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Initial_Consonantal_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Initial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Medial_Consonantal_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Medial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Final_Consonantal_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Final_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Letters Yellow 3D/Yellow3D/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Initial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Medial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Final_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Initial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Medial_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Grid_Final_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Spawns Gus at z 7. The 1 by 2.5 by 1 box collider, centred at y 1.25, spans local y 0 to
        // 2.5, so a touch anywhere along the figure's height reaches OnGusTouched through
        // WorldObjectMouseEvents.
        GameObject objComp = Instantiate(vfs.Get<GameObject>("companion_gus"));
        objComp.transform.position = new Vector3(0, 0, 7);
        companionGus = objComp.GetComponent<Companion_Gus>();

        BoxCollider bc = objComp.AddComponent<BoxCollider>();
        bc.size = new Vector3(1f, 2.5f, 1f);
        bc.center = new Vector3(0, 1.25f, 0);
        WorldObjectMouseEvents anomalyWorldEvents = objComp.AddComponent<WorldObjectMouseEvents>();
        anomalyWorldEvents.ActionMouseDown = OnGusTouched;

        companionGus.AdjustShowObjectRotation(new Vector3(180f, 0f, 0f));

        // An empty activitySlug falls back to the medial variant. The slug selects the record
        // prefix UNAME_AC, the instruction key companionMsg, the worm folder, the grid letters and
        // the word sets.
        activitySlug = activitySlug == "" ? "LIN_VIS_Grid_Medial_Consonantal_1" : activitySlug;
        int folder = 0;

        switch (activitySlug)
        {
            case "LIN_VIS_Grid_Initial_Consonantal_1":
                UNAME_AC = "UAC_RCIP";
                companionMsg = "companion_select_object_that_name_starts_with_sound";
                folder = 1;
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                };
                // The initial variant has three data sets. FromChile gets the F/C and G/B/R/V
                // groups, JCS2 mode gets only G/B/R/V, and any other case gets only F/C. The G, B,
                // R and V grid letters pass a second argument of true, which sets the locked flag
                // HandleLocks reads.
                if (DataController.instance.FromChile())
                {
                    optionsGrid = new List<GridLetter>()
                {
                    new GridLetter("F"),
                    new GridLetter("C"),
                    new GridLetter("G", true),
                    new GridLetter("B", true),
                    new GridLetter("R", true),
                    new GridLetter("V", true)
                };
                // Groups come in pairs per letter, one with words of level 1 and one with level 2.
                // StartGame matches that number against currentLevel + 1.
                groups.Add(new ConsonanticGroup("F", new SylWord[] {
                    new SylWord(1, "seal"),
                    new SylWord(1, "fire")
                }, ""));
                groups.Add(new ConsonanticGroup("F", new SylWord[] {
                    new SylWord(2, "flute"),
                    new SylWord(2, "ghost")
                }, ""));
                groups.Add(new ConsonanticGroup("C", new SylWord[] {
                    new SylWord(1, "heart"),
                    new SylWord(1, "cactus")
                }, ""));
                groups.Add(new ConsonanticGroup("C", new SylWord[] {
                    new SylWord(2, "horse"),
                    new SylWord(2, "coconut")
                }, ""));

                // G groups pass soundVariation "1", so HandleActionCX and PlayPhonetic look up the
                // letter sound as "G_1". F and C pass "", which gives the bare letter.
                groups.Add(new ConsonanticGroup("G", new SylWord[] {
                    new SylWord(1, "cat"),
                    new SylWord(1, "worm")
                }, "1"));
                groups.Add(new ConsonanticGroup("G", new SylWord[] {
                    new SylWord(2, "balloon"),
                    new SylWord(2, "gorilla")
                }, "1"));
                groups.Add(new ConsonanticGroup("B", new SylWord[] {
                    new SylWord(1, "boat"),
                    new SylWord(1, "whale")
                }));
                groups.Add(new ConsonanticGroup("B", new SylWord[] {
                    new SylWord(2, "bottle"),
                    new SylWord(2, "blouse")
                }));
                groups.Add(new ConsonanticGroup("R", new SylWord[] {
                    new SylWord(1, "racquet"),
                    new SylWord(1, "mouse")
                }));
                groups.Add(new ConsonanticGroup("R", new SylWord[] {
                    new SylWord(2, "rhino"),
                    new SylWord(2, "robot")
                }));
                groups.Add(new ConsonanticGroup("V", new SylWord[] {
                    new SylWord(6, "candle"),
                    new SylWord(6, "cow")
                }));
                groups.Add(new ConsonanticGroup("V", new SylWord[] {
                    new SylWord(6, "fiddle"),
                    new SylWord(6, "volcano")
                }));
                }
                else if (DataController.cxMode == CXMODE.JCS2)
                {
                    optionsGrid = new List<GridLetter>()
                    {
                        new GridLetter("G", true),
                        new GridLetter("B", true),
                        new GridLetter("R", true),
                        new GridLetter("V", true)
                    };

                    groups.Add(new ConsonanticGroup("G", new SylWord[] {
                        new SylWord(1, "cat"),
                        new SylWord(1, "worm")
                    }, "1"));
                    groups.Add(new ConsonanticGroup("G", new SylWord[] {
                        new SylWord(2, "balloon"),
                        new SylWord(2, "gorilla")
                    }, "1"));
                    groups.Add(new ConsonanticGroup("B", new SylWord[] {
                        new SylWord(1, "boat"),
                        new SylWord(1, "whale")
                    }));
                    groups.Add(new ConsonanticGroup("B", new SylWord[] {
                        new SylWord(2, "bottle"),
                        new SylWord(2, "blouse")
                    }));
                    groups.Add(new ConsonanticGroup("R", new SylWord[] {
                        new SylWord(1, "frog"),
                        new SylWord(1, "mouse")
                    }));
                    groups.Add(new ConsonanticGroup("R", new SylWord[] {
                        new SylWord(2, "rhino"),
                        new SylWord(2, "robot")
                    }));
                    groups.Add(new ConsonanticGroup("V", new SylWord[] {
                        new SylWord(6, "candle"),
                        new SylWord(6, "cow")
                    }));
                    groups.Add(new ConsonanticGroup("V", new SylWord[] {
                        new SylWord(6, "fiddle"),
                        new SylWord(6, "volcano")
                    }));
                }
                else
                {
                    optionsGrid = new List<GridLetter>()
                    {
                        new GridLetter("F"),
                        new GridLetter("C")
                    };
                    groups.Add(new ConsonanticGroup("F", new SylWord[] {
                        new SylWord(1, "seal"),
                        new SylWord(1, "fire")
                    }, ""));
                    groups.Add(new ConsonanticGroup("F", new SylWord[] {
                        new SylWord(2, "flute"),
                        new SylWord(2, "ghost")
                    }, ""));
                    groups.Add(new ConsonanticGroup("C", new SylWord[] {
                        new SylWord(1, "heart"),
                        new SylWord(1, "cactus")
                    }, ""));
                    groups.Add(new ConsonanticGroup("C", new SylWord[] {
                        new SylWord(2, "horse"),
                        new SylWord(2, "coconut")
                    }, ""));
                }

                // Distractors for the initial variant; only the last one depends on FromChile.
                wordsFill.Add(new SylWord(0, "clock"));
                wordsFill.Add(new SylWord(0, "trumpet"));
                wordsFill.Add(new SylWord(0, "dolphin"));
                wordsFill.Add(new SylWord(0, "bull"));
                wordsFill.Add(new SylWord(0, "pineapple"));
                wordsFill.Add(new SylWord(0, "whistle"));
                wordsFill.Add(new SylWord(0, "dove"));
                wordsFill.Add(new SylWord(0, "chocolate"));
                wordsFill.Add(new SylWord(0, "monkey"));
                wordsFill.Add(new SylWord(0, "bat"));
                wordsFill.Add(new SylWord(0, "piranha"));
                wordsFill.Add(new SylWord(0, "tomato"));
                wordsFill.Add(new SylWord(0, "nest"));
                // "xylophone_cl" keeps its suffix here. StartGame strips "_cl" to build the sprite
                // id, and OnTouchIncorrectCard matches the stripped id back by appending "_cl".
                wordsFill.Add(new SylWord(0, "xylophone_cl"));
                wordsFill.Add(new SylWord(0, "planet"));
                wordsFill.Add(new SylWord(0, "dinosaur"));
                wordsFill.Add(new SylWord(0, "bear"));
                wordsFill.Add(new SylWord(0, "microphone"));
                wordsFill.Add(new SylWord(0, "microscope"));
                wordsFill.Add(new SylWord(0, "penguin"));
                wordsFill.Add(new SylWord(0, "sun"));
                if (DataController.instance.FromChile())
                {
                    wordsFill.Add(new SylWord(0, "tambourine"));
                }
                else
                {
                    wordsFill.Add(new SylWord(0, "trouser"));
                }
                break;

            case "LIN_VIS_Grid_Medial_Consonantal_1":
                UNAME_AC = "UAC_RCMP";
                companionMsg = "companion_select_object_that_name_medial_sound";
                folder = 2;
                // The medial variant uses P and M with three groups per letter and level, each a
                // pairing of three words, so repeated rounds within a level draw a different pair.
                // Example: P at level 1 pairs shoe/pencil, shoe/butterfly and butterfly/pencil.
                optionsGrid = new List<GridLetter>()
                {
                    new GridLetter("P"),
                    new GridLetter("M")
                };
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                };
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(1, "shoe"),
                    new SylWord(1, "pencil")
                }));
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(1, "shoe"),
                    new SylWord(1, "butterfly")
                }));
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(1, "butterfly"),
                    new SylWord(1, "pencil")
                }));
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(2, "snake"),
                    new SylWord(2, "trumpet")
                }));
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(2, "snake"),
                    new SylWord(2, "jupiter")
                }));
                groups.Add(new ConsonanticGroup("P", new SylWord[] {
                    new SylWord(2, "jupiter"),
                    new SylWord(2, "trumpet")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(1, "tomato"),
                    new SylWord(1, "camel")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(1, "tomato"),
                    new SylWord(1, "drum")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(1, "drum"),
                    new SylWord(1, "camel")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(2, "hat"),
                    new SylWord(2, "mushroom")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(2, "hat"),
                    new SylWord(2, "palm")
                }));
                groups.Add(new ConsonanticGroup("M", new SylWord[] {
                    new SylWord(2, "palm"),
                    new SylWord(2, "mushroom")
                }));

                wordsFill.Add(new SylWord(0, "flower"));
                wordsFill.Add(new SylWord(0, "clock"));
                wordsFill.Add(new SylWord(0, "dolphin"));
                wordsFill.Add(new SylWord(0, "bull"));
                wordsFill.Add(new SylWord(0, "pineapple"));
                wordsFill.Add(new SylWord(0, "horse"));
                wordsFill.Add(new SylWord(0, "whistle"));
                wordsFill.Add(new SylWord(0, "chocolate"));
                wordsFill.Add(new SylWord(0, "rocket"));
                wordsFill.Add(new SylWord(0, "monkey"));
                wordsFill.Add(new SylWord(0, "bat"));
                wordsFill.Add(new SylWord(0, "piranha"));
                wordsFill.Add(new SylWord(0, "nest"));
                wordsFill.Add(new SylWord(0, "xylophone_cl"));
                wordsFill.Add(new SylWord(0, "planet"));
                wordsFill.Add(new SylWord(0, "dinosaur"));
                wordsFill.Add(new SylWord(0, "bear"));
                wordsFill.Add(new SylWord(0, "calculator"));
                wordsFill.Add(new SylWord(0, "microphone"));
                wordsFill.Add(new SylWord(0, "pig"));
                wordsFill.Add(new SylWord(0, "penguin"));
                wordsFill.Add(new SylWord(0, "rabbit"));
                wordsFill.Add(new SylWord(0, "sun"));
                break;

            case "LIN_VIS_Grid_Final_Consonantal_1":
                UNAME_AC = "UAC_RCFP";
                companionMsg = "companion_select_object_that_name_final_sound";
                folder = 3;
                optionsGrid = new List<GridLetter>()
                {
                    new GridLetter("S"),
                    new GridLetter("L"),
                    new GridLetter("N")
                };
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2)
                };
                // For S, the bus word depends on FromChile: "bus" or "autobus". StartGame draws
                // "autobus" with the "bus_1" sprite. The last two S groups are shared by both
                // branches.
                if (DataController.instance.FromChile())
                {
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(1, "bus"),
                    new SylWord(1, "three")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(1, "bus"),
                    new SylWord(1, "cactus")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(2, "venus"),
                    new SylWord(2, "centipede")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(2, "rainbow"),
                    new SylWord(2, "centipede")
                }));
                }
                else
                {
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(1, "autobus"),
                    new SylWord(1, "three")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(1, "autobus"),
                    new SylWord(1, "cactus")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(2, "venus"),
                    new SylWord(2, "three")
                }));
                    groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(2, "rainbow"),
                    new SylWord(2, "three")
                }));
                }
                groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(1, "three"),
                    new SylWord(1, "cactus")
                }));
                groups.Add(new ConsonanticGroup("S", new SylWord[] {
                    new SylWord(2, "venus"),
                    new SylWord(2, "rainbow")
                }));
                // L and N follow the medial pattern of three pairings per level.
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(1, "sun"),
                    new SylWord(1, "tree")
                }));
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(1, "sun"),
                    new SylWord(1, "brush")
                }));
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(1, "brush"),
                    new SylWord(1, "tree")
                }));
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(2, "salt"),
                    new SylWord(2, "clover")
                }));
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(2, "salt"),
                    new SylWord(2, "blue")
                }));
                groups.Add(new ConsonanticGroup("L", new SylWord[] {
                    new SylWord(2, "blue"),
                    new SylWord(2, "clover")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(1, "lion"),
                    new SylWord(1, "mouse")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(1, "lion"),
                    new SylWord(1, "airplane")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(1, "airplane"),
                    new SylWord(1, "mouse")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(2, "heart"),
                    new SylWord(2, "truck")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(2, "heart"),
                    new SylWord(2, "dolphin")
                }));
                groups.Add(new ConsonanticGroup("N", new SylWord[] {
                    new SylWord(2, "dolphin"),
                    new SylWord(2, "truck")
                }));

                wordsFill.Add(new SylWord(0, "flower"));
                wordsFill.Add(new SylWord(0, "clock"));
                wordsFill.Add(new SylWord(0, "bull"));
                wordsFill.Add(new SylWord(0, "pineapple"));
                wordsFill.Add(new SylWord(0, "horse"));
                wordsFill.Add(new SylWord(0, "whistle"));
                wordsFill.Add(new SylWord(0, "dove"));
                wordsFill.Add(new SylWord(0, "chocolate"));
                wordsFill.Add(new SylWord(0, "rocket"));
                wordsFill.Add(new SylWord(0, "monkey"));
                wordsFill.Add(new SylWord(0, "bat"));
                wordsFill.Add(new SylWord(0, "camel"));
                wordsFill.Add(new SylWord(0, "piranha"));
                wordsFill.Add(new SylWord(0, "tomato"));
                wordsFill.Add(new SylWord(0, "nest"));
                wordsFill.Add(new SylWord(0, "xylophone_cl"));
                wordsFill.Add(new SylWord(0, "planet"));
                wordsFill.Add(new SylWord(0, "dinosaur"));
                wordsFill.Add(new SylWord(0, "bear"));
                wordsFill.Add(new SylWord(0, "calculator"));
                wordsFill.Add(new SylWord(0, "microphone"));
                wordsFill.Add(new SylWord(0, "microscope"));
                wordsFill.Add(new SylWord(0, "pig"));
                wordsFill.Add(new SylWord(0, "penguin"));
                wordsFill.Add(new SylWord(0, "rabbit"));
                break;
        }

        // folder 1, 2 or 3 picks the worm sprite, for example "textures/worm_2" for the medial
        // variant.
        wormObject.sprite = vfs.Get<Sprite>("textures/worm_" + folder, true);
        wormStick.sprite = vfs.Get<Sprite>("textures/stick");

        prefabUiLock = vfs.Get<GameObject>("prefabs/CardLocked");

        // The grid is shown fully opaque and built with TYPE_GRID.Other. numView 0 marks the grid
        // view, which the exit and back buttons test.
        m_canvasGroupGenericGrid.alpha = 1f;

        gridGeneric.ShowGrid();
        SetInfoGrid(TYPE_GRID.Other);

        numView = 0;
        // Takes the controller's exit button so that StartGame can hide it during a round.
        buttonBackMain = ChallengeController.instance.contButtonExitScene.gameObject;
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        debugText.text = "";
    }

    /// <summary>
    /// The letters in optionsGrid order become both the grid sprites and the options given to
    /// BuildGrid, with HandleActionCX as the selection callback. RefreshStarsAndLocks runs after
    /// BuildGrid because it walks the card transforms under gridGeneric.contenScrollView.
    /// </summary>
    void SetInfoGrid(TYPE_GRID typeGrid)
    {
        var letters = new List<string>();
        foreach (var letter in optionsGrid)
        {
            letters.Add(letter.letter);
        }
        gridGeneric.SetImgs(GetImageLetters(letters));
        gridGeneric.BuildGrid(letters, HandleActionCX, typeGrid, UNAME_AC, true, false, false, false);
        RefreshStarsAndLocks();
    }

    /// <summary>
    /// Returns one sprite per letter in the same order, named by prefix plus letter. Example: "P"
    /// gives "letter_challenge_03_fill_P".
    /// </summary>
    public List<Sprite> GetImageLetters(List<string> letters)
    {
        var letterSprites = new List<Sprite>();

        if (letters == null)
            Debug.LogError("<challenge> - NULL");

        foreach (string gridLetter in letters)
        {
            letterSprites.Add(vfs.Get<Sprite>("letter_challenge_03_fill_" + gridLetter));
        }
        return letterSprites;
    }

    private void HandleActionCX(string option)
    {
        // Hands the level list to the level bar starting at index 0; the selected letter always
        // restarts from the first level's bar.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        // The grid stops taking input while a round runs; BackButton makes it interactive again.
        m_canvasGroupGenericGrid.interactable = false;
        // Plays the letter sound for each group whose letter matches the option, ignoring case. A
        // non-empty soundVariation is appended after an underscore, for example "G" with "1" gives
        // "G_1".
        foreach (var cg in groups)
        {
            if (cg.letterLevel.ToLower() == option.ToLower())
            {
                var suffix = cg.soundVariation == "" ? "" : "_" + cg.soundVariation;
                gridGeneric.PlayOption(soundsVfs.Get<AudioClip>(cg.letterLevel + suffix));
            }
        }
        // Stored upper-case because StartGame compares it with letterLevel using exact equality.
        selectedLetterFromGrid = option.ToUpper();

        // Clearing every picked flag starts the letter session with all groups and distractors
        // available again.
        foreach (var cg in groups)
        {
            cg.picked = false;
        }
        foreach (var w in wordsFill)
        {
            w.picked = false;
        }
        touchedIncorrect = false;
        try
        {
            StartCoroutine(StartGame(1f));
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Destroys the previous lock overlays first so repeated refreshes do not stack them. The flag
    /// is reset so the walk starts fresh at the first card.
    /// </summary>
    private void RefreshStarsAndLocks()
    {
        Debug.Log("<grid><stars> = RefreshStarsAndLocks()");
        lockEverythingAfter = false;
        foreach (var go in locksList)
        {
            Destroy(go);
        }
        locksList = new List<GameObject>();

        if (cardOrderInGrid.Count == 0)
        {
            foreach (Transform row in gridGeneric.contenScrollView)
            {
                foreach (Transform c in row)
                {
                    cardOrderInGrid.Add(c);
                    HandleLocks(c);
                }
            }
        }
        else
        {
            foreach (Transform c in cardOrderInGrid)
            {
                HandleLocks(c);
            }
        }
    }

    #region Stars and locks

    /// <summary>
    /// Gives each card its star display and decides whether it gets a lock, based on
    /// lockEverythingAfter from the previous card. Example with stars 3, 1, 0, 0 in grid order: the
    /// first card shows full stars and clears the flag, the second shows one star and sets it, and
    /// the third and fourth get lock overlays and non-interactive buttons. A card is spared when
    /// optionsGrid has its letter with locked false. A 0-star card met while the flag is clear
    /// stays open and then sets the flag, so only the first unplayed card in order is playable.
    /// </summary>
    private void HandleLocks(Transform c)
    {
        var starUI = c.GetComponent<UIGridGenericCard>();
        int numStars = starUI.starsNumber;
        Debug.Log("<grid><stars> = HandleLocks() ns: " + numStars);
        if (numStars == 0)
        {
            if (lockEverythingAfter)
            {
                foreach (var l in optionsGrid)
                {
                    if (l.letter.ToLower() == starUI.option.ToLower() && !l.locked)
                    {
                        return;
                    }
                }
                c.GetComponent<Button>().interactable = false;
                var lockU = GameObject.Instantiate(prefabUiLock, c).GetComponent<RectTransform>();
                var rt = c.GetComponent<RectTransform>();
                lockU.anchoredPosition3D = Vector3.zero;
                lockU.sizeDelta = rt.sizeDelta;
                locksList.Add(lockU.gameObject);
            }
            lockEverythingAfter = true;
        }
        else if (numStars > 0)
        {
            if (numStars < 2)
            {
                lockEverythingAfter = true;
            }
            else
            {
                lockEverythingAfter = false;
            }

            // The arithmetic is integer before the float conversion: 1 star gives 33, 2 give 66
            // and 3 give 100.
            float percentageStar = numStars * 100 / 3;
            starUI.SetStars(percentageStar);
        }
    }

    #endregion

    #region [BUTTONS]

    /// <summary>
    /// In the grid view this closes the challenge; in the round view it shows the grid again and
    /// sets numView back to 0.
    /// </summary>
    public void TouchButtonExit()
    {
        if (numView == 0)
        {
            CloseChallenge();
        }
        else if (numView == 1)
        {
            gridGeneric.ShowGrid();
            numView = 0;
        }
    }

    /// <summary>
    /// In the round view this returns to the grid with progress reset. It stops the audio, clears
    /// level.finishLevel, sets currentLevel back to 0, refreshes locks, clears the cards, resets
    /// the level bar and makes the grid visible and interactive again. StopAllCoroutines comes
    /// last, which also cancels a pending StartGame or OnTouchCorrectCardCR.
    /// </summary>
    public void BackButton()
    {
        if (numView == 0)
        {
            CloseChallenge();
        }
        else if (numView == 1)
        {
            numView = 0;

            aEnv.Stop();
            level.finishLevel = false;
            currentLevel = 0;
            RefreshStarsAndLocks();

            ClearGame();
            ChallengeController.instance.leverBar.ResetLevelBarAll();
            ChallengeController.instance.leverBar.HideLevelBar();
            UIViewsController.instance.companionMsg.HideMessageNow();
            gridGeneric.gameObject.SetActive(true);
            m_canvasGroupGenericGrid.interactable = true;
            m_canvasGroupGenericGrid.alpha = 1f;
            StopAllCoroutines();
        }
    }

    #endregion

    #region [GAME MODE]

    /// <summary>
    /// Sets sizeWidth to 0.6 of the canvas width on tablets and 0.75 elsewhere, then derives a
    /// first cardRatio. Example: on a phone with widthCanvas 1000, sizeWidth is 750 and 4 cards
    /// give (750 - 75) / 4 = 168.75, capped to 100. The word cell becomes 750 / 4.5, about 166.7.
    /// The nt and np arguments are not read.
    /// </summary>
    void SetSizeLayout(float nt, float np, SylWord[] shuffledCards)
    {
        if (WelveLorInfo.IsTablet())
        {
            sizeWidth = widthCanvas * 0.6f;
            m_gridLayoutGroupCards.spacing = new Vector2(10f, 10f);
        }
        else
        {
            sizeWidth = widthCanvas * 0.75f;
            m_gridLayoutGroupCards.spacing = new Vector2(5f, 5f);
        }

        cardRatio = (sizeWidth - sizeWidth / 10f) / (shuffledCards.Length);

        cardRatio = cardRatio > 100 ? 100 : cardRatio;

        m_gridLayoutGroupWord.cellSize = Vector2.one * sizeWidth / (4.5f);
    }

    /// <summary>
    /// Hides the grid and the cards, resets currentPhase and destroys the previous round's cards.
    /// StartGame calls it before every round.
    /// </summary>
    private void ClearGame()
    {
        if (gridGeneric.gameObject.activeInHierarchy)
        {
            gridGeneric.gameObject.SetActive(false);
        }
        m_canvasGroupCards.alpha = 0f;
        m_canvasGroupGenericGrid.alpha = 0f;
        currentPhase = 0;
        foreach (Transform child in optionsContainer.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Sets up one round. It runs after HandleActionCX, after the second correct touch, and after a
    /// won level. level is taken and the round counters reset before the delay, and numView 1 marks
    /// the round view for the buttons. Example of the level walk: with two levels, a win at index 1
    /// moves currentLevel to 2, which sets finishChallenge and skips building a new round.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        correctOptions = new List<SylWord>();
        numView = 1;
        currentAttempts = 0;
        doneAttempts = false;
        yield return new WaitForSeconds(startDelay);
        buttonBack.SetActive(true);
        buttonBackMain.SetActive(false);
        ClearGame();

        // On a win, this advances currentLevel and shows the level-completed scene for
        // timeShowLevelCompleted before continuing.
        if (level.CheckIfWin())
        {
            currentLevel++;
            UIViewsController.instance.companionMsg.HideMessageNow();
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            // Shuffles the groups and takes the first unpicked group with the selected letter
            // whose words have level currentLevel + 1. Level index 0 therefore uses words marked
            // 1.
            groups.Shuffle();
            foreach (var g in groups)
            {
                if (g.letterLevel == selectedLetterFromGrid && g.words[0].level == (currentLevel + 1) && !g.picked)
                {
                    currentGroup = g;
                    currentGroup.picked = true;
                    break;
                }
            }
            uiTextLetter.text = currentGroup.letterLevel;
            /// Generar las cartas
            var correctCards = new List<SylWord>();
            foreach (SylWord g in currentGroup.words)
            {
                correctOptions.Add(g);
                correctCards.Add(g);
            }

            // Fills the round up to max[currentLevel] cards with distractors from a shuffled copy.
            // It skips picked words and words whose upper-case form starts with the letter.
            // Example for P at index 0: starting from 2 correct words, a shuffled run of
            // pineapple, clock, pig, bat skips pineapple, adds clock, skips pig and adds bat,
            // giving 4 cards.
            var incorrectWords = m_syllableController.ShuffleArray(wordsFill.ToArray());
            int[] max = new int[] { 4, 6 };
            var inx = 0;
            while (correctCards.Count < max[currentLevel])
            {
                if (!incorrectWords[inx].picked && !incorrectWords[inx].word.ToUpper().StartsWith(currentGroup.letterLevel))
                {
                    correctCards.Add(incorrectWords[inx]);
                    incorrectWords[inx].picked = true;
                }
                inx++;
            }
            cardsInGame = new List<ChallengeCard>();
            SylWord[] shuffledCards = null;

            shuffledCards = m_syllableController.ShuffleArray(correctCards.ToArray());

            m_gridLayoutGroupCards.enabled = true;
            SetSizeLayout(0.6f, 0.8f, shuffledCards);

            // Picks the column count and cell size by card count. Cells get a quarter or an eighth
            // more than cardRatio in the smaller layouts. Example: a phone with sizeWidth 750 and
            // 4 cards gives 2 columns and 750 / 3.4, about 220.6, capped to 100, so cells are 125
            // by 125. With 6 cards the result is 3 columns of 100 by 100.
            if (shuffledCards.Length <= 2)
            {
                m_gridLayoutGroupCards.constraintCount = shuffledCards.Length;
                m_gridLayoutGroupCards.cellSize = new Vector2(cardRatio + cardRatio / 8, cardRatio + cardRatio / 8);
            }
            else if (shuffledCards.Length == 3 || shuffledCards.Length == 4)
            {
                m_gridLayoutGroupCards.constraintCount = 2;
                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 3.5f;
                }
                else
                {
                    cardRatio = sizeWidth / 3.4f;
                }
                cardRatio = cardRatio > 100 ? 100 : cardRatio;
                m_gridLayoutGroupCards.cellSize = new Vector2(cardRatio + cardRatio / 4, cardRatio + cardRatio / 4);
            }
            else if (shuffledCards.Length == 6)
            {
                m_gridLayoutGroupCards.constraintCount = 3;

                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 3f;
                }
                else
                {
                    cardRatio = sizeWidth / 3.1f;
                }
                cardRatio = cardRatio > 100 ? 100 : cardRatio;
                m_gridLayoutGroupCards.cellSize = new Vector2(cardRatio, cardRatio);
            }
            else if (shuffledCards.Length == 9)
            {
                m_gridLayoutGroupCards.constraintCount = 3;

                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 4.1f;
                }
                else
                {
                    cardRatio = sizeWidth / 4.2f;
                }

                cardRatio = cardRatio > 100 ? 100 : cardRatio;
                m_gridLayoutGroupCards.cellSize = new Vector2(cardRatio, cardRatio);
            }
            // Each card id drops "_cl" and "_pelota", then the sprite is tried as id + "_1" and
            // then id + "_01". Example: "xylophone_cl" becomes "xylophone" and loads
            // "xylophone_1", or "xylophone_01" if the first is missing. Cards start
            // non-interactive.
            for (int i = 0; i < shuffledCards.Length; i++)
            {
                ChallengeCard c = Instantiate(cardPrefab, optionsContainer.transform).GetComponent<ChallengeCard>();
                string id = shuffledCards[i].id;
                if (id.Contains("_cl"))
                {
                    id = id.Replace("_cl", "");
                }
                if (id.Contains("_pelota"))
                {
                    id = id.Replace("_pelota", "");
                }
                Sprite sprite = vfs.Get<Sprite>(id + "_1");
                if (sprite == null)
                {
                    sprite = vfs.Get<Sprite>(id + "_01");
                }

                if (id == "autobus")
                {
                    sprite = vfs.Get<Sprite>("bus_1");
                }

                // A card counts as correct when its SylWord is == to one of currentGroup's words.
                // Distractors come from wordsFill, a separate list.
                var isCorrect = false;
                foreach (var cw in currentGroup.words)
                {
                    if (cw == shuffledCards[i])
                    {
                        isCorrect = true;
                        break;
                    }
                }
                c.Set(gameObject, id, sprite, isCorrect);
                c.interaction = false;
                cardsInGame.Add(c);
            }


            // Shows the instruction text followed by the letter and plays its clip. Halfway
            // through the clip Gus shows the letter model, for example "letter_p". The rest of the
            // clip plus 0.1 seconds is waited before the letter sound.
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(companionMsg) + " " + currentGroup.letterLevel);
            UIViewsController.instance.companionMsg.ShowMessage();
            aEnv.clip = soundsVfs.Get<AudioClip>(companionMsg);
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length / 2f);

            companionGus.AnimateShowObject(vfs.Get<GameObject>("letter_" + currentGroup.letterLevel.ToLower()));

            yield return new WaitForSeconds(aEnv.clip.length / 2f + 0.1f);

            // PlayPhonetic returns 0 when the instruction clip is still playing, so this wait can
            // be zero.
            yield return new WaitForSeconds(PlayPhonetic());

            // Fades the cards in over 0.5 seconds, then turns the layout group off so it no longer
            // rearranges them.
            LeanTween.alphaCanvas(m_canvasGroupCards, 1f, 0.5f);
            m_gridLayoutGroupCards.enabled = false;

            yield return new WaitForSeconds(1f);

            // Pins each card and plays its name one after another, waiting for each clip plus 0.2
            // seconds. "ball" and "school" use their "_cl" clips. Cards with no clip are pinned
            // without a wait.
            foreach (ChallengeCard c in cardsInGame)
            {
                /// mover a position correcta
                c.Pin();
                /// reproducir las cartas una por una
                AudioClip clip = null;
                /// Add more digraphs if needed 
                if (c.i18id == "ball" || c.i18id == "school")
                {
                    clip = soundsVfs.Get<AudioClip>(c.i18id + "_cl");
                }
                else
                {
                    clip = soundsVfs.Get<AudioClip>(c.i18id);
                }
                if (clip != null)
                {
                    aEnv.PlayOneShot(clip);
                    yield return new WaitForSeconds(clip.length + 0.2f);
                }
            }
            /// thats it, wait for user interaction
            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = true;
            }
        }
    }

    /// buttons
    public void PlayPhoneticButton()
    {
        // There is nothing to replay before the first round. While Gus is idle, this shows the
        // letter and calls PlayPhonetic by name after 2.7 seconds, discarding its returned length.
        if (currentGroup == null)
        {
            return;
        }
        if (companionGus.animating == false)
        {
            companionGus.AnimateShowObject(vfs.Get<GameObject>("letter_" + currentGroup.letterLevel.ToLower()));
            Invoke("PlayPhonetic", 2.7f);
        }
    }

    /// <summary>
    /// Plays the current letter sound and returns its length, so StartGame can wait that long. It
    /// returns 0 with no group, with audio already playing, or with no clip found. The clip is
    /// tried as letter plus the optional "_" + soundVariation, then as letter + "_1". Example: B
    /// with an empty variation tries "B" and then "B_1".
    /// </summary>
    public float PlayPhonetic()
    {
        if (currentGroup == null)
        {
            return 0f;
        }
        if (aEnv.isPlaying)
        {
            return 0f;
        }
        var suffix = currentGroup.soundVariation == "" ? "" : "_" + currentGroup.soundVariation;
        AudioClip clip = soundsVfs.Get<AudioClip>(currentGroup.letterLevel + suffix);
        if (clip == null)
        {
            clip = soundsVfs.Get<AudioClip>(currentGroup.letterLevel + "_1");
        }
        if (clip != null && aEnv)
        {
            aEnv.clip = clip;
            aEnv.Play();
            return aEnv.clip.length;
        }
        return 0f;
    }

    /// cards
    public void OnTouchCorrectCard(string i18id)
    {
        // Records the answer under UNAME_AC followed by the selected letter, for example
        // "UAC_RCMP" + "P". It locks every card, counts the phase and bounces the worm.
        companionGus.AnimateCorrectOption();
        ChallengeController.instance.SetOptionInCard(i18id, true, UNAME_AC + selectedLetterFromGrid);
        foreach (ChallengeCard c in cardsInGame)
        {
            c.interaction = false;
        }
        currentPhase++;
        LeanTween.scaleY(wormObject.gameObject, 1.1f, 0.2f).setEase(LeanTweenType.easeInOutCirc).setLoopPingPong(3);
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("kid_laugh"));
        // "school" maps straight to "school_cl". Other ids fall back to the "_cl" clip when the
        // plain clip is missing.
        if (i18id == "school")
        {
            i18id = "school_cl";
        }
        AudioClip word = soundsVfs.Get<AudioClip>(i18id);
        if (word == null)
        {
            word = soundsVfs.Get<AudioClip>(i18id + "_cl");
        }
        // Plays the success sound, the word and a random congratulation in sequence. The returned
        // total length is how long OnTouchCorrectCardCR waits.
        float timec = m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), word, ChallengeController.instance.GetAudioClipRandomCongratulation(false) }, 0);
        StartCoroutine(OnTouchCorrectCardCR(timec));
    }

    /// <summary>
    /// Raises the level bar at once, then waits for the feedback audio. A second correct touch,
    /// currentPhase 2, starts the next round after one second. Otherwise the player is prompted for
    /// the second object, the names of cards without an active checkmark are replayed, and touch is
    /// enabled again.
    /// </summary>
    IEnumerator OnTouchCorrectCardCR(float time)
    {
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        yield return new WaitForSeconds(time);
        if (currentPhase == 2)
        {
            companionGus.AnimateCongrats();
            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = false;
            }
            try
            {
                StartCoroutine(StartGame(1f));
            }
            catch (System.NullReferenceException e)
            {
                Debug.Log(e.Message);
            }
        }
        else
        {
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_now_select_second_object"));
            UIViewsController.instance.companionMsg.ShowMessage();
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_now_select_second_object");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length);
            foreach (ChallengeCard c in cardsInGame)
            {
                if (!c.checkmark.activeInHierarchy)
                {
                    c.Pin();
                    AudioClip clip = null;
                    /// Add more digraphs if needed 
                    if (c.i18id == "ball" || c.i18id == "school")
                    {
                        clip = soundsVfs.Get<AudioClip>(c.i18id + "_cl");
                    }
                    else
                    {
                        clip = soundsVfs.Get<AudioClip>(c.i18id);
                    }
                    if (clip != null)
                    {
                        aEnv.PlayOneShot(clip);
                        yield return new WaitForSeconds(clip.length + 0.2f);
                    }
                }
            }
            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = true;
            }
        }
    }

    /// <summary>
    /// Records the wrong touch against a random correct word, not the touched one. Example: with
    /// shoe and pencil correct, touching clock records shoe or pencil as false. Only the first
    /// numAttemps wrong touches of a round are recorded. Cards stay interactive afterwards.
    /// </summary>
    public void OnTouchIncorrectCard(string i18id)
    {
        companionGus.AnimateIncorrectOption();
        var val = i18id;
        if (correctOptions != null && correctOptions.Count > 0)
        {
            val = correctOptions[UnityEngine.Random.Range(0, correctOptions.Count)].id;
        }
        if (!doneAttempts)
        {
            ChallengeController.instance.SetOptionInCard(val, false, UNAME_AC + selectedLetterFromGrid);
            currentAttempts++;
            if (currentAttempts >= numAttemps)
            {
                doneAttempts = true;
            }
        }
        touchedIncorrect = true;
        AudioClip word = null;
        // Finds the touched word's sound through wordsFill. Card ids have "_cl" stripped, so the
        // id + "_cl" match lets "xylophone" find "xylophone_cl".
        foreach (SylWord d in wordsFill)
        {
            if (d.id == i18id || d.id == i18id + "_cl")
            {
                word = soundsVfs.Get<AudioClip>(d.id);
                if (word == null)
                {
                    word = soundsVfs.Get<AudioClip>(d.id + "_cl");
                }
                break;
            }
        }
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), word }, 0);
    }

    /// <summary>
    /// Touching Gus replays the letter the same way the phonetic button does.
    /// </summary>
    public void OnGusTouched()
    {
        PlayPhoneticButton();
    }

    #endregion

    #endregion
}
