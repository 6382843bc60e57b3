/*
 * Runs a balloon challenge in which the player touches the balloon whose color, shape (Star or
 * Heart), or both match a target that is shown in a speech bubble and spoken aloud. Start builds
 * the bubble UI, the audio sources and the instruction sound location, then picks a four-level
 * table based on the play mode and calls SetLevel. SetLevel chooses the target, starts the spoken
 * instructions and spawns balloons through BalloonsLines. Each touch arrives through
 * BalloonOptionTouched and runs the TouchBalloon coroutine. That coroutine plays feedback, records
 * the answer, advances the level bar and either rebuilds the round, moves to the next level or
 * finishes. The static flags touchBalloon and playingInstrucction are shared by the touch flow and
 * the instruction coroutines. sounds[0] carries effects and sounds[1] carries voice.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_MAT_VIS_1_Balloons : Challenge
{
    /// <summary>
    /// The level being played. SetLevel fills it from the level bar only while it is null, and
    /// TouchBalloon replaces it with infoLevels[numLv] after a won level. It, not the SetLevel
    /// argument, drives the target text, the balloon layout and the touch flow.
    /// </summary>
    public Level level;
    /// <summary>
    /// Index into leverBar.infoLevels. SetLevel copies it from ChallengeController.currentLevel,
    /// and TouchBalloon increments it after each won level. Reaching a win at index 3, the last
    /// entry of the four-entry tables, ends the challenge.
    /// </summary>
    private static int numLv = 0;

    private GameObject bubble, textObject;
    /// <summary>
    /// balloonsColors is the pool the target color is read from. It is set to null to force a
    /// reload at Start and after each won level. balloonsColorsToFill always gets the full color
    /// set, even in blue/red-only mode.
    /// </summary>
    public BalloonColor[] balloonsColors, balloonsColorsToFill;
    public static string[] balloonsTypes;
    /// <summary>
    /// Index of the target in balloonsColors. SetResourcesToPlay resets it to 0 on every SetLevel,
    /// so SetCorrectColor reads index 0 and the increment at the end of SetLevel happens only after
    /// the target has been taken.
    /// </summary>
    private int nextColor;

    private Level[] challengeLevels;
    private BalloonsBox box;
    
    [Header("UI ELEMENTS")]
    public GameObject canvas;
    public Material balloonCheckmark;
    public Font fontNameColor;
    public Sprite bubbleSprite;
    
    public int NUM_BALLOONS;
    public BalloonColor COLOR_CORRECT;
    public string TYPE_CORRECT;
    public string OTHER_TYPE_ONE, OTHER_TYPE_TWO;
    /// <summary>
    /// Previous target shape, so SetCorrectType never repeats a shape. Because "Normal" is also
    /// excluded, after the first pick the target alternates between Star and Heart.
    /// </summary>
    private string lastType = "";
    /// <summary>
    /// Number of balloon types placed per level, passed to BalloonsLines: 1 at level 1, 2 at level
    /// 2, 3 at levels 3 and 4.
    /// </summary>
    private int NUM_TYPE_BALLOONS;
    /// <summary>
    /// Cleared by PutBalloons whenever a new set of balloons is placed. TouchBalloon sets it after
    /// a correct answer (except mid-round in levels 2 and 3) and when a touch arrives during an
    /// instruction.
    /// </summary>
    public bool DISABLE_TOUCH;

    /// <summary>
    /// Starts at 2, set again in Start, and is reset to 0 after each completed round of levels 2 and
    /// 3. It counts correct touches in those levels, where two are needed before the round ends.
    /// </summary>
    public static int OPTION_TOUCH = 2;

    /// <summary>
    /// Instruction clip names for languages other than English: [0] level 1, [1] level 2, [2] level
    /// 3, [3] and [4] the two parts of level 4.
    /// </summary>
    private string[] nameSoundsInstructions = 
    {
      "instruction_lv1", "instruction_lv2", "instruction_lv3",
      "instruction_lv4_p1", "instruction_lv4_p2"
    };
  
    /// <summary>
    /// English clip names: levels 1 and 2 are split into two parts around the spoken color, level 3
    /// is one clip, and level 4 has three parts.
    /// </summary>
    private string[] nameSoundsInstructionsEN =
    {
      "instruction_lv1_p1", "instruction_lv1_p2", "instruction_lv2_p1",
      "instruction_lv2_p2", "instruction_lv3", "instruction_lv4_p1",
      "instruction_lv4_p2", "instruction_lv4_p3"
    };
  
    /// <summary>
    /// touchBalloon is raised while a touch is processed, and instruction coroutines check it
    /// between steps so the remaining steps are skipped. playingInstrucction is true while
    /// PlayInstructionLv1Lv2 or PlayInstructionLv3Lv4 runs, and TouchBalloon ignores touches during
    /// that time.
    /// </summary>
    public static bool touchBalloon, playingInstrucction;
    /// <summary>
    /// Guards the level-bar increase and congratulation so they happen once per round in levels 2
    /// and 3. It is cleared when the round is rebuilt.
    /// </summary>
    private bool played;

    private RectTransform rectBubble;
  
    /// <summary>
    /// Wrong touches in the current round. At two, the level instruction is replayed and the count
    /// restarts. SetLevel also zeroes it.
    /// </summary>
    private int timesIncorrect;
    private Companion_In_Canvas ccp;
    /// <summary>
    /// SetNumRandom keeps num different from the previous draw stored in numOld.
    /// </summary>
    int num, numOld;
    private AudioSource audioComp;
    private Text textColor;
    /// <summary>
    /// True only in BN3 mode, where the target pool is limited to blue and red.
    /// </summary>
    private bool onlyBlueRed;
    /// <summary>
    /// Looks up instruction clips by name under the language folder registered in Start.
    /// </summary>
    private VFS soundsVfs;

    // Use this for initialization
    void Start ()
    {
        soundsVfs = new VFS();
        complexity = TypeComplexity.Moderate;
        
        //Get CompanionInCanvas
        ccp = companion.GetComponent<Companion_In_Canvas>();
        
        //Start
        ChallengeController.instance.PlayTimer();
        //Fit canvas to 16:9 with sizes of content.
        GetSizesCanvas(this.gameObject);
        
        //building ui
        SetUpElementsUIChallenge();
        
        //Set companion position.
        FixCompanionInChallengeBalloon();
        
        //Set render to cameraUI and add Z.
        WelveLorCanvas.SetRenderCameraToCanvas(canvas, camera3D);
        WelveLorCanvas.MoveChildsOfCanvasInZ(canvas);
        
        //Add sound to balloons names.
        AddSoundsBalloons();

        //Setting static variables
        balloonsColors = null;
        // These statics belong to the type and outlive a previous run of the challenge, so they
        // are reset here. Nulling the arrays makes SetResourcesToPlay reload them.
        balloonsTypes = null;
        touchBalloon = false;
        playingInstrucction = false;
        OPTION_TOUCH = 2;
        
        // With an asset bundle manager present, clips are read through the bundle path. Otherwise
        // they come from the project folder. The language is upper-cased into the path, e.g.
        // "/EN/Sounds/Instructions/".
        if (ABManager.GetInstance() != null)
        {
            soundsVfs.useAB = true;
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Balloons/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        
        ChallengeController.instance.ShowUICanvas();

        //Set the levels
        if (DataController.instance.IsNormalMode())
        {
            challengeLevels = new Level[4] {
                new Level (1, 2),
                new Level (2, 2),
                new Level (3, 3),
                new Level (4, 3),
            };
        }
        //Practice or Training (First Choice Normal)
        else if (DataController.cxMode.Equals(CXMODE.LNN1) || !DataController.cxMode.Equals(CXMODE.BN3))
        {
            challengeLevels = new Level[4] {
                new Level (1,2),
                new Level (2,2),
                new Level (3,2),
                new Level (4,2)
            };
            onlyBlueRed = false;
        }
        //Practice or Training (First Choice Normal
        else if (DataController.cxMode.Equals(CXMODE.BN3))
        {
            // BN3 repeats levels 1 and 2 with second arguments 2 and 3. As a result, the shape
            // logic of levels 3 and 4 does not run in this mode.
            challengeLevels = new Level[4] {
                new Level (1,2),
                new Level (1,3),
                new Level (2,2),
                new Level (2,3)
            };
        
            onlyBlueRed = true;
        }
        
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        if(challengeLevels != null)
        {
            if(challengeLevels.Length > 0)
                SetLevel(challengeLevels[0]);
        }
        else
        {
            // Fallback that builds the normal-mode table and registers it with the level bar if no
            // branch above set one.
            challengeLevels = new Level[4] {
                new Level (1, 2),
                new Level (2, 2),
                new Level (3, 3),
                new Level (4, 3),
            };
            
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
            SetLevel(challengeLevels[0]);
        }
    }
    
    // UI ELEMENTS
    private void SetUpElementsUIChallenge()
    {
        //Create bubble and put in canvas
        bubble = new GameObject("Bubble");
        // Parents the bubble to the object found by the name "CanvasChallengeEmptyView".
        // GameObject.Find returns null when no object has that name.
        SetParent(bubble, GameObject.Find("CanvasChallengeEmptyView"), false);
        rectBubble = bubble.AddComponent<RectTransform>();
        // Temporary position; ResizeCloudText sets the final size and position once the text is
        // known.
        rectBubble.anchoredPosition = new Vector2(0, 10);
        Image imgBubble = bubble.AddComponent<Image>();
        imgBubble.type = Image.Type.Sliced;
        imgBubble.sprite = bubbleSprite;
        
        //Create textObject and put in bubble
        textObject = new GameObject("TextColorType");
        SetParent(textObject, bubble, false);
        textObject.AddComponent<RectTransform>();
        textColor = textObject.AddComponent<Text>();
        textColor.color = Color.black;
        textColor.font = fontNameColor;
        textColor.alignment = TextAnchor.MiddleCenter;
        // Best fit lets long words shrink into the box that ResizeCloudText sizes from the
        // character count.
        textColor.resizeTextForBestFit = true;
    }
    
    //METHODS Challenge 1
    private void SetLevel(Level lv)
    {
        numLv	= ChallengeController.instance.currentLevel;
        if(level == null) level = ChallengeController.instance.leverBar.infoLevels[numLv];

        // SetResourcesToPlay must run before SetCorrectColor because it loads balloonsColors and
        // resets nextColor. SetCorrectType runs last because at levels 3 and 4 it overwrites the
        // color text.
        SetParametersLevel(lv);
        SetResourcesToPlay();
        SetCorrectColor();
        if(lv.numLevel >= 2) SetCorrectType();

        // Level 1 never sets playingInstrucction. In English it speaks the color and then the
        // second instruction part, and in other languages only the color. Level 2 uses
        // PlayInstructionLv1Lv2, whose level-1 branch is reached only when two wrong touches
        // trigger a replay.
        if(lv.numLevel == 1)
        {
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
                StartCoroutine(PlayColorAndBalloon());
            else
                PlayNameColor();
        }
        else if (lv.numLevel > 2)
            StartCoroutine(PlayInstructionLv3Lv4());
        else
            StartCoroutine(PlayInstructionLv1Lv2());
        
        // The coroutine started above checks touchBalloon only after its first wait, so clearing
        // it here still gives the new round a fresh flag.
        timesIncorrect = 0;
        touchBalloon = false;
        PutBalloons(level);
        nextColor++;
    }

    private void SetParametersLevel (Level lv)
    {
        // An unknown level number leaves the counts from the previous level unchanged.
        switch (lv.numLevel)
        {
            case 1:
                NUM_BALLOONS = 5;
                NUM_TYPE_BALLOONS = 1;
                break;
            case 2:
                NUM_BALLOONS = 7;
                NUM_TYPE_BALLOONS = 2;
                break;
            case 3:
                NUM_BALLOONS = 7;
                NUM_TYPE_BALLOONS = 3;
                break;
            case 4:
                NUM_BALLOONS = 7;
                NUM_TYPE_BALLOONS = 3;
                break;
            default:
                break;
        }
    }

    //Give values to play in level and ordering options.
    private void SetResourcesToPlay()
    {
        // The pool is reloaded only when null, that is at Start and after a won level. Within a
        // level the same array is passed to the shuffle on every round.
        if(balloonsColors == null)
        {
            if(onlyBlueRed)
                balloonsColors = BalloonColor.GetColorsBlueRedOnly();
            else
                balloonsColors = BalloonColor.GetColors();
        
            balloonsColorsToFill = BalloonColor.GetColors();
        }
        
        BalloonColor.DisorderBalloonColorOptions(balloonsColors);
        nextColor = 0;
        
        if(balloonsTypes == null)
            balloonsTypes = new string[3] {"Normal", "Star", "Heart"};
    }

    private void SetCorrectColor()
    {
        this.COLOR_CORRECT = balloonsColors[nextColor];
        textColor.color = Color.black;
        // At level 2 outside English in normal mode, the word key gets "_s" appended. Every other
        // case uses the plain color key.
        if(level.numLevel == 2)
        {
            if (!String.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", StringComparison.OrdinalIgnoreCase))
            {
                if (DataController.instance.IsNormalMode())
                    textColor.text = DataController.instance.GetTextWords(COLOR_CORRECT.slugColor + "_s");
                else
                    textColor.text = DataController.instance.GetTextWords(COLOR_CORRECT.slugColor);
            }
            else
                textColor.text = DataController.instance.GetTextWords(COLOR_CORRECT.slugColor);
        }
        else
            textColor.text = DataController.instance.GetTextWords(COLOR_CORRECT.slugColor);

        Debug.Log("<challenge> - SetCorrectColor () " + COLOR_CORRECT.slugColor);
        // Sizes the bubble for the color text. At levels 3 and 4, SetCorrectType replaces the text
        // and resizes again.
        ResizeCloudText(textColor.text);
    }

    private void SetCorrectType()
    {
        bool isLoking = true;

        //Setting others shapes
        OTHER_TYPE_ONE = null;
        OTHER_TYPE_TWO = null;
      
        // Retries random indexes until one is neither "Normal" nor lastType. With the three fixed
        // names this always ends, e.g. lastType "Star" accepts only the index of "Heart".
        while (isLoking)
        {
            int r = UnityEngine.Random.Range(0, balloonsTypes.Length);
        
            if(!balloonsTypes[r].Equals(lastType) && !balloonsTypes[r].Equals("Normal"))
            {
                TYPE_CORRECT = balloonsTypes[r];
                Debug.Log("<challenge> - SetCorrectType () " + TYPE_CORRECT);
                // Level 2 keeps the color text. Level 3 shows the shape name, and in English it
                // adds "2 " and the plural key. Level 4 shows "color and shape".
                switch (level.numLevel)
                {
                    case 3:
                        textColor.color = Color.black;
                        if(!String.Equals(WelveLorInfo.instance.LANGUAGE_APP, "EN", StringComparison.OrdinalIgnoreCase))
                            textColor.text = DataController.instance.GetTextWords(TYPE_CORRECT.ToLower());
                        else
                            textColor.text = "2 " + DataController.instance.GetTextWords(TYPE_CORRECT.ToLower() + "_s");
                        break;
                    case 4:
                        textColor.text = DataController.instance.GetTextWords(COLOR_CORRECT.slugColor) + " " 
                                         + DataController.instance.GetTextWords("and") + " " 
                                         + DataController.instance.GetTextWords(TYPE_CORRECT.ToLower());
                        break;
                }
                ResizeCloudText(textColor.text);
                
                // The two non-target names fill OTHER_TYPE_ONE then OTHER_TYPE_TWO in array order,
                // e.g. target "Heart" gives "Normal" and "Star".
                for (int i = 0; i < balloonsTypes.Length; i++)
                {
                    if (!balloonsTypes[i].Equals(TYPE_CORRECT))
                    {
                        if (OTHER_TYPE_ONE == null)
                            OTHER_TYPE_ONE = balloonsTypes[i];
                        else
                            OTHER_TYPE_TWO = balloonsTypes[i];
                    }
                }
                
                lastType = balloonsTypes[r];
                isLoking = false;
                return;
            }
        }
    }

    private void PutBalloons(Level lv)
    {
        DISABLE_TOUCH = false;
        // A new box is created each round. TouchBalloon destroys the previous box's balloons
        // before calling SetLevel again.
        box = new BalloonsBox();
        
        //Put balloons in front of player
        BalloonsLines balloons = box.balloons.AddComponent<BalloonsLines>();
        balloons.typeBox = "BOX";
        balloons.challenge = this.GetComponent("Challenge_MAT_VIS_1_Balloons") as Challenge_MAT_VIS_1_Balloons;
        // Prepare must run before AddBalloonsLines, and both receive the same level number, type
        // count and box.
        balloons.PrepareBalloonsLines(lv.numLevel, NUM_TYPE_BALLOONS, box);
        balloons.AddBalloonsLines(lv.numLevel, NUM_TYPE_BALLOONS, box);
    }
    
    private void ResizeCloudText(string s)
    {
        // 12% of the canvas width, e.g. width 1000 gives 120. Spaces are removed next so only
        // characters count toward the width.
        float canvasMultiplier = canvas.GetComponent<RectTransform>().rect.width * 12 / 100;
        s = s.Replace(" ", "");
        float rectWidth;
        // Level 4 text is longer ("color and shape"), so it uses a larger divisor. For "blue" at
        // level 1 with multiplier 120, the width is 4 * 120 / 1.7 ≈ 282.4.
        if (level.numLevel == 4)
        {
            if (String.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase) && COLOR_CORRECT.slugColor == "yellow")
            {
                rectWidth = s.Length * (canvasMultiplier / 2.5f);
            }
            else if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            {   
                rectWidth = s.Length * (canvasMultiplier / 2.3f);
            }
            else
            {
                rectWidth = s.Length * (canvasMultiplier / 2.5f);
            }
        }
        else
            rectWidth = s.Length * (canvasMultiplier / 1.7f);

        RectTransform rectBubble = bubble.GetComponent<RectTransform>();
        // For any non-zero width, rectWidth / (rectWidth * 10 / 100) equals 10, so the bubble is
        // 10 units wider than the text. Its height is 1.5 times the multiplier, e.g. 180 for 120.
        rectBubble.sizeDelta = new Vector2(rectWidth + (rectWidth / ((rectWidth * 10) / 100)), (canvasMultiplier + canvasMultiplier/2));
        if (WelveLorInfo.IsTablet())
            rectBubble.anchoredPosition = new Vector2(0, 15);
        else
            rectBubble.anchoredPosition = new Vector2(0, 12.5f);
        
        RectTransform rectTextCC = textObject.GetComponent<RectTransform>();
        rectTextCC.sizeDelta = new Vector2(rectWidth, canvasMultiplier);
        rectTextCC.anchoredPosition = new Vector2(0, 1.5f);
    }

    /// <summary>
    /// Entry point for balloons: c tells whether the touched balloon is correct, n is its color
    /// name and t is its type name. Each call starts its own coroutine.
    /// </summary>
    public void BalloonOptionTouched(bool c, string n, string t)
    {
        StartCoroutine(TouchBalloon(c, n, t));
    }
    
    //FLOW
    IEnumerator TouchBalloon(bool isCorrect, string nameColor, string nameType)
    {
        touchBalloon = true;

        // A touch arriving while an instruction coroutine runs skips all feedback and goes to the
        // else branch at the end.
        if(!playingInstrucction)
        {
            Debug.LogWarning("<challenge> = TouchBallon - CC: " + COLOR_CORRECT.originalName + " CT: " + TYPE_CORRECT);
            touchBalloon = true;
            nextColor = CheckStatusOptionsUsed(balloonsColors.Length, nextColor);
        
            //If is correct option
            if(isCorrect)
            {
                // The effect plays on sounds[0], and the coroutine waits for its full length
                // before the voice feedback.
                sounds[0].clip = GetAudioClip("Touch/card_success", "EN");
                sounds[0].Play();
                yield return new WaitForSeconds(sounds[0].clip.length);
            
                //Challenge complexity IMPORTANT!
                switch (level.numLevel)
                {
                    case 3:
                        if(!sounds[1].isPlaying)
                        {
                            PlayAudioNameType(TYPE_CORRECT);

                            yield return new WaitForSeconds(sounds[1].clip.length);
                            //Create button
                            ChallengeController.instance.SetOptionInCard(TYPE_CORRECT, true, "UAC_EOCT");
                        }

                        break;
                    default:
                        textColor.color = COLOR_CORRECT.color;
                        if(!sounds[1].isPlaying)
                        {
                            PlayAudioNameColor(nameColor);
                            yield return new WaitForSeconds(sounds[1].clip.length);

                            if(level.numLevel == 4)
                            {
                                sounds[1].clip = GetAudioClip("and", "ST");
                                sounds[1].Play();
                                yield return new WaitForSeconds(sounds[1].clip.length);

                                PlayAudioNameType(TYPE_CORRECT);
                                yield return new WaitForSeconds(sounds[1].clip.length);
                                //Create button
                                ChallengeController.instance.SetOptionInCard(TYPE_CORRECT + " and " + COLOR_CORRECT.originalName, true, "UAC_EO2C");
                            }
                            else if(level.numLevel == 1 || level.numLevel == 2)
                            {
                                //Create button
                                ChallengeController.instance.SetOptionInCard(COLOR_CORRECT.originalName, true, "UAC_EOCC");
                            }
                        }

                        break;
                }

                // In levels 2 and 3, touch stays enabled and each correct touch raises
                // OPTION_TOUCH. The bar increases once, guarded by played, when the count reaches
                // 2.
                DISABLE_TOUCH = true;
                //Correct option touched
                if(level.numLevel == 2 || level.numLevel == 3)
                {
                    DISABLE_TOUCH = false;
                    // Worked example: after Start the count is 2, so the first correct touch makes
                    // it 3 and completes the round. After the reset to 0 below, two correct
                    // touches are needed.
                    OPTION_TOUCH++;
                
                    if(OPTION_TOUCH >= 2 && !played)
                    {
                        DISABLE_TOUCH = true;
                        ChallengeController.instance.leverBar.IncreaseLevelBar();
                        played = true;
                        PlayCongratulations();
                        yield return new WaitForSeconds(audioComp.clip.length);
                    }
                }
                else
                {
                    ChallengeController.instance.leverBar.IncreaseLevelBar();
                    PlayCongratulations();
                    yield return new WaitForSeconds(audioComp.clip.length);
                }

                //Detect if won a level
                if (level.CheckIfWin())
                {
                    level.ReviewDoneChallenge();

                    // Index 3 is the last of the four levels, so the challenge is marked finished.
                    // Otherwise the color pool is cleared for reload and the next Level becomes
                    // current.
                    if(numLv == 3)
                    {
                        ChallengeController.instance.finishChallenge = true;
                        numLv++;
                        yield return new WaitForSeconds(0.5f);
                    }
                    else
                    {
                        balloonsColors  = null;
                        numLv++;
                        level = ChallengeController.instance.leverBar.infoLevels[numLv];
                    }
                
                    Debug.LogWarning("LEVEL COMPLETED");

                    ChallengeController.instance.HideUICanvas();

                    // Shows the level-completed view, waits the shared display time, then closes
                    // it for the new numLv.
                    SetCameraElements3DInLevelCompleted(numLv, this.GetComponent<Canvas>());
                    
                    yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
                    
                    FinishLevelCompleted(this.GetComponent<Canvas>(), numLv);
                }

                //Next challenge or level
                if (!ChallengeController.instance.finishChallenge)
                {
                    //Destroy all balloons
                    //Start a new level
                    if(level.numLevel == 2 || level.numLevel == 3)
                    {
                        if(OPTION_TOUCH >= 2)
                        {
                            OPTION_TOUCH = 0;
                            played = false;
                            Destroy(box.balloons);
                            SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
                            ChallengeController.instance.ShowUICanvas();
                        }
                    }
                    else
                    {
                        Destroy(box.balloons);
                        SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
                        ChallengeController.instance.ShowUICanvas();
                    }
                }
            }
            else
            {
                //!INCORRECT - FLOW
                sounds[0].clip = GetAudioClip("Touch/card_wrong", "EN");

                sounds[0].Play();
                yield return new WaitForSeconds(sounds[0].clip.length);
                
                switch (level.numLevel)
                {
                    // At level 3 a "Normal" balloon has no shape to name, so its color is spoken
                    // instead.
                    case 3:
                        if (!sounds[1].isPlaying)
                        {
                            if (!nameType.Equals("Normal"))
                                PlayAudioNameType(nameType);
                            else
                                PlayAudioNameColor(nameColor);
                            
                            yield return new WaitForSeconds(sounds[1].clip.length);
                            //Create button
                            ChallengeController.instance.SetOptionInCard(TYPE_CORRECT, false, "UAC_EOCT");
                        }
                        break;
                    default:
                        if (!sounds[1].isPlaying)
                        {
                            PlayAudioNameColor(nameColor);
                            yield return new WaitForSeconds(sounds[1].clip.length + 0.2f);

                            // At level 4, "and" plus the shape is added only for a shaped balloon,
                            // and only then is the card recorded. Levels 1 and 2 record the color
                            // card.
                            if (level.numLevel == 4 && !nameType.Equals("Normal"))
                            {
                                sounds[1].clip = GetAudioClip("and", "ST");
                                sounds[1].Play();
                                yield return new WaitForSeconds(sounds[1].clip.length + 0.2f);

                                PlayAudioNameType(nameType);
                                yield return new WaitForSeconds(sounds[1].clip.length);
                                //Create button
                                ChallengeController.instance.SetOptionInCard(TYPE_CORRECT + " and " + COLOR_CORRECT.originalName, false, "UAC_EO2C");
                            }

                            if (level.numLevel == 1 || level.numLevel == 2)
                            {
                                //Create button
                                ChallengeController.instance.SetOptionInCard(COLOR_CORRECT.originalName, false, "UAC_EOCC");
                            }
                        }
                        break;
                }
                
                // In normal mode a wrong touch resets the level-bar progress.
                if(DataController.instance.IsNormalMode())
                    ChallengeController.instance.leverBar.ResetLevelBar();
                
                timesIncorrect++;
                // The second wrong touch replays the level instruction. touchBalloon is cleared
                // first so the replay is not cut short by this touch.
                if (timesIncorrect == 2)
                {
                    timesIncorrect = 0;
                    touchBalloon = false;
                    if(level.numLevel > 2)
                        StartCoroutine(PlayInstructionLv3Lv4());
                    else
                        StartCoroutine(PlayInstructionLv1Lv2());
                }

            }
        }
        else
        {
            // Touches during an instruction are dropped, and the flag is lowered again so the
            // instruction keeps playing its steps.
            DISABLE_TOUCH = true;
            touchBalloon = false;
        }
    }

    private void PlayCongratulations()
    {
        if(ccp == null)
            ccp = companion.GetComponent<Companion_In_Canvas>();

        // Picks a congratulation clip for the companion. audioComp is kept so TouchBalloon can
        // wait for that clip's length.
        SetNumRandom();
        audioComp = companion.GetComponent<AudioSource>();
        audioComp.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        ccp.sequenceVoice = new VoiceSeq(audioComp.clip);
        ccp.speakCompanion.PlayVoiceSeq(ccp.sequenceVoice, false);
    }

    //Play Last Instructions
    IEnumerator PlayColorAndBalloon()
    {
        // English level-1 opening: the target color, then the second instruction part. It neither
        // sets playingInstrucction nor checks touchBalloon.
        PlayNameColor();
        
        yield return new WaitForSeconds(sounds[1].clip.length);
        
        LoadClipInstruction(nameSoundsInstructionsEN[1]);
        PlayInstructionFromCompanion();

        yield return new WaitForSeconds(sounds[1].clip.length);
    }

    //Corroutine to read color and instruction level 1 and 2.
    IEnumerator PlayInstructionLv1Lv2()
    {
        // Each step after the first runs only if no touch has been processed meanwhile. Waits use
        // sounds[1].clip because both LoadClipInstruction and the name players load into
        // sounds[1]. English plays instruction, color, instruction part 2; other languages play
        // instruction then color.
        playingInstrucction = true;

        if(ccp == null)
            ccp = companion.GetComponent<Companion_In_Canvas>();
        
        if(level.numLevel == 1)
        {   
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            {
                LoadClipInstruction(nameSoundsInstructionsEN[0]);
                PlayInstructionFromCompanion();
                
                yield return new WaitForSeconds(sounds[1].clip.length);
                
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                    if(!touchBalloon)
                    {
                        LoadClipInstruction(nameSoundsInstructionsEN[1]);
                        PlayInstructionFromCompanion();
                        yield return new WaitForSeconds(sounds[1].clip.length);
                    }
                }
            }
            else
            {
                LoadClipInstruction(nameSoundsInstructions[0]);
                PlayInstructionFromCompanion();
                    
                yield return new WaitForSeconds(sounds[1].clip.length);
        
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                }
            }
        }
        else if(level.numLevel == 2)
        {
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            {
                LoadClipInstruction(nameSoundsInstructionsEN[2]);
                PlayInstructionFromCompanion();
                    
                yield return new WaitForSeconds(sounds[1].clip.length);
        
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                    if(!touchBalloon)
                    {
                        LoadClipInstruction(nameSoundsInstructionsEN[3]);
                        PlayInstructionFromCompanion();
                        yield return new WaitForSeconds(sounds[1].clip.length);
                    }
                }
            }
            else
            {
                LoadClipInstruction(nameSoundsInstructions[1]);
                PlayInstructionFromCompanion();
                    
                yield return new WaitForSeconds(sounds[1].clip.length);
        
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                }
            }
        }
        
        // Reached even when steps were skipped, so touches are accepted again once the sequence
        // ends.
        playingInstrucction = false;
    }

    IEnumerator PlayInstructionLv3Lv4()
    {
        playingInstrucction = true;
        
        // Level 3 plays the instruction and then the shape name. Level 4 in English plays part 1,
        // color, part 2, part 3 and shape; other languages play part 1, color, part 2 and shape.
        // Each step after the first stops if a touch was processed.
        if(level.numLevel == 3)
        {
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            {
                LoadClipInstruction(nameSoundsInstructionsEN[4]);
            }
            else
            {
                LoadClipInstruction(nameSoundsInstructions[2]);
            }
            
            PlayInstructionFromCompanion();
            
            yield return new WaitForSeconds(sounds[1].clip.length);
            
            if(!touchBalloon)
            {
                PlayNameShape();
                yield return new WaitForSeconds(sounds[1].clip.length);
            }
        }
        else if(level.numLevel == 4)
        {
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("EN"))
            {
                LoadClipInstruction(nameSoundsInstructionsEN[5]);
                PlayInstructionFromCompanion();
                
                yield return new WaitForSeconds(sounds[1].clip.length);
            
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                    
                    if(!touchBalloon)
                    {
                        LoadClipInstruction(nameSoundsInstructionsEN[6]);
                        PlayInstructionFromCompanion();
                        yield return new WaitForSeconds(sounds[1].clip.length);
                        
                        if(!touchBalloon)
                        {
                            LoadClipInstruction(nameSoundsInstructionsEN[7]);
                            PlayInstructionFromCompanion();
                            yield return new WaitForSeconds(sounds[1].clip.length);
                        
                            if(!touchBalloon)
                            {
                                PlayNameShape();
                                yield return new WaitForSeconds(sounds[1].clip.length);
                            }
                        }
                    }
                }
            }
            else
            {
                LoadClipInstruction(nameSoundsInstructions[3]);
                PlayInstructionFromCompanion();
                
                yield return new WaitForSeconds(sounds[1].clip.length);
            
                if(!touchBalloon)
                {
                    PlayNameColor();
                    yield return new WaitForSeconds(sounds[1].clip.length);
                    
                    if(!touchBalloon)
                    {
                        LoadClipInstruction(nameSoundsInstructions[4]);
                        PlayInstructionFromCompanion();
                        yield return new WaitForSeconds(sounds[1].clip.length);
                    
                        if(!touchBalloon)
                        {
                            PlayNameShape();
                            yield return new WaitForSeconds(sounds[1].clip.length);
                        }
                    }
                }
            }
        }

        // Reached even when steps were skipped, so touches are accepted again once the sequence
        // ends.
        playingInstrucction = false;
    }
    
    public void LoadClipInstruction(String p)
    {
        // Only loads the clip into the voice source. PlayInstructionFromCompanion then voices it,
        // and callers wait on this clip's length.
        sounds[1].clip = soundsVfs.Get<AudioClip>(p, true);
    }

    private void PlayNameColor()
    {
        // Speaks the target color. PlayAudioNameColor below speaks whatever color was touched.
        sounds[1].clip = GetAudioClip("C1/Colour/" + COLOR_CORRECT.originalName, "ALL");
        sounds[1].Play();
    }

    private void PlayNameShape()
    {
        sounds[1].clip = GetAudioClipTeacherShape(TYPE_CORRECT);
        sounds[1].Play();
    }

    private void PlayInstructionFromCompanion()
    {
        // The clip is voiced through the companion's speech sequence rather than sounds[1].Play,
        // while callers still time their waits from sounds[1].clip.
        ccp.sequenceVoice   = new VoiceSeq(sounds[1].clip);
        ccp.speakCompanion.PlayVoiceSeq(ccp.sequenceVoice, false);
    }

    private void PlayAudioNameColor(String nc)
    {
        sounds[1].clip = GetAudioClip("C1/Colour/" + nc, "ALL");
        sounds[1].Play();
    }
    
    private void PlayAudioNameType(String nt)
    {
        sounds[1].clip = GetAudioClipTeacherShape(nt);
        sounds[1].Play();
    }

    public void FixCompanionInChallengeBalloon()
    {
        SetScale(companion, 1.0f, 1.0f, 1.0f);
        SetPosition(companion, 0f, 0f, 0f);
        SetRotation(companion, 0f, 180f, 0f);
        
        // Wraps the companion in a new "Character" object under the 3D camera, so it moves with
        // the camera, and then places it above the level bar.
        GameObject parentCompanion = new GameObject("Character");
        SetParent(companion, parentCompanion, false);
        SetParent (parentCompanion, camera3D, false);
        SetPositionCompanionUpBarLevel(parentCompanion, camera3D.GetComponent<Camera>());
    }

    private void AddSoundsBalloons()
    {
        // Adds two sources and reads back the component list. sounds[0] goes to the "Buttons"
        // mixer group for effects and sounds[1] to "Voice".
        AddAudioSources(this.gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0], "Challenges", "Buttons");
        SetAudioMixer(sounds[1], "Challenges", "Voice");
    }
    
    private void SetNumRandom()
    {
        // Random.Range with ints excludes the maximum, so values are 0 to 2. The loop redraws
        // until the value differs from the last one; with numOld starting at 0, the first result
        // is 1 or 2.
        num = UnityEngine.Random.Range(0, 3);
        while (num == numOld)
            num = UnityEngine.Random.Range(0, 3);

        numOld = num;
    }
}
