/*
 * Runs a syllable-counting kitchen game over three levels. Each round announces a syllable count
 * and lays the level's foods in a circle, and the player must pick a food whose name has that many
 * syllables. Start sets up the asset lookups, word lists and scene, and StartGame builds each
 * round; KitchenFoodDrag components report a submitted food through OptionGood or OptionBad.
 * OptionGood parks a right food in foodReady, and FixedUpdate sends it to the bowl once the camera
 * ray hits layerMask. When level.CheckIfWin then reports a win, ShowProgression shows the
 * level-completed screen, clears the board and calls StartGame again, until the last level
 * finishes the challenge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class Challenge_LIN_MAT_Syllable_Kitchen_1 : Challenge
{
    /// <summary>
    /// Set in Awake so each KitchenFoodDrag can reach this challenge from its own Awake; only the
    /// most recent instance is kept.
    /// </summary>
    public static Challenge_LIN_MAT_Syllable_Kitchen_1 instance;

    /// <summary>
    /// Parent of the syllable label UI; it is scaled to the screen in Start and hidden or shown to
    /// reveal the label.
    /// </summary>
    public RectTransform rectAllWordContainer;
    /// <summary>
    /// Background panel whose size is copied from rectWordContainer each time a label is built.
    /// </summary>
    public RectTransform rectWordContainerBG;
    /// <summary>
    /// Holds one letter prefab per character of the current label; ClearWord empties it before
    /// every rebuild.
    /// </summary>
    public RectTransform rectWordContainer;
    
    public GameObject letterPrefab;
    /// <summary>
    /// Layers hit by the camera's forward ray in FixedUpdate; a hit releases a food waiting on the
    /// plate.
    /// </summary>
    public LayerMask layerMask;

    /// <summary>
    /// Shows the target syllable count as a number sprite chosen in StartGame.
    /// </summary>
    public SpriteRenderer textBowl;
    /// <summary>
    /// Parent of the round's plates; it is turned 45 degrees when four foods are laid out and
    /// emptied by ClearGame.
    /// </summary>
    public Transform plateFoodContainer;
    public Transform bowl;
    /// <summary>
    /// Reparented under the kitchen table's plate child in Start; right foods arc onto it before
    /// going to the bowl.
    /// </summary>
    public Transform plate;
    /// <summary>
    /// Replaced in Start by the Table child of the instantiated kitchen prefab.
    /// </summary>
    public Transform table;
    
    /// <summary>
    /// Shown while a right food waits on the plate, and turned toward the bowl on every physics
    /// step.
    /// </summary>
    public Transform arrow;
    public MeshRenderer arrowMesh1;
    public MeshRenderer arrowMesh2;

    private CanvasGroup m_wordCanvasGroup;

    /// <summary>
    /// Updated on every physics step from the camera ray.
    /// </summary>
    [HideInInspector]
    public bool lookingCompanion;
    /// <summary>
    /// True while instructions play or a right food is handled; KitchenFoodDrag ignores taps while
    /// it is set.
    /// </summary>
    [HideInInspector]
    public bool blockInteraction;

    /// <summary>
    /// Runs before Start, so instance and the syllable controller exist before StartGame creates
    /// any food.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_syllableController = this.GetComponent<SyllableController>();
        m_wordCanvasGroup = rectAllWordContainer.GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Target of the current round; CheckFood compares every food's syllable count against this
    /// word's count.
    /// </summary>
    private SylWord questionWord = null;
    private SyllableController m_syllableController = null;
    [Header("====GAME===")]
    private string UNAME_AC = "";

    /// <summary>
    /// Target words tagged with level numbers 1 to 3; StartGame draws the question word from the
    /// current level's entries.
    /// </summary>
    private List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Decoys for each level, laid out next to that level's target words.
    /// </summary>
    private List<SylWord> fillWords = new List<SylWord>();
    /// <summary>
    /// Foods of the current round that RestoreTouchedFoods can still reset.
    /// </summary>
    public List<KitchenFoodDrag> kitchenFoodDragList;
    /// <summary>
    /// Sprites for the numbers 1 to 9 at indexes 0 to 8, so a count of n uses index n - 1.
    /// </summary>
    private List<Sprite> numberSprites= new List<Sprite>();

    /// <summary>
    /// A right food held on the plate until FixedUpdate sends it to the bowl; inBowl makes that
    /// hand-off happen once.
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
    /// <summary>
    /// Null until OptionGood sets it, and reset to null by ClearGame.
    /// </summary>
    public FoodReady foodReady = null;

    OrientationMan m_orientationMan = null;
    NoGyro m_noGyro = null;

    /// <summary>
    /// currentLevel indexes this array, and reaching its length finishes the challenge.
    /// </summary>
    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs;
    VFS soundsVfs;
    int currentLevel = 0;

    /// <summary>
    /// Set once the level is won, so EnableInteraction no longer reopens taps or redraws the count
    /// label.
    /// </summary>
    bool lastWord;

    #region UNITY

    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager, lookups use paths built from the upper-cased language
        // code; otherwise they use local AssetBundle folders.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Foods/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Syllable_Kitchen_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Syllable_Kitchen_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Syllable_Kitchen_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Foods/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Loads ui_logo_number_1 to ui_logo_number_9, because the loop stops before 10.
        for (int i = 1; i < 10; i++)
        {
            numberSprites.Add(Resources.Load<Sprite>("Images/Logos Activities/ui_logo_number_" + i));
        }

        GetSizesCanvas(this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        
        UNAME_AC = "UAC_ICSPS";

        challengeLevels = new NorriRex.Level[]
        {
            new NorriRex.Level(1, 2),
            new NorriRex.Level(2, 2),
            new NorriRex.Level(3, 2),
        };
        
        // Prepare words
        words.Add(new SylWord(1, "cheese", true, 0));
        // FromChile swaps the second level-1 word from pear to avocado and one level-3 decoy from
        // orange to banana.
        if (DataController.instance.FromChile())
            words.Add(new SylWord(1, "avocado", true, 0));
        else
            words.Add(new SylWord(1, "pear", true, 0));
        words.Add(new SylWord(1, "celery", true, 0));
        fillWords.Add(new SylWord(1, "salt", true, 0));

        words.Add(new SylWord(2, "tomato", true, 0));
        words.Add(new SylWord(2, "lettuce", true, 0));
        fillWords.Add(new SylWord(2, "olive", true, 0));
        fillWords.Add(new SylWord(2, "egg", true, 0));


        words.Add(new SylWord(3, "mushroom_s", true, 0));
        words.Add(new SylWord(3, "carrot", true, 0));
        if (DataController.instance.FromChile())
            fillWords.Add(new SylWord(3, "banana", true, 0));
        else
            fillWords.Add(new SylWord(3, "orange", true, 0));
        
        fillWords.Add(new SylWord(3, "apple", true, 0));

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        arrowMesh1.material = vfs.Get<Material>("textures/arrow_texture_quad");
        arrowMesh2.material = vfs.Get<Material>("textures/arrow_texture_quad");
        arrowMesh1.material.mainTexture = vfs.Get<Texture>("textures/arrow_texture");
        arrowMesh2.material.mainTexture = vfs.Get<Texture>("textures/arrow_texture");
        // Hidden until OptionGood shows it.
        arrow.gameObject.SetActive(false);

        // StartGame runs up to its first wait right here, so the round's foods already exist when
        // the kitchen below is placed.
        StartCoroutine(StartGame());

        //ADAPT SIZE
        float widthCorector = 0;
        // Example: a phone canvas 1920 wide and 1080 high gives 1920 * 0.8 / 1080, about 1.42, so
        // the label is scaled to about 1.62.
        if (WelveLorInfo.IsTablet())
        {
            widthCorector = widthCanvas * 0.6f;
        }
        else
        {
            widthCorector = widthCanvas * 0.8f;
        }
        float scaleX = widthCorector / heightCanvas;
        rectAllWordContainer.transform.localScale = new Vector3(scaleX + 0.2f, scaleX + 0.2f, 1f);

        // Only the first child named Table is used, and it replaces the table field.
        GameObject kitchenGo = Instantiate(vfs.Get<GameObject>("prefabs/kitchen"), Vector3.zero, Quaternion.identity);
        foreach(Transform tr in kitchenGo.transform)
        {
            if(tr.name == "Table")
            {
                table = tr;
                break;
            }
        }

        // As a child of the 3D camera, the table keeps the same spot in view, 0.8 below and 1
        // ahead, while the camera turns.
        table.SetParent(this.camera3D.transform);
        table.localPosition = new Vector3(0f, -0.8f, 1f);
        table.localScale = new Vector3(0.5f, 0.5f, 0.33f);


        // Every child named plate takes the plate transform in turn, so with several the last one
        // keeps it.
        foreach(Transform child in table)
        {
            if(child.name == "plate")
            {
                plate.SetParent(child);
                plate.localPosition = Vector3.zero;
            }
        }
    }

    void FixedUpdate()
    {
        RaycastHit hit; // Raycast is used to find if users is looking at companion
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
                // inBowl is set before the tweens start, so a waiting food goes to the bowl once
                // however long the ray keeps hitting.
                if(foodReady.inBowl == false)
                {
                    arrow.gameObject.SetActive(false);

                    // With the food object destroyed, nothing moves and inBowl stays false.
                    if(foodReady.obj == null)
                    {
                        return;
                    }

                    // Unparented so the camera-attached table no longer carries it while it moves
                    // to the bowl.
                    foodReady.obj.transform.SetParent(null);
                    foodReady.inBowl = true;
                    m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success") }, 0);
                    // The food spins over 2 seconds while it rises 1 above the bowl in 1 second,
                    // then drops in half a second, up to 0.2 to either side.
                    LeanTween.rotate(foodReady.obj, Vector3.one * 360 * 2, 2);
                    LeanTween.move(foodReady.obj, bowl.position + Vector3.up, 1);
                    LeanTween.move(foodReady.obj, bowl.position + new Vector3(Random.Range(-0.2f, 0.2f), 0, 0), 0.5f).setDelay(1f);

                    // Shows the food's name in coloured syllables and animates them.
                    CreateWord(foodReady.word, "", false);

                    if(level.CheckIfWin())
                    {
                        StartCoroutine(ShowProgression());
                    }
                }
            }
        }

        // The arrow's own height is used as the target height, so it turns only around the
        // vertical axis and does not tilt down toward the bowl.
        if(arrow.gameObject.activeInHierarchy)
        {
            Vector3 target = bowl.position;
            target.y = arrow.position.y;
            arrow.LookAt(target);
        }
    }

    /// <summary>
    /// Resets the board between levels: drops the pending food, hides the arrow, destroys every
    /// plate with its food and empties the label.
    /// </summary>
    void ClearGame()
    {
        foodReady = null;
        arrow.gameObject.SetActive(false);
        foreach (Transform child in plateFoodContainer)
        {
            Destroy(child.gameObject);
        }
        ClearWord();
    }

    //Use this for initialization
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Each round starts with taps blocked; they reopen only after the spoken instructions end.
        lastWord = false;
        blockInteraction = true;

        level = challengeLevels[currentLevel];

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            List<SylWord> ranWords = new List<SylWord>();
            List<SylWord> ranAndFillWords = new List<SylWord>();

            // Only unpicked words of the current level qualify, since list levels are numbered
            // currentLevel + 1.
            foreach (SylWord word in words)
            {
                if (word.level == currentLevel + 1)
                {
                    if (word.picked == false)
                    {
                        ranWords.Add(word);
                    }
                }
            }

            SylWord[] ranWordsArray = null;
            ranWordsArray = m_syllableController.ShuffleArray(ranWords.ToArray());

            // The first of the shuffled words becomes the target.
            questionWord = ranWordsArray[0];
            string auxString = DataController.instance.GetTextActivities("companion_search_and_select_ingredients");
            auxString = string.Format(auxString, questionWord.syllables.Count);
            UIViewsController.instance.companionMsg.SetLinesByLeght(auxString + ".");

            // All of the level's target words are laid out, and CheckFood accepts any of them
            // whose syllable count matches the question word.
            foreach (SylWord word in ranWordsArray)
            {
                ranAndFillWords.Add(word);
            }

            foreach (SylWord word in fillWords)
            {
                if (word.level == currentLevel + 1)
                {
                    ranAndFillWords.Add(word);
                }
            }

            // With the lists in Start, each level yields four foods: three targets and one decoy
            // on level 1, and two of each on levels 2 and 3.
            int iMax = ranAndFillWords.Count;
            SylWord[] ranAndFillWordsArray = null;
            ranAndFillWordsArray = m_syllableController.ShuffleArray(ranAndFillWords.ToArray());

            // Builds the count label but leaves the container hidden until the instructions
            // finish.
            CreateWord(null, questionWord.syllables.Count + " Sílabas");
            // Four plates land at 0, 90, 180 and 270 degrees, and the 45-degree turn moves them
            // onto the diagonals.
            if(iMax == 4)
            {
                plateFoodContainer.rotation = Quaternion.Euler(0, 45, 0);
            }
            float radius = 3.2f;

            kitchenFoodDragList = new List<KitchenFoodDrag>();
            for (int i = 0; i < iMax; i++)
            {
                // Distributes the objects evenly around a circle.
                float ang = i * Mathf.PI * 2 / iMax;
                // Example with four foods: the second plate is at angle pi/2, so its position is
                // (0, 0, 3.2).
                Vector3 pos = new Vector3(Mathf.Cos(ang) * radius, 0, Mathf.Sin(ang) * radius);

                GameObject plateFood = Instantiate(vfs.Get<GameObject>("prefabs/plate_food"), plateFoodContainer);
                plateFood.transform.localPosition = pos;
                // The food prefab is looked up by the word's id, so each id needs a matching
                // prefab.
                GameObject food = Instantiate(vfs.Get<GameObject>(ranAndFillWordsArray[i].id), plateFood.transform);
                food.transform.localPosition = new Vector3(0, 0.18f, 0);
                food.transform.localRotation = Quaternion.Euler(0, Random.Range(-360, 360), 0);
                // pear gets a taller collider than the 0.7 cube used for the other foods.
                if (ranAndFillWordsArray[i].id == "pear")
                    food.AddComponent<BoxCollider>().size = new Vector3(0.7f, 2.2f, 0.7f);
                else
                    food.AddComponent<BoxCollider>().size = Vector3.one * 0.7f;
                // Awake runs at once on AddComponent, but Start comes later, after word is
                // assigned here, so the right check sees the real word.
                KitchenFoodDrag kfd = food.AddComponent<KitchenFoodDrag>();
                kfd.word = ranAndFillWordsArray[i];
                kitchenFoodDragList.Add(kfd);
            }

            // Example: a 3-syllable target uses numberSprites[2], the ui_logo_number_3 sprite.
            textBowl.sprite = numberSprites[questionWord.syllables.Count-1];
            // Sound
            AudioClip instruction = soundsVfs.Get<AudioClip>("instructions/companion_search_and_select_ingredients");
            AudioClip number = soundsVfs.Get<AudioClip>(questionWord.syllables.Count.ToString());
            AudioClip syllable = (questionWord.syllables.Count == 1) ? soundsVfs.Get<AudioClip>("syllable") : soundsVfs.Get<AudioClip>("syllables");

            UIViewsController.instance.companionMsg.HideMessageNow();
            // The message lasts for the three clips plus 0.5 seconds, and the waits below play the
            // clips in turn with short gaps between them.
            UIViewsController.instance.companionMsg.ShowMessage(instruction.length + number.length + syllable.length + 0.5f);
            aEnv.clip = instruction;
            aEnv.Play();

            yield return new WaitForSeconds(aEnv.clip.length + .1f);

            aEnv.clip = number;
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + .1f);
            
            aEnv.clip = syllable;
            aEnv.Play();

            yield return new WaitForSeconds(aEnv.clip.length + 0.5f);

            // The label appears and taps reopen one second after the last clip's 0.5-second tail.
            yield return new WaitForSeconds(1f);
            rectAllWordContainer.gameObject.SetActive(true);
            blockInteraction = false;
        }
    }

    IEnumerator ShowProgression()
    {
        // Keeps EnableInteraction from reopening taps while the finished word animates.
        lastWord = true;
        // Waits 4 seconds plus one second per syllable, for example 7 seconds for a 3-syllable
        // word.
        yield return new WaitForSeconds(4 + questionWord.syllables.Count);

        // The level advances before the completed screen is shown, and going past the last level
        // marks the challenge finished.
        currentLevel++;
        if (currentLevel >= challengeLevels.Length)
        {
            Debug.Log("<challenge> - GAME COMPLETE");
            ChallengeController.instance.finishChallenge = true;
        }

        // Hide controls
        ChallengeController.instance.HideUICanvas();
        // Set screen and camera for Level completed
        SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);

        // Otherwise the board is rebuilt with the next level's words.
        if (!ChallengeController.instance.finishChallenge)
        {
            ClearGame();
            StartCoroutine(StartGame());
        }
    }
    #endregion

    #region GAME
    /// <summary>
    /// Reopens taps and shows the count label again without animating it, unless the level is
    /// already won.
    /// </summary>
    public void EnableInteraction()
    {
        if(lastWord == false)
        {
            blockInteraction = false;
            CreateWord(null, questionWord.syllables.Count + " Sílabas", false);
        }
    }

    /// <summary>
    /// A food is right when its name has as many syllables as the question word's name; the words
    /// themselves are not compared.
    /// </summary>
    public bool CheckFood(SylWord food)
    {
        if (questionWord.syllables.Count != food.syllables.Count)
        {
            return false;
        }

        return true;
    }
    #endregion
    #region COMMON
    void ClearWord()
    {
        foreach (Transform child in rectWordContainer)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the label either from a plain string in one colour or from a word with one colour
    /// per syllable, then fits the containers to the text.
    /// </summary>
    void CreateWord(SylWord word = null, string overrideString = "", bool hide = true)
    {
        ClearWord();

        List<Count_Syllables_Letter> letters = new List<Count_Syllables_Letter>();
        float widthText = 0.0f;

        if (word == null)
        {
            if (overrideString != "")
            {
                char[] arrayLetters = overrideString.ToCharArray();
                Color color = m_syllableController.GetSecuencialColor();
                int iCounter = 0;
                foreach (char item in arrayLetters)
                {
                    Count_Syllables_Letter p = Instantiate(letterPrefab, rectWordContainer).GetComponent<Count_Syllables_Letter>();
                    // Each character is offset by its index times the letter size.
                    p.Set(item.ToString(), p.size * iCounter, color, "");
                    widthText += p.size;
                    iCounter++;
                }
            }
        }
        else
        {
            foreach (string s in word.syllables)
            {
                char[] arrayLetters = s.ToCharArray();
                Color color = m_syllableController.GetSecuencialColor();
                // iCounter restarts at 0 for each syllable, so offsets count within the syllable,
                // and each letter is tagged with its syllable.
                int iCounter = 0;
                foreach (char item in arrayLetters)
                {
                    Count_Syllables_Letter p = Instantiate(letterPrefab, rectWordContainer).GetComponent<Count_Syllables_Letter>();
                    p.Set(item.ToString(), p.size * iCounter, color, s);
                    // Only letters built from a word are collected, because only those are
                    // animated.
                    letters.Add(p);
                    widthText += p.size;
                    iCounter++;
                }
            }
        }

        //Set container of the word, adding margins of 15 in each side
        rectWordContainer.sizeDelta = new Vector2(widthText + 30f, rectWordContainer.sizeDelta.y);
        // Example: the 9-character label "2 Sílabas" gets a width of 9 times the letter size, plus
        // 30.
        rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;

        // hide defaults to true, so calls that omit it hide the whole label; a visible label
        // animates only when it was built from a word.
        if (hide)
        {
            rectAllWordContainer.gameObject.SetActive(false);
        }
        else
        {
            if (overrideString == "")
            {
                m_syllableController.AnimateSylAll(this.gameObject, letters, soundsVfs, 2.0f, 2.0f);
            }
        }
    }
    #endregion

    #region FOOD
    /// <summary>
    /// Accepts a right food: records the answer, blocks taps, advances the level bar and flies the
    /// food onto the plate, where it waits in foodReady.
    /// </summary>
    public void OptionGood(GameObject draggedFood, SylWord draggedSylWord)//now, food is right food
    {
        ChallengeController.instance.SetOptionInCard(draggedSylWord.idNormalized, true, UNAME_AC);
        blockInteraction = true;

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // Off the list that a later first tap restores, whose pause would freeze this food on its way to the bowl.
        kitchenFoodDragList.Remove(draggedFood.GetComponent<KitchenFoodDrag>());

        // Parented to the plate so it follows the camera-attached table while it waits.
        draggedFood.transform.SetParent(plate);

        // Switches camera orientation off for 2 seconds, long enough for the 1-second arc and the
        // half-second settle that follows it.
        DisableVR(2f);

        // Arcs through points a quarter, half and three quarters of the way to the plate, raised
        // by 0.5, 1 and 0.5.
        LeanTween.move(draggedFood, new LTSpline(new[]{draggedFood.transform.position,
            Vector3.Lerp(draggedFood.transform.position, plate.position, 0.25f) + Vector3.up/2,
            Vector3.Lerp(draggedFood.transform.position, plate.position, 0.5f) + Vector3.up,
            Vector3.Lerp(draggedFood.transform.position, plate.position, 0.75f) + Vector3.up/2,
            plate.position}), 1);

        // After the arc, settles 0.1 above the plate's centre.
        LeanTween.move(draggedFood, plate.position + Vector3.up * 0.1f, 0.5f).setDelay(1f);

        // Plays the success sound, the food's name and a random congratulation in turn.
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(draggedSylWord.id), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0);

        foodReady = new FoodReady(draggedSylWord, draggedFood);

        // The arrow points at the bowl until FixedUpdate moves the food there.
        arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// A wrong food shakes, is recorded as wrong, and plays the error sound and then its name; taps
    /// are not blocked here.
    /// </summary>
    public void OptionBad(GameObject go, SylWord draggedSylWord)
    {
        AnimateExperienceError(go, false);
        ChallengeController.instance.SetOptionInCard(draggedSylWord.idNormalized, false, UNAME_AC);
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong"), soundsVfs.Get<AudioClip>(draggedSylWord.id) }, 0);
    }

    public void PlayIngredientSound(SylWord sw)
    {
        // A food without a clip plays nothing.
        AudioClip snd = soundsVfs.Get<AudioClip>(sw.id);

        if(snd != null)
        {
            aEnv.PlayOneShot(snd);
        }
    }

    /// <summary>
    /// With exclude, the food holding that word keeps its spin and touched state; without it, every
    /// listed food is reset.
    /// </summary>
    public void RestoreTouchedFoods(SylWord exclude = null)
    {
        foreach (KitchenFoodDrag kfd in kitchenFoodDragList)
        {
            kfd.Restore(exclude);
        }
    }
    #endregion

    #region UTILS
    /// <summary>
    /// The parameter is the delay in seconds before the camera's OrientationMan and NoGyro are
    /// switched back on; either component may be missing.
    /// </summary>
    private void DisableVR(float enable = 1)
    {
        m_orientationMan = camera3D.GetComponent<OrientationMan>();
        m_noGyro = camera3D.GetComponent<NoGyro>();
        if (m_orientationMan != null)
        {
            m_orientationMan.enabled = false;
        }
        if (m_noGyro != null)
        {
            m_noGyro.enabled = false;
        }

        StartCoroutine(EnableVR(enable));
    }

    /// <summary>
    /// Re-enables only the components that the last DisableVR call found.
    /// </summary>
    IEnumerator EnableVR(float t)
    {
        yield return new WaitForSeconds(t);

        if (m_orientationMan != null)
        {
            m_orientationMan.enabled = true;
        }
        if (m_noGyro != null)
        {
            m_noGyro.enabled = true;
        }
    }
    #endregion
}
