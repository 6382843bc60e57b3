/*
 * Runs a three-level Spanish demonstrative-adjective exercise. The player matches a phrase to a
 * distance picture, then a picture to a phrase, then types the missing adjective into a sentence.
 * Start sets up asset lookup, scales the layout and builds a shuffled word pool, then launches the
 * StartGame coroutine. StartGame clears the previous round, advances the level when the level
 * object reports a win, picks an unplayed word for the current level and builds that level's
 * widgets. Button and input handlers score the answer through OnDropCorrect or OnDropWrong, which
 * play feedback and restart StartGame. The state shared between rounds is held in currentLevel,
 * current, last and each word's picked flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// These attributes make sure the AudioPlayer and ProceduralImageGroup that Awake fetches with
/// GetComponent are present on the object.
/// </summary>
[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Select_Demonstrative_Adjectives : Challenge
{
    #region Public Inspector Variables

    [Header("===== LIN_VIS_Select_Demonstrative_Adjectives =====")]
    public int currentLevel;

    #endregion
    #region Singleton
    /// <summary>
    /// Awake assigns this field on every instance, so the last challenge object to wake is the one
    /// it refers to.
    /// </summary>
    public static Challenge_LIN_VIS_Select_Demonstrative_Adjectives instance;

    #endregion

    public ActivitySlug slug;

    /// <summary>
    /// There is one entry per playable level, and its length is the bound at which StartGame marks
    /// the whole challenge finished.
    /// </summary>
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level = null;

    private VFS vfs;
    private VFS soundsVfs;

    /// <summary>
    /// Start sets this to a quarter of the canvas width, and every registered rect, text and layout
    /// scales from it.
    /// </summary>
    private float blockSize;

    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    [Header("Activity")]
    public GameObject[] levels;

    /// <summary>
    /// The word pool is shuffled once in Start. Its order is the order in which StartGame hands out
    /// words within each level.
    /// </summary>
    private List<DemoAdjWord> words = new List<DemoAdjWord>();
    /// <summary>
    /// This is the word being played this round. Its correctCurrent is set when the option widgets
    /// are built.
    /// </summary>
    private DemoAdjWord current;
    /// <summary>
    /// This holds the word from the previous round. StartGame compares it with current to notice
    /// that no unpicked word was found.
    /// </summary>
    private DemoAdjWord last;

    /// <summary>
    /// This flag makes the introductory companion message play only before the first level-one
    /// round.
    /// </summary>
    private bool firstTime = true;
    public enum ActivitySlug
    {
        LIN_VIS_Select_Demonstrative_Adjectives,
    }
    public CanvasGroup[] canvas;

    public Text uiTextPhrase;
    public GameObject prefabCard;
    public Image uiImageCard;

    public GameObject prefabTextPill;

    public Image uiImagePhrase;
    public Text uiTextPhraseToComplete;
    public InputField uiInput;

    public GameObject reminder;
    public Text uiTextReminder;

    private TouchScreenKeyboard keyboard;

    /// <summary>
    /// SetACBySlug fills this in. The answer handlers report to the card only when it is non-empty.
    /// </summary>
    private string UNAME_AC = "";

    #region Unity Methods

    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        #region Singleton asign
        // The singleton is assigned in Awake so that other scripts can reach it before Start runs.
        instance = this;
        #endregion
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        // When running in the Windows editor, Spanish is forced, so every language-specific folder
        // below resolves to ES.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            DataController.lang = DataController.LANGUAGE.ES;
        UIViewsController.instance.companionMsg.SetSytaroBanner();
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // When an asset-bundle manager exists, lookups use bundle-relative roots. Otherwise they
        // use the editor AssetBundle folders. Both branches append the upper-cased language code
        // to reach localized assets.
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
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Select_Demonstrative_Adjectives/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // The audio player resolves clip names through soundsVfs, so it must be given the VFS
        // after the locations are added.
        m_audioPlayer.SetVFS(soundsVfs);

        // This fills widthCanvas, which blockSize and the procedural image group read below, so it
        // must run before them.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        // Each word carries its level (1 to 3), the asset id and the adjective key. Level-one
        // words get two distance options and level-two words get three, with exactly one marked
        // correct. Level-three words are built without options because that level only uses typed
        // input.
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Select_Demonstrative_Adjectives:
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1,3),
                    new NorriRex.Level(2,3),
                    new NorriRex.Level(3,3),
                };
                words = new List<DemoAdjWord>()
                {
                    new DemoAdjWord(1,"flower","aquella",new DemoAdjOption[]
                    {
                        new DemoAdjOption("far",true),
                        new DemoAdjOption("near"),
                    }),
                    new DemoAdjWord(1,"pencils","esos",new DemoAdjOption[]
                    {
                        new DemoAdjOption("med",true),
                        new DemoAdjOption("near"),
                    }),
                    new DemoAdjWord(1,"house","esta",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near",true),
                        new DemoAdjOption("med"),
                    }),
                    new DemoAdjWord(1,"friends","aquellos",new DemoAdjOption[]
                    {
                        new DemoAdjOption("far",true),
                        new DemoAdjOption("near"),
                    }),
                    new DemoAdjWord(2,"ball","esta",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near",true),
                        new DemoAdjOption("med"),
                        new DemoAdjOption("far"),
                    }),
                    new DemoAdjWord(2,"scooter","ese",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near"),
                        new DemoAdjOption("med",true),
                        new DemoAdjOption("far"),
                    }),
                    new DemoAdjWord(2,"sneakers","estas",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near",true),
                        new DemoAdjOption("med"),
                        new DemoAdjOption("far"),
                    }),
                    new DemoAdjWord(2,"airplane","aquel",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near"),
                        new DemoAdjOption("med"),
                        new DemoAdjOption("far",true),
                    }),
                    new DemoAdjWord(2,"notebooks","esos",new DemoAdjOption[]
                    {
                        new DemoAdjOption("near"),
                        new DemoAdjOption("med",true),
                        new DemoAdjOption("far"),
                    }),
                    new DemoAdjWord(3,"hair_color","este"),
                    new DemoAdjWord(3,"bus","ese"),
                    new DemoAdjWord(3,"spaceship","aquel"),
                    new DemoAdjWord(3,"guitar","esta"),
                    new DemoAdjWord(3,"brush","este"),
                    new DemoAdjWord(3,"glass","ese"),
                    new DemoAdjWord(3,"airplane","aquel"),
                };
                break;
        }

        // The shuffle randomizes which word of each level is played first, because StartGame takes
        // the first unpicked match in list order.
        MathUtils.Shuffle(words);
        // For example, a 1080-wide canvas gives a blockSize of 270.
        blockSize = widthCanvas / 4;

        foreach (ChallengeRect rect in rects)
            rect.Scale(blockSize);

        foreach (ChallengeText text in texts)
            text.Scale(blockSize);

        foreach (var layout in verticalLayouts)
            layout.Scale(blockSize);

        foreach (var layout in horizontalLayouts)
            layout.Scale(blockSize);

        foreach (var layout in gridGridLayouts)
            layout.Scale(blockSize);

        m_proceduralImageGroup.Set(widthCanvas);

        // The main group stays hidden and inert until StartGame has built the first round and
        // fades it in.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;

        // The controller is told that the challenge has started, and it receives the level list
        // before the first round begins.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        StartCoroutine(StartGame());
    }

    private void ClearGame()
    {
        // The canvas is hidden and inert while the old widgets are torn down and the next ones are
        // built.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;

        // Only active children are destroyed, so an inactive template under the same parent is
        // kept for later Instantiate calls. The text-pill loop below works the same way.
        foreach (Transform child in prefabCard.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
        }

        foreach (Transform child in prefabTextPill.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
        }

        // All level panels are switched off, and StartGame re-enables only the one for
        // currentLevel.
        foreach (var level in levels)
            level.SetActive(false);

        // This hides the level-three reminder that ShowCorrectiveMsg may have shown in the
        // previous round.
        reminder.SetActive(false);
    }

    #endregion

    IEnumerator StartGame(float startDelay = .5f)
    {
        // The level is captured before the delay, so the win check refers to the level that was
        // just played.
        level = challengeLevels[currentLevel];

        // The delay lets the previous feedback audio finish. The answer handlers pass the length
        // of that audio plus one second.
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // When the level reports a win, currentLevel advances and the level-completed display
        // runs. Reaching challengeLevels.Length sets finishChallenge, which skips building another
        // round.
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


            // This receives the already incremented currentLevel.
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        // After the last level, nothing is built and the coroutine simply ends.
        if (!ChallengeController.instance.finishChallenge)
        {
            levels[currentLevel].SetActive(true);
            foreach (CanvasGroup c in canvas)
            {
                GameObjectProps.CanvasGroups.SetActive(c, false);
            }
            // This takes the first unpicked word of the level and marks it. If none is left,
            // current keeps the previous round's word, which makes it equal to last.
            foreach (var word in words)
            {
                if (word.level == currentLevel + 1 && !word.picked)
                {
                    word.picked = true;
                    current = word;
                    break;
                }
            }

            // When every word of the level has been used, the level's flags are cleared and the
            // pool restarts from its first word. For example, level one has four words, so the
            // fifth round refills the pool.
            if (last == current)
            {
                foreach (var word in words)
                {
                    if (word.level == currentLevel + 1)
                    {
                        word.picked = false;
                    }
                }
                foreach (var word in words)
                {
                    if (word.level == currentLevel + 1 && !word.picked)
                    {
                        word.picked = true;
                        current = word;
                        break;
                    }
                }
            }
            float timeCompanion = 0f;
            last = current;
            // The options array is shuffled in place, so the on-screen order of the choices
            // changes each time the word comes up.
            DemoAdjOption[] options = current.options;

            ChallengeController.instance.ShowUICanvas();
            // Case 0 shows a phrase with picture cards, case 1 shows a picture with phrase pills,
            // and case 2 shows a sentence with the adjective blanked out for typing.
            switch (currentLevel)
            {
                case 0:
                    MathUtils.Shuffle(options);
                    uiTextPhrase.text = current.GetPhrase();

                    foreach (DemoAdjOption o in options)
                    {
                        // Each card's name is set to the option id. CheckButtonResponse compares
                        // that name with correctCurrent.id to score a tap.
                        var card = Instantiate(prefabCard, prefabCard.transform.parent);

                        if (o.correct)
                        {
                            current.correctCurrent = o;
                        }
                        card.name = o.id;
                        card.GetComponent<Image>().sprite = o.GetSprite(current, vfs);
                        card.SetActive(true);
                    }

                    // The introduction plays once, and its duration is waited out before the
                    // instruction message.
                    if (firstTime)
                    {
                        timeCompanion = UIViewsController.instance.companionMsg.ShowMessageByID("companion_lets_play_with_adj", soundsVfs);
                        yield return new WaitForSeconds(timeCompanion);
                        firstTime = false;
                    }

                    timeCompanion = UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_and_select_image_adj", soundsVfs);
                    break;
                case 1:
                    MathUtils.Shuffle(options);
                    uiImageCard.sprite = current.GetSprite(vfs);

                    foreach (DemoAdjOption o in options)
                    {
                        var card = Instantiate(prefabTextPill, prefabTextPill.transform.parent);

                        if (o.correct)
                        {
                            current.correctCurrent = o;
                        }
                        card.name = o.id;
                        card.transform.GetChild(0).GetComponent<Text>().text = o.GetText(current);
                        card.SetActive(true);
                    }
                    timeCompanion = UIViewsController.instance.companionMsg.ShowMessageByID("companion_look_image_select_phrase_adj", soundsVfs);
                    break;
                // No prompt audio is played for this level, so soundDur below stays at one second.
                case 2:
                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_look_image_complete_sentence", soundsVfs);

                    uiInput.text = "";
                    uiTextPhraseToComplete.text = current.GetPhraseToComplete();
                    uiImagePhrase.sprite = current.GetSprite(vfs);
                    ChallengeController.instance.ShowUICanvas();
                    uiInput.interactable = true;
                    break;
            }

            // The fade and interactable flag are set here, but the per-level canvas groups stay
            // disabled until the prompt audio ends.
            LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
            m_canvasGroupMain.interactable = true;
            float soundDur = 1f;
            // On levels 0 and 1, the coroutine waits for the companion message plus 0.2 s and then
            // plays the word's phrase audio, whose length becomes soundDur.
            if (currentLevel != 2)
            {
                yield return new WaitForSeconds(timeCompanion + 0.2f);
                soundDur = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                {
                    soundsVfs.Get<AudioClip>("p_" + current.id + "_" + current.adj)
                });
            }
            yield return new WaitForSeconds(soundDur);
            // Re-enabling the groups only after the prompt keeps answers from being accepted while
            // the instructions are still playing.
            foreach (CanvasGroup c in canvas)
            {
                GameObjectProps.CanvasGroups.SetActive(c, true);
            }
        }
    }
    /// <summary>
    /// This is the button handler for both the cards and the pills. The tapped object's name is its
    /// option id.
    /// </summary>
    public void CheckButtonResponse(Transform t)
    {
        if (t.name == current.correctCurrent.id)
        {
            OnDropCorrect(t.name);
        }
        else
        {
            OnDropWrong(t.name);
        }
    }
    /// <summary>
    /// This is the input-change handler for level three. Each typed character fills the next
    /// underscore in a fresh copy of the blanked sentence, so the display mirrors what has been
    /// typed.
    /// </summary>
    public void CheckInputField()
    {
        string correct = current.GetPhraseToComplete();
        string tempMissing = correct;
        string writtenText = uiInput.text;
        // The inner loop only checks that the sentence has any blank at all. Each character of the
        // input then replaces the first remaining underscore in tempMissing.
        for (int i = 0; i < writtenText.Length; i++)
        {
            char l = writtenText[i];
            foreach (char c in correct)
            {
                if (c == '_')
                {
                    tempMissing = StringUtils.ReplaceFirst(tempMissing, "_", l.ToString());
                    break;
                }
            }
        }

        // Scoring happens only once every blank is filled. For example, a four-letter adjective is
        // judged on the fourth typed character.
        if (!tempMissing.Contains("_"))
        {
            Debug.Log(uiInput.text + "," + current.GetAdjective());
            // The comparison is case-sensitive against the adjective with its first letter
            // upper-cased, so the typed answer must start with a capital.
            if (uiInput.text == current.GetAdjective())
            {
                if (keyboard != null)
                {
                    keyboard.active = false;
                }
                uiInput.interactable = false;
                OnDropCorrect(current.adj);
            }
            else
            {
                // A wrong answer empties the field, and the sentence display returns to all
                // blanks.
                uiInput.text = "";
                tempMissing = correct;
                OnDropWrong(current.adj);
            }
        }
        uiTextPhraseToComplete.text = tempMissing;
    }

    /// <summary>
    /// This must run before the UNAME_AC emptiness checks in the answer handlers, because those
    /// checks read the value it sets.
    /// </summary>
    private void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Select_Demonstrative_Adjectives:
                UNAME_AC = "";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The id is the option id on levels 0 and 1 and the adjective key on level three. Each correct
    /// answer ends the round and restarts StartGame after the feedback audio.
    /// </summary>
    public void OnDropCorrect(string id)
    {

        // Input is blocked at once so that a second tap cannot score the same round again.
        m_canvasGroupMain.interactable = false;

        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        // This three-second value is replaced by the length of whichever sequence is played below.
        float timeSound = 3f;
        if (currentLevel == 0 || currentLevel == 1)
        {
            // The message key combines a fixed prefix with the chosen option id. The same key is
            // used for the audio clip and for the companion text.
            string idAc = "companion_is_adj_dem_" + id;
            timeSound = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
            {
                GetAudioClip("Touch/card_success"),
                soundsVfs.Get<AudioClip>(current.adj),
                soundsVfs.Get<AudioClip>(idAc),
                ChallengeController.instance.GetAudioClipRandomCongratulation()
            });
            // The banner shows the adjective in quotes with its first letter capitalized, followed
            // by the localized distance message.
            string comp = "\"" + StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(current.adj)) + "\"";
            comp += " " + DataController.instance.GetTextActivities(idAc);
            UIViewsController.instance.companionMsg.SetLinesByLeght(comp);


            // On level 0, the wrong cards are removed and the chosen card grows to 1.5 times its
            // size over half a second.
            if (currentLevel == 0)
            {
                foreach (Transform child in prefabCard.transform.parent)
                {
                    if (child.gameObject.activeInHierarchy)
                    {
                        if (child.name != id)
                            Destroy(child.gameObject);
                        else
                            LeanTween.scale(child.gameObject, Vector3.one * 1.5f, .5f).setEaseInOutSine();
                    }
                }
            }

        }
        else
        {
            // On level three, the feedback replays the full phrase audio for the word and
            // adjective.
            timeSound = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
            {
                GetAudioClip("Touch/card_success"),
                soundsVfs.Get<AudioClip>("p_" + current.id + "_" + current.adj),
                ChallengeController.instance.GetAudioClipRandomCongratulation()
            });
        }

        // The level bar moves up by one for each correct answer.
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        
        // The next round waits for the feedback to finish plus one second.
        StartCoroutine(StartGame(timeSound+1f));
    }

    /// <summary>
    /// This handler plays error feedback. On levels 0 and 1 the round stays open so the player can
    /// try again. On level three the round is closed and a new word is loaded.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        // On level three, input and the on-screen keyboard are disabled. The reminder is filled
        // with the correct adjective, and ShowCorrectiveMsg runs as the sequence's callback.
        if (currentLevel == 2)
        {
            m_canvasGroupMain.interactable = false;
            uiInput.interactable = false;
            if (keyboard != null)
            {
                keyboard.active = false;
            }
            uiTextReminder.text = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(id));
            
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
            {
                GetAudioClip("Touch/card_wrong"),
                ChallengeController.instance.GetAudioClipTryAgain()
            }, 0.1f, ShowCorrectiveMsg);
            return;
        }
        
        // On level 0, only the generic error and try-again clips play.
        if (currentLevel == 0)
        {
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
            {
                GetAudioClip("Touch/card_wrong"),
                ChallengeController.instance.GetAudioClipTryAgain()
            });
            return;
        }

        // On level 1, the phrase audio for the wrongly chosen option is played, using the key
        // built from the word id and that option's id.
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
        {
            GetAudioClip("Touch/card_wrong"),
            soundsVfs.Get<AudioClip>("p_" +current.id+"_"+id),
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }

    /// <summary>
    /// After the reminder message, StartGame restarts. It picks a different unpicked word, so a
    /// wrong level-three answer moves on instead of retrying the same sentence.
    /// </summary>
    private void ShowCorrectiveMsg()
    {
        float timeSound = UIViewsController.instance.companionMsg.ShowMessageByID("companion_remember_write_correct", soundsVfs);
        reminder.SetActive(true);
        StartCoroutine(StartGame(timeSound+1f));
    }

    #region Inner Classes
    /// <summary>
    /// This class holds one exercise item. Its id and adj keys together build the phrase, sprite
    /// and audio lookup keys.
    /// </summary>
    public class DemoAdjWord 
    {

        public int level;
        public string id;
        public string adj;
        public DemoAdjOption[] options;
        /// <summary>
        /// StartGame sets this flag when it hands out the word, and clears it for the whole level
        /// once every word of that level has been used.
        /// </summary>
        public bool picked;

        /// <summary>
        /// This is set while the option widgets are built and is read by CheckButtonResponse. Level
        /// three never sets it.
        /// </summary>
        public DemoAdjOption correctCurrent;

        public DemoAdjWord(int level, string id, string adj, DemoAdjOption[] options)
        {
            this.level = level;
            this.id = id;
            this.adj = adj;
            this.options = options;
        }

        public DemoAdjWord(int level, string id, string adj)
        {
            this.level = level;
            this.id = id;
            this.adj = adj;
        }

        /// <summary>
        /// The phrase text is looked up under the key p_, then the word id, an underscore and the
        /// adjective key.
        /// </summary>
        public string GetPhrase()
        {
            return DataController.instance.GetTextActivities("p_" + id + "_" + adj);
        }

        public Sprite GetSprite(VFS vfs)
        {
            return vfs.Get<Sprite>(id + "_" + adj);
        }


        /// <summary>
        /// The phrase is lower-cased, every occurrence of the localized adjective is replaced by
        /// one underscore per character, and the first letter is capitalized. For example, a
        /// four-letter adjective becomes four underscores.
        /// </summary>
        public string GetPhraseToComplete()
        {
            string p = GetPhrase().ToLower();
            string adjective = DataController.instance.GetTextNameCharacter(adj).ToLower();
            string x = "";
            foreach (char c in adjective)
            {
                x += "_";
            }
            
            // Replace swaps every match, including one found inside a longer word.
            p = p.Replace(adjective, x);

            return StringUtils.UCFirst(p);
        }

        /// <summary>
        /// This returns the localized adjective with its first letter capitalized. It is the exact
        /// string CheckInputField requires.
        /// </summary>
        public string GetAdjective()
        {
            return StringUtils.UCFirst( DataController.instance.GetTextNameCharacter(adj));
        }

        /// <summary>
        /// This returns the id of the first option marked correct, or an empty string when no
        /// option is marked.
        /// </summary>
        public string GetCorrectDistance()
        {
            if(options.Length > 0)
            {
                foreach (DemoAdjOption d in options)
                {
                    if (d.correct)
                        return d.id;
                }
            }
            return "";
        }
    }

    /// <summary>
    /// The id of a distance choice links the card name, the sprite key and the phrase key, and
    /// correct marks the expected answer.
    /// </summary>
    public class DemoAdjOption
    {
        public string id;
        public bool correct;

        public DemoAdjOption(string id,bool correct = false)
        {
            this.id = id;
            this.correct = correct;
        }

        /// <summary>
        /// The sprite key is opt_, then the option id, an underscore and the word id. Each word
        /// therefore needs one sprite per distance.
        /// </summary>
        public Sprite GetSprite(DemoAdjWord o, VFS vfs)
        {
            return vfs.Get<Sprite>("opt_" + id + "_" + o.id);
        }

        /// <summary>
        /// The text is keyed by p_, then the word id, an underscore and the option id. This is the
        /// same pattern OnDropWrong uses for audio.
        /// </summary>
        public string GetText(DemoAdjWord o)
        {
            return DataController.instance.GetTextActivities("p_" + o.id + "_" + id);
        }
    }
    #endregion
}
