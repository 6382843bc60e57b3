/*
 * Runs a timed, three-level card challenge in which the player taps the picture cards whose word
 * begins with a target letter before a countdown clock runs out. Start builds the asset lookup
 * paths, the word pools and the 3D clock, then launches the StartGame coroutine. StartGame clears
 * the previous round, moves to the next level once the current one reports a win, deals eight
 * cards around a central letter card, plays the spoken instructions and starts the clock. The
 * touch handlers and OnCountdownComplete each restart StartGame after a delay, so the playing
 * flag, the option counters and cardsInGame are shared round state that ClearGame resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Per-level settings: the letter to match, how many matching cards to deal, and the seconds on the
/// clock. The entry at a given index pairs with the NorriRex.Level at the same index, and both are
/// read through currentLevel.
/// </summary>
[System.Serializable]
public class LevelCustom
{
    public string targetLetter = "";
    public int correctOptionsAmount = 1;
    public int timeToPlay = 60;

    public LevelCustom(string letter, int correctOpts, int ttp)
    {
        this.targetLetter = letter;
        this.correctOptionsAmount = correctOpts;
        this.timeToPlay = ttp;
    }
}

/// <summary>
/// Challenge driver. Its round loop is StartGame, which deals cards, animates them in and starts
/// the clock. The round ends either through OnTouchCorrectCard, when every matching card has been
/// found, or through OnCountdownComplete.
/// </summary>
public class Challenge_LIN_VIS_Initial_Consonant_Timer_1: Challenge
{
    /// <summary>
    /// Set in Start and passed with every answer to SetOptionInCard.
    /// </summary>
    private string UNAME_AC = "";

    public Camera cam3dClock;
    public Camera cam3dLetter;
    public RawImage raw3dClock;
    public RawImage raw3dLetter;
    public GameObject cardPrefab;
    public RectTransform rectOptionsContainer;
    public GridLayoutGroup clockLayout;

    /// <summary>
    /// Its colour is blended from colorTextStart to colorTextEnd in Update as the clock advances.
    /// </summary>
    public Text countdownText;
    public Color32 colorTextStart;
    public Color32 colorTextEnd;

    public AudioSource m_audioSourceCards;
    public AudioSource m_audioSourceClockTimer;

    /// <summary>
    /// Replaced with a fresh list on every deal. ClearGame destroys the objects of the previous
    /// list before that happens.
    /// </summary>
    private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    public List<SylWord> words = new List<SylWord>();
    public List<SylWord> fillWords = new List<SylWord>();

    /// <summary>
    /// optionsToWin counts the matching words actually dealt, which is fewer than
    /// correctOptionsAmount if the level has fewer unpicked words. currentOptions counts correct
    /// taps, and the round is won when the two are equal.
    /// </summary>
    public int optionsToWin;
    public int currentOptions;
    public Text penaltyText;

    private LevelCustom[] challengeLevelsOptions;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    private SyllableController m_syllableController;
    private GridLayoutGroup m_gridLayoutGroup;
    private ClockBehaviour m_clockBehaviour;
    private CanvasGroup m_canvasGroupOptions;
    private CanvasGroup m_canvasGroupClock;
    private string currentLetter;
    private GameObject currentLetterCard;
    private GameObject letter3D;

    private bool playing = false;
    private VFS vfs;
    private VFS soundsVfs;
    private GameObject obj3d;
    private RenderTexture rtLetter;
    /// <summary>
    /// Last whole-second value seen by Update, so the tick sound plays once per change rather than
    /// once per frame.
    /// </summary>
    private int lastTimeLeft;
    private List<AudioClip> soundsCards = new List<AudioClip>();
    /// <summary>
    /// Index into both level arrays. After the last level it equals their length, which is why
    /// StartGame stops before reading challengeLevelsOptions again.
    /// </summary>
    private int currentLevel = 0;

    void Awake()
    {
        this.m_syllableController = GetComponent<SyllableController>();
        this.m_gridLayoutGroup = rectOptionsContainer.GetComponent<GridLayoutGroup>();
        this.m_canvasGroupOptions = rectOptionsContainer.GetComponent<CanvasGroup>();
        this.m_canvasGroupClock = clockLayout.GetComponent<CanvasGroup>();
    }

    IEnumerator Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();
        yield return new WaitForSeconds(.1f);

        // With an asset bundle manager present, lookups use language-folder and root locations.
        // Otherwise they use folder paths under AssetBundle. In both cases the language-specific
        // locations are added before the shared ones.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Letters Yellow 3D/Yellow3D/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Initial_Consonant_Timer_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Initial_Consonant_Timer_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Initial_Consonant_Timer_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Initial_Consonant_Timer_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        UNAME_AC = "UAC_LISICP1";

        // Three levels. Each entry pairs by index with a LevelCustom below.
        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level (1, 1), 
            new NorriRex.Level (2, 1), 
            new NorriRex.Level (3, 1), 
        };

        // Targets B, F and R, each with three matching cards, on clocks of 60, 50 and 40 seconds.
        challengeLevelsOptions = new LevelCustom[]{
            new LevelCustom("B", 3, 60), 
            new LevelCustom("F", 3, 50), 
            new LevelCustom("R", 3, 40), 
        };

 
        // The first argument is the level, 1 to 3, and StartGame compares it with currentLevel +
        // 1. Whether a card counts as correct is decided later by the word's spelling, not by
        // which list it sits in.
        words.Add(new SylWord(1, "whale", true, 0));
        words.Add(new SylWord(1, "boat", true, 0));
        words.Add(new SylWord(1, "bill", true, 0));
        words.Add(new SylWord(1, "bottle", true, 0));

        fillWords.Add(new SylWord(1, "wing", true, 0));
        fillWords.Add(new SylWord(1, "shrimp", true, 0));
        fillWords.Add(new SylWord(1, "bee", true, 0));
        fillWords.Add(new SylWord(1, "door_knob", true, 0));
        fillWords.Add(new SylWord(1, "grater", true, 0));
        fillWords.Add(new SylWord(1, "honey", true, 0));
        fillWords.Add(new SylWord(1, "cactus", true, 0));

        words.Add(new SylWord(2, "fire", true, 0));
        words.Add(new SylWord(2, "ghost", true, 0));
        words.Add(new SylWord(2, "seal", true, 0));
        words.Add(new SylWord(2, "flower", true, 0));

        fillWords.Add(new SylWord(2, "calculator", true, 0));
        fillWords.Add(new SylWord(2, "silver", true, 0));
        fillWords.Add(new SylWord(2, "salt", true, 0));
        fillWords.Add(new SylWord(2, "rose", true, 0));
        fillWords.Add(new SylWord(2, "rainbow", true, 0));
        fillWords.Add(new SylWord(2, "panda", true, 0));
        fillWords.Add(new SylWord(2, "ludo", true, 0));
        fillWords.Add(new SylWord(2, "keychain", true, 0));

        words.Add(new SylWord(3, "frog", true, 0));
        words.Add(new SylWord(3, "clock", true, 0));
        words.Add(new SylWord(3, "rhino", true, 0));
        words.Add(new SylWord(3, "mouse", true, 0));

        fillWords.Add(new SylWord(3, "key", true, 0));
        fillWords.Add(new SylWord(3, "giraffe", true, 0));
        fillWords.Add(new SylWord(3, "face_skin", true, 0));
        fillWords.Add(new SylWord(3, "dove_white", true, 0));
        fillWords.Add(new SylWord(3, "candy", true, 0));
        fillWords.Add(new SylWord(3, "chicken", true, 0));
        fillWords.Add(new SylWord(3, "crab", true, 0));
        fillWords.Add(new SylWord(3, "grape", true, 0));
        // Either branch adds one more level-1 distractor, so level 1 has eight fill words, of
        // which five are dealt when three matching cards are chosen.
        if (
            DataController.instance.FromChile()
        )
        {
            fillWords.Add(new SylWord(1, "avocado", true, 0));
        }
        else
        {
            fillWords.Add(new SylWord(1, "calculator", true, 0));
        }


        // The clock is placed away from the origin, where the 3D letter is spawned. All its
        // children are moved to layer 13, the same layer the letter uses.
        GameObject clock = Instantiate(vfs.Get<GameObject>("clock"), new Vector3(-10, 0, 0), Quaternion.identity);
        SetLayerRecursively(clock, 13);
        m_clockBehaviour = clock.GetComponent<ClockBehaviour>();
        m_clockBehaviour.SetClockMode(ClockBehaviour.ClockMode.Countdown);

        m_audioSourceClockTimer.clip = soundsVfs.Get<AudioClip>("tic_tac_clock");

        // Loads card_swipe_0 to card_swipe_3. One is chosen at random for each card as it appears.
        for (int i = 0; i < 4; i++)
        {
            soundsCards.Add(soundsVfs.Get<AudioClip>("card_swipe_" + i));
        }

        // Shows the challenge UI and sets the level bar to the first of the three levels.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        // Both panels stay invisible until StartGame fades them in.
        m_canvasGroupOptions.alpha = 0;
        m_canvasGroupClock.alpha = 0;

        // Each 3D camera renders into its own render texture. The clock texture is shown through
        // raw3dClock.
        RenderTexture rtClock = vfs.Get<RenderTexture>("textures/targetClock");
        rtLetter = vfs.Get<RenderTexture>("textures/targetLetter");
        cam3dClock.targetTexture = rtClock;
        cam3dLetter.targetTexture = rtLetter;
        raw3dClock.texture = rtClock;

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Runs only while a round is live. On every change of the whole-second value it plays a tick.
    /// At 10 seconds or fewer, each change also raises the tick pitch by 0.05, plays the time_out
    /// clip and bounces the text. For example, counting down from 10 to 1 gives ten changes, which
    /// reach pitch 1.5. A penalty that skips several seconds counts as only one change. ClearGame
    /// puts the pitch back to 1.
    /// </summary>
    void Update()
    {
        if (playing)
        {
            countdownText.transform.localScale = Vector3.one;
            countdownText.color = Color32.Lerp(colorTextStart, colorTextEnd, m_clockBehaviour.GetFloatAbs());

            int currentTimeLeft = m_clockBehaviour.GetTimeLeft();
            if (currentTimeLeft != lastTimeLeft)
            {
                lastTimeLeft = currentTimeLeft;
                m_audioSourceClockTimer.Play();
                if (currentTimeLeft <= 10)
                {
                    m_audioSourceClockTimer.pitch += .05f;
                    m_audioSourceClockTimer.PlayOneShot(soundsVfs.Get<AudioClip>("time_out"));
					LeanTween.scale(this.countdownText.gameObject, Vector3.one * 1.5f, .5f).setEaseOutBounce();
                }
            }
        }
    }

    /// <summary>
    /// Resets everything a round created: the tick pitch, panel visibility, both counters, the
    /// letter, the 3D letter, the centre card, every dealt card and the penalty label. The
    /// cardsInGame list itself is left in place until StartGame replaces it.
    /// </summary>
    private void ClearGame()
    {
        m_audioSourceClockTimer.pitch = 1f;
        
        m_canvasGroupOptions.alpha = 0;
        m_canvasGroupClock.alpha = 0;

        optionsToWin = 0;
        currentOptions = 0;
        currentLetter = "";
        Destroy(letter3D);
        Destroy(currentLetterCard);

        foreach (ChallengeCard challengeCard in cardsInGame)
        {
            Destroy(challengeCard.gameObject);
        }
        ClearPenaltyText();
    }

    /// <summary>
    /// The delay lets the previous round's effects play out: 3 seconds after a win, 5 after a
    /// timeout and 0.5 at start-up.
    /// </summary>
    IEnumerator StartGame(float startDelay = .5f)
    {
        playing = false;

        // This is read before currentLevel may advance, so the win check applies to the level just
        // played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // After the third level, currentLevel becomes 3, equal to the array length. The
            // finishChallenge flag then ends the coroutine before challengeLevelsOptions[3] is
            // indexed.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        List<CanvasGroup> canvasGroupsFade = new List<CanvasGroup>();


        if (ChallengeController.instance.finishChallenge) yield break;
        int timeRequired = challengeLevelsOptions[currentLevel].timeToPlay;

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            countdownText.text = timeRequired.ToString();

            currentLetter = challengeLevelsOptions[currentLevel].targetLetter;

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_help_me_select_objects_start_with") + " " + currentLetter + " " + DataController.instance.GetTextActivities("companion_before_time_ends"));
            UIViewsController.instance.companionMsg.ShowMessage();
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_help_me_select_objects_start_with");
            aEnv.Play();
            // Dealing waits until the instruction clip has finished.
            yield return new WaitForSeconds(aEnv.clip.length);

            List<SylWord> selectedWords = new List<SylWord>();


            // Shuffles the words, then takes the first unpicked ones for this level until
            // correctOptionsAmount is reached. For example, level 1 takes three of its four words.
            SylWord[] wordsRandom = m_syllableController.ShuffleArray(this.words.ToArray());
            int correctOptions = challengeLevelsOptions[currentLevel].correctOptionsAmount;
            foreach (SylWord word in wordsRandom)
            {
                if (word.level == (currentLevel + 1) && !word.picked)
                {
                    selectedWords.Add(word);
                    optionsToWin++;
                    if (optionsToWin == correctOptions)
                    {
                        break;
                    }
                }
            }

            List<SylWord> fWords = new List<SylWord>();

            foreach (SylWord fWord in fillWords)
            {
                if (fWord.level == (currentLevel + 1))
                {
                    fWords.Add(fWord);
                }
            }

            // The grid shows eight word cards plus the letter card, nine cells in three columns.
            // With three matching words, 8 - 3 = 5 shuffled distractors are added. A smaller pool
            // yields fewer cards.
            int fillRemaining = 8 - selectedWords.Count;
            SylWord[] fWordsRandom = m_syllableController.ShuffleArray(fWords.ToArray());
            int extraCounter = 0;
            foreach (SylWord word in fWordsRandom)
            {
                if (extraCounter >= fillRemaining) break;
                selectedWords.Add(word);
                extraCounter++;
            }

            // The prefab name is built from the lowercase letter, for example "letter_b".
            letter3D = Instantiate(vfs.Get<GameObject>("letter_" + currentLetter.ToLower()), new Vector3(0, 0, 0), Quaternion.identity);
            SetLayerRecursively(letter3D, 13);

            // The grid positions the cards while it is enabled. It is disabled after the letter
            // sound, so the positions stay fixed while tweens scale and move the cards.
            this.m_gridLayoutGroup.enabled = true;
            float boardSize = 0;
            if (WelveLorInfo.IsTablet())
            {
                boardSize = widthCanvas * .6f;
                m_gridLayoutGroup.spacing = new Vector2(10, 10);

            }
            else
            {
                boardSize = widthCanvas * .8f;
                m_gridLayoutGroup.spacing = new Vector2(5, 5);
            }


            // Takes 90% of the board, divides it into three columns and caps each at 100. The cell
            // adds an eighth on top. For example, a phone with widthCanvas 300 gives a board of
            // 240, then 216, then 72, so a cell of 81. A widthCanvas of 1000 gives 240, capped at
            // 100, so a cell of 112.5.
            float cardSizeSavePlace = (boardSize - (boardSize / 10));
            float cardSize = (cardSizeSavePlace / 3);
            cardSize = (cardSize > 100) ? 100 : cardSize;

            this.m_gridLayoutGroup.constraintCount = 3;
            this.m_gridLayoutGroup.cellSize = new Vector2(cardSize + (cardSize / 8), cardSize + (cardSize / 8));
            clockLayout.cellSize = new Vector2(cardSize + (cardSize / 8), cardSize + (cardSize / 8));


            cardsInGame = new List<ChallengeCard>();
            SylWord[] words = m_syllableController.ShuffleArray(selectedWords.ToArray());

            // The check comes before the increment, so the letter card is instantiated just before
            // the fifth word card. As the fifth child of nine, it lands in the centre of the 3x3
            // grid.
            int counter = 1;
            foreach (SylWord word in words)
            {

                if (counter == 5)
                {
                    currentLetterCard = Instantiate(vfs.Get<GameObject>("prefabs/letterCard"), rectOptionsContainer);
                }
                counter++;

                GameObject instance = Instantiate(cardPrefab, (this.rectOptionsContainer));
                // Each card gets its own transparent CanvasGroup, collected in canvasGroupsFade
                // for the staggered reveal.
                CanvasGroup canvasGroup = instance.AddComponent<CanvasGroup>();
                canvasGroup.alpha = 0;

                ChallengeCard challengeCard = instance.GetComponent<ChallengeCard>();
                challengeCard.SetAnimatorEnabled(false);

                string wordId = word.id;
                // The suffixes are removed from the id before it is used for the sprite, the card
                // id and the card's name audio. The sprite lookup tries "_1" first, then "_01".
                if (wordId.Contains("_cl"))
                {
                    wordId = wordId.Replace("_cl", "");
                }
                if (wordId.Contains("_pelota"))
                {
                    wordId = wordId.Replace("_pelota", "");
                }

                Sprite cardFront = vfs.Get<Sprite>(wordId + "_1");

                if (cardFront == null)
                {
                    cardFront = vfs.Get<Sprite>(wordId + "_01");
                }


                // A card is correct when its word starts with the target letter, compared in
                // lowercase.
                challengeCard.Set(gameObject, wordId, cardFront, word.word.ToLower().StartsWith(currentLetter.ToLower()));
                challengeCard.interaction = false;

                cardsInGame.Add(challengeCard);

                canvasGroupsFade.Add(instance.GetComponent<CanvasGroup>());
            }

        } // END IF FINISH CHALLENGE


        LeanTween.alphaCanvas(m_canvasGroupOptions, 1, 1);


        // The letter sound is looked up by the letter itself, for example "B".
        string letterToPlay = currentLetter;

        aEnv.clip = soundsVfs.Get<AudioClip>(letterToPlay);
        aEnv.Play();

        yield return new WaitForSeconds(aEnv.clip.length + .2f);

        this.m_gridLayoutGroup.enabled = false;

        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_before_time_ends");
        aEnv.Play();


        // Indices are in dealing order. Cards 0 to 3 fill grid cells 0 to 3, the letter takes cell
        // 4, and cards 4 to 7 fill cells 5 to 8. So 0,1,2 is the top row, then 4 on the middle
        // right, then 7,6,5 along the bottom to the left, and 3 on the middle left. The cards
        // appear clockwise around the letter.
        int[] fadeSecuence = new int[]{
            0, 1, 2, 4, 
            7, 6, 5, 3
            
        };

        // Each card grows from zero scale while fading in, with a random swipe sound, 0.1 s apart.
        for (int i = 0; i < canvasGroupsFade.Count; i++)
        {
            CanvasGroup canvasGroup = canvasGroupsFade[fadeSecuence[i]];
            canvasGroup.gameObject.transform.localScale = Vector3.zero;
            LeanTween.alphaCanvas(canvasGroup, 1, .3f);
            LeanTween.scale(canvasGroup.gameObject, Vector3.one, .5f).setEaseOutSine();
            m_audioSourceCards.PlayOneShot(soundsCards[Random.Range(0, soundsCards.Count)]);
            yield return new WaitForSeconds(.1f);
        }

        yield return new WaitForSeconds(aEnv.clip.length);


        // Each card's name is spoken and the card is pinned, 0.8 s apart. Cards stay
        // non-interactive until every one has been announced.
        foreach (ChallengeCard challengeCard in cardsInGame)
        {
            m_audioSourceCards.PlayOneShot(soundsVfs.Get<AudioClip>(challengeCard.i18id));
            challengeCard.Pin();
            yield return new WaitForSeconds(.8f);
        }


        foreach (ChallengeCard challengeCard in cardsInGame)
        {
            challengeCard.SetAnimatorEnabled(true);
            challengeCard.interaction = true;
        }

        // The clock counts down from the level's seconds, and this game object is passed to it.
        m_clockBehaviour.StartCountdown(timeRequired, countdownText, this.gameObject);

        LeanTween.alphaCanvas(m_canvasGroupClock, 1, 1);

        // Turns on the per-second tick handling in Update.
        playing = true;

    }

    /// <summary>
    /// Handles the clock running out. It stops Update's tick handling, shows the try-again message
    /// and hides the centre letter card so only the word cards fly off. It then rings the clock,
    /// scatters the cards, fades the clock out over 3 s and replays the round after 5 s. The level
    /// bar is not increased on this path.
    /// </summary>
    public void OnCountdownComplete(ClockBehaviour cv)
    {
        playing = false;
        UIViewsController.instance.companionMsg.HideMessageNow();
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_oh_no_times_up_try_again"));
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_oh_no_times_up_try_again");
        aEnv.Play();

        currentLetterCard.SetActive(false);

        m_clockBehaviour.Ring();
        StartCoroutine(ExplodeCards());


        LeanTween.alphaCanvas(m_canvasGroupClock, 0, 3);

        StartCoroutine(StartGame(5));

    }

    /// <summary>
    /// Records the correct answer and plays the success sound, the word and a random
    /// congratulation. When the count reaches optionsToWin, the round stops, every card is locked,
    /// the level bar rises and the next round starts after 3 s.
    /// </summary>
    public void OnTouchCorrectCard(string i18)
    {
        ChallengeController.instance.SetOptionInCard(i18, true, UNAME_AC);
        currentOptions++;

        m_syllableController.PlayAudioSecuence(new AudioClip[]
        {
            GetAudioClip("Touch/card_success", "EN"),
            soundsVfs.Get<AudioClip>(i18),
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        if (currentOptions == optionsToWin)
        {
            playing = false;
            m_clockBehaviour.StopCountdown();
            foreach (ChallengeCard challengeCard in cardsInGame)
            {
                challengeCard.interaction = false;   
            }
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(3));
        }
	}

	/// <summary>
	/// Records the wrong answer and plays the wrong-card sound and the word. It then takes 3
	/// seconds off the clock and shows "-3" floating up 30 units over 0.5 s.
	/// </summary>
	public void OnTouchIncorrectCard(string i18)
	{
		ChallengeController.instance.SetOptionInCard(i18, false, UNAME_AC);
        m_syllableController.PlayAudioSecuence(new AudioClip[]
        {
            GetAudioClip("Touch/card_wrong", "EN"),
            soundsVfs.Get<AudioClip>(i18)
        });

        int penalty = 3;

        this.penaltyText.text = "-" + penalty;
        LeanTween.moveLocalY(this.penaltyText.gameObject, this.penaltyText.transform.localPosition.y + 30, .5f).setEaseInOutSine().setOnComplete(ClearPenaltyText);

        m_clockBehaviour.SubstractTime(penalty);

    }

    /// <summary>
    /// Also called from ClearGame, so a label still rising when the round ends is cleared and
    /// returned to its origin.
    /// </summary>
    private void ClearPenaltyText()
    {
        this.penaltyText.text = "";
        this.penaltyText.gameObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// After 0.5 s, plays the falling sound at full volume. Each card is spun 360 to 720 degrees
    /// and sent far off screen over 4 s. A random check picks the direction: values 51 to 99 of 0
    /// to 99 go right, the rest go left. The card volume returns to 0.5 after another 0.5 s. The
    /// scattered cards are destroyed by ClearGame when StartGame resumes.
    /// </summary>
    IEnumerator ExplodeCards()
    {
        yield return new WaitForSeconds(.5f);
        m_audioSourceCards.volume = 1f;
        m_audioSourceCards.PlayOneShot(soundsVfs.Get<AudioClip>("cards_falling"));
        foreach (ChallengeCard challengeCard in cardsInGame)
        {
            challengeCard.SetAnimatorEnabled(false);
            challengeCard.interaction = false;
            int direction = (Random.Range(0, 100) > 50) ? 1 : -1;
            LeanTween.rotateZ(challengeCard.gameObject, Random.Range(360, 720) * direction, 4f).setEaseOutSine();
            LeanTween.move(challengeCard.gameObject, new Vector2(Random.Range(1000, 2000) * direction, Random.Range(-1000, -2000)), 4f).setEaseInOutCirc();
        }
        yield return new WaitForSeconds(.5f);
        m_audioSourceCards.volume = .5f;

    }

    /// <summary>
    /// GetComponentsInChildren with true includes the root and any inactive children, so the whole
    /// hierarchy changes layer.
    /// </summary>
    private void SetLayerRecursively(GameObject go, int layerNumber)
    {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layerNumber;
        }
    }

}
