/*
 * Runs a verb-tense activity in four levels. Start sets asset locations, level data and the phrase
 * pool, then StartGame builds each round. IVT_Option callbacks reach OnDropCorrect or OnDropWrong,
 * which record the answer; on success OnDropCorrect restarts StartGame after the feedback audio.
 * Levels one to three show a sentence with a blank and a target tense, and the child drags the
 * right verb form into the blank. The fourth level (currentLevel 3) shows a whole sentence and
 * three tense buttons. Each phrase entry is marked picked once used, so it is shown at most once.
 */
using UnityEngine;
using UnityEngine.UI;
using NorriRex;
using UnityEngine.UI.ProceduralImage;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Identify_Verb_Tenses_1 : Challenge
{
    public enum ActivitySlug
    {
        LIN_VIS_Identify_Verb_Tenses_1,
    }
    /// <summary>
    /// One sentence entry. Levels one to three use words as subject, blank ("") and rest, together
    /// with options and correctAnswer; level-four entries hold one whole sentence in words and a
    /// phase number instead.
    /// </summary>
    [System.Serializable]
    public class PhraseTenses
    {
        public enum TTime { Past, Present, Future };
        public int      level;
        public int      phase;
        public string[] words;
        public string[] options;
        public string   correctAnswer;
        public TTime    ttime;
        public bool     picked;

        public PhraseTenses(int lv, string[] w, string[] o, string c, TTime t)
        {
            level = lv;
            words = w;
            options = o;
            correctAnswer = c;
            ttime = t;
            picked = false;
        }

        /// <summary>
        /// Level-four form: options and correctAnswer stay unset, because the answer is the tense
        /// itself, compared in IVT_Option.OnButtonPress.
        /// </summary>
        public PhraseTenses(int lv, int p, string[] w, TTime t)
        {
            level   = lv;
            phase   = p;
            ttime   = t;
            words   = w;
            picked  = false;
        }

        public bool IsCorrect(string w)
        {
            if (w == correctAnswer)
                return true;
            return false;
        }
    }

    [Header("Challenge_LIN_VIS_Identify_Verb_Tenses_1")]
    public int                      currentLevel;
    /// <summary>
    /// Set in Awake. IVT_Option reaches the challenge only through this reference, so only one
    /// challenge should be live at a time.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Verb_Tenses_1    instance = null;

    public ActivitySlug             slug;

    public Color32[]                colors;
    List<PhraseTenses>              phraseTenses            = new List<PhraseTenses>();

    public Transform                textPrefab;
    public Transform                optionPrefab;
    public Transform                optionPrefabButton;
    public Transform                containerPhrase;
    public Transform                containerOptions;

    public RectTransform            timeIndicatorRect;
    public Text                     timeIndicatorText;

    public UIParticleSystemFX       uFX;

    HorizontalLayoutGroup           hlgOptions;
    HorizontalLayoutGroup           hlgPhrase;
    CanvasGroup                     cgOptions;

    AudioPlayer                     m_audioPlayer;
    public PhraseTenses             currentPhrase;
    /// <summary>
    /// Draggable options of the current round. They are all disabled once a correct drop is made,
    /// so no second drop counts.
    /// </summary>
    List<UniversalDragNDrop>        dragOptions             = new List<UniversalDragNDrop>();

    private ProceduralImageGroup    m_pig;
    /// <summary>
    /// Phase the next level-four phrase must come from. StartGame increments it on each pick, so
    /// phase 1 is taken first, then phase 2.
    /// </summary>
    private int                     level4phase             = 1;
    /// <summary>
    /// Answer key rebuilt by SetACBySlug before each result is recorded.
    /// </summary>
    private string                  UNAME_AC                = "";
    private string                  UNIQUE_OPTION           = "UNIQUE_OPTION";

    #region Challenge
    private Level[] challengeLevels;
    private Level level;

    private VFS vfs, soundsVfs;

    private float blockSize;

    /// <summary>
    /// Runs before Start, so the layout groups, audio player, image group and canvas group are
    /// cached before any round is built.
    /// </summary>
    private void Awake()
    {
        instance        = this;
        hlgOptions      = containerOptions.GetComponent<HorizontalLayoutGroup>();
        hlgPhrase       = containerPhrase.GetComponent<HorizontalLayoutGroup>();
        m_audioPlayer   = GetComponent<AudioPlayer>();
        m_pig           = GetComponent<ProceduralImageGroup>();
        cgOptions       = containerOptions.GetComponent<CanvasGroup>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        Challenge.complexity    = Challenge.TypeComplexity.Moderate;
        vfs                     = new VFS();
        soundsVfs               = new VFS();
        // With an asset bundle manager present, assets resolve from bundle-relative paths;
        // otherwise they come from the local AssetBundle folder. Sound lookups go under a folder
        // named after the uppercased language.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB       = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Tenses_1/Sounds/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Verb_Tenses_1:
                // Four level entries. currentLevel indexes this array, so index 3 is the
                // sentence-and-buttons level.
                challengeLevels     = new Level[]
                {
                    new Level(1, 1),
                    new Level(2, 1),
                    new Level(3, 1),
                    new Level(4, 2)
                };
                //Level 1 (Present)
                phraseTenses.Add(new PhraseTenses(1, new string[] { "now", "", "a_letter" }, new string[] { "write", "will_write" }, "write", PhraseTenses.TTime.Present));
                phraseTenses.Add(new PhraseTenses(1, new string[] { "emilia", "", "a_caramel" }, new string[] { "bought", "buys" }, "buys", PhraseTenses.TTime.Present));
                phraseTenses.Add(new PhraseTenses(1, new string[] { "she", "", "to_the_radio" }, new string[] { "listen", "listened" }, "listen", PhraseTenses.TTime.Present));
                //Level 2 (Past)
                phraseTenses.Add(new PhraseTenses(2, new string[] { "matias", "", "a_kitten_on_the_street" }, new string[] { "found", "will_find" }, "found", PhraseTenses.TTime.Past));
                phraseTenses.Add(new PhraseTenses(2, new string[] { "they", "", "maths" }, new string[] { "study", "studied" }, "studied", PhraseTenses.TTime.Past));
                phraseTenses.Add(new PhraseTenses(2, new string[] { "the_gardener", "", "the_flowers" }, new string[] { "to_water", "watered" }, "watered", PhraseTenses.TTime.Past));
                //Level 3 (Future)
                phraseTenses.Add(new PhraseTenses(3, new string[] { "martin_and_valeria", "", "the_next_year" }, new string[] { "is_travel", "will_travel" }, "will_travel", PhraseTenses.TTime.Future));
                phraseTenses.Add(new PhraseTenses(3, new string[] { "tomorrow", "", "a_delicious_recipe" }, new string[] { "will_cook", "cooked" }, "will_cook", PhraseTenses.TTime.Future));
                phraseTenses.Add(new PhraseTenses(3, new string[] { "i", "", "theater" }, new string[] { "i_study", "will_study" }, "will_study", PhraseTenses.TTime.Future));
                //Level 4
                //PAST
                phraseTenses.Add(new PhraseTenses(4, 1, new string[] { "javier_jumped_over_the_trampouline" }, PhraseTenses.TTime.Past));
                //PRESENT
                phraseTenses.Add(new PhraseTenses(4, 1, new string[] { "javier_jumps_over_the_trampouline" }, PhraseTenses.TTime.Present));
                //FUTURE
                phraseTenses.Add(new PhraseTenses(4, 1, new string[] { "javier_will_jump_over_the_trampouline" }, PhraseTenses.TTime.Future));

                //PAST
                phraseTenses.Add(new PhraseTenses(4, 2, new string[] { "saturday_we_go_with_grandpa_to_stadium" }, PhraseTenses.TTime.Past));
                //PRESENT
                phraseTenses.Add(new PhraseTenses(4, 2, new string[] { "i_read_my_favorite_book" }, PhraseTenses.TTime.Present));
                //FUTURE
                phraseTenses.Add(new PhraseTenses(4, 2, new string[] { "next_month_i_will_celebrate_my_birthday" }, PhraseTenses.TTime.Future));

                break;
        }

        // Shuffling the pool lets StartGame's first-unpicked search take a random phrase of each
        // level. Shuffling colors varies the three button colours, which needs at least three
        // entries.
        MathUtils.Shuffle(phraseTenses);
        MathUtils.Shuffle(colors);

        // All sizes scale from a quarter of the canvas width. A 1200-wide canvas gives blockSize
        // 300, option spacing 60, phrase spacing about 42.9, a 600 by 150 indicator and font size
        // 100.
        blockSize                           = widthCanvas / 4.0f;
        hlgOptions.spacing                  = blockSize / 5.0f;
        hlgPhrase.spacing                   = blockSize / 7.0f;
        m_pig.Set(blockSize / 30.0f, blockSize / 10.0f);
        timeIndicatorRect.sizeDelta         = new Vector2(blockSize * 2.0f, blockSize / 2.0f);
        timeIndicatorText.fontSize          = Mathf.RoundToInt(blockSize / 3.0f);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        
        StartCoroutine(StartGame());
        #endregion
    }

    /// <summary>
    /// Destroys only active children, so inactive objects under the containers survive.
    /// blocksRaycasts stays false, keeping input off until StartGame has placed the new round.
    /// </summary>
    void ClearGame()
    {
        foreach (Transform option in containerOptions)
        {
            if (option.gameObject.activeInHierarchy)
                Destroy(option.gameObject);
        }

        foreach (Transform phrase in containerPhrase)
        {
            if (phrase.gameObject.activeInHierarchy)
                Destroy(phrase.gameObject);
        }
        cgOptions.interactable      = true;
        cgOptions.blocksRaycasts    = false;
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        #region Challenge_LevelCompleted
        // level was taken for currentLevel on entry. When it reports a win, the index advances and
        // the level-completed scene plays; going past the last entry sets finishChallenge, which
        // stops any new round below.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel            += 1;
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
        #endregion

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            float   msgLen  = 0.0f;
            // Index 3 is the fourth level, whose phrases are stored with level 4; that is why the
            // searches below compare against currentLevel + 1.
            if (currentLevel == 3)
            {
                msgLen = UIViewsController.instance.companionMsg.ShowMessageByID("companion_select_verb_in_phrase", soundsVfs, false);
            }
            else
            {
                msgLen = UIViewsController.instance.companionMsg.ShowMessageByID("companion_put_verb_as_indicated", soundsVfs, false);
            }

            int     n;

            if (currentLevel == 3)
            {
                // Takes the first unpicked phrase of the current phase. In the shuffled pool this
                // is a random one of that phase's three tenses.
                foreach (PhraseTenses ph in phraseTenses)
                {
                    if (ph.level == (currentLevel + 1) && ph.phase == level4phase && !ph.picked)
                    {
                        level4phase++;
                        ph.picked       = true;
                        currentPhrase   = ph;
                        break;
                    }
                }
                // The phrase layout group is switched off while the text area is added, then
                // turned back on after 0.1 s.
                hlgPhrase.enabled = false;
                timeIndicatorRect.gameObject.SetActive(false);
                IVT_Word    wordview        = Instantiate(textPrefab, containerPhrase).GetComponent<IVT_Word>();
                wordview.text.horizontalOverflow = HorizontalWrapMode.Wrap;
                wordview.SetTextArea(DataController.instance.GetTextNameCharacter(currentPhrase.words[0]), blockSize);
                wordview.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                hlgPhrase.enabled = true;
            }
            else
            {
                // For levels one to three, takes the first unpicked phrase whose level is
                // currentLevel + 1.
                foreach (PhraseTenses ph in phraseTenses)
                {
                    if (ph.level == (currentLevel + 1) && !ph.picked)
                    {
                        ph.picked       = true;
                        currentPhrase   = ph;
                        break;
                    }
                }

                timeIndicatorRect.gameObject.SetActive(true);
                // The lowercased ttime name is the text key, so Past looks up past.
                timeIndicatorText.text = DataController.instance.GetTextNameCharacter(currentPhrase.ttime.ToString().ToLower());

                n                               = 0;
                foreach (string word in currentPhrase.words)
                {
                    IVT_Word    wordview        = Instantiate(textPrefab, containerPhrase).GetComponent<IVT_Word>();
                    // A blank entry ("") receives the correct answer id, and the correct text is
                    // used only to size it. Filled words are shown translated.
                    wordview.Set(currentPhrase.ttime.ToString(),
                                 currentPhrase.correctAnswer,
                                 (word == "" ? "" : DataController.instance.GetTextNameCharacter(word)),
                                 DataController.instance.GetTextNameCharacter(currentPhrase.correctAnswer),
                                 blockSize);
                    wordview.gameObject.SetActive(true);
                    // The third word (n == 2) leaves the row and sits below it; with blockSize 300
                    // it is placed 120 units down.
                    if (n == 2)
                    {
                        wordview.GetComponent<LayoutElement>().ignoreLayout     = true;
                        wordview.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, -blockSize / 2.5f);
                    }

                    n++;
                }
            }

            hlgOptions.enabled      = true;


            n                       = 0;
            if (currentLevel == 3)
            {
                // Three buttons in random order, each taking the next shuffled colour.
                string[]    timeArray   = new string[3] { "past", "present", "future" };
                MathUtils.Shuffle(timeArray);
                foreach (string time in timeArray)
                {
                    IVT_Option  optionview          = Instantiate(optionPrefabButton, containerOptions).GetComponent<IVT_Option>();
                    optionview.Set(time,
                                   DataController.instance.GetTextNameCharacter(time),
                                   blockSize / 1.5f);
                    optionview.SetColor(colors[n]);
                    optionview.gameObject.SetActive(true);
                    n++;
                }
                // Waits for the instruction message to finish, then reads the sentence aloud,
                // using the sentence key as the clip name.
                yield return new WaitForSeconds(msgLen);
                sounds[0].clip  = soundsVfs.Get<AudioClip>(currentPhrase.words[0], true);
                sounds[0].Play();
            }
            else
            {
                dragOptions     = new List<UniversalDragNDrop>();
                foreach (string option in currentPhrase.options)
                {
                    IVT_Option  optionview  = Instantiate(optionPrefab, containerOptions).GetComponent<IVT_Option>();
                    optionview.Set(option,
                                   DataController.instance.GetTextNameCharacter(option),
                                   blockSize);
                    dragOptions.Add(optionview.GetComponent<UniversalDragNDrop>());
                    optionview.gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(msgLen);

                // Pulses the tense label once, up to 1.1 scale and back, while the tense name is
                // spoken.
                LeanTween.scale(timeIndicatorText.gameObject, Vector2.one * 1.1f, 0.5f).setEaseInOutSine().setLoopPingPong(1);
                sounds[0].clip  = soundsVfs.Get<AudioClip>(currentPhrase.ttime.ToString().ToLower(), true);
                sounds[0].Play();
            }


            // The options layout group arranges the new options, then is switched off after 0.1 s
            // so it stops repositioning them while they are dragged. Only then is input opened.
            yield return new WaitForSeconds(0.1f);
            hlgOptions.enabled              = false;
            cgOptions.blocksRaycasts        = true;
        }
    }
    /// <summary>
    /// Accepts the tense in either capitalisation. Word views pass ttime.ToString() (Past) and
    /// buttons pass their lowercase id (past); both give UAC_IVT1PA. An unknown word leaves just
    /// the UAC_IVT1 prefix.
    /// </summary>
    void SetACBySlug(string timeWord)
    {
        Debug.Log("<challenge> - SetACBySlug()");
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Verb_Tenses_1:
                UNAME_AC    = "UAC_IVT1";
                if (timeWord == "Present" || timeWord == "present")
                    UNAME_AC += "PR";
                else if (timeWord == "Past" || timeWord == "past")
                    UNAME_AC += "PA";
                else if (timeWord == "Future" || timeWord == "future")
                    UNAME_AC += "FU";
                break;
        }
    }

    /// <summary>
    /// Records the answer, closes input and disables the drags, then plays the success sound, a
    /// spoken clip and a congratulation in sequence. Level four speaks the tense name; other levels
    /// speak the clip "p_" plus the option id, for example p_found. The next round starts after the
    /// sequence length returned plus one second.
    /// </summary>
    public void OnDropCorrect(string id, string timeWord)
    {
        Debug.Log("<challenge> - OnDropCorrect() " + id + " " + timeWord);
        SetACBySlug(timeWord);
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION, true, UNAME_AC);

        uFX.Play();

        cgOptions.interactable              = false;
        cgOptions.blocksRaycasts            = false;

        foreach (var drag in dragOptions)
        {
            if (drag != null)
                drag.enabled = false;
        }

        float   correctLen                  = 1;
        if (currentLevel == 3)
            correctLen                      = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{GetAudioClip("Touch/card_success", "EN"),
                                                                                                    soundsVfs.Get<AudioClip>(currentPhrase.ttime.ToString().ToLower(), true),
                                                                                                    ChallengeController.instance.GetAudioClipRandomCongratulation(false)},
                                                                         0.1f, null);
        else
            correctLen                      = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{GetAudioClip("Touch/card_success", "EN"),
                                                                                                    soundsVfs.Get<AudioClip>("p_" + id, true),
                                                                                                    ChallengeController.instance.GetAudioClipRandomCongratulation(false)},
                                                                         0.1f, null);
        UIViewsController.instance.companionMsg.HideMessageNow();

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(correctLen + 1.0f));
    }

    /// <summary>
    /// Records the miss and plays the wrong and try-again sounds. Input stays open, so the child
    /// can retry within the same round.
    /// </summary>
    public void OnDropWrong(string id, string timeWord)
    {
        Debug.Log("<challenge> - OnDropWrong() " + id + " " + timeWord);
        SetACBySlug(timeWord);
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION, false, UNAME_AC);
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{GetAudioClip("Touch/card_wrong", "EN"),
                                                              ChallengeController.instance.GetAudioClipTryAgain()},
                                   0.1f, null);
    }

    /// <summary>
    /// Cuts off whatever sounds[0] is playing before the option's audio starts.
    /// </summary>
    public void PlayWordAudio(string  id)
    {
        sounds[0].Stop();
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(id, true));
    }
}
