/*
 * Runs a pet-feeding activity in two variants, one with dogs and one with cats, chosen by the
 * slug. Start builds asset lookups from either asset bundles or local folders, sizes the UI from
 * the canvas width, and shows an intro screen whose buttons play companion text and voice. The
 * Continue button starts the activity: a random pet is spawned, then three food rounds run, then a
 * feeding scene runs in which a final correct touch ends the challenge. The shared counters
 * foodLv, foodIndex and foodBadIndex carry progress between the coroutines and the public touch
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_VIS_NAT_Feed_Pet_1 : Challenge {

    /// <summary>
    /// Background images of the intro buttons, kept so OnIntroductoryButton can recolour them by
    /// GameObject name.
    /// </summary>
    private List<Image> buttonsGridImagesBase = new List<Image>();

	#region Declarations
	/// <summary>
	/// Set in Awake to the most recently awakened component.
	/// </summary>
	public static Challenge_VIS_NAT_Feed_Pet_1 instance;
    /// <summary>
    /// Activity code passed to SetOptionInCard; it stays empty until Start sets it from the slug.
    /// </summary>
    private string UNAME_AC = "";
    /// <summary>
    /// Lower-cased before use, so every food answer is recorded under the same option key.
    /// </summary>
    private string UNIQUE_OPTION = "UNIQUE_OPTION";

    [Header("Challenge_VIS_NAT_Feed_Pet_1")]
	public ActivitySlug slug;
	public enum ActivitySlug
	{
		VIS_NAT_Feed_Pet_1,
		VIS_NAT_Feed_Pet_2,
	}

    #region Introductory
    [Header("Introductory")]
	public Color32 highliteColorOption;
	public CanvasGroup cgIntroductory;
    public Camera cameraCompanion;
    public GameObject buttonPrefab;
    public GridLayoutGroup gridContainerButtons;

    public RectTransform companionImage;
    public RectTransform buttonContinue;

    public RawImage companionRenderImage;
    /// <summary>
    /// Keys for the intro buttons; each key names the button's GameObject and its "icon_" sprite,
    /// and "intro_" plus the key is the companion text and audio id.
    /// </summary>
    private string[] gridButtons;
    #endregion

    #region Activity
    [Header("Activity")]
    public CanvasGroup cgActivity;
    public Transform container3d;
    public Transform containerFoods;
    public GridLayoutGroup gridContainerOptions;
    public GameObject optionCardPrefab;
    public Text optionText;

    public UIParticleSystemFX uiParticles;

    public RectTransform m_cursor;

    /// <summary>
    /// Candidate pets for the current slug; one is picked at random in StartGame, and its size
    /// later sets the scale limit.
    /// </summary>
    private Pet[] pets;
	private Pet currentPet;

    /// <summary>
    /// Good and bad food pools, shuffled once in Start and then read in turn through wrapping
    /// indices, so every run shows a different order.
    /// </summary>
    private Food[] foods;
    private Food[] foodsBad;

    public GameObject shadow;
    #endregion

    public PetRealistic obj3dPet;

    public Feed_Pet_World m_feedPetWorld;

    /// <summary>
    /// Set back to true when the feeding scene starts and cleared after the first three-second
    /// eating loop in StartPetGame.
    /// </summary>
    public bool
        blockInteraction = true;

	#endregion

	#region Setup
	private VFS vfs;
    private VFS soundsVfs;

	private ProceduralImageGroup pig;
    private AudioPlayer m_audioPlayer;

    #region GameScene
    private float blockSize;
	#endregion

    #region Activity
    private int handHint;
	#endregion

    #region AboutThisPet
    /// <summary>
    /// Round counter: 0 before the game, 1 to 3 during the food rounds, and 4 or more once the
    /// feeding scene has started.
    /// </summary>
    private int foodLv;
    /// <summary>
    /// Read positions in foods and foodsBad; they wrap to 0 after the last element, so a short pool
    /// repeats.
    /// </summary>
    private int foodIndex;
    private int foodBadIndex;
	#endregion
	#endregion

	/// <summary>
	/// Caches the ProceduralImageGroup and AudioPlayer on this object so Start and the touch
	/// handlers can use them.
	/// </summary>
	private void Awake()
	{
		instance = this;

		pig = GetComponent<ProceduralImageGroup>();
        m_audioPlayer = GetComponent<AudioPlayer>();
    }

	/// <summary>
	/// Runs as a coroutine: both panels start hidden, setup completes in the same frame, and then
	/// the intro panel is shown. After 0.1 seconds the companion's intro text and voice play and
	/// the "hello" trigger fires.
	/// </summary>
	private IEnumerator Start ()
	{
        SetCanvasGroupState(cgIntroductory, false);
        SetCanvasGroupState(cgActivity, false);

        Challenge.complexity = Challenge.TypeComplexity.Moderate;

		vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, names are resolved under bundle roots and the
        // upper-cased language folder; without one, they resolve under local AssetBundle folders.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Foods/");
            vfs.AddLocation("AssetBundle/Realistic/");
            vfs.AddLocation("AssetBundle/Icons/Outline/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Feed_Pet_1/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Feed_Pet_1/textures/");

            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Feed_Pet_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Feed_Pet_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Feed_Pet_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // The second audio source holds the pouring clip that PlayPourFood and StopPourFood
        // control.
        sounds[1].clip = soundsVfs.Get<AudioClip>("effect_pouring_food");

        // The slug picks the activity code, the pet list and the good-food list; the bad-food list
        // is the same in both variants.
        switch (slug)
        {
            case ActivitySlug.VIS_NAT_Feed_Pet_1:

                UNAME_AC = "UAC_CIDAM1";

                gridButtons = new string[]{"feed_pet", "food_amount", "food_banned"  };

                pets = new Pet[]
                {
                    new Pet("dog_collie", Pet.PetSize.Medium),
                    new Pet("dog_corgi", Pet.PetSize.Small),
                    new Pet("dog_dalmatian", Pet.PetSize.Large),
                    new Pet("dog_g_retriever", Pet.PetSize.Large),
                    new Pet("dog_husky", Pet.PetSize.Medium),
                    new Pet("dog_jr_terrier",Pet.PetSize.Small),
                    new Pet("dog_labrador",Pet.PetSize.Large),
                    new Pet("dog_pug",Pet.PetSize.Small),
                    new Pet("dog_shepherd", Pet.PetSize.Large),
                    new Pet("dog_toy_terrier",Pet.PetSize.Small),
                };

                foods = new Food[]
                {
                    new Food("lettuce", true),
                    new Food("banana",true),
                    new Food("carrot",true),
                     new Food("pear",true)
                };

                foodsBad = new Food[]
                {
                    new Food("cream",false),
                    new Food("oil",false),
                    new Food("vanilla",false),
                    new Food("walnut_s",false),
                    new Food("bean_s",false),
                    new Food("bone",false),
                    new Food("broccoli",false),
                    new Food("candy",false),
                    new Food("cassata",false),
                    new Food("chocolate",false),
                    new Food("coffee",false),
                    new Food("cookie",false),
                    new Food("cupcake",false),
                    new Food("donut",false),
                    new Food("flan",false),
                    new Food("honey",false),
                    new Food("ice_cream",false),
                    new Food("juice",false),
                    new Food("mashed_potatoes",false),
                    new Food("pepper",false),
                };
                break;
            case ActivitySlug.VIS_NAT_Feed_Pet_2:
                UNAME_AC = "UAC_CIDAM2";

                gridButtons = new string[] { "feed_pet", "food_amount", "food_banned"};

                pets = new Pet[]
                {
                    new Pet("cat_black", Pet.PetSize.Medium),
                   new Pet("cat_calico",Pet.PetSize.Medium),
                   new Pet("cat_gray",Pet.PetSize.Medium),
                   new Pet("cat_tabby",Pet.PetSize.Medium),
                   new Pet("cat_tabby_orange",Pet.PetSize.Medium),
                   new Pet("cat_tuxedo",Pet.PetSize.Medium),
                   new Pet("cat_white",Pet.PetSize.Medium),
                };

                foods = new Food[]
                {
                    new Food("fish",true),
                    new Food("shrimp",true)
                };

                foodsBad = new Food[]
                {
                    new Food("cream",false),
                    new Food("oil",false),
                    new Food("vanilla",false),
                    new Food("walnut_s",false),
                    new Food("bean_s",false),
                    new Food("bone",false),
                    new Food("broccoli",false),
                    new Food("candy",false),
                    new Food("cassata",false),
                    new Food("chocolate",false),
                    new Food("coffee",false),
                    new Food("cookie",false),
                    new Food("cupcake",false),
                    new Food("donut",false),
                    new Food("flan",false),
                    new Food("honey",false),
                    new Food("ice_cream",false),
                    new Food("juice",false),
                    new Food("mashed_potatoes",false),
                    new Food("pepper",false),
                };
                break;
        }

        MathUtils.Shuffle(foods);
        MathUtils.Shuffle(foodsBad);

        #region Canvas
        // Every UI size scales from one sixth of the canvas width. For a width of 1200 that gives
        // blockSize 200, 240-unit grid cells, a 300x160 continue button and a font size of
        // round(28.57) = 29.
        blockSize = widthCanvas / 6;

        gridContainerButtons.constraintCount = 3;
        gridContainerButtons.cellSize = Vector2.one * blockSize * 1.2f;
        gridContainerButtons.spacing = Vector2.one * blockSize / 5;

        gridContainerOptions.cellSize = Vector2.one * blockSize * 1.2f;
        gridContainerOptions.spacing = Vector2.one * blockSize / 10;

        companionImage.sizeDelta = new Vector2(widthCanvas, widthCanvas);
        UIViewsController.instance.DisplayRenderTexture(cameraCompanion, companionRenderImage);

        buttonContinue.sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 0.8f);
        pig.Set(blockSize / 30, blockSize / 10);

        optionText.fontSize = Mathf.RoundToInt(blockSize / 7);

        m_cursor.sizeDelta = Vector2.one * blockSize;

        // The sprite is set on the prefab before cloning, so each cloned button gets the same base
        // sprite.
        buttonPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("btn_base");

        foreach (string btn in gridButtons) {
            var Instance = Instantiate(buttonPrefab, gridContainerButtons.transform);

            Instance.transform.GetChild(0).GetComponent<Image>().sprite = vfs.Get<Sprite>("icon_" + btn);
            Instance.name = btn;

            // Instance is declared inside the loop, so each listener captures its own button and
            // passes that button's name.
            Instance.GetComponent<Button>().onClick.AddListener(() => {
                OnIntroductoryButton(Instance.name);
            });

            Instance.SetActive(true);

            buttonsGridImagesBase.Add(Instance.GetComponent<Image>());
        }
        #endregion

        buttonContinue.GetComponent<Button>().onClick.AddListener(StartActivity);

        SetCanvasGroupState(cgIntroductory, true);

        yield return new WaitForSeconds(0.1f);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_pet_feed_steps_intro"));  // Limpiar texto, poner la información de texto y mostrarlo
        UIViewsController.instance.companionMsg.ShowMessage(0f);

        AudioClip tempAudio = soundsVfs.Get<AudioClip>("companion_pet_feed_steps_intro");
        companionVoice = new VoiceSeq(tempAudio); //Crear companion voice
        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }
        anim.SetTrigger("hello");
    }

    /// <summary>
    /// Shows the companion text and voice for one intro button and highlights that button. A name
    /// containing "_cat" uses the same key without it, so "feed_pet_cat" loads "intro_feed_pet".
    /// </summary>
    public void OnIntroductoryButton(string btn)
    {
        string key = btn;
        if (key.EndsWith("_cat")) key = key.Replace("_cat", "");

        UIViewsController.instance.companionMsg.HideMessageNow();

        var text = DataController.instance.GetTextActivities("intro_" + key);
        UIViewsController.instance.companionMsg.SetLinesByLeght(text);  // Limpiar texto, poner la información de texto y mostrarlo
        UIViewsController.instance.companionMsg.ShowMessage(0f);

        AudioClip tempAudio = soundsVfs.Get<AudioClip>("intro_" + key);
        companionVoice = new VoiceSeq(tempAudio); //Crear companion voice
        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }

        // Matches by GameObject name: the clicked button gets the highlight colour and all others
        // go back to opaque white.
        foreach (Image i in buttonsGridImagesBase) {
            i.color = i.transform.name == btn ? highliteColorOption : new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Hands control to the challenge controller, swaps the panels, and stops the companion voice.
    /// The speaker is fetched in Start, so Start must have run its intro step before Continue is
    /// clicked.
    /// </summary>
    private void StartActivity()
    {
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        SetCanvasGroupState(cgIntroductory, false);
        SetCanvasGroupState(cgActivity, true);

        if (speaker.audioToSpeak != null) {
            speaker.audioToSpeak.Stop();
        }

        sounds[0].PlayOneShot(Resources.Load<AudioClip>("Sounds/Effects/water_pick"));

        // The game begins after half a second through StartGame.
        StartCoroutine(StartGame(0.5f));
    }

    #region Feed_Pet_1
    /// <summary>
    /// Destroys only active children, so any inactive child stays in the options grid.
    /// </summary>
    private void ClearGame()
	{
		foreach (Transform TmpTransform in gridContainerOptions.transform)
		{
			if (TmpTransform.gameObject.activeInHierarchy)
				Destroy(TmpTransform.gameObject);
		}
	}

    /// <summary>
    /// Does nothing once the controller marks the challenge finished. Otherwise it spawns a random
    /// pet if none is assigned, plays a happy reaction, and moves foodLv from 0 to 1 before the
    /// first food round.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        yield return new WaitForSeconds(startDelay);

        ClearGame();
        if (!ChallengeController.instance.finishChallenge)
        {
            // Only this branch sets currentPet. The pet is turned 180 degrees about Y and centred
            // in container3d, and its collider is disabled.
            if (obj3dPet == null)
            {
                currentPet = pets[UnityEngine.Random.Range(0, pets.Length)];

                GameObject tempObj = Instantiate(vfs.Get<GameObject>(currentPet.name), container3d);
                MathUtils.FixObjectIntoSphere(tempObj, 0.30f);
                tempObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
                tempObj.transform.localPosition = Vector3.zero;

                obj3dPet = tempObj.GetComponent<PetRealistic>();
                obj3dPet.SetColliderEnabled(false);
            }

            UIViewsController.instance.companionMsg.HideMessageNow();

            obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);
            obj3dPet.PlayVoice();

            foodLv++;
            StartCoroutine(StartFoodGame(0.5f));
        }
    }

    private List<Food> currentFoods = new List<Food>();
    /// <summary>
    /// Builds one round of three foods. It instantiates the feed-pet world prefab once and reuses
    /// it, waits for the given delay, replaces the previous foods, and plays the prompt for the
    /// current round.
    /// </summary>
    private IEnumerator StartFoodGame(float delay = 0.5f)
    {
        GameObject g = vfs.Get<GameObject>("feed_pet_world");

        if (g != null && m_feedPetWorld == null) {
            m_feedPetWorld = Instantiate(g).GetComponent<Feed_Pet_World>();
        }

        yield return new WaitForSeconds(delay);

        currentFoods = new List<Food>();

        // Indexed by foodLv - 1: round 1 asks for the right food, round 2 for the food that is not
        // right, and round 3 uses the alternate right-food prompt.
        string[] audioIDS = new string[] { "companion_pet_select_right_food", "companion_pet_select_not_right_food", "companion_pet_select_right_food_alt"};

        // Round 2 shows one bad food and two good ones; rounds 1 and 3 show two bad foods and one
        // good one. For cats, the two-item good pool wraps, so both good foods return in later
        // rounds.
        if (foodLv == 2)
        {
            currentFoods.Add(foodsBad[foodBadIndex]);
            IncreaseFoodBadIndex();

            currentFoods.Add(foods[foodIndex]);
            IncreaseFoodIndex();

            currentFoods.Add(foods[foodIndex]);
            IncreaseFoodIndex();
        }
        else
        {
            currentFoods.Add(foodsBad[foodBadIndex]);
            IncreaseFoodBadIndex();

            currentFoods.Add(foodsBad[foodBadIndex]);
            IncreaseFoodBadIndex();

            currentFoods.Add(foods[foodIndex]);
            IncreaseFoodIndex();
        }

        // Foods from the previous round are destroyed before the new ones are parented, so
        // containerFoods ends with only this round's foods.
        foreach (Transform TmpTransform in containerFoods) {
            if (TmpTransform != null) {
                Destroy(TmpTransform.gameObject);
            }
        }

        // The shuffle sets the display order; the round's makeup was fixed above.
        MathUtils.Shuffle(currentFoods);

        foreach (Food f in currentFoods) {
            GameObject tempO = new GameObject(f.name);
            GameObject tempObj = vfs.Get<GameObject>(f.name);

            if (tempObj != null) {
                GameObject asd = Instantiate(tempObj, tempO.transform);
                asd.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
                tempO.transform.SetParent(containerFoods);

                // Each option gets the food's good flag, inverted in round 2. There the single bad
                // food gets true, matching the "not right food" prompt.
                tempO.AddComponent<Feed_Pet_Food_Option>().Set(foodLv == 2 ? !f.good : f.good);
                MathUtils.FixObjectIntoSphere(asd, 0.05f);

                // The shadow shares the food's holder object and is pinned at world height -0.048
                // with scale 0.06; a food with no prefab gets neither a model nor a shadow.
                var shadowO = Instantiate(shadow);
                shadowO.transform.SetParent(asd.transform.parent);

                var asdasd = shadowO.transform.position;
                asdasd.y = -0.048f;
                shadowO.transform.position = asdasd;
                shadowO.transform.localScale = Vector3.one * 0.06f;
                
                shadowO.SetActive(true);
            }
        }

        // For example, with foodLv 2 this shows "companion_pet_select_not_right_food".
        UIViewsController.instance.companionMsg.ShowMessageByID(audioIDS[(foodLv - 1)], soundsVfs);
    }

    /// <summary>
    /// Advances cyclically: with 20 bad foods, index 19 goes back to 0.
    /// </summary>
    private void IncreaseFoodBadIndex()
    {
        if (foodBadIndex < foodsBad.Length - 1)
        {
            foodBadIndex++;
        }
        else
        {
            foodBadIndex = 0;
        }
    }


    private void IncreaseFoodIndex()
    {
        if(foodIndex < foods.Length - 1)
        {
            foodIndex++;
        }
        else
        {
            foodIndex = 0;
        }
    }


    /// <summary>
    /// Runs three seconds after the third correct round. It clears the foods, enables the
    /// feeding-world elements, walks the pet toward the food for one second, turns it to face the
    /// food, and sets the scale's fill limit from the pet's size.
    /// </summary>
    private IEnumerator StartPetGame() {
        yield return new WaitForSeconds(3f);

        foreach (Transform t in containerFoods) {
            Destroy(t.gameObject);
        }

        UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_lets_give_food_to_pet", soundsVfs);
        blockInteraction = true;

        m_feedPetWorld.EnableElements();

        // While followObject is set, the pet moves toward that target; clearing it stops the walk.
        obj3dPet.followObject = m_feedPetWorld.food.petDestination;

        yield return new WaitForSeconds(1f);
           
        obj3dPet.followObject = null;

        // The target's height is replaced with the pet's own, so LookAt turns the pet only around
        // the vertical axis.
        Vector3 tempDos = m_feedPetWorld.food.transform.position;
        tempDos.y = obj3dPet.transform.position.y;
        obj3dPet.transform.LookAt(tempDos);

        // Maximum fill by size: 0.4 for small, 0.65 for medium and 0.85 for large.
        switch (currentPet.petSize) {
            case Pet.PetSize.Small:
                m_feedPetWorld.scale.maxFillValue = 0.4f;
                break;
            case Pet.PetSize.Medium:
                m_feedPetWorld.scale.maxFillValue = 0.65f;
                break;
            case Pet.PetSize.Large:
                m_feedPetWorld.scale.maxFillValue = 0.85f;
                break;
        }

        // The eating loop repeats every three seconds. It ends only if followObject is non-null
        // when the condition is checked again, for example after FollowBall or WalkAndEatFood sets
        // it.
        while (obj3dPet.followObject == null) {
            obj3dPet.Animate(PetRealistic.PetAnimations.Eat, true);
            obj3dPet.PlayEffect(PetRealistic.PetEffect.Food, true);

            yield return new WaitForSeconds(3f);

            blockInteraction = false;
		}
	}

    /// <summary>
    /// Records a correct answer and plays success audio. In rounds 1 and 3 the touched food moves
    /// to the pet and shrinks to zero over one second; round 2 skips this. foodLv then advances,
    /// which starts the next round after three seconds or, after round 3, the feeding scene.
    /// </summary>
    public void OnTouchCorrectFood(GameObject g) {
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), true, UNAME_AC);
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation(false) });
        
        // Only real feeding rounds animate the food toward the pet; in round 2 the correct pick is
        // the bad food.
        switch (foodLv) {
            case 1:
            case 3:
                LeanTween.move(g, obj3dPet.transform, 1f);
                LeanTween.scale(g, Vector3.zero, 1f);
                break;
        }

        obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
        obj3dPet.PlayVoice();

        foodLv++;

        if (foodLv < 4) {
            StartCoroutine(StartFoodGame(3f));
        } else {
            StartCoroutine(StartPetGame());
		}
    }

    /// <summary>
    /// Records a wrong answer and shows a sad reaction without changing foodLv, so the same foods
    /// stay on screen. Rounds 1 and 3 add a companion hint, and round 2 adds a try-again clip.
    /// </summary>
    public void OnTouchIncorrectFood() {
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), false, UNAME_AC);
        obj3dPet.PlayEffect(PetRealistic.PetEffect.Sad, true);

        switch (foodLv) {
            case 1:
            case 3:
                m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });
                UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_thats_not_a_right_food", soundsVfs);
                break;
            case 2:
                m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain() });
                break;
        }
    }

	/// <summary>
	/// Set once the final correct action is accepted; after that, OnTouchCorrect ignores further
	/// calls.
	/// </summary>
	private bool finished;
	/// <summary>
	/// Code 0 gives success feedback plus a companion message and keeps the game going. Code 1 ends
	/// the game through WalkAndEatFood. Any other code only plays the success effects.
	/// </summary>
	public void OnTouchCorrect (int code)
	{
        if (finished)
        {
            return;
        }

        sounds[0].Stop();
        uiParticles.Play();

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_success", "EN") });

        if (code == 0)
        {
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_feed_success_distraction", soundsVfs, true);
        }

        if (code == 1)
        {
            finished = true;
            StartCoroutine(WalkAndEatFood());
            m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_success", "EN") });
        }
    }

    /// <summary>
    /// Error code 0 repeats the feeding instructions, and error code 1 reminds the player to serve
    /// the right amount; other codes only play the wrong-answer sound.
    /// </summary>
    public void OnTouchIncorrect (int errorCode)
	{
        sounds[0].Stop();
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });

        if (errorCode == 0)
        {
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_feed_intro", soundsVfs, true);
        }

        if (errorCode == 1)
        {
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_remember_serve_right_amount", soundsVfs, true);
        }
    }

    /// <summary>
    /// Walks the pet toward the scale for two seconds, plays eating and voice over two more
    /// seconds, then fills a one-level progress bar, marks the challenge finished, and shows the
    /// level-completed view for timeShowLevelCompleted seconds before finishing.
    /// </summary>
    private IEnumerator WalkAndEatFood()
    {
        obj3dPet.followObject = m_feedPetWorld.scale.petDestination;
        yield return new WaitForSeconds(2f);
        obj3dPet.followObject = null;

        obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
        obj3dPet.Animate(PetRealistic.PetAnimations.Eat, true);

        yield return new WaitForSeconds(1f);

        obj3dPet.PlayVoice();

        yield return new WaitForSeconds(1f);

        UIViewsController.instance.companionMsg.HideMessageNow();

        // A single level, Level(1, 1), at index 0, so one increase fills the bar.
        ChallengeController.instance.leverBar
            .SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 1) }, 0, false);
        ChallengeController.instance.leverBar
            .IncreaseLevelBar();

        ChallengeController.instance.finishChallenge = true;
        ChallengeController.instance.HideUICanvas();
        SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
        yield return new WaitForSeconds(timeShowLevelCompleted);
        FinishLevelCompleted(GetComponent<Canvas>(), 1);
    }

	/// <summary>
	/// Plays on the first audio source, so it replaces any clip already playing there.
	/// </summary>
	public void PlayVoice(string id)
	{
        sounds[0].clip = soundsVfs.Get<AudioClip>(id);
        sounds[0].Play();
	}

	/// <summary>
	/// The isPlaying check stops repeated calls from restarting the pouring clip.
	/// </summary>
	public void PlayPourFood()
	{
        if (!sounds[1].isPlaying)
            sounds[1].Play();
	}
	
    public void StopPourFood()
	{
        sounds[1].Stop();
	}

	public void PlayFoodName(string n)
	{
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(n));
	}

	/// <summary>
	/// With no argument, this clears the target and stops the pet following.
	/// </summary>
	public void FollowBall(Transform ball = null)
	{
		obj3dPet.followObject = ball;
	}

    /// <summary>
    /// Controls visibility, interactivity and raycast blocking together, so a hidden panel neither
    /// shows nor takes input.
    /// </summary>
    public void SetCanvasGroupState(CanvasGroup cg, bool active) {
        cg.alpha = active ? 1 : 0;
        cg.interactable = active;
        cg.blocksRaycasts = active;
    }

    /// <summary>
    /// Names a pet model asset and gives its size; StartPetGame uses the size to set the scale
    /// limit.
    /// </summary>
    public class Pet
    {
        public string name;
        public PetSize petSize;

        public Pet(string n, PetSize ps) {
            name = n;
            petSize = ps;
        }

        public enum PetSize { Small, Medium, Large }
    }

    /// <summary>
    /// Names a food model asset; the good flag decides which list the food belongs in and the flag
    /// its option receives.
    /// </summary>
    [System.Serializable]
    public class Food {
        public string name;
        public bool good;
        public bool used;

        public Food(string n, bool g) {
            name = n;
            good = g;
            used = false;
        }
    }
    #endregion
}
