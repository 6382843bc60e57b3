/*
 * Runs a noun-gender exercise: the player sees a picture and a sentence with one noun blanked out,
 * then drags the pill with the matching noun onto the sentence. Start sets up asset lookups, three
 * levels, the phrase pool and canvas-relative sizes, then starts the StartGame coroutine.
 * StartGame picks an unpicked phrase for the current level, builds one pill per option and reveals
 * the board. Noun_Gender_Option pills call back through the static instance into OnDropCorrect or
 * OnDropWrong. A correct drop restarts StartGame after the feedback audio, and StartGame advances
 * the level once level.CheckIfWin reports a win. currentLevel, current and the picked flags are
 * the state shared between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Noun_Gender : Challenge {

    [Header("===== LIN_VIS_Noun_Gender =====")]
    public int currentLevel;
    /// <summary>
    /// Set in Awake so option pills can call back without holding a reference; only the last
    /// instance to wake is reachable.
    /// </summary>
    public static Challenge_LIN_VIS_Noun_Gender instance;
    public ActivitySlug slug;
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    /// <summary>
    /// Filled in Start and indexed by currentLevel, which StartGame advances.
    /// </summary>
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    /// <summary>
    /// vfs serves images and soundsVfs serves audio; both get their search paths in Start.
    /// </summary>
    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// A quarter of the canvas width; cards, texts, grid cells and the phrase collider are all
    /// sized as multiples of it.
    /// </summary>
    private float blockSize;
    /// <summary>
    /// One instruction id per level, indexed by currentLevel like challengeLevels.
    /// </summary>
    private string[] instructions;
    private List<NounPhrase> phrases = new List<NounPhrase>();
    /// <summary>
    /// Filled by SetACBySlug; when it is empty, the drop handlers skip reporting to
    /// ChallengeController.
    /// </summary>
    private string UNAME_AC = "";

    public Text phraseText;
    public GameObject pill;
    public BoxCollider2D boxColPhrase;
    public RectTransform[] cards;
    public GridLayoutGroup[] gridLayouts;
    public ChallengeText[] texts;

    private ProceduralImageGroup m_proceduralImageGroup;
    /// <summary>
    /// Phrase on screen now; set in StartGame and read by OnDropCorrect.
    /// </summary>
    NounPhrase current;

    public enum ActivitySlug {
        LIN_VIS_Noun_Gender
    }

    public class NounPhrase {
        public int level;
        public string targetWord;
        public string[] words;
        public string[] distractors;

        /// <summary>
        /// Set when StartGame shows the phrase, so each phrase appears at most once per session.
        /// </summary>
        public bool picked;

        public NounPhrase(int level, string targetWord, string[] words, string[] distractors) {
            this.level = level;
            this.targetWord = targetWord;
            this.words = words;
            this.distractors = distractors;
        }

        /// <summary>
        /// Tries "&lt;word&gt;_noun" first, then "&lt;word&gt;_1" or "&lt;word&gt;_2" at random
        /// (the integer Random.Range excludes its upper bound 3), then "&lt;word&gt;_1" again, so a
        /// missing _2 still falls back to _1; returns null if none exist.
        /// </summary>
        public Sprite GetSprite(VFS vfs) {
            Sprite sprite = vfs.Get<Sprite>(targetWord + "_noun", true);
            if (sprite == null) {
                sprite = vfs.Get<Sprite>(targetWord + "_" + Random.Range(1, 3), true);
            }
            if (sprite == null) {
                sprite = vfs.Get<Sprite>(targetWord + "_1", true);
            }
            return sprite;
        }

        /// <summary>
        /// Blanks the target: each character of its localized name becomes "_", so a five-letter
        /// name gives "_____". Other words are lowercased unless StringUtils.IsOwnName flags them.
        /// Words are joined by spaces, the first letter is capitalized and a period is appended.
        /// </summary>
        public string GetPhraseToSolve() {
            string phrase = "";
            foreach (string word in words) {
                string name = DataController.instance.GetTextNameCharacter(word);
                if (word == targetWord) {
                    foreach (char l in name.ToCharArray()) {
                        phrase += "_";
                    }
                } else {
                    phrase += StringUtils.IsOwnName(word) ? name : name.ToLower();
                }
                phrase += " ";
            }
            return StringUtils.UCFirst(phrase.Trim()) + ".";
        }

        /// <summary>
        /// Same joining, casing and punctuation as GetPhraseToSolve, but with the target shown;
        /// used once the right pill is dropped.
        /// </summary>
        public string GetPhraseCompleted() {
            string phrase = "";
            foreach (string word in words) {
                string name = DataController.instance.GetTextNameCharacter(word);
                phrase += (StringUtils.IsOwnName(word) ? name : name.ToLower()) + " ";
            }
            return StringUtils.UCFirst(phrase.Trim()) + ".";
        }

        /// <summary>
        /// Returns the target plus all distractors in shuffled order; every phrase here has one
        /// distractor, so two pills are built.
        /// </summary>
        public string[] GetOptions() {
            List<string> options = new List<string>();
            options.Add(targetWord);
            foreach (string option in distractors) {
                options.Add(option);
            }
            MathUtils.Shuffle<string>(options);
            return options.ToArray();
        }
    }

    /// <summary>
    /// instance must be set before any pill calls back; an AudioPlayer is added when missing
    /// because the drop handlers play sequences through it.
    /// </summary>
    void Awake() {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null) {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }

        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    void Start() {
        // On Android the language is forced to Spanish before any language-dependent path below is
        // built.
        if (Application.platform == RuntimePlatform.Android) {
            DataController.lang = DataController.LANGUAGE.ES;
        }


        // Comp Banner GUI
        UIViewsController.instance.companionMsg.SetSytaroBanner();

        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        this.vfs = new VFS(new string[0]);
        this.soundsVfs = new VFS(new string[0]);
        // With an asset bundle manager, lookups use bundle-relative roots, including one per
        // language such as "/ES/"; otherwise they use the project's AssetBundle folders.
        if (ABManager.GetInstance() != null) {
            this.vfs.useAB = true;
            this.soundsVfs.useAB = true;
            this.vfs.AddLocation("/");
            this.vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else {
            this.vfs.AddLocation("AssetBundle/Stickers/");
            this.vfs.AddLocation("AssetBundle/Objects/");
            this.vfs.AddLocation("AssetBundle/Objects Names/");
            this.vfs.AddLocation("AssetBundle/Objects Cards/");
            this.vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/");
            this.vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/" + DataController.lang.ToString().ToUpper() + "/");
            this.vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/prefabs/");
            this.soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            this.soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            this.soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Noun_Gender/Sounds/");
            this.soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            this.soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Sets widthCanvas, which blockSize depends on, so it must run before the sizing below.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug) {
            case ActivitySlug.LIN_VIS_Noun_Gender:
            default:
                // Three levels; the pool below has five level-1 phrases and six each for levels 2
                // and 3, matched against currentLevel + 1 in StartGame.
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 3),
                    new NorriRex.Level(2, 3),
                    new NorriRex.Level(3, 3)
                };
                instructions = new string[] {
                    "companion_select_noun_by_gender",
                    "companion_select_noun_by_gender",
                    "companion_complete_phrase_noun_by_gender"
                };
                // preguntar por el genero del sustantivo
                phrases.Add(new NounPhrase(1, "grandma", new string[] { "the_la", "grandma", "agnes" }, new string[] { "grandpa" }));
                phrases.Add(new NounPhrase(1, "monkey", new string[] { "the", "monkey", "playful" }, new string[] { "monkey_f" }));
                phrases.Add(new NounPhrase(1, "rabbit", new string[] { "the", "rabbit", "white" }, new string[] { "rabbit_f" }));
                phrases.Add(new NounPhrase(1, "girl", new string[] { "the_la", "girl", "sings" }, new string[] { "boy" }));
                phrases.Add(new NounPhrase(1, "magician", new string[] { "the", "magician", "and_his_hat" }, new string[] { "magician_f" }));
                phrases.Add(new NounPhrase(2, "teacher", new string[] { "the", "teacher", "funny" }, new string[] { "miss" }));
                phrases.Add(new NounPhrase(2, "actor", new string[] { "the", "actor", "famous" }, new string[] { "actress" }));
                phrases.Add(new NounPhrase(2, "chicken", new string[] { "the_la", "chicken", "white_f" }, new string[] { "rooster" }));
                phrases.Add(new NounPhrase(2, "horse", new string[] { "the", "horse", "runs" }, new string[] { "mare" }));
                phrases.Add(new NounPhrase(2, "lioness", new string[] { "the_la", "lioness", "roar" }, new string[] { "lion" }));
                phrases.Add(new NounPhrase(2, "cow", new string[] { "the_la", "cow", "gives_milk" }, new string[] { "ox" }));
                phrases.Add(new NounPhrase(3, "nurse", new string[] { "the_la", "nurse", "take_care_kids_in_hospital" }, new string[] { "male_nurse" }));
                phrases.Add(new NounPhrase(3, "king", new string[] { "the", "king", "has_a_golden_crown" }, new string[] { "queen" }));
                phrases.Add(new NounPhrase(3, "dad", new string[] { "the", "dad", "walks_baby_in_park" }, new string[] { "mom" }));
                phrases.Add(new NounPhrase(3, "judge_f", new string[] { "the_la", "judge_f", "handed_down_the_sentence" }, new string[] { "judge" }));
                phrases.Add(new NounPhrase(3, "mare", new string[] { "the_la", "mare", "feed_his_foal" }, new string[] { "horse" }));
                phrases.Add(new NounPhrase(3, "queen", new string[] { "the_la", "queen", "lives_in_a_castle" }, new string[] { "king" }));
                break;
        }

        // Shuffling once here randomizes the order within each level, since StartGame takes the
        // first unpicked match.
        MathUtils.Shuffle<NounPhrase>(phrases);

        // Example: a width of 800 gives blockSize 200, so cards are 400 square, grid cells are 300
        // by about 67 with spacing of about 33, and the phrase collider is 600 by 100.
        blockSize = widthCanvas / 4;

        foreach (var card in cards) {
            card.sizeDelta = Vector2.one * blockSize * 2;
        }

        foreach (ChallengeText text in texts) {
            text.Scale(blockSize, 8);
        }

        foreach (GridLayoutGroup gridLayout in gridLayouts) {
            gridLayout.cellSize = new Vector2(blockSize * 1.5f, blockSize / 3);
            gridLayout.spacing = Vector2.one * blockSize / 6;
        }

        boxColPhrase.size = new Vector2(widthCanvas - blockSize, blockSize / 2);

        m_proceduralImageGroup.Set(widthCanvas);

        // The board stays hidden and non-interactive until StartGame finishes its setup and the
        // instruction.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        StartCoroutine(this.StartGame());
    }

    /// <summary>
    /// The template pill is inactive, so only the active clones under its parent are destroyed and
    /// the template survives for the next round.
    /// </summary>
    void ClearGame() {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;
        foreach (Transform card in pill.transform.parent) {
            if (card.gameObject.activeInHierarchy)
                Destroy(card.gameObject);
        }
    }

    /// <summary>
    /// Runs at start and after every correct drop. It reads the level before the delay. If that
    /// level is won, it hides the UI, advances currentLevel, flags completion past the last level
    /// and plays the level-complete sequence. Unless the challenge is finished, it loads the next
    /// phrase, builds the pills and shows the instruction before enabling input.
    /// </summary>
    IEnumerator StartGame(float startDelay = .5f) {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            if (currentLevel >= challengeLevels.Length) {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            // Here wait for end particles and congrats...
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge) {
            // Grids are enabled only while the clones are created so they lay out the new pills;
            // after 0.1 s they are disabled, and the grid stops repositioning pills being dragged.
            foreach (GridLayoutGroup gridLayout in gridLayouts) {
                gridLayout.enabled = true;
            }

            foreach (NounPhrase phrase in phrases) {
                // currentLevel is zero-based, while NounPhrase.level starts at 1.
                if (phrase.level == currentLevel + 1 && !phrase.picked) {
                    phrase.picked = true;
                    current = phrase;
                    break;
                }
            }

            foreach (RectTransform card in cards) {
                card.GetComponent<Image>().sprite = current.GetSprite(vfs);
            }

            phraseText.text = current.GetPhraseToSolve();
            // Pills compare their id with the name of the transform they touched, so naming this
            // object after the target makes only the target pill count as correct here.
            phraseText.name = current.targetWord;

            foreach (string option in current.GetOptions()) {
                Noun_Gender_Option pillClone = Instantiate(pill, pill.transform.parent).GetComponent<Noun_Gender_Option>();
                pillClone.Set(option);
                pillClone.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(.1f);
            foreach (GridLayoutGroup gridLayout in gridLayouts) {
                gridLayout.enabled = false;
            }

            m_canvasGroupMain.alpha = 1;
            ChallengeController.instance.ShowUICanvas();

            // Input is enabled only after the instruction's playback time has elapsed.
            float messageTime = UIViewsController.instance.companionMsg.ShowMessageByID(instructions[currentLevel], soundsVfs, false);
            yield return new WaitForSeconds(messageTime);
            m_canvasGroupMain.interactable = true;
        }
    }

    /// <summary>
    /// Plays an option's name on the second audio source, stopping whatever it was playing; a
    /// missing clip is ignored.
    /// </summary>
    public void PlaySound(string id) {
        AudioClip clip = soundsVfs.Get<AudioClip>(id, true);
        if (clip != null) {
            sounds[1].Stop();
            sounds[1].PlayOneShot(clip);
        }
    }
    /// <summary>
    /// For the only slug the value is empty, so SetOptionInCard is never called here.
    /// </summary>
    void SetACBySlug() {
        switch (slug) {
            case ActivitySlug.LIN_VIS_Noun_Gender:
                UNAME_AC = "";
                break;
        }
    }

    /// <summary>
    /// Locks input, shows the full sentence and plays the success sound, the option's "p_" clip and
    /// a congratulation. The level bar is raised before the next StartGame checks for a win, and
    /// StartGame waits for the sequence length plus 0.5 s.
    /// </summary>
    public void OnDropCorrect(string id) {
        m_canvasGroupMain.interactable = false;

        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        phraseText.text = current.GetPhraseCompleted();
        float delay = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_success"),
            soundsVfs.Get<AudioClip>("p_" + id, true),
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(this.StartGame(delay + 0.5f));
    }

    /// <summary>
    /// Input stays enabled and the pill is not destroyed, so the player can try again.
    /// </summary>
    public void OnDropWrong(string id) {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_wrong"),
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }
}
