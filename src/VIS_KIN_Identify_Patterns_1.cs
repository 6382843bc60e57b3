/*
 * Runs a four-level picture-matching round game: a picture is shown and the player taps the button
 * whose icon names its shape or pattern. Start builds the asset lookup, picks the first picture
 * and plays the intro; then PlayNewOptionSound asks the question and CreateButtons fills one of
 * three button groups with the answer and distractors. A correct tap runs AnimateCorrectAnswer,
 * which counts repeats, raises the level every third success and calls SetNewOption for the next
 * round. A wrong tap only marks the button and says "try again". After twelve rounds the next
 * button appears, and it ends the view through EndView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using Random = UnityEngine.Random;
 
public class VIS_KIN_Identify_Patterns_1 : Challenge
{
    /// <summary>
    /// Set in the Inspector; the shown code never reads it.
    /// </summary>
    public bool debug;
    /// <summary>
    /// Copied into Time.timeScale in Start, so any value other than 1 speeds up or slows every
    /// WaitForSeconds and Time.deltaTime-driven fade in this view.
    /// </summary>
    private float debugTime = 1f;
 
    private static string INTRO_CLIP = "companion_help_me_recognize_visual_patterns";
    private static string QUESTION_1_CLIP  = "companion_which_shape_similar_to_image";
    private static string QUESTION_2_CLIP = "companion_which_pattern_similar_to_image";
 
    /// <summary>
    /// The three index constants must match the order in which PrepareInstructions adds clips to
    /// instructionsCompanion: intro first, then question 1, then question 2.
    /// </summary>
    private static int INTRO_CLIP_INDEX = 0;
    private static int QUESTION_1_CLIP_INDEX = 1;
    private static int QUESTION_2_CLIP_INDEX = 2;
 
    /// <summary>
    /// Every value is mapped to an icon in GetButtonIconName, and its lowercased name, such as
    /// "concentric_circles", is the key for the clip that a button plays.
    /// </summary>
    public enum VisualRecognitionType
    {
        TRIANGLE,
        SQUARE,
        CIRCLE,
        STAR,
        ZIGZAG,
        WAVES,
        SPIRAL,
        ARC,
        CONCENTRIC_CIRCLES,
        INTERSECTED_CIRCLES,
        DOTTED_LINES,
        PERSPECTIVE_LINES,
        PARALLEL_LINES,
        PERPENDICULAR_LINES,
        PERSON,
        GROUP
    }
 
    public enum VisualRecognitionTypeBase
    {
        SHAPE,
        PATTERN
    }
 
    /// <summary>
    /// The string form of this single value is the achievement id given to every picture in
    /// optionsByLevel.
    /// </summary>
    public enum cards {UAC_RCVPR}
 
    /// <summary>
    /// One selectable picture: typeBase picks which question clip is asked, type picks the button
    /// icon and clip, and pictureName may hold several comma-separated sprite names, one of which
    /// is shown at random.
    /// </summary>
    public class VisualRecognitionPicture
    {
        public VisualRecognitionTypeBase typeBase;
        public VisualRecognitionType type;
        public string pictureName;
        public string acchievementId;
        /// <summary>
        /// Set once the picture has been the correct answer, so PrepareOptionsToPlay does not
        /// choose it again in this session.
        /// </summary>
        public bool played;
        public VisualRecognitionPicture(VisualRecognitionTypeBase typeBase, VisualRecognitionType type, string pictureName, string acchievementId)
        {
            this.typeBase = typeBase;
            this.type = type;
            this.pictureName = pictureName;
            this.acchievementId = acchievementId;
            played = false;
        }
    }
 
    private string INFO_INTELLIGENCE_SIMULATE = "K5_MVL_VPR";
 
    // Logic game
    private int level;
    [Header("World UI")]
    public FadingUI checkmark, errormark;
    public Button nextButton;
    public FadingUI nextButtonFading;
    public Image pictureHolderImage;
    public Transform pictureHolder;
    [Header("Sounds")]
    private AudioSource audioSource;
    private AudioClip currentOptionClip;
    private AudioSource musicAudioSource;
    /// <summary>
    /// Indexed by level, from 0 to 3, with four pictures per level. Only three of the four are used
    /// as answers before the level rises, so the redraw loop in PrepareOptionsToPlay always finds
    /// an unplayed one. The SPIRAL entry lists two sprite names separated by a comma.
    /// </summary>
    private List<VisualRecognitionPicture> [] optionsByLevel = new List<VisualRecognitionPicture>[]
    {
        // Level 0
        new List<VisualRecognitionPicture>()
        {
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.SQUARE, "picture_shape_square", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.CIRCLE, "picture_earth_circle", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.TRIANGLE, "picture_triangle", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.STAR, "picture_shape_star", cards.UAC_RCVPR.ToString()),
        },
        // Level 1
        new List<VisualRecognitionPicture>()
        {
            new VisualRecognitionPicture(VisualRecognitionTypeBase.PATTERN, VisualRecognitionType.ZIGZAG, "picture_lines_zigzag", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.PATTERN, VisualRecognitionType.WAVES, "picture_water_waves", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.PATTERN, VisualRecognitionType.SPIRAL, "picture_spiral,picture_spiral-1", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.ARC, "picture_shape_arc", cards.UAC_RCVPR.ToString()),
        },
        // Level 2
        new List<VisualRecognitionPicture>()
        {
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.CONCENTRIC_CIRCLES, "picture_pencil_circle_concentric", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.INTERSECTED_CIRCLES, "picture_circles_intersection", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.DOTTED_LINES, "picture_line_dotted", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.PERSPECTIVE_LINES, "picture_lines_perspective", cards.UAC_RCVPR.ToString()),
        },
        // Level 3
        new List<VisualRecognitionPicture>()
        {
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.PERSON, "picture_people_face_people", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.GROUP, "picture_circles_grid", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.PARALLEL_LINES, "picture_line_paralell", cards.UAC_RCVPR.ToString()),
            new VisualRecognitionPicture(VisualRecognitionTypeBase.SHAPE, VisualRecognitionType.PERPENDICULAR_LINES, "picture_perpendicular", cards.UAC_RCVPR.ToString()),
        },
    };
    /// <summary>
    /// Current Option to show
    /// </summary>
    private VisualRecognitionPicture currentOption;
    /// <summary>
    /// Number of how many times to repeat each level before changing level
    /// </summary>
    private int timesToRepeatLevels = 3;
    /// <summary>
    /// Counts correct answers at the current level and is reset to 0 each time it reaches
    /// timesToRepeatLevels and the level goes up.
    /// </summary>
    private int currentLevelRepeats;
    /// <summary>
    /// Number of options to show on each iteration for each question
    /// </summary>
    private int [] buttonsByLevel = new int[] { 3, 4, 6, 6 };
    /// <summary>
    /// Game Object contains all three buttons options
    /// </summary>
    public GameObject threeButtonsValues;
    /// <summary>
    /// Game Object contains all four buttons options
    /// </summary>
    public GameObject fourButtonsValues;
    /// <summary>
    /// Game Object contains all six buttons options
    /// </summary>
    public GameObject sixButtonsValues;
    /// <summary>
    /// ALl assets of this view are storate here
    /// </summary>
    private VFS vfs;
    /// <summary>
    /// Count question
    /// </summary>
    private int indexOpt;
    /// <summary>
    /// Audio Source with user wrong anwswer effect
    /// </summary>
    public AudioSource wrongAudio;
    /// <summary>
    /// Audio Source with user right anwswer effect
    /// </summary>
    public AudioSource rightAudio;
    /// <summary>
    /// Clip with 'try again' phrase from companion
    /// </summary>
    private AudioClip tryAgainClip;
    /// <summary>
    /// Current Correct Answer Button
    /// </summary>
    private ClickUI correctButton;
    /// <summary>
    /// Flag to show hand hint on first option and first time
    /// </summary>
    private bool firstOption = true, firstPicture = true;
    /// <summary>
    /// List of Audios contains companion voice on Intro, Question A and Question B
    /// </summary>
    private List<AudioClip> instructionsCompanion;
 
    /// <summary>
    /// Caches the AudioSource that all companion, name and congratulation clips share. Any clip
    /// that starts on it cuts off the one already playing.
    /// </summary>
    protected void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        UIViewsController.instance.companionMsg.SetBannerWhite();
    }
 
    /// <summary>
    /// Started by the next button's click handler. It hides the banner and challenge UI, marks the
    /// challenge finished, shows the level-completed camera elements, waits for
    /// Challenge.timeShowLevelCompleted and then finishes the level on this Canvas.
    /// </summary>
    IEnumerator EndView()
    {
        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.finishChallenge = true;
        ChallengeController.instance.HideUICanvas();
        ChallengeController.instance.HideProgressBar();
        UIViewsController.instance.companionMsg.HideMessageNow();
        SetCameraElements3DInLevelCompleted(1, this.GetComponent<Canvas>());
        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
        FinishLevelCompleted(GetComponent<Canvas>(), 1);
    }
 
    /// <summary>
    /// Setup order matters: vfs must have its locations before PrepareOptionsToPlay and
    /// PrepareInstructions load sprites and clips from it, and the first picture is chosen before
    /// the intro so it is visible while the intro plays.
    /// </summary>
    protected void Start ()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        // Applies the debug speed factor globally through Time.timeScale.
        Time.timeScale = debugTime;
        vfs = new VFS();
        // When an ABManager instance exists, assets are read from asset bundles, searching the
        // language folder and then the root. Otherwise they are read from the local AssetBundle
        // folders, which cover background sound, UI, shape voices and language-specific clips.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang + "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Sounds/Background Sound/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_KIN_Identify_Patterns_1/ui/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang + "/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_KIN_Identify_Patterns_1/" + DataController.lang + "/");
        }
        PrepareOptionsToPlay();
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // The progress bar is given one level of 4 × 3 = 12 steps, which matches the twelve
        // correct answers that IncreaseLevelBar counts.
        ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, buttonsByLevel.Length * timesToRepeatLevels) }, 0, false);
        PrepareInstructions();
        StartCoroutine(PlayIntro());
        // The next button is only faded in after the last round, so this handler closes the
        // activity once play is over.
        nextButton.onClick.AddListener(
            () =>
            {
                Debug.Log("<challenge> - FINISH ACTIVITY");
                StartCoroutine(EndView());
                nextButtonFading.FadeOutGroup();
                return;
            });
 
    }

    /// <summary>
    /// Prepare options to choose for current iteration
    /// </summary>
    public void PrepareOptionsToPlay()
    {
        // Called from Start for the first round and from SetNewOption for each later round, always
        // after level has been updated by AnimateCorrectAnswer.
        Debug.Log("<challenge> - PrepareOptionToDisplay()");
        // Take a random option in current level, but repeat until the options is never played
        do
        {
            // Draws until an unplayed picture comes up. This ends only because each level list has
            // four entries and at most three are ever marked played.
            currentOption = optionsByLevel[level][Random.Range(0, optionsByLevel[level].Count)];
        } while (currentOption.played);
        // For "picture_spiral,picture_spiral-1" this gives two names, and Random.Range(0, 2) picks
        // index 0 or 1 with equal chance. Single-name entries give a one-element array.
        string[] picturesNames = currentOption.pictureName.Split(',');
        currentOption.played = true;
        StartCoroutine(SetNewPicture(picturesNames[Random.Range(0, picturesNames.Length)]));
    }

    /// <summary>
    /// Show new iteration with more buttons options
    /// </summary>
    public void SetNewOption()
    {
        Debug.Log("<challenge> - Setting new option");

        // With 4 levels and 3 repeats the last round has index 11. indexOpt is 0 during round 1
        // and rises after each later round is prepared, so the twelfth call, made after round 12
        // is answered, finds 11 and shows the next button instead of a new round.
        bool isLastIteration = indexOpt == (buttonsByLevel.Length * timesToRepeatLevels) - 1;

        // Filter level
        if (!isLastIteration)
        {            
            // Picks and cross-fades the next picture, then starts the spoken question, which in
            // turn creates the buttons.
            PrepareOptionsToPlay();
            StartCoroutine(StartGame());
        }
        if (isLastIteration)
        {
            ShowNextButton();
            return;
        }
        Debug.Log("<challenge> CONTINUE");
        // Update Round For Change View
        indexOpt++;
    }

    /// <summary>
    /// Shows activity instructions using clips and compaion banner
    /// </summary>
    private void PrepareInstructions()
    {
        // Loaded clips are stored by position; the *_CLIP_INDEX constants read them back.
        instructionsCompanion = new List<AudioClip>();
        // Voice companion asking to find the correct option 'introClip'
        AudioClip introClip = vfs.Get<AudioClip>(INTRO_CLIP);
        instructionsCompanion.Add(introClip);
        // Voice companion clip 'which shape similar to image'
        AudioClip question1 = vfs.Get<AudioClip>(QUESTION_1_CLIP);
        instructionsCompanion.Add(question1);
        // Voice companion clip 'which pattern similar to image'
        AudioClip question2 = vfs.Get<AudioClip>(QUESTION_2_CLIP);
        instructionsCompanion.Add(question2);
        // Companion try again clip 
        tryAgainClip = vfs.Get<AudioClip>("companion_oh_try_again");
    }

    /// <summary>
    /// Shows welcome clip
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayIntro() 
    {
        yield return null; 
        // The banner text uses the same key as the clip name, so each clip and its text must share
        // a name.
        ShowCompanionBanner(instructionsCompanion[INTRO_CLIP_INDEX], DataController.instance.GetTextActivities(INTRO_CLIP));
        // Waits one second past the clip's length before the first question is asked.
        yield return new WaitForSeconds(instructionsCompanion[INTRO_CLIP_INDEX].length + 1f);
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Show Banner companion
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="message"></param>
    /// <param name="duration"></param>
    public void ShowCompanionBanner(AudioClip clip, string message, float duration = 0)
    {
        // The clip is assigned and played on the shared audioSource, replacing whatever was
        // playing.
        UIViewsController.instance.companionMsg.PutInTop();
        UIViewsController.instance.companionMsg.SetDobleLineSize(message);
        UIViewsController.instance.companionMsg.ShowMessage(duration, false);
        audioSource.clip = clip;
        audioSource.Play();
    }

    /// <summary>
    /// Shows a new option as trigger started, with differents type of questions
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayNewOptionSound()
    {
        // Index to take the clip and 'clip name' to read text instruction
        int instructionIndex = QUESTION_1_CLIP_INDEX;
        // Pictures with typeBase PATTERN get the pattern question and all others get the shape
        // question, so at level 1 the ARC round, which is a SHAPE, asks the shape question.
        string instructionClip = QUESTION_1_CLIP;
        if(currentOption.typeBase.Equals(VisualRecognitionTypeBase.PATTERN))
        {
            instructionIndex = QUESTION_2_CLIP_INDEX;
            instructionClip = QUESTION_2_CLIP;
        }
        ShowCompanionBanner(instructionsCompanion[instructionIndex], DataController.instance.GetTextActivities(instructionClip), instructionsCompanion[instructionIndex].length + 3f);
        // Buttons are created only after the question clip has finished, so the player cannot
        // answer while it is still being asked.
        yield return new WaitForSeconds(instructionsCompanion[instructionIndex].length);

        CreateButtons();
        // firstOption stays true until the first correct answer, so the hand hint pointing at the
        // correct button is also shown again in later rounds if the first round is never answered
        // correctly.
        if (firstOption)
        {
            Debug.LogWarning("added hand hint");
            UIViewsController.instance.ShowHandHint(correctButton.transform, correctButton.transform, 2f, 25f, true, UIViewsController.HHMode.CLICK);
        }
    }
 
    /// <summary>
    /// Play a new congratulation audio clip
    /// </summary>
    public void PlayCongratsSound()
    {
        // Reuses the shared audioSource; AnimateCorrectAnswer waits for this clip's length before
        // starting the next round.
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
    }
    /// <summary>
    /// Show next level/challenge clickable button and animates it
    /// </summary>
    private void ShowNextButton()
    {
        // Showing this button is the only way the activity reaches EndView.
        nextButtonFading.FadeInGroup();
    }

    /// <summary>
    /// Shows set correct answer button, and after plays a new clip congratulation
    /// </summary>
    /// <param name="clickedButton"></param>
    private void CorrectAnswer(ClickUI clickedButton)
    {
        if (firstOption)
        {
            UIViewsController.instance.HideHandHint();
            firstOption = false;
        }
        // Turning off raycastTarget stops this button from receiving further taps, so the correct
        // answer cannot be counted twice while the animation runs.
        clickedButton.GetComponent<ProceduralImage>().raycastTarget = false;
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(AnimateCorrectAnswer(clickedButton));
 
        Debug.Log("<challenge> - CorrectAnswer " + currentOption.acchievementId + " " + currentOption.type);
        ChallengeController.instance.SetOptionInCard(currentOption.type.ToString(), true, currentOption.acchievementId);
    }

    /// <summary>
    /// Play 'chekmark' fading animation and after shows 'congratulations' clip
    /// </summary>
    /// <param name="clickedButton"></param>
    /// <returns></returns>
    private IEnumerator AnimateCorrectAnswer(ClickUI clickedButton)
    {
        // Sequence: checkmark and success sound, then the answer's spoken name, then a
        // congratulation, then the next round. Each step waits for the length of the clip before
        // it.
        float rightClipLength = rightAudio.clip.length;
        checkmark.milliseconds = 250;
        checkmark.FadeInGroup();
        rightAudio.Play();
        yield return new WaitForSeconds(rightClipLength);
        audioSource.clip = clickedButton.audioClip;
        audioSource.Play();
        // After the third correct answer at a level, level goes from n to n+1 and the counter
        // resets. This must happen before SetNewOption so that the next picture and the button
        // count come from the new level; after round 12 level becomes 4, and by then no further
        // round is prepared.
        if (++currentLevelRepeats == timesToRepeatLevels)
        {
            Debug.Log("<challenge> - LEVEL UP");
            level++;
            currentLevelRepeats = 0;
        }
        // Fades out whichever button group is active and deactivates all of them after one second,
        // while the name clip is still playing.
        StartCoroutine(DisableButtons());
 
        checkmark.milliseconds = 100;
        yield return new WaitForSeconds(clickedButton.audioClip.length);
        PlayCongratsSound();
        // The half-second pause follows the congratulation clip that PlayCongratsSound just put on
        // audioSource.
        yield return new WaitForSeconds(audioSource.clip.length + 0.5f);
        SetNewOption();
    }

    /// <summary>
    /// Method triggered on button click if this is wrong option also, play an animation and wrong clip
    /// </summary>
    /// <param name="clickedButton"></param>
    private void WrongAnswer(ClickUI clickedButton)
    {
        // The shared error mark is moved under the clicked button and stretched to its full rect
        // by anchors 0–1 with zero offsets. The bottom offset is then set to -2, so it extends 2
        // units below the button.
        errormark.transform.SetParent(clickedButton.gameObject.transform); 
        errormark.transform.localScale = Vector3.one;
        RectTransform rt = errormark.GetComponent<RectTransform>();           
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = rt.offsetMax = Vector2.zero;
 
        // correct pivot deformation
        rt.offsetMin = new Vector2(0, -2);
 
        //show mark
        StartCoroutine(AnimateWrongAnswer(clickedButton));
        Debug.Log("<challenge> - WrongAnswer " + currentOption.acchievementId + " " + currentOption.type);
        ChallengeController.instance.SetOptionInCard(currentOption.type.ToString(), false, currentOption.acchievementId);
    }

    /// <summary>
    /// Animates fading animation and after plays all wrong clips
    /// </summary>
    /// <param name="clickedButton"></param>
    /// <returns></returns>
    private IEnumerator AnimateWrongAnswer(ClickUI clickedButton)
    {
        // The same 0.05 value sets the fade-in speed and the length of the frame-by-frame wait
        // before the fade-out starts.
        float duration = 0.05f;
        float wrongClipDuration = wrongAudio.clip.length;
        wrongAudio.Play();
        errormark.milliseconds = duration;
        errormark.FadeInGroup();
 
        while (duration > 0)
        {
            duration -= Time.deltaTime;
            yield return null;
        }
 
        errormark.milliseconds = 500;
        errormark.FadeOutGroup();
        yield return new WaitForSeconds(wrongClipDuration);
        // Speaks the name of the wrongly chosen shape, then waits half a second past its length
        // before the try-again prompt.
        audioSource.clip = clickedButton.audioClip;
        audioSource.Play();
        yield return new WaitForSeconds(clickedButton.audioClip.length + 0.5f);

        // Try again
        if (tryAgainClip != null)
        {
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextUI(tryAgainClip.name));
            UIViewsController.instance.companionMsg.ShowMessage(tryAgainClip.length, false);
            audioSource.clip = tryAgainClip;
            audioSource.Play();
        }
    }
 
    /// <summary>
    /// Enable game buttons and play new option
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartGame()
    {
        StartCoroutine(PlayNewOptionSound());
        yield return null;
    }
 
    /// <summary>
    /// Choose a number of random options depending level complexity: add correct option and mix to sent in view
    /// </summary>
    private void CreateButtons()
    {
        // Distractors start as every other picture of the current level in random order. The
        // switch then sets how many are kept and which button group is used.
        List<VisualRecognitionPicture> optionsToPlay = new List<VisualRecognitionPicture>();
        optionsToPlay = optionsByLevel[level].ToArray().ToList();
        optionsToPlay.Remove(currentOption);
        optionsToPlay.Shuffle();
 
        List<VisualRecognitionPicture> newBattery = new List<VisualRecognitionPicture>();
        newBattery.Add(currentOption);
        GameObject contenGameObject = sixButtonsValues;
        // Counts per level: level 0 gives 1 + 2 = 3 buttons, level 1 gives 1 + 3 = 4, and levels 2
        // and 3 give 1 + 3 + 2 = 6, using sixButtonsValues by default. These match buttonsByLevel,
        // although only that array's length is read.
        switch(level)
        {
            case 0:
                contenGameObject = threeButtonsValues;
                optionsToPlay = optionsToPlay.Take(2).ToList();
                break;
            case 1:
                contenGameObject = fourButtonsValues;
                optionsToPlay = optionsToPlay.Take(3).ToList();
                break;
            case 2:
                optionsToPlay = optionsToPlay.Take(3).ToList();
                // At the higher levels two more distractors are drawn from any level. They differ
                // from the three already taken and from the correct picture.
                optionsToPlay.AddRange(GetRandomPictures(2, optionsToPlay, currentOption));
                break;
            case 3:
                optionsToPlay = optionsToPlay.Take(3).ToList();
                optionsToPlay.AddRange(GetRandomPictures(2, optionsToPlay, currentOption));
                break;
        }
        newBattery.AddRange(optionsToPlay);
        // Shuffling after the correct picture is added puts it at a random button position.
        newBattery.Shuffle();
 
        contenGameObject.SetActive(true);
        checkmark.AlphaZero();
        contenGameObject.GetComponent<FadingUI>().FadeInGroup();
        // The loop fills buttons in child order and indexes newBattery with the same i, so each
        // group must contain exactly as many ClickUI children as pictures are chosen for it: 3, 4
        // or 6.
        ClickUI[] buttons = contenGameObject.GetComponentsInChildren<ClickUI>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].image.sprite = vfs.Get<Sprite>(GetButtonIconName(newBattery[i].type));
            // Compares by reference: the correct picture is the same object as currentOption, and
            // each picture appears only once in newBattery, so only one button gets CorrectAnswer.
            if (newBattery[i].Equals(currentOption))
            {
                correctButton = buttons[i];
                buttons[i].actionOnClick = (clickUI) =>
                {
                    CorrectAnswer(clickUI);
                };
                //set checkmark in button position
                checkmark.transform.SetParent(buttons[i].transform);
                RectTransform rt = checkmark.GetComponent<RectTransform>();
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;
                rt.offsetMin = rt.offsetMax = Vector2.zero;
 
                // correct pivot deformation
                rt.offsetMin = new Vector2(0, -2);
 
                rt.localScale = Vector3.one;
            }
            else
            {
                buttons[i].actionOnClick = (clickUI) =>
                {
                    WrongAnswer(clickUI);
                };
            }
            // The clip key is the type name in lowercase, e.g. PERPENDICULAR_LINES loads
            // "perpendicular_lines". It is spoken when this button is tapped.
            buttons[i].audioClip = vfs.Get<AudioClip>(newBattery[i].type.ToString().ToLower());
            if (newBattery[i].Equals(currentOption))
            {
                currentOptionClip = buttons[i].audioClip;
            }
            // Re-enables taps on every button, including one that CorrectAnswer disabled in an
            // earlier round.
            buttons[i].GetComponent<ProceduralImage>().raycastTarget = true;
        }
    }

    /// <summary>
    /// Disable the three, four or six buttons groups visually and logically 
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisableButtons()
    {
        if (threeButtonsValues.activeSelf)
        {
            threeButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        }
        if (fourButtonsValues.activeSelf)
        {
            fourButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        }
        if (sixButtonsValues.activeSelf)
        {
            sixButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
        }
        yield return new WaitForSeconds(1);
        threeButtonsValues.SetActive(false);
        fourButtonsValues.SetActive(false);
        sixButtonsValues.SetActive(false);
    }
 
    /// <summary>
    /// Returns a number of different (each other) options in different levels
    /// </summary>
    /// <param name="quantity"></param>
    /// <param name="toExcludeList"></param>
    /// <param name="toExcludeItem"></param>
    /// <returns></returns>
    private VisualRecognitionPicture [] GetRandomPictures(int quantity, List<VisualRecognitionPicture> toExcludeList, VisualRecognitionPicture toExcludeItem)
    {
        // Each draw picks a random level and then a random picture in it, and draws again while
        // the picture is excluded or already picked. With 4 pictures in each of 4 levels and 3 + 1
        // excluded, 12 candidates remain, so two picks always succeed.
        List<VisualRecognitionPicture> pictures = new List<VisualRecognitionPicture>();
        // Get quantity
        for (int i = 0; i < quantity; i++)
        {
            VisualRecognitionPicture newItem;
            do
            {
                // Get from a random level
                int indexRandomLevel = Random.Range(0, optionsByLevel.Length);
                List<VisualRecognitionPicture> optionToSearch = optionsByLevel[indexRandomLevel];
                newItem = optionToSearch[Random.Range(0, optionToSearch.Count)];
            }while(toExcludeList.Contains(newItem) || pictures.Contains(newItem) || newItem.Equals(toExcludeItem));
            pictures.Add(newItem);
        }
        return pictures.ToArray();
    }
 
    /// <summary>
    /// Implements a button-to-icon dictionary
    /// </summary>
    /// <param name="visualRecognitionType"></param>
    /// <returns></returns>
    private string GetButtonIconName(VisualRecognitionType visualRecognitionType)
    {
        // Maps each enum value to the sprite name its answer button shows; every value of
        // VisualRecognitionType has a case.
        string buttonIconName = "";
        switch(visualRecognitionType)
        {
            case VisualRecognitionType.ARC:
                buttonIconName = "icon_shape_pattern_arc";
                break;
            case VisualRecognitionType.PERSON:
                buttonIconName = "icon_shape_pattern_people";
                break;
            case VisualRecognitionType.CIRCLE:
                buttonIconName = "icon_shape_pattern_circle";
                break;
            case VisualRecognitionType.CONCENTRIC_CIRCLES:
                buttonIconName = "icon_shape_pattern_circle_concentric";
                break;
            case VisualRecognitionType.DOTTED_LINES:
                buttonIconName = "icon_shape_pattern_line_dotted";
                break;
            case VisualRecognitionType.GROUP:
                buttonIconName = "icon_shape_pattern_group";
                break;
            case VisualRecognitionType.INTERSECTED_CIRCLES:
                buttonIconName = "icon_shape_pattern_circle_intersection";
                break;
            case VisualRecognitionType.PARALLEL_LINES:
                buttonIconName = "icon_shape_pattern_line_paralell";
                break;
            case VisualRecognitionType.PERPENDICULAR_LINES:
                buttonIconName = "icon_shape_pattern_line_perpendicular";
                break;
            case VisualRecognitionType.PERSPECTIVE_LINES:
                buttonIconName = "icon_shape_pattern_line_perspective_3";
                break;
            case VisualRecognitionType.SPIRAL:
                buttonIconName = "icon_shape_pattern_spiral";
                break;
            case VisualRecognitionType.SQUARE:
                buttonIconName = "icon_shape_pattern_rectangle";
                break;
            case VisualRecognitionType.STAR:
                buttonIconName = "icon_shape_pattern_star";
                break;
            case VisualRecognitionType.TRIANGLE:
                buttonIconName = "icon_shape_pattern_triangle";
                break;
            case VisualRecognitionType.WAVES:
                buttonIconName = "icon_shape_pattern_line_wave";
                break;
            case VisualRecognitionType.ZIGZAG:
                buttonIconName = "icon_shape_pattern_line_zigzag";
                break;
        }
        return buttonIconName;
    }
 
    /// <summary>
    /// Animate last picture to left position and play transition to show new random picture into pictureHolder on activity
    /// </summary>
    /// <param name="pictureName"></param>
    /// <returns></returns>
    private IEnumerator SetNewPicture(string pictureName)
    {
        if (firstPicture)
        {
            firstPicture = false;
            pictureHolderImage.sprite = vfs.Get<Sprite>(pictureName);
            yield break;
        }
        // The clone is made under the same parent and at the same position as the current image,
        // so it lies on top of it while the two cross-fade.
        GameObject newImageGO = Instantiate(pictureHolderImage.gameObject, pictureHolderImage.transform.position, Quaternion.identity, pictureHolderImage.transform.parent);
        Image newImage = newImageGO.GetComponent<Image>();
        newImage.sprite = vfs.Get<Sprite>(pictureName);
        Color alphaZero = new Color(1, 1, 1, 0);
        newImage.color = alphaZero;
        newImageGO.name = "Image";
        float interpolator = 0;
        float duration = 1f;
        // The step is deltaTime / 1 second, so the new image goes from transparent to opaque and
        // the old one the other way over about one second of scaled time.
        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / duration;
            newImage.color = Color.Lerp(alphaZero, Color.white, interpolator);
            pictureHolderImage.color = Color.Lerp(Color.white, alphaZero, interpolator);
            yield return null;
        }
        // The clone becomes pictureHolderImage before the old object is destroyed, so the next
        // call fades out and clones this image.
        GameObject oldChildToDestroy = pictureHolderImage.gameObject;
        pictureHolderImage = newImage;
        Destroy(oldChildToDestroy);
    }
}
