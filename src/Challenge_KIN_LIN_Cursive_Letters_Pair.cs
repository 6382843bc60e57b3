/*
 * Runs a letter-tracing activity in which the child picks an upper or lower case letter card from
 * a grid and then traces it. Awake picks the letter set from the static activitySlug. Start loads
 * instruction audio and builds the card grid, and HandleActionCX receives the chosen card, plays
 * its sound and, after a delay, opens a one-level tracing round. SetLetter loads the stroke
 * pattern and letter sprite into DynamicFreeTracing and wires its callbacks: traced points spawn
 * jittering dots, a wrong stroke counts errors and reports them, and a finished path reports
 * success, shows a checkmark and offers the next button. LoadCurve turns path text made of cubic
 * Bezier segments into point arrays for the tracer. activitySlug has to be set before this
 * component's Awake and Start run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_KIN_LIN_Cursive_Letters_Pair : Challenge
{
    /// <summary>
    /// Awake, Start and GetTypeCardAC compare this against exact activity names, while Start only
    /// checks whether it contains "Cursive" or "Script".
    /// </summary>
    public static string activitySlug = "";

    public UIGridCursivesLetters uIGridCursivesLetters;
    [HideInInspector]
    public List<string> letters;
    [HideInInspector]
    public List<string> vocals           = new List<string> { "a", "e", "i", "o", "u" };
    [HideInInspector]
    public List<string> consonants       = new List<string> { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "n", "nn", "p", "q", "r", "s", "t", "v", "x", "y", "z" };
    [HideInInspector]
    public List<string> consonants_2     = new List<string> { "z", "ll", "nn", "v", "ch", "k", "x", "y", "w" };
    [HideInInspector]
    public List<string> lettersTLN3      = new List<string> { "m", "p", "n", "v" };

    [Header("CX")]
    public UIGridGeneric gridGeneric;
    public GameObject cameraChallenge;
    /// <summary>
    /// Start fills this with capitalised names and SetInfoGrid replaces it with upper and lower
    /// pairs, so "Ll" becomes "LL" then "ll".
    /// </summary>
    private List<string> optionsGrid;

    [Header("UI - Canvasgroup")]
    public CanvasGroup canvasGroupButtonNext;
    public CanvasGroup canvasGroupCheckmark;
    public CanvasGroup canvasGroupCheckmarkCircle;

    [Header("UI - Anim")]
    public AnimateScaleUpDown animCheckmark;
    public AnimateScaleUpDown animCheckmarkCircle;
    public RectTransform dynamicTracingRect;
  
    [Header("Fonetic Sound")]
    public GameObject containerButtonFoneticSound;
    public UIButtonPhoneticSound uIButtonFoneticSound;

    [Header(" - Activity Audiosource")]
    public AudioSource audioSource;

    private bool firstTimeInstruction = false;

    public DynamicFreeTracing dynamic;
    private string cardAC;

    private VFS soundsVfs;

    /// <summary>
    /// Chosen from activitySlug in Start; it selects the audio folder, the pattern folder, the
    /// pattern file suffix and the sprite folders.
    /// </summary>
    private bool isCursive = false;
    //bool to help the UI system to know when the last letter has been finished.
    private bool lockEverythingAfter = false;
    private int numLv; // Refers to the level, challenge currentLevel [mini game]
    /// <summary>
    /// Passed as the second argument of the single Level built in EnableChallenge.
    /// </summary>
    private int timerToDoLetter = 4;
    private Level level;

    private string letterWord = "";

    /// <summary>
    /// Diagonal of this object's rect, used as the distance at which dots appear before flying in
    /// and to which they are thrown when a stroke fails.
    /// </summary>
    private float cradius;
    /// <summary>
    /// Kept so TouchButtonExit can stop the instruction coroutine started by SetLetter.
    /// </summary>
    private Coroutine letterCR;

    private string currentLetter = "";

    //info pattern about what being paint and what completed
    private string currentPatternType = "";

    /// <summary>
    /// Dots spawned during the current stroke; clearing the list leaves them on screen, while the
    /// immediate-wrong callback flies them away and destroys them.
    /// </summary>
    private List<GameObject> addedDots = new List<GameObject>();

    /// <summary>
    /// Index 0 is upper and index 1 is lower; the strings are used in pattern file names and sprite
    /// names, and the order gives upper-then-lower sprites in GetImageLetters, matching the card
    /// order made in SetInfoGrid.
    /// </summary>
    private List<string> listType = new List<string> { "upper", "lower" };
    private List<AudioClip> instructionsCompanion;

    public AudioClip dotScreamClip;
    public GameObject funnyDotPrefab;
    public Transform dotsContainer;
    /// <summary>
    /// Compared in squared form in onTracePoint, so the default 0.05 becomes 0.0025.
    /// </summary>
    public float minDotDistance = 0.05f;
    /// <summary>
    /// Starts at the zero vector and is not reset when a new letter begins.
    /// </summary>
    private Vector2 lastDotPoint;

    /// <summary>
    /// Makes a spawned dot wobble at random around rpos within a distance of shakeA.
    /// </summary>
    private class FunnyDot : MonoBehaviour
    {
        public Vector3 rpos;

        public float shakeA = 1;
        float movt = 0;
        Vector3 movd;

        void Update()
        {
            // movt falls from 1 at a random 3 to 5 units per second, so each wobble target lasts
            // about a fifth to a third of a second.
            movt -= Time.deltaTime * UnityEngine.Random.Range(3f, 5f);
            if (movt < 0)
            {
                // New target is a random direction at distance shakeA from rpos.
                movd = rpos + UnityEngine.Random.rotation * Vector3.left * shakeA;
                movt = 1;
                return;
            }
            // Lerp from movd toward the current position by movt: at movt 1 the dot stays put, and
            // as movt drops to 0 it is pulled onto movd, compounding each frame.
            transform.localPosition = Vector3.Lerp(movd, transform.localPosition, movt);
        }
    }

    #region patch Header letters
    /// <summary>
    /// Runs before Start, so letters is set before SetInfoGrid passes it to GetImageLetters; a slug
    /// matching none of the names leaves letters unchanged.
    /// </summary>
    private void Awake()
    {
        if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Vocals" || activitySlug == "KIN_LIN_Script_Letters_Pair_Vocals")
        {
            letters     = vocals;
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants")
        {
            letters     = consonants;
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants_2" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_2")
        {
            letters     = consonants_2;
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_TLN3" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_TLN3")
        {
            letters     = lettersTLN3;
        }
    }
#endregion

    #region patch initChallenge
    // Use this for initialization
    void Start()
    {
        containerButtonFoneticSound.SetActive(false);
        // camera3D comes from the Challenge base class.
        camera3D = cameraChallenge;

        soundsVfs = new VFS();
        complexity = TypeComplexity.Moderate;

        #region vfsCreate
        if (activitySlug.Contains("Cursive"))
        {
            isCursive = true;
        }
        else if (activitySlug.Contains("Script"))
        {
            isCursive = false;
        }

        // With an asset bundle manager present, sounds come from a folder named after the
        // upper-cased language; otherwise they come from a fixed ES folder under the cursive or
        // script common folder.
        if (ABManager.GetInstance() != null)
        {
            soundsVfs.useAB       = true;
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            string activityCommonFolder = "";
            if (isCursive)
            {
                activityCommonFolder = "KIN_LIN_Cursive_Letters_Pair_Common";
            }
            else
            {
                activityCommonFolder = "KIN_LIN_Script_Letters_Pair_Common";
            }
            soundsVfs.AddLocation( "AssetBundle/" + "Challenges"
                                                    + "/" + activityCommonFolder 
                                                    + "/" + "ES"
                                                    + "/" +   "Sounds"
                                                    + "/" +     "Instructions"
                                                    + "/" );
        }
        #endregion

        ChallengeController.instance.PlayTimer();
        GetSizesCanvas(this.gameObject);

        // Has to follow the VFS location setup above and come before instructionsCompanion[0] is
        // played a few lines below.
        PrepareInstructions();

        ShowButtonAndCheckmark(false);
        
        gridGeneric.SetRandomColorBackground();
        gridGeneric.ShowGrid(true);
        gridGeneric.PlayInstruction(instructionsCompanion[0]);

        // Card names are set here, before SetInfoGrid expands them into upper and lower case
        // pairs.
        if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Vocals" || activitySlug == "KIN_LIN_Script_Letters_Pair_Vocals")
        {
            optionsGrid = new List<string> { "A", "E", "I", "O", "U" };
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants")
        {
            optionsGrid = new List<string>{ "B", "C", "D", "F", "G", "H", "J", "K", "L", "M", "N", "NN", "P", "Q", "R", "S", "T", "V", "X", "Y", "Z" };
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants_2" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_2")
        {
            optionsGrid = new List<string>{ "Z", "Ll", "NN", "V", "Ch", "K", "X", "Y", "W" };
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_TLN3" || activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_TLN3")
        {
            optionsGrid = new List<string>{ "M", "P", "N", "V" };
        }

        if (isCursive)
        {
            SetInfoGrid(TYPE_GRID.TracingCursiveUpLow);
        }
        else
        {
            SetInfoGrid(TYPE_GRID.TracingScriptUpLow);
        }

		// Hide extra UX features
        UIViewsController.instance.ShowButtonsExit(false);
    }

    /// <summary>
    /// For both tracing grid types, each name is expanded into its upper then lower form, so the 5
    /// vowels give 10 cards. Then sprites, card ids and the grid are built, with HandleActionCX as
    /// the selection callback.
    /// </summary>
    private void SetInfoGrid(TYPE_GRID typeGrid)
    {
        if (typeGrid.Equals(TYPE_GRID.TracingCursiveUpLow) || typeGrid.Equals(TYPE_GRID.TracingScriptUpLow))
        {
            List<string> auxOptionsGrid = new List<string>();
            auxOptionsGrid.AddRange(optionsGrid);

            optionsGrid = new List<string>();

            foreach (string v in auxOptionsGrid)
            {
                optionsGrid.Add(v.ToUpper());
                optionsGrid.Add(v.ToLower());
            }
        }
        
        gridGeneric.SetImgs(GetImageLetters(letters));
        // Runs after the expansion, so one card id is added for each upper and lower card.
        PrepareSpecificACs();

        gridGeneric.BuildGrid(optionsGrid, HandleActionCX, typeGrid, "", showLetter:true);

        RefreshStarsAndLocks();
    }
    #endregion

    /// <summary>
    /// Builds each card id as the GetTypeCardAC prefix plus the upper-cased name, so "ch" and "CH"
    /// differ only in prefix. The local cardAC hides the field of the same name.
    /// </summary>
    private void PrepareSpecificACs()
    {
        string cardAC = "";
        foreach (string v in optionsGrid)
        {
            cardAC = GetTypeCardAC(v) + v.ToUpper();
            gridGeneric.specificACs.Add(cardAC);
        }
    }
    #region UpdateUI

    /// <summary>
    /// Sets every card's stars from ChallengeController's achievement percentage for its idAC, then
    /// removes every padlock.
    /// </summary>
    public void RefreshStarsAndLocks()
    {
        Debug.Log("<grid><stars> = RefreshStarsAndLocks()");
        lockEverythingAfter = false;

        foreach (UIGridGenericCard g in gridGeneric.templates)
        {
            g.SetStars(ChallengeController.instance.GetPercentageAchievementeCard(g.idAC));
        }

        for (int i = 0; i < gridGeneric.templates.Count; ++i)
        {
            gridGeneric.templates[i].DisablePadlock();
        }
    }

    /// <summary>
    /// Consonants play their phonetic clip and other letters play the teacher clip, before the
    /// tracing area is sized for the chosen letter.
    /// </summary>
    private void HandleActionCX(string option)
    {
        if (IsAConsonant(option))
            gridGeneric.PlayOption(GetAudioClipAlphabetPhonetic(option));
        else
            gridGeneric.PlayOption(GetAudioClipTeacherLetter(option));

        ChangeSizeByLetter(option);

        gridGeneric.SetOptions(option);

        // To play audio correly 
        StartCoroutine(EnableChallenge());
    }

    /// <summary>
    /// Sizes the square tracing area from screen width: tablets always get 75%, while on other
    /// devices "ll", "k", "w", "m" and "u" get 80%, "ch" gets 71% and the rest 100%. With a 1080
    /// width, "m" on a phone gives 864 by 864.
    /// </summary>
    private void ChangeSizeByLetter(string option)
    {
        float newDynamicDimension = 0;

        if (WelveLorInfo.IsTablet()) {
            newDynamicDimension = WelveLorInfo.screenWidth * 0.75f;
        } else if (option.ToLower() == "ll" 
            || option.ToLower() == "k" || option.ToLower() == "w" || option.ToLower() == "m" || option.ToLower() == "u") {
            newDynamicDimension = WelveLorInfo.screenWidth * 0.8f;
        } else if (option.ToLower() == "ch" ) {
            newDynamicDimension = WelveLorInfo.screenWidth * 0.71f;
        } else {
            newDynamicDimension = WelveLorInfo.screenWidth * 1;
        }

        dynamicTracingRect.sizeDelta = new Vector2(newDynamicDimension, newDynamicDimension);
    }

    #endregion

    /// <summary>
    /// Waits the grid clip length plus one second, so a 2 s clip gives 3 s, then hides the grid and
    /// sets a level bar with one level before starting the tracing.
    /// </summary>
    IEnumerator EnableChallenge()
    {
        if (gridGeneric.audioOpt != null)
        {
            yield return new WaitForSeconds(gridGeneric.audioOpt.length + 1f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }

        gridGeneric.ShowGrid(enable: false);
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(new Level[] { new Level(1, timerToDoLetter) }, 0, true);
        ChallengeController.instance.finishChallenge = false;

        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
    }

    /// <summary>
    /// The level index is read from ChallengeController.currentLevel rather than from lv, and the
    /// letter traced is the first entry of gridGeneric.options.
    /// </summary>
    void SetLevel(Level lv)
    {
        numLv = ChallengeController.instance.currentLevel;
        Debug.Log("<challenge> - SetLevel() numLv " + numLv);

        level = ChallengeController.instance.leverBar.infoLevels[numLv];

        ShowButtonAndCheckmark(false);

        SetLetter(gridGeneric.options[0]);
    }

    void SetLetter(string letter)
    {
        this.uIButtonFoneticSound.SetLetterSound(letter);

        // numView 1 tells TouchButtonExit the tracing view is open.
        numView = 1;
        // Removes dots left from the previous letter.
        for (int i = 0; i < dotsContainer.childCount; ++i)
        {
            Destroy(dotsContainer.GetChild(i).gameObject);
        }

        letterWord = letter;
        if(letter == "nn")
        {
            letterWord = "ñ";
        }

        currentLetter = letter;
        Debug.Log("<challenge> - LETTER: " + currentLetter);

        uIGridCursivesLetters.Show(false);

        // For cursive, the folder depends on AR or SmartBook mode, and in neither mode the path
        // stays empty.
        string path = "";
        if (isCursive)
        {
            if (DataController.instance.InStandardARMode())
            {
                path = "Challenges/Patterns/Letters/Letters Cursive/";
            }else if (DataController.instance.IsSmartBookMode())
            {
                path = "Challenges/Patterns/Letters/Letters Cursive CX/";
            }
        }
        else
        {
            path = "Challenges/Patterns/Letters/Letters Script/";
        }

        currentPatternType = GetTypeUpperLower(currentLetter);
        string pathLetterCurrent = "";
        if (isCursive)
        {
            // Upper "M" in cursive gives path + "M_upper_cursive"; lower "m" gives path +
            // "m_lower_cursive".
            pathLetterCurrent = path + letter + "_" + currentPatternType + "_cursive";
        }
        else
        {
            pathLetterCurrent = path + letter + "_" + currentPatternType + "_script";
        }

        Debug.Log("<challenge> - path letter img: " + pathLetterCurrent);

        // Ten samples are taken per Bezier segment of the pattern, and the filled sprite of the
        // same letter and case is the guide texture.
        dynamic.StartDrawing(LoadCurveWithFallback(Experience.GetLetterPatternVariant(pathLetterCurrent).text, 10), GetLetterSprite(currentLetter, currentPatternType).texture);

        // Callbacks are assigned, not added, so each letter replaces the delegates of the previous
        // one.
        dynamic.onPathFinishCallback = delegate
        {
            OnCorrect();
        };

        dynamic.onStrokeWrongCallback = delegate
        {
            OnError();
        };


        // Clearing the list on a right stroke leaves that stroke's dots on screen.
        dynamic.onStrokeRightCallback = delegate
        {
            addedDots.Clear();
        };

        RectTransform rectTransform = GetComponent<RectTransform>();
        float rectWidth = rectTransform.rect.width;
        float rectHeight = rectTransform.rect.height;
        // A 300 by 400 rect gives a radius of 500.
        cradius = Mathf.Sqrt(rectWidth * rectWidth + rectHeight * rectHeight);

        // Throws each dot of the failed stroke in a random direction to distance cradius over 0.4
        // s, then destroys it.
        dynamic.onStrokeImmediateWrongCallback = delegate {
            foreach (GameObject d in addedDots)
            {
                StartCoroutine(
                    SceneUtils.MoveObject(d
                                        , UnityEngine.Random.rotation * Vector3.left * cradius
                                        , 0.4f
                                        , () => {
                                            Destroy(d);
                                        }
                                         )
                    );
            }

            addedDots.Clear();
        };

        // Spawns a dot only when the trace has moved more than minDotDistance since the last dot.
        // The wrapper starts far off in a random direction and flies to the traced point in 0.4 s,
        // while its child wobbles through FunnyDot.
        dynamic.onTracePoint = delegate (Vector2 point) {
            if ((point - lastDotPoint).sqrMagnitude > minDotDistance * minDotDistance)
            {
                lastDotPoint = point;

                GameObject wrapper = new GameObject();
                wrapper.transform.SetParent(dotsContainer);
                wrapper.transform.position = UnityEngine.Random.rotation * Vector3.left * cradius;

                GameObject sp = GameObject.Instantiate(funnyDotPrefab);

                sp.transform.SetParent(wrapper.transform);
                sp.transform.localPosition = Vector3.zero;

                sp.AddComponent<FunnyDot>();

                if (this.dynamic == null)
                {
                    Debug.Log("<challenge> - Dynamic NULL");
                }

                if (wrapper == null)
                {
                    Debug.Log("<challenge> - pf NULL");
                }

                StartCoroutine(SceneUtils.MoveObject(wrapper, dynamic.Canvas2World(point, 0), 0.4f));

                AudioSource ads = wrapper.AddComponent<AudioSource>();
                ads.clip = dotScreamClip;
                // Pitch is random between 1 and 1.6 and volume between 0.2 and 0.4, so consecutive
                // dots sound different.
                ads.pitch = UnityEngine.Random.Range(1, 1.6f);
                ads.volume = UnityEngine.Random.Range(0.2f, 0.4f);
                ads.Play();

                addedDots.Add(wrapper);
            }
        };

        letterCR = StartCoroutine(PlayTraceTheLetter());
    }

    /// <summary>
    /// Reads the first token; if it is not curVersion, the text is parsed as a plain point array,
    /// otherwise LoadCurve reparses it from the start.
    /// </summary>
    static public UnityEngine.Vector2[][] LoadCurveWithFallback(string source, int resolution)
    {
        StringTokenReader reader = new StringTokenReader(source);
        if (reader.ReadNext() != curVersion)
        {
            Debug.LogWarning("path version string invalid, trying to load point array");
            return Challenge_C2_Draw.readStroke(source);
        }
        return LoadCurve(source, resolution);
    }

    /// <summary>
    /// Returns "upper" when the first character is upper case and "lower" otherwise, including for
    /// an empty string; "Ll" gives upper, "nn" lower.
    /// </summary>
    private string GetTypeUpperLower(string s)
    {
        if (s.Length > 0)
        {
            if (System.Char.IsUpper(s[0]))
            {
                return listType[0];
            }
            else
            {
                return listType[1];
            }
        }
        return listType[1];
    }

    /// <summary>
    /// Picks the card id prefix from the exact activity name and the case of the first character; a
    /// name matching none of the branches gives an empty prefix.
    /// </summary>
    private string GetTypeCardAC(string s)
    {
        string finalCard = "";
        if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Vocals")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RRLVU";
                }
                else
                {
                    finalCard = "UAC_RRLVL";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RRLCU";
                }
                else
                {
                    finalCard = "UAC_RRLCL";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_Consonants_2")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RRLCU2";
                }
                else
                {
                    finalCard = "UAC_RRLCL2";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Script_Letters_Pair_Vocals")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RSLVU";
                }
                else
                {
                    finalCard = "UAC_RSLVL";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RSLCU";
                }
                else
                {
                    finalCard = "UAC_RSLCL";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_2")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RSLCU2";
                }
                else
                {
                    finalCard = "UAC_RSLCL2";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Cursive_Letters_Pair_TLN3")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RSLCU3";
                }
                else
                {
                    finalCard = "UAC_RSLCL3";
                }
            }
        }
        else if (activitySlug == "KIN_LIN_Script_Letters_Pair_Consonants_TLN3")
        {
            if (s.Length > 0)
            {
                if (System.Char.IsUpper(s[0]))
                {
                    finalCard = "UAC_RSLCU3N";
                }
                else
                {
                    finalCard = "UAC_RSLCL3N";
                }
            }
        }

        Debug.Log("<ac><challenge> - finalCard " + finalCard + " " + s[0].ToString());

        return finalCard;
    }

    /// <summary>
    /// Counts wrong strokes across letters; it is not reset in SetLetter.
    /// </summary>
    int timesWrong = 0;
    public void OnError()
    {
        timesWrong++;

        // Because the counter drops to 1 after 4, the reminder plays on errors 2, 4, 5, 7, 8 and
        // so on.
        if (timesWrong == 2 || timesWrong == 4)
        {
            audioSource.clip = instructionsCompanion[2];
            audioSource.Play();

            if (timesWrong == 4)
            {
                timesWrong = 1;
            }
        }

        cardAC = GetTypeCardAC(this.currentLetter);
        string cutLetterUpper = this.currentLetter.ToUpper();
        // Records a wrong answer on the card whose id is prefix plus upper-cased letter, the same
        // id built in PrepareSpecificACs.
        ChallengeController.instance.SetOptionInCard(cutLetterUpper, false, cardAC + cutLetterUpper);
    }

    /// <summary>
    /// Records a correct answer, keeps the traced dots, and advances the level bar. On a win it
    /// shows the checkmark with the next button; otherwise RunNext starts the letter again.
    /// </summary>
    public void OnCorrect()
    {
        cardAC = GetTypeCardAC( currentLetter );
        string cutLetterUpper = currentLetter.ToUpper();
        ChallengeController.instance.SetOptionInCard(cutLetterUpper, true, cardAC + cutLetterUpper);
        
        addedDots.Clear();

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        if (level.CheckIfWin())
        {
            ChallengeController.instance.finishChallenge = true;
            numLv++;

            StartCoroutine(DisplayButtonAndCheckmark(showButton: true));

            ChallengeController.instance.leverBar.HideLevelBar();
        }

        if (ChallengeController.instance.finishChallenge == false)
        {
            StartCoroutine(RunNext());
        }
    }

    /// <summary>
    /// Waits 1.5 s, hides the UI, shows the completed-level elements for numLv, waits
    /// Challenge.timeShowLevelCompleted and then finishes the level.
    /// </summary>
    IEnumerator RunCompleted()
    {
        yield return new WaitForSeconds(1.5f);

        ChallengeController.instance.HideUICanvas();

        SetCameraElements3DInLevelCompleted(numLv, GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), numLv);
    }

    /// <summary>
    /// Shows the checkmark without the button, waits 2 s and restarts tracing through SetLevel.
    /// </summary>
    IEnumerator RunNext()
    {
        StartCoroutine(DisplayButtonAndCheckmark( showButton: false ));

        yield return new WaitForSeconds(2.0f);

        SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
        ChallengeController.instance.ShowUICanvas();
    }

    /// <summary>
    /// Checkmark appears at once, the congratulation sound and the circle follow 0.5 s later, and
    /// the next button appears 1.5 s after that when showButton is true.
    /// </summary>
    IEnumerator DisplayButtonAndCheckmark( bool showButton = true )
    {
        Debug.Log("<challenge><ui> - DisplayButtonAndCheckmark()");
        
        animCheckmark.SetAnimToTarget();
        ShowCheckmarkCorrect(show: true);
        yield return new WaitForSeconds(0.5f);

        PlayCongratsSound();

        animCheckmark.SetAnimToOrigin();

        animCheckmarkCircle.SetAnimToTarget();
        ShowCheckmarkCircle(show: true);

        if (showButton)
        {
            yield return new WaitForSeconds(1.5f);
            ShowNextButton(showButton);
        }
    }

    #region DrawPath
    /// <summary>
    /// First token a path file has to start with for LoadCurve to be used.
    /// </summary>
    const string curVersion = "PLEIQB3PATH00";

    /** converts a path file back into a point sequence.
     * note that it's still possible to exploit the loading functions to cause a crash
     */
    static public Vector2[][] LoadCurve(string source, int resolution)
    {
        // Format: version token, path count, then for each path a segment count followed by four x
        // y pairs per segment.
        StringTokenReader reader = new StringTokenReader(source);

        // verify version
        reader.ReadNext();
        // get number of arrays
        int pathsN = reader.ReadInt();

        List<Vector2[]> paths = new List<Vector2[]>();
        for (int i = 0; i < pathsN; i++)
        {
            int componentN = reader.ReadInt();
            // Paths with zero segments are skipped and add no array.
            if (componentN != 0)
            {
                Vector2[] beziers = new Vector2[componentN * 4];
                for (int j = 0; j < componentN * 4; j++)
                {
                    beziers[j] = new Vector2(reader.ReadFloat(),
                                             reader.ReadFloat());
                }

                List<Vector2> interp = new List<Vector2>();
                for (int j = 0; j < componentN * 4; j += 4)
                {
                    Vector2 p0 = beziers[j + 0];
                    Vector2 p1 = beziers[j + 1];
                    Vector2 p2 = beziers[j + 2];
                    Vector2 p3 = beziers[j + 3];

                    // Samples t = k / resolution for k from 0 to resolution minus 1, so the last
                    // point of each segment is left out; at t 0.5 the weights are 0.125, 0.375,
                    // 0.375 and 0.125.
                    for (int k = 0; k < resolution; k++)
                    {
                        float t = k / ((float)resolution);
                        float inv_t = 1 - t;
                        interp.Add(p0 * (inv_t * inv_t * inv_t)
                                 + p1 * (inv_t * inv_t * t * 3)
                                 + p2 * (inv_t * t * t * 3)
                                 + p3 * (t * t * t));
                    }
                }
                // Adds the path's final point once, so n segments at resolution 10 give 10n + 1
                // points.
                interp.Add(beziers[beziers.Length - 1]);

                paths.Add(interp.ToArray());
            }
        }
        return paths.ToArray();
    }
    #endregion

    /// <summary>
    /// Loads an upper then a lower sprite for each letter, so 5 vowels give 10 sprites in the same
    /// order as the cards; a null list only logs an error before the loop.
    /// </summary>
    public List<Sprite> GetImageLetters(List<string> letters)
    {
        List<Sprite> imgsLetters = new List<Sprite>();
        if(letters == null)
        {
            Debug.LogError("<challenge> - NULL");
        }
        foreach (string v in letters)
        {
            foreach (string u in listType)
            {
                imgsLetters.Add(GetLetterSprite(v, u));
            }
        }
        return imgsLetters;
    }

    /// <summary>
    /// Cursive lower "a" gives the name activity_trace_letter_cursive_fill_lowercase_a in the
    /// CursiveCX Lowercase folder; the letter is used in the case it is passed.
    /// </summary>
    private Sprite GetLetterSprite(string letter, string patternType)
    {
        string imgLocation = "";
        if (isCursive)
        {
            imgLocation = "activity_trace_letter_cursive_fill_" + patternType + "case_" + letter;
        }
        else
        {
            imgLocation = "activity_trace_letter_script_fill_" + patternType + "case_" + letter;
        }

        string path = "";

        if (isCursive)
        {
            if (patternType == "lower")
            {
                path = @"AssetBundle/Letters/CursiveCX/Lowercase/";
            }
            else if (patternType == "upper")
            {
                path = @"AssetBundle/Letters/CursiveCX/Uppercase/";
            }
        }
        else
        {
            if (patternType == "lower")
            {
                path = @"AssetBundle/Letters/Script/Lowercase/";
            }
            else if (patternType == "upper")
            {
                path = @"AssetBundle/Letters/Script/Uppercase/";
            }
        }

        return Experience.GetLetterImageVariantSprite(imgLocation, path);
    }
    #region other stuff
    /// <summary>
    /// From the grid view it closes the challenge. From the tracing view it stops the instruction
    /// and drawing, then returns to the cursive letter grid in normal mode, or to the generic grid
    /// with the level bar reset and hidden in other modes.
    /// </summary>
    public void TouchButtonExit()
    {
        if(numView == 0)
        {
            CloseChallenge(false);
            return;
        }
        // letters trace 
        if (numView == 1)
        {
            StopCoroutine(letterCR);

            dynamic.Cancel();

            audioSource.Stop();
            ShowButtonAndCheckmark(show: false);

            RefreshStarsAndLocks();
            if(DataController.instance.IsNormalMode())
            {
                uIGridCursivesLetters.Show(true);
            }
            else
            {
                gridGeneric.ShowGrid(enable: true);
                ChallengeController.instance.leverBar.ResetLevelBar();
                ChallengeController.instance.leverBar.HideLevelBar();
            }
            

            // Back on a grid, so a second exit press closes the challenge.
            numView = 0;
            return;
        }
    }

    /// <summary>
    /// Clips are used by index elsewhere: 0 asks to choose a letter, 1 asks to draw it, 2 is the
    /// reminder played on repeated errors.
    /// </summary>
    private void PrepareInstructions()
    {
        instructionsCompanion = new List<AudioClip>();

        instructionsCompanion.Add(soundsVfs.Get<AudioClip>("choose_cursive_letter_to_draw"));
        instructionsCompanion.Add(soundsVfs.Get<AudioClip>("draw_the_letter"));        
        instructionsCompanion.Add(soundsVfs.Get<AudioClip>("you_must_follow_the_pattern_letter"));
    }

    /// <summary>
    /// Plays the choose instruction only on the first call, and shows its companion text when the
    /// clip name is longer than two characters and lacks "z_".
    /// </summary>
    private void PlaySelectCursiveLetter()
    {
        if (!firstTimeInstruction)
        {
            firstTimeInstruction = true;
            audioSource.clip = instructionsCompanion[0];
            audioSource.Play();

            if (audioSource.clip.name.Length > 2 && !audioSource.clip.name.Contains("z_"))
            {
                UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
                UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1f, false);
            }
        }
    }

    /// <summary>
    /// Waits one frame, plays the draw instruction and waits for its length, then plays the letter:
    /// the teacher clip in normal mode, otherwise the phonetic clip for consonants and the teacher
    /// clip for the rest.
    /// </summary>
    private IEnumerator PlayTraceTheLetter()
    {
        yield return null;
        audioSource.clip = instructionsCompanion[1];
        audioSource.Play();

        yield return new WaitForSeconds(audioSource.clip.length);

        Debug.Log("<challenge> - PlayTraceTheLetter() " + currentLetter);

        if (DataController.instance.IsNormalMode())
        {
            audioSource.clip =  GetAudioClipTeacherLetter(currentLetter.ToUpper());
        }
        else if(IsAConsonant(currentLetter.ToLower()))
        {
            audioSource.clip = GetAudioClipAlphabetPhonetic(ReviewConsonantString(currentLetter.ToLower()));
        }
        else
        {
            audioSource.clip = GetAudioClipTeacherLetter(currentLetter.ToUpper());
        }
        
        if (audioSource.clip == null)
        {
            Debug.LogError("<challenge> - NULL");
        }
        else
        {
            audioSource.Play();

            // Companion text is shown only when the clip name is longer than two characters and
            // its second character is not an underscore.
            if (audioSource.clip.name.Length > 2 && audioSource.clip.name[1] != '_')
            {
                UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
                UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1f, false);
            }
        }
    }

    public void PlayCongratsSound()
    {
        // sounds comes from the Challenge base class.
        sounds[0].clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
   
        if (sounds[0].clip != null)
        {
            sounds[0].Play();
        }
    }

    /// <summary>
    /// Returns from a finished letter to the grid, resetting the whole level bar and refreshing
    /// stars.
    /// </summary>
    public void TouchNextOption()
    {
        ShowButtonAndCheckmark(false);

		numView = 0;

		ChallengeController.instance.leverBar.HideLevelBar();
		ChallengeController.instance.leverBar.ResetLevelBarAll();

        gridGeneric.SetRandomColorBackground();
        gridGeneric.ShowGrid(true);
        
        RefreshStarsAndLocks();
        PlaySelectCursiveLetter();
    }

    #region Canvas groups
    /// <summary>
    /// Alpha, raycast blocking and interactivity change together, so a hidden group can neither be
    /// seen nor touched.
    /// </summary>
    void ActiveCanvasGroup( CanvasGroup cg, bool act)
    {
        if (act) //makes visible
        {
            cg.alpha = 1;
        }
        else
        {
            cg.alpha = 0;
        }

        cg.blocksRaycasts = act;
        cg.interactable = act;
    }

    public void ShowNextButton(bool show)
    {
        ActiveCanvasGroup(canvasGroupButtonNext, show);
    }

    public void ShowCheckmarkCorrect(bool show)
    {
        ActiveCanvasGroup(canvasGroupCheckmark, show);
    }

    public void ShowCheckmarkCircle(bool show)
    {
        ActiveCanvasGroup(canvasGroupCheckmarkCircle, show);
    }

    public void ShowButtonAndCheckmark( bool show )
    {
        ShowNextButton(show);
        ShowCheckmarkCorrect(show);
        ShowCheckmarkCircle(show);

        // Hiding also resets both animations to origin, so the next DisplayButtonAndCheckmark
        // animates from the start.
        if (!show)
        {
            animCheckmark.SetAnimToOrigin();
            animCheckmarkCircle.SetAnimToOrigin();
        }
    }
    #endregion
    #endregion
}
