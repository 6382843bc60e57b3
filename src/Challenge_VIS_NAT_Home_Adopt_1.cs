/*
 * Runs a timed search challenge in which the player walks a 3D city with a joystick camera, finds
 * lost pets placed at shuffled spots, and answers a multiple-choice question for each. Start
 * builds the asset lookup paths, the pet and question data and every UI size, then launches the
 * StartGame coroutine, which spawns the pets and starts the countdown that Update ticks.
 * ShowQuestions, called with a LostPet, sets inQuestion, which pauses the timer, and stores
 * currentLostPet. OnTouchAnswer scores the chosen option, and a correct one leads through
 * OnTouchCorrect to FindNextPet, which either completes the level or returns the player to
 * walking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Challenge_VIS_NAT_Home_Adopt_1 : Challenge {

    /// <summary>
    /// Set in Awake so other components in the scene can reach this challenge through the class.
    /// </summary>
    public static Challenge_VIS_NAT_Home_Adopt_1 instance;

    public enum ActivitySlug
    {
        VIS_NAT_Home_Adopt_1
    };

    [Header("Challenge_VIS_NAT_Home_Adopt_1")]
    public ActivitySlug slug = ActivitySlug.VIS_NAT_Home_Adopt_1;

    /// <summary>
    /// True from ShowQuestions until the walking branch of FindNextPet clears it; while true,
    /// Update does not count down.
    /// </summary>
    public bool inQuestion;

    public VIS_NAT_Home_Adopt_Camera cameraPet;

    public CanvasGroup cgJoy, cgQuestions, cgMap;

    public Transform optionPrefab;
    public Transform optionsContainer;
    public Text questionText;

    public Text petLeftStatusText;
    public Text countDownText;

    public GridLayoutGroup glgQuestions;

    public RectTransform joyRect;

    public RectTransform petLeftStatusIcon;

    public Button btnMap;
    public Button btnTryAgain;

    public RawImage mapRaw;
    public Camera mapCam;
    public GameObject mapIndicatorPetLocation;
    public GameObject mapIndicatorPlayer;

    public Color32 skyNormal;
    public Color32 skyRainy;
    public ParticleSystem weatherRain;

    private ProceduralImageGroup m_proceduralImageGroup;

    public Transform petLocations;
    public Transform playerStartLocations;

    /// <summary>
    /// Holds a single level whose target is petsToFind, handed to the level bar in Start.
    /// </summary>
    NorriRex.Level[] challengeLevels;

    /// <summary>
    /// Counts correct answers; FindNextPet compares it with petsToFind to decide whether the level
    /// is complete.
    /// </summary>
    int petsFound = 0;
    /// <summary>
    /// Also caps how many pets StartGame spawns and sets the countdown to 60 seconds per pet, so 6
    /// pets give 360 seconds.
    /// </summary>
    private int petsToFind = 6;

    /// <summary>
    /// Filled once in Start with 13 entries; each StartGame shuffles it and spawns only the first
    /// petsToFind. While it is still empty, SetCanvasGroup plays no map sound.
    /// </summary>
    List<LostPet> lostPets = new List<LostPet>();

    /// <summary>
    /// vfs resolves prefabs, materials and sprites, and soundsVfs resolves audio clips; both get
    /// their search locations in Start.
    /// </summary>
    private VFS vfs;
    private VFS soundsVfs;
    private AudioPlayer m_audioPlayer;

    #region VARIABLES_FOR_ASPECTRATIO
    /// <summary>
    /// One sixth of the canvas width, the unit from which every UI size in Start is scaled.
    /// </summary>
    float blockSize;
    #endregion

    private int playerPoints = 0;

    /// <summary>
    /// Seconds left in the round, reset by StartGame and decremented by Update.
    /// </summary>
    public float timeRemaining = 0f;
    public bool timerIsRunning = false;
    private LostPet currentLostPet;

    /// <summary>
    /// Supports the two-tap selection in OnTouchAnswer: a tap on an option other than this one only
    /// reads it aloud.
    /// </summary>
    private VIS_NAT_Home_Adopt_Answer lastTouched;

    void Awake()
    {
        instance = this;
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();

        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();

        btnMap.onClick.AddListener(() =>
        {
            // Toggles the map: a hidden group (alpha 0) is shown, and any other alpha hides it.
            SetCanvasGroup(cgMap, (cgMap.alpha == 0 ? true : false));
        });

        btnTryAgain.onClick.AddListener(() =>
        {
            // Restarts the round after a game over, with StartGame's default half-second delay.
            StartCoroutine(StartGame());
        });
    }

    #region INIT

    void Start()
    {

        // The language is fixed before the VFS paths are built, because several of those paths
        // embed its upper-case name, for example "/ES/".
        DataController.lang = DataController.LANGUAGE.ES;

        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, the paths are relative to the bundle contents;
        // otherwise they are built under AssetBundle/Challenges/ plus the slug.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/Textures/");
            vfs.AddLocation("/Materials/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Realistic/");
            vfs.AddLocation("AssetBundle/Icons/Outline/");

            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/Textures/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/Materials/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/Sounds/");
        }

        #region ASPECTRATIO
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // All panels and the map button stay hidden until StartGame finishes its intro messages.
        SetCanvasGroup(cgJoy, false);
        SetCanvasGroup(cgQuestions, false);
        SetCanvasGroup(cgMap, false);

        btnMap.gameObject.SetActive(false);
        UIViewsController.instance.DisplayRenderTexture(mapCam, mapRaw);

        #endregion

        #region CHALLENGE_LEVELS
        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level( 1, petsToFind )
        };
        #endregion

        #region PREPARE_DATA_PETS

        // Each entry gives species, idle animation, effect, weather and three options (id, icon,
        // points, isSpecial), plus an optional title key and special prop. An option worth 0
        // points is wrong, and any positive value is correct.
        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Fear, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("bad_1", "cat", 0, false),
            new LostPetQuestion("good_1", "volunteer", 1, false),
            new LostPetQuestion("good_2", "pet_carrier", 5, true),
        },"companion_home_adopt_pet_message_found_cat"));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.Fear, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("bad_2", "dog_tree", 0, false),
            new LostPetQuestion("good_3", "care", 1, false),
            new LostPetQuestion("good_4", "doctor", 1, false),
        }));

        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Lick, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("bad_3", "pets_hospital", 0, false),
            new LostPetQuestion("good_5", "adult_help", 1, false),
            new LostPetQuestion("good_6", "doctor", 1, false),
        },"companion_home_adopt_pet_message_found_cat"));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.Sleep, PetRealistic.PetEffect.Dirt, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("bad_4", "dog_tree", 0, false),
            new LostPetQuestion("good_7", "collar", 1, false),
            new LostPetQuestion("bad_5", "food_candy", 0, false),
        },"companion_home_adopt_pet_message_found_dog"));

        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Fear, PetRealistic.PetEffect.Dirt, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("bad_6", "cat_paw_up", 0, false),
            new LostPetQuestion("good_8", "care_cat", 1, false),
            new LostPetQuestion("good_9", "checklist", 1, false),
        }));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.Sleep, PetRealistic.PetEffect.Dirt, LostPetWeather.Rainy, new LostPetQuestion[] {
            new LostPetQuestion("good_10", "hands_care", 2, false),
            new LostPetQuestion("good_11", "care", 1, false),
            new LostPetQuestion("good_12", "collar", 1, false),
        },"companion_home_adopt_pet_message_found_dog"));

        // Passing an empty title makes the constructor fall back to the default title key, so that
        // the "trash" prop can be set.
        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Fear, PetRealistic.PetEffect.Dirt, LostPetWeather.Rainy, new LostPetQuestion[] {
            new LostPetQuestion("good_13", "care_cat", 2, false),
            new LostPetQuestion("good_14", "cleaning", 1, false),
            new LostPetQuestion("bad_7", "food", 0, false),
        },"","trash"));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.Sit, PetRealistic.PetEffect.Dirt, LostPetWeather.Rainy, new LostPetQuestion[] {
            new LostPetQuestion("good_15", "wanted", 1, false),
            new LostPetQuestion("good_14", "cleaning", 1, false),
            new LostPetQuestion("good_16", "volunteer", 1, false),
        },"companion_home_adopt_pet_message_found_dog"));

        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Jump, PetRealistic.PetEffect.None, LostPetWeather.Rainy, new LostPetQuestion[] {
            new LostPetQuestion("good_17", "checklist", 1, false),
            new LostPetQuestion("good_14", "cleaning", 5, true),
            new LostPetQuestion("bad_8", "cat_paw_up", 0, false),
        },"companion_home_adopt_pet_message_found_cat"));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.Sit, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("good_18", "food_water", 1, false),
            new LostPetQuestion("bad_9", "hamburger", 0, false),
            new LostPetQuestion("good_19", "volunteer", 1, false),
        },"companion_home_adopt_pet_message_found_dog"));

        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.Fear, PetRealistic.PetEffect.None, LostPetWeather.Rainy, new LostPetQuestion[] {
            new LostPetQuestion("good_17", "checklist", 1, false),
            new LostPetQuestion("good_14", "cleaning", 5, true),
            new LostPetQuestion("bad_8", "cat_paw_up", 0, false),
        },"companion_home_adopt_pet_message_found_cat"));

        lostPets.Add(new LostPet("dog", PetRealistic.PetAnimations.None, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("good_20", "doctor", 2, true),
            new LostPetQuestion("good_21", "food_dog", 1, false),
            new LostPetQuestion("good_22", "checklist", 1, false),
        },"","thin"));

        lostPets.Add(new LostPet("cat", PetRealistic.PetAnimations.None, PetRealistic.PetEffect.None, LostPetWeather.Sunny, new LostPetQuestion[] {
            new LostPetQuestion("good_23", "heart_paw", 5, true),
            new LostPetQuestion("good_24", "hands_care", 1, false),
            new LostPetQuestion("bad_10", "cat_paw_up", 0, false),
        },"companion_home_adopt_pet_message_found_cat","thin"));

        #endregion

        #region RESOLUTION

        // Example: a canvas 1080 wide gives blockSize 180, so the joystick is 270, its knob 90,
        // its radius 90, the option cells 216 with 22.5 spacing, and the question font 36.
        blockSize = widthCanvas / 6;

        joyRect.sizeDelta = Vector2.one * blockSize * 1.5f;

        joyRect.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 0.5f;

        cameraPet.joystick.maxMovRadius = blockSize * 0.5f;

        glgQuestions.cellSize = Vector2.one * blockSize * 1.2f;
        glgQuestions.spacing = Vector2.one * blockSize / 8;

        questionText.fontSize = Mathf.RoundToInt(blockSize / 5);

        btnMap.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize;

        cgMap.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 4;

        m_proceduralImageGroup.Set(blockSize / 30, blockSize / 10);

        petLeftStatusIcon.sizeDelta = Vector2.one * blockSize;
        petLeftStatusText.fontSize = Mathf.RoundToInt(blockSize / 3);

        countDownText.fontSize = Mathf.RoundToInt(blockSize / 2);

        btnTryAgain.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 2, blockSize);
        btnTryAgain.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 4);

        #endregion

        #region PLAYER_SOUND_STEPS
        // sounds[3] is reserved for looping footsteps. Elsewhere sounds[0] plays voice and
        // feedback, sounds[1] plays rain and the map one-shots, and sounds[2] plays the sad music.
        sounds[3].clip = soundsVfs.Get<AudioClip>("steps");
        sounds[3].loop = true;
        #endregion

        #region PREPARE_SCENE
        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        aEnv.loop = true;
        aEnv.volume = 0.2f;
        aEnv.Play();

        Instantiate(vfs.Get<GameObject>("City"));

        // Random.Range with integers excludes its upper bound, so any child of
        // playerStartLocations can be picked.
        Transform startingPoint = playerStartLocations.GetChild(Random.Range(0, playerStartLocations.childCount));
        camera3D.transform.position = startingPoint.position;
        camera3D.transform.rotation = startingPoint.rotation;

        cameraPet.SetRotation();

        btnTryAgain.gameObject.SetActive(false);
        #endregion

        #region MATERIALS

        weatherRain.GetComponent<ParticleSystemRenderer>().material = vfs.Get<Material>("weatherRain");
        mapIndicatorPlayer.GetComponent<MeshRenderer>().material = vfs.Get<Material>("mapIcon");

        mapIndicatorPetLocation.GetComponent<MeshRenderer>().material = vfs.Get<Material>("mapIconPet");

        #endregion

        ChallengeController.instance.challengeInitiated = true;

        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        StartCoroutine(StartGame());

    }

    void Update()
    {

        // Refreshed every frame, so the pets-found count updates as soon as petsFound changes.
        petLeftStatusText.text = petsFound + "/" + petsToFind;

        // Reaching zero sets timerIsRunning to false, so OnGameOver fires only once per round.
        if (timerIsRunning && !inQuestion)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayCountDown(timeRemaining);
            }
            else
            {
                timeRemaining = 0;
                timerIsRunning = false;
                OnGameOver();
            }
        }
    }

    private void DisplayCountDown(float timeRemaining)
    {
        // Adding one second makes the display round up: 59.3 seconds left shows "01:00". The
        // colour test uses the real value, so red starts below 60 actual seconds.
        float displayTime = timeRemaining + 1;

        float minutes = Mathf.FloorToInt(displayTime / 60);
        float seconds = Mathf.FloorToInt(displayTime % 60);

        countDownText.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        if (timeRemaining < 60)
        {
            countDownText.color = Color.red;
        }
        else
        {
            countDownText.color = Color.white;
        }
    }

    #endregion

    private void ClearGame()
    {
        currentLostPet = null;
        // Only active children are destroyed, so inactive children of the options container remain
        // in place.
        foreach (Transform t in optionsContainer)
        {
            if (t.gameObject.activeInHierarchy) GameObject.Destroy(t.gameObject);
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // Resets the score, counters and timer so Try Again starts a fresh round.
        petsFound = 0;
        playerPoints = 0;
        timerIsRunning = false;

        btnTryAgain.gameObject.SetActive(false);

        //clears playzone
        foreach (Transform petLocation in petLocations)
        {
            // Removes last round's pets together with their map icons and any trash props parented
            // to the locations.
            for (int i = petLocation.childCount - 1; i >= 0; i--)
            {
                Destroy(petLocation.GetChild(i).gameObject);
            }
        }

        //sets countDown
        timeRemaining = petsToFind * 60;
        // Passing one second less cancels DisplayCountDown's extra second, so the first frame
        // shows exactly 06:00 for 360 seconds.
        DisplayCountDown(timeRemaining - 1);

        // shuffle locations and pets
        List<Transform> shufflePetsLocation = new List<Transform>();

        foreach (Transform pl in petLocations)
        {
            shufflePetsLocation.Add(pl);
        }

        // Both lists are shuffled every round, so pets and spots pair differently each time;
        // petLocations needs at least petsToFind children for the indexing below.
        MathUtils.Shuffle(shufflePetsLocation);

        MathUtils.Shuffle(lostPets);

        // LOADS PETS
        int locationsCounter = 0;

        foreach (LostPet pet in lostPets)
        {

            Transform petLocation = shufflePetsLocation[locationsCounter];
            // pet.name holds the breed chosen in the LostPet constructor and doubles as the prefab
            // name.
            PetRealistic petInScene = Instantiate(vfs.Get<GameObject>(pet.name), petLocation).GetComponent<PetRealistic>();

            petInScene.canTouch = false;

            // The map marker is parented to the pet one unit above it, so it moves with the pet
            // and disappears when the pet is hidden.
            GameObject mapIconPet = Instantiate(mapIndicatorPetLocation, petInScene.transform);
            mapIconPet.transform.localPosition = new Vector3(0, 1, 0);
            mapIconPet.SetActive(true);

            petInScene.transform.localPosition = Vector3.zero;
            petInScene.transform.LookAt(new Vector3(0, petInScene.transform.localRotation.y, 0));

            pet.petRealistic = petInScene;

            pet.petRealistic.Animate(pet.animation);
            petInScene.PlayEffect(pet.effect, true, false);

            // Links the scene object back to its LostPet data so the pet can be matched to its
            // questions.
            petInScene.gameObject.AddComponent<VIS_NAT_Home_Adopt_Pet>().lostPet = pet;

            if (pet.specialProp == "trash")
            {
                GameObject tr = Instantiate(vfs.Get<GameObject>("trash"), petLocation);
                tr.transform.localPosition = Vector3.zero;

                //pet is hidden inside the trash
                petInScene.transform.localPosition = new Vector3(0, 0.853f, 0);
            }
            else if (pet.specialProp == "thin")
            {
                // A "thin" pet gets the Tick effect on top of its listed effect.
                petInScene.PlayEffect(PetRealistic.PetEffect.Tick, false, false);
            }

            locationsCounter++;

            // Stops after petsToFind pets, so with 13 entries and 6 to find, 7 are not spawned
            // this round.
            if (locationsCounter == petsToFind) break;
        }

        // Each wait lasts as long as the value ShowMessageByID returns, so the joystick appears
        // after the first message and the timer starts after the second.
        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_home_adopt_intro_you_have_a_mission", soundsVfs, true));

            SetCanvasGroup(cgJoy, true);

            cameraPet.canWalk = true;
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_home_adopt_move_with_joystick", soundsVfs, true)); //MISION -> STARTS GAME
        }

        btnMap.gameObject.SetActive(true);
        timerIsRunning = true;
    }

    public bool IsTooFarFromPet(Transform t)
    {
        // More than 7 world units between the camera and the target shows the too-far message and
        // returns true.
        float distance3DPetToCamera = Vector3.Distance(camera3D.transform.position, t.position);
        if (distance3DPetToCamera > 7)
        {
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_home_adopt_pet_is_too_far", soundsVfs, true); // INFO -> SHOWS WHEN PLAYER IS NOT CLOSE ENOUGH TO THE PET.
            return true;
        }

        return false;
    }

    public void PlayWalkSound()
    {
        // The isPlaying check keeps repeated calls from restarting the footstep loop.
        if (!sounds[3].isPlaying) sounds[3].Play();
    }

    public void StopWalkSound()
    {
        if (sounds[3].isPlaying) sounds[3].Stop();
    }

    //SHOWS QUESTIONS FOR REUNITED PET
    public void ShowQuestions(LostPet lostPet)
    {
        // Setting inQuestion here freezes the countdown while the player reads and answers.
        inQuestion = true;
        currentLostPet = lostPet;

        btnMap.gameObject.SetActive(false);
        SetCanvasGroup(cgMap, false);

        //SFX
        if (lostPet.weather == LostPetWeather.Rainy)
        {
            aEnv.Stop();
            sounds[2].clip = soundsVfs.Get<AudioClip>("sad");
            sounds[2].loop = true;
            sounds[2].Play();

            weatherRain.Play();

            sounds[1].clip = soundsVfs.Get<AudioClip>("rain1");
            sounds[1].loop = true;
            sounds[1].Play();

            camera3D.GetComponent<Camera>().backgroundColor = skyRainy;
        }

        lostPet.petRealistic.PlayEffect(PetRealistic.PetEffect.Sad, false, true);
        cameraPet.canWalk = false;
        cameraPet.Look(lostPet.petRealistic.transform);

        cameraPet.ZoomIn(); // ZOOMS IN 3D CAMERA
        lostPet.petRealistic.PlayVoice(1, true);

        questionText.text = DataController.instance.GetTextActivities(lostPet.title) + System.Environment.NewLine + System.Environment.NewLine + DataController.instance.GetTextActivities("companion_home_adopt_select_best_option");
        // The returned length is the total time of both clips, which EnableOptions waits out
        // before the options accept taps.
        float seqLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2] { soundsVfs.Get<AudioClip>(lostPet.title), soundsVfs.Get<AudioClip>("companion_home_adopt_select_best_option") });
        // Shuffles the question array in place, so the new order persists in the LostPet for later
        // rounds.
        MathUtils.Shuffle(lostPet.questions);

        foreach (LostPetQuestion q in lostPet.questions)
        {
            // One option button is created per question; ClearGame removes them once the pet is
            // reunited.
            VIS_NAT_Home_Adopt_Answer answer = Instantiate(optionPrefab, optionsContainer).GetComponent<VIS_NAT_Home_Adopt_Answer>();
            answer.Set(q, blockSize, vfs.Get<Sprite>("icon_outline_" + q.icon),q.isSpecial);
            answer.gameObject.SetActive(true);
        }

        SetCanvasGroup(cgJoy, false);
        SetCanvasGroup(cgQuestions, true);

        cgQuestions.interactable = false;
        StartCoroutine(EnableOptions(seqLength)); //5. ENABLES BUTTONS AFTER INSTRUCTIONS
    }

    IEnumerator EnableOptions(float t)
    {
        yield return new WaitForSeconds(t);
        cgQuestions.interactable = true;
    }

    //CHECKS IF THE ANSWER IS RIGHT
    public void OnTouchAnswer(VIS_NAT_Home_Adopt_Answer a)
    {
        // 1. PLAYER FIRST CLICK READS THE OPTION
        if (a != lastTouched)
        {
            // The first tap on a new option only reads it aloud and records it; a second tap on
            // the same option is needed to choose it.
            lastTouched = a;
            sounds[0].clip = soundsVfs.Get<AudioClip>("companion_home_adopt_" + a.lostPetQuestion.id);
            sounds[0].Play();
            return;
        }

        // 2. IF PLAYER CLICKS AGAIN, PLAYER SELECTS THE OPTION

        // IF OPTION SELECTED HAS A SOUND PLAYING RETURNS
        if (sounds[0].isPlaying) return;

        // IF OPTION HAS 0 POINTS IT IS AN INCORRECT ANSWER
        if (a.lostPetQuestion.points == 0)
        {
            // After a wrong answer the options stay interactable and lastTouched stays set, so the
            // player can try again directly.
            OnTouchIncorrect();
            return;
        }

        // IF OPTION IS NOT INCORRECT THEN BLOCK QUESTIONS FROM ANSWERED AGAIN
        cgQuestions.interactable = false;

        // PLAYER GETS POINTS
        playerPoints += a.lostPetQuestion.points;
        a.Complete();

        // 4. FEEDBACK FOR CORRECT ANSWER
        currentLostPet.petRealistic.PlayEffect(PetRealistic.PetEffect.Love, true, true);
        currentLostPet.petRealistic.PlayVoice(1, false);
        Vector3 targetPosition = camera3D.transform.position;
        targetPosition.y = currentLostPet.petRealistic.transform.position.y; // we don't want to "look at" the camera's Y axis, this will make the object to rotate in a weird way.
        currentLostPet.petRealistic.transform.LookAt(targetPosition);

        camera3D.GetComponent<Camera>().backgroundColor = skyNormal;
        weatherRain.Stop();
        sounds[1].Stop();
        sounds[2].Stop();
        aEnv.Play();

        petsFound++; // THIS PET IS MARKED AS REUNIITED

        // Must run after petsFound++, since FindNextPet reads the updated count to decide whether
        // the level is complete.
        OnTouchCorrect(); // 6. STARTS TIMMER AND ENABLES BUTTONS TO NEXT ROUND

    }

    // 5. AFTER CORRECT SOUND IS PLAYED STARTS A TIMMER
    IEnumerator FindNextPet()
    {

        // The three-second wait gives the success and congratulation sequence time to play.
        yield return new WaitForSeconds(3);

        if (petsFound == petsToFind)
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            ChallengeController.instance.finishChallenge = true;

            ChallengeController.instance.HideUICanvas();

            // The last pet completes the single level (level 1), and the completed screen is shown
            // for Challenge.timeShowLevelCompleted seconds.
            SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), 1);

        }
        else
        {

            cameraPet.ZoomOut();

            SetCanvasGroup(cgJoy, true);
            SetCanvasGroup(cgQuestions, false);

            yield return new WaitForSeconds(1);

            // ANIMATE PET GOES WITH CAMERA. EFFECT
            cameraPet.canWalk = true;

            // The pet follows the camera for a few seconds before it is hidden, showing that it
            // goes home with the player.
            currentLostPet.petRealistic.followObject = camera3D.transform;
            currentLostPet.petRealistic.PlayEffect(PetRealistic.PetEffect.Happy, true, true);

            yield return new WaitForSeconds(2);

            currentLostPet.petRealistic.PlayVoice(1, false);

            yield return new WaitForSeconds(1.5f);

            currentLostPet.petRealistic.gameObject.SetActive(false);

            // ClearGame comes after the last use of currentLostPet because it sets that field to
            // null.
            ClearGame();

            btnMap.gameObject.SetActive(true);

            // Clearing inQuestion last lets Update resume the countdown only once the player can
            // walk again.
            inQuestion = false;
        }

    }

    #region FEEDBACK_ANSWERS

    public void OnTouchCorrect()
    {
        // Plays the success clip and then a random congratulation on sounds[0], which also blocks
        // option taps in OnTouchAnswer until they end.
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() });
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(FindNextPet());

    }

    public void OnTouchIncorrect()
    {
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() });
    }

    /// <summary>
    /// Reached only from Update when time runs out. Disabling walking and stopping the footsteps
    /// leaves Try Again as the only action.
    /// </summary>
    public void OnGameOver()
    {

        SetCanvasGroup(cgJoy, false);
        SetCanvasGroup(cgMap, false);

        cameraPet.canWalk = false;
        StopWalkSound();

        UIViewsController.instance.companionMsg.ShowMessageByID("companion_oh_no_times_up_try_again", soundsVfs, true);
        btnTryAgain.gameObject.SetActive(true);
    }
    #endregion


    #region UITOOLS

    private void SetCanvasGroup(CanvasGroup cg, bool visible)
    {
        // Alpha, interactable and blocksRaycasts change together, so a hidden group neither shows
        // nor catches taps.
        cg.alpha = visible ? 1 : 0;
        cg.interactable = visible;
        cg.blocksRaycasts = visible;

        // The map one-shot plays on every call for cgMap once pet data exists, including hide
        // calls from ShowQuestions and OnGameOver when the map is already hidden.
        if (cgMap == cg && lostPets.Count > 0)
        {
            if (visible)
            {
                sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("closemap"));
            }
            else
            {
                sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("openmap"));
            }
        }
    }
    #endregion

    public class LostPet
    {
        public string name;
        public PetRealistic.PetAnimations animation;
        public PetRealistic.PetEffect effect;
        public LostPetWeather weather;
        public string specialProp;
        public string title;
        public LostPetQuestion[] questions;
        public PetRealistic petRealistic;
        public LostPet(string n, PetRealistic.PetAnimations a, PetRealistic.PetEffect fx, LostPetWeather w, LostPetQuestion[] q, string overrideDefaultTitle = "", string prop = "")
        {

            // n picks the breed list, and a random breed from it becomes the prefab name; any
            // value other than "cat" or "dog" leaves the array empty, and the indexing below
            // throws.
            string[] catBreeds = new string[7]{
                "cat_black",
                "cat_calico",
                "cat_gray",
                "cat_tabby",
                "cat_tabby_orange",
                "cat_tuxedo",
                "cat_white"
            };

            string[] dogBreeds = new string[10]{
                "dog_toy_terrier",
                "dog_shepherd",
                "dog_labrador",
                "dog_jr_terrier",
                "dog_husky",
                "dog_g_retriever",
                "dog_dalmatian",
                "dog_corgi",
                "dog_collie",
                "dog_akita"
            };

            string[] breeds = new string[0];

            switch (n)
            {
                case "cat":
                    breeds = catBreeds;
                    break;
                case "dog":
                    breeds = dogBreeds;
                    break;
            }

            name = breeds[UnityEngine.Random.Range(0, breeds.Length)];
            specialProp = prop;
            effect = fx;
            weather = w;
            animation = a;
            questions = q;

            // A null or empty override falls back to the generic found-pet title key, which also
            // names the question's audio clip.
            if (!string.IsNullOrEmpty(overrideDefaultTitle))
            {
                title = overrideDefaultTitle;
            }
            else
            {
                title = "companion_home_adopt_pet_message_found_pet"; ;
            }
        }
    }

    public class LostPetQuestion
    {
        /// <summary>
        /// id forms the key of the option's read-aloud clip, and icon the sprite name after
        /// "icon_outline_"; a points value of 0 marks a wrong answer.
        /// </summary>
        public string id;
        public string icon;
        public int points;
        public bool isSpecial;
        public LostPetQuestion(string i, string ic, int p, bool s = false)
        {
            id = i;
            icon = ic;
            points = p;
            isSpecial = s;
        }
    }

    /// <summary>
    /// Rainy makes ShowQuestions start rain, sad music and the rainy sky until the pet is answered
    /// correctly.
    /// </summary>
    public enum LostPetWeather
    {
        Sunny,
        Rainy
    }
}
