/*
 * Runs a two-phase drag-and-drop challenge on singular and plural nouns. Start sets up the asset
 * lookup paths, fills and shuffles the word and phrase pools, sizes the layouts from the canvas
 * width, and then starts the StartGame coroutine. Each StartGame round clears the previous round's
 * clones and checks whether the current level is won. It then builds either phase 1, where word
 * cards are sorted into "singular" and "plural" buckets, or phase 2, where the player picks the
 * noun that fills a phrase's blank. WSP_Opt reports each drop through the static instance to
 * OnDropCorrect or OnDropWrong, which record the result and restart StartGame with a delay when a
 * round ends. Progress between rounds is carried by currentLevel, activityPhase,
 * firstActivityPhase and the picked flags on pool entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Words_Singular_Plural_1 : Challenge
{
    [Header("Challenge_LIN_VIS_Words_Singular_Plural_1")]
    public int currentLevel;

    /// <summary>
    /// Set in Awake. WSP_Opt and PhraseGramaticalNumber.GetSpr reach the running challenge only
    /// through this field, so if two challenges exist, the last one to run Awake is the one they
    /// call.
    /// </summary>
    public static Challenge_LIN_VIS_Words_Singular_Plural_1 instance;
    public ActivitySlug slug;

    /// <summary>
    /// Index 0 is the phase 1 layout (cards and buckets) and index 1 is the phase 2 layout (phrase,
    /// picture and options). Start hides both, and StartGame shows the one for the current phase.
    /// </summary>
    public GameObject[] activityParts;

    [Header("Challenge P 1")]
    public Color32[] colors;
    int colorIndex;
    /// <summary>
    /// Templates that are cloned under their own parent. ClearGame destroys only active children,
    /// so a template survives clearing only while it stays inactive.
    /// </summary>
    public Transform prefabOption;
    public Transform prefabBox;

    [Header("Challenge P 2")]
    public Text uiTextPhrase;
    public Image uiImageCard;
    public Transform prefabOption2;

    /// <summary>
    /// The whole word pool. An entry is marked picked when it is dealt, so each word is shown at
    /// most once per run.
    /// </summary>
    List<WordGramaticalNumber> words = new List<WordGramaticalNumber>();
    List<WordGramaticalNumber> currentWords = new List<WordGramaticalNumber>();

    List<PhraseGramaticalNumber> phrases = new List<PhraseGramaticalNumber>();
    PhraseGramaticalNumber currentPhrase;

    GridLayoutGroup m_glgOptions, m_glgBoxes;
    HorizontalLayoutGroup m_hlgOptions;

    Level[] challengeLevels;
    Level level;

    AudioPlayer m_audioPlayer;

    VFS vfs, soundsVfs;

    /// <summary>
    /// A quarter of the canvas width. Every cell size, spacing and font size in both phases scales
    /// from this value.
    /// </summary>
    float blockSize;
    int fontSize;

    /// <summary>
    /// activityPhase chooses which StartGame branch runs and goes up together with currentLevel
    /// when a level is won. firstActivityPhase counts phase 1 rounds and chooses which word level
    /// gets dealt.
    /// </summary>
    int activityPhase = 1;
    int firstActivityPhase = 1;

    /// <summary>
    /// The layout groups are read from the templates' parents here so that Start can size them
    /// before the first round is built.
    /// </summary>
    private void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_glgOptions = prefabOption.parent.GetComponent<GridLayoutGroup>();
        m_hlgOptions = prefabOption2.parent.GetComponent<HorizontalLayoutGroup>();
        m_glgBoxes = prefabBox.parent.GetComponent<GridLayoutGroup>();
    }

    // Start is called before the first frame update
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate; // change complexity value if you see it necesary

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset bundle manager present, lookups use bundle-relative roots. Otherwise they
        // use AssetBundle folder paths, with the language folder in upper case, so a language
        // value "en" becomes ".../EN/".
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Words_Singular_Plural_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }
        
        // widthCanvas, which blockSize is derived from below, has to be filled before that
        // derivation.
        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        foreach (GameObject go in activityParts)
        {
            go.SetActive(false);
        }

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Words_Singular_Plural_1:
                // StartGame indexes this array by currentLevel, and the level bar is given the
                // same array.
                challengeLevels = new Level[]
                {
                    new Level(1, 2), //Activity 1
                    new Level(2, 3), //Activity 2
                };

                // Each word level has three singular/plural pairs, six cards in all. That matches
                // the count of six correct drops that OnDropCorrect waits for before ending a
                // phase 1 round.
                words.Add(new WordGramaticalNumber(1, "chicken", "singular"));
                words.Add(new WordGramaticalNumber(1, "chicken_s", "plural"));
                words.Add(new WordGramaticalNumber(1, "leaf", "singular"));
                words.Add(new WordGramaticalNumber(1, "leaf_s", "plural"));
                words.Add(new WordGramaticalNumber(1, "cloud", "singular"));
                words.Add(new WordGramaticalNumber(1, "cloud_s", "plural"));

                words.Add(new WordGramaticalNumber(2, "knife", "singular"));
                words.Add(new WordGramaticalNumber(2, "knife_s", "plural"));
                words.Add(new WordGramaticalNumber(2, "plant", "singular"));
                words.Add(new WordGramaticalNumber(2, "plant_s", "plural"));
                words.Add(new WordGramaticalNumber(2, "flower", "singular"));
                words.Add(new WordGramaticalNumber(2, "flower_s", "plural"));

                // Every phrase is level 2, which is the activityPhase value phase 2 filters on.
                // The first option equals the phrase id and is the answer that matches, and the
                // options are shuffled again before display.
                phrases.Add(new PhraseGramaticalNumber(2, "gorilla", new string[] { "gorilla", "gorilla_s" }));
                phrases.Add(new PhraseGramaticalNumber(2, "flower_s", new string[] { "flower_s", "flower" }));
                phrases.Add(new PhraseGramaticalNumber(2, "grape_s", new string[] { "grape_s", "grape" }));
                phrases.Add(new PhraseGramaticalNumber(2, "shoes", new string[] { "shoes", "shoe" }));
                phrases.Add(new PhraseGramaticalNumber(2, "backpack", new string[] { "backpack", "backpack_s" }));
                phrases.Add(new PhraseGramaticalNumber(2, "car", new string[] { "car", "car_s" }));

                break;
        }

        // Shuffling here makes the dealing order of words and phrases differ from run to run.
        MathUtils.Shuffle(words);
        MathUtils.Shuffle(phrases);

        colorIndex = Random.Range(0, colors.Length);

        // Example: a canvas width of 1200 gives blockSize 300 and fontSize 60. Option cells are
        // then 360×180, bucket cells 450×450, and all spacing 30.
        blockSize = widthCanvas / 4f;
        fontSize = Mathf.RoundToInt(blockSize / 5f);

        m_glgOptions.cellSize = new Vector2(blockSize * 1.2f, blockSize * 0.6f);
        m_glgOptions.spacing = Vector2.one * blockSize / 10f;
        m_glgBoxes.cellSize = Vector2.one * blockSize * 1.5f;
        m_glgBoxes.spacing = Vector2.one * blockSize / 10f;
        m_hlgOptions.spacing = blockSize / 10f;

        uiTextPhrase.fontSize = fontSize;
        // The phrase text and its collider share one size, 3.5×1 block (1050×300 in the example
        // above), so a phase 2 option registers anywhere over the phrase.
        uiTextPhrase.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 3.5f, blockSize);
        uiTextPhrase.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 3.5f, blockSize);
        // The card picture is 1.8 blocks square, 540 in the example above.
        uiImageCard.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 1.8f;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // The level bar starts at level index 0, matching the initial currentLevel.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        StartCoroutine(StartGame()); // start game
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the old clones are still children while the
    /// new round instantiates its own.
    /// </summary>
    void ClearGame()
    {
        foreach (Transform ta in prefabOption.parent)
        {
            if (ta.gameObject.activeInHierarchy)
            {
                Destroy(ta.gameObject);
            }
        }
        foreach (Transform tb in prefabBox.parent)
        {
            if (tb.gameObject.activeInHierarchy)
            {
                Destroy(tb.gameObject);
            }
        }
        foreach (Transform td in prefabOption2.parent)
        {
            if (td.gameObject.activeInHierarchy)
            {
                Destroy(td.gameObject);
            }
        }
    }

    // IE game setup with delay
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // The level is read before the delay, so a level won during the wait is checked against
        // the level index at call time.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay); // wait for new adjustmes

        ClearGame();

        // On a win, currentLevel and activityPhase go up together, so level index 1 leads to
        // activityPhase 2. Once currentLevel passes the last entry, finishChallenge is set and no
        // new round is built.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            activityPhase++;

            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            // The level-completed view is shown for timeShowLevelCompleted seconds before
            // FinishLevelCompleted hides it again.
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            
            switch (activityPhase)
            {
                //Tarjetas
                case 1:
                    activityParts[0].SetActive(true);
                    activityParts[1].SetActive(false);
                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_words_container_by_number", soundsVfs, false);

                    // Deals every unpicked word whose level equals firstActivityPhase, which is
                    // six with the current pool.
                    currentWords = new List<WordGramaticalNumber>();
                    foreach (WordGramaticalNumber w in words)
                    {
                        if (w.level == firstActivityPhase && !w.picked)
                        {
                            w.picked = true;
                            currentWords.Add(w);
                        }
                    }

                    // The grid is enabled while cloning so it places the new cards. After 0.2 s
                    // the colliders are sized from the laid-out rects, and the grid is then
                    // disabled so it no longer repositions cards as they are dragged.
                    m_glgOptions.enabled = true;
                    List<WSP_Opt> optsInGame = new List<WSP_Opt>();
                    foreach (WordGramaticalNumber w in currentWords)
                    {
                        // The clone root is the grid cell, and its child named "DragOpt" carries
                        // the WSP_Opt that gets dragged and configured.
                        Transform clone = Instantiate(prefabOption, prefabOption.parent);
                        WSP_Opt wspOpt = null;
                        foreach (Transform t in clone)
                        {
                            if (t.name == "DragOpt")
                            {
                                wspOpt = t.GetComponent<WSP_Opt>();
                                break;
                            }
                        }
                        wspOpt.Set(w.id, w.gramaNumber, DataController.instance.GetTextNameCharacter(w.id).ToLower(), colors[colorIndex], fontSize);
                        clone.gameObject.SetActive(true);
                        optsInGame.Add(wspOpt);
                        // Example with four colors starting at index 2: the cards get colors 2, 3,
                        // 0, 1, 2, 3.
                        if(colorIndex < colors.Length - 1)
                        {
                            colorIndex++;
                        }
                        else
                        {
                            colorIndex = 0;
                        }
                    }

                    yield return new WaitForSeconds(0.2f);

                    foreach (WSP_Opt wspOpt in optsInGame)
                    {
                        wspOpt.SetColliders();
                    }
                    m_glgOptions.enabled = false;

                    // The bucket order is shuffled. Each bucket's id is the literal that WSP_Opt
                    // compares with a word's gramaNumber, and its sprite is loaded as
                    // "textures/bucket_singular" or "textures/bucket_plural".
                    string[] opts = new string[] { "singular", "plural" };
                    MathUtils.Shuffle(opts);
                    List<WSP_Box> boxesInGame = new List<WSP_Box>();
                    foreach (string match in opts)
                    {
                        WSP_Box wspBox = Instantiate(prefabBox, prefabBox.parent).GetComponent<WSP_Box>();
                        wspBox.Set(match, DataController.instance.GetTextNameCharacter(match), vfs.Get<Sprite>("textures/bucket_" + match), fontSize);
                        wspBox.gameObject.SetActive(true);
                        boxesInGame.Add(wspBox);
                    }

                    yield return new WaitForSeconds(0.2f);

                    foreach (WSP_Box wspBox in boxesInGame)
                    {
                        wspBox.SetColliders();
                    }
                    break;
                //Frases
                case 2:
                    activityParts[0].SetActive(false);
                    activityParts[1].SetActive(true);
                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_complete_phrases_with_sustantive", soundsVfs, false);

                    // Takes the first unpicked level-2 phrase. Because the pool was shuffled in
                    // Start, the phrase order is random.
                    foreach (PhraseGramaticalNumber phrase in phrases)
                    {
                        if(phrase.level == activityPhase && !phrase.picked)
                        {
                            phrase.picked = true;
                            currentPhrase = phrase;
                            break;
                        }
                    }

                    uiTextPhrase.text = currentPhrase.GetPhrase();
                    // Naming the text object after the phrase id matters: WSP_Opt compares the
                    // name of the collider it is over with its own id, and that decides a correct
                    // drop.
                    uiTextPhrase.name = currentPhrase.id;
                    uiImageCard.sprite = currentPhrase.GetSpr();
                    m_hlgOptions.enabled = true;
                    List<WSP_Opt> optsInGame2 = new List<WSP_Opt>();
                    // The options array is shuffled in place, so the answer that matches sits in a
                    // different position each time.
                    MathUtils.Shuffle(currentPhrase.options);
                    foreach (string option in currentPhrase.options)
                    {
                        Transform clone = Instantiate(prefabOption2, prefabOption2.parent);
                        WSP_Opt wspOpt = null;
                        foreach (Transform t in clone)
                        {
                            if (t.name == "DragOpt")
                            {
                                wspOpt = t.GetComponent<WSP_Opt>();
                                break;
                            }
                        }
                        // This overload marks the option as phase 2 and sizes its cell to 1.2×0.6
                        // blocks.
                        wspOpt.Set(option, DataController.instance.GetTextNameCharacter(option).ToLower(), blockSize, fontSize);
                        clone.gameObject.SetActive(true);
                        optsInGame2.Add(wspOpt);
                    }

                    yield return new WaitForSeconds(0.2f);

                    foreach (WSP_Opt wspOpt in optsInGame2)
                    {
                        wspOpt.SetColliders();
                    }
                    m_hlgOptions.enabled = false;
                    break;
            }
        }
    }

    string UNAME_AC = "";
    /// <summary>
    /// The base name is reassigned on every call, so the suffix from the previous drop is
    /// discarded. For example, "UAC_WSP1" plus "S" gives "UAC_WSP1S".
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Words_Singular_Plural_1:
                UNAME_AC = "UAC_WSP1";
                break;
        }
    }

    int firstActivityWordsCounter;
    /// <summary>
    /// Called by WSP_Opt after a matching drop. In phase 1, tw is the card's grammatical number; in
    /// phase 2, id is the option that was dropped.
    /// </summary>
    public void OnDropCorrect(string id, string tw)
    {
        SetACBySlug();

        switch (activityPhase)
        {
            case 1:
                if (!string.IsNullOrEmpty(UNAME_AC))
                {
                    if (tw == "singular")
                    {
                        UNAME_AC += "S";
                    }
                    else if (tw == "plural")
                    {
                        UNAME_AC += "P";
                    }
                    ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC); // send (optionInCardID,stateSend,nameAchievement)
                }
                // On the sixth correct drop, the counter resets and firstActivityPhase goes up, so
                // the next round deals level 2 words. StartGame then runs after 3 s, once the
                // congratulation has had time to play.
                firstActivityWordsCounter++;
                if (firstActivityWordsCounter == 6)
                {
                    m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f);
                    firstActivityWordsCounter = 0;
                    ChallengeController.instance.leverBar.IncreaseLevelBar();
                    firstActivityPhase++;
                    StartCoroutine(StartGame(3f));
                }
                else
                {
                    m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success") }, 0.1f);
                }
                break;
            case 2:
                if (!string.IsNullOrEmpty(UNAME_AC))
                {
                    // In phase 2, the number is inferred from the "_s" substring: "flower_s" gives
                    // P, while "shoes" gives S because it contains no "_s".
                    if (!id.Contains("_s"))
                    {
                        UNAME_AC += "S";
                    }
                    else if (id.Contains("_s"))
                    {
                        UNAME_AC += "P";
                    }
                    ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC); // send (optionInCardID,stateSend,nameAchievement)
                }
                // The length returned by PlaySequence sets the wait, so the next round starts one
                // second after the success sound, the phrase clip "p_" + id and the congratulation
                // have played.
                float wait = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>("p_" + id), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f);
                UIViewsController.instance.companionMsg.HideMessageNow();
                ChallengeController.instance.leverBar.IncreaseLevelBar();
                // The completed phrase stays on screen while that wait runs.
                uiTextPhrase.text = currentPhrase.GetPhraseCompleted();
                StartCoroutine(StartGame(wait + 1f));
                break;
        }
    }

    /// <summary>
    /// Records the wrong drop only. The round does not advance, and the card stays in play for
    /// another try.
    /// </summary>
    public void OnDropWrong(string id, string tw)
    {
        SetACBySlug();

        switch (activityPhase)
        {
            case 1:
                if (!string.IsNullOrEmpty(UNAME_AC))
                {
                    if (tw == "singular")
                    {
                        UNAME_AC += "S";
                    }
                    else if (tw == "plural")
                    {
                        UNAME_AC += "P";
                    }
                    ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC); // send (optionInCardID,stateSend,nameAchievement)
                }
                break;
            case 2:
                if (!string.IsNullOrEmpty(UNAME_AC))
                {
                    if (!id.Contains("_s"))
                    {
                        UNAME_AC += "S";
                    }
                    else if (id.Contains("_s"))
                    {
                        UNAME_AC += "P";
                    }
                    ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC); // send (optionInCardID,stateSend,nameAchievement)
                }
                break;
        }

        // The wrong-drop sound and the try-again clip play in both phases.
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f);
    }

    /// <summary>
    /// Called when an option is pressed. Stopping first keeps presses in quick succession from
    /// overlapping, and the clip is looked up by the option id in the sound locations.
    /// </summary>
    public void PlayAudio(string id)
    {
        aEnv.Stop();
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }

    /// <summary>
    /// The id is the key used for the displayed name, the sound and the achievement card. The word
    /// is looked up at construction, so DataController.instance must exist when Start builds the
    /// pool.
    /// </summary>
    public class WordGramaticalNumber
    {
        public int level;
        public string id;
        public string gramaNumber;
        public string word;
        public bool picked;

        public WordGramaticalNumber(int _level, string _id, string _gramaNumber)
        {
            level = _level;
            id = _id;
            gramaNumber = _gramaNumber;
            word = DataController.instance.GetTextNameCharacter(id);
            picked = false;
        }
    }

    /// <summary>
    /// The phrase text is looked up with the key "p_wsp_1_" + id + "_partial", for example
    /// "p_wsp_1_car_partial". Each "_" in that text marks the blank.
    /// </summary>
    public class PhraseGramaticalNumber
    {
        public int level;
        public string id;
        public string phrase;
        public string word;
        public string[] options;
        public bool picked;

        public PhraseGramaticalNumber(int _level, string _id, string[] _opts)
        {
            level = _level;
            id = _id;
            phrase = DataController.instance.GetTextActivities("p_wsp_1_" + id + "_partial");
            word = DataController.instance.GetTextNameCharacter(id);
            options = _opts;
            picked = false;
        }

        /// <summary>
        /// Example: if the looked-up name of "gorilla" has 7 characters, every "_" in the phrase
        /// becomes 7 underscores, padded with three spaces on each side and wrapped in a black
        /// color tag.
        /// </summary>
        public string GetPhrase()
        {
            string blank = "";
            for (int i = 0; i < word.Length; i++)
            {
                blank += "_";
            }
            blank = "<color=black>   " + blank + "   </color>";
            return phrase.Replace("_", blank);
        }

        /// <summary>
        /// Loads the sprite id + "_1", for example "car_1", through the running challenge's vfs.
        /// The instance therefore has to be set before this is called.
        /// </summary>
        public Sprite GetSpr()
        {
            return instance.vfs.Get<Sprite>(id + "_1");
        }

        /// <summary>
        /// Every "_" in the phrase becomes the name in lower case.
        /// </summary>
        public string GetPhraseCompleted()
        {
            return phrase.Replace("_", word.ToLower());
        }
    }

    public enum ActivitySlug
    {
        LIN_VIS_Words_Singular_Plural_1 = 0,
    }
}
