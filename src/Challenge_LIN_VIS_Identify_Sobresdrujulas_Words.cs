/*
 * Runs a three-stage Unity word challenge driven by StartGame. Start builds the asset lookups,
 * scales the layout and fills and shuffles one word list per stage; StartGame then picks the next
 * word, shows the matching CanvasGroup from games and speaks an instruction. Stage 0 asks the
 * player to judge a shown word with ValidateButtonPress, stage 1 spawns one LIN_VIS_ISDW_Slider
 * per syllable whose release calls back through the static instance, and stage 2 checks typed text
 * in CheckWordInput. Every answer ends in OnDropCorrect or OnDropWrong, which play audio and,
 * except after a first miss in stage 1, restart StartGame once the clips end. currentLevel indexes
 * games, instructions and challengeLevels in step, so each must hold an entry per stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Identify_Sobresdrujulas_Words : Challenge
{
    /// <summary>
    /// Instruction message ids, read by StartGame through currentLevel, so their order must follow
    /// stage order.
    /// </summary>
    private string[] instructions = new string[] {
        "companion_read_sobresdrujula_word",
        "companion_read_subs_sobresdrujula_word",
        "companion_listen_sobresdrujula_word"
    };
    [Header("===== LIN_VIS_Identify_Sobresdrujulas_Words =====")]
    public int currentLevel;
    /// <summary>
    /// Set in Awake so each LIN_VIS_ISDW_Slider can reach the running challenge; a later instance
    /// overwrites it.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Sobresdrujulas_Words instance;
    public enum ActivitySlug
    {
        LIN_VIS_Identify_Sobresdrujulas_Words
    };
    public ActivitySlug slug;
    /// <summary>
    /// One entry per stage, built in Start and handed to the level bar; StartGame reads the entry
    /// for currentLevel to test for a win.
    /// </summary>
    private NorriRex.Level[] challengeLevels;

    private NorriRex.Level level;
    private VFS vfs;
    private VFS soundsVfs;
    // size for blocks for the text
    private float blockSize;
    private AudioPlayer m_audioPlayer;

    private ProceduralImageGroup m_proceduralImageGroup;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    [Header("Data Sets")]
    public CanvasGroup[] games;
    public Text uiText;
    public GameObject textSylPrefab;
    public InputField uiInput;
    public Text uiTextPhrase;
    public Button btnSound;

    /// <summary>
    /// Syllable sliders spawned for the current stage-1 word, kept so that a second miss can
    /// recolour them.
    /// </summary>
    private List<LIN_VIS_ISDW_Slider> idswInGame = new List<LIN_VIS_ISDW_Slider>();
    private string UNAME_AC = "";
    /// <summary>
    /// Word shown in stages 0 and 2; stage 1 uses currentSylWord instead.
    /// </summary>
    private SobreEsdrujulaWord currentSobreEsdrujula;
    /// <summary>
    /// Public so LIN_VIS_ISDW_Slider can read its syllables by index.
    /// </summary>
    public SylWord currentSylWord;
    private SyllableController m_syllableController;
    /// <summary>
    /// Misses on the current stage-1 word; ClearGame resets it for every new word, and OnDropWrong
    /// resets it after the second miss.
    /// </summary>
    private int failCount;

    private List<SobreEsdrujulaWord> words_level_1 = new List<SobreEsdrujulaWord>();
    private List<SylWord> words_level_2 = new List<SylWord>();
    private List<SobreEsdrujulaWord> words_level_3 = new List<SobreEsdrujulaWord>();

    /// <summary>
    /// Caches the components; SyllableController is not listed in RequireComponent, yet stage 1
    /// calls it, so it has to be on the same object.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
        m_syllableController = GetComponent<SyllableController>();
        btnSound.onClick.AddListener(AnimatePlaySound);
    }

    /// <summary>
    /// Word entry for stages 0 and 2: id keys both localized text and audio, correct marks whether
    /// the word is presented as a valid example, phrase lists the text ids of a stage-2 sentence,
    /// and picked keeps StartGame from repeating it before all entries are used.
    /// </summary>
    public class SobreEsdrujulaWord
    {
        public string id;
        public bool correct;
        public string[] phrase;

        public bool picked;

        /// <summary>
        /// Stage-0 form; with correct false the entry shows and plays its bad_ variant.
        /// </summary>
        public SobreEsdrujulaWord(string id, bool correct = true)
        {
            this.id = id;
            this.correct = correct;
        }

        /// <summary>
        /// Stage-2 form; phrase must contain id itself, or no blank appears in the sentence.
        /// </summary>
        public SobreEsdrujulaWord(string id, string[] phrase)
        {
            this.id = id;
            this.phrase = phrase;
            correct = true;
        }

        public string GetWord()
        {
            // A word marked not correct is looked up under id with a bad_ prefix, so the same id
            // yields a different written form.
            return DataController.instance.GetTextNameCharacter(correct ? id : "bad_" + id);
        }

        public string GetWordExplained()
        {
            // Splits the raw id, not the localized text, into syllables via SylWord and wraps each
            // syllable that StringUtils.IsAlpha rejects in a green rich-text color tag; syllables
            // are joined with no separator.
            SylWord sylword = new SylWord(0, id);
            string exp = "";
            foreach(string syl in sylword.syllables)
            {
                if (!StringUtils.IsAlpha(syl))
                {
                    exp += "<color=" + UIViewsController.instance.GetColorPleIQHex("green") + ">" + syl + "</color>";
                }
                else
                {
                    exp += syl;
                }
            }
            return exp;
        }

        public string GetId()
        {            
            return correct ? id : "bad_" + id;
        }

        public string GetPhrase()
        {
            // Joins the localized words of phrase with single spaces, replacing the target word
            // with one underscore per character of its localized text, e.g. a six-letter word
            // becomes ______; Trim drops the trailing space.
            string concat = "";
            foreach(string word in phrase)
            {
                string text = DataController.instance.GetTextNameCharacter(word);
                if (word == id)
                {
                    foreach(char letter in text.ToCharArray())
                    {
                        concat += "_";
                    }
                    concat += " ";
                }
                else
                {
                    concat += text + " ";
                }
            }
            return concat.Trim();
        }

        public string GetPhraseCompleting(string input)
        {
            // Like GetPhrase, but the blank is filled from the left with the typed characters:
            // input ab against a six-letter word gives ab____. Input at least as long as the word
            // leaves remainletter at zero or below, so no underscores follow; the character limit
            // set in StartGame caps the input at the word length.
            string concat = "";
            foreach (string word in phrase)
            {
                string text = DataController.instance.GetTextNameCharacter(word);
                if (word == id)
                {
                    char[] letters = text.ToCharArray();
                    char[] letterinputs = input.ToCharArray();
                    int remainletter = letters.Length;
                    foreach (char letter in letterinputs)
                    {
                        concat += letter.ToString();
                        remainletter--;
                    }
                    for (int i = 0; i < remainletter; i++)
                    {
                        concat += "_";
                    }
                    concat += " ";
                }
                else
                {
                    concat += text + " ";
                }
            }
            return concat.Trim();
        }

        public string GetPhraseExplained()
        {
            // Same join as GetPhrase, but the target word comes from GetWordExplained, so it is
            // built from the id with its syllables coloured rather than from the localized text.
            string concat = "";
            foreach (string word in phrase)
            {
                string text = DataController.instance.GetTextNameCharacter(word);
                if (word == id)
                {
                    string exp = GetWordExplained();
                    concat += exp + " ";
                }
                else
                {
                    concat += text + " ";
                }
            }
            // Capitalizes any syllable starting with cu that directly follows a tag's closing >,
            // such as a coloured first syllable of the target word; a plain cu at the very start
            // has no > before it and stays lower case.
            concat = concat.Replace(">cu", ">Cu");
            return concat.Trim();
        }
    }
    #region main methods
    void Start ()
    {
        // Android builds always run in Spanish, overriding any language set earlier.
        if(Application.platform == RuntimePlatform.Android)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }
        UIViewsController.instance.companionMsg.SetBetoBanner();
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, assets resolve from bundle roots; otherwise they
        // come from local AssetBundle folders. In both cases the language folder is named with the
        // upper-cased language code.
        if(ABManager.GetInstance() != null)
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
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Sobresdrujulas_Words/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }
        // The audio player resolves ids such as word ids through soundsVfs, so OnDropCorrect and
        // AnimatePlaySound depend on these locations.
        m_audioPlayer.SetVFS(soundsVfs);

        GetSizesCanvas (this.gameObject);

       

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Sobresdrujulas_Words:
                // Three stages, matching the three branches of StartGame and the three instruction
                // ids.
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1,3),
                    new NorriRex.Level(2,2),
                    new NorriRex.Level(3,2),
                };
                words_level_1 = new List<SobreEsdrujulaWord>
                {
                    new SobreEsdrujulaWord("entregaselo"),
                    new SobreEsdrujulaWord("digamelo"),
                    new SobreEsdrujulaWord("llevatelo"),
                    new SobreEsdrujulaWord("recuerdaselo"),
                    new SobreEsdrujulaWord("devuelveselo", false),
                    new SobreEsdrujulaWord("vendemelo", false)
                };
                words_level_2 = new List<SylWord>
                {
                    new SylWord(2,"cuentamelo"),
                    new SylWord(2,"escribemela"),
                    new SylWord(2,"leyendoselo"),
                    new SylWord(2,"recuerdaselo"),
                    new SylWord(2,"regalamelo"),
                    new SylWord(2,"compratelo")
                };
                words_level_3 = new List<SobreEsdrujulaWord>
                {
                    new SobreEsdrujulaWord("escribemelo", new string[]
                    {
                        "escribemelo","in_a_paper"
                    }),
                    new SobreEsdrujulaWord("compratelo", new string[]
                    {
                        "if_you_like_it","compratelo"
                    }),
                    new SobreEsdrujulaWord("cuentamelo", new string[]
                    {
                        "cuentamelo", "with_all_details"
                    }),
                    new SobreEsdrujulaWord("entregaselas", new string[]
                    {
                        "entregaselas","to_the_teacher"
                    }),
                    new SobreEsdrujulaWord("explicaselo", new string[]
                    {
                        "explicaselo","to_your_friend"
                    })
                };
                // The shuffle sets the order in which StartGame hands out unpicked words.
                MathUtils.Shuffle(words_level_1);
                MathUtils.Shuffle(words_level_2);
                MathUtils.Shuffle(words_level_3);
                break;
        }

        // Hides every stage canvas until StartGame shows the current one.
        ShowCanvas(false);

        // The layout unit is a quarter of the canvas width, e.g. 480 for a canvas 1920 wide; every
        // rect, text and layout group below scales from it.
        blockSize = widthCanvas / 4f;

        foreach (ChallengeRect item in rects)
        {
            item.Scale(blockSize, false);
        }
        foreach (ChallengeText item in texts)
        {
            item.Scale(blockSize);
        }
        foreach (ChallengeVerticalLayoutGroup item in verticalLayouts)
        {
            item.Scale(blockSize);
        }

        foreach (ChallengeHorizontalLayoutGroup item in horizontalLayouts)
        {
            item.Scale(blockSize);
        }

        foreach (ChallengeGridLayoutGroup item in gridGridLayouts)
        {
            item.Scale(blockSize);
        }

        m_proceduralImageGroup.Set(widthCanvas);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        StartCoroutine(StartGame());
    }

    void Update()
    {
        // While the typing stage (index 2) is shown, any key refocuses the input field, so
        // keystrokes reach it without a click.
        if (currentLevel == 2 && Input.anyKey)
        {
            uiInput.Select();
            uiInput.ActivateInputField();
        }
    }

    /// <summary>
    /// Blocks input on every stage canvas without hiding it, so the answer stays visible while
    /// feedback plays.
    /// </summary>
    void DisableCanvas()
    {
        foreach (CanvasGroup canvas in games)
        {
            canvas.blocksRaycasts = false;
            canvas.interactable = false;
        }
    }

    /// <summary>
    /// All canvases drop to alpha 0 at once; with show true, only games[currentLevel] fades in over
    /// one second and takes input again.
    /// </summary>
    void ShowCanvas(bool show = true)
    {
        foreach (CanvasGroup canvas in games)
        {
            canvas.alpha = 0;
            canvas.blocksRaycasts = false;
            canvas.interactable = false;
        }

        if (show)
        {
            LeanTween.alphaCanvas(games[currentLevel], 1, 1f);
            games[currentLevel].blocksRaycasts = true;
            games[currentLevel].interactable = true;
        }
    }

    /// <summary>
    /// Resets the board between words: hides canvases, destroys spawned syllables and empties the
    /// input and fail count. Only active children of the template's parent are destroyed, so the
    /// template survives while it is inactive.
    /// </summary>
    void ClearGame()
    {
        ShowCanvas(false);
        foreach(Transform transform in textSylPrefab.transform.parent)
        {
            if (transform.gameObject.activeInHierarchy)
            {
                Destroy(transform.gameObject);
            }
        }
        uiInput.text = "";
        failCount = 0;
    }

    /// <summary>
    /// Waits startDelay (when called from an answer, the feedback length plus one second), clears
    /// the board and advances the stage if its level reports a win. Unless the challenge is
    /// finished, it then picks the next word and plays the instruction.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // level is read before any advance, so the win check applies to the stage just played.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;

            // Past the last stage the challenge is flagged finished, which skips the word pick
            // below.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            // The completion screen is shown even after the last stage, before the finish flag
            // stops further setup.
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(),currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            bool foundRandom = true;
            switch (currentLevel)
            {
                case 0: //level 1
                    // Takes the first unpicked word in shuffled order; once all are picked,
                    // foundRandom stays true and a random word, possibly a repeat, is used. Stages
                    // 1 and 2 follow the same pattern.
                    foreach(SobreEsdrujulaWord word in words_level_1)
                    {
                        if(word.picked == false)
                        {
                            word.picked = true;
                            currentSobreEsdrujula = word;
                            foundRandom = false;
                            break;
                        }
                    }
                    if (foundRandom)
                    {
                        currentSobreEsdrujula = words_level_1[UnityEngine.Random.Range(0, words_level_1.Count)];
                    }
                    uiText.text = currentSobreEsdrujula.GetWord().ToLower();
                    uiText.name = currentSobreEsdrujula.id;
                    break;
                case 1: //level 2
                    foreach(SylWord word in words_level_2)
                    {
                        if(word.picked == false)
                        {
                            word.picked = true;
                            currentSylWord = word;
                            foundRandom = false;
                            break;
                        }
                    }
                    if (foundRandom)
                    {
                        currentSylWord = words_level_2[UnityEngine.Random.Range(0, words_level_2.Count)];
                    }
                    int siblingCount = 0;
                    // A fresh list per word, since ClearGame has already destroyed the previous
                    // sliders.
                    idswInGame = new List<LIN_VIS_ISDW_Slider>();
                    foreach (string syl in currentSylWord.syllables)
                    {
                        LIN_VIS_ISDW_Slider UISyl = Instantiate(textSylPrefab, textSylPrefab.transform.parent).GetComponent<LIN_VIS_ISDW_Slider>();
                        // Each slider gets its syllable index and the syllable as written, but
                        // displays the accent-free version; OnUp checks the written form.
                        UISyl.Set(siblingCount, syl, m_syllableController.RemoveAccents(syl));
                        UISyl.gameObject.SetActive(true);
                        idswInGame.Add(UISyl);
                        siblingCount++;
                    }
                    break;
                case 2: //level 3
                    foreach(SobreEsdrujulaWord word in words_level_3)
                    {
                        if(word.picked == false)
                        {
                            word.picked = true;
                            currentSobreEsdrujula = word;
                            foundRandom = false;
                            break;
                        }
                    }
                    if (foundRandom)
                    {
                        currentSobreEsdrujula = words_level_3[UnityEngine.Random.Range(0, words_level_3.Count)];
                    }
                    // Caps the input at the word's localized length, which CheckWordInput also
                    // uses as the point to judge the answer.
                    uiInput.characterLimit = currentSobreEsdrujula.GetWord().Length;
                    uiTextPhrase.text = currentSobreEsdrujula.GetPhrase();
                    uiInput.interactable = true;
                    break;
            }
            ShowCanvas(true);
            ChallengeController.instance.ShowUICanvas();
            // Waits for the spoken instruction before playing the word; stage 2 plays no word on
            // its own and relies on btnSound.
            float timeRead = UIViewsController.instance.companionMsg.ShowMessageByID(instructions[currentLevel], soundsVfs, false);
            yield return new WaitForSeconds(timeRead);
            if(currentLevel != 2)
            {
                AnimatePlaySound();
            }
        }

    }

    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Sobresdrujulas_Words:
                UNAME_AC = "";
                break;
        }
    }
    #endregion
    #region public methods
    /// <summary>
    /// Stage-0 answer: good is the player's verdict, and it counts as right when it matches the
    /// word's correct flag, e.g. good false on an entry built with correct false is right.
    /// </summary>
    public void ValidateButtonPress(bool good = false)
    {
        bool isCorrect = false;
        if (good && currentSobreEsdrujula.correct)
        {
            isCorrect = true;
        }
        if (!good && !currentSobreEsdrujula.correct)
        {
            isCorrect = true;
        }
        if (isCorrect)
        {
            OnDropCorrect(currentSobreEsdrujula.id);
        }
        else
        {
            OnDropWrong(currentSobreEsdrujula.id);
        }
    }

    /// <summary>
    /// Only logs the parent's name when the slider reaches 100.
    /// </summary>
    public void CheckUnderlined(Slider s)
    {
        if(s.value == 100)
        {
            Debug.Log(s.transform.parent.name);
        }
    }

    /// <summary>
    /// Runs on each edit: redraws the sentence with the typed letters and judges only once the
    /// input reaches the word's length, using an exact, case-sensitive comparison.
    /// </summary>
    public void CheckWordInput()
    {
        uiTextPhrase.text = currentSobreEsdrujula.GetPhraseCompleting(uiInput.text);
        string correctWord = currentSobreEsdrujula.GetWord();
        if (uiInput.text.Length == correctWord.Length)
        {
            if (uiInput.text == correctWord)
            {
                OnDropCorrect(correctWord);
            }
            else
            {
                OnDropWrong(correctWord);
            }
        }
    }

    /// <summary>
    /// Locks input and plays the success sound, the audio found under id and a random
    /// congratulation, advances the level bar, then restarts StartGame one second after the
    /// sequence ends.
    /// </summary>
    public void OnDropCorrect(string id)
    {
        DisableCanvas();

        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        float clipLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
        {
            GetAudioClip("Touch/card_success","EN"),
            soundsVfs.Get<AudioClip>(id),
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        uiInput.interactable = false;
        StartCoroutine(StartGame(clipLength + 1f));
    }

    /// <summary>
    /// Feedback differs by stage: stages 0 and 2 play the tip message, show the coloured
    /// explanation and move to the next word; stage 1 allows one retry on the same word before
    /// recolouring and moving on.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        float clipLength = 1;
        switch (currentLevel)
        {
            case 0: //level 1
                clipLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                {
                    GetAudioClip("Touch/card_wrong","EN")
                });
                // The delay covers both the wrong sound and the tip message, so the next word
                // waits for both.
                clipLength += UIViewsController.instance.companionMsg.ShowMessageByID("companion_tip_sobresdrujula_word", soundsVfs, false);
                uiText.text = currentSobreEsdrujula.GetWordExplained().ToLower();
                DisableCanvas();
                StartCoroutine(StartGame(clipLength + 1f));
                break;
            case 1: //level 2
                // A first miss leaves the board live for another drag; the second resets the count
                // and ends this word.
                failCount++;
                if(failCount == 1)
                {
                    m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                    {
                        GetAudioClip("Touch/card_wrong","EN")
                    });
                }
                else if(failCount == 2)
                {
                    failCount = 0;
                    clipLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                    {
                        GetAudioClip("Touch/card_wrong","EN"),
                        ChallengeController.instance.GetAudioClipTryAgain()
                    });
                    foreach(LIN_VIS_ISDW_Slider s in idswInGame)
                    {
                        s.uiText.color = UIViewsController.instance.GetColorPleIQ("blue");
                    }
                    DisableCanvas();
                    StartCoroutine(StartGame(clipLength + 1f));
                }
                break;
            case 2: //level 3
                clipLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                {
                    GetAudioClip("Touch/card_wrong","EN")
                });
                clipLength += UIViewsController.instance.companionMsg.ShowMessageByID("companion_tip_sobresdrujula_word", soundsVfs, false);
                uiTextPhrase.text = currentSobreEsdrujula.GetPhraseExplained();
                uiInput.interactable = false;
                DisableCanvas();
                StartCoroutine(StartGame(clipLength + 1f));
                break;
        }
    }

    /// <summary>
    /// Pulses the stage's element up to 1.1 scale and back once and plays the matching sound. While
    /// that element is still tweening the call does nothing, so repeated presses cannot stack
    /// sounds.
    /// </summary>
    public void AnimatePlaySound()
    {
        GameObject anim = null;
        string id = "";
        switch (currentLevel)
        {
            case 0:
                anim = uiText.gameObject;
                id = currentSobreEsdrujula.GetId();
                break;
            case 1:
                anim = games[1].gameObject;
                id = currentSylWord.id;
                break;
            case 2:
                anim = btnSound.gameObject;
                id = currentSobreEsdrujula.GetId();
                break;
        }
        if (!LeanTween.isTweening(anim))
        {
            LeanTween.scale(anim, Vector2.one * 1.1f, 0.5f).setLoopPingPong(1).setEaseInOutSine();
            m_audioPlayer.PlayByID(id);
        }
    }
    #endregion
    #region private methods

    #endregion
}
