/*
 * Keeps one controller alive across scenes to run a single activity session. It turns an activity
 * slug into asset names, intelligence data, achievement-card data and a target scene, which it
 * reaches through the Loader scene. During play it records each answer on the achievement cards
 * and in the attempt log that SetDataChallenge or LoadIntelligenceDataFromChallenge creates. When
 * the session ends, ResetTimer stores the duration and PutProcessInfoChallengeInLogs queues the
 * log. ProcessInfoChallenge then posts the newest queued log, and a successful post raises a
 * static flag that Update turns into a refresh of the platform intelligence progress on disk. It
 * also offers level-bar and UI helpers, a play timer, congratulation audio lookup and list
 * shuffling.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.Events;
using ElvoNix;

public class ChallengeController : MonoBehaviour
{
    /// <summary>
    /// Set by the first controller's Awake. Any later copy destroys its own GameObject, so static
    /// access reaches the object that kept its fields across scene loads.
    /// </summary>
    public static ChallengeController instance;

    /// <summary>
    /// Chosen by each Load method just before the Loader scene is loaded. None is used for the
    /// synchronization and tutorial scenes, Keep only when LoadChallengeScene gets modeNew false,
    /// and New everywhere else.
    /// </summary>
    public enum AssetBundleMode { None, Keep, New }
    public enum typeMeasurement { byHits, byCards }

    [Header("New")]
    public ActivityInfo currentAccessInfo;

    [Header("STATUS")]
    public bool challengeInitiated = false;                              //  si ha comenzado el desafio/actividad
    [Header("STATUS")]
    public bool challengeFinished = false;                               //  si ha finalizado el desafio/actividad

    // ########## BUNDLE DATA
    [HideInInspector]
    public string[] soundsCongratulations = { "companion_excellent", "companion_very_good", "companion_you_did",
                                        "companion_level_completed", "companion_congratulations_next_level", "companion_you_have_completed_challenge" };

    /// <summary>
    /// Key used by the scene switch in LoadChallengeScene, by the achievement-card load and by the
    /// attempt log. It is written by SetInfo, SetChallengTwoType, LoadStory and
    /// LoadIntelligenceDataFromChallenge.
    /// </summary>
    public string challengePlayed                                           // desafio actual,  ej:"VIS_LIN_1_Cards"
    ;
    public string challengeButton                                           // boton de botones en alimentChallenge,  ej:"VIS_LIN_1_Cards"
    ;

    public string companionIntelligence                                     // intelligencia de compañero,  ej:"VIS", "MUS", et
    ;
    /// <summary>
    /// Also the file key given to SaveIntelligenceData. SetChallengTwoType forces it to KIN,
    /// whatever intelligence slug the activity itself carries.
    /// </summary>
    public string challengeIntelligence                                     // intelligencia de desafio,  ej:"VIS", "MUS", et
    ;
    [Header("DATA INTELLIGENCES")]
    public IntelligenceData intelligenceData;                               // Intelligence/VIS, MUS, et
    /// <summary>
    /// Progress entry for the current challenge. When none exists, SetChallengeData creates it and
    /// adds the same object to intelligenceData.challenges, so the intelligence save includes it.
    /// </summary>
    public ChallengeData challengeData;                                     // Achievements/VIS_LIN_1_Cards
    public bool isComposed = false;                                 

    [Header("Log")]
    public WelveLorLog_CHALLENGE_PLAYED challengeInfoPlayed;

    // ########## ACHIEVEMENT CARD DATA
    [HideInInspector]
    public ACUnique uniqueCard = new ACUnique();
    [Header("ACHIEVEMENT CARDS")]
    public List<ACComposed> cardsComposed;
    /// <summary>
    /// Searched linearly by GetUniqueAchievementCard and by the percentage getters. The
    /// answer-recording methods only look up ids whose first character is U.
    /// </summary>
    public List<ACUnique> cardsUnique;
    /// <summary>
    /// When true, every recorded answer also runs the static
    /// ACComposed.ProcessComposedAchievementPercentage, after the unique card's own percentage has
    /// been updated.
    /// </summary>
    public bool haveComposed = false;
    public List<CardHeader> cardsHeaderBackup;

    [Header("GENERAL CARD")]
    public AchievementCard generalCard;
    /// <summary>
    /// One-shot flag: the next question recorded by either answer method gets questionConsidered 0,
    /// and the flag is cleared at the same moment.
    /// </summary>
    [HideInInspector]
    public bool questionDataNotConsider = false;
    /// <summary>
    /// Set to true by both answer-recording methods whenever they run outside trial mode with a
    /// card id. Nothing in this class sets it back to false.
    /// </summary>
    public bool playQuestionInChallenge;
    public PleIQReminderPlayChallenge reminderChallenge;

    [Header("TIME")]
    public int timePlayingInMinutes;                                        // Tiempo total jugado en minutos
    /// <summary>
    /// Holds whole seconds within the current minute, not the total. CheckSeconds restarts the
    /// float counter at 0 on each minute rollover.
    /// </summary>
    public int timePlayingInSeconds;                                        // Tiempo total jugado en segundos
    /// <summary>
    /// Float accumulators advanced by Update while the timer runs. ResetTimer combines them into a
    /// duration and then zeros them.
    /// </summary>
    float seconds;
    float minutes;

    /// <summary>
    /// Destination written by every Load method right before the Loader scene is loaded.
    /// </summary>
    [HideInInspector]
    public string newScene;                                                 // Nueva escena a cargar
    [HideInInspector]
    public string newChallengeScene;                                        // Nueva escena a cargar

    // ########## LEVEL BAR CHALLENGE
    [Header("LEVEL BAR CHALLENGE")]
    public CanvasGroup UIElementsCanvas;
    /// <summary>
    /// Shown by DisplayBarInStart after its delay.
    /// </summary>
    public LevelBarChallenge leverBar;
    [HideInInspector]
    public int currentLevel;                                                // Nivel actual de la barra de carga
    [HideInInspector]
    public bool finishChallenge;                                            // true -> mostrar boton de entrar, false -> mostrar boton de no entrar  
    [HideInInspector]
    public bool levelBarUsed;
    [HeaderAttribute("LEVEL BAR Rainbow")]
    public LevelBarRainbow levelBarRainbow;

    // ########## UI BUTTON EXIT
    [Header("UI BUTTON")]
    public RectTransform contButtonExitScene;
    public RectTransform contButtonExitOneScene;
    public CanvasGroup cgButtonExitScene;
    public CanvasGroup cgButtonExitOneScene;
    public GameObject uiElements;
    public GameObject uiElementsScene;

    // ########## LEVEL BAR CHALLENGE BY SCENE
    [Header("LEVEL BAR CHALLENGE BY SCENES")]
    public RectTransform rectCanvasScenes;
    public CanvasGroup UIElements;
    /// <summary>
    /// Redrawn through SetProgress each time SetCurrentLevel, SetTasksCurrentScene or
    /// UpgradeProgressBar runs.
    /// </summary>
    public LevelBarChallengeByScenes progressBar;
    [HideInInspector]
    public int currentChallengeLevel;                                       // Nivel actual de la barra de carga
    [HideInInspector]
    public int levelActions;                                  // Cantidad de opciones dentro de un nivel
    [HideInInspector]
    public int currentAction;                                 // DONDE SE ENCUENTRA, EL RESULTADO TE DA EL INDEX
    [HideInInspector]
    public int scenesInLevel;                                 // Escenas en el nivel
    [HideInInspector]
    public bool levelBarByScenesUsed;
    [HideInInspector]
    public bool fromInteraction;                                            // si se activa desde "Interaction"
    [HideInInspector]
    public int tasksCompleted;                                    // Tareas completadas en Escena tareas totales
    [HideInInspector]
    public int tasksInstance;                                     // Tareas totales en Escena tareas totales

    // ########## ASSEETBUNDLES
    public AssetBundleMode assetBundleMode;

    /// <summary>
    /// Image and audio resource names for the explanation step. They are filled by a SetNameFiles
    /// overload or by SetChallengTwoType. Slugs whose case in SetDataChallenge sets none of these
    /// keep the names left by the previous activity.
    /// </summary>
    public string finalNameImg;
    public string finalNameAudio;

    /// <summary>
    /// Set only by SetDataChallenge, for the balloon activity (needCaseBalloon) and the xylophone
    /// activity (needCaseXylo). This class never resets either one.
    /// </summary>
    [HideInInspector]
    public bool needCaseBalloon;
    [HideInInspector]
    public bool needCaseXylo;

    /// <summary>
    /// Per-module counters. moduleSuccess rises on each correct answer and moduleAttempt only on
    /// wrong ones, so together they count the answers recorded. ResetValuesModuleContinue zeros
    /// both.
    /// </summary>
    [HideInInspector]
    public int moduleSuccess;
    [HideInInspector]
    public int moduleAttempt;
    /// <summary>
    /// Working values of GetPercentageAchievementeCard, kept in fields, so they still hold the last
    /// computed card after the call.
    /// </summary>
    float sumQD = 0;
    float finalValue;
    /// <summary>
    /// Index last returned by GetNumRandom. It starts at 0, so the first draw after launch is
    /// always 1 or 2.
    /// </summary>
    int numOld;
    int num;

    // TOTAL ATTEMPTS AND SUCCESS IN CHALLENGE (USED INTERACTIONS)
    [HideInInspector]
    public int totalSuccess;
    /// <summary>
    /// Only ResetTotalSuccessAttempts writes these totals in this class.
    /// </summary>
    [HideInInspector]
    public int totalAttempts;

    // ##### LEVEL BAR RAINBOW FUNCTIONS #####
    public void EnableElements(bool b)
    {
        uiElements.SetActive(b);
        uiElementsScene.SetActive(b);
    }

    /// <summary>
    /// Only alpha changes here, so the CanvasGroup's interactable and blocksRaycasts settings stay
    /// as they were.
    /// </summary>
    public void HideUICanvas()
    {
        Debug.Log("<challenge><exit> = HideUICanvas()");

        UIElementsCanvas.alpha = 0f;
    }

    public void ShowUICanvas()
    {
        UIElementsCanvas.alpha = 1f;
    }

    public void HideUIElements()
    {
        UIElements.alpha = 0f;
    }

    public void ShowUIElements()
    {
        UIElements.alpha = 1f;
    }

    // ##### LEVEL BAR CHALLENGE REWORKED AND BY SCENE FUNCTIONS #####
    public void ShowProgressBar()
    {
        progressBar.ShowProgressBar();
    }

    public void HideProgressBar()
    {
        progressBar.HideProgressBar();
    }    

    public void CleanActions()
    {
        // Puts the action index back to 0 for the next level.
        currentAction = 0;
    }

    /// <summary>
    /// Level and action count are stored before SetProgress runs, so the bar is redrawn after they
    /// change.
    /// </summary>
    public void SetCurrentLevel(int number, int actions)
    {
        currentChallengeLevel = number;
        levelActions = actions;
        progressBar.SetProgress();
    }

    // SetTasksCurrentScene()
    // Setear nivel actual y tareas totales en escena
    public void SetTasksCurrentScene(int lv, int tasks)
    {
        Debug.LogWarning("<challenge><levelbar>  - SetTasksCurrentScene () - Lv: " + lv + " tasks: " + tasks);
        // A task count of 0 is only warned about. It is still stored and the bar is redrawn with
        // it.
        if (tasks == 0)
        {
            Debug.LogWarning("Tasks equal 0, review LevelManager.");
        }
        currentChallengeLevel = lv;
        tasksInstance = tasks;
        progressBar.SetProgress();
    }
    

    /// <summary>
    /// Redraws the bar without changing any level or task field.
    /// </summary>
    public void UpgradeProgressBar()
    {
        progressBar.SetProgress();
    }

    public void UpdateCurrentAction(int val)
    {
        currentAction = val;                            // Act sera el index donde se ha completado la totalidad del nivel
    }

    /// <summary>
    /// Coroutine: the UI elements group appears at once and the level bar only after s seconds. It
    /// runs only when started with StartCoroutine.
    /// </summary>
    public IEnumerator DisplayBarInStart(float s)
    {
        ShowUIElements();
        yield return new WaitForSeconds(s);
        leverBar.ShowLevelBar();
    }

    /// <summary>
    /// Each call loads the prefab from Resources, instantiates a new bar and stores it in
    /// levelBarRainbow before configuring it.
    /// </summary>
    public void SetLevelBarRainbow(int amount, int startAt = 0, bool interactable = false, UnityAction callbackOnChange = null)
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/UI/CanvasLevelBarRainbow");
        levelBarRainbow = Instantiate(go).GetComponent<LevelBarRainbow>();

        // Clamp: a negative amount becomes 0 and startAt is capped at amount. For example, amount
        // -2 with startAt 3 gives 0 and 0, and amount 5 with startAt 8 gives 5 and 5.
        if (amount < 0) amount = 0;
        if (startAt > amount) startAt = amount;

        levelBarRainbow.CreateNew(amount, startAt, interactable, callbackOnChange);
    }

    /// <summary>
    /// Convenience overloads: this one starts at 0 and the next takes startAt. Both build a bar
    /// that is not interactable.
    /// </summary>
    public void SetLevelBarRainbow(int amount, UnityAction callbackOnChange)
    {
        SetLevelBarRainbow(amount, 0, false, callbackOnChange);
    }

    public void SetLevelBarRainbow(int amount, int startAt, UnityAction callbackOnChange)
    {
        SetLevelBarRainbow(amount, startAt, false, callbackOnChange);
    }

    // #####################################

    void Awake()
    {
        // The first controller survives scene loads. A duplicate arriving with a later scene
        // destroys its own GameObject, which leaves the original and its fields in place.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);

            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // On devices flagged iPhoneX, both exit-button containers move right and down by 1.2% of
        // the scenes canvas height. A 1000-unit-tall canvas gives e = 12.
        if (DataController.instance.iPhoneX)
        {
            float e = rectCanvasScenes.rect.height * 1.2f / 100;
            contButtonExitScene.localPosition = new Vector2(contButtonExitScene.localPosition.x + e, contButtonExitScene.localPosition.y - e);
            contButtonExitOneScene.localPosition = new Vector2(contButtonExitOneScene.localPosition.x + e, contButtonExitOneScene.localPosition.y - e);
        }
    }

    void Update()
    {
        // stopTimer starts true, so time only accumulates after PlayTimer has been called.
        if (!stopTimer)
        {
            seconds += Time.deltaTime;
            CheckSeconds(seconds);
        }

        // needRefreshScore is a static flag raised by a successful upload in ProcessInfoChallenge.
        // It is cleared before the coroutine starts, so one refresh is requested per raise.
        if (DataController.needRefreshScore)
        {
            DataController.needRefreshScore = false;
            StartCoroutine(RunRefreshIntelligencesPlataformChild());
        }
    }

    IEnumerator RunRefreshIntelligencesPlataformChild()
    {
        // Waits one second before asking the platform for the child's intelligences.
        yield return new WaitForSeconds(1.0f);
        RefreshIntelligencesPlataformChild();
    }

    private bool stopTimer = true;
    void CheckSeconds(float s)
    {
        // Minute rollover: once the counter passes 60, minutes rises and seconds restarts at 0.
        // For example, 60.5 s becomes minutes 1 and seconds 0, so timePlayingInSeconds runs from 0
        // to 60 within each minute.
        timePlayingInSeconds = (int)seconds;
        if (seconds > 60)
        {
            minutes++;
            seconds = 0f;
            timePlayingInMinutes = (int)minutes;
        }
    }

    public void StopTimer()
    {
        stopTimer = true;
    }

    public void PlayTimer()
    {
        stopTimer = false;
    }

    public void ResetTimer()
    {
        // The timer stops first, so no frame adds time between measuring and clearing.
        StopTimer();

        // Duración Desafio: (min*60) + seg
        int challengeDuration = (int)((minutes * 60) + seconds);

        // The duration is minutes*60 plus seconds, truncated, so 2 minutes and 15.4 s give 135. It
        // goes into the log and into intelligenceData only when a log exists. The counters below
        // are cleared either way.
        if (challengeInfoPlayed == null)
            Debug.LogError("<challenge> NULL challengeInfoPlayed");
        else
        {
            Debug.Log("<challenge> Added time duration: " + challengeDuration);
            challengeInfoPlayed.challenge_attempt.duration = challengeDuration;
            intelligenceData.AddTimePlayed(challengeDuration);
        }

        minutes = 0;
        seconds = 0;
        timePlayingInMinutes = 0;
        timePlayingInSeconds = 0;
    }
    /////////////////////////////////// Loads for scenes

    public void LoadSynchronizationScene()
    {
        // Every scene change in this class goes through the Loader scene, with newScene and
        // assetBundleMode set just before.
        assetBundleMode = AssetBundleMode.None;
        newScene = "Synchronization";
        SceneManager.LoadScene("Loader");
    }

    public void LoadContentDownloaderScene()
    {
        // Same as LoadMainScene: Main with a new bundle mode.
        LoadMainScene();
    }

    public void LoadMainScene()
    {
        assetBundleMode = AssetBundleMode.New;
        newScene = "Main";
        SceneManager.LoadScene("Loader");
    }

    public void LoadStory(string storyId)
    {
        assetBundleMode = AssetBundleMode.New;
        newScene = "Story";
        challengePlayed = "Story";
        // The story id is handed over through a static field before the scene change, and the exit
        // buttons are turned on.
        Story.idStory = storyId;
        UIViewsController.instance.ShowButtonsExit(true);
        SceneManager.LoadScene("Loader");
    }

    public void LoadTutorialScene()
    {
        assetBundleMode = AssetBundleMode.None;
        newScene = "Tutorial";
        SceneManager.LoadScene("Loader");
    }

    public void LoadLoginSingUpScene()
    {
        Debug.Log("<logout> - LoadLoginSingUpScene()");
        assetBundleMode = AssetBundleMode.New;
        newScene = "Login";
        SceneManager.LoadScene("Loader");
    }

    public void LoadChallengeExplanation()
    {
        Debug.Log("<challenge> - LoadChallengeExplanation()");
        // SetDataChallenge runs first in both branches, so names, data and the log are ready
        // whether the explanation scene or the challenge scene comes next.
        SetDataChallenge();

        if (currentAccessInfo.haveTutorial == true)
        {
            Debug.Log("<challenge> - LoadChallengeExplanation() - Have Tutorial, run loader and ser next scene Challenge_Explanation");
            assetBundleMode = AssetBundleMode.New;
            newScene = "Challenge_Explanation";
            SceneManager.LoadScene("Loader");

        }
        else
        {
            Debug.Log("<challenge> - LoadChallengeExplanation() - NOT Have Tutorial");

            // Without a tutorial, the challenge scene loads directly with a new bundle mode.
            LoadChallengeScene(true);
        }
    }

    public void SetInfo(string slugChallenge, string slugIntelligence)
    {
        Debug.Log("<challenge> - SetInfo(): " + slugChallenge + " " + slugIntelligence);
        // Stores the slugs and renames intelligenceData before any data for them is loaded.
        challengePlayed = slugChallenge;
        challengeIntelligence = slugIntelligence;
        intelligenceData.name = slugIntelligence;
    }

    // Convert the challengeIntelligence to (VIS,MUS...etc)
    public void LoadIntelligenceData()
    {
        // Uses the intelligence slug set earlier by SetInfo and the id of the child currently
        // playing.
        DataController.instance.LoadIntelligenceData(instance.challengeIntelligence, ChildrensController.instance.childPlaying.id);
    }

    void SetNameFiles(string nameImg, string nameAudio)
    {
        finalNameImg = nameImg;
        finalNameAudio = nameAudio;
    }

    void SetNameFiles()
    {
        // Names come from the activity slug: MAT_VIS_1_Balloons gives SE_MAT_VIS_1_Balloons_Step
        // and CE_MAT_VIS_1_Balloons. Only INTER_LIN_1_Inclusion_Values adds an underscore and the
        // app language to the image name.
        if (currentAccessInfo.slugActivity == "INTER_LIN_1_Inclusion_Values")
        {
            finalNameImg = "SE_" + currentAccessInfo.slugActivity + "_Step" + "_" + DataController.lang;
        }
        else
        {
            finalNameImg = "SE_" + currentAccessInfo.slugActivity + "_Step";
        }
        finalNameAudio = "CE_" + currentAccessInfo.slugActivity;
    }

    void SetChallengTwoType(string cp)
    {
        // Handles the KIN two-type activities. The intelligence is forced to KIN, and the asset
        // names come from a shared family instead of the slug.
        instance.challengePlayed = cp;
        instance.challengeIntelligence = "KIN";
        instance.intelligenceData.name = "KIN";

        string str = "";
        // Any slug containing Numbers, including KIN_MAT_2_Numbers, picks KIN_MAT_2 when IsLNN3 is
        // true and KIN_MAT_1 otherwise. Shapes picks KIN_MAT_2_Shapes. Anything else, for example
        // KIN_LIN_2_Lowercase, gives SE_KIN_LIN_1_Step and CE_KIN_LIN_1.
        if (instance.challengePlayed.Contains("Numbers"))
        {
            if (PleIQDataTrackable.IsLNN3())
            {
                str = "_KIN_MAT_2_Numbers";
            }
            else
            {
                str = "_KIN_MAT_1_Numbers";
            }
        }
        else if (instance.challengePlayed.Contains("Shapes"))
        {
            str = "_KIN_MAT_2_Shapes";
        }
        else
        {
            str = "_KIN_LIN_1";
        }

        finalNameImg = "SE" + str + "_Step";
        finalNameAudio = "CE" + str;

        // The KIN intelligence is loaded here, which is why SetDataChallenge skips its own load
        // for these slugs.
        DataController.instance.LoadIntelligenceData(instance.challengeIntelligence, ChildrensController.instance.childPlaying.id);
    }

    /// <summary>
    /// Prepares everything for the activity in currentAccessInfo, and the order matters. SetInfo
    /// first sets the slugs read by the switch and by the loads. The switch then sets names and
    /// static slugs. Intelligence data, achievement cards, challengeData and a fresh log follow.
    /// </summary>
    void SetDataChallenge()
    {
        // Cleared only by the KIN two-type cases, because those load the intelligence data
        // themselves.
        bool normal = true;

        Debug.LogWarning("<challenge><tutorial> - SetDataChallenge() " + currentAccessInfo.slugActivity + " " + currentAccessInfo.slugIntelligence);
        SetInfo(currentAccessInfo.slugActivity, currentAccessInfo.slugIntelligence);

        // Many slugs share one scene script, and their case writes the slug into that script's
        // static activitySlug, matching the scene pairing in LoadChallengeScene. Cases that call
        // neither SetNameFiles nor SetChallengTwoType keep the previous finalNameImg and
        // finalNameAudio. Examples are the Sets hubs, the letter pairs, the diminutive words and
        // the stories.
        switch (currentAccessInfo.slugActivity)
        {
            // The default cases are "_step" or "_companion" to pick the image and audio of the companion, of Steps
            case ("LIN_VIS_1_Cards"):
                // Normal mode uses the usual explanation audio. Any other mode uses the _cx
                // variant with the same image.
                if (DataController.instance.IsNormalMode())
                {
                    SetNameFiles("SE_LIN_VIS_1_Cards_Step", "CE_LIN_VIS_1_Cards");
                }
                else
                {
                    SetNameFiles("SE_LIN_VIS_1_Cards_Step", "CE_LIN_VIS_1_Cards_cx");
                }
                break;

            case ("MAT_VIS_Sets_Hub_Sum"):
                // Both hub slugs load the same hub scene. They differ only in the static
                // operationType written here, SUM or SUB.
                Challenge_MAT_VIS_Sets_Hub.operationType = "SUM";
                break;

            case ("MAT_VIS_1_Sum_Sets"):
                // The three Sum_Sets levels share one script and one scene. Only the static slug
                // tells them apart.
                Challenge_MAT_VIS_1_Sum_Sets.activitySlug = "MAT_VIS_1_Sum_Sets";
                SetNameFiles();
                break;

            case ("MAT_VIS_2_Sum_Sets"):
                Challenge_MAT_VIS_1_Sum_Sets.activitySlug = "MAT_VIS_2_Sum_Sets";
                SetNameFiles();
                break;

            case ("MAT_VIS_3_Sum_Sets"):
                Challenge_MAT_VIS_1_Sum_Sets.activitySlug = "MAT_VIS_3_Sum_Sets";
                SetNameFiles();
                break;

            case ("MAT_VIS_Sets_Hub_Subtraction"):
                Challenge_MAT_VIS_Sets_Hub.operationType = "SUB";
                break;

            case ("MAT_VIS_1_Subtraction_Sets"):
                Challenge_MAT_VIS_1_Subtraction_Sets.activitySlug = "MAT_VIS_1_Subtraction_Sets";
                SetNameFiles();
                break;

            case ("MAT_VIS_2_Subtraction_Sets"):
                Challenge_MAT_VIS_1_Subtraction_Sets.activitySlug = "MAT_VIS_2_Subtraction_Sets";
                SetNameFiles();
                break;

            case ("MAT_VIS_3_Subtraction_Sets"):
                Challenge_MAT_VIS_1_Subtraction_Sets.activitySlug = "MAT_VIS_3_Subtraction_Sets";
                SetNameFiles();
                break;

            case ("KIN_LIN_1_Uppercase"):
                normal = false;
                SetChallengTwoType("KIN_LIN_1_Uppercase");
                break;

            case ("KIN_LIN_2_Lowercase"):
                normal = false;
                SetChallengTwoType("KIN_LIN_2_Lowercase");
                break;

            case ("KIN_MAT_1_Numbers"):
                normal = false;
                SetChallengTwoType("KIN_MAT_1_Numbers");
                break;

            case ("KIN_MAT_2_Shapes"):
                normal = false;
                SetChallengTwoType("KIN_MAT_2_Shapes");
                break;

            case ("KIN_LIN_Cursive_Letters_Lowercase"):
                SetNameFiles("SE_KIN_LIN_Cursive_Letters_Lowercase_Step", "CE_KIN_LIN_Cursive_Letters");
                break;

            case ("KIN_LIN_Cursive_Letters_Uppercase"):
                SetNameFiles("SE_KIN_LIN_Cursive_Letters_Uppercase_Step", "CE_KIN_LIN_Cursive_Letters");
                break;

            case ("MAT_VIS_1_Balloons"):
                needCaseBalloon = true;
                SetNameFiles();
                break;

            case ("MUS_LIN_1_Xylophone"):
                needCaseXylo = true;
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_Filling_1"):
                Challenge_LIN_MAT_Count_Syllables_Filling_1.activitySlug = "LIN_MAT_Count_Syllables_Filling_1";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_Filling_2"):
                Challenge_LIN_MAT_Count_Syllables_Filling_1.activitySlug = "LIN_MAT_Count_Syllables_Filling_2";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_Filling_3"):
                Challenge_LIN_MAT_Count_Syllables_Filling_1.activitySlug = "LIN_MAT_Count_Syllables_Filling_3";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_Filling_4"):
                Challenge_LIN_MAT_Count_Syllables_Filling_1.activitySlug = "LIN_MAT_Count_Syllables_Filling_4";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_1"):
                Challenge_LIN_MAT_Count_Syllables.activitySlug = "LIN_MAT_Count_Syllables_1";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_2"):
                Challenge_LIN_MAT_Count_Syllables.activitySlug = "LIN_MAT_Count_Syllables_2";
                SetNameFiles();
                break;
            case ("LIN_MAT_Count_Syllables_3"):
                Challenge_LIN_MAT_Count_Syllables.activitySlug = "LIN_MAT_Count_Syllables_3";
                SetNameFiles();
                break;
            case ("LIN_VIS_Initial_Syllable_1"):
                Challenge_LIN_VIS_Positions_Syllable_1.activitySlug = "LIN_VIS_Initial_Syllable_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Initial_Syllable_2"):
                Challenge_LIN_VIS_Positions_Syllable_1.activitySlug = "LIN_VIS_Initial_Syllable_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Medial_Syllable_1"):
                Challenge_LIN_VIS_Positions_Syllable_1.activitySlug = "LIN_VIS_Medial_Syllable_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Medial_Syllable_2"):
                Challenge_LIN_VIS_Positions_Syllable_1.activitySlug = "LIN_VIS_Medial_Syllable_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Final_Syllable_1"):
                Challenge_LIN_VIS_Positions_Syllable_1.activitySlug = "LIN_VIS_Final_Syllable_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Objects_Syllables_1"):
                Challenge_LIN_VIS_Objects_Syllables_1.activitySlug = "LIN_VIS_Objects_Syllables_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Objects_Syllables_2"):
                Challenge_LIN_VIS_Objects_Syllables_1.activitySlug = "LIN_VIS_Objects_Syllables_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Objects_Syllables_3"):
                Challenge_LIN_VIS_Objects_Syllables_1.activitySlug = "LIN_VIS_Objects_Syllables_3";
                SetNameFiles();
                break;
            case ("LIN_KIN_Vocal_Initial_1"):
                Challenge_LIN_KIN_Vocal_Initial_1.activitySlug = "LIN_KIN_Vocal_Initial_1";
                SetNameFiles();
                break;
            case ("LIN_KIN_Vocal_Initial_2"):
                Challenge_LIN_KIN_Vocal_Initial_1.activitySlug = "LIN_KIN_Vocal_Initial_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_1"):
                Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug = "LIN_VIS_Vowel_Sequence_Cards_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_2"):
                Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug = "LIN_VIS_Vowel_Sequence_Cards_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_3"):
                Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug = "LIN_VIS_Vowel_Sequence_Cards_3";
                SetNameFiles();
                break;
            case ("LIN_VIS_Consonant_Sequence_Cards_1"):
                Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug = "LIN_VIS_Consonant_Sequence_Cards_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Consonant_Sequence_Cards_2"):
                Challenge_LIN_VIS_Vowel_Sequence_Cards_1.activitySlug = "LIN_VIS_Consonant_Sequence_Cards_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Grid_Initial_Consonantal_1"):
                Challenge_LIN_VIS_Grid_Positions_Consonantal.activitySlug = "LIN_VIS_Grid_Initial_Consonantal_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Grid_Final_Consonantal_1"):
                Challenge_LIN_VIS_Grid_Positions_Consonantal.activitySlug = "LIN_VIS_Grid_Final_Consonantal_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Grid_Medial_Consonantal_1"):
                Challenge_LIN_VIS_Grid_Positions_Consonantal.activitySlug = "LIN_VIS_Grid_Medial_Consonantal_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Phonemic_Integration_1"):
                Challenge_LIN_VIS_Phonemic_Integration_1.activitySlug = "LIN_VIS_Phonemic_Integration_1";
                SetNameFiles();
                break;
            case ("LIN_VIS_Phonemic_Integration_2"):
                Challenge_LIN_VIS_Phonemic_Integration_1.activitySlug = "LIN_VIS_Phonemic_Integration_2";
                SetNameFiles();
                break;
            case ("LIN_VIS_Manipulation_Sylabic_2"):
                Challenge_LIN_VIS_Manipulation_Sylabic_1.activitySlug = "LIN_VIS_Manipulation_Sylabic_2";
                SetNameFiles();
                break;
            case ("VIS_MAT_Color_Mixer_1"):
                Challenge_VIS_MAT_Color_Mixer.activitySlug = "VIS_MAT_Color_Mixer_1";
                SetNameFiles();
                break;
            case ("VIS_MAT_Color_Mixer_2"):
                Challenge_VIS_MAT_Color_Mixer.activitySlug = "VIS_MAT_Color_Mixer_2";
                SetNameFiles();
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Vocals"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Cursive_Letters_Pair_Vocals";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Consonants"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Cursive_Letters_Pair_Consonants";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Consonants_2"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Cursive_Letters_Pair_Consonants_2";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Vocals"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Script_Letters_Pair_Vocals";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Script_Letters_Pair_Consonants";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants_2"):
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Script_Letters_Pair_Consonants_2";
                break;
            case ("LIN_VIS_Identify_Diminutive_Words_1"):
                Challenge_LIN_VIS_Identify_Diminutive_Words_1.activitySlug = "LIN_VIS_Identify_Diminutive_Words_1";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_TLN3"):
                Debug.Log("<> SetDataChallenge - ENTER KIN_LIN_Cursive_Letters_Pair_TLN3");
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Cursive_Letters_Pair_TLN3";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants_TLN3"):
                Debug.Log("<> SetDataChallenge - ENTER KIN_LIN_Script_Letters_Pair_Consonants_TLN3");
                Challenge_KIN_LIN_Cursive_Letters_Pair.activitySlug = "KIN_LIN_Script_Letters_Pair_Consonants_TLN3";
                break;
            case ("KIN_MAT_2_Numbers"):
                normal = false;
                SetChallengTwoType("KIN_MAT_2_Numbers");
                break;
            case ("LIN_VIS_Stories_FSC_1"):
                Challenge_LIN_VIS_Stories_FSC_1.activitySlug = "LIN_VIS_Stories_FSC_1";
                break;
            case ("LIN_VIS_Stories_FSC_2"):
                Challenge_LIN_VIS_Stories_FSC_1.activitySlug = "LIN_VIS_Stories_FSC_2";
                break;
            case ("LIN_VIS_Stories_FSC_3"):
                Challenge_LIN_VIS_Stories_FSC_1.activitySlug = "LIN_VIS_Stories_FSC_3";
                break;
            // Any slug without a case here just gets the names derived from its own slug.
            default:
                SetNameFiles();
                break;
        }

        if (normal)
            LoadIntelligenceData();

        // Achievement cards are loaded for challengePlayed, which the KIN cases rewrite to the
        // same slug they received.
        DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, instance.challengePlayed, false);

        // SetChallengeData reads intelligenceData, so it runs after the intelligence load in the
        // switch or the call above.
        SetChallengeData();

        // A new log for this child and challenge replaces any earlier one. AddOptionToLog and
        // ResetTimer then write into it.
        challengeInfoPlayed = new WelveLorLog_CHALLENGE_PLAYED(ChildrensController.instance.childPlaying.id, instance.challengePlayed);
    }

    public void LoadChallengeScene(bool modeNew = true)
    {
        // modeNew false selects Keep, and anything else selects New.
        if (modeNew)
        {
            assetBundleMode = AssetBundleMode.New;
        }
        else
        {
            assetBundleMode = AssetBundleMode.Keep;
        }


        Debug.Log("<> LoadChallengeScene() - " + challengePlayed);

        // Maps slugs to scene names, and several numbered variants share one scene. For example,
        // MAT_VIS_3_Sum_Sets opens Challenge_MAT_VIS_1_Sum_Sets, the KIN letter, number and shape
        // slugs open Challenge_C2, and an unlisted slug X opens Challenge_X.
        switch (challengePlayed)
        {
            case ("NAT_VIS_Sources_Energy_1"):
                newScene = "Challenge_NAT_VIS_Sources_Energy_1";
                break;
            case ("LIN_VIS_1_Cards"):
                newScene = "Challenge_LIN_VIS_1_Cards";
                break;
            case ("LIN_VIS_2_Space"):
                newScene = "Challenge_LIN_VIS_2_Space";
                break;
            case ("LIN_VIS_1_Monster_Letters"):
                newScene = "Challenge_LIN_VIS_1_Monster_Letters";
                break;
            case ("LIN_VIS_1_Alphabet_Spiral"):
                newScene = "Challenge_LIN_VIS_1_Alphabet_Spiral";
                break;
            case ("MAT_NAT_1_Animals"):
                newScene = "Challenge_MAT_NAT_1_Animals";
                break;
            case ("MAT_VIS_1_Balloons"):
                newScene = "Challenge_MAT_VIS_1_Balloons";
                break;
            case ("MAT_VIS_1_Sequence"):
                newScene = "Challenge_MAT_VIS_1_Sequence";
                break;
            case ("MAT_VIS_1_Rings"):
                newScene = "Challenge_MAT_VIS_1_Rings";
                break;
            case ("MAT_NAT_1_Cells"):
                newScene = "Challenge_MAT_NAT_1_Cells";
                break;
            case ("MAT_VIS_Sets_Hub_Sum"):
                newScene = "Challenge_MAT_VIS_Sets_Hub";
                break;
            case ("MAT_VIS_1_Sum_Sets"):
                newScene = "Challenge_MAT_VIS_1_Sum_Sets";
                break;
            case ("MAT_VIS_2_Sum_Sets"):
                newScene = "Challenge_MAT_VIS_1_Sum_Sets";
                break;
            case ("MAT_VIS_3_Sum_Sets"):
                newScene = "Challenge_MAT_VIS_1_Sum_Sets";
                break;
            case ("MAT_VIS_Sets_Hub_Subtraction"):
                newScene = "Challenge_MAT_VIS_Sets_Hub";
                break;
            case ("MAT_VIS_1_Subtraction_Sets"):
                newScene = "Challenge_MAT_VIS_1_Subtraction_Sets";
                break;
            case ("MAT_VIS_2_Subtraction_Sets"):
                newScene = "Challenge_MAT_VIS_1_Subtraction_Sets";
                break;
            case ("MAT_VIS_3_Subtraction_Sets"):
                newScene = "Challenge_MAT_VIS_1_Subtraction_Sets";
                break;
            case ("KIN_LIN_1_Uppercase"):
                newScene = "Challenge_C2";
                break;
            case ("KIN_LIN_2_Lowercase"):
                newScene = "Challenge_C2";
                break;
            case ("KIN_MAT_1_Numbers"):
                newScene = "Challenge_C2";
                break;
            case ("KIN_MAT_2_Shapes"):
                newScene = "Challenge_C2";
                break;
            case ("KIN_LIN_Cursive_Letters_Uppercase"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Upper";
                break;
            case ("KIN_LIN_Cursive_Letters_Lowercase"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Lower";
                break;
            case ("VIS_NAT_1_Draw"):
                newScene = "Challenge_VIS_NAT_1_Draw";
                break;
            case ("VIS_KIN_1_Master_Pieces"):
                newScene = "Challenge_VIS_KIN_1_Master_Pieces";
                break;
            case ("MUS_LIN_1_Xylophone"):
                newScene = "Challenge_MUS_LIN_1_Xylophone";
                break;
            case ("MUS_VIS_1_Notes_Runner"):
                newScene = "Challenge_MUS_VIS_1_Notes_Runner";
                break;
            case ("NAT_KIN_1_Recycle"):
                newScene = "Challenge_NAT_KIN_1_Recycle";
                break;
            case ("NAT_VIS_1_Ecosystem"):
                newScene = "Challenge_NAT_VIS_1_Ecosystem";
                break;
            case ("INTER_LIN_1_Magic_Words"):
                // Normal mode starts Magic Words at level 1, and any other mode starts it at level
                // 3.
                if (DataController.instance.IsNormalMode())
                    newScene = "Challenge_INTER_LIN_1_Magic_Words_Level_1_A";
                else
                    newScene = "Challenge_INTER_LIN_1_Magic_Words_Level_3_A";
                break;
            case ("INTER_LIN_1_Inclusion_Values"):
                newScene = "Challenge_INTER_LIN_1_Inclusion_Values";
                break;
            case ("INTRA_LIN_1_Emotions"):
                newScene = "Challenge_INTRA_LIN_1_Emotions_Lv_01_room";
                break;
            case ("INTRA_VIS_1_Creation_Emotions"):
                newScene = "Challenge_INTRA_VIS_1_Creation_Emotions";
                break;
            case ("LIN_MAT_Count_Syllables_Filling_1"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_Filling_1";
                break;
            case ("LIN_VIS_Coloring_Syllables_1"):
                newScene = "Challenge_LIN_VIS_Coloring_Syllables_1";
                break;
            case ("LIN_MAT_Count_Syllables_1"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_1";
                break;
            case ("LIN_MAT_Count_Syllables_2"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_1";
                break;
            case ("LIN_VIS_Initial_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Initial_Syllable_1";
                break;
            case ("LIN_VIS_Medial_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Medial_Syllable_1";
                break;
            case ("LIN_VIS_Final_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Final_Syllable_1";
                break;
            case ("LIN_VIS_Manipulation_Sylabic_1"):
                newScene = "Challenge_LIN_VIS_Manipulation_Sylabic_1";
                break;
            case ("LIN_KIN_Vocal_Initial_1"):
                newScene = "Challenge_LIN_KIN_Vocal_Initial_1";
                break;
            case ("LIN_VIS_Vowel_Final_Relation_1"):
                newScene = "Challenge_LIN_VIS_Vowel_Final_Relation_1";
                break;
            case ("LIN_VIS_Vowel_Sequence_1"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_1";
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_1"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_Cards_1";
                break;
            case ("LIN_VIS_Coloring_Consonantal_1"):
                newScene = "Challenge_LIN_VIS_Coloring_Consonantal_1";
                break;
            case ("LIN_MAT_Count_Syllables_Filling_2"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_Filling_2";
                break;
            case ("LIN_MAT_Syllable_Kitchen_1"):
                newScene = "Challenge_LIN_MAT_Syllable_Kitchen_1";
                break;
            case ("LIN_MAT_Count_Syllables_3"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_1";
                break;
            case ("LIN_VIS_Coloring_Syllables_2"):
                newScene = "Challenge_LIN_VIS_Coloring_Syllables_2";
                break;
            case ("LIN_VIS_Initial_Syllable_2"):
                newScene = "Challenge_LIN_VIS_Initial_Syllable_1";
                break;
            case ("LIN_VIS_Capture_Final_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Capture_Final_Syllable_1";
                break;
            case ("LIN_VIS_Medial_Syllable_2"):
                newScene = "Challenge_LIN_VIS_Medial_Syllable_1";
                break;
            case ("LIN_VIS_Objects_Syllables_1"):
                newScene = "Challenge_LIN_VIS_Objects_Syllables_1";
                break;
            case ("LIN_VIS_Objects_Syllables_2"):
                newScene = "Challenge_LIN_VIS_Objects_Syllables_1";
                break;
            case ("LIN_KIN_Vocal_Initial_2"):
                newScene = "Challenge_LIN_KIN_Vocal_Initial_1";
                break;
            case ("LIN_VIS_Vowel_Initial_Relation_2"):
                newScene = "Challenge_LIN_VIS_Vowel_Initial_Relation_2";
                break;
            case ("LIN_VIS_Coloring_Final_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Coloring_Final_Syllable_1";
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_2"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_Cards_1";
                break;
            case ("LIN_VIS_Grid_Initial_Consonantal_1"):
                newScene = "Challenge_LIN_VIS_Grid_Initial_Consonantal";
                break;
            case ("LIN_VIS_Grid_Final_Consonantal_1"):
                newScene = "Challenge_LIN_VIS_Grid_Initial_Consonantal";
                break;
            case ("LIN_VIS_Grid_Medial_Consonantal_1"):
                newScene = "Challenge_LIN_VIS_Grid_Initial_Consonantal";
                break;
            case ("LIN_VIS_Phonemic_Integration_1"):
                newScene = "Challenge_LIN_VIS_Phonemic_Integration_1";
                break;
            case ("LIN_VIS_Coloring_Syllables_3"):
                newScene = "Challenge_LIN_VIS_Coloring_Syllables_3";
                break;
            case ("LIN_VIS_Memorice_Initial_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Memorice_Initial_Syllable_1";
                break;
            case ("LIN_VIS_Form_New_Words_1"):
                newScene = "Challenge_LIN_VIS_Form_New_Words_1";
                break;
            case ("LIN_VIS_Same_Final_Syllable_1"):
                newScene = "Challenge_LIN_VIS_Same_Final_Syllable_1";
                break;
            case ("LIN_VIS_Syllable_Medial_Relation_1"):
                newScene = "Challenge_LIN_VIS_Syllable_Medial_Relation_1";
                break;
            case ("LIN_VIS_Objects_Syllables_3"):
                newScene = "Challenge_LIN_VIS_Objects_Syllables_1";
                break;
            case ("LIN_VIS_Manipulation_Sylabic_2"):
                newScene = "Challenge_LIN_VIS_Manipulation_Sylabic_1";
                break;
            case ("LIN_VIS_Capture_Final_Syllable_2"):
                newScene = "Challenge_LIN_VIS_Capture_Final_Syllable_2";
                break;
            case ("LIN_VIS_Vocal_Medial_Final_Filling_1"):
                newScene = "Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1";
                break;
            case ("LIN_VIS_Vowel_Sequence_Cards_3"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_Cards_1";
                break;
            case ("LIN_VIS_Sound_Consonantal_Cards_1"):
                newScene = "Challenge_LIN_VIS_Sound_Consonantal_Cards_1";
                break;
            case ("LIN_VIS_Consonant_Sequence_Cards_1"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_Cards_1";
                break;
            case ("LIN_VIS_Initial_Consonant_Timer_1"):
                newScene = "Challenge_LIN_VIS_Initial_Consonant_Timer_1";
                break;
            case ("LIN_VIS_Final_Consonant_Sound_1"):
                newScene = "Challenge_LIN_VIS_Final_Consonant_Sound_1";
                break;
            case ("LIN_VIS_Consonant_Sequence_Cards_2"):
                newScene = "Challenge_LIN_VIS_Vowel_Sequence_Cards_1";
                break;
            case ("LIN_VIS_Phonemic_Synthesis_1"):
                newScene = "Challenge_LIN_VIS_Phonemic_Synthesis_1";
                break;
            case ("LIN_VIS_Manipulation_Integration_Syllabic_1"):
                newScene = "Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1";
                break;
            case ("LIN_VIS_Phonemic_Analysis_1"):
                newScene = "Challenge_LIN_VIS_Phonemic_Analysis_1";
                break;
            case ("LIN_VIS_Phonemic_Synthesis_Cards_1"):
                newScene = "Challenge_LIN_VIS_Phonemic_Synthesis_Cards_1";
                break;
            case ("LIN_VIS_Phonemic_Integration_2"):
                newScene = "Challenge_LIN_VIS_Phonemic_Integration_1";
                break;
            case ("LIN_VIS_Integration_Syllables_Space_1"):
                newScene = "Challenge_LIN_VIS_Integration_Syllables_Space_1";
                break;
            case ("LIN_VIS_Build_Words_Syllables_1"):
                newScene = "Challenge_LIN_VIS_Build_Words_Syllables_1";
                break;
            case ("LIN_VIS_Information_Integration_Cards_1"):
                newScene = "Challenge_LIN_VIS_Information_Integration_Cards_1";
                break;
            case ("LIN_MAT_Count_Syllables_Filling_3"):
                newScene = "Challenge_LIN_MAT_Count_Syllables_Filling_3";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Vocals"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Consonants"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_Consonants_2"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Vocals"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants_2"):
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Cursive_Letters_Pair_TLN3"):
                Debug.Log("<> LoadChallengeScene() ENTER "+ challengePlayed);
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_LIN_Script_Letters_Pair_Consonants_TLN3"):
                Debug.Log("<> LoadChallengeScene() ENTER " + challengePlayed);
                newScene = "Challenge_KIN_LIN_Cursive_Letters_Pair";
                break;
            case ("KIN_MAT_2_Numbers"):
                newScene = "Challenge_C2";
                break;
            case ("VIS_MAT_Color_Mixer_1"):
                newScene = "Challenge_VIS_MAT_Color_Mixer";
                break;
            case ("VIS_MAT_Color_Mixer_2"):
                newScene = "Challenge_VIS_MAT_Color_Mixer";
                break;
            case ("LIN_VIS_Stories_FSC_1"):
                newScene = "Challenge_LIN_VIS_Stories_FSC_1";
                break;
            case ("LIN_VIS_Stories_FSC_2"):
                newScene = "Challenge_LIN_VIS_Stories_FSC_1";
                break;
            case ("LIN_VIS_Stories_FSC_3"):
                newScene = "Challenge_LIN_VIS_Stories_FSC_1";
                break;
            default:
                newScene = "Challenge_" + challengePlayed;
                break;
        }

        Debug.Log("<challenge><load> = LoadChallengeScene() " + challengePlayed + " - " + assetBundleMode + " " + newScene);
        // Exit buttons are turned on before the Loader scene replaces the current one.
        UIViewsController.instance.ShowButtonsExit(true);
        SceneManager.LoadScene("Loader");
    }

    //  Set size of array when challenge has not played yet
    public void SetChallengeData()
    {
        // Reuses the stored progress for this challenge when intelligenceData has it. Otherwise it
        // creates an entry named after challengePlayed and appends it, so the next
        // SaveNewChallengeData writes it out with the intelligence.
        challengeData = intelligenceData.GetChallengeData();
        if (challengeData == null)
        {
            Debug.Log("<challenge><data> = SetChallengeData() - Data of Challenge is null create one");
            challengeData = new ChallengeData(challengePlayed);
            intelligenceData.challenges.Add(challengeData);
        }
        else
        {
            Debug.Log("<challenge><data> = SetChallengeData() - Data found.");
        }
    }

    //  Save New Data  / Only in NOT TrialMode
    public void SaveNewChallengeData()
    {
        // Trial mode skips saving entirely. Card progress for the challenge is recomputed before
        // the intelligence total, then the whole intelligence is saved under challengeIntelligence
        // for the playing child.
        if (!DataController.instance.InTrialdMode())
        {
            Debug.LogWarning("<challenge><data> = Save New Data challenge");
            challengeData.SetProgressChallengeByCards();
            intelligenceData.SetProgressIntelligence();

            DataController.instance.SaveIntelligenceData(challengeIntelligence, ChildrensController.instance.childPlaying.id, intelligenceData);
        }
    }

    //  DATA TIME
    public void SetTimeChallengeData()
    {
        // Copies the current minute count and in-minute second count into challengeData's
        // best-time fields as they stand.
        challengeData.bestTimeMinutes = timePlayingInMinutes;
        challengeData.bestTimeSeconds = timePlayingInSeconds;
    }

    ///////////////////////// ACHIEVEMENT CARDS FUNCTIONS

    public void SaveAchievementsCardsChallenge()
    {
        // Cards are saved under the playing child's id and challengePlayed, and never in trial
        // mode.
        if (!DataController.instance.InTrialdMode())
        {
            DataController.instance.SaveAchievementsCardsData(ChildrensController.instance.childPlaying.id, challengePlayed);
        }
    }

    // ##### MODULE SUCCESS RELATED ####
    public void ResetValuesModuleContinue()
    {
        // Zeros the per-module counters so the next module starts from nothing.
        moduleSuccess = 0;
        moduleAttempt = 0;
    }

    // Get unique achievement card by id, from the current card or the controller list
    public ACUnique GetUniqueAchievementCard(string id)
    {
        Debug.LogWarning("<challenge><ac> = GetUniqueAchievementCard() " + id);

        // uniqueCard caches the last card used, so repeated answers on one card skip the list
        // search. An empty placeholder is made when the cache is null.
        if (uniqueCard == null)
        {
            uniqueCard = new ACUnique();
        }

        if (id.Equals(uniqueCard.id))
        {
            return uniqueCard;
        }

        // Linear scan with ordinal comparison, where i holds the count once. Null is returned when
        // nothing matches, and the callers report that as an error.
        for (int i = cardsUnique.Count, j = 0; j < i; j++)
        {
            if (cardsUnique[j].id.Equals(id, System.StringComparison.Ordinal))
            {
                Debug.Log("<challenge><ac> - Found card in controller " + id);
                return cardsUnique[j];
            }
        }

        Debug.LogWarning("<challenge><ac> - Unique Card go NULL, review set");
        return null;
    }

    // ##################  Optimized set option in card
    public void SetOptionInCard(string q, bool correct, string idCard)
    {
        // Records one answer q for card idCard. It finds or creates the QuestionData, counts the
        // attempt and, if correct, the success, updates the log, then recalculates the card
        // percentages. Only ids starting with U are handled, and trial mode records nothing.
        Debug.Log("<challenge><ac> - SetOptionInCard() - question: [" + q + "] [" + idCard + "]");

        // A null or empty card id returns before any flag or counter changes.
        if (idCard == null|| idCard =="")
        {
            return;
        }

        if (!DataController.instance.InTrialdMode())
        {
            bool found = false;
            playQuestionInChallenge = true;

            if (idCard[0].Equals('U'))
            {
                // The cache is replaced by the lookup result, which may be null.
                uniqueCard = GetUniqueAchievementCard(idCard);
                if (uniqueCard != null)
                {
                    if (uniqueCard.questionsCard == null)
                    {
                        uniqueCard.questionsCard = new List<QuestionData>();
                    }

                    // Question names are matched exactly. The first match is updated and the loop
                    // stops.
                    foreach (QuestionData QD in uniqueCard.questionsCard)
                    {
                        if (QD.questionPlayed.Equals(q))
                        {
                            Debug.Log("<challenge><ac> - Found Question: "+ QD.questionPlayed +" = " + q);
                            QD.AddAttempt();
                            if (correct)
                            {
                                QD.AddSuccess();
                                moduleSuccess += 1;
                            }
                            else
                            {
                                moduleAttempt += 1;                                
                            }

                            QD.RefreshCalculations();
                            // questionDataNotConsider applies to this question only: the entry is
                            // marked 0 and the flag is cleared at once.
                            if (questionDataNotConsider)
                            {
                                Debug.Log("<challenge><ac> - Found questionDataNotConsider ACTIVED set 0");
                                QD.questionConsidered = 0;
                                questionDataNotConsider = false;
                            }

                            // The log receives the counts that include this answer.
                            AddOptionToLog(QD, uniqueCard.id);

                            found = true;
                            break;
                        }
                    }

                    // New question: the same steps run on a fresh QuestionData, which is logged
                    // before it is added to the card.
                    if (!found)
                    {
                        Debug.Log("<challenge><ac> - Question Added: " + q +" correct?: "+correct);
                        QuestionData qd = new QuestionData(q);
                        qd.AddAttempt();
                        if (correct)
                        {
                            qd.AddSuccess();
                            moduleSuccess += 1;
                        }
                        else
                        {
                            moduleAttempt += 1;
                        }
                        qd.RefreshCalculations();
                        if (questionDataNotConsider)
                        {
                            Debug.Log("<challenge><ac> - Added questionDataNotConsider ACTIVED set 0");
                            qd.questionConsidered = 0;
                            questionDataNotConsider = false;
                        }

                        AddOptionToLog(qd, uniqueCard.id);
                        uniqueCard.questionsCard.Add(qd);
                    }

                    // The card percentage is recalculated after every answer, and the composed
                    // cards too when haveComposed is set.
                    uniqueCard.ProcessUniqueAchievementPercentage();
                    if (haveComposed)
                    {
                        ACComposed.ProcessComposedAchievementPercentage();
                    }
                }
                else
                {
                    Debug.LogError("<challenge><ac> - Unique card NOT FOUND in controller, review definition " + idCard);
                }
             }
        }
    }

    // ##################  Optimized set option in card, only successes
    public void SetOptionInCardOnlySuccess(string q, string idCard)
    {
        // Same flow as SetOptionInCard, but each call counts as a success and adds no attempt, so
        // scsObtained can exceed atsObtained. ReviewQuestionData raises attempts to match when the
        // option is logged.
        if (!DataController.instance.InTrialdMode())
        {
            bool found = false;
            playQuestionInChallenge = true;

            if (idCard[0].Equals('U'))
            {
                uniqueCard = GetUniqueAchievementCard(idCard);
                if (uniqueCard != null)
                {
                    Debug.Log("<challenge><ac> = SOC - Unique card: " + uniqueCard.id + " q: "+ q + " idCard: "+ idCard);
                    if (uniqueCard.questionsCard == null)
                    {
                        uniqueCard.questionsCard = new List<QuestionData>();
                    }

                    foreach (QuestionData QD in uniqueCard.questionsCard)
                    {
                        if (QD.questionPlayed.Equals(q))
                        {
                            Debug.Log("<challenge><ac> - Found Question: " + QD.questionPlayed + " = " + q);
                            QD.AddSuccess();
                            QD.RefreshCalculations();
                            moduleSuccess += 1;
                            if (questionDataNotConsider)
                            {
                                QD.questionConsidered = 0;
                                questionDataNotConsider = false;
                            }

                            AddOptionToLog(QD, uniqueCard.id);

                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        Debug.Log("<challenge><ac> - Question Added: " + q);
                        QuestionData qd = new QuestionData(q);
                        qd.AddSuccess();
                        qd.RefreshCalculations();
                        moduleSuccess += 1;
                        if (questionDataNotConsider)
                        {
                            qd.questionConsidered = 0;
                            questionDataNotConsider = false;
                        }

                        AddOptionToLog(qd, uniqueCard.id);
                        uniqueCard.questionsCard.Add(qd);
                    }

                    uniqueCard.ProcessUniqueAchievementPercentage();
                    if (haveComposed)
                    {
                        ACComposed.ProcessComposedAchievementPercentage();
                    }
                }
                else
                {
                    Debug.LogError("<challenge><ac> - Unique card NOT FOUND in controller, review definition " + idCard);
                }
            }
        }
    }

    // ##########  Save in quesion data
    public void AddOptionToLog(QuestionData qd, string cid)
    {
        // Mirrors a QuestionData into the current log. It finds the card entry by slug, then the
        // option by name, and copies attempts and successes; a missing option or card entry is
        // created. Trial mode skips it.
        if (!DataController.instance.InTrialdMode())
        {
            Debug.LogWarning("<challenge><ac><log> = AddOptionToLog - Card ID: " + cid + " Q: " + qd.questionPlayed);

            bool foundAC = false;
            bool foundListOptions = false;
            
            // Buscar la carta en el log
            foreach (AchievementCardLog ACL in challengeInfoPlayed.challenge_attempt.options_data)
            {
                if (ACL.card_slug.Equals(cid))
                {
                    foreach (QuestionDataLog QDL in ACL.options)
                    {
                        if (QDL.name.Equals(qd.questionPlayed))
                        {
                            // Attempts are first raised to the success count when lower. For
                            // example, 2 successes with 1 attempt are logged as 2 and 2.
                            ReviewQuestionData(qd);
                            QDL.attempts = qd.atsObtained;
                            QDL.success = qd.scsObtained;
                            foundListOptions = true;
                        }
                    }

                    // The inner loop does not break, so every option with that name is updated.
                    if (foundListOptions == false)
                    {
                        CreateQuestionDataLog(qd, ACL.options);
                    }

                    foundAC = true;
                    break;
                }
            }

            if (foundAC == false)
            {
                // First answer for this card in the attempt: a new card entry is appended, even
                // when CreateQuestionDataLog adds no option to it.
                AchievementCardLog ACLC = new AchievementCardLog(cid);
                CreateQuestionDataLog(qd, ACLC.options);
                challengeInfoPlayed.challenge_attempt.options_data.Add(ACLC);
            }
        }
    }

    void CreateQuestionDataLog(QuestionData qd, List<QuestionDataLog> options)
    {
        // Only questions with questionConsidered 1 get a log entry. A question flagged by
        // questionDataNotConsider is therefore left out when it is first logged.
        if (qd.questionConsidered == 1)
        {
            ReviewQuestionData(qd);
            QuestionDataLog QDL = new QuestionDataLog(qd.questionPlayed, qd.atsObtained, qd.scsObtained);

            options.Add(QDL);
            Debug.LogWarning("<challenge><ac><log> = CreateQuestionDataLog() - Created ");
        }
    }

    void ReviewQuestionData(QuestionData qd)
    {
        // Keeps attempts at least equal to successes by changing the QuestionData itself, not only
        // the log copy.
        if (qd.scsObtained > qd.atsObtained)
        {
            qd.atsObtained = qd.scsObtained;
        }
        else
        {
            Debug.Log("<challenge><ac><log> - QuestionDataLog - Correct - " + qd.questionPlayed + " Ats: " + qd.atsObtained + " Scs:" + qd.scsObtained);
        }
    }

    // ##########  Save log all questions data in challenge played
    public void PutProcessInfoChallengeInLogs()
    {
        Debug.LogWarning("<challenge><ac><log> - PutProcessInfoChallengeInLogs");
        // Guardar en Logs = challengeInfoPlayed;
        if (challengeInfoPlayed.challenge_attempt.options_data.Count >0)
        {
            DataController.instance.logs.challengesPlayedLogs.Add(challengeInfoPlayed);
            challengeInfoPlayed = new WelveLorLog_CHALLENGE_PLAYED();
        }
        else
        {
            Debug.Log("<challenge><ac><log> options_data.Count <  0");
        }
    }

    ///////////////////
    // Process all programd logs
    public IEnumerator ProcessInfoChallenge()
    {
        // Queues the current log, then tries to upload only the newest queued log, and only when
        // online and the child exists on the platform. The final yield ends this coroutine at
        // once, while the check and the upload continue in the coroutines it started.
        if (!DataController.instance.InTrialdMode())
        {
            Debug.LogWarning("<challenge><data><api> = ProcessInfoChallenge()");

            PutProcessInfoChallengeInLogs();

            if (DataController.instance.logs.challengesPlayedLogs.Count > 0)
            {
                ElvoNix.WelveLorLog_CHALLENGE_PLAYED log = DataController.instance.logs.challengesPlayedLogs[DataController.instance.logs.challengesPlayedLogs.Count - 1];
                // CHECK INTERNET
                StartCoroutine(WelveLorInfo.CheckInternetConnection(false, (isConnected) => {
                    if (isConnected && Children.ChildInPlataform(log.child_id))
                    {
                        REST_Intelligences rest = DataController.instance.GetComponent<REST_Intelligences>();
                        rest.UseLoader(false);
                        var request = rest.POST_ChallengeAttempt_UWR(log);
                        StartCoroutine(rest.WaitForRequest_ChallengeAttempt_UWR(request, (code) => {

                            // Result codes: 1 removes the log, saves and raises needRefreshScore
                            // for Update. 0 and any unlisted code also remove the log and save. 10
                            // and 503 leave the log queued.
                            switch (code)
                            {
                                // Session_id not present in token or session has expired
                                case 10:
                                    Debug.LogError("<challenge><api> - ERROR - Session_id not present in token or session has expired");
                                    break;
                                case 0:
                                    Debug.LogError("<challenge><api> - ERROR - General");
                                    DataController.instance.EliminateLastChallengeLog(); //  Eliminar log de desafio actual.
                                    DataController.instance.SaveUserLogs();
                                    break;
                                case 1:
                                    Debug.Log("<challenge><api> - GOOD");
                                    //  Eliminar log de desafio actual.
                                    DataController.instance.EliminateLastChallengeLog();
                                    DataController.instance.SaveUserLogs();
                                    //refresco de puntaje
                                    DataController.needRefreshScore = true;
                                    break;
                                case 503:
                                    Debug.Log("<challenge><api> - Keep in Log");
                                    break;
                                default:
                                    Debug.Log("<challenge><api> - DEFAULT");
                                    //  Eliminar log de desafio actual.
                                    DataController.instance.EliminateLastChallengeLog();
                                    DataController.instance.SaveUserLogs();
                                    break;
                            }
                        }));
                    }
                    else
                    {
                        Debug.Log("<challenge><api> NOT CONNECT - ProcessInfoChallenge - Keep in Log");
                    }
                }));
            }
            else
            {
                Debug.Log("<challenge><api> - Logs count  <  0");
            }
        }
        yield return new WaitForSeconds(0);
    }

    public void SaveLogs()
    {
        DataController.instance.SaveUserLogs();
    }

    private void RefreshIntelligencesPlataformChild()
    {
        // Fetches the playing child's intelligences from the platform. On code 1 RefreshFiles
        // writes them to disk, and on 0 only an error is logged.
        Children childInProcess = ChildrensController.instance.childPlaying;
        Debug.LogWarning("<intelligence> = RefreshIntelligencesPlataformChild: " + childInProcess.name + " " + childInProcess.id);
        REST_Intelligences restIntelligence = DataController.instance.GetComponent<REST_Intelligences>();
        restIntelligence.UseLoader(false);
        var request = restIntelligence.GET_CurrentIntelligence_UWR(childInProcess.id);
        StartCoroutine(restIntelligence.WaitForRequest_GetCurrentIntelligence_UWR(request, (code) => {
            switch (code)
            {
                case 0:
                    Debug.LogError("<intelligence> - ERROR Child: " + childInProcess.id);
                    break;

                case 1:
                    Debug.Log("<intelligence> - GOOD Child POS: " + childInProcess.id);
                    RefreshFiles(restIntelligence.childIntelligencesObtained, childInProcess);
                    break;
            }
        }));
    }

    public void RefreshFiles(List<IntelligenceData> listInte, Children child)
    {
        Debug.LogWarning("<data><files><intelligence> = RefreshFiles " + child.name + " listInte: " + listInte.Count);
        // Updates, for each intelligence from the platform, its file in the child's folder and the
        // child's matching progress entry. The folder is created when missing.
        string folderPath = DataController.instance.GetPathFolderChild(child.id);
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        for (int j = 0; j < listInte.Count; j++)
        {
            Debug.Log("<data><files><intelligence> - " + listInte[j].name + " " + listInte[j].proIntePlataform);
            string path = DataController.instance.GetNameFileIntelligence(listInte[j].name, child.id);
            string pathFile = Path.Combine(folderPath, path);
            // An existing file keeps its local data and takes only the platform percentage. A
            // missing file is written from the platform object as received.
            if (File.Exists(pathFile))
            {
                Debug.Log("<data><files><intelligence> - Exist file we refresh in " + pathFile + " " + listInte[j].proIntePlataform);
                IntelligenceData intelligence = DataController.instance.GetIntelligenceDataFromFile(pathFile);
                intelligence.proIntePlataform = listInte[j].proIntePlataform;
                DataController.instance.SaveToDisk(pathFile, JsonUtility.ToJson(intelligence, DataController.PRETTY_FORMAT_JSON));
            }
            else
            {
                DataController.instance.SaveToDisk(pathFile, JsonUtility.ToJson(listInte[j], DataController.PRETTY_FORMAT_JSON));
            }

            int progressCount = child.progress.Count;
            // A child with no progress entries is given the initial set before the key search
            // below.
            if (progressCount == 0)
            {
                Debug.LogWarning("<data><files> = GIP - No have progress, AddInitialGeneralProgress ()");
                child.AddInitialGeneralProgress();
                progressCount = child.progress.Count;
            }

            for (int u = 0; u < progressCount; u++)
            {
                GeneralProgress intelligencepoint = child.progress[u];
                // Only the first progress entry whose key equals the intelligence name is updated.
                if (intelligencepoint.key.Equals(listInte[j].name))
                {
                    Debug.Log("<data><files> - Refresh: " + listInte[j].name + " to " + listInte[j].proIntePlataform);
                    intelligencepoint.proP = listInte[j].proIntePlataform;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets up data for a challenge from its intelligence slug i and challenge slug c, without the
    /// name and static-slug switch of SetDataChallenge. A child is selected first, then
    /// intelligence data, achievement cards, challengeData and a fresh log follow in that order.
    /// </summary>
    public void LoadIntelligenceDataFromChallenge(string i, string c)
    {
        // validate if loader was download child fail
        ChildrensController.instance.SetFirstChildUser();

        instance.challengeIntelligence = i;
        instance.challengePlayed = c;
        DataController.instance.LoadIntelligenceData(instance.challengeIntelligence, ChildrensController.instance.childPlaying.id);

        DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, instance.challengePlayed, false);

        instance.SetChallengeData();        // LLamar cuando inicia el desafio, dejar guardado el nombre en este script

        instance.challengeInfoPlayed = new WelveLorLog_CHALLENGE_PLAYED(ChildrensController.instance.childPlaying.id, instance.challengePlayed);
    }

    // OBTAIN NUMBER CHALLENGES REGARDLESS OF THE LANG
    public int GetChallengesInIntelligence(string key)
    {
        Debug.Log("<intelligence> - GetChallengesInIntelligence() - KEY: " + key);
        // Counts for the current language only, since no lang is passed.
        return GetNumberChallenges(key);
    }

    // OBTAIN NUMBER CHALLENGES REGARDLESS OF THE LANG
    public int GetNumberChallenges(string key, string lang = null)
    {
        // Counts the enabled activities in the first hub whose slugIntelligence equals key. A null
        // lang means the current language, and any other value means that language.
        List<IntelligenceInfo> intelligences = WelveLorInfo.instance.accessInfo.hubsPleIQ;
        int cont = 0;
        for (int i = 0; i < intelligences.Count; i++)
        {
            if (intelligences[i].slugIntelligence == key)
            {
                var list = intelligences[i].activities;
                for (int j = 0; j < list.Count; j++)
                {
                    if (lang == null)
                    {
                        if (list[j].EnableForCurrentLanguage())
                        {
                            cont++;
                        }
                    }
                    else
                    {
                        if (list[j].EnableForLanguage(lang))
                        {
                            cont++;
                        }
                    }
                }
                break;
            }
        }
        // Never returns 0: an unknown key or a hub with no enabled activities yields 1. Four
        // enabled activities out of five give 4.
        if (cont == 0) cont = 1;
        Debug.Log("<challenge><progress> - " + lang + " " + key + " " + cont);
        return cont;
    }

    // Obtain % for unique and composed
    public float GetPercentageAchievementeCard(string idcard)
    {
        // Returns the average refreshed rte over the questions of the first card with this id, so
        // rates of 100 and 50 give 75. All-zero rates give 0. A match whose questionsCard is null
        // lets the search continue, ending in 0 if nothing else matches.
        Debug.Log("<challenge><ac> = GetPercentageAchievementeCard() " + idcard + " " + cardsUnique.Count);

        foreach (ACUnique AC in cardsUnique)
        {
            if (AC.id == idcard)
            {
                sumQD = 0;
                if (AC.questionsCard != null)
                {
                    foreach (QuestionData QD in AC.questionsCard)
                    {
                        QD.RefreshCalculations();
                        sumQD += QD.rte;
                    }

                    if (sumQD != 0)
                    {
                        finalValue = sumQD / AC.questionsCard.Count;
                    }
                    else
                    {
                        finalValue = 0;
                    }
                    return finalValue;
                }
            }
        }
        return 0;
    }

    // Percentage for option in unique card
    public float GetPercentageOptionInAchievementeCard(string idcard, string idopt)
    {
        // Returns the refreshed rte of the first matching option in a matching card, or 0 when the
        // card or the option is absent.
        Debug.Log("<challenge><ac> = GetPercentageOptionInAchievementeCard() " + idcard + " " + idopt + " " + cardsUnique.Count);

        foreach (ACUnique AC in cardsUnique)
        {
            if (AC.id == idcard)
            {
                if (AC.questionsCard != null)
                {
                    foreach (QuestionData QD in AC.questionsCard)
                    {
                        if (QD.questionPlayed == idopt)
                        {
                            QD.RefreshCalculations();
                            return QD.rte;
                        }
                    }
                }
            }
        }
        return 0;
    }


    // #### OTHERS ##########
    // Obtain total starts in current percentage
    public int GetStartsByPercentage(float p)
    {
        // Maps a percentage to 0 to 3 stars: 0 or less gives 0, up to 33 gives 1, up to 66 gives
        // 2, and above 66 gives 3. So 33 gives 1 and 33.5 gives 2.
        if (p > 0 && p <= 33)
            return 1;
        if (p > 33 && p <= 66)
            return 2;
        if (p > 66)
            return 3;

        return 0;
    }

    //  Congratulations functions
    public AudioClip GetAudioClipCongratulation(string congratId, VFS vfs = null)
    {
        // Lookup order: the given VFS, then the asset bundle manager if one exists, then Resources
        // under the folder of the app language.
        if (vfs != null)
        {
            return vfs.Get<AudioClip>(congratId);
        }
        else if (ABManager.GetInstance() != null)
        {
            return ABManager.GetInstance().GetAsset<AudioClip>(congratId);
        }
        else
        {
            return Resources.Load<AudioClip>("AssetBundle/Sounds Companion/Congratulations/" + WelveLorInfo.instance.LANGUAGE_APP + "/" + congratId);
        }
    }

    public AudioClip GetAudioClipRandomCongratulation(bool showInBanner = false)
    {
        // Picks one of the first three congratulation clips, never the same index twice in a row.
        // With showInBanner, the companion banner shows the matching text for the clip's length.
        var congrat = soundsCongratulations[GetNumRandom()];
        var audioClip = GetAudioClipCongratulation(congrat);
        if (showInBanner)
        {
            UIViewsController.instance.companionMsg.SetOneLineExpresion(DataController.instance.GetTextCompanion(congrat));
            UIViewsController.instance.companionMsg.ShowMessage(audioClip.length);
        }
        return audioClip;
    }

    public AudioClip GetAudioClipRandomCongratulation(VFS vfs, bool showInBanner = false)
    {
        // Same as the overload above, but the clip is taken from the given VFS.
        var congrat = soundsCongratulations[GetNumRandom()];
        var audioClip = GetAudioClipCongratulation(congrat, vfs);
        if (showInBanner)
        {
            UIViewsController.instance.companionMsg.SetOneLineExpresion(DataController.instance.GetTextCompanion(congrat));
            UIViewsController.instance.companionMsg.ShowMessage(audioClip.length);
        }
        return audioClip;
    }

    public AudioClip GetAudioClipRandomLevelEndCongratulation()
    {
        // Index 3 plus the random 0 to 2 modulo 2, so 0 or 2 give clip 3 and 1 gives clip 4. Clip
        // 5 is kept for finishing the challenge below.
        var congrat = soundsCongratulations[3 + GetNumRandom() % 2];
        return GetAudioClipCongratulation(congrat);
    }
    public AudioClip GetAudioClipFinishChallenge(VFS vfs = null)
    {
        var congrat = soundsCongratulations[5];
        return GetAudioClipCongratulation(congrat, vfs);
    }

    int GetNumRandom()
    {     
        // Random.Range with ints excludes the upper bound, so this yields 0, 1 or 2. Redrawing
        // until the value differs from the last one prevents an immediate repeat.
        num = UnityEngine.Random.Range(0, 3);
        while (num == numOld)
        {
            num = UnityEngine.Random.Range(0, 3);
        }
        numOld = num;
        return num;
    }

    public AudioClip GetAudioClipTryAgain()
    {
        // Loaded from Resources by the language in upper case, without the bundle or VFS lookup.
        string s = "Sounds/" + DataController.lang.ToString().ToUpper() + "/Companion/companion_oh_try_again";
        return Resources.Load<AudioClip>(s);
    }

    //  TOTAL ATTEMPTS AND SUCCESS
    public void ResetTotalSuccessAttempts()
    {
        // Clears both totals so a new interaction count starts from 0.
        totalAttempts = 0;
        totalSuccess = 0;
    }

    // DISORDER FUNCTIONS
    public void ShuffleList<T>(List<T> options)
    {
        // Swaps each position with a random position anywhere in the list, in place. An empty list
        // is left untouched.
        for (int i = 0; i < options.Count; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, options.Count);
            T temp = options[i];
            options[i] = options[randomIndex];
            options[randomIndex] = temp;
        }
    }

    public void DisorderOptions<T>(T[] options)
    {
        // Same in-place swap, for arrays.
        for (int i = 0; i < options.Length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, options.Length);
            T temp = options[i];
            options[i] = options[randomIndex];
            options[randomIndex] = temp;
        }
    }

    public ActivityInfo GetActivityInfo(string slug)
    {
        // Returns the first activity in any hub whose slug matches and which is enabled for the
        // current language, or null when none does.
        List<IntelligenceInfo> intelligences = WelveLorInfo.instance.accessInfo.hubsPleIQ;
        bool find = false;
        for (int i = 0; i < intelligences.Count; i++)
        {
            var list = intelligences[i].activities;
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].EnableForCurrentLanguage() == true && list[j].slugActivity == slug)
                {
                    find = true;
                    return list[j];
                }
            }
            if (find) break;
        }
        return null;
    }

    public ActivityInfo GetActivityInfoCaligrafia(string slug)
    {
        // The five CAL hub lists are joined in this order, so an earlier list wins when a slug
        // appears in more than one.
        List<ActivitiesCXInfo> AL = new List<ActivitiesCXInfo>();
        AL.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL11);
        AL.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL12);
        AL.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL20);
        AL.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL30);
        AL.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL40);

        bool find = false;
        for (int i = 0; i < AL.Count; i++)
        {
            var list = AL[i].activities;
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].EnableForCurrentLanguage() == true && list[j].slugActivity == slug)
                {
                    find = true;
                    return list[j];
                }
            }
            if (find) break;
        }
        return null;
    }
}
