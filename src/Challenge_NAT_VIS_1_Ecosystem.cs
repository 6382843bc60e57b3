/*
 * Runs a quiz round in which the player sees a 3D habitat and picks the animal that lives there
 * from a row of buttons. Start builds a shuffled list of animal questions, loads assets, sets up
 * the first habitat in place and starts the intro narration. The intro then chains into the
 * instruction and habitat-name narration, and after that into the answer buttons. A correct pick
 * spawns the animal inside the habitat, raises the difficulty and shows a Next button. Next
 * optionally plays a tip, then flies the old habitat out and the new one in while the camera arcs
 * up and back down. The fields currentOption, previousOption, indexOpt and difficult carry the
 * state between these coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using Talteto;
using UnityStandardAssets.ImageEffects;
using Random = UnityEngine.Random;

public class Challenge_NAT_VIS_1_Ecosystem : Challenge
{
    public enum cards { UAC_RACDS, UAC_RACSA, UAC_RACSE, UAD_RACMA, UAC_RACPO }
    /// <summary>
    /// Not read anywhere else in this class.
    /// </summary>
    private string INFO_INTELLIGENCE_SIMULATE = "K6_LNL_AEC";
    private string INTRO_CLIP = "companion_intro_help_me_find_ecosystem_animal";
    private string QUESTION_1_CLIP = "companion_what_animal_live_this_place";

    private static string WIN_LANDS = "L4";

    public Transform cameraTransform;
    public AnimateCamera animateCamera;
    private GradientSkyCamera m_gradientSkyCamera;
    public ParticleSystem bubblesInOut;
    public Gradient DESERT_SKY_GRADIENT;
    public Gradient JUNGLE_SKY_GRADIENT;
    public Gradient UNDERWATER_SKY_GRADIENT;
    public Gradient BEACH_SKY_GRADIENT;
    public Gradient SABANNA_SKY_GRADIENT;
    public Gradient TUNDRA_SKY_GRADIENT; // Polar

    public Animator cameraAnimator;
    public DepthOfField depthOfField;

    public Action onCorrectAnswer;
    public Action onWrongAnswer;

    public AudioSource world;

    /// <summary>
    /// The full pool of animals that questions are drawn from, grouped by habitat. The three
    /// Vector3 values in each entry become the local transform that CreateAnimal gives the spawned
    /// model under the habitat instance. The string keys are used for the model, the icon (prefixed
    /// with icon_naturalist_animal_), the name audio and text, and the card.
    /// </summary>
    private List<EcosystemAnimal> allOptions = new List<EcosystemAnimal>
    {
        new EcosystemAnimal("lizard", "lizard", "lizard", cards.UAC_RACDS.ToString(), Ecosystem.DESERT, Vector3.one * 0.7f, new Vector3(-0.122f, 0.25f, 2.757f), new Vector3(0f, 106.39f, 0f)),
        new EcosystemAnimal("rabbit", "rabbit", "rabbit", cards.UAC_RACDS.ToString(), Ecosystem.DESERT, Vector3.one * 0.4f, new Vector3(0f, 0f, 3.03f), new Vector3(0, 0f, 0f)),
        new EcosystemAnimal("wolf", "wolf", "wolf", cards.UAC_RACDS.ToString(), Ecosystem.DESERT, new Vector3(0.4f, 0.4f, 0.4f), new Vector3(0f, 0f, 3.03f), new Vector3(0, 0f, 0f)),

        new EcosystemAnimal("elephant", "elephant", "elephant", cards.UAC_RACSA.ToString(), Ecosystem.SAVANNA, Vector3.one * 3f, new Vector3(0, 0.088f, 3.28f), new Vector3(0f, -10.0f, 0f)),
        new EcosystemAnimal("lion", "lion", "lion", cards.UAC_RACSA.ToString(), Ecosystem.SAVANNA, Vector3.one * 0.5f, new Vector3(0f, 0.080f, 3.28f), new Vector3(0, 0, 0f)),
        new EcosystemAnimal("giraffe", "giraffe", "giraffe", cards.UAC_RACSA.ToString(), Ecosystem.SAVANNA, Vector3.one * 0.5f, new Vector3(0.2f, 0.081f, 2.6f), new Vector3(0, 145, 0)),
        new EcosystemAnimal("rhino", "rhino", "rhino", cards.UAC_RACSA.ToString(), Ecosystem.SAVANNA, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0f, 0.08f, 3.17f), new Vector3(0, 0f, 2.53f)),
        new EcosystemAnimal("zebra", "zebra", "zebra", cards.UAC_RACSA.ToString(), Ecosystem.SAVANNA, new Vector3(0.4f, 0.4f, 0.4f), new Vector3(0f, 0.084f, 3.28f), new Vector3(0, 0f, 0f)),

        new EcosystemAnimal("monkey", "monkey", "monkey", cards.UAC_RACSE.ToString(), Ecosystem.JUNGLE, Vector3.one * 0.8f, new Vector3(0f, 0.139f, 3.53f), new Vector3(0, 0f, 0f)),
        new EcosystemAnimal("frog", "frog", "frog", cards.UAC_RACSE.ToString(), Ecosystem.JUNGLE, new Vector3(0.8f, 0.8f, 0.8f), new Vector3(0f, 0.132f, 3.69f), new Vector3(0, 0f, 0f)),

        new EcosystemAnimal("turtle", "turtle", "turtle", cards.UAD_RACMA.ToString(), Ecosystem.MARINE, Vector3.one * 2f, new Vector3(0f, -24f, -3f), new Vector3(0, 0f, 0)),
        new EcosystemAnimal("dolphin", "dolphin", "dolphin", cards.UAD_RACMA.ToString(), Ecosystem.MARINE, Vector3.one * 4f, new Vector3(0f, -22.2f, -3f), new Vector3(50f,20,0)),

        new EcosystemAnimal("penguin", "penguin", "penguin", cards.UAC_RACPO.ToString(), Ecosystem.POLAR, new Vector3(0.4f, 0.4f, 0.4f), new Vector3(-0.24f, 0, 2f), new Vector3(0, -42.38f, 0)),
        new EcosystemAnimal("seal", "seal", "seal", cards.UAC_RACPO.ToString(), Ecosystem.POLAR, Vector3.one * 1f, new Vector3(-0.52f, 0f, 1.16f), new Vector3(0f, -45.0f, 0))
    };

    /// <summary>
    /// Tip keys for each habitat. PlayTipsEcosystem prefixes them with "tips/" to load the clip,
    /// and each list must hold at least one entry for its random index to be valid.
    /// </summary>
    private List<string> tipsDeserts = new List<string>{
        "companion_tips_ecosystem_deserts_most_challenging",
        "companion_tips_ecosystem_deserts_good_location"
    };
    private List<string> tipsSavanna = new List<string>{
        "companion_tips_ecosystem_savannas_scarce_vegetation",
        "companion_tips_ecosystem_many_animals_migrate_out"
    };
    private List<string> tipsJungle = new List<string>{
        "companion_tips_ecosystem_rainforests_called",
    };
    private List<string> tipsPolar = new List<string>{
        "companion_tips_ecosystem_poles_susface_planet",
        "companion_tips_ecosystem_northern_polar_called_arctic",
        "companion_tips_ecosystem_polar_habitants_very_cold"
    };
    private List<string> tipsMarine = new List<string>{
        "companion_tips_ecosystem_ocenas_cover_70_earths_surface",
        "companion_tips_ecosystem_did_you_know_70_oxygen",
        "companion_tips_ecosystem_ocenas_two_thirds_our_planet"
    };

    /// <summary>
    /// The question sequence that PrepareOptionsToPlay builds. Entry N is the habitat and answer
    /// for question N+1, and CreateButtonOptions also draws its wrong answers from this list.
    /// </summary>
    private List<EcosystemAnimal> optionsToPlay = new List<EcosystemAnimal>();
    /// <summary>
    /// Awake clamps this to at most 10. It also sizes the single Level in challengeLevels.
    /// </summary>
    private static int questionsToPlay = 9;
    /// <summary>
    /// Static, so the current option outlives this instance. It is read by almost every step: the
    /// habitat setup, the narration, the tips, the button building and the answer handling.
    /// </summary>
    private static EcosystemAnimal currentOption;
    /// <summary>
    /// Set in SetNewOption just before the travel. TravelToNextEcosystem checks its habitat so it
    /// can undo the underwater effects when the player leaves the marine scene.
    /// </summary>
    private static EcosystemAnimal previousOption;

    private List<SimpleButton> inGameButtons;
    private GameObject currentEcosystem;

    [Header("UI Buttons")]
    public Button buttonNext;
    private FadingUI nextButtonFading;

    public Transform optionsButtonsContainer;
    public GameObject[] buttons;
    public GameObject optionButtonReference;

    [Header("World")]
    public Transform plane;
    private GameObject birdPrefab;
    /// <summary>
    /// Seconds the travel animation takes. Each frame adds deltaTime / 4 to the interpolator, so at
    /// 60 fps a trip takes about 240 frames.
    /// </summary>
    private static float travelDuration = 4f;

    [Header("Sounds")]
    private AudioSource audioSource;

    private AudioClip travelSound;

    /// <summary>
    /// The two camera rest points. During travel the camera rises from POS_1 to POS_2, which is
    /// 6.34 units higher, then comes back down.
    /// </summary>
    static Vector3 CAMERA_POS_1 = new Vector3(0, 0.6599998f, 5.476575f);
    static Vector3 CAMERA_POS_2 = new Vector3(0, 7f, 5.476575f);

    /// <summary>
    /// Button layouts. Each inner array describes one button as a pair of Vector2 values that go to
    /// SetButtonRect as its third and fourth arguments. twoButtons, threeButtons and fourButtons
    /// hold 2, 3 and 4 buttons.
    /// </summary>
    private static Vector2[][]
        twoButtons = new Vector2[][]{
                new Vector2[] { new Vector2(0.25f, 0.6f), new Vector2(0.50f, 1f) },
                new Vector2[] { new Vector2(0.5f, 0.1f), new Vector2(0.75f, 0.5f) }
        },
        threeButtons = new Vector2[][] {
                new Vector2[] { new Vector2(0.125f, 0.6f), new Vector2(0.375f, 1f) },
                new Vector2[]{ new Vector2(0.375f, 0.1f), new Vector2(0.625f, 0.5f) },
                new Vector2[]{ new Vector2(0.625f, 0.1f), new Vector2(0.875f, 0.5f) }
        },
        fourButtons = new Vector2[][] {
                new Vector2[] { new Vector2(0.1f, 0.6f), new Vector2(0.3f, 1f) },
                new Vector2[] { new Vector2(0.3f, 0.6f), new Vector2(0.5f, 1f) },
                new Vector2[] { new Vector2(0.5f, 0.1f), new Vector2(0.7f, 0.5f) },
                new Vector2[] { new Vector2(0.7f, 0.1f), new Vector2(0.9f, 0.5f) }
    };

    /// <summary>
    /// Starts at 0 and goes up by one on each correct answer, capped at 8. It indexes
    /// optionsByDifficult.
    /// </summary>
    private int difficult;
    /// <summary>
    /// Nine entries: difficulty 0–2 gives two buttons, 3–5 gives three and 6–8 gives four. After
    /// three correct answers the choices grow from two to three.
    /// </summary>
    private Vector2[][][] optionsByDifficult = new Vector2[][][] {
        twoButtons, twoButtons, twoButtons, threeButtons, threeButtons, threeButtons, fourButtons, fourButtons, fourButtons
    };


    private Level level;
    /// <summary>
    /// There is only one level, so the numLv &gt;= Length - 1 check in SetNewOption is met on level
    /// 0 and finishes the challenge.
    /// </summary>
    private Level[] challengeLevels = new Level[] {
        new Level(1, questionsToPlay)
    };
    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// Counts the options that have been started. SetFirstEcosystem moves it to 1, and each
    /// SetNewOption adds one before reading optionsToPlay[indexOpt - 1].
    /// </summary>
    private int indexOpt;
    private int numLv;
    /// <summary>
    /// Filled in by PlayInstructionAndNameEcosystem before its first yield, so PlayNewOptionSound
    /// can read it right after starting that coroutine.
    /// </summary>
    private float timeInstructionName;
    private float timeTips;
    /// <summary>
    /// Flips on every Next press, so a tip plays on the 1st, 3rd, 5th press and so on, and is
    /// skipped on the others.
    /// </summary>
    private bool playTips = true;

    private string nextEcosystemPath = "";
    private string nextEcosystemAssetBundle = "";
    private string nextEcosystemAssetName = "";
    private float nextEcoYPos;
    private Gradient nextEcoSkyGradient;
    private Material planeMaterial;

    // Travel Pieces

    private Transform nextEcosystemTransform;
    /// <summary>
    /// Start and end points of the incoming habitat's slide. InstantiateNextEcosystem sets them to
    /// z = -200 and the origin.
    /// </summary>
    private Vector3 nextEcosystemInitPosition;
    private Vector3 nextEcosystemTravelPosition;
    private GameObject nextEcosystem;

    private List<GameObject> birds = new List<GameObject>();


    /// <summary>
    /// Caches components before Start runs and clamps the question count so the list that
    /// PrepareOptionsToPlay builds stays at 10 or fewer.
    /// </summary>
    void Awake()
    {
        if (questionsToPlay > 10)
        {
            questionsToPlay = 10;
        }
        audioSource = GetComponent<AudioSource>();
        nextButtonFading = buttonNext.GetComponent<FadingUI>();
        m_gradientSkyCamera = animateCamera.GetComponent<GradientSkyCamera>();
    }

    /// <summary>
    /// Order matters in this method. PrepareOptionsToPlay must run before SetFirstEcosystem reads
    /// optionsToPlay[0]. PlayIntro must start before SetFirstEcosystem, because the coroutine reads
    /// challengeLevels[indexOpt] synchronously while indexOpt is still 0. After SetFirstEcosystem,
    /// indexOpt is 1, which is out of range for the one-element array.
    /// </summary>
    void Start()
    {
        PrepareOptionsToPlay();

        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, both VFS instances switch to bundle mode and get
        // language-folder and root locations. Otherwise they get project folder paths that use the
        // upper-case language code.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Icons/Animals/");
            vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/");
            vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/Sounds/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        numLv = ChallengeController.instance.currentLevel;

        // Cargar Assets
        birdPrefab = vfs.Get<GameObject>("Dove_White");
        travelSound = soundsVfs.Get<AudioClip>("travel");

        // The loaded controller replaces the camera animator's controller only when it is found.
        // Otherwise the error is logged and the existing controller stays, and later SetTrigger
        // and SetBool calls go to it.
        RuntimeAnimatorController ecosAniController = vfs.Get<RuntimeAnimatorController>("animations/CameraEcosystemsController");
        Animator tempAnim = cameraAnimator;
        if (ecosAniController != null)
        {
            tempAnim.runtimeAnimatorController = ecosAniController;
            cameraAnimator = tempAnim;
        }
        else
        {
            Debug.LogError("<challenge> CameraEcosystemsController not found");
        }

        StartCoroutine(PlayIntro());

        onCorrectAnswer = () => { CorrectAnswer(); };
        onWrongAnswer = () => { WrongAnswer(); };

        // ContinueNextOption disables buttonNext as its first step, and SetNewOption enables it
        // again. This keeps one press from starting overlapping travels.
        buttonNext.onClick.AddListener(() => { StartCoroutine(ContinueNextOption()); });

        SetFirstEcosystem();
    }

    /// <summary>
    /// Builds the question list in batches. The first batch has 5 animals. Each later batch has as
    /// many as are still missing: with 9 questions that is 5 then 4. Within a batch every habitat
    /// is distinct, no animal repeats across batches, and no pick in a later batch may share the
    /// habitat of the last question already in the list. For example, if the first batch ends with
    /// POLAR, the second batch takes one animal from each of the other four habitats. As a result,
    /// two questions in a row never share a habitat.
    /// </summary>
    public void PrepareOptionsToPlay()
    {
        Debug.Log("<challenge> - PrepareOptionToDisplay()");
        optionsToPlay = new List<EcosystemAnimal>();
        List<EcosystemAnimal> optionsByLevel;
        List<Ecosystem> ecosystems;
        while (optionsToPlay.Count < questionsToPlay)
        {
            optionsByLevel = new List<EcosystemAnimal>();
            ecosystems = new List<Ecosystem>();
            // Five is the number of Ecosystem values used by allOptions, so the first batch
            // contains every habitat once. CreateButtonOptions relies on that to find enough wrong
            // answers from different habitats.
            int length = optionsToPlay.Count == 0 ? 5 : (questionsToPlay - optionsToPlay.Count);
            for (int i = 0; i < length; i++)
            {
                EcosystemAnimal ecosystemAnimal = allOptions[UnityEngine.Random.Range(0, allOptions.Count)];
                // Redraws until the candidate passes every rule. The loop can only end if some
                // animal still qualifies. With the current pool and 9 questions, the second batch
                // needs one unused animal from each of four habitats, and each habitat has at
                // least two.
                while (optionsByLevel.Contains(ecosystemAnimal) || ecosystems.Contains(ecosystemAnimal.ecosystem) ||
                    optionsToPlay.Contains(ecosystemAnimal) || (optionsToPlay.Count > 0 && optionsToPlay[optionsToPlay.Count - 1].ecosystem == ecosystemAnimal.ecosystem))
                {
                    ecosystemAnimal = allOptions[UnityEngine.Random.Range(0, allOptions.Count)];
                }
                optionsByLevel.Add(ecosystemAnimal);
                ecosystems.Add(ecosystemAnimal.ecosystem);
            }
            optionsToPlay.AddRange(optionsByLevel);
        }
    }

    /// <summary>
    /// Advances to the next question after a Next press. The short 0.1 s wait lets
    /// ContinueNextOption return first. If the level reports a win, the completion screen is shown
    /// instead and finishChallenge stops the rest of the method.
    /// </summary>
    IEnumerator SetNewOption()
    {
        yield return new WaitForSeconds(0.1f);

        indexOpt++;

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            if (numLv >= challengeLevels.Length - 1)
            {
                numLv = (numLv + 1);
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(numLv, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(this.GetComponent<Canvas>(), numLv);
        }

        // Comprobación para evitar errores al salir durante la llamada
        if (!ChallengeController.instance.finishChallenge)
        {

            // Limpio los botones del juego anterior
            CleanButtons();

            // Asigno la COnfiguracion de la sigueinte opcion a mostrar
            previousOption = currentOption;
            // For example, on the second question indexOpt has just become 2, so this reads
            // optionsToPlay[1]. previousOption receives the option that was just answered.
            currentOption = optionsToPlay[indexOpt - 1];

            buttonNext.enabled = true;

            // Seteo el nuevo ecosistema
            SetEcosystem();

        }
    }

    /// <summary>
    /// Runs when Next is pressed. The tip is chosen while currentOption still points at the habitat
    /// the player is leaving, and CleanPreviousEcosystem runs for that same habitat before
    /// SetNewOption swaps currentOption. The wait is the tip length, or 0 when the tip is skipped.
    /// </summary>
    IEnumerator ContinueNextOption()
    {
        buttonNext.enabled = false;
        SelectTipsEcosystem();
        nextButtonFading.FadeOutGroup();
        yield return new WaitForSeconds(timeTips);
        CleanPreviousEcosystem();
        StartCoroutine(SetNewOption());
    }

    /// <summary>
    /// Plays the companion's intro clip with its text, waits for the clip length plus one second,
    /// then starts the first question's narration.
    /// </summary>
    IEnumerator PlayIntro()
    {
        level = challengeLevels[indexOpt];

        yield return new WaitForSeconds(1f);

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(INTRO_CLIP));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + INTRO_CLIP);
        aEnv.Play();

        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);

        yield return new WaitForSeconds(aEnv.clip.length + 1f);

        StartFirstEcosystem();

    }

    /// <summary>
    /// Plays the question clip, then the spoken habitat name, each with matching banner text. A
    /// missing clip is skipped and adds nothing to the timing. For example, a 3 s question and a
    /// 1.5 s name give timeInstructionName = 2 + 3 + 1.5 = 6.5. The narration itself ends after 1 +
    /// 3 + 1.5 = 5.5 s, and the buttons start at 6.5 + 1 = 7.5 s.
    /// </summary>
    IEnumerator PlayInstructionAndNameEcosystem()
    {

        AudioClip ques = soundsVfs.Get<AudioClip>("instructions/" + QUESTION_1_CLIP);

        // The clip key is the lower-case enum name, for example "desert". The same key fetches the
        // banner text further down.
        AudioClip ecosystem = soundsVfs.Get<AudioClip>(currentOption.ecosystem.ToString().ToLower());

        timeInstructionName = 2f;
        if (ques != null)
        {
            timeInstructionName += ques.length;
        }
        if (ecosystem != null)
        {
            timeInstructionName += ecosystem.length;
        }

        yield return new WaitForSeconds(1f);

        if (ques != null)
        {
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(QUESTION_1_CLIP));
            UIViewsController.instance.companionMsg.ShowMessage(ques.length, false);
            aEnv.clip = ques;
            aEnv.Play();

            yield return new WaitForSeconds(aEnv.clip.length);
        }

        if (ecosystem != null)
        {
            UIViewsController.instance.companionMsg.SetOneLineExpresion(DataController.instance.GetTextActivities(currentOption.ecosystem.ToString().ToLower()));

            UIViewsController.instance.companionMsg.ShowMessage(ecosystem.length, false);
            aEnv.clip = ecosystem;
            aEnv.Play();

            yield return new WaitForSeconds(aEnv.clip.length);
        }

    }

    public void RunInstructionAndNameEcosystem()
    {
        StartCoroutine(PlayInstructionAndNameEcosystem());
    }

    /// <summary>
    /// Chooses the tip list for the habitat being left, then either plays a tip or sets timeTips to
    /// 0, depending on the alternating playTips flag.
    /// </summary>
    public void SelectTipsEcosystem()
    {
        List<string> tipsEcosystem = null;
        switch (currentOption.ecosystem)
        {
            case Ecosystem.DESERT:
                tipsEcosystem = tipsDeserts;
                break;
            case Ecosystem.JUNGLE:
                tipsEcosystem = tipsJungle;
                break;
            case Ecosystem.MARINE:
                tipsEcosystem = tipsMarine;
                break;
            case Ecosystem.SAVANNA:
                tipsEcosystem = tipsSavanna;
                break;
            case Ecosystem.POLAR:
                tipsEcosystem = tipsPolar;
                break;
        }
        if (playTips)
        {
            playTips = false;
            PlayTipsEcosystem(tipsEcosystem);
        }
        else
        {
            playTips = true;
            timeTips = 0f;
        }

    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count -
    /// 1; the one-entry jungle list always gives 0. The banner text is looked up by the loaded
    /// clip's name, not by the key. The banner stays 2 s longer than the audio, while
    /// ContinueNextOption waits only for the audio length.
    /// </summary>
    public void PlayTipsEcosystem(List<string> tips)
    {
        int index = UnityEngine.Random.Range(0, tips.Count);
        AudioClip opt = soundsVfs.Get<AudioClip>("tips/" + tips[index]);

        if (opt != null)
        {
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(opt.name));

            aEnv.clip = opt;
            aEnv.Play();

            UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length + 2f, false);
            timeTips = opt.length;
        }
        else
        {
            Debug.LogError("<challenge> - NULL TIPS");
            timeTips = 0f;
        }
    }

    /// <summary>
    /// Places the first habitat directly at the origin, with no travel, and applies its floor, sky,
    /// ambient sound and camera effects. The instance is created at z = -200 and then moved to zero
    /// here. indexOpt moves to 1 so the first SetNewOption reads index 1.
    /// </summary>
    private void SetFirstEcosystem()
    {
        // Instanciar el primer ecosistema
        currentOption = optionsToPlay[indexOpt];
        SetNextEcosystemValues();
        InstantiateNextEcosystem();
        SetPlaneMaterial();

        currentEcosystem = nextEcosystem;
        cameraTransform.position = CAMERA_POS_1;
        currentEcosystem.transform.position = Vector3.zero;

        indexOpt++;

        SetSkyGradient();
        PlayEcosystemSound();
        SetEcosystemPostEffects();
    }

    private void StartFirstEcosystem()
    {
        StartCoroutine(PlayNewOptionSound());
    }

    private void SetEcosystem()
    {
        StartCoroutine(TravelToNextEcosystem());
    }


    /// <summary>
    /// Fills in the next-habitat fields that InstantiateNextEcosystem, SetPlaneMaterial,
    /// SetSkyGradient and the travel's plane height use. It must run after currentOption is set.
    /// The path and asset-bundle strings are stored, but instantiation uses only
    /// nextEcosystemAssetName.
    /// </summary>
    private void SetNextEcosystemValues()
    {
        switch (currentOption.ecosystem)
        {
            case Ecosystem.DESERT:
                nextEcosystemPath = "AssetBundle/Environment/Desert/Model/DESERT";
                nextEcosystemAssetBundle = "prefabs/environment/desert";
                nextEcosystemAssetName = "DESERT";
                nextEcoYPos = 0f;
                nextEcoSkyGradient = DESERT_SKY_GRADIENT;
                planeMaterial = vfs.Get<Material>("enviroments/Desert/Materials/naturalist_desert_sand_2");
                break;
            case Ecosystem.JUNGLE:
                nextEcosystemPath = "AssetBundle/Environment/Jungle/Model/JUNGLE";
                nextEcosystemAssetBundle = "prefabs/environment/jungle";
                nextEcosystemAssetName = "JUNGLE";
                nextEcoYPos = 0.13f;
                nextEcoSkyGradient = JUNGLE_SKY_GRADIENT;
                planeMaterial = vfs.Get<Material>("enviroments/Jungle/Materials/naturalist_jungle_floor");

                ShowFog(6.5f);
                break;
            case Ecosystem.SAVANNA:
                nextEcosystemPath = "AssetBundle/Environment/Savanna/Model/SAVANNA";
                nextEcosystemAssetBundle = "prefabs/environment/savanna";
                nextEcosystemAssetName = "SAVANNA";
                nextEcoYPos = -0.01f;
                nextEcoSkyGradient = SABANNA_SKY_GRADIENT;
                planeMaterial = vfs.Get<Material>("enviroments/Savanna/Materials/naturalist_savanna_floor2");
                break;
            case Ecosystem.POLAR:
                nextEcosystemPath = "AssetBundle/Environment/Tundra/Model/TUNDRA";
                nextEcosystemAssetBundle = "prefabs/environment/tundra";
                nextEcosystemAssetName = "TUNDRA";
                // The floor plane is lerped to this height during travel. For example, it goes
                // from 0 for DESERT down to -0.42 for TUNDRA.
                nextEcoYPos = -0.42f;
                nextEcoSkyGradient = TUNDRA_SKY_GRADIENT;
                planeMaterial = vfs.Get<Material>("enviroments/Tundra/Materials/naturalist_ice");
                break;
            case Ecosystem.MARINE:
                nextEcosystemPath = "AssetBundle/Environment/Underwater/Model/UNDERWATER";
                nextEcosystemAssetBundle = "prefabs/environment/beach_and_underwater";
                nextEcosystemAssetName = "UNDERWATER";
                nextEcoYPos = -2.37f;
                nextEcoSkyGradient = BEACH_SKY_GRADIENT;
                planeMaterial = vfs.Get<Material>("enviroments/Underwater/Model/context_beach_water");
                break;
        }
    }

    /// <summary>
    /// MARINE also fires the underwater entry animation, a splash sound and bubbles. Every habitat
    /// sets preview_nature to true, and AnimateCorrectAnswer sets it back to false.
    /// </summary>
    private void SetEcosystemPostEffects()
    {
        Ecosystem currentOptionEcosystem = currentOption.ecosystem;
        if (currentOptionEcosystem == Ecosystem.MARINE)
        {
            cameraAnimator.SetTrigger("underwater_in");
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("enviroment/water_in"));
            bubblesInOut.Play();
        }
        cameraAnimator.SetBool("preview_nature", true);
    }

    /// <summary>
    /// Loads the habitat prefab by asset name and spawns it 200 units behind the origin along z,
    /// where the travel starts. If the prefab is missing, nextEcosystem keeps its old value.
    /// </summary>
    private void InstantiateNextEcosystem()
    {
        GameObject prefabEcosystem = vfs.Get<GameObject>("enviroments/" + nextEcosystemAssetName);

        if (prefabEcosystem != null)
        {
            nextEcosystemInitPosition = new Vector3(0f, 0f, -200f);
            nextEcosystemTravelPosition = Vector3.zero;
            nextEcosystem = UnityEngine.Object.Instantiate(prefabEcosystem, nextEcosystemInitPosition, Quaternion.identity);
            nextEcosystemTransform = nextEcosystem.transform;
        }
    }

    private void SetPlaneMaterial()
    {
        plane.GetComponent<Renderer>().material = planeMaterial;
    }

    /// <summary>
    /// Toggling enabled off and on after assigning the gradient makes Unity call the component's
    /// OnDisable and then OnEnable.
    /// </summary>
    private void SetSkyGradient()
    {
        m_gradientSkyCamera.gradient = nextEcoSkyGradient;
        m_gradientSkyCamera.enabled = false;
        m_gradientSkyCamera.enabled = true;
    }

    /// <summary>
    /// Plays the habitat's ambience as a loop on the world source, using a key such as
    /// "enviroment/desert". This replaces the previous loop.
    /// </summary>
    public void PlayEcosystemSound()
    {
        AudioClip audioEcosystem = soundsVfs.Get<AudioClip>("enviroment/" + currentOption.ecosystem.ToString().ToLower());
        world.clip = audioEcosystem;
        world.loop = true;
        world.Play();
    }

    /// <summary>
    /// Runs while currentOption still points at the habitat being left, so only leaving JUNGLE
    /// triggers RemoveFog.
    /// </summary>
    private void CleanPreviousEcosystem()
    {
        Ecosystem currentOptionEcosystem = currentOption.ecosystem;
        switch (currentOptionEcosystem)
        {
            case Ecosystem.DESERT:
                break;
            case Ecosystem.JUNGLE:
                RemoveFog();
                break;
            case Ecosystem.SAVANNA:
                break;
            case Ecosystem.POLAR:

                break;
            case Ecosystem.MARINE:
                break;
        }
    }

    /// <summary>
    /// Sets up and animates the switch between habitats. The sequence is: set the new floor and
    /// sky; if leaving MARINE, remove the beach object, destroy the birds, play the underwater exit
    /// and wait 1 s; then slide the old habitat from its position to z = 200 while the new one
    /// comes from z = -200 to the origin.
    /// </summary>
    private IEnumerator TravelToNextEcosystem()
    {
        SetNextEcosystemValues();
        SetPlaneMaterial();

        Ecosystem previousOptionEcosystem = previousOption.ecosystem;
        if (previousOptionEcosystem == Ecosystem.MARINE)
        {
            GameObject oldOceanContext = GameObject.Find("context_beach");
            if (oldOceanContext != null)
            {
                UnityEngine.Object.Destroy(oldOceanContext);
            }

            KillBirds();
            cameraAnimator.SetTrigger("underwater_out");
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("enviroment/water_out"));
            bubblesInOut.Play();
            yield return new WaitForSeconds(1f);
        }
        InstantiateNextEcosystem();
                
        Transform currentEcosystemTransform = null;
        Vector3 currentEcosysInitPos = Vector3.zero;
        Vector3 currentEcosysExitPos = Vector3.zero;
        if (currentEcosystem != null)
        {
            currentEcosystemTransform = currentEcosystem.transform;

            currentEcosysInitPos = currentEcosystemTransform.position;
            currentEcosysExitPos = new Vector3(0f, 0f, 200f);
        }

        Vector3 currentEcoPlanePos = plane.position;
        // Only the plane's height changes; its x is set to 0 and its z is kept.
        Vector3 nextEcoPlanePos = new Vector3(0f, nextEcoYPos, plane.position.z);

        SetSkyGradient();

        float interpolator = 0f;

        aEnv.PlayOneShot(travelSound);
        bool newOptionPlayed = false;

        // Birds are created only when the destination is MARINE. They are destroyed when the
        // player next leaves MARINE.
        if (currentOption.ecosystem.Equals(Ecosystem.MARINE))
        {
            CreateBirds();
        }

        while (interpolator < 1f)
        {

            // The interpolator can go slightly past 1 on the last frame. Vector3.Lerp clamps t to
            // 0–1, so the final positions do not overshoot.
            interpolator += Time.deltaTime / travelDuration;

            // Muevo los elementos
            if (currentEcosystemTransform != null)
            {
                currentEcosystemTransform.position = Vector3.Lerp(currentEcosysInitPos, currentEcosysExitPos, interpolator);
            }
            nextEcosystemTransform.position = Vector3.Lerp(nextEcosystemInitPosition, nextEcosystemTravelPosition, interpolator);
            plane.position = Vector3.Lerp(currentEcoPlanePos, nextEcoPlanePos, interpolator);

            // The narration for the new question starts about 80% into the trip, 3.2 s of 4 s, so
            // it overlaps the arrival.
            if (interpolator > 0.8f && !newOptionPlayed)
            {
                newOptionPlayed = true;
                StartCoroutine(PlayNewOptionSound());
            }

            // For the first 20% the camera rises from POS_1 to POS_2, and for the remaining 80% it
            // comes back down. For example, an interpolator of 0.1 puts it halfway up, and 0.6
            // gives (0.6 - 0.2) / 0.8 = 0.5, halfway back down.
            if (interpolator < 0.2f)
            {
                cameraTransform.position = Vector3.Lerp(CAMERA_POS_1, CAMERA_POS_2, interpolator / 0.2f);
            }
            else
            {
                cameraTransform.position = Vector3.Lerp(CAMERA_POS_2, CAMERA_POS_1, (interpolator - 0.2f) / 0.80f);
            }

            yield return null;
        }

        PlayEcosystemSound();
        SetEcosystemPostEffects();

        // Snaps the new habitat exactly to the origin. The old one is destroyed 1 s later, and
        // only then does currentEcosystem point at the new instance.
        nextEcosystemTransform.position = Vector3.zero;
        yield return new WaitForSeconds(1f);
        UnityEngine.Object.Destroy(currentEcosystem);
        currentEcosystem = nextEcosystem;
    }

    private void CreateBirds()
    {
        birds = new List<GameObject>();
        if (birdPrefab != null)
        {
            int nBirds = UnityEngine.Random.Range(1, 2);
            for (int i = 0; i < nBirds; i++)
            {
                birds.Add(Instantiate(birdPrefab, new Vector3(0f, 3f, 0f), Quaternion.Euler(0f, 180f, 0f)));
            }
        }
    }

    /// <summary>
    /// Destroys each bird and resets the list, so a later call does nothing.
    /// </summary>
    private void KillBirds()
    {
        foreach (GameObject bird in birds)
        {
            Destroy(bird);
        }
        birds = new List<GameObject>();
    }

    IEnumerator AnimateCameraTravel()
    {
        animateCamera.ZoomTo(CAMERA_POS_2, 1f, LERP_TYPE.LINEAR);

        float waittime = 1f;
        while (waittime > 0)
        {
            waittime -= Time.deltaTime;
            yield return null;
        }

        animateCamera.ZoomTo(CAMERA_POS_1, 3f, LERP_TYPE.LINEAR);

    }

    /// <summary>
    /// Starts the narration, then waits its computed length plus one second before building the
    /// buttons. timeInstructionName is already set because StartCoroutine runs
    /// PlayInstructionAndNameEcosystem up to its first yield before returning.
    /// </summary>
    IEnumerator PlayNewOptionSound()
    {
        RunInstructionAndNameEcosystem();

        yield return new WaitForSeconds(timeInstructionName + 1f);

        StartCoroutine(CreateButtonOptions());

    }

    /// <summary>
    /// Builds the answer buttons for the current difficulty. Slot 0 is the correct animal. Each
    /// other slot gets an animal from optionsToPlay whose habitat is different from all habitats
    /// chosen so far. Because optionsToPlay contains all five habitats, there are always enough for
    /// four buttons. The buttons are then reordered, created and announced one at a time. They
    /// receive raycasts only after the last one has been spoken.
    /// </summary>
    IEnumerator CreateButtonOptions()
    {
        inGameButtons = new List<SimpleButton>();
        //DisorderImages
        List<EcosystemAnimal> allOptionsDisordered = new List<EcosystemAnimal>();
        allOptionsDisordered.AddRange(optionsToPlay);

        ChallengeController.instance.DisorderOptions<EcosystemAnimal>(allOptionsDisordered.ToArray());

        // The number of buttons comes from the layout table, for example 2 when difficult is 0 and
        // 4 when it is 6 or more.
        EcosystemAnimal[] buttonOptions = new EcosystemAnimal[optionsByDifficult[difficult].Length];
        buttonOptions[0] = currentOption;

        //Añado los ecosistemas que he añadido para que no coincidan

        List<Ecosystem> ecosystemsDisordered = new List<Ecosystem>();
        ecosystemsDisordered.Add(currentOption.ecosystem);
        for (int i = 1; i < buttonOptions.Length; i++)
        {
            int index = 0;
            do
            {
                index = UnityEngine.Random.Range(0, allOptionsDisordered.Count);
            }
            while (buttonOptions.Contains(allOptionsDisordered[index]) || ecosystemsDisordered.Contains(allOptionsDisordered[index].ecosystem));

            buttonOptions[i] = allOptionsDisordered[index];
            ecosystemsDisordered.Add(buttonOptions[i].ecosystem);
        }

        // The array is passed directly here, so any reordering DisorderOptions does happens in
        // buttonOptions itself before the buttons are created.
        ChallengeController.instance.DisorderOptions<EcosystemAnimal>(buttonOptions);

        for (int i = 0; i < buttonOptions.Length; i++)
        {
            GameObject go = Instantiate(optionButtonReference, Vector2.zero, Quaternion.identity, optionsButtonsContainer);
            SimpleButton sb = go.GetComponent<SimpleButton>();
            inGameButtons.Add(sb);

            Vector2 newButtonAnchor = new Vector2(2, 0);

            sb.SetButtonRect(newButtonAnchor, -newButtonAnchor, optionsByDifficult[difficult][i][0], optionsByDifficult[difficult][i][1]);

            sb.ActivateButton();

            AudioClip audioName = soundsVfs.Get<AudioClip>(buttonOptions[i].i18nId);
            sb.SetAudioClip(audioName);

            Sprite icon = vfs.Get<Sprite>("icon_naturalist_animal_" + buttonOptions[i].iconId);
            sb.SetButtonImage(icon);

            // Each button gets only one of the two callbacks: the correct one for the answer and
            // the wrong one for every other button.
            if (buttonOptions[i].Equals(currentOption))
            {
                sb.onCorrectAnswer = onCorrectAnswer;
            }
            else
            {
                sb.onWrongAnswer = onWrongAnswer;
            }

            string name = DataController.instance.GetTextNameCharacter(buttonOptions[i].i18nId);

            sb.SetButtonText(name);

            // Each button is announced for its name clip's length, or 1 s if there is no clip,
            // plus 0.25 s. For example, clips of 1.2 s and 0.8 s give waits of 1.45 s and 1.05 s.
            // The banner uses a duration of 0 for every button except the last, which keeps it for
            // the clip length plus one second.
            float timeToWaitNextButton = (audioName != null) ? audioName.length : 1f;

            UIViewsController.instance.companionMsg.PutInTop();
            UIViewsController.instance.companionMsg.SetOneLineExpresion(name);
            UIViewsController.instance.companionMsg.ShowMessage(i == (buttonOptions.Length - 1) ? timeToWaitNextButton + 1f : 0f, false);


            if (audioName != null)
            {
                aEnv.PlayOneShot(audioName);
            }

            yield return new WaitForSeconds(timeToWaitNextButton + 0.25f);
        }

        // Links the buttons to each other and enables input only after all names are announced, so
        // the player cannot answer during the announcement.
        for (int j = 0; j < inGameButtons.Count; j++)
        {
            inGameButtons[j].SetSiblings(inGameButtons);
            inGameButtons[j].EnableRaycast();
        }

        yield return null;
    }

    /// <summary>
    /// Records the animal on the card as found, starts the success sequence, and raises the
    /// difficulty, capped at the last layout index, 8.
    /// </summary>
    void CorrectAnswer()
    {
        // Montar el elemento en la Card
        ChallengeController.instance.SetOptionInCard(currentOption.modelId, true, currentOption.acchievementId);

        StartCoroutine(AnimateCorrectAnswer());

        if (difficult < optionsByDifficult.Length - 1)
        {
            difficult++;
        }
    }

    /// <summary>
    /// Plays the success sound and fills the level bar, then after 1 s plays a congratulation,
    /// turns off the preview camera state, spawns the animal and shrinks the buttons. After another
    /// second the Next button fades in.
    /// </summary>
    IEnumerator AnimateCorrectAnswer()
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        yield return new WaitForSeconds(1f);

        // El compañero te felicita
        PlayCongratsSound();

        cameraAnimator.SetBool("preview_nature", false);
        // Animar el personaje
        CreateAnimal();

        ScaleDownButtons();



        yield return new WaitForSeconds(1f);
        ShowNextButton();
    }

    /// <summary>
    /// Spawns the answer's model as a child of the current habitat, using the entry's local scale,
    /// position and Euler rotation, and makes it grow from zero over 0.5 s. The animation index
    /// depends on the model: 1 for dolphin and penguin, 2 for lion and zebra, and 0 for the others.
    /// Its call sound is loaded as "_Sounds/" plus the model id.
    /// </summary>
    private void CreateAnimal()
    {
        string id = currentOption.modelId;
        GameObject animal = CreateExperience(id, vfs, currentEcosystem.transform, true);
        Transform animalTransform = animal.transform;
        animalTransform.localScale = currentOption.scale;
        animalTransform.localPosition = currentOption.position;
        animalTransform.localRotation = Quaternion.Euler(currentOption.rotation);

        AnimateScaleUpDown aScUpDown = animal.AddComponent<AnimateScaleUpDown>();
        aScUpDown.fromZero = true;
        aScUpDown.secondsToOrigin = 0.5f;
        aScUpDown.goToOrigin = true;

        switch (id)
        {
            case "dolphin":
            case "penguin":
                AnimateExperience(animal, 1, true);
                break;
            case "lion":
            case "zebra":
                AnimateExperience(animal, 2, true);
                break;
            default:
                AnimateExperience(animal, 0, true);
                break;
        }
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("_Sounds/" + id));

    }

    private void ShowNextButton()
    {
        nextButtonFading.FadeInGroup();
    }

    /// <summary>
    /// Records the current animal on the card with false and plays the wrong-answer sound. The
    /// buttons stay active, so the player can try again.
    /// </summary>
    void WrongAnswer()
    {
        // Ignorar la opción en la Card
        ChallengeController.instance.SetOptionInCard(currentOption.modelId, false, currentOption.acchievementId);

        StartCoroutine(AnimateWrongAnswer());
    }

    IEnumerator AnimateWrongAnswer()
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        yield return null;
    }

    /// <summary>
    /// Destroys the previous question's button objects. The list itself is replaced when
    /// CreateButtonOptions runs next.
    /// </summary>
    private void CleanButtons()
    {
        if (inGameButtons != null)
        {
            for (int i = 0; i < inGameButtons.Count; i++)
            {
                Destroy(inGameButtons[i].gameObject);
            }
        }
    }

    private void ScaleDownButtons()
    {
        for (int i = 0; i < inGameButtons.Count; i++)
        {
            inGameButtons[i].ScaleDown();
        }
    }


    #region POST EFFECTS

    private void ShowFog(float fogHeight)
    {
        StartCoroutine(ShowFogEffect(fogHeight));
    }
    private IEnumerator ShowFogEffect(float fogHeight)
    {
        yield return new WaitForSeconds(3f);
        float interpolator = 0f;

        float timming = 1.5f;

        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / timming;
            yield return null;
        }
    }

    private void SetDepthOfField(float aperture)
    {
        StartCoroutine(SetDepthOfFieldEffect(aperture));
    }
    /// <summary>
    /// Moves the aperture from its current value to the target over 1 s, reading the starting value
    /// once so the lerp has a fixed start point.
    /// </summary>
    private IEnumerator SetDepthOfFieldEffect(float aperture)
    {
        float interpolator = 0f;
        float timming = 1f;
        float currentAperture = depthOfField.aperture;

        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / timming;
            depthOfField.aperture = Mathf.Lerp(currentAperture, aperture, interpolator);
            yield return null;
        }
    }

    private void RemoveFog()
    {
        StartCoroutine(RemoveFogEffect());
    }
    private IEnumerator RemoveFogEffect()
    {
        float interpolator = 0f;
        float timming = 0.5f;

        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / timming;
            yield return null;
        }
    }
    #endregion

    /// <summary>
    /// Plays a random congratulation clip from the controller as a one-shot on aEnv, on top of any
    /// other sound.
    /// </summary>
    private void PlayCongratsSound()
    {
        AudioClip opt = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        aEnv.PlayOneShot(opt);
    }
}
