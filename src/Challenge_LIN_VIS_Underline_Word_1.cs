/*
 * Runs one underline-the-word challenge. Start sets up the asset lookup paths, a fixed table of
 * three levels and a shuffled list of sentences. It then sizes the layout from the canvas width
 * and starts the StartGame coroutine. Each round, StartGame clears the phrase row and moves to the
 * next level when the current Level reports a win; otherwise it spawns one UnderlineMark per word
 * of the next unpicked sentence for that level. Each UnderlineMark calls back OnCorrect or
 * OnIncorrect through the static instance. OnCorrect shows the word's card and restarts StartGame
 * after three seconds, while OnIncorrect only replays the instruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Underline_Word_1 : Challenge
{


    [Header("Challenge_LIN_VIS_Underline_Word_1")]
    #region Scope

    public int currentLevel = 0;

    /// <summary>
    /// Set in Awake; UnderlineMark reads it in its own Awake, and the marks are only created later
    /// in StartGame, after this object has woken.
    /// </summary>
    public static Challenge_LIN_VIS_Underline_Word_1 instance;

    public ActivitySlug slug;
    /// <summary>
    /// Static, so a value already set before Start is kept and slug is used only when it is still
    /// null.
    /// </summary>
    public static string activitySlug = null;

    #region PreConfig Components

    public Transform phraseContainer;
    public GameObject prefabText;
    public GridLayoutGroup cardContainer;
    public HorizontalLayoutGroup phraseContainerHLG;
    public Image card;
    public Text cardText;

    private CanvasGroup phraseContainerCanvasGroup;

    #endregion

    #region PrivateVars
    private List<SentenceUnderline> sentences = new List<SentenceUnderline>();
    private SentenceUnderline current;
    private Level[] challengeLevels;
    private Level level;

    /// <summary>
    /// Stays true until the first correct answer, so the drag hint is shown on every round up to
    /// then and never after.
    /// </summary>
    private bool handHint = true;

    private string UNAME_AC = "UAC_ROSW1";
    /// <summary>
    /// Target word id of the sentence on screen, recorded while the phrase is built and reported by
    /// both OnCorrect and OnIncorrect.
    /// </summary>
    private string currentWord = "";

    private VFS vfs, soundsVfs;
    AudioPlayer m_audioPlayer;
    /// <summary>
    /// One sixth of the canvas width, set in Start, and the base unit for card cells, spacing,
    /// padding and font sizes.
    /// </summary>
    float blockSize;

    public enum ActivitySlug
    {
        LIN_VIS_Underline_Word_1,
    }
    #endregion

    #endregion


    void Awake()
    {
        instance = this;

        // Reuses an existing AudioPlayer on this object and adds one only if none is attached.
        m_audioPlayer = this.GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
        {
            m_audioPlayer = this.gameObject.AddComponent<AudioPlayer>();
        }

        // The phraseContainer must carry a CanvasGroup, since its interactable flag is what locks
        // the marks between rounds.
        phraseContainerCanvasGroup = phraseContainer.GetComponent<CanvasGroup>();
        phraseContainerHLG = phraseContainer.GetComponent<HorizontalLayoutGroup>();
    }

    // Use this for initialization
    void Start()
    {
        activitySlug = (activitySlug == null) ? slug.ToString() : activitySlug;
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset bundle manager present, lookups use language roots; without one, they use
        // local folders built from activitySlug. A language of EN, for example, gives
        // "/EN/Sounds/".
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Runs before widthCanvas is read to compute blockSize below.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Passed to the level bar at index 0; each correct answer advances the bar through
        // IncreaseLevelBar.
        challengeLevels = new Level[]
        {
            new Level(1, 2),
            new Level(2, 3),
            new Level(3, 4)
        };

        // Each entry holds its level, the letter spoken in the instruction, the target word id and
        // the phrase as text ids. The target must appear in the phrase for a mark to be correct.
        // The table holds four sentences for level 1, five for level 2 and eight for level 3.
        sentences.Add(new SentenceUnderline(1, "ll", "whale", new string[] { "the_la", "whale", "is", "blue" }));
        sentences.Add(new SentenceUnderline(1, "ll", "bill", new string[] { "the", "bill", "is", "green" }));
        sentences.Add(new SentenceUnderline(1, "ll", "ring", new string[] { "the", "ring", "is", "of", "gold" }));
        sentences.Add(new SentenceUnderline(1, "ll", "keychain", new string[] { "the", "keychain", "is", "red" }));
        sentences.Add(new SentenceUnderline(2, "ll", "horse", new string[] { "the", "horse", "neighs" }));
        sentences.Add(new SentenceUnderline(2, "ll", "chicken", new string[] { "the_la", "chicken", "have", "two", "paws" }));
        sentences.Add(new SentenceUnderline(2, "ll", "cookies", new string[] { "the_la", "tray", "have", "cookies" }));
        sentences.Add(new SentenceUnderline(2, "ll", "chair", new string[] { "the_la", "chair", "have", "four", "paws" }));
        sentences.Add(new SentenceUnderline(2, "ll", "knob", new string[] { "the_la", "knob", "of", "the_la", "door" }));
        sentences.Add(new SentenceUnderline(3, "ll", "camel", new string[] { "the", "camel", "walks", "in", "the", "desert" }));
        sentences.Add(new SentenceUnderline(3, "ll", "grater", new string[] { "the", "grater", "is_there", "on", "the_la", "kitchen" }));
        sentences.Add(new SentenceUnderline(3, "ll", "yellow_f", new string[] { "the", "dolphin", "plays", "with", "the_la", "ball_pelota", "yellow_f" }));
        sentences.Add(new SentenceUnderline(3, "ll", "rain", new string[] { "i_me", "like", "a_lot", "the_la", "rain" }));
        sentences.Add(new SentenceUnderline(3, "ll", "hair_2", new string[] { "my", "hair_2", "is", "black" }));
        sentences.Add(new SentenceUnderline(3, "ll", "bottle", new string[] { "the_la", "bottle", "have", "water" }));
        sentences.Add(new SentenceUnderline(3, "ll", "necklace", new string[] { "my", "necklace", "of", "pearl_s", "is", "white" }));
        sentences.Add(new SentenceUnderline(3, "ll", "key", new string[] { "this_f", "is", "the_la", "key", "of", "my", "house" }));



        // Shuffled once, so the order within each level varies per run; StartGame takes the first
        // unpicked match in this order.
        MathUtils.Shuffle<SentenceUnderline>(sentences);

        // For a 1200-wide canvas: blockSize 200, card cells 600 by 600, spacing 20 and 20 of
        // padding on each side.
        blockSize = widthCanvas / 6f;
        cardContainer.cellSize = Vector2.one * blockSize * 3f;
        cardContainer.cellSize = Vector2.one * blockSize * 3f;
        phraseContainerHLG.spacing = blockSize / 10f;
        phraseContainerHLG.padding.left = Mathf.RoundToInt(blockSize / 10f);
        phraseContainerHLG.padding.right = Mathf.RoundToInt(blockSize / 10f);
        
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        // Input stays locked until the first sentence has been built.
        phraseContainerCanvasGroup.interactable = false;


        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Locks input, hides the card and destroys only active children of the phrase row, so any
    /// inactive child there is kept.
    /// </summary>
    private void ClearGame()
    {
        phraseContainerCanvasGroup.interactable = false;
        this.card.gameObject.SetActive(false);

        foreach (Transform child in this.phraseContainer)
        {
            if (child.gameObject.activeInHierarchy)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// The delay lets earlier feedback finish; OnCorrect passes 3 seconds.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        this.ClearGame();

        // On a win, the level index advances. Past the last level, finishChallenge is set and no
        // further round is built. Otherwise the block below picks a sentence from the new level.
        if (level.CheckIfWin())
        {
            //līmenis pabeigts
            UIViewsController.instance.companionMsg.HideMessageNow();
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

        // to condition used to controll if the challenge have finish or not
        if (!ChallengeController.instance.finishChallenge)
        {

            ChallengeController.instance.ShowUICanvas();

            // parte do jogo real

            int chosenIndex = 0;
            // Linear search for the first unpicked sentence of this level. chosenIndex counts the
            // entries skipped, so sentences[chosenIndex] is the same object as current.
            foreach (SentenceUnderline sentence in sentences)
            {
                if (!sentence.picked && sentence.level == (currentLevel + 1))
                {
                    current = sentence;
                    break;
                }
                chosenIndex++;
            }

            sentences[chosenIndex].picked = true;

            bool firstWord = true;
            UnderlineMark uMarkCorrect = null;
            for (int i = 0; i < current.phrase.Length; i++)
            {
                // Each id is turned into display text and lowercased. The first word is then
                // capitalised and the last gets a period. If the texts read the, bill, is, green,
                // the marks show "The", "bill", "is", "green.".
                string tname = DataController.instance.GetTextNameCharacter(current.phrase[i]).ToLower();
                if (firstWord)
                {
                    tname = tname[0].ToString().ToUpper() + tname.Substring(1);
                    firstWord = false;
                }

                if (i == current.phrase.Length - 1)
                {
                    tname += ".";
                }

                // Compares ids, not displayed text, so every position whose id equals the target
                // word is marked correct.
                bool isCorrect = (current.phrase[i] == current.word) ? true : false;
                // guarda o para depois atualizar a carta
                if (isCorrect)
                {
                    currentWord = current.word;
                }

                UnderlineMark uMark = Instantiate<GameObject>(prefabText, phraseContainer).GetComponent<UnderlineMark>();

                // Phrases of more than five words use 80 percent size. With blockSize 200 that
                // gives ratio 160, and UnderlineMark's font becomes 57 instead of 71.
                float ratio = ((current.phrase.Length) > 5) ? (blockSize * 0.8f) : blockSize;
                uMark.Set(current.phrase[i], tname, ratio, isCorrect);


                // Only tracked while hints are on; the hint goes to the correct mark built last.
                if (isCorrect && this.handHint)
                {
                    uMarkCorrect = uMark;
                }

            }

            // The hand hint and instruction only start after this 0.2 second pause with the
            // CanvasGroup switched off.
            phraseContainerCanvasGroup.enabled = false;
            yield return new WaitForSeconds(0.2f);
            phraseContainerCanvasGroup.enabled = true;

            if (uMarkCorrect != null)
            {
                UIViewsController.instance.ShowHandHint(uMarkCorrect.fromHint, uMarkCorrect.toHint, 2f, 25, true, UIViewsController.HHMode.DRAG);
            }

            // The sentence clip is named "p_" plus the target id, for example "p_bill", and plays
            // after the companion message.
            StartCoroutine(this.PlayInstruction(0f, "p_" + current.word));
            phraseContainerCanvasGroup.interactable = true;

        }
        
    }

    /// <summary>
    /// Waits for the duration returned by ShowMessageWithAudio, whose text ends with the letter,
    /// for example "... ll.". It then plays the phrase clip. OnIncorrect passes no phrase, so only
    /// the instruction is repeated.
    /// </summary>
    private IEnumerator PlayInstruction(float startDelay = 0f, string phrase = "")
    {
        string id = "companion_read_each_phrase_and_underline_word_sounds";
        string msg = DataController.instance.GetTextActivities(id);

        yield return new WaitForSeconds(startDelay);

        yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageWithAudio(msg + " " + current.letter + ".", new AudioClip[] { soundsVfs.Get<AudioClip>(id), soundsVfs.Get<AudioClip>(current.letter) }, false));

        if (!string.IsNullOrEmpty(phrase))
        {
            m_audioPlayer.Play(soundsVfs.Get<AudioClip>(phrase));
        }
    }

    /// <summary>
    /// Called by the correct UnderlineMark once its slider reaches the end. It locks input, shows
    /// the card, plays feedback, advances the level bar and schedules the next round.
    /// </summary>
    public void OnCorrect(string word)
    {
        Debug.Log("<challenge> OnCorrect() " + word);

        // Reports the stored currentWord rather than the argument.
        ChallengeController.instance.SetOptionInCard(this.currentWord, true, UNAME_AC);

        if (this.handHint)
        {
            UIViewsController.instance.HideHandHint();
            this.handHint = false;
        }

        phraseContainerCanvasGroup.interactable = false;

        // actualiza a cardText
        // PROBLEM WITH COMPLICATED NAMES

        Sprite sword = null;

        // CUSTOM CONDITIONALS
        if (word == "hair_2")
        {
            // Some ids map to sprites with different names, so they are looked up directly.
            sword = vfs.Get<Sprite>("hair_1");
        }
        else if (word == "knob")
        {
            sword = vfs.Get<Sprite>("door_knob_1");
        }
        else if (word == "keychain")
        {
            sword = vfs.Get<Sprite>(word + "_red_1");
        }

        // SOLID CONDITIONALS
        else
        {
            // Random.Range with int bounds excludes the maximum, giving 1 or 2, for example
            // "bill_2". The lookup falls back to "_1" when that sprite is null.
            sword = vfs.Get<Sprite>(word + "_" + (UnityEngine.Random.Range(1, 3)).ToString());
            if (sword == null)
            {
                sword = vfs.Get<Sprite>(word + "_1");
            }
        }


        card.sprite = sword;
        this.card.gameObject.SetActive(true);
        // Half of blockSize, for example 100 when blockSize is 200.
        cardText.fontSize = Mathf.RoundToInt(blockSize / 2f);
        cardText.text = DataController.instance.GetTextNameCharacter(word);

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_success", "EN"),
            soundsVfs.Get<AudioClip>(word),
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(this.StartGame(3f));
    }

    /// <summary>
    /// Leaves input enabled and the round unchanged, so the child can try again.
    /// </summary>
    public void OnIncorrect()
    {
        Debug.Log("<challenge> OnIncorrect() " + currentWord);

        // SHOW THE RIGHT OPTION IN THE CARD
        ChallengeController.instance.SetOptionInCard(this.currentWord, false, UNAME_AC);

        float start = m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { 
            GetAudioClip("Touch/card_wrong", "EN"),
            ChallengeController.instance.GetAudioClipTryAgain()
        });

        // Uses the length returned by PlaySequence so the instruction starts 0.2 seconds after the
        // feedback sounds.
        StartCoroutine(this.PlayInstruction(start + 0.2f));
    }

    /// <summary>
    /// Holds one sentence of the table. picked starts false and is set once the sentence is shown,
    /// so each sentence is used at most once per run.
    /// </summary>
    public class SentenceUnderline
    {
        public int level;
        public string letter;
        public string word;
        public string[] phrase;
        public bool picked;

        public SentenceUnderline(int _level, string _letter, string _word, string[] _phrase)
        {
            level = _level;
            letter = _letter;
            word = _word;
            phrase = _phrase;
            picked = false;
        }
    }
}
