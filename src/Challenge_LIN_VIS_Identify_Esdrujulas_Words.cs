/*
 * Runs a two-level Unity challenge around instrument stickers. On level 0 the player taps cards,
 * and any card whose option is not a distractor counts as a hit; on level 1 the player fills one
 * input block per saved word. Start sets up the asset paths, layout scaling, level list and
 * shuffled element pool, then starts the StartGame coroutine. StartGame clears the board, moves to
 * the next level when the current one reports a win, and builds the stage for currentLevel.
 * OnSelectElement and ValidateInputs lead into OnDropCorrect or OnDropWrong, and
 * elementsSavedForTextInput carries the level 0 hits into level 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Identify_Esdrujulas_Words : Challenge
{
    /// <summary>
    /// This enum has a single value; Start and SetACBySlug switch on it to choose their data.
    /// </summary>
    public enum ActivitySlug
    {
        LIN_VIS_Identify_Esdrujulas_Words = 0,
    }

    [Header("===== LIN_VIS_Identify_Esdrujulas_Words =====")]
    
    public int currentLevel = 0;

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Esdrujulas_Words instance;

    public ActivitySlug slug;

    AudioPlayer m_audioPlayer;
    CanvasGroup m_canvasGroupMain;
    ProceduralImageGroup m_proceduralImageGroup;

    /// <summary>
    /// Built in Start; level is refreshed from this array at the start of each StartGame call.
    /// </summary>
    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;

    /// <summary>
    /// Shuffled pool of every option; StartGame picks the level 0 cards from it.
    /// </summary>
    List<ElementOption> elements = new List<ElementOption>();
    /// <summary>
    /// Options shown as cards on level 0; OnSelectElement checks taps against this list.
    /// </summary>
    List<ElementOption> elementsInGame = new List<ElementOption>();
    /// <summary>
    /// Filled by OnDropCorrect with each level 0 hit, then turned into input blocks on level 1.
    /// </summary>
    List<ElementOption> elementsSavedForTextInput = new List<ElementOption>();

    /// <summary>
    /// Input blocks created on level 1; ValidateInputs reads their checkmark and text.
    /// </summary>
    List<ChunkWord_Inputfield> inputsInGame = new List<ChunkWord_Inputfield>();

    /// <summary>
    /// vfs serves sprites and soundsVfs serves audio clips; Start adds their search locations.
    /// </summary>
    VFS vfs, soundsVfs;

    /// <summary>
    /// A quarter of the canvas width, used as the unit for scaling rects, texts, spacing and grids.
    /// </summary>
    float blockSize;
    
    /// <summary>
    /// stages[0] holds the cards and stages[1] the inputs; ClearGame hides both and StartGame shows
    /// one of them.
    /// </summary>
    public CanvasGroup[] stages;

    public ParticleSystem particleNotes;
    public Image shelfImage;

    [Header("===== 01 =====")]
    
    public GameObject elementPrefab;
    
    /// <summary>
    /// Hits needed per level: three card taps on level 0, and one full successful ValidateInputs on
    /// level 1.
    /// </summary>
    int[] targetElementsByLevel;

    [Header("===== 02 =====")]
    
    public GameObject prefabInputBlock;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridLayouts;
    public VerticalLayoutGroup[] verticalGridLayouts;
    public ChallengeText[] texts;

    /// <summary>
    /// Hits in the current level; reset to 0 once it reaches the level's target.
    /// </summary>
    int correctsCount;

    [System.Serializable]
    public class ElementOption
    {
        public int level;
        public string id;
        public bool distractor = false;

        public ElementOption(int level, string id, bool distractor = false)
        {
            this.level = level;
            this.id = id;
            this.distractor = distractor;
        }

        /// <summary>
        /// Builds the key "sticker_&lt;id&gt;_1", first mapping "cake_2" to "cake" so both ids
        /// share one sticker.
        /// </summary>
        public Sprite GetSprite(VFS vfs)
        {
            string id = this.id;
            switch (id)
            {
                case "cake_2":
                    id = "cake";
                    break;
            }
            return vfs.Get<Sprite>("sticker_" + id + "_1");
        }
    }

    /// <summary>
    /// Adds an AudioPlayer if none is attached. The CanvasGroup and ProceduralImageGroup are used
    /// in Start without null checks.
    /// </summary>
    private void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }

        m_canvasGroupMain = GetComponent<CanvasGroup>();

        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    // Use this for initialization
    void Start()
    {
        // In the macOS editor the language is forced to Spanish before any path below reads
        // DataController.lang.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        UIViewsController.instance.companionMsg.SetBetoBanner();
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, lookups use the root and language folders;
        // otherwise they use project folders under AssetBundle/.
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
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Names/");

            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Esdrujulas_Words/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Runs before widthCanvas is read to compute blockSize.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Esdrujulas_Words:
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 1),
                    new NorriRex.Level(2, 1)
                };
                // The index follows challengeLevels: 3 hits on the first level and 1 on the
                // second.
                targetElementsByLevel = new int[] { 3, 1 };

                elements = new List<ElementOption>()
                {
                    new ElementOption(1, "xylophone"),
                    new ElementOption(1, "triangle"),
                    new ElementOption(1, "harmonica"),
                    new ElementOption(1, "organ"),
                    new ElementOption(1, "zither"),
                    new ElementOption(1, "flute", true),
                    new ElementOption(1, "accordeon", true),
                    new ElementOption(1, "violin", true),
                    new ElementOption(1, "tambourine", true),
                    new ElementOption(1, "trumpet", true)
                };
                // Shuffling changes which three targets and which distractors StartGame picks
                // first.
                MathUtils.Shuffle<ElementOption>(elements);
                break;
        }

        // For example, a canvas 1080 units wide gives a blockSize of 270.
        blockSize = widthCanvas / 4;

        foreach (ChallengeRect rect in rects)
        {
            rect.Scale(blockSize, false, 0.80f);
        }

        foreach (ChallengeText text in texts)
        {
            text.Scale(blockSize, 8);
        }

        foreach (VerticalLayoutGroup verticalLayout in verticalGridLayouts)
        {
            verticalLayout.spacing = blockSize / 3;
        }

        foreach (ChallengeGridLayoutGroup grid in gridLayouts)
        {
            grid.Scale(blockSize);
        }

        m_proceduralImageGroup.Set(widthCanvas);

        // The board stays hidden and locked until StartGame builds a stage and the instruction has
        // played.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;

        shelfImage.sprite = vfs.Get<Sprite>("shelf");

        foreach (CanvasGroup cg in stages)
        {
            cg.alpha = 0;
        }

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Destroys only active children under the card parent, so the inactive elementPrefab template
    /// survives and can be instantiated again.
    /// </summary>
    void ClearGame()
    {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;

        foreach (Transform child in elementPrefab.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject);
            }
        }

        foreach (CanvasGroup cg in stages)
        {
            cg.alpha = 0;
        }
    }

    /// <summary>
    /// Picks level before waiting, so it uses currentLevel as it stood when the coroutine began.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // On a win, currentLevel advances. Passing the last level sets finishChallenge, which
        // skips the stage-building block below.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            // The level-complete display receives the already incremented currentLevel.
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            string instruction = "companion_select_instruments_esdrujula";
            float timeToWaitInstruction = 0;

            foreach (ChallengeGridLayoutGroup grid in gridLayouts)
            {
                grid.layout.enabled = true;
            }

            // Level 0 takes the first three non-distractor options from the shuffled pool, then
            // adds distractors until there are six. With this data that gives 3 targets and 3
            // distractors.
            if (currentLevel == 0)
            {
                elementsInGame = new List<ElementOption>();

                foreach (ElementOption eo in elements)
                {
                    if (eo.level == (currentLevel + 1) && !eo.distractor)
                    {
                        elementsInGame.Add(eo);
                        if (elementsInGame.Count == targetElementsByLevel[currentLevel])
                        {
                            break;
                        }
                    }
                }
                foreach (ElementOption eo in elements)
                {
                    if (eo.level == (currentLevel + 1) && eo.distractor)
                    {
                        elementsInGame.Add(eo);
                        if (elementsInGame.Count == 6)
                        {
                            break;
                        }
                    }
                }
                MathUtils.Shuffle<ElementOption>(elementsInGame);

                foreach (ElementOption eo in elementsInGame)
                {
                    // The card name is the option id; OnSelectElement and PlayAudioElement look up
                    // the option and its clip by that name.
                    GameObject card = Instantiate(elementPrefab, elementPrefab.transform.parent);
                    card.name = eo.id;
                    card.GetComponent<Image>().sprite = eo.GetSprite(vfs);
                    card.SetActive(true);
                }

                stages[0].alpha = 1;
            }
            else
            {
                instruction = "companion_write_esdrujulas_words";

                // Falls back to a fixed word list when nothing was saved from level 0.
                if(elementsSavedForTextInput.Count == 0)
                {
                    elementsSavedForTextInput = new List<ElementOption>()
                    {
                        new ElementOption(1, "xylophone"),
                        new ElementOption(1, "triangle"),
                        new ElementOption(1, "harmonica"),
                        new ElementOption(1, "organ")
                    };
                }
                // One input block per saved option; after three level 0 hits this makes three
                // blocks.
                foreach (ElementOption eo in elementsSavedForTextInput)
                {
                    ChunkWord_Inputfield cw = Instantiate(prefabInputBlock, prefabInputBlock.transform.parent).GetComponent<ChunkWord_Inputfield>();
                    cw.Set(eo.id, eo.GetSprite(vfs));
                    cw.gameObject.SetActive(true);
                    inputsInGame.Add(cw);
                }

                stages[1].alpha = 1;
            }

            m_canvasGroupMain.alpha = 1;

            // Layouts are enabled for one short wait so the grids place the new children, then
            // disabled so they stop repositioning them.
            yield return new WaitForSeconds(0.1f);

            foreach (ChallengeGridLayoutGroup grid in gridLayouts)
            {
                grid.layout.enabled = false;
            }

            ChallengeController.instance.ShowUICanvas();

            // Input is unlocked only after the instruction message's duration has passed.
            timeToWaitInstruction = UIViewsController.instance.companionMsg.ShowMessageByID(instruction, soundsVfs);
            yield return new WaitForSeconds(timeToWaitInstruction);

            m_canvasGroupMain.interactable = true;
        }
    }

    /// <summary>
    /// Finds a non-distractor option in elementsInGame whose id equals the tapped card's name. A
    /// hit shows the card's first child and disables its button, so the same card cannot count
    /// twice.
    /// </summary>
    public void OnSelectElement(Transform t)
    {
        bool isCorrect = false;
        string id = t.name;
        ElementOption eoSelected = null;

        foreach (ElementOption eo in elementsInGame)
        {
            if (eo.id == id && !eo.distractor)
            {
                eoSelected = eo;

                isCorrect = true;
                break;
            }
        }

        if (isCorrect)
        {
            OnDropCorrect(id, eoSelected);

            t.GetChild(0).transform.gameObject.SetActive(true);
            t.GetComponent<Button>().interactable = false;
        }
        else
        {
            OnDropWrong(id);
        }
    }

    /// <summary>
    /// Counts as correct only when every block shows its checkmark and has text. With no blocks
    /// both flags stay true, so it counts as correct. An empty or unchecked block does nothing,
    /// with no error feedback.
    /// </summary>
    public void ValidateInputs()
    {
        bool allInputsAreCorrect = true;
        bool allInputsAreFilled = true;

        foreach(ChunkWord_Inputfield cw in inputsInGame)
        {
            if (!cw.uiCheckmark.activeInHierarchy)
            {
                allInputsAreCorrect = false;
            }

            if (string.IsNullOrEmpty(cw.uiInput.text))
            {
                allInputsAreFilled = false;
            }
        }

        if (allInputsAreFilled)
        {
            if(allInputsAreCorrect)
            {
                OnDropCorrect();
            }
        }
    }
    
    public void PlayAudioSuccess()
    {
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN") });
    }

    public void PlayAudioError()
    {
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });
    }
    
    /// <summary>
    /// The clip key is the transform name, which is the element id for cards.
    /// </summary>
    public void PlayAudioElement(Transform t)
    {
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { soundsVfs.Get<AudioClip>(t.name) });
    }

    /// <summary>
    /// Stays empty for this slug; OnDropCorrect and OnDropWrong skip the card update when it is
    /// empty.
    /// </summary>
    string UNAME_AC = "";

    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Esdrujulas_Words:
                UNAME_AC = "";
                break;
        }
    }

    /// <summary>
    /// Plays the success sound, the word, its "i_" clip and a random congratulation. The sequence
    /// length delays the next StartGame. On level 0 it also saves eo for the input stage.
    /// </summary>
    public void OnDropCorrect(string id = "", ElementOption eo = null)
    {
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC) && !string.IsNullOrEmpty(id))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        float timeToWaitCongratulation = m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                soundsVfs.Get<AudioClip>(id),
                soundsVfs.Get<AudioClip>("i_" + id),
                ChallengeController.instance.GetAudioClipRandomCongratulation()});

        if (currentLevel == 0)
        {
            particleNotes.Play();
            elementsSavedForTextInput.Add(eo);
        }

        correctsCount++;

        // For example, the third level 0 hit makes 3 == 3: the counter resets, the board locks,
        // the level bar advances, and StartGame runs after the congratulation plus 0.2 seconds.
        if (correctsCount == targetElementsByLevel[currentLevel])
        {
            correctsCount = 0;

            m_canvasGroupMain.interactable = false;

            UIViewsController.instance.companionMsg.HideMessageNow();

            ChallengeController.instance.leverBar.IncreaseLevelBar();

            StartCoroutine(StartGame(timeToWaitCongratulation + 0.2f));
        }
    }

    /// <summary>
    /// On level 0 it shows "&lt;Name&gt; &lt;not-esdrujula text&gt;" and plays the matching clips;
    /// on level 1 it plays a try-again clip instead.
    /// </summary>
    public void OnDropWrong(string id = "")
    {
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC) && !string.IsNullOrEmpty(id))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        if (currentLevel == 0)
        {
            string textToShow = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(id)) + " " + DataController.instance.GetTextActivities("companion_word_is_not_esdrujula");
            UIViewsController.instance.companionMsg.SetLinesByLeght(textToShow);
            UIViewsController.instance.companionMsg.ShowMessage(0);
            m_audioPlayer.PlaySequence(sounds[0],
                new AudioClip[] {
                    GetAudioClip("Touch/card_wrong", "EN"),
                    soundsVfs.Get<AudioClip>(id),
                    soundsVfs.Get<AudioClip>("companion_word_is_not_esdrujula")
                });
        }
        else
        {
            m_audioPlayer.PlaySequence(sounds[0],
                new AudioClip[] {
                    GetAudioClip("Touch/card_wrong", "EN"),
                    soundsVfs.Get<AudioClip>(id),
                    ChallengeController.instance.GetAudioClipTryAgain()
                });
        }
    }
}
