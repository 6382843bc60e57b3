/*
 * Runs a two-step set-addition exercise. Start picks the activity code, levels, distractor range,
 * object names and equation table for activitySlug, then StartGame builds each round from an
 * unpicked equation of the current level: two rings of 3D objects rendered through two cameras, an
 * operator, a response group, and a row of draggable number cards. Dropping both addend cards
 * brings correctCount to 2 and starts PhaseTwo, which swaps in cards for the equation's response;
 * the third correct drop runs FinalPhase, which shows the response ring and starts StartGame
 * again. ClearGame resets per-round state at the start of every StartGame, and StartGame advances
 * currentLevel when the level reports a win. currentPhase (0 busy, 1 addends, 2 response) gates
 * TouchBanner, and animating keeps counting coroutines from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Round state lives in instance fields and ClearGame resets it. The level table, equation table
/// and asset locations are filled once in Start and kept across rounds.
/// </summary>
public class Challenge_MAT_VIS_1_Sum_Sets : Challenge
{
    /// <summary>
    /// Set in Awake. Being static, it keeps pointing at that object until another Awake replaces
    /// it.
    /// </summary>
    public static Challenge_MAT_VIS_1_Sum_Sets instance;
    /// <summary>
    /// Selects the configuration branch in Start, so it must be set before Start runs; an empty
    /// value falls back to "MAT_VIS_3_Sum_Sets". It also builds asset paths and decides the flag
    /// passed to CreateExperience.
    /// </summary>
    public static string activitySlug = "";

    #region CHALLENGE 3D

    [Header("=== GAME ===")]
    public GameObject circular_green_check;
    /// <summary>
    /// Holds the two addend groups and the operator. Its HorizontalLayoutGroup places them until
    /// StartGame turns it off.
    /// </summary>
    public Transform cardsContainer;
    /// <summary>
    /// Holds the single response group built from groupPrefab2.
    /// </summary>
    public Transform cardsContainer2;
    /// <summary>
    /// Parent of the draggable number cards in both phases. ClearGame empties it, and PhaseTwo
    /// empties it again before creating the response cards.
    /// </summary>
    public Transform optionsContainer;
    /// <summary>
    /// Parents of each addend's 3D objects. FinalPhase rebuilds container3D_1 with the response
    /// count.
    /// </summary>
    public Transform container3D_1;
    public Transform container3D_2;
    public ProceduralImageGroup finalGroup;
    public ParticleSystem fxSparkle;
    public Text uiTextFinalCount;
    public RawImage uiExp_3;
    public Camera camExp_1;
    public Camera camExp_2;
    /// <summary>
    /// Loaded through vfs in Start and set as the targets of camExp_1 and camExp_2. The addend
    /// groups receive them in StartGame, and uiExp_3 always shows rt_1.
    /// </summary>
    RenderTexture rt_1;
    RenderTexture rt_2;

    /// <summary>
    /// Every procedural image of the round, plus finalGroup. PigAdjust walks this list to size and
    /// border them, and PhaseTwo replaces it with only the response cards.
    /// </summary>
    List<ProceduralImageGroup> proceduralImageGroups = new List<ProceduralImageGroup>();
    /// <summary>
    /// Cards of the current phase. Their interactable flag goes on when the phase is ready and off
    /// after a completed step in OptionRight.
    /// </summary>
    List<ChallengeNumberCardDrag> cardsInGame = new List<ChallengeNumberCardDrag>();
    /// <summary>
    /// 3D objects of each addend ring, in creation order. OnTouchedExperienceGroupCR indexes them
    /// from 0 while counting aloud; objects FinalPhase creates with gid 0 are not recorded here.
    /// </summary>
    List<GameObject> expsg1 = new List<GameObject>();
    List<GameObject> expsg2 = new List<GameObject>();
    public CanvasGroup canvasGroupPhase1;
    public CanvasGroup canvasGroupPhase2;
    public CanvasGroup canvasGroupOptions;
    public CanvasGroup canvasGroupDropZone;

    /// <summary>
    /// The first three prefabs come from vfs and the number card from Resources.
    /// </summary>
    GameObject groupPrefab, groupPrefab2, plusPrefab, numberPrefab;
    /// <summary>
    /// Filled once in Start. Entries stay picked after use and nothing here clears the flag, so an
    /// equation is drawn at most once per run.
    /// </summary>
    List<NumberEquation> equations = new List<NumberEquation>();
    NumberEquation currentEquation;
    /// <summary>
    /// Names of the 3D objects shown in the rings. Start shuffles them once and pickExperienceIndex
    /// steps through them, one name per round.
    /// </summary>
    string[] experiences = new string[0];

    /// <summary>
    /// Correct drops in the current round: 1 after the first addend, 2 after both (PhaseTwo), 3
    /// after the response (FinalPhase). ClearGame sets it back to 0.
    /// </summary>
    int correctCount = 0;
    /// <summary>
    /// Card count per phase. Phase one shows up to answerAmount - 2 distractors plus both addends;
    /// phase two shows up to answerAmount - 1 distractors plus the response. Fewer appear when the
    /// range leaves too few numbers.
    /// </summary>
    int answerAmount = 5;
    /// <summary>
    /// ClearGame advances this before every round, including the first, and wraps to 0 after the
    /// last name. With nine names the order is 1..8, 0, 1…; with one name it stays 0.
    /// </summary>
    int pickExperienceIndex = 0;
    /// <summary>
    /// Group components of the first addend, second addend and response. They are assigned while a
    /// round is built and set to null in ClearGame.
    /// </summary>
    Sum_Sets_Group ssg1;
    Sum_Sets_Group ssg2;
    Sum_Sets_Group ssg3;
    /// <summary>
    /// Objects counted so far in the current tap on each ring. Each counting coroutine resets its
    /// counter to 0.
    /// </summary>
    int countg1 = 0;
    int countg2 = 0;
    /// <summary>
    /// Option-card size from GetCardRatio with 6 per row. It sets the option cell size, operator
    /// size, final count font size, and the size passed to cards and groups.
    /// </summary>
    float optsRatio = 0f;
    HorizontalLayoutGroup m_cardsHorizontalLayoutGroup;
    GridLayoutGroup m_cardsGridLayoutGroup;
    GridLayoutGroup m_optionsGridLayoutGroup;
    public GridLayoutGroup m_finalGridLayoutGroup;

    /// <summary>
    /// cardRatio uses 3 per row and drives PigAdjust sizes; borderRatio sets procedural image
    /// borders. StartGame recomputes both from widthCanvas every round.
    /// </summary>
    float cardRatio = 0f;
    float borderRatio = 0f;

    /// <summary>
    /// One entry per level, indexed by currentLevel and passed to leverBar in Start. Equations are
    /// matched to the level numbered currentLevel + 1.
    /// </summary>
    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    /// <summary>
    /// Inclusive range that CreateOptionsPool draws distractor numbers from.
    /// </summary>
    int countFrom, countTo;
    /// <summary>
    /// vfs loads prefabs and textures. soundsVfs loads instruction clips and number clips, which
    /// are named by their value ("0", "1", …).
    /// </summary>
    VFS vfs;
    VFS soundsVfs;
    /// <summary>
    /// 0 while a round is prepared or a phase changes, 1 while addend cards can be dropped, 2 while
    /// response cards can. TouchBanner ignores taps at 0 and picks its instruction clip by 1 or 2.
    /// </summary>
    public int currentPhase = 1;

    Button btnBanner;
    /// <summary>
    /// Activity code sent with every per-number result reported to ChallengeController.
    /// </summary>
    string slugAC = "";
    /// <summary>
    /// Zero-based index into challengeLevels. It goes up when the level reports a win, and reaching
    /// challengeLevels.Length ends the challenge.
    /// </summary>
    int currentLevel = 0;
    /// <summary>
    /// Addends of the round whose phase one finished last. In phase two they are reported again, as
    /// success or failure depending on the response drop.
    /// </summary>
    List<int> lastCorrectOptionsNumbers = new List<int>();
    /// <summary>
    /// Addends of the current round, rebuilt by every CreateOptionsPool call; the phase-two call
    /// leaves it empty.
    /// </summary>
    List<int> correctOptionsNumbers;
    /// <summary>
    /// Card number reported in phase one by OptionWrong and by OptionRight's first-drop branch.
    /// These methods read it but never assign it.
    /// </summary>
    [HideInInspector]
    public int numCard;
    /// <summary>
    /// Lets a wrong response card report the addends as failed only once per round; ClearGame
    /// resets it.
    /// </summary>
    bool oneTime = false;

    #endregion
    /// <summary>
    /// True while a counting coroutine runs, so OnTouchedExperienceGroup drops taps until it ends
    /// or OptionRight's StopAllCoroutines resets it.
    /// </summary>
    bool animating = false;

    /// <summary>
    /// Runs before Start, so instance and the cached layout groups are ready before the first round
    /// is built.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_cardsHorizontalLayoutGroup = cardsContainer.GetComponent<HorizontalLayoutGroup>();
        m_cardsGridLayoutGroup = cardsContainer.GetComponent<GridLayoutGroup>();
        m_optionsGridLayoutGroup = optionsContainer.GetComponent<GridLayoutGroup>();
    }


    // Start is called before the first frame update
    void Start()
    {
        Challenge.complexity = TypeComplexity.High;
        vfs = new VFS();
        soundsVfs = new VFS();

        activitySlug = string.IsNullOrEmpty(activitySlug) ? "MAT_VIS_3_Sum_Sets" : activitySlug;

        // AB MANAGER
        if (ABManager.GetInstance() != null)
        {
            // With an asset-bundle manager, both VFS instances use bundles. vfs gets the
            // upper-cased language folder, then the root; soundsVfs gets the language Sounds
            // folder, then the language folder.
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

        }
        else
        {
            // Without the manager, paths under AssetBundle/ combine the slug and the upper-cased
            // language code. For example, sounds come from
            // "AssetBundle/Challenges/<slug>/<LANG>/Sounds/", plus object-name and teacher-number
            // folders.
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        #region CHALLENGE 3D

        // Each branch sets the activity code, levels, distractor range, card count, object names
        // and equation table. Only equations whose level matches currentLevel + 1 are drawn in
        // StartGame.
        switch (activitySlug)
        {
            case "MAT_VIS_1_Sum_Sets":
                {
                    slugAC = "UAC_SDC05";
                    challengeLevels = new NorriRex.Level[]{
                            new NorriRex.Level(1,2),
                            new NorriRex.Level(2,2),
                            new NorriRex.Level(3,2),
                            new NorriRex.Level(4,2)
                        };
                    countFrom = 1;
                    countTo = 5;
                    answerAmount = 5;
                    experiences = new string[] { "apple", "pear", "banana", "avocado", "coconut", "pineapple", "tomato", "lemon", "orange" };
                    equations.Add(new NumberEquation(1, 5, 1, false, '+'));
                    equations.Add(new NumberEquation(1, 5, 2, false, '+'));
                    equations.Add(new NumberEquation(1, 5, 1, true, '+'));
                    equations.Add(new NumberEquation(2, 0, 1, true, '+'));
                    equations.Add(new NumberEquation(2, 0, 2, true, '+'));
                    equations.Add(new NumberEquation(2, 1, 2, true, '+'));
                    equations.Add(new NumberEquation(2, 1, 3, true, '+'));
                    equations.Add(new NumberEquation(3, 0, 3, true, '+'));
                    equations.Add(new NumberEquation(3, 2, 3, true, '+'));
                    equations.Add(new NumberEquation(3, 1, 3, true, '+'));
                    equations.Add(new NumberEquation(3, 0, 4, true, '+'));
                    equations.Add(new NumberEquation(4, 1, 4, true, '+'));
                    equations.Add(new NumberEquation(4, 2, 3, true, '+'));
                    equations.Add(new NumberEquation(4, 0, 5, true, '+'));
                }
                break;
            case "MAT_VIS_2_Sum_Sets":
                {
                    slugAC = "UAC_SDC610";

                    challengeLevels = new NorriRex.Level[]{
                            new NorriRex.Level(1,2),
                            new NorriRex.Level(2,2),
                            new NorriRex.Level(3,2),
                            new NorriRex.Level(4,2)
                        };
                    countFrom = 6;
                    countTo = 10;
                    answerAmount = 5;
                    experiences = new string[] { "ball" };
                    equations.Add(new NumberEquation(1, 3, 3, false, '+'));
                    equations.Add(new NumberEquation(1, 5, 1, true, '+'));
                    equations.Add(new NumberEquation(1, 6, 0, true, '+'));
                    equations.Add(new NumberEquation(1, 3, 4, true, '+'));
                    equations.Add(new NumberEquation(1, 5, 2, true, '+'));
                    equations.Add(new NumberEquation(1, 4, 4, true, '+'));
                    equations.Add(new NumberEquation(1, 5, 3, true, '+'));
                    equations.Add(new NumberEquation(2, 4, 2, true, '+'));
                    equations.Add(new NumberEquation(2, 5, 2, true, '+'));
                    equations.Add(new NumberEquation(2, 7, 0, true, '+'));
                    equations.Add(new NumberEquation(2, 7, 1, true, '+'));
                    equations.Add(new NumberEquation(2, 5, 4, true, '+'));
                    equations.Add(new NumberEquation(2, 6, 3, true, '+'));
                    equations.Add(new NumberEquation(2, 6, 4, true, '+'));
                    equations.Add(new NumberEquation(3, 1, 6, true, '+'));
                    equations.Add(new NumberEquation(3, 8, 0, true, '+'));
                    equations.Add(new NumberEquation(3, 7, 2, true, '+'));
                    equations.Add(new NumberEquation(3, 7, 3, true, '+'));
                    equations.Add(new NumberEquation(3, 8, 2, true, '+'));
                    equations.Add(new NumberEquation(4, 6, 2, true, '+'));
                    equations.Add(new NumberEquation(4, 9, 0, true, '+'));
                    equations.Add(new NumberEquation(4, 8, 1, true, '+'));
                    equations.Add(new NumberEquation(4, 5, 5, true, '+'));
                    equations.Add(new NumberEquation(4, 9, 1, true, '+'));
                    equations.Add(new NumberEquation(4, 10, 0, true, '+'));
                }
                break;
            case "MAT_VIS_3_Sum_Sets":
                {
                    slugAC = "UAC_SDC1120";

                    // IsLNN3 selects a 5–100 range and a twelve-entry table; otherwise the range
                    // is 11–20 with a much longer table.
                    if (PleIQDataTrackable.IsLNN3())
                    {
                        challengeLevels = new NorriRex.Level[]{
                            new NorriRex.Level(1,2),
                            new NorriRex.Level(2,2),
                            new NorriRex.Level(3,2),
                            new NorriRex.Level(4,2)
                        };
                        countFrom = 5;
                        countTo = 100;
                    }
                    else
                    {
                        challengeLevels = new NorriRex.Level[]{
                            new NorriRex.Level(1,2),
                            new NorriRex.Level(2,2),
                            new NorriRex.Level(3,2),
                            new NorriRex.Level(4,2)
                        };
                        countFrom = 11;
                        countTo = 20;
                    }

                    answerAmount = 5;

                    // The object names depend on two DataController checks, with IsFSC56 taking
                    // precedence over IsFSC45.
                    if (DataController.instance.IsFSC56())
                    {
                        experiences = new string[] { "ball_pelota", "ball_american", "ball_basketball", "ball_football" };
                    }
                    else
                    {
                        if (DataController.instance.IsFSC45())
                        {
                            experiences = new string[] {
                                "airplane",
                                "boat",
                                "bus",
                                "calculator",
                                "camera",
                                "canoe",
                                "car",
                                "clock",
                                "lightball",
                                "microscope",
                                "motorcycle",
                                "padlock",
                                "rocket",
                                "submarine",
                                "taxi",
                                "telescope",
                                "train"
                            };
                        }
                        else
                        {
                            experiences = new string[] { "ship_nave", "rocket", "shoe", "rose", "rainbow", "microphone", "mate_herb", "magnet", "coin" };
                        }
                    }

                    if (PleIQDataTrackable.IsLNN3())
                    {
                        equations.Add(new NumberEquation(1, 5, 5, true, '+'));
                        equations.Add(new NumberEquation(1, 10, 10, true, '+'));
                        equations.Add(new NumberEquation(1, 15, 15, true, '+'));
                        equations.Add(new NumberEquation(2, 20, 15, true, '+'));
                        equations.Add(new NumberEquation(2, 20, 20, true, '+'));
                        equations.Add(new NumberEquation(2, 10, 15, true, '+'));
                        equations.Add(new NumberEquation(3, 0, 20, true, '+'));
                        equations.Add(new NumberEquation(3, 25, 25, true, '+'));
                        equations.Add(new NumberEquation(3, 30, 20, true, '+'));
                        equations.Add(new NumberEquation(4, 50, 50, true, '+'));
                        equations.Add(new NumberEquation(4, 25, 75, true, '+'));
                        equations.Add(new NumberEquation(4, 60, 40, true, '+'));
                    }
                    else
                    {
                        equations.Add(new NumberEquation(1, 1, 10, true, '+'));
                        equations.Add(new NumberEquation(1, 2, 9, true, '+'));
                        equations.Add(new NumberEquation(1, 3, 8, true, '+'));
                        equations.Add(new NumberEquation(1, 4, 7, true, '+'));
                        equations.Add(new NumberEquation(1, 5, 6, true, '+'));

                        equations.Add(new NumberEquation(1, 2, 10, true, '+'));
                        equations.Add(new NumberEquation(1, 3, 9, true, '+'));
                        equations.Add(new NumberEquation(1, 4, 8, true, '+'));
                        equations.Add(new NumberEquation(1, 5, 7, true, '+'));
                        equations.Add(new NumberEquation(1, 6, 6, true, '+'));

                        equations.Add(new NumberEquation(1, 3, 10, true, '+'));
                        equations.Add(new NumberEquation(1, 4, 9, true, '+'));
                        equations.Add(new NumberEquation(1, 5, 8, true, '+'));
                        equations.Add(new NumberEquation(1, 6, 7, true, '+'));
                        equations.Add(new NumberEquation(1, 7, 6, true, '+'));

                        equations.Add(new NumberEquation(2, 0, 16, true, '+'));
                        equations.Add(new NumberEquation(2, 1, 15, true, '+'));
                        equations.Add(new NumberEquation(2, 2, 14, true, '+'));
                        equations.Add(new NumberEquation(2, 3, 13, true, '+'));
                        equations.Add(new NumberEquation(2, 4, 12, true, '+'));
                        equations.Add(new NumberEquation(2, 5, 11, true, '+'));
                        equations.Add(new NumberEquation(2, 6, 10, true, '+'));
                        equations.Add(new NumberEquation(2, 7, 9, true, '+'));
                        equations.Add(new NumberEquation(2, 8, 8, true, '+'));

                        equations.Add(new NumberEquation(2, 0, 15, true, '+'));
                        equations.Add(new NumberEquation(2, 1, 14, true, '+'));
                        equations.Add(new NumberEquation(2, 2, 13, true, '+'));
                        equations.Add(new NumberEquation(2, 3, 12, true, '+'));
                        equations.Add(new NumberEquation(2, 4, 11, true, '+'));
                        equations.Add(new NumberEquation(2, 5, 10, true, '+'));
                        equations.Add(new NumberEquation(2, 6, 9, true, '+'));
                        equations.Add(new NumberEquation(2, 7, 8, true, '+'));

                        equations.Add(new NumberEquation(2, 0, 14, true, '+'));
                        equations.Add(new NumberEquation(2, 1, 13, true, '+'));
                        equations.Add(new NumberEquation(2, 2, 12, true, '+'));
                        equations.Add(new NumberEquation(2, 3, 11, true, '+'));
                        equations.Add(new NumberEquation(2, 4, 10, true, '+'));
                        equations.Add(new NumberEquation(2, 5, 9, true, '+'));
                        equations.Add(new NumberEquation(2, 6, 8, true, '+'));

                        equations.Add(new NumberEquation(2, 0, 13, true, '+'));
                        equations.Add(new NumberEquation(2, 1, 12, true, '+'));
                        equations.Add(new NumberEquation(2, 2, 11, true, '+'));
                        equations.Add(new NumberEquation(2, 3, 10, true, '+'));
                        equations.Add(new NumberEquation(2, 4, 9, true, '+'));
                        equations.Add(new NumberEquation(2, 5, 8, true, '+'));
                        equations.Add(new NumberEquation(2, 6, 7, true, '+'));

                        equations.Add(new NumberEquation(2, 0, 12, true, '+'));
                        equations.Add(new NumberEquation(2, 1, 11, true, '+'));
                        equations.Add(new NumberEquation(2, 2, 10, true, '+'));
                        equations.Add(new NumberEquation(2, 3, 9, true, '+'));
                        equations.Add(new NumberEquation(2, 4, 8, true, '+'));
                        equations.Add(new NumberEquation(2, 5, 7, true, '+'));
                        equations.Add(new NumberEquation(2, 6, 6, true, '+'));

                        equations.Add(new NumberEquation(3, 0, 14, true, '+'));
                        equations.Add(new NumberEquation(3, 1, 13, true, '+'));
                        equations.Add(new NumberEquation(3, 2, 12, true, '+'));
                        equations.Add(new NumberEquation(3, 3, 11, true, '+'));
                        equations.Add(new NumberEquation(3, 4, 10, true, '+'));
                        equations.Add(new NumberEquation(3, 5, 9, true, '+'));
                        equations.Add(new NumberEquation(3, 6, 8, true, '+'));
                        equations.Add(new NumberEquation(3, 7, 7, true, '+'));

                        equations.Add(new NumberEquation(3, 0, 15, true, '+'));
                        equations.Add(new NumberEquation(3, 1, 14, true, '+'));
                        equations.Add(new NumberEquation(3, 2, 13, true, '+'));
                        equations.Add(new NumberEquation(3, 3, 12, true, '+'));
                        equations.Add(new NumberEquation(3, 4, 11, true, '+'));
                        equations.Add(new NumberEquation(3, 5, 10, true, '+'));
                        equations.Add(new NumberEquation(3, 6, 9, true, '+'));
                        equations.Add(new NumberEquation(3, 7, 8, true, '+'));

                        equations.Add(new NumberEquation(3, 0, 16, true, '+'));
                        equations.Add(new NumberEquation(3, 1, 15, true, '+'));
                        equations.Add(new NumberEquation(3, 2, 14, true, '+'));
                        equations.Add(new NumberEquation(3, 3, 13, true, '+'));
                        equations.Add(new NumberEquation(3, 4, 12, true, '+'));
                        equations.Add(new NumberEquation(3, 5, 11, true, '+'));
                        equations.Add(new NumberEquation(3, 6, 10, true, '+'));
                        equations.Add(new NumberEquation(3, 7, 9, true, '+'));
                        equations.Add(new NumberEquation(3, 8, 8, true, '+'));

                        equations.Add(new NumberEquation(3, 0, 17, true, '+'));
                        equations.Add(new NumberEquation(3, 1, 16, true, '+'));
                        equations.Add(new NumberEquation(3, 2, 15, true, '+'));
                        equations.Add(new NumberEquation(3, 3, 14, true, '+'));
                        equations.Add(new NumberEquation(3, 4, 13, true, '+'));
                        equations.Add(new NumberEquation(3, 5, 12, true, '+'));
                        equations.Add(new NumberEquation(3, 6, 11, true, '+'));
                        equations.Add(new NumberEquation(3, 7, 10, true, '+'));
                        equations.Add(new NumberEquation(3, 8, 9, true, '+'));

                        equations.Add(new NumberEquation(3, 0, 18, true, '+'));
                        equations.Add(new NumberEquation(3, 1, 17, true, '+'));
                        equations.Add(new NumberEquation(3, 2, 16, true, '+'));
                        equations.Add(new NumberEquation(3, 3, 15, true, '+'));
                        equations.Add(new NumberEquation(3, 4, 14, true, '+'));
                        equations.Add(new NumberEquation(3, 5, 13, true, '+'));
                        equations.Add(new NumberEquation(3, 6, 12, true, '+'));
                        equations.Add(new NumberEquation(3, 7, 11, true, '+'));
                        equations.Add(new NumberEquation(3, 8, 10, true, '+'));
                        equations.Add(new NumberEquation(3, 9, 9, true, '+'));

                        equations.Add(new NumberEquation(4, 0, 16, true, '+'));
                        equations.Add(new NumberEquation(4, 1, 15, true, '+'));
                        equations.Add(new NumberEquation(4, 2, 14, true, '+'));
                        equations.Add(new NumberEquation(4, 3, 13, true, '+'));
                        equations.Add(new NumberEquation(4, 4, 12, true, '+'));
                        equations.Add(new NumberEquation(4, 5, 11, true, '+'));
                        equations.Add(new NumberEquation(4, 6, 10, true, '+'));
                        equations.Add(new NumberEquation(4, 7, 9, true, '+'));
                        equations.Add(new NumberEquation(4, 8, 8, true, '+'));

                        equations.Add(new NumberEquation(4, 0, 17, true, '+'));
                        equations.Add(new NumberEquation(4, 1, 16, true, '+'));
                        equations.Add(new NumberEquation(4, 2, 15, true, '+'));
                        equations.Add(new NumberEquation(4, 3, 14, true, '+'));
                        equations.Add(new NumberEquation(4, 4, 13, true, '+'));
                        equations.Add(new NumberEquation(4, 5, 12, true, '+'));
                        equations.Add(new NumberEquation(4, 6, 11, true, '+'));
                        equations.Add(new NumberEquation(4, 7, 10, true, '+'));
                        equations.Add(new NumberEquation(4, 8, 9, true, '+'));

                        equations.Add(new NumberEquation(4, 0, 18, true, '+'));
                        equations.Add(new NumberEquation(4, 1, 17, true, '+'));
                        equations.Add(new NumberEquation(4, 2, 16, true, '+'));
                        equations.Add(new NumberEquation(4, 3, 15, true, '+'));
                        equations.Add(new NumberEquation(4, 4, 14, true, '+'));
                        equations.Add(new NumberEquation(4, 5, 13, true, '+'));
                        equations.Add(new NumberEquation(4, 6, 12, true, '+'));
                        equations.Add(new NumberEquation(4, 7, 11, true, '+'));
                        equations.Add(new NumberEquation(4, 8, 10, true, '+'));
                        equations.Add(new NumberEquation(4, 9, 9, true, '+'));

                        equations.Add(new NumberEquation(4, 0, 19, true, '+'));
                        equations.Add(new NumberEquation(4, 1, 18, true, '+'));
                        equations.Add(new NumberEquation(4, 2, 17, true, '+'));
                        equations.Add(new NumberEquation(4, 3, 16, true, '+'));
                        equations.Add(new NumberEquation(4, 4, 15, true, '+'));
                        equations.Add(new NumberEquation(4, 5, 14, true, '+'));
                        equations.Add(new NumberEquation(4, 6, 13, true, '+'));
                        equations.Add(new NumberEquation(4, 7, 12, true, '+'));
                        equations.Add(new NumberEquation(4, 8, 11, true, '+'));
                        equations.Add(new NumberEquation(4, 9, 10, true, '+'));

                        equations.Add(new NumberEquation(4, 0, 20, true, '+'));
                        equations.Add(new NumberEquation(4, 1, 19, true, '+'));
                        equations.Add(new NumberEquation(4, 2, 18, true, '+'));
                        equations.Add(new NumberEquation(4, 3, 17, true, '+'));
                        equations.Add(new NumberEquation(4, 4, 16, true, '+'));
                        equations.Add(new NumberEquation(4, 5, 15, true, '+'));
                        equations.Add(new NumberEquation(4, 6, 14, true, '+'));
                        equations.Add(new NumberEquation(4, 7, 13, true, '+'));
                        equations.Add(new NumberEquation(4, 8, 12, true, '+'));
                        equations.Add(new NumberEquation(4, 9, 11, true, '+'));
                        equations.Add(new NumberEquation(4, 10, 10, true, '+'));
                    }
                }
                break;
        }

        #endregion

        // Marks the challenge started, starts the timer, shows the UI and puts level 0 on the
        // level bar before the first round is built.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        groupPrefab = vfs.Get<GameObject>("prefabs/Group");
        groupPrefab2 = vfs.Get<GameObject>("prefabs/Group2");
        plusPrefab = vfs.Get<GameObject>("prefabs/Plus");
        // The card prefab comes from Resources, not vfs, so it does not depend on the asset
        // locations above.
        numberPrefab = Resources.Load<GameObject>("prefabs/challenges/NumberCardDragAndDrop");

        // Shuffled once, so each run walks the names in a different order.
        MathUtils.Shuffle(experiences);

        rt_1 = vfs.Get<RenderTexture>("textures/Experience_in_UI_1");
        rt_2 = vfs.Get<RenderTexture>("textures/Experience_in_UI_2");
        // Each camera renders into its own texture. uiExp_3 shares rt_1 with the first addend
        // group.
        camExp_1.targetTexture = rt_1;
        camExp_2.targetTexture = rt_2;
        uiExp_3.texture = rt_1;

        // Reuses a Button already on the companion banner and adds one only if missing, so banner
        // taps reach TouchBanner.
        if (UIViewsController.instance.companionMsg.gameObject.GetComponent<Button>() == null)
        {
            btnBanner = UIViewsController.instance.companionMsg.gameObject.AddComponent<Button>();
        }
        else
        {
            btnBanner = UIViewsController.instance.companionMsg.gameObject.GetComponent<Button>();
        }

        btnBanner.onClick.AddListener(TouchBanner);

        // First round, with the default 0.5 s delay.
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// StartGame calls this before its win check, so the previous round's objects go whether or not
    /// the level advances. Unity's Destroy is deferred to the end of the frame, so destroying
    /// children while iterating their transforms is fine.
    /// </summary>
    void ClearGame()
    {
        // Phase 0 blocks banner replays until the new round reaches phase 1.
        currentPhase = 0;
        proceduralImageGroups = new List<ProceduralImageGroup>();
        cardsInGame = new List<ChallengeNumberCardDrag>();
        currentEquation = null;
        oneTime = false;

        // With nine names, index 8 wraps to 0; with a single name the condition is false and the
        // index stays 0.
        if (pickExperienceIndex < experiences.Length - 1)
        {
            pickExperienceIndex++;
        }
        else
        {
            pickExperienceIndex = 0;
        }

        // Both phase canvases start hidden: StartGame fades phase 1 in and FinalPhase fades phase
        // 2 in.
        canvasGroupPhase1.alpha = 0f;
        canvasGroupPhase2.alpha = 0f;
        correctCount = 0;
        ssg1 = null;
        ssg2 = null;
        ssg3 = null;
        countg1 = 0;
        countg2 = 0;
        expsg1 = new List<GameObject>();
        expsg2 = new List<GameObject>();
        foreach (Transform t in container3D_1)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in container3D_2)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in cardsContainer)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in cardsContainer2)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in optionsContainer)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Builds one round, finishing a level first if it is won. After the delay and ClearGame, a won
    /// level advances currentLevel, hides the UI canvas and runs the level-completed calls around a
    /// wait of timeShowLevelCompleted; a finished challenge stops there. Otherwise it draws an
    /// unpicked equation for currentLevel + 1 and builds the addend groups with their rings, the
    /// operator, the response group and the phase-one cards. It then plays the instruction and
    /// enables dragging. Start and FinalPhase call it.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Read before ClearGame and the win check, so the win is judged on the level that was just
        // played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;
            // Example with four levels: a win at currentLevel 3 makes it 4, which equals Length
            // and sets finishChallenge.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        // After a win that leaves levels remaining, the next round is built in this same call at
        // the new level.
        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            cardRatio = UIViewsController.instance.GetCardRatio(widthCanvas, 3, 100);
            borderRatio = UIViewsController.instance.GetBorderRatio(widthCanvas);
            optsRatio = UIViewsController.instance.GetCardRatio(widthCanvas, 6, 100);
            m_cardsHorizontalLayoutGroup.spacing = UIViewsController.instance.GetSpacingRatio().x;

            // Only unpicked equations of the current level qualify, and the first after shuffling
            // is taken. eqsPrepare[0] throws on an empty list, so each level's table needs at
            // least as many equations as rounds played before CheckIfWin reports a win.
            List<NumberEquation> eqsPrepare = new List<NumberEquation>();
            foreach (NumberEquation eq in equations)
            {
                if (eq.level == currentLevel + 1 && !eq.picked)
                {
                    eqsPrepare.Add(eq);
                }
            }
            MathUtils.Shuffle(eqsPrepare);
            currentEquation = eqsPrepare[0];
            // currentEquation is one of the list's own objects, so this marks it picked and keeps
            // it out of later draws.
            foreach (NumberEquation eq in equations)
            {
                if (currentEquation == eq)
                {
                    eq.picked = true;
                    break;
                }
            }
            // The integer Random.Range excludes 100, so only 51–99 (49 of 100 values) call Swap.
            // That happens before the groups read first and second.
            if (Random.Range(0, 100) > 50)
            {
                currentEquation.Swap();
            }

            m_cardsHorizontalLayoutGroup.enabled = true;
            GameObject oprt = null;
            ProceduralImageGroup pig;
            // Group 1 gets +anchor and group 2 gets -anchor; a 1080-wide canvas gives about
            // ±154.3.
            float anchor = widthCanvas / 7f;

            pig = Instantiate(groupPrefab, cardsContainer).GetComponent<ProceduralImageGroup>();
            proceduralImageGroups.Add(pig);
            ssg1 = pig.GetComponent<Sum_Sets_Group>();
            // Each addend group and its ring are built from the same number, so expsg1 and expsg2
            // hold first and second objects for counting.
            ssg1.Set(1, currentEquation.first, rt_1, optsRatio, anchor, heightCanvas);
            CreateExperiencesCircle(currentEquation.first, container3D_1, 1);

            // oprt is assigned only in the '+' case, and every equation in the tables uses '+'.
            // The operator's optsRatio/2 size is later replaced by PigAdjust's cardRatio/5.
            switch (currentEquation.operatorType)
            {
                case '+':
                    pig = Instantiate(plusPrefab, cardsContainer).GetComponent<ProceduralImageGroup>();
                    pig.name = "operator";
                    pig.GetComponent<RectTransform>().sizeDelta = new Vector2(optsRatio / 2, optsRatio / 2);
                    proceduralImageGroups.Add(pig);
                    oprt = pig.gameObject;
                    break;
            }
            pig = Instantiate(groupPrefab, cardsContainer).GetComponent<ProceduralImageGroup>();
            proceduralImageGroups.Add(pig);
            ssg2 = pig.GetComponent<Sum_Sets_Group>();
            ssg2.Set(2, currentEquation.second, rt_2, optsRatio, -anchor, heightCanvas);
            CreateExperiencesCircle(currentEquation.second, container3D_2, 2);

            ProceduralImageGroup pig2 = Instantiate(groupPrefab2, cardsContainer2).GetComponent<ProceduralImageGroup>();
            proceduralImageGroups.Add(pig2);
            ssg3 = pig2.GetComponent<Sum_Sets_Group>();
            // The response group gets no render texture and a zero anchor.
            ssg3.Set(3, currentEquation.GetResponse(), null, optsRatio, 0, 1f);

            yield return new WaitForSeconds(0.2f);

            List<int> optionsPool = CreateOptionsPool();
            // Cells of the final display are square, half the canvas width on each side.
            m_finalGridLayoutGroup.cellSize = new Vector2(widthCanvas / 2f, widthCanvas / 2f);
            // finalGroup joins the list so PigAdjust sizes and borders it with the rest.
            proceduralImageGroups.Add(finalGroup);
            uiTextFinalCount.fontSize = Mathf.RoundToInt(optsRatio);

            m_optionsGridLayoutGroup.enabled = true;
            m_optionsGridLayoutGroup.cellSize = new Vector2(optsRatio * .8f, optsRatio);
            m_optionsGridLayoutGroup.constraintCount = answerAmount;
            foreach (int op in optionsPool)
            {
                GameObject cardGO = Instantiate(numberPrefab, optionsContainer);
                proceduralImageGroups.Add(cardGO.GetComponent<ProceduralImageGroup>());
                ChallengeNumberCardDrag cardScript = cardGO.GetComponent<ChallengeNumberCardDrag>();
                // Phase-one cards get mainScript pointing back to this instance.
                cardScript.mainScript = this;
                cardScript.Set(op, optsRatio / 2, gameObject);
                cardsInGame.Add(cardScript);
            }

            // Runs after every group and card is in the list, overriding sizes set above.
            PigAdjust();

            yield return new WaitForSeconds(0.2f);

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_count_sets_elements_and_drag"));
            UIViewsController.instance.companionMsg.ShowMessage(0f);
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_count_sets_elements_and_drag");
            aEnv.Play();

            // The instruction clip is split in halves. At the halfway point the horizontal layout
            // is frozen and phase one fades in; at the end the options grid is frozen and the
            // cards become draggable.
            yield return new WaitForSeconds(aEnv.clip.length / 2f);

            // Turning the layout group off leaves each child where it was last placed. Moving the
            // operator to the last sibling then changes only draw order (drawn last, so on top),
            // without reflowing.
            m_cardsHorizontalLayoutGroup.enabled = false;

            yield return new WaitForSeconds(0.2f);

            oprt.transform.SetAsLastSibling();

            LeanTween.alphaCanvas(canvasGroupPhase1, 1f, 1f);

            yield return new WaitForSeconds(aEnv.clip.length / 2f);

            // With the grid off, dragged cards are not pulled back into grid cells.
            m_optionsGridLayoutGroup.enabled = false;
            foreach (ChallengeNumberCardDrag op in cardsInGame)
            {
                op.interactable = true;
            }

            // The banner shrinks to 1/2.5 on tablets and 1/2 elsewhere; TouchBanner restores full
            // size while replaying.
            if (WelveLorInfo.IsTablet())
                SetBannerScale(Vector3.one / 2.5f);
            else
                SetBannerScale(Vector3.one / 2f);
            // TouchBanner responds only from this point on.
            currentPhase = 1;
        }
    }

    /// <summary>
    /// Returns shuffled card values. In phase one (isAnswer false), numbers countFrom..countTo
    /// other than the two addends are cut to answerAmount - 2, then both addends are added and
    /// recorded in correctOptionsNumbers. In phase two, numbers other than the response are cut to
    /// answerAmount - 1, then the response is added. Example: range 1–5 with addends 2 and 3 leaves
    /// distractors 1, 4 and 5; three is not more than 3, so all are kept and the pool has five
    /// cards.
    /// </summary>
    List<int> CreateOptionsPool(bool isAnswer = false)
    {
        int response = currentEquation.GetResponse();
        int first = currentEquation.first;
        int second = currentEquation.second;
        List<int> optionsPool = new List<int>();
        List<int> distractors = new List<int>();
        // Rebuilt on every call, and the phase-two call leaves it empty. That is why OptionRight
        // copies the addends into lastCorrectOptionsNumbers before PhaseTwo runs.
        correctOptionsNumbers = new List<int>();

        if (isAnswer)
        {
            for (int i = countFrom; i <= countTo; i++)
            {
                if (i != response) distractors.Add(i);
            }
            MathUtils.Shuffle(distractors);
            // Example: range 11–20 with response 15 gives nine distractors, and the first four
            // after shuffling are kept. With too few distractors, all are used and the pool is
            // smaller.
            if (distractors.Count > (answerAmount - 1))
            {
                int inc = 0;
                while (optionsPool.Count < (answerAmount - 1))
                {
                    optionsPool.Add(distractors[inc]);
                    inc++;
                }
            }
            else
            {
                // The distractor list itself becomes the pool, and the response is appended to it.
                optionsPool = distractors;
            }
            optionsPool.Add(response);
            MathUtils.Shuffle(optionsPool);
        }
        else
        {
            for (int i = countFrom; i <= countTo; i++)
            {
                if (i != first && i != second) distractors.Add(i);
            }
            MathUtils.Shuffle(distractors);
            // Example: range 6–10 with addends 3 and 3 gives five distractors, of which three are
            // kept, then 3 is added twice. Equal addends therefore produce two cards with the same
            // value.
            if (distractors.Count > (answerAmount - 2))
            {
                int inc = 0;
                while (optionsPool.Count < (answerAmount - 2))
                {
                    optionsPool.Add(distractors[inc]);
                    inc++;
                }
            }
            else
            {
                optionsPool = distractors;
            }
            correctOptionsNumbers.Add(first);
            correctOptionsNumbers.Add(second);
            optionsPool.Add(first);
            optionsPool.Add(second);
            MathUtils.Shuffle(optionsPool);
        }

        return optionsPool;
    }

    /// <summary>
    /// Spawns amt objects of the round's name under container and spreads them on a ring around the
    /// Z axis. The first stays where CreateExperience put it; the rest alternate between radius
    /// 0.55 (odd index) and 0.35 (even index), each varied by up to ±0.05. gid 1 or 2 records them
    /// for counting, and any other gid leaves them unrecorded. Example, amt 4: step 90°, object 0
    /// stays put, then 1 at 180°, 2 at 270°, 3 at 360°.
    /// </summary>
    void CreateExperiencesCircle(int amt, Transform container, int gid)
    {
        // Zero objects means an empty ring; returning here also keeps 360 / amt from dividing by
        // zero.
        if (amt == 0) return;

        float angle = 360 / amt;
        float currAngle = angle;

        for (int i = 0; i < amt; i++)
        {
            // The last argument is false only for MAT_VIS_3_Sum_Sets.
            GameObject exp = CreateExperience(experiences[pickExperienceIndex], vfs, container, activitySlug == "MAT_VIS_3_Sum_Sets" ? false : true);
            Rigidbody rb = exp.GetComponent<Rigidbody>();
            // A kinematic body without gravity and with zero velocity is not moved by physics, so
            // objects stay where the ring places them.
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = true;
                rb.velocity = Vector3.zero;
            }
            Quaternion rotation = Quaternion.AngleAxis(currAngle, Vector3.forward);
            Vector3 position = Vector3.zero;
            float offset = 0f;
            // Index 0 keeps offset 0 and so stays at its spawn point, in the ring's centre.
            if (i > 0)
            {
                offset = (i % 2) == 0 ? .35f : .55f;
                offset += Random.Range(-.05f, .05f);
            }
            // The offset is added to the spawn position, so the ring is centred where
            // CreateExperience placed each object.
            position = exp.transform.position + (rotation * Vector3.right * offset);

            exp.transform.position = position;

            currAngle += angle;

            if (gid == 1)
            {
                expsg1.Add(exp);
            }
            else if (gid == 2)
            {
                expsg2.Add(exp);
            }
        }
    }

    /// <summary>
    /// Sizes each procedural image by role and sets its borders; the list defaults to
    /// proceduralImageGroups. The response group (the "Group2(Clone)" name Instantiate gives a
    /// prefab named Group2) gets cardRatio/3, the operator cardRatio/5, and everything else
    /// cardRatio × 1.5 on tablets or × 1.2 elsewhere. Example, cardRatio 300: response 100,
    /// operator 60, others 450 or 360.
    /// </summary>
    void PigAdjust(List<ProceduralImageGroup> pigroup = null)
    {
        pigroup = pigroup == null ? proceduralImageGroups : pigroup;
        foreach (ProceduralImageGroup pig in pigroup)
        {
            RectTransform rt = pig.GetComponent<RectTransform>();
            if (rt.name == "Group2(Clone)")
            {
                rt.sizeDelta = Vector2.one * cardRatio / 3f;
            }
            else
            {
                if (WelveLorInfo.IsTablet())
                    rt.sizeDelta = pig.name.Equals("operator") ? Vector2.one * cardRatio / 5f : Vector2.one * cardRatio * 1.5f;
                else
                    rt.sizeDelta = pig.name.Equals("operator") ? Vector2.one * cardRatio / 5f : Vector2.one * cardRatio * 1.2f;
            }
            pig.Set(borderRatio, borderRatio + 2);
        }
    }

    // Finalizes Phase One
    IEnumerator PhaseTwo()
    {
        // Started by OptionRight once both addends are placed, and keeps phase 0 throughout. It
        // waits 3 s, plays the addition instruction and shows the addend groups' lines, then
        // replaces the cards with response options. Finally it fades them in, enables dragging,
        // shows the empty response slot and sets phase 2.
        currentPhase = 0;
        SetBannerScale(Vector3.one);

        // aEnv.clip is replaced only after this wait, so the congratulation OptionRight queued
        // with a 1 s delay starts first.
        yield return new WaitForSeconds(3f);

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_good_now_check_set_addition"));
        UIViewsController.instance.companionMsg.ShowMessage(0f);
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_good_now_check_set_addition");
        aEnv.Play();

        ssg1.ShowLines();
        ssg2.ShowLines();

        yield return new WaitForSeconds(aEnv.clip.length);

        canvasGroupOptions.alpha = 0f;
        canvasGroupDropZone.alpha = 0f;

        foreach (Transform t in optionsContainer)
        {
            Destroy(t.gameObject);
        }
        // Builds the phase-two pool, which also empties correctOptionsNumbers.
        List<int> optionsPool = CreateOptionsPool(true);

        m_optionsGridLayoutGroup.enabled = true;
        // New lists, so PigAdjust and the interactable toggles touch only the response cards.
        cardsInGame = new List<ChallengeNumberCardDrag>();
        proceduralImageGroups = new List<ProceduralImageGroup>();
        foreach (int op in optionsPool)
        {
            GameObject cardGO = Instantiate(numberPrefab, optionsContainer);
            proceduralImageGroups.Add(cardGO.GetComponent<ProceduralImageGroup>());
            ChallengeNumberCardDrag cardScript = cardGO.GetComponent<ChallengeNumberCardDrag>();
            cardScript.Set(op, optsRatio / 2, gameObject);
            cardsInGame.Add(cardScript);
        }
        PigAdjust();

        yield return new WaitForSeconds(.5f);

        // Both canvases were zeroed before the cards were built, so the new cards appear by fading
        // in.
        LeanTween.alphaCanvas(canvasGroupOptions, 1f, 1f);
        LeanTween.alphaCanvas(canvasGroupDropZone, 1f, .2f);

        // The grid is turned off before cards become interactable, as in phase one.
        m_optionsGridLayoutGroup.enabled = false;
        foreach (ChallengeNumberCardDrag op in cardsInGame)
        {
            op.interactable = true;
        }

        yield return new WaitForSeconds(.2f);

        ssg3.ShowResponseEmpty();

        // Phase 2 makes TouchBanner replay the addition instruction.
        currentPhase = 2;
    }

    // Finalizes Phase Two
    IEnumerator FinalPhase()
    {
        // Started by OptionRight at the third correct drop, after StopAllCoroutines. After 3 s it
        // hides the banner, speaks the response number, swaps phase one's canvas for phase two's,
        // rebuilds container3D_1 with response objects, and shows the count with sparkles. Another
        // 3 s later it fades out and starts the next round with a 1.5 s delay.
        yield return new WaitForSeconds(3f);

        UIViewsController.instance.companionMsg.HideMessageNow();


        // Number clips are named by their value, e.g. "7" for a response of 7.
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(currentEquation.GetResponse().ToString()));


        canvasGroupPhase1.alpha = 0f;

        LeanTween.alphaCanvas(canvasGroupPhase2, 1f, 1f);

        // The old ring is destroyed and a new one built in the same container with gid 0, so
        // expsg1 is left unchanged.
        foreach (Transform t in container3D_1)
        {
            Destroy(t.gameObject);
        }

        CreateExperiencesCircle(currentEquation.GetResponse(), container3D_1, 0);

        uiTextFinalCount.text = currentEquation.GetResponse().ToString();
        fxSparkle.Play();

        yield return new WaitForSeconds(3f);

        LeanTween.alphaCanvas(canvasGroupPhase2, 0f, 1f);

        // currentPhase stays 2 through this phase; ClearGame in StartGame sets it to 0.
        StartCoroutine(StartGame(1.5f));
    }

    /// <summary>
    /// Tweens the companion banner to scl over 1 s, starting after delay seconds when delay is
    /// positive.
    /// </summary>
    void SetBannerScale(Vector3 scl, float delay = 0f)
    {
        if (delay > 0)
        {
            LeanTween.scale(UIViewsController.instance.companionMsg.gameObject, scl, 1f).setDelay(delay);
        }
        else
        {
            LeanTween.scale(UIViewsController.instance.companionMsg.gameObject, scl, 1f);
        }

    }
    /// <summary>
    /// Replays the current phase's instruction; taps are ignored while audio plays or in phase 0.
    /// If the banner is shrunk and not tweening, the phase 1 or phase 2 clip plays and the banner
    /// grows to full size. Every tap that passes the first check then schedules a shrink after
    /// aEnv.clip's length, which is the last assigned clip when nothing new played.
    /// </summary>
    public void TouchBanner()
    {
        if (aEnv.isPlaying || currentPhase == 0)
            return;

        // A scale below 1 means the banner is in the reduced state set at the end of StartGame.
        if (UIViewsController.instance.companionMsg.transform.localScale.x < 1f)
        {
            if (!LeanTween.isTweening(UIViewsController.instance.companionMsg.gameObject))
            {
                if (currentPhase == 1)
                {
                    aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_count_sets_elements_and_drag");
                    aEnv.Play();
                }
                else if (currentPhase == 2)
                {
                    aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_good_now_check_set_addition");
                    aEnv.Play();
                }
                SetBannerScale(Vector3.one);
            }
        }
        if (WelveLorInfo.IsTablet())
            SetBannerScale(Vector3.one / 2.5f, aEnv.clip.length);
        else
            SetBannerScale(Vector3.one / 2f, aEnv.clip.length);
    }



    /// <summary>
    /// Speaks a number by loading the clip named after it, e.g. "3".
    /// </summary>
    public void OnTouch(int value)
    {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(value.ToString()));
    }

    /// <summary>
    /// Handles a dropped card that does not fit. The phase is told apart by correctCount, not
    /// currentPhase, and a wrong-card sound plays either way. In phase one, numCard is reported as
    /// failed on every wrong drop.
    /// </summary>
    public void OptionWrong(object[] param)
    {
        // correctCount is 2 only during phase two, so a wrong sum card marks this round's addends
        // as failed, once per round thanks to oneTime.
        if (correctCount == 2)
        {
            Debug.Log("<challenge> Wrong F2");
            if (!oneTime)
            {
                foreach (var lastCorrectOptionNumber in lastCorrectOptionsNumbers)
                {
                    ChallengeController.instance.SetOptionInCard(lastCorrectOptionNumber.ToString(), false, slugAC);
                }
                oneTime = true;
            }
        }
        else
        {
            Debug.Log("<challenge> Wrong F1");
            if (!string.IsNullOrEmpty(numCard.ToString()))
            {
                ChallengeController.instance.SetOptionInCard(numCard.ToString(), false, slugAC);
            }
        }

        AudioClip ac = GetAudioClip("Touch/card_wrong", "EN");
        aEnv.PlayOneShot(ac);
    }

    /// <summary>
    /// Handles a correct drop: param[0] is the number and param[1] the card's GameObject, which
    /// receives OnEndDragCallback with it. correctCount selects the outcome. At 1, numCard is
    /// reported and a success sound plays. At 2, the cards are locked, both addends are reported
    /// and PhaseTwo starts. At 3, the level bar advances, the cards are locked and FinalPhase
    /// starts.
    /// </summary>
    public void OptionRight(object[] param)
    {
        // The cast requires param[0] to be a boxed int.
        int correctNumber = (int)param[0];
        correctCount++;
        ((GameObject)param[1]).SendMessage("OnEndDragCallback", correctNumber);
        if (correctCount == 2)
        {
            // The success sound plays at once, and a random congratulation plays 1 s later as
            // aEnv.clip.
            aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
            aEnv.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
            aEnv.PlayDelayed(1.0f);

            foreach (ChallengeNumberCardDrag op in cardsInGame)
            {
                op.interactable = false;
            }
            foreach (var correctOptionsNumber in correctOptionsNumbers)
            {
                ChallengeController.instance.SetOptionInCard(correctOptionsNumber.ToString(), true, slugAC);
            }
            // lastCorrectOptionsNumbers is cleared first, so it holds only this round's addends.
            lastCorrectOptionsNumbers.Clear();
            lastCorrectOptionsNumbers.AddRange(correctOptionsNumbers);
            Debug.Log("<challenge> Correct F2");
            StartCoroutine(PhaseTwo());
        }
        else if (correctCount == 3)
        {
            // Only a round completed through both phases advances the level bar.
            ChallengeController.instance.leverBar.IncreaseLevelBar();

            aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
            aEnv.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
            aEnv.PlayDelayed(1.0f);

            foreach (ChallengeNumberCardDrag op in cardsInGame)
            {
                op.interactable = false;
            }

            // StopAllCoroutines here also ends a PhaseTwo or counting coroutine still running, so
            // animating is reset afterwards; FinalPhase must be started after this call or it would
            // be stopped too.
            StopAllCoroutines();
            animating = false;

            StartCoroutine(FinalPhase());
            // The stored addends are reported as success when the response is right. OptionWrong
            // may already have reported them as failed once in this phase.
            foreach (var correctOptionNumber in lastCorrectOptionsNumbers)
            {
                ChallengeController.instance.SetOptionInCardOnlySuccess(correctOptionNumber.ToString(), slugAC);
            }
            Debug.Log("<challenge> Correct F3");
        }
        else
        {
            if (!string.IsNullOrEmpty(numCard.ToString()))
            {
                ChallengeController.instance.SetOptionInCardOnlySuccess(numCard.ToString(), slugAC);
            }
            aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        }
    }

    /// <summary>
    /// Taps during a running count are dropped, not queued.
    /// </summary>
    public void OnTouchedExperienceGroup(int gid, int value)
    {
        if (animating) return;

        StartCoroutine(OnTouchedExperienceGroupCR(gid, value));
    }

    /// <summary>
    /// Counts the tapped ring aloud, one object per second: it plays the clip for 1, 2, …, pulses
    /// the object to 1.3× and back, and attaches a check mark turned toward that group's camera. An
    /// empty ring plays "0". animating stays true for the whole count; for first = 3, clips "1",
    /// "2", "3" play over about 3 s.
    /// </summary>
    IEnumerator OnTouchedExperienceGroupCR(int gid, int value)
    {
        animating = true;

        if (gid == 1)
        {
            countg1 = 0;
            if (expsg1.Count == 0)
            {
                aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("0"));
            }
            else
            {
                // The loop bound is the addend, and expsg1 holds the same number of objects
                // because both come from currentEquation.first in StartGame.
                while (countg1 < currentEquation.first)
                {
                    // An object still pulsing from an earlier tap gets no sound or new check mark,
                    // but the count still waits 1 s and moves on.
                    if (!LeanTween.isTweening(expsg1[countg1]))
                    {
                        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>((countg1 + 1).ToString()));

                        LeanTween.scale(expsg1[countg1], expsg1[countg1].transform.localScale * 1.3f, .5f).setLoopPingPong(1);

                        GameObject chk = Instantiate(circular_green_check, expsg1[countg1].transform);
                        MathUtils.FixObjectIntoSphere(chk, .25f);
                        chk.layer = LayerMask.NameToLayer("Experience");
                        chk.transform.LookAt(camExp_1.transform);
                        chk.transform.rotation = Quaternion.Euler(chk.transform.localRotation.x - 20f, chk.transform.localRotation.y, chk.transform.localRotation.z);
                    }
                    yield return new WaitForSeconds(1f);
                    countg1++;
                }
            }
        }
        else if (gid == 2)
        {
            countg2 = 0;
            if (expsg2.Count == 0)
            {
                aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("0"));
            }
            else
            {
                // Same counting as group 1, using currentEquation.second, expsg2 and camExp_2.
                while (countg2 < currentEquation.second)
                {
                    if (!LeanTween.isTweening(expsg2[countg2]))
                    {
                        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>((countg2 + 1).ToString()));

                        LeanTween.scale(expsg2[countg2], expsg2[countg2].transform.localScale * 1.3f, .5f).setLoopPingPong(1);

                        GameObject chk = Instantiate(circular_green_check, expsg2[countg2].transform);
                        MathUtils.FixObjectIntoSphere(chk, .25f);
                        chk.layer = LayerMask.NameToLayer("Experience");
                        chk.transform.LookAt(camExp_2.transform);
                        chk.transform.rotation = Quaternion.Euler(chk.transform.localRotation.x - 20f, chk.transform.localRotation.y, chk.transform.localRotation.z);
                    }
                    yield return new WaitForSeconds(1f);
                    countg2++;
                }
            }
        }

        animating = false;
    }

}
