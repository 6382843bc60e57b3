/*
 * Runs a counting challenge in which a phrase is shown with a picture and its audio. The player
 * drags a number card for how many words the phrase has, then another card for how many syllables
 * it has. Start sets up asset lookups and the phrase groups for the chosen activity. StartGame
 * then runs each round: it checks level completion, picks an unused group of the current level,
 * builds five candidate numbers per phase and plays the instructions. Number cards report drops
 * through OptionRight and OptionWrong. A right word count leads to NextPhase for syllables, a
 * right syllable count starts the next round, and FSC games skip the word phase. SylWordGroup
 * holds a phrase's words and derives its audio key, display text and counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Information_Integration_Cards_1 : Challenge
{
    /// <summary>
    /// Set in Awake and read by every number card to report taps and drops, so cards reach
    /// whichever instance woke last.
    /// </summary>
    public static Challenge_LIN_VIS_Information_Integration_Cards_1 instance;

    /// <summary>
    /// Current phase. Its name, "Words" or "Syl", is compared with the name of the collider a card
    /// enters, so the drop zones must carry these names.
    /// </summary>
    public enum IIC_GameMode
    {
        Words,//palabras
        Syl//silabas
    }

    /// <summary>
    /// Picks the phrase set, the achievement key and the asset folder used in Start; FSC_MX also
    /// gets a smaller phrase picture in AdjustUI.
    /// </summary>
    public enum ActivitySlug
    {
        LIN_VIS_Information_Integration_Cards_1,
        LIN_VIS_Information_Integration_Cards_FSC_MX
    }

    public IIC_GameMode gameMode;
    public ActivitySlug activitySlug;

    [Header("====GAME===")]
    public Color32 colorWord;
    public Color32 colorSyllable;
    public RectTransform rectPhraseIcon;
    public GridLayoutGroup m_glgPhrase;
    public GridLayoutGroup m_glgDropZone;
    public GridLayoutGroup m_glgOptions;

    public CanvasGroup fx_glowWord;
    public CanvasGroup fx_glowSyllable;

    public CanvasGroup canvasGroupPhrase;
    public CanvasGroup canvasGroupDropZone;
    public CanvasGroup canvasGroupOptions;

    public Text uiTextPhrase;
    public Text uiTextWords;
    public Text uiTextSyllables;
    public Text uiSignWord;
    public Text uiSignSyl;
    public GameObject uiCardWord;
    public GameObject uiCardSyl;

    SyllableController m_syllableController;
    /// <summary>
    /// Achievement key set in Start per slug; while it is empty, results are not sent to
    /// SetOptionInCard.
    /// </summary>
    private string UNAME_AC = "";

    /// <summary>
    /// Filled in Start; each group is marked picked once used and is not offered again.
    /// </summary>
    public List<SylWordGroup> words = new List<SylWordGroup>();
    SylWordGroup currentGroup;
    /// <summary>
    /// Right answers for the current group, compared with each card's value when the cards are
    /// made.
    /// </summary>
    int countWords;
    int countSyllables;

    private Button buttonWord, buttonSyl;
    private Image imagePhraseIcon;

    /// <summary>
    /// Five candidate numbers shown as cards in each phase, built in StartGame so that they contain
    /// the right count.
    /// </summary>
    private int[] poolWords;
    private int[] poolSyllables;

    /// <summary>
    /// Cards created since the last ClearGame; both phases append to it, and locking or unlocking
    /// walks the whole list.
    /// </summary>
    public List<Information_Integration_Number> cardsInGame = new List<Information_Integration_Number>();

    public GameObject wordsDrop;
    /// <summary>
    /// The word and syllable buttons are the parents of the two answer cards. The phrase text gets
    /// a Button added at runtime, so tapping it replays the phrase audio.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        imagePhraseIcon = rectPhraseIcon.GetComponent<Image>();
        buttonWord = uiCardWord.transform.parent.GetComponent<Button>();
        buttonSyl = uiCardSyl.transform.parent.GetComponent<Button>();

        buttonWord.onClick.AddListener(() => ShowWords());
        buttonSyl.onClick.AddListener(() => ShowSyls());
        uiTextPhrase.gameObject.AddComponent<Button>().onClick.AddListener(() => PlayPhrase());
    }

    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    private VFS vfs;
    private VFS soundsVfs;

    private int currentLevel = 0;
    /// <summary>
    /// Uses two lookups: vfs for textures and prefabs, and soundsVfs for audio. With an ABManager
    /// instance, both read asset bundles under the upper-case language folder, and vfs also reads
    /// the root. Otherwise they read the activity's folder under AssetBundle/Challenges, and audio
    /// also reads the teacher syllable and number folders.
    /// </summary>
    IEnumerator Start()
    {
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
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
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Each activity defines three levels with three phrase groups each. The level passed to
        // SylWordGroup must equal the level's index plus one, since StartGame filters groups by
        // currentLevel + 1.
        switch (activitySlug)
        {
            case ActivitySlug.LIN_VIS_Information_Integration_Cards_1:
                UNAME_AC = "UAC_IICF1";
                challengeLevels = new NorriRex.Level[]
                {
                new NorriRex.Level(1,2),
                new NorriRex.Level(2,2),
                new NorriRex.Level(3,2)
                };

                //LEVEL1
                yield return new WaitForSeconds(0.5f);
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "susi"), new SylWord(1, "cries") }));
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "marco"), new SylWord(1, "paints") }));
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "lulu"), new SylWord(1, "dances") }));
                //LEVEL2
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "ana"), new SylWord(2, "touch"), new SylWord(2, "flute") }));
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "memo"), new SylWord(2, "is"), new SylWord(2, "goalkeeper") }));
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "rafa"), new SylWord(2, "sweeps"), new SylWord(2, "the_la"), new SylWord(2, "street") }));
                //LEVEL3
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "the_el"), new SylWord(3, "mailman"), new SylWord(3, "carry"), new SylWord(3, "the_las"), new SylWord(3, "letters") }));
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "gus"), new SylWord(3, "play"), new SylWord(3, "with"), new SylWord(3, "cube_s") }));
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "jose"), new SylWord(3, "has"), new SylWord(3, "a"), new SylWord(3, "horse") }));
                break;
            case ActivitySlug.LIN_VIS_Information_Integration_Cards_FSC_MX:
                UNAME_AC = "UAC_IICF2";
                challengeLevels = new NorriRex.Level[]
                {
                new NorriRex.Level(1,2),
                new NorriRex.Level(2,2),
                new NorriRex.Level(3,2)
                };

                //LEVEL1
                yield return new WaitForSeconds(0.5f);
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "the"), new SylWord(1, "shrimp") }));
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "the"), new SylWord(1, "fish") }));
                words.Add(new SylWordGroup(1, new SylWord[] { new SylWord(1, "the_la"), new SylWord(1, "jellyfish") }));
                //LEVEL2
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "the_la"), new SylWord(2, "whale"), new SylWord(2, "sings") }));
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "the"), new SylWord(2, "octopus"), new SylWord(2, "has"), new SylWord(2, "tentacles") }));
                words.Add(new SylWordGroup(2, new SylWord[] { new SylWord(2, "the"), new SylWord(2, "dolphin"), new SylWord(2, "jumps") }));
                //LEVEL3
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "the_la"), new SylWord(3, "oyster"), new SylWord(3, "has"), new SylWord(3, "pearls"), new SylWord(3, "inside") }));
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "the_la"), new SylWord(3, "piranha"), new SylWord(3, "is"), new SylWord(3, "carnivore") }));
                words.Add(new SylWordGroup(3, new SylWord[] { new SylWord(3, "the"), new SylWord(3, "fish"), new SylWord(3, "is"), new SylWord(3, "very"), new SylWord(3, "fast") }));
                break;
            default:
                break;
        }

        // Timer, UI and level bar start only after the groups have been loaded following the
        // half-second wait.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);


        // FSC games skip the word-count phase, so its drop zone is hidden.
        if (DataController.instance.IsFSC())
        {
            wordsDrop.SetActive(false);
        }

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Resets the board between rounds. It hides both answer cards, locks the buttons and makes all
    /// three groups transparent at once. It also destroys the option cards and re-enables the grid
    /// so the next batch is laid out.
    /// </summary>
    private void ClearGame()
    {
        uiCardWord.SetActive(false);
        uiCardSyl.SetActive(false);
        buttonWord.interactable = false;
        buttonSyl.interactable = false;

        canvasGroupPhrase.alpha = 0;
        canvasGroupDropZone.alpha = 0;
        canvasGroupOptions.alpha = 0;
        cardsInGame = new List<Information_Integration_Number>();

        foreach (Transform t in m_glgOptions.transform)
        {
            Destroy(t.gameObject);
        }
        countWords = 0;
        countSyllables = 0;
        m_glgOptions.enabled = true; //temporal
    }

    /// <summary>
    /// Called from Start with the default delay, and after each right syllable answer with 3 s so
    /// the success effects play before the board clears. level is read before currentLevel changes,
    /// so the win check applies to the level just played.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            // On a win the level index advances. Passing the last level only sets finishChallenge,
            // which skips the round setup below, while FinishLevelCompleted still runs.
            currentLevel++;
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            List<SylWordGroup> wordsRnd = new List<SylWordGroup>();

            // Only unpicked groups of the current level qualify; the integer Random.Range excludes
            // its upper bound, so every index of wordsRnd can be drawn.
            foreach (SylWordGroup sylgroup in words)
            {
                if (sylgroup.level == (currentLevel + 1) && !sylgroup.picked)
                {
                    wordsRnd.Add(sylgroup);
                }
            }

            currentGroup = wordsRnd[Random.Range(0, wordsRnd.Count)];
            currentGroup.picked = true;

            countWords = currentGroup.GetWordsTotal();
            countSyllables = currentGroup.GetSyllablesTotal();

            //calculo de pool de palabras
            int[] poolWordsTemp = m_syllableController.ShuffleArray(new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            // Takes the first five of the shuffled 1–9, so the candidates are distinct.
            poolWords = new int[5];
            for (int i = 0; i < 5; i++)
            {
                poolWords[i] = poolWordsTemp[i];
            }

            // If the right count is missing, one slot is overwritten; the excluded upper bound
            // limits that slot to indices 0 to 3. Example: count 4 with candidates 7,2,9,1,5 puts
            // 4 in place of one of 7,2,9,1. A count above 9 is inserted the same way.
            bool included = false;
            foreach (int palabra in poolWords)
            {
                if (palabra == countWords)
                {
                    included = true;
                    break;
                }
            }

            if (!included)
            {
                poolWords[Random.Range(0, poolWords.Length - 1)] = countWords;
            }

            //calculo de pool de silabas
            int[] poolSyllablesTemp = m_syllableController.ShuffleArray(new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            // Same selection for syllables, from a separate shuffle.
            poolSyllables = new int[5];
            for (int i = 0; i < 5; i++)
            {
                poolSyllables[i] = poolSyllablesTemp[i];
            }

            included = false;
            foreach (int palabra in poolSyllables)
            {
                if (palabra == countSyllables)
                {
                    included = true;
                    break;
                }
            }

            if (!included)
            {
                poolSyllables[Random.Range(0, poolSyllables.Length - 1)] = countSyllables;
            }



            uiTextPhrase.text = currentGroup.CreatePhrase();
            // The picture is found under textures/ by the group's audio key, the same key used for
            // the phrase sound.
            imagePhraseIcon.sprite = vfs.Get<Sprite>("textures/" + currentGroup.audio);
            CreateWordsCards();
            // The grid places the new cards during this wait and is then disabled, so dragging is
            // not undone by the layout; each card records its laid-out position a second after
            // Set.
            yield return new WaitForSeconds(0.1f);

            m_glgOptions.enabled = false;

            // FSC uses its own instruction text and clip, selected by the "_fsc" suffix.
            string textKey = "companion_read_phrase_and_count";
            if (DataController.instance.IsFSC())
            {
                textKey += "_fsc";
            }

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(textKey) + "...");
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + textKey);
            aEnv.Play();
            UIViewsController.instance.companionMsg.ShowMessage();
            // Waits for the instruction to finish before showing the phrase; the clip's length is
            // read here.
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);



            LeanTween.alphaCanvas(canvasGroupPhrase, 1, 1); //show phrase
            // The phrase audio is optional; without it the flow continues with no extra wait.
            aEnv.clip = soundsVfs.Get<AudioClip>(currentGroup.audio);
            if (aEnv.clip != null)
            {
                aEnv.Play();
                yield return new WaitForSeconds(aEnv.clip.length + 1);
            }

            // FSC goes straight to the syllable phase. Otherwise the word cards and word button
            // unlock only after the drag instruction ends.
            if (DataController.instance.IsFSC())
            {
                LeanTween.alphaCanvas(canvasGroupDropZone, 1, 0.5f);
                StartCoroutine(NextPhase(0.0f));
            }
            else
            {
                UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_drag_red_box"));
                aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_drag_red_box");
                aEnv.Play();
                UIViewsController.instance.companionMsg.ShowMessage();
                LeanTween.alphaCanvas(canvasGroupDropZone, 1, 0.5f);

                yield return new WaitForSeconds(aEnv.clip.length + 0.5f);

                LeanTween.alphaCanvas(canvasGroupOptions, 1, 0.3f);
                foreach (var c in cardsInGame)
                {
                    c.interactable = true;
                }

                buttonWord.interactable = true;
            }
         }
    }

    /// <summary>
    /// Sizes every card from the canvas width: 60% of it on tablets, 80% otherwise, minus a tenth,
    /// split among the options and capped at 100. Example: a phone canvas 500 wide gives 400, then
    /// (400 − 40) / 5 = 72. Options become 72×100.8, drop zones 100.8×129.6 and the phrase picture
    /// 230.4 (144 for FSC_MX), with phrase font 36 and sign fonts 24.
    /// </summary>
    private void AdjustUI(int numberOptions)
    {
        float canvasWidthWithPercentageSize = 0;

        if (WelveLorInfo.IsTablet())
        {
            canvasWidthWithPercentageSize = widthCanvas * 0.6f;
            m_glgOptions.spacing = new Vector2(10, 10);
        }
        else
        {
            canvasWidthWithPercentageSize = widthCanvas * 0.8f;
            m_glgOptions.spacing = new Vector2(5, 5);
        }
        
        // largo total menos 1/10 de cada borde
        float optionWidth = (canvasWidthWithPercentageSize - canvasWidthWithPercentageSize / 10) / numberOptions;
        optionWidth = optionWidth > 100f ? 100f : optionWidth;
        m_glgOptions.cellSize = new Vector2(optionWidth, optionWidth * 1.4f); //1.4 es el aspect ratio de la option
        m_glgDropZone.cellSize = new Vector2(optionWidth * 1.4f, optionWidth * 1.8f);
        m_glgPhrase.cellSize = Vector2.one * optionWidth * 3.2f;

        if (activitySlug == ActivitySlug.LIN_VIS_Information_Integration_Cards_FSC_MX)
        {
            m_glgPhrase.cellSize = Vector2.one * optionWidth * 2f;
        }

        // The glow effects are square, as wide as a drop-zone cell.
        RectTransform rtWordCard = fx_glowWord.GetComponent<RectTransform>();
        RectTransform rtSyllableCard = fx_glowSyllable.GetComponent<RectTransform>();
        rtWordCard.sizeDelta = new Vector2(optionWidth * 1.4f, optionWidth * 1.4f);
        rtSyllableCard.sizeDelta = new Vector2(optionWidth * 1.4f, optionWidth * 1.4f);

        uiTextPhrase.fontSize = Mathf.RoundToInt(optionWidth / 2);
        uiSignWord.fontSize = Mathf.RoundToInt(optionWidth / 3);
        uiSignSyl.fontSize = Mathf.RoundToInt(optionWidth / 3);
    }

    /// <summary>
    /// Starts the syllable phase. It locks both buttons and waits (2 s after a right word answer, 0
    /// in FSC). It then replaces the option cards with syllable cards using the same
    /// layout-then-disable step as StartGame. Cards and the syllable button unlock after the
    /// instruction clip ends.
    /// </summary>
    IEnumerator NextPhase(float wfs = 2f)
    {
        buttonWord.interactable = false;
        buttonSyl.interactable = false;
        yield return new WaitForSeconds(wfs);

        canvasGroupOptions.alpha = 0;
        foreach (Transform t in m_glgOptions.transform)
        {
            Destroy(t.gameObject);
        }
        m_glgOptions.enabled = true;
        CreateSyllableCards();
        yield return new WaitForSeconds(0.1f);
        m_glgOptions.enabled = false;

        LeanTween.alphaCanvas(canvasGroupOptions, 1, 0.3f);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_drag_blue_box"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_drag_blue_box");
        aEnv.Play();
        UIViewsController.instance.companionMsg.ShowMessage();

        yield return new WaitForSeconds(aEnv.clip.length + 0.5f);

        foreach (var c in cardsInGame)
        {
            c.interactable = true;
        }
        buttonSyl.interactable = true;
    }

    /// <summary>
    /// Switches gameMode to Words before the cards exist, since cards compare it with drop-zone
    /// names. Each card learns whether its value equals the word count, and is locked until the
    /// instructions finish.
    /// </summary>
    private void CreateWordsCards()
    {
        gameMode = IIC_GameMode.Words;
        GameObject information_integration_number_prefab = vfs.Get<GameObject>("prefabs/NumberCard");
        foreach (int value in poolWords)
        {
            GameObject cardNumber = Instantiate(information_integration_number_prefab, m_glgOptions.transform);
            Information_Integration_Number iin = cardNumber.GetComponent<Information_Integration_Number>();
            iin.Set(value, colorWord, (value == countWords));
            iin.interactable = false;
            cardsInGame.Add(iin);
        }

        AdjustUI(poolWords.Length);
    }

    /// <summary>
    /// Setting gameMode to Syl is what makes the syllable drop zone, not the word zone, accept the
    /// right card.
    /// </summary>
    private void CreateSyllableCards()
    {
        gameMode = IIC_GameMode.Syl;
        GameObject information_integration_number_prefab = vfs.Get<GameObject>("prefabs/NumberCard");
        foreach (int value in poolSyllables)
        {
            GameObject cardNumber = Instantiate(information_integration_number_prefab, m_glgOptions.transform);
            Information_Integration_Number iin = cardNumber.GetComponent<Information_Integration_Number>();
            iin.Set(value, colorSyllable, (value == countSyllables));
            iin.interactable = false;
            cardsInGame.Add(iin);
        }

        AdjustUI(poolSyllables.Length);
    }

    /// <summary>
    /// Stops instruction audio so it does not overlap, then animates the phrase split into words in
    /// the word colour.
    /// </summary>
    private void ShowWords()
    {
        aEnv.Stop();
        m_syllableController.AnimateTextWords(currentGroup.CreatePhrase(), uiTextPhrase, 0.5f, ColorUtility.ToHtmlStringRGB(colorWord));
    }

    /// <summary>
    /// Animates per syllable and passes soundsVfs so the syllable sounds can be loaded.
    /// </summary>
    private void ShowSyls()
    {
        aEnv.Stop();
        m_syllableController.AnimateTextSyllables(currentGroup.words, uiTextPhrase, 0.2f, ColorUtility.ToHtmlStringRGB(colorSyllable), soundsVfs);
    }

    /// <summary>
    /// Called by a card released correctly. All cards lock, and the matching answer card shows the
    /// number with a glow that fades in and out over one second while growing to 1.8×. A word
    /// answer leads to NextPhase. A syllable answer ends the round: it is recorded, the level bar
    /// rises and the next round starts after 3 s.
    /// </summary>
    public void OptionRight(int option)
    {
        bool isChallengeFinishRound = false;
        foreach (var card in cardsInGame)
        {
            card.interactable = false;
        }

        Text textNumGame = null;
        CanvasGroup fx_glow = null;
        if (gameMode == IIC_GameMode.Words)
        {
            uiCardWord.SetActive(true);
            textNumGame = uiTextWords;
            fx_glow = fx_glowWord;
        }
        else if (gameMode == IIC_GameMode.Syl)
        {
            uiCardSyl.SetActive(true);
            textNumGame = uiTextSyllables;
            fx_glow = fx_glowSyllable;

            isChallengeFinishRound = true;
        }

        // Reset so the glow restarts from transparent and normal size on each answer.
        fx_glow.alpha = 0;
        fx_glow.transform.localScale = Vector2.one;
        LeanTween.alphaCanvas(fx_glow, 0.7f, 0.5f);
        LeanTween.alphaCanvas(fx_glow, 0f, 0.5f).setDelay(0.5f);
        LeanTween.scale(fx_glow.gameObject, Vector2.one * 1.8f, 1).setEaseInOutSine();
        textNumGame.text = option.ToString();

        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation() });

        if (isChallengeFinishRound)
        {
            if (!string.IsNullOrEmpty(UNAME_AC))
            {
                ChallengeController.instance.SetOptionInCard(currentGroup.CreatePhrase(), true, UNAME_AC);
            }
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(3.0f));
        }
        else
        {
            StartCoroutine(NextPhase());
        }
    }

    /// <summary>
    /// Records a miss and plays the wrong sound; cards stay unlocked, so the player can try again.
    /// </summary>
    public void OptionWrong()
    {
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(currentGroup.CreatePhrase(), false, UNAME_AC);
        }
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });
    }

    /// <summary>
    /// Uses sounds[0] only when it is idle, loading the clip named by the number, e.g. "7". Returns
    /// whether it played, so the card pulses only together with its sound.
    /// </summary>
    public bool PlayNumberSound(int number)
    {
        if (!sounds[0].isPlaying)
        {
            sounds[0].clip = soundsVfs.Get<AudioClip>(number.ToString());
            sounds[0].Play();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ignores taps while audio plays or the text is still pulsing, so repeated taps do not restart
    /// the clip.
    /// </summary>
    public void PlayPhrase()
    {
        if (!aEnv.isPlaying && !LeanTween.isTweening(uiTextPhrase.gameObject))
        {
            LeanTween.scale(uiTextPhrase.gameObject, Vector2.one * 1.1f, 0.5f).setLoopPingPong(1);
            aEnv.Stop();
            aEnv.clip = soundsVfs.Get<AudioClip>(currentGroup.audio);
            aEnv.Play();
        }
    }
}

/// <summary>
/// One phrase of one level; picked keeps StartGame from choosing it twice.
/// </summary>
public class SylWordGroup
{
    public int level;
    public bool picked;
    public SylWord[] words;
    public string audio;

    /// <summary>
    /// The audio key is the word ids joined by underscores, e.g. ids a, b and c give "a_b_c". audio
    /// starts null, and appending to null yields just the appended text. Spaces inside an id also
    /// become underscores.
    /// </summary>
    public SylWordGroup(int lv, SylWord[] sylWords)
    {
        level = lv;
        words = sylWords;
        picked = false;
        foreach (SylWord word in sylWords)
        {
            audio += word.id + " ";
        }
        audio = audio.Trim().Replace(' ', '_');
    }
    /// <summary>
    /// Crea una frase a partir de las palabras
    /// </summary>
    /// <returns></returns>
    public string CreatePhrase()
    {
        // Upper-cases only the first letter of the first word and follows every word with a space,
        // so the result ends in a space; e.g. "ab" and "cd" give "Ab cd ".
        string final = "";
        bool first = true;
        foreach (SylWord word in words)
        {
            string frase = word.word;
            if (first)
            {
                char[] letters = frase.ToCharArray();
                for (int i = 0; i < letters.Length; i++)
                {
                    if (i == 0)
                    {
                        frase = letters[0].ToString().ToUpper();
                    }
                    else
                    {
                        frase += letters[i].ToString();
                    }
                }
                first = false;
            }
            final += frase + " ";
        }
        return final;
    }
    /// <summary>
    /// Obtienes el número de silabas que tiene la frase completa
    /// </summary>
    /// <returns></returns>
    public int GetSyllablesTotal()
    {
        // Sums the syllable lists of all words; the result is the right answer of the syllable
        // phase.
        int total = 0;
        foreach (SylWord word in words)
        {
            total += word.syllables.Count;
        }
        return total;
    }
    /// <summary>
    /// Obtiene el número de palabras que tiene la frase
    /// </summary>
    /// <returns></returns>
    public int GetWordsTotal()
    {
        return words.Length;
    }
}
