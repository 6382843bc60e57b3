/*
 * Runs a sorting mini-game: emotion objects fall into a 3D world, and the robotic arm's reported
 * throws are scored as correct or wrong. Start loads assets through the VFS, wires the robot
 * callbacks and enables the play button. StartMiniGame then spawns an even number of emotions and
 * plays the intro, after which SetNewOption and PlayNewOptionSound ask for one of the highest
 * emotions. Update runs a cooldown; when it expires, either more emotions are spawned or, if the
 * pile has passed gameLimit, the round ends on the play-again screen. The three emotion lists are
 * shared by spawning, selection, scoring and cleanup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using System.Linq;
using NorriRex;
using System.Collections.Generic;
using System.Collections;

public class Challenge_INTRA_VIS_Emotion_Machine_1 : Challenge
{
    ///AUDIOS


    private AudioSource audioSource;

    /// <summary>
    /// Positions of the intro, positive and negative clips in instructionsCompanion, matching the
    /// order in which PrepareInstructions adds them.
    /// </summary>
    private static int INTRO_CLIP_INDEX = 0;
    private static int POSITIVE_CLIP_INDEX = 1;
    private static int NEGATIVE_CLIP_INDEX = 2;
    /// <summary>
    /// Used both as VFS clip keys and as text IDs for GetTextActivities. Start swaps the positive
    /// and negative names for their _fsc variants when IsFSC() is true, before PrepareInstructions
    /// loads them.
    /// </summary>
    private static string INTRO_CLIP = "companion_help_me_arrange_emotions";
    private static string POSITIVE_CLIP_NAME = "companion_arrange_positive_emotion";
    private static string NEGATIVE_CLIP_NAME = "companion_arrange_negative_emotion";


    /// <summary>
    /// Prefab names loaded as "emotions/" + name. ThrowEmotions spawns positive models on even
    /// spawn indices and negative ones on odd indices.
    /// </summary>
    private string[] pomodels = new string[] { "CUBE_HAPPY", "STAR_HAPPY", "HEART_HAPPY" };
    private string[] nemodels = new string[] { "SPHERE_DISGUSTED", "HEART_SAD", "POO_DISGUSTED","POO_ANGRY" };

    /// <summary>
    /// Loaded prefabs, reordered in place by ThrowEmotions each time its index runs through the
    /// array.
    /// </summary>
    GameObject[] positiveEmotionsModels;
    GameObject[] negativeEmotionsModels;
    [HideInInspector]
    public Transform world;

    /// <summary>
    /// Live spawned emotions. allEmotions feeds the height checks and the next request, and
    /// membership in positiveEmotions decides which side a request belongs to. Correct answers and
    /// CleanEmotions remove entries.
    /// </summary>
    private List<GameObject> positiveEmotions = new List<GameObject>();
    private List<GameObject> negativeEmotions = new List<GameObject>();
    private List<GameObject> allEmotions = new List<GameObject>();

    private int totalEmotions;
    /// <summary>
    /// Rounded up to an even number in Start so that spawns split evenly between positive and
    /// negative.
    /// </summary>
    public int initialEmotions = 12;
    public RoboticArmController robot;
    public EmotionType currentEmotionTypeToArrange;
    /// <summary>
    /// Seconds left before the next timeout check; it counts down in Update only while gameRunning
    /// is true.
    /// </summary>
    private float cooldown;
    [Header("Game Configuration")]
    public int emotionsToThrowOnTimerOut = 2;
    public float initialCooldown = 30f;
    public ProceduralImage timerImage;

    private List<AudioClip> instructionsCompanion = new List<AudioClip>();

    private AudioClip emotionInstanceClip;

    /// <summary>
    /// Reference aspect for emotion scaling: at a camera aspect equal to this value, the size
    /// factor in ThrowEmotions is 1.
    /// </summary>
    private float aspectRatioModifier = 0.5622189f;

    public GameObject confetis;

    /// <summary>
    /// Height threshold found as "Limit" under the world; an emotion above it at timeout ends the
    /// round.
    /// </summary>
    public Transform gameLimit;
    private bool gameRunning;

    public GameObject playButtonScreen;
    public Button playButton;
    public Text playButtonText;

    public CanvasGroup canvasGroupControls;

    private enum cards { UAC_CENS, UAC_CEPS }


    /// <summary>
    /// Maps each face expression to the card it counts toward. Start fills it with HAPPY and
    /// SURPRISED for UAC_CEPS and the other four for UAC_CENS.
    /// </summary>
    Dictionary<FaceExpression, string> acchievementIDs = new Dictionary<FaceExpression, string>();


    /// <summary>
    /// Instantiates the "World" prefab at most once, then labels its left drop area with the
    /// localized positive word and its right one with the negative word.
    /// </summary>
    public void EnsureWorld()
    {
        if (world == null)
        {
            GameObject newWorld = Instantiate(vfs.Get<GameObject>("World"));
            if (newWorld != null)
            {
                world = newWorld.transform;
                world.Find("Dropping Area/DROPPED EMOTIONS/Left/Text").GetComponent<TextMesh>().text = DataController.instance.GetTextWords("word_positive");
                world.Find("Dropping Area/DROPPED EMOTIONS/Right/Text").GetComponent<TextMesh>().text = DataController.instance.GetTextWords("word_negative");
            }

        }
    }

    void Awake()
    {
        // Kept off until Start has loaded assets and wired callbacks, so a click cannot start the
        // game early.
        playButton.interactable = false;

    }

    // Use this for initialization
    IEnumerator Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        // Initialise Virtual File System
        vfs = new VFS();
        // With an asset bundle manager, the VFS reads bundles from the language folder and then
        // the root. Otherwise it searches the listed project folders, including the
        // language-specific sound folders.
        if (ABManager.GetInstance() != null)
        {
			vfs.useAB = true;
			vfs.AddLocation("/" + DataController.lang + "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/Sounds/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/Emotions/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/Shapes 3D/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/materials/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/models/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/prefabs/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/textures/");

            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/" + DataController.lang + "/Sounds/");
            vfs.AddLocation("AssetBundle/Challenges/INTRA_VIS_Emotion_Machine_1/" + DataController.lang + "/Sounds/Instructions/");
            vfs.AddLocation("AssetBundle/Sounds Companion/Emotions/" + DataController.lang + "/");

            vfs.AddLocation("Sounds/Background/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        canvasGroupControls.alpha = 0;

        audioSource = GetComponent<AudioSource>();

        sounds[0].clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        sounds[0].Play();

        if (DataController.instance.IsFSC())
        {
            POSITIVE_CLIP_NAME = "companion_arrange_positive_emotion_fsc";
            NEGATIVE_CLIP_NAME = "companion_arrange_negative_emotion_fsc";
        }

        emotionInstanceClip = vfs.Get<AudioClip>("disappear");

        ResetCooldown();
        // Example: initialEmotions 13 becomes 14, while 12 stays 12.
        initialEmotions += initialEmotions % 2 == 0 ? 0 : 1;
        emotionsToThrowOnTimerOut += emotionsToThrowOnTimerOut % 2 == 0 ? 0 : 1;

        acchievementIDs.Add(FaceExpression.HAPPY, cards.UAC_CEPS.ToString());
        acchievementIDs.Add(FaceExpression.SURPRISED, cards.UAC_CEPS.ToString());

        acchievementIDs.Add(FaceExpression.ANGRY, cards.UAC_CENS.ToString());
        acchievementIDs.Add(FaceExpression.DISGUSTED, cards.UAC_CENS.ToString());
        acchievementIDs.Add(FaceExpression.FEAR, cards.UAC_CENS.ToString());
        acchievementIDs.Add(FaceExpression.SAD, cards.UAC_CENS.ToString());

        yield return new WaitForSeconds(0.1f);

        EnsureWorld();
        gameLimit = world.Find("Limit");

        positiveEmotionsModels = new GameObject[pomodels.Length];
        negativeEmotionsModels = new GameObject[nemodels.Length];

        for (int i = 0; i < pomodels.Length; i++)
        {
            positiveEmotionsModels[i] = vfs.Get<GameObject>("emotions/" + pomodels[i]);
        }

        for (int i = 0; i < nemodels.Length; i++)
        {
            negativeEmotionsModels[i] = vfs.Get<GameObject>("emotions/" + nemodels[i]);
        }



        PrepareOptionsToPlay();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        PrepareInstructions();

        ShowPlayMiniGameButton();

        // The robot reports each thrown object through these delegates, which route correct and
        // wrong results to CorrectAnswer and WrongAnswer.
        robot.correctSelection = (thrownObject) =>
        {
            CorrectAnswer(thrownObject);
        };

        robot.wrongSelection = (thrownObject) =>
        {
            WrongAnswer(thrownObject);
        };

        playButton.onClick.AddListener(()=> {
            StartMiniGame();
        });

        // There is a single level, so the first win seen in SetNewOption also finishes the
        // challenge.
        challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 10) };
        totalEmotions = initialEmotions;
        level = challengeLevels[currentLevel];
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        playButton.interactable = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (gameRunning)
        {
            // Because && short-circuits, EvaluateGameLimit runs only after the cooldown expires.
            // Below the limit, emotionsToThrowOnTimerOut more emotions are thrown and the timer
            // restarts; above it, EvaluateGameLimit has already stopped the round.
            if (cooldown < 0 && EvaluateGameLimit())
            {
                Debug.Log("Timeout");
                StartCoroutine(ThrowEmotions(emotionsToThrowOnTimerOut, true));
                totalEmotions += emotionsToThrowOnTimerOut;
                ResetCooldown();
            }

            cooldown -= Time.deltaTime;

            // Drains the timer image: with initialCooldown 30 and 12 s left, the fill is 0.4.
            timerImage.fillAmount = cooldown / initialCooldown;
        }

    }

    private void ResetCooldown()
    {
        Debug.Log("<challenge> - Restarting Cooldown");
        cooldown = initialCooldown;
    }


    public void PrepareOptionsToPlay()
    {
        Debug.Log("<challenge> - PrepareOptionToDisplay()");
    }

    private NorriRex.Level[] challengeLevels;

    private NorriRex.Level level;

    public VFS vfs;

    private int currentLevel;

    /// <summary>
    /// Called after the intro and after each correct answer. On a level win it increments
    /// currentLevel and shows the level-completed sequence, adding confetti and a 3 s pause after
    /// the last level. Unless the challenge is finished, it then requests the next emotion through
    /// StartGame.
    /// </summary>
    public IEnumerator SetNewOption()
    {
        Debug.Log("<challenge> - Setting new option");

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");

                confetis.SetActive(true);

                ChallengeController.instance.finishChallenge = true;

                yield return new WaitForSeconds(3f);
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            StartGame();
        }
    }


    /// <summary>
    /// Builds instructionsCompanion in intro, positive, negative order so the *_CLIP_INDEX
    /// constants point at the right clips. It must run after the FSC name swap in Start.
    /// </summary>
    private void PrepareInstructions()
    {

        instructionsCompanion = new List<AudioClip>();

        AudioClip new_input = vfs.Get<AudioClip>(INTRO_CLIP);
        instructionsCompanion.Add(new_input);

        new_input = vfs.Get<AudioClip>(POSITIVE_CLIP_NAME);

        instructionsCompanion.Add(new_input);

        new_input = vfs.Get<AudioClip>(NEGATIVE_CLIP_NAME);
        instructionsCompanion.Add(new_input);
    }

    /// <summary>
    /// The first yield delays one frame. gameRunning turns true only after the intro clip plus 1 s,
    /// so the cooldown does not tick during the intro.
    /// </summary>
    IEnumerator PlayIntro()
    {

        yield return null;

        ShowCompanionBanner(instructionsCompanion[INTRO_CLIP_INDEX], DataController.instance.GetTextActivities(INTRO_CLIP));

        yield return new WaitForSeconds(instructionsCompanion[INTRO_CLIP_INDEX].length + 1f);
		StartCoroutine( SetNewOption() );
        gameRunning = true;
    }

    /// <summary>
    /// Plays the clip on aEnv and shows the banner for the clip's length.
    /// </summary>
    public void ShowCompanionBanner(AudioClip clip, string messageId, float duration = 0f)
    {
        aEnv.clip = clip;
        UIViewsController.instance.companionMsg.SetLinesByLeght(messageId);
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);
        aEnv.Play();
    }

	/// <summary>
	/// Picks one of the highest emotions and sets the robot's expected type from the list it
	/// belongs to, then plays the matching instruction. Anything not in positiveEmotions is treated
	/// as negative.
	/// </summary>
	IEnumerator PlayNewOptionSound(){

        

        GameObject higherEmotion = GetRandomHigherEmotion();

        int indexClip = 1;

        string clipName;

        if (positiveEmotions.Contains(higherEmotion))
        {
            Debug.Log("<challenge> - POSITIVE EMOTION TO ARRANGE");
            robot.emotionType = EmotionType.POSITIVE;
            indexClip = POSITIVE_CLIP_INDEX;
            clipName = POSITIVE_CLIP_NAME;
        }
        else
        {
            Debug.Log("<challenge> - NEGATIVE EMOTION TO ARRANGE");
            robot.emotionType = EmotionType.NEGATIVE;
            currentEmotionTypeToArrange = EmotionType.NEGATIVE;
            indexClip = NEGATIVE_CLIP_INDEX;
            clipName = NEGATIVE_CLIP_NAME;
        }

        ShowCompanionBanner(instructionsCompanion[indexClip], DataController.instance.GetTextActivities(clipName), instructionsCompanion[indexClip].length + 3f);

        yield return new WaitForSeconds(instructionsCompanion[indexClip].length);
    }

    public void PlayCongratsSound()
    {
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
    }

    /// <summary>
    /// Removing the object from all three lists keeps it out of height checks and future requests.
    /// Stopping the previous animatingCorrect keeps an older pending coroutine from also calling
    /// SetNewOption after a quick second correct answer.
    /// </summary>
    void CorrectAnswer(GameObject thrownObject)
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        SetAcchievement(thrownObject, 1);
        ResetCooldown();
        positiveEmotions.Remove(thrownObject);
        negativeEmotions.Remove(thrownObject);
        allEmotions.Remove(thrownObject);
        if (animatingCorrect != null)
        {
            StopCoroutine(animatingCorrect);
        }
        animatingCorrect = AnimateCorrectAnswer(thrownObject);
        StartCoroutine(animatingCorrect);
    }

    /// <summary>
    /// Starts the shrink animation, plays congratulations and advances the level bar after 1 s,
    /// then asks for the next emotion 2 s later.
    /// </summary>
    IEnumerator AnimateCorrectAnswer(GameObject thrownObject)
    {
        if (droppedEmotionAnimationRtn != null)
        {
            StopCoroutine(droppedEmotionAnimationRtn);
        }
        droppedEmotionAnimationRtn = AnimateDroppedEmotion(thrownObject);
        StartCoroutine(droppedEmotionAnimationRtn);

        yield return new WaitForSeconds(1);

        PlayCongratsSound();

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        yield return new WaitForSeconds(2f);

        StartCoroutine(SetNewOption());
    }

    /// <summary>
    /// Records a failed card option and plays the wrong sound; the cooldown keeps running and the
    /// object stays in the lists.
    /// </summary>
    void WrongAnswer(GameObject thrownObject)
    {
        SetAcchievement(thrownObject, 2);
        StartCoroutine(AnimateWrongAnswer());
    }

    private IEnumerator AnimateWrongAnswer()
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));

        yield return null;

    }


    private void StartGame()
    {
        StartCoroutine(PlayNewOptionSound());
    }

    /// <summary>
    /// Odd quantities are rounded up so even and odd indices split evenly; for example, 12 gives 6
    /// positive and 6 negative. Each model array is shuffled on first use and again whenever its
    /// index passes the end, so with 3 positive models, every run of 3 positive spawns uses each
    /// model once.
    /// </summary>
    private IEnumerator ThrowEmotions(int quantity, bool playInstanceSound)
    {
        if (quantity % 2 != 0)
        {
            quantity++;
        }

        int positiveEmotionModelIndex = -1;
        int negativeEmotionModelIndex = -1;

        for (int i = 0; i < quantity; i++)
        {
            if (positiveEmotionModelIndex == -1 || positiveEmotionModelIndex >= positiveEmotionsModels.Length)
            {
                positiveEmotionModelIndex = 0;
                MathUtils.Shuffle(positiveEmotionsModels);
            }
            if (negativeEmotionModelIndex == -1 || negativeEmotionModelIndex >= negativeEmotionsModels.Length)
            {
                negativeEmotionModelIndex = 0;
                MathUtils.Shuffle(negativeEmotionsModels);
            }


            // Spawns above the view at x in [-4.5, 4.5] and y in [13, 20], parented to world, with
            // a z rotation from -180 to 179 degrees because integer Random.Range excludes the
            // maximum.
            GameObject emotion = Instantiate(i % 2 == 0 ? positiveEmotionsModels[positiveEmotionModelIndex++] : negativeEmotionsModels[negativeEmotionModelIndex++],
                new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(13f, 20f), 0),
                Quaternion.Euler(0, 0, Random.Range(-180, 180)),
                world);

            emotion.name = emotion.name + "_" + i;

            emotion.SetActive(true);

            // The size factor is a random 1 to 1.5 times the square root of the camera aspect over
            // aspectRatioModifier; at four times that aspect, the root term is 2.
            emotion.transform.localScale = emotion.transform.localScale * Random.Range(1f, 1.5f) * Mathf.Sqrt(Camera.main.aspect / aspectRatioModifier);



            if (i % 2 == 0)
            {
                positiveEmotions.Add(emotion);
            }
            else
            {
                negativeEmotions.Add(emotion);
            }

            allEmotions.Add(emotion);
            if (playInstanceSound)
            {
                aEnv.PlayOneShot(emotionInstanceClip);
            }
            // Waits 0.1 s between spawns, so 14 emotions take about 1.4 s.
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(5);
    }


    /// <summary>
    /// Sorts the heights in descending order, keeps at most the top three and picks at random among
    /// emotions at those heights; heights 5, 9, 2, 7 give candidates at 9, 7 and 5. Emotions
    /// sharing a height can add candidates. allEmotions must be non-empty, or the final index
    /// throws.
    /// </summary>
    private GameObject GetRandomHigherEmotion()
    {

        int maxAvailableEmotions = 3;

        var higherPositions = allEmotions.Select((GameObject emotion) => emotion.transform.position.y).ToList();

        higherPositions = higherPositions.OrderByDescending((float a) => a).ToList();

        if (higherPositions.Count > maxAvailableEmotions)
        {
            higherPositions = higherPositions.Take(maxAvailableEmotions).ToList();
        }


        var result = allEmotions.Where((GameObject emotion) => higherPositions.Contains(emotion.transform.position.y)).ToArray();

        return result[Random.Range(0, result.Length)];
    }

    private IEnumerator droppedEmotionAnimationRtn;

    /// <summary>
    /// After 0.25 s, freezes X and Y rotation (replacing other constraints) and scales the object
    /// down to 40% over 1.25 s. Vector3.Lerp clamps t at 1, so the last frame lands exactly on
    /// toScale; stopping the coroutine early leaves an in-between size.
    /// </summary>
    private IEnumerator AnimateDroppedEmotion(GameObject thrownObject)
    {
        yield return new WaitForSeconds(0.25f);



        Debug.Log("<challenge> - ANIMATING SCALE");

        float interpolator = 0;
        float duration = 1.25f;

        Transform thrownObjectTransform = thrownObject.transform;

        Vector3 initialScale = thrownObjectTransform.localScale;

        Vector3 toScale = initialScale / 2.5f;

        thrownObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;


        while (interpolator < 1f)
        {


            interpolator += Time.deltaTime / duration;

            thrownObjectTransform.localScale = Vector3.Lerp(initialScale, toScale, interpolator);

            yield return null;
        }
    }

    /// <summary>
    /// Returns true while the highest emotion is at or below gameLimit; above it, shows the play
    /// screen, which clears gameRunning, and returns false. Needs at least one emotion, since it
    /// indexes the first sorted height.
    /// </summary>
    private bool EvaluateGameLimit()
    {
        var topEmotion = allEmotions.Select((GameObject emotion) => emotion.transform.position.y).ToList().OrderByDescending((float f) => f).ToArray()[0];

        bool playAgainUI = true;

        if (topEmotion > gameLimit.position.y)
        {
            Debug.Log("GAME OVER");
            playAgainUI = false;
            if (!playButtonScreen.activeSelf)
            {
                ShowPlayMiniGameButton();
            }
        }

        return playAgainUI;
    }

    private int timesPlayed = 0;

    /// <summary>
    /// Stops the round, calls ActivateFingersColliders(false) and disables the robot component.
    /// Because timesPlayed is post-incremented, the label reads ui_play on the first call and
    /// ui_play_again afterwards.
    /// </summary>
    public void ShowPlayMiniGameButton()
    {
        gameRunning = false;
        playButtonScreen.SetActive(true);
        playButtonText.text = DataController.instance.GetTextUI(timesPlayed++ > 0 ? "ui_play_again" : "ui_play");
        robot.ActivateFingersColliders(false);
        robot.enabled = false;
        if (droppedEmotionAnimationRtn != null)
        {
            StopCoroutine(droppedEmotionAnimationRtn);
        }
    }

    /// <summary>
    /// Clears old emotions and restarts the timer, then spawns initialEmotions without the spawn
    /// sound. It also resets the level bar, fades the controls in over 1 s and plays the intro.
    /// </summary>
    public void StartMiniGame()
    {
        CleanEmotions();
        ResetCooldown();
        playButtonScreen.SetActive(false);
        StartCoroutine(ThrowEmotions(initialEmotions, false));
        ChallengeController.instance.leverBar.ResetLevelBar();
        ChallengeController.instance.leverBar.ResetLevelBarAll();
        LeanTween.alphaCanvas(canvasGroupControls, 1, 1);
        StartCoroutine(PlayIntro());
        robot.enabled = true;
    }

    /// <summary>
    /// Destroys every object tagged DynamicObject, not only those in the lists, then empties the
    /// lists; Unity removes destroyed objects at the end of the frame.
    /// </summary>
    private void CleanEmotions()
    {
        Tags dynamicObject = Tags.DynamicObject;
        GameObject[] gameObjs = GameObject.FindGameObjectsWithTag(dynamicObject.ToString());
        foreach (GameObject gameobj in gameObjs)
        {
            Destroy(gameobj);
        }

        allEmotions.Clear();
        positiveEmotions.Clear();
        negativeEmotions.Clear();
    }


    private IEnumerator animatingCorrect;

    /// <summary>
    /// type 1 records success; 2 or any other value records failure, against the card mapped to the
    /// object's expression. Unmapped expressions are skipped, and objects without EmotionShape3D
    /// only log an error.
    /// </summary>
    private void SetAcchievement(GameObject emotion, int type)
    {

        EmotionShape3D emotionShapeScr = emotion.GetComponent<EmotionShape3D>();
        if (emotionShapeScr != null)
        {
            if (acchievementIDs.ContainsKey(emotionShapeScr.expression))
            {
                string codeAchievement = acchievementIDs[emotionShapeScr.expression];
                string optionAchievement = emotionShapeScr.expression.ToString();

                Debug.Log("<challenge><ac> - SetAcchievement:" + type + " " + codeAchievement + " " + optionAchievement);


                bool result = false;

                switch (type)
                {
                    case 1:
                        result = true;
                        break;
                    case 2:
                        result = false;
                        break;
                }

                ChallengeController.instance.SetOptionInCard(optionAchievement, result, codeAchievement);
            }

        }
        else
        {
            Debug.LogError("<challenge> - emotionShapeScr NULL");
        }

    }
}
