/*
 * Runs a two-level kitchen game in which the child taps ingredients laid out on a plate and picks
 * the ones listed in words, with fillWords mixed in as wrong choices. Level 0 is the salad and
 * level 1 the dessert. KitchenFoodDrag2 calls back into the shared instance: a first tap names the
 * food, and a second tap sends it to OptionGood or OptionBad. A right choice is parked in
 * foodReady, and FixedUpdate finishes it once the camera ray hits the companion layer. ShowCorrect
 * then either unblocks input or runs ShowProgression, which clears the scene and restarts
 * StartGame for the next level. blockInteraction and lastWord gate every tap in between.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;


/// <summary>
/// Esta actividad se compone de dos escenas. En la primera se seleccionan los ingredientes para la ensalada y en la segunda
/// los ingredientes para el postre. A medida que se colocan ingredientes, refuerzan y aprenden la sílabas y su pronunciación.
/// </summary>
public class Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1 : Challenge
{
    [Header("====GAME===")]
    string UNAME_AC = "UAC_KWD1";


    /// <summary>
    /// Correct ingredients for both levels, told apart by SylWord.level (1 for the salad, 2 for the
    /// dessert). CheckFood searches this list to decide rightOption.
    /// </summary>
    List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Distractor ingredients shown next to the correct ones. They are never in words, so CheckFood
    /// returns false for them.
    /// </summary>
    List<SylWord> fillWords = new List<SylWord>();
    /// <summary>
    /// Layers the forward camera ray in FixedUpdate tests against; a hit counts as looking at the
    /// companion.
    /// </summary>
    public LayerMask layerMask;
    public SpriteRenderer textBowl;
    public Transform plateFoodContainer;
    public Transform bowl;
    public Transform plate;
    public Transform table;
    public Transform arrow;
    public RectTransform topTextRect;
    public Text topText;
    public MeshRenderer arrowMesh1;
    public MeshRenderer arrowMesh2;
    /// <summary>
    /// Drag components of the foods now on the plate, rebuilt by each StartGame. OptionGood removes
    /// a chosen food so that RestoreTouchedFoods no longer reaches it.
    /// </summary>
    public List<KitchenFoodDrag2> kitchenFoodDragList;
    public static Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1 instance = null;
    [HideInInspector]
    public bool lookingCompanion;
    [HideInInspector]
    public bool blockInteraction;
    /// <summary>
    /// Foods already dropped into the bowl. ClearGame destroys them, because they were unparented
    /// and so are not under plateFoodContainer.
    /// </summary>
    List<FoodReady> foodsHistory = new List<FoodReady>();
    SylWord questionWord;
    List<Sprite> numberSprites = new List<Sprite>();
    /// <summary>
    /// The right food on its way to the plate that still has to reach the bowl. It is non-null only
    /// between OptionGood and ShowCorrect.
    /// </summary>
    public FoodReady foodReady;
    OrientationMan m_orientationMan;
    NoGyro m_noGyro;
    AudioPlayer m_audioPlayer;
    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs;
    VFS soundsVfs;
    /// <summary>
    /// One sixth of the canvas width, the unit ShowTopText uses to size its label.
    /// </summary>
    float blockSize;
    /// <summary>
    /// Zero-based index into challengeLevels. Word levels are one-based, so StartGame compares
    /// against currentLevel + 1.
    /// </summary>
    int currentLevel;

    private void Awake()
    {
        // KitchenFoodDrag2 reads this static in its Awake, so it must be set before any food is
        // spawned.
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
    }

    private void Start()
    {
		DataController.lang = DataController.LANGUAGE.ES;

		Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
		soundsVfs = new VFS();

        // With the bundle manager present, assets resolve through language-prefixed bundle paths;
        // otherwise they resolve through the local AssetBundle folders.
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
			vfs.AddLocation("AssetBundle/Foods/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Syllable_Kitchen_1/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Kitchen_Words_Diphthongs_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Kitchen_Words_Diphthongs_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Foods/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Loads logo sprites 1 through 9 (i stops before 10).
        for (int i = 1; i < 10; i++)
        {
            numberSprites.Add(Resources.Load<Sprite>("Images/Logos Activities/ui_logo_number_" + i));
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();


        // One entry per level. ShowProgression ends the challenge once currentLevel reaches this
        // length, here after two levels.
        challengeLevels = new NorriRex.Level[] {
            new NorriRex.Level(1, 5),
            new NorriRex.Level(2, 4),
        };

        // Level 1 has five correct salad words and three fill words, so eight foods go on the
        // plate.
        words.Add(new SylWord(1, "celery", true));
        words.Add(new SylWord(1, "olive_s", true));
        words.Add(new SylWord(1, "oil", true));
        words.Add(new SylWord(1, "pepper_seasoning", true));
        words.Add(new SylWord(1, "walnut_s", true));

        fillWords.Add(new SylWord(1, "avocado", true));
        fillWords.Add(new SylWord(1, "salt", true));
        fillWords.Add(new SylWord(1, "lettuce", true));

        // Level 2 has four correct dessert words and four fill words, again eight foods.
        words.Add(new SylWord(2, "raspberry", true));
        words.Add(new SylWord(2, "plum_s", true));
        words.Add(new SylWord(2, "vanilla", true));
        words.Add(new SylWord(2, "honey", true));

        fillWords.Add(new SylWord(2, "grape", true));
        fillWords.Add(new SylWord(2, "apple", true));
        fillWords.Add(new SylWord(2, "cream", true));
        fillWords.Add(new SylWord(2, "chocolate", true));


        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);


        // Both arrow quads get the same material asset and texture.
        arrowMesh1.material = vfs.Get<Material>("textures/arrow_texture_quad");
        arrowMesh2.material = vfs.Get<Material>("textures/arrow_texture_quad");

        arrowMesh1.material.mainTexture = vfs.Get<Texture>("textures/arrow_texture");
        arrowMesh2.material.mainTexture = vfs.Get<Texture>("textures/arrow_texture");

        arrow.gameObject.SetActive(false);

        // The coroutine runs at once up to its first yield, so the plate foods are spawned and the
        // first voice line starts before the table below is placed.
        StartCoroutine(StartGame());


        //Table
        foreach(Transform item in GameObject.Instantiate(vfs.Get<GameObject>("prefabs/kitchen"), Vector3.zero, Quaternion.identity).transform)
        {
            // Only the child named Table is kept; the rest of the kitchen prefab stays at the
            // world origin.
            if(item.name == "Table")
            {
                table = item;
                break;
            }
        }
        // Parenting the table to the 3D camera makes it follow the view, with the plate placed on
        // its "plate" child.
        table.SetParent(camera3D.transform);
        table.localPosition = new Vector3(0, -0.8f, 1f);
        table.localScale = new Vector3(0.5f, 0.5f, 0.33f);

        foreach (Transform item in table)
        {
            if (item.name == "plate")
            {
                plate.SetParent(item);
                plate.localPosition = Vector3.zero;
            }
        }

        // widthCanvas is filled by GetSizesCanvas above, so this line must stay after that call.
        blockSize = widthCanvas / 6f;

        ShowTopText(false);

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        aEnv.loop = true;
        aEnv.volume = 0.3f;
        aEnv.Play();
    }

    /// <summary>
    /// Casts a ray straight ahead from the camera each physics step. A hit while a right food waits
    /// in foodReady completes the move to the bowl, and the arrow is kept turned toward the bowl.
    /// </summary>
    private void FixedUpdate()
    {
        RaycastHit hit;

        if (Physics.Raycast(camera3D.transform.position, camera3D.transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
        {
            Debug.DrawRay(camera3D.transform.position, camera3D.transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            lookingCompanion = true;
        }
        else
        {
            Debug.DrawRay(camera3D.transform.position, camera3D.transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            lookingCompanion = false;
        }

        if (lookingCompanion)
        {
            if(foodReady != null)
            {
                // inBowl is set to true at once, so the bowl sequence and ShowCorrect run only
                // once per food even though this check repeats every step.
                if(foodReady.inBowl == false)
                {
                    //Waiting companion get the food
                    arrow.gameObject.SetActive(false);

                    if (foodReady.obj == null) return;

                    // Unparenting frees the food from the plate and table, which follow the
                    // camera, so it can fly to the bowl.
                    foodReady.obj.transform.SetParent(null);
                    foodReady.inBowl = true;
                    m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation() });

                    // Spins the food twice around each axis over 2 s and shrinks it to nothing
                    // over 3 s. It rises above the bowl in 1 s, then after a 1 s delay drops in
                    // with a random x offset of up to ±0.2.
                    LeanTween.rotate(foodReady.obj, Vector3.one * 360f * 2f, 2f);
                    LeanTween.scale(foodReady.obj, Vector3.zero, 3f);
                    LeanTween.move(foodReady.obj, bowl.position + Vector3.up, 1f);
                    LeanTween.move(foodReady.obj, bowl.position + new Vector3(UnityEngine.Random.Range(-0.2f,0.2f), 0, 0), 0.5f).setDelay(1f);

                    ShowCorrect();
                }
            }
        }



        if (arrow.gameObject.activeInHierarchy)
        {
            // Using the arrow's own height as the target's y keeps LookAt turning it only in the
            // horizontal plane.
            Vector3 pos = bowl.position;
            pos.y = arrow.position.y;
            arrow.LookAt(pos);
        }
    }

    /// <summary>
    /// Files the delivered food in the history and clears foodReady so FixedUpdate stops acting on
    /// it. It then ends the level or hands control back to the player.
    /// </summary>
    void ShowCorrect()
    {
        foodsHistory.Add(foodReady);
        foodReady = null;

        //Check level complete
        if (level.CheckIfWin())
        {
            StartCoroutine(ShowProgression());
        }
        else
        {
            // This goes through EnableInteraction, so it does nothing once lastWord has been set.
            EnableInteraction();
        }

        ShowTopText(false);
    }

    /// <summary>
    /// Empties the scene between levels: the bowl foods through foodsHistory, and the foods still
    /// on the plate by destroying every plateFoodContainer child.
    /// </summary>
    void ClearGame()
    {
        foodReady = null;

        foreach(FoodReady fo in foodsHistory)
        {
            Destroy(fo.obj);
        }
        foodsHistory = new List<FoodReady>();

        arrow.gameObject.SetActive(false);


        foreach(Transform po in plateFoodContainer)
        {
            Destroy(po.gameObject);
        }
    }

	/// <summary>
	/// Set by ShowProgression so that EnableInteraction cannot reopen input during the
	/// level-complete pause; StartGame resets it.
	/// </summary>
	bool lastWord = false;
    /// <summary>
    /// Builds the plate for the current level, then plays the two companion voice lines one after
    /// the other. Input stays blocked until both clips have finished.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        lastWord = false;
        ShowTopText(false);
        blockInteraction = true;

        // The level is fetched before the finishChallenge check, so ShowCorrect always has a level
        // to test.
        level = challengeLevels[currentLevel];

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            List<SylWord> wordsRandom = new List<SylWord>();
            List<SylWord> foodsRandom = new List<SylWord>();

            // Collects the unpicked correct words of this level. For level 0 this means
            // SylWord.level == 1.
            foreach (SylWord sw in words)
            {
                if (sw.level == currentLevel + 1)
                {
                    if (sw.picked == false)
                    {
                        wordsRandom.Add(sw);
                    }
                }
            }

            MathUtils.Shuffle(wordsRandom);

            //Question
            questionWord = wordsRandom[0];

            // The correct words go in first and the level's fill words after; the combined list is
            // shuffled again so the plate order is random.
            foreach (var item in wordsRandom)
            {
                foodsRandom.Add(item);
            }
            foreach (var item in fillWords)
            {
                if (item.level == currentLevel + 1)
                {
                    foodsRandom.Add(item);
                }
            }

            int numberOfFoodsOnPlate = foodsRandom.Count;

            MathUtils.Shuffle(foodsRandom);


            // The level 0 plate is turned 23° about Y; the level 1 plate is left unrotated.
            if (currentLevel == 0)
            {
                plateFoodContainer.rotation = Quaternion.Euler(0, 23, 0);
            }
            else if (currentLevel == 1)
            {
                plateFoodContainer.rotation = Quaternion.Euler(0, 0, 0);
            }

            float circleSize = 3.20f;
            kitchenFoodDragList = new List<KitchenFoodDrag2>();
            for (int i = 0; i < numberOfFoodsOnPlate; i++)
            {
                // Spaces the foods evenly on a circle of radius 3.2. With 8 foods, i = 2 gives an
                // angle of π/2, so pos is (0, 0, 3.2).
                float angleAux = (2.0f * Mathf.PI) * i / numberOfFoodsOnPlate;
                Vector3 pos = new Vector3(Mathf.Cos(angleAux) * circleSize, 0, Mathf.Sin(angleAux) * circleSize);



                // The word id doubles as the prefab name in vfs and as the key for its audio clip.
                string nameSte = foodsRandom[i].id;

                GameObject plateFood = GameObject.Instantiate(vfs.Get<GameObject>("prefabs/plate_food"), plateFoodContainer);
                plateFood.transform.localPosition = pos;

                var foodGO = GameObject.Instantiate(vfs.Get<GameObject>(nameSte), plateFood.transform);
                foodGO.transform.localRotation = Quaternion.Euler(0, UnityEngine.Random.Range(-360, 360), 0);


                // Scales the food to fit a 0.5 sphere before the per-food adjustments below.
                MathUtils.FixObjectIntoSphere(foodGO, 0.5f);


                // The collider lets KitchenFoodDrag2 receive OnMouseDown. Its default size of 0.5
                // is enlarged below for some foods.
                var collider = foodGO.AddComponent<BoxCollider>();
                collider.size = Vector3.one / 2;
                var foodDrag = foodGO.AddComponent<KitchenFoodDrag2>();
                foodDrag.word = foodsRandom[i];
                kitchenFoodDragList.Add(foodDrag);

                foodGO.transform.localPosition = new Vector3(0, 0.15f, 0);
                // Per-food fixes to height, tilt, scale and hit box for models that sit or click
                // badly at the defaults.
                if (nameSte == "avocado")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.3f, 0);
                    foodGO.transform.localRotation = Quaternion.Euler(270f, foodGO.transform.localRotation.y, 0);
                    foodGO.transform.localScale = foodGO.transform.localScale * 0.6f;
                    collider.size = Vector3.one;
                }
                else if (nameSte == "oil")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.19f, 0);
                }
                else if (nameSte == "honey")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.18f, 0);
                    collider.size = Vector3.one * 2f;
                }
                else if (nameSte == "lettuce")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.54f, 0);
                }
                else if (nameSte == "grape")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.35f, 0);
                    foodGO.transform.localRotation = Quaternion.Euler(90, foodGO.transform.localRotation.y, 0);
                }
                else if (nameSte == "chocolate")
                {
                    foodGO.transform.localPosition = new Vector3(0, 0.2f, 0);
                    collider.size = Vector3.one * 2f;
                }
                else if (nameSte == "apple" || nameSte == "cherry_2" || nameSte == "olive_s" || nameSte == "salt" || nameSte == "pepper_seasoning")
                {
                    foodGO.transform.localScale = foodGO.transform.localScale * 0.6f;
                    collider.size = Vector3.one;
                    if (nameSte == "cherry_2")
                        collider.size = Vector3.one * 4f;
                }
                else if (nameSte == "watermelon")
                {
                    foodGO.transform.localScale = foodGO.transform.localScale * 2f;
                }
            }


            // Hides the bowl label and clears any companion banner left from the previous level.
            textBowl.gameObject.SetActive(false);

            UIViewsController.instance.companionMsg.HideMessageNow();

        }

        // Level 0 uses the salad lines and level 1 the dessert lines; each key names both the
        // audio clip and the banner text.
        AudioClip msg = null;
        string msg1 = "companion_prepare_salad";
        string msg2 = "companion_identify_diphthongs_salad";
        if (currentLevel == 1)
        {
            msg1 = "companion_prepare_dessert";
            msg2 = "companion_identify_diphthongs_dessert";
        }

        msg = soundsVfs.Get<AudioClip>(msg1);
        companionVoice = new VoiceSeq(msg);
        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(msg1));
        UIViewsController.instance.companionMsg.ShowMessage();

        // The banner stays up for the length of the clip before the second line replaces it.
        yield return new WaitForSeconds(msg.length);




        msg = soundsVfs.Get<AudioClip>(msg2);
        companionVoice = new VoiceSeq(msg);
        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(msg2));
        UIViewsController.instance.companionMsg.ShowMessage();

        yield return new WaitForSeconds(msg.length);

        UIViewsController.instance.companionMsg.HideMessageNow();

        blockInteraction = false;
    }

    /// <summary>
    /// Marks the last word, waits 4 s for the bowl animation, and advances currentLevel. It then
    /// shows the level-complete view and either rebuilds the game or leaves finishChallenge set.
    /// </summary>
    private IEnumerator ShowProgression()
    {
		lastWord = true;
        yield return new WaitForSeconds(4);

        // The index is advanced before the level-complete calls, so they receive the number of the
        // level just finished, counted from 1.
        currentLevel++;

        if (currentLevel >= challengeLevels.Length)
        {
            print("<challenge> - GAME COMPLETE");
            ChallengeController.instance.finishChallenge = true;
        }

        ChallengeController.instance.HideUICanvas();

        SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);

        // After the final level nothing is rebuilt; the scene is left for the finished challenge.
        if (!ChallengeController.instance.finishChallenge)
        {
            ClearGame();
            StartCoroutine(StartGame());
        }
    }

    /// <summary>
    /// Clears blockInteraction unless the level is ending, which keeps the final level-complete
    /// pause free of taps.
    /// </summary>
    public void EnableInteraction()
    {
		if(!lastWord)
			blockInteraction = false;
    }

    /// <summary>
    /// Returns true when the food's id matches any correct word of any level. Fill words therefore
    /// always count as wrong.
    /// </summary>
    public bool CheckFood(SylWord food)
    {
        bool result = false;

        foreach (SylWord sw in words)
        {
            if (sw.id == food.id)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Always hides the label first, so show == false or an empty t just hides it. Otherwise it
    /// looks up the localized name and sizes the box from the character count.
    /// </summary>
    public void ShowTopText(bool show, string t = "")
    {
        topTextRect.gameObject.SetActive(false);

        if (show && t != "")
        {
            topText.text = DataController.instance.GetTextNameCharacter(t);

            //ONLY FOR FONTS NOT SUPPORT NON MONOESPACE

            int length = topText.text.Length;
            // Example with blockSize 200: the font size is 100 and each character is 80 wide.
            int sizeFont = Mathf.RoundToInt(blockSize / 2f);
            float charWidth = Mathf.RoundToInt(blockSize / 2.5f);

            float textWidth = 0;
            // 'i', 'I' and 'l' count as half width. For a four-letter text with one 'i' and one
            // 'l' the width is 80 + 40 + 80 + 40 = 240, and the height is 200 / 1.2 ≈ 167.
            for (int i = 0; i < length; i++)
            {
                if (topText.text[i] == 'i' || topText.text[i] == 'I' || topText.text[i] == 'l')
                    textWidth += charWidth / 2f;
                else
                    textWidth += charWidth;
            }

            topTextRect.sizeDelta = new Vector2(textWidth, blockSize / 1.2f);

            topText.fontSize = sizeFont;

            topTextRect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Replaces the top label with the raw word and its diphthong marked in red. It does nothing
    /// when the word reports no diphthong.
    /// </summary>
    public void HighlightDiptongOnTop(SylWord sw)
    {
        string diptong = sw.GetDiptong();
        if (diptong != null)
        {
            topText.text = sw.Highlight(sw.word, diptong, "#ff7272");
        }
    }

    /// <summary>
    /// Accepts a right food: it reports the choice, advances the level bar and flies the food onto
    /// the plate. The food waits in foodReady, with the arrow shown, until the player looks at the
    /// companion.
    /// </summary>
    public void OptionGood(GameObject draggedFood, SylWord draggedSylWord)
    {
        if (UNAME_AC != "") ChallengeController.instance.SetOptionInCard(draggedSylWord.idNormalized, true, UNAME_AC);

        // Input stays blocked until ShowCorrect runs for this food.
        blockInteraction = true;
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // Off the list that a later first tap restores, whose pause would freeze this food on its way to the bowl.
        kitchenFoodDragList.Remove(draggedFood.GetComponent<KitchenFoodDrag2>());

        // Once parented to the plate, the food follows the camera-mounted table until FixedUpdate
        // unparents it.
        draggedFood.transform.SetParent(plate);
        HighlightDiptongOnTop(draggedSylWord);
        // Camera orientation is frozen for 2 s, covering the 1 s arc and the 0.5 s settle that
        // starts at 1 s.
        DisableVR(2f);

        // A five-point arc that rises one unit at its midpoint and lands on the plate in 1 s.
        LeanTween.move(draggedFood, new LTSpline(new Vector3[]{
            draggedFood.transform.position,
            Vector3.Lerp(draggedFood.transform.position,plate.position,.25f) + Vector3.up / 2f,
            Vector3.Lerp(draggedFood.transform.position,plate.position,.5f) + Vector3.up,
            Vector3.Lerp(draggedFood.transform.position,plate.position,.75f) + Vector3.up / 2f,
            plate.position
        }), 1f);

        LeanTween.move(draggedFood, plate.position + Vector3.up * 0.1f, 0.5f).setDelay(1);

        // The success sound is followed by the food's own name clip.
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), soundsVfs.Get<AudioClip>(draggedSylWord.id) });

        foodReady = new FoodReady(draggedSylWord, draggedFood);


        arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reports a wrong choice, plays the error animation and the try-again audio; no scene state is
    /// changed.
    /// </summary>
    public void OptionBad(GameObject go, SylWord draggedSylWord)
    {
        AnimateExperienceError(go, false);
        if (UNAME_AC != "") ChallengeController.instance.SetOptionInCard(draggedSylWord.idNormalized, false, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain() });
    }

    /// <summary>
    /// Plays the food's name clip only when soundsVfs finds one for its id.
    /// </summary>
    public void PlayIngredientSound(SylWord sw)
    {
        AudioClip clip = soundsVfs.Get<AudioClip>(sw.id);
        if (clip != null)
            sounds[0].PlayOneShot(clip);
    }

    /// <summary>
    /// With an exclude word, every other food on the plate pauses its spin and drops its first-tap
    /// state, so only one food at a time is armed for a second tap.
    /// </summary>
    public void RestoreTouchedFoods(SylWord exclude = null)
    {
        foreach (KitchenFoodDrag2 item in kitchenFoodDragList)
        {
            if (item != null)
            {
                if (exclude != null)
                    item.Restore(exclude);
            }

        }
    }

    /// <summary>
    /// Turns off whichever camera orientation components are present, then schedules EnableVR to
    /// turn them back on after the given number of seconds.
    /// </summary>
    void DisableVR(float enable = 1f)
    {
        m_orientationMan = camera3D.GetComponent<OrientationMan>();
        m_noGyro = camera3D.GetComponent<NoGyro>();

        if (m_orientationMan != null) m_orientationMan.enabled = false;
        if (m_noGyro != null) m_noGyro.enabled = false;

        // Only the components found in this call are re-enabled later, because they are stored in
        // fields.
        StartCoroutine(EnableVR(enable));
    }

    IEnumerator EnableVR(float t)
    {
        yield return new WaitForSeconds(t);

        if (m_orientationMan != null) m_orientationMan.enabled = true;
        if (m_noGyro != null) m_noGyro.enabled = true;
    }

    /// <summary>
    /// Pairs a chosen word with its scene object. inBowl starts false and is set once FixedUpdate
    /// sends the object to the bowl.
    /// </summary>
    [System.Serializable]
    public class FoodReady
    {
        public SylWord word;
        public GameObject obj;
        public bool inBowl;

        public FoodReady(SylWord sw, GameObject go)
        {
            word = sw;
            obj = go;
        }
    }
}
