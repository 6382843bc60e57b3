/*
 * Runs a two-level vowel-sequence matching challenge. Start sets asset lookup paths, fills the
 * fixed word pairs and filler words, connects render textures to the two 3D cameras, then launches
 * StartGame. Each StartGame round checks level completion, picks an unplayed pair for the current
 * level, spells both words with highlighted vowels, spawns a 3D model per word, and lays out two
 * option cards that become touchable only after the instruction and word audio finish. A correct
 * touch slides the card to the centre through Update, reveals the second word and its model, and
 * schedules the next round; rounds share state through currentPair, cardsInGame, obj3ds and the
 * picked flags.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

/// <summary>
/// One round's data: word1 is spelled and voiced as the prompt, and word2 is the matching answer
/// shown among the option cards.
/// </summary>
[System.Serializable]
public class SylWordVowelSeq
{
    public SylWord word1;
    public SylWord word2;
    public string[] vowelsInCommon;
    public SylWordVowelSeq(SylWord _word1, SylWord _word2, string[] _vowelsInCommon)
    {
        word1 = _word1;
        word2 = _word2;
        vowelsInCommon = _vowelsInCommon;
    }
}

/// <summary>
/// Rounds advance through challengeLevels by currentLevel, while SylWord.level values in the data
/// are one-based, so filters compare against currentLevel + 1.
/// </summary>
public class Challenge_LIN_VIS_Vowel_Sequence_1 : Challenge
{
    private SyllableController m_syllableController;
    [Header("CAMERAS")]
    public Camera cam3DTop;
    public Camera cam3DBottom;

    [Header("RAW IMAGE")]
    public RawImage raw3DTop;
    public RawImage raw3DBottom;

    [Header("GENERAL ELEMENTS")]
    public CanvasGroup canvasGroupMain;
    public GameObject canvas3DExperience;
    public GameObject canvas3DExperienceBottom;
    public ParticleSystem canvasExplosion;
    public RectTransform rectWordContainerBG;
    public RectTransform rectWordContainer;
    public GameObject allword;
    public GameObject allWord2;
    public RectTransform rectWordContainerBG2;
    public RectTransform rectWordContainer2;
    public RectTransform rectOptionsContainer;
    public GameObject cardPrefab;
    public GameObject letterPrefab;

    private string UNAME_AC = "";
    private Level[] challengeLevels;
    private Level level;

    /// <summary>
    /// Ordered word pairs: level 1 holds all 12 ordered pairs of four words, and level 2 holds 12
    /// pairs of another four words.
    /// </summary>
    private List<SylWordVowelSeq> pairs = new List<SylWordVowelSeq>();
    /// <summary>
    /// Distractor words, five per level, each consumed once through its picked flag.
    /// </summary>
    private List<SylWord> fillWords = new List<SylWord>();
    private SylWordVowelSeq currentPair;
    private List<SylWord> wordsInGame = new List<SylWord>();
    /// <summary>
    /// Ids of prompt words already used; pairs whose word1 id appears here are skipped even if that
    /// pair's own picked flag is still false.
    /// </summary>
    private List<string> wordsHistory = new List<string>();
    private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    private UnityEngine.UI.GridLayoutGroup m_gridLayoutGroup;
    private List<UnityEngine.UI.GridLayoutGroup> m_gridLayoutGroupRaw = new List<UnityEngine.UI.GridLayoutGroup>();
    /// <summary>
    /// Grid cell edge, recomputed each round as the clamped card width plus one eighth.
    /// </summary>
    private float cardSize = 100f;
    private CanvasGroup m_canvasGroup;
    /// <summary>
    /// 3D models created for the current round, animated together in CompletedAnimation.
    /// </summary>
    private List<GameObject> obj3ds = new List<GameObject>();

    #region CORRECT OPTION ELEMENTS
    /// <summary>
    /// Card being slid by Update; null means no slide runs, so the initial animateCard = true does
    /// nothing until a correct touch assigns it.
    /// </summary>
    private RectTransform correctCard;
    private bool animateCard = true;
    private Vector2 start = Vector2.one;
    private Vector2 target = Vector2.one;
    #endregion

    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// Lerp progress for the card slide, reset to 0 by ClearGame; it grows by deltaTime, so the
    /// slide lasts about one second.
    /// </summary>
    private float t;
    /// <summary>
    /// Index into challengeLevels; once it reaches the array length the challenge is flagged
    /// finished and no further round starts.
    /// </summary>
    private int currentLevel;

    void Awake()
    {
        m_syllableController = GetComponent<SyllableController>();
        m_gridLayoutGroup = rectOptionsContainer.GetComponent<UnityEngine.UI.GridLayoutGroup>();
        m_canvasGroup = rectOptionsContainer.GetComponent<CanvasGroup>();
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        // Setup components for content
        this.vfs = new VFS(new string[0]);
        // Sprites, textures and models come from vfs, while clips come from soundsVfs; both search
        // their locations in the order they are added.
        this.soundsVfs = new VFS(new string[0]);
        var abManager = ABManager.GetInstance();
        // With an asset-bundle manager present, paths are rooted in a language folder; otherwise
        // they point to the local AssetBundle tree for this challenge.
        if (abManager != null)
        {
            this.vfs.useAB = true;
            this.soundsVfs.useAB = true;
            this.vfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/");
            this.vfs.AddLocation("/");
            this.soundsVfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/Sounds/");
            this.soundsVfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/");
        }
        else
        {
            this.vfs.AddLocation("AssetBundle/Objects/");
            this.vfs.AddLocation("AssetBundle/Objects Cards/");
            this.vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vowel_Sequence_1/");
            this.vfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Vowel_Sequence_1/{DataController.lang.ToString().ToUpper()}/");
            this.soundsVfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Vowel_Sequence_1/{DataController.lang.ToString().ToUpper()}/Sounds/");
            this.soundsVfs.AddLocation($"AssetBundle/Objects/");
            this.soundsVfs.AddLocation($"AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Visual cues CANVAS RECT SIZE
        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();;
        UNAME_AC = "UAC_RSVSV1";

        // Two levels; index 0 highlights a and o and index 1 highlights a and e when letters are
        // coloured.
        challengeLevels = new Level[]{
            new Level(1, 3),
            new Level(2, 3),
        };

        // Short delay before data setup and UI calls on ChallengeController.
        yield return new WaitForSeconds(0.1f);
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "cat", true), new SylWord(1, "wood_stick", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "cat", true), new SylWord(1, "dice", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "cat", true), new SylWord(1, "frog_cl", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "wood_stick", true), new SylWord(1, "cat", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "wood_stick", true), new SylWord(1, "dice", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "wood_stick", true), new SylWord(1, "frog_cl", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "dice", true), new SylWord(1, "cat", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "dice", true), new SylWord(1, "wood_stick", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "dice", true), new SylWord(1, "frog_cl", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "frog_cl", true), new SylWord(1, "cat", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "frog_cl", true), new SylWord(1, "wood_stick", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(1, "frog_cl", true), new SylWord(1, "dice", true), new string[] { "a", "o" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "zebra", true), new SylWord(2, "candle", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "zebra", true), new SylWord(2, "pear", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "zebra", true), new SylWord(2, "cloth", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "candle", true), new SylWord(2, "zebra", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "candle", true), new SylWord(2, "pear", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "candle", true), new SylWord(2, "cloth", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "pear", true), new SylWord(2, "candle", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "pear", true), new SylWord(2, "zebra", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "pear", true), new SylWord(2, "cloth", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "cloth", true), new SylWord(2, "candle", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "cloth", true), new SylWord(2, "pear", true), new string[] { "e", "a" }));
        pairs.Add(new SylWordVowelSeq(new SylWord(2, "cloth", true), new SylWord(2, "zebra", true), new string[] { "e", "a" }));
        fillWords.Add(new SylWord(1, "rocket", true));
        fillWords.Add(new SylWord(1, "flower", true));
        fillWords.Add(new SylWord(1, "trumpet", true));
    	fillWords.Add(new SylWord(1, "clock", true));
    	fillWords.Add(new SylWord(1, "chocolate", true));
    	fillWords.Add(new SylWord(2, "camel", true));
    	fillWords.Add(new SylWord(2, "volcano", true));
    	fillWords.Add(new SylWord(2, "planet", true));
    	fillWords.Add(new SylWord(2, "microphone", true));
    	fillWords.Add(new SylWord(2, "calculator", true));

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        // Main content stays invisible until StartGame fades it in after the layout is built.
        canvasGroupMain.alpha = 0;

        // Each camera renders into its own texture, shown through the matching RawImage; the top
        // one shows the prompt word's model and the bottom one the answer's.
        var rt = vfs.Get<RenderTexture>("texture/Experience_in_UI");
        var rt2 = vfs.Get<RenderTexture>("texture/Experience_in_UI_2");
        cam3DTop.targetTexture = rt;
        cam3DBottom.targetTexture = rt2;
        raw3DTop.texture = rt;
        raw3DBottom.texture = rt2;
        // These parent grids are resized each round so both 3D views get square cells of half the
        // usable width.
        m_gridLayoutGroupRaw.Add(raw3DTop.GetComponentInParent<UnityEngine.UI.GridLayoutGroup>());
        m_gridLayoutGroupRaw.Add(raw3DBottom.GetComponentInParent<UnityEngine.UI.GridLayoutGroup>());

        StartCoroutine(StartGame());
    }

    void Update()
    {
        // Runs only after OnTouchCorrectCard sets correctCard, start and target; animateCard turns
        // false once t reaches 1, so the card stops near target.
        if (animateCard)
            if (correctCard != null)
                if (t < 1)
                {
                    Debug.Log($"<challenge> Lerping {start} {target}");
                    correctCard.anchoredPosition = Vector2.Lerp(start, target, t);
                    t += Time.deltaTime;
                }
                else
                {
                    animateCard = false;
                }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so removing children while iterating each
    /// container does not disturb the loop.
    /// </summary>
    private void ClearGame()
    {
        this.canvasGroupMain.alpha = 0;
        this.m_canvasGroup.alpha = 0;
        this.correctCard = null;
        this.t = 0;
        foreach (Transform child in rectOptionsContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in this.canvas3DExperience.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in this.canvas3DExperienceBottom.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in rectWordContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in rectWordContainer2)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Default half-second delay for the first round; CompletedAnimation passes 3 so the success
    /// visuals stay on screen before clearing.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        // The level is read before the delay and before any increment below, so CheckIfWin tests
        // the level just played.
        this.level = this.challengeLevels[this.currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // On a win, the level-completed display runs and currentLevel advances; the round below
        // then uses the new level unless that was the last one.
        if (this.level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            this.currentLevel++;
            if (this.currentLevel >= this.challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), this.currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            // Candidates: pairs of this level whose prompt word is neither picked nor in
            // wordsHistory.
            List<SylWordVowelSeq> matchs = new List<SylWordVowelSeq>();
            foreach (var item in pairs)
            {
                if (item.word1.level == this.currentLevel + 1 && !item.word1.picked)
                {
                    bool alreadyPlayed = false;
                    foreach (var word in wordsHistory)
                    {
                        if (word == item.word1.id)
                        {
                            alreadyPlayed = true;
                            break;
                        }
                    }
                    if (!alreadyPlayed)
                    {
                        matchs.Add(item);
                    }
                }
            }
            if (matchs.Count == 0)
            {
                currentPair = pairs[Random.Range(0, pairs.Count - 1)];
            }
            // Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1
            // can be chosen.
            currentPair = matchs[Random.Range(0, matchs.Count)];

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_same_vowel_sequence") + " " + DataController.instance.GetTextNameCharacter(currentPair.word1.id).ToLower() + "?");

            // Only the first pair with this prompt word gets picked; the other pairs sharing it
            // are kept out later by wordsHistory.
            foreach (var item in pairs)
            {
                if (item.word1.word == currentPair.word1.word)
                {
                    item.word1.picked = true;
                    break;
                }
            }

            SylWord currentWord = currentPair.word1;
            SylWord correctWord = currentPair.word2;

            wordsHistory.Add(currentWord.id);

            float x = 0;

            // Two sequential colours are taken: the first for the highlighted vowels and the
            // second, stored as white, for every other letter.
            Color color = m_syllableController.GetSecuencialColor();
            Color white = m_syllableController.GetSecuencialColor();
            foreach (var syll in currentWord.syllables)
            {
                var let = syll.ToCharArray();
                // The position index restarts for each syllable, and the syllable is passed to Set
                // with it, while x keeps the full word width.
                int l = 0;
                foreach (var letter in let)
                {
                    Count_Syllables_Letter letRect = Instantiate(letterPrefab, rectWordContainer).GetComponent<Count_Syllables_Letter>();

                    Color setColor = white;
                    string v = letter.ToString().ToLower();
                    // Highlight rule by level index: 0 colours a and o, 1 colours a and e,
                    // compared in lower case.
                    if((this.currentLevel == 0 && (v == "a" || v == "o")) || (this.currentLevel == 1 && (v == "a" || v == "e"))) {
                        setColor = color;
                    }

                    letRect.Set(letter.ToString(), letRect.size * l, setColor, syll);
                    letRect.DisableRaycasts();
                    x += letRect.size;
                    l++;
                }
            }
            // Container width is the summed letter widths plus 30; for example, three letters of
            // size 50 give 150 and a width of 180.
            rectWordContainer.sizeDelta = new Vector2(x + 30, rectWordContainer.sizeDelta.y);
            rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;;

            // The second word's row is active while its letters are built and hidden right after;
            // CompletedAnimation shows it once the answer is found.
            allWord2.SetActive(true);

            x = 0;
            foreach (var syll in correctWord.syllables)
            {
                var let = syll.ToCharArray();
                int l = 0;
                foreach (var letter in let)
                {
                    Count_Syllables_Letter letRect = Instantiate(letterPrefab, rectWordContainer2).GetComponent<Count_Syllables_Letter>();

                    Color setColor = white;
                    string v = letter.ToString().ToLower();
                    if((this.currentLevel == 0 && (v == "a" || v == "o")) || (this.currentLevel == 1 && (v == "a" || v == "e"))) {
                        setColor = color;
                    }

                    letRect.Set(letter.ToString(), letRect.size * l, setColor, syll);
                    letRect.DisableRaycasts();
                    x += letRect.size;
                    l++;
                }
            }
            // Uses the first container's height so both word rows share the same height.
            rectWordContainer2.sizeDelta = new Vector2(x + 30, rectWordContainer.sizeDelta.y);
            rectWordContainerBG2.sizeDelta = rectWordContainer2.sizeDelta;;

            allWord2.SetActive(false);

            obj3ds = new List<GameObject>();
            SylWord[] wordsIn3D = new SylWord[] { currentWord, correctWord };
            for (int i = 0; i < wordsIn3D.Length; i++)
            {
                Transform container = i == 0 ? this.canvas3DExperience.transform : this.canvas3DExperienceBottom.transform;
                GameObject experience = CreateExperience(wordsIn3D[i], vfs, container);
                obj3ds.Add(experience);
            }
            // The answer's model stays hidden until CompletedAnimation reveals it.
            this.canvas3DExperienceBottom.SetActive(false);

            wordsInGame = new List<SylWord>();
            wordsInGame.Add(correctWord);

            // Shuffles the filler words and takes the first unpicked one of this level, marking it
            // picked, so a filler never appears in two rounds.
            var posibleWords = new List<SylWord>();
            foreach (var item in m_syllableController.ShuffleArray(fillWords.ToArray()))
            {
                if (!item.picked && item.level == this.currentLevel + 1)
                {
                    item.picked = true;
                    posibleWords.Add(item);
                    break;
                }
            }
            SylWord getRandomWordInGame = m_syllableController.ShuffleArray(posibleWords.ToArray())[0];

            wordsInGame.Add(getRandomWordInGame);

            cardsInGame = new List<ChallengeCard>();
            // Two options per round, the correct word and one filler, in random order.
            SylWord[] outputArray = m_syllableController.ShuffleArray(wordsInGame.ToArray());

            m_gridLayoutGroup.enabled = true;

            float wC = 0;
            // Usable width is 60% of the canvas on tablets and 80% elsewhere.
            if (WelveLorInfo.IsTablet())
            {
                wC = widthCanvas * 0.6f;
                m_gridLayoutGroup.spacing = new Vector2(10, 10);
            }
            else
            {
                wC = widthCanvas * 0.8f;
                m_gridLayoutGroup.spacing = new Vector2(5, 5);
            }
            // Each card gets nine tenths of the usable width split across the options, capped at
            // 100, with the cell one eighth larger; for example, canvas width 1000 on a phone
            // gives 800, then 720 / 2 = 360, capped to 100, so cells are 112.5.
            float widthCard = (wC - (wC / 10)) / outputArray.Length;
            widthCard = widthCard > 100 ? 100 : widthCard;
            
            this.cardSize = widthCard + (widthCard / 8);
            // One column per option keeps all cards on a single row.
            m_gridLayoutGroup.constraintCount = outputArray.Length;
            m_gridLayoutGroup.cellSize = new Vector2(cardSize, cardSize);

            foreach (var item in m_gridLayoutGroupRaw)
            {
                item.cellSize = new Vector2(wC / 2, wC / 2);
            }

            for (int i = 0; i < outputArray.Length; i++)
            {
                ChallengeCard card = Instantiate(this.cardPrefab, rectOptionsContainer).GetComponent<ChallengeCard>();

                // Card ids drop the "_cl" and "_pelota" markers so sprite and clip names match;
                // the sprite is looked up with "_1" and then "_01".
                string secondWord = outputArray[i].id;
                if (outputArray[i].id.Contains("_cl")) secondWord = outputArray[i].id.Replace("_cl", "");
                if (outputArray[i].id.Contains("_pelota")) secondWord = outputArray[i].id.Replace("_pelota", "");

                Sprite spr = vfs.Get<Sprite>(secondWord + "_1");
                if (spr == null) spr = vfs.Get<Sprite>(secondWord + "_01");
                card.Set(this.gameObject, secondWord, spr, (correctWord == outputArray[i] ? true : false), false, false);
                // Cards stay untouchable until the instruction and every card's audio have played.
                card.interaction = false;
                cardsInGame.Add(card);
            }

            // Word rows scale by the usable width over the canvas height plus 0.2; for example,
            // 800 / 1600 gives 0.5, so the scale is 0.7.
            float heightCard = wC / heightCanvas;
            this.allword.transform.localScale = new Vector3(heightCard + 0.2f, heightCard + 0.2f, 1);
            this.allWord2.transform.localScale = new Vector3(heightCard + 0.2f, heightCard + 0.2f, 1);

            LeanTween.alphaCanvas(this.canvasGroupMain, 1, 1f);

            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage(0);

            // Audio order: the instruction, then the prompt word, each followed by a 0.2-second
            // pause.
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_same_vowel_sequence");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            AudioClip wordClip = soundsVfs.Get<AudioClip>(currentWord.id);
            aEnv.clip = wordClip;
            aEnv.Play();

            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            // The grid is turned off before the cards are shown so it no longer repositions them;
            // this lets Update move the correct card and hide the others without the layout
            // closing the gap.
            m_gridLayoutGroup.enabled = false;

            LeanTween.alphaCanvas(this.m_canvasGroup, 1, 1);
            // Each card is pinned and voiced in turn, and the wait of one clip's length keeps the
            // names from overlapping.
            foreach (var item in cardsInGame)
            {
                item.Pin();
                AudioClip cClip = soundsVfs.Get<AudioClip>(item.i18id);
                aEnv.PlayOneShot(cClip);
                yield return new WaitForSeconds(cClip.length);
            }

            foreach (var item in cardsInGame)
            {
                item.interaction = true;
            }

        }
    }

    /// <summary>
    /// Reports the answer, locks all cards, and starts sliding the matching card from its position
    /// to half the canvas width at the same height while hiding the rest.
    /// </summary>
    public void OnTouchCorrectCard()
    {
        ChallengeController.instance.SetOptionInCard(currentPair.word2.idNormalized, true, UNAME_AC);

        foreach (var item in cardsInGame)
            item.interaction = false;

        foreach (var item in cardsInGame)
        {
            // Both ids are compared with "_cl" removed, since card ids were stored without that
            // marker.
            if (item.i18id.Replace("_cl", "") == currentPair.word2.id.Replace("_cl", ""))
            {
                correctCard = item.GetComponent<RectTransform>();
                start = this.correctCard.anchoredPosition;
                target = new Vector2(widthCanvas / 2, start.y);
                animateCard = true;
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }

        StartCoroutine(CompletedAnimation());
    }

    /// <summary>
    /// After the success sound and a random congratulation, the models animate, the cards hide, the
    /// answer's word and model appear with the particle burst, the answer is voiced, the level bar
    /// advances, and the next round starts after 3 seconds.
    /// </summary>
    private IEnumerator CompletedAnimation()
    {
        float dur = m_syllableController.PlayAudioSecuence(new AudioClip[] {
                GetAudioClip("Touch/card_success"),
                ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        // Waits for the returned sequence duration plus 0.2 seconds so the 3D reveal starts after
        // the praise audio.
        yield return new WaitForSeconds(dur + 0.2f);

        SylWord correctWord = currentPair.word2;
        AudioClip wordClip = soundsVfs.Get<AudioClip>(correctWord.id);
        foreach (var item in obj3ds)
        {
            AnimateExperience(item, 0, true);
        }

        foreach (var item in cardsInGame)
        {
            item.gameObject.SetActive(false);
        }
        this.canvas3DExperienceBottom.SetActive(true);
        this.allWord2.SetActive(true);

        canvasExplosion.Play();
        m_syllableController.PlayAudioSecuence(new AudioClip[] { wordClip });

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(StartGame(3));
    }

    /// <summary>
    /// Cards stay touchable, so the player may try again; the touched word's clip follows the
    /// wrong-answer sound.
    /// </summary>
    public void OnTouchIncorrectCard(string i18word = "")
    {
        ChallengeController.instance.SetOptionInCard(currentPair.word2.idNormalized, false, UNAME_AC);
        m_syllableController.PlayAudioSecuence(new AudioClip[] {
                    GetAudioClip("Touch/card_wrong"),
                    soundsVfs.Get<AudioClip>(i18word)
            });
    }

    /// <summary>
    /// Ignored while aEnv is already playing, which keeps taps from stacking over the instruction
    /// or another word; second selects the answer word instead of the prompt.
    /// </summary>
    public void PlayWordSound(bool second = false)
    {
        if (!this.aEnv.isPlaying)
        {
            SylWord word0 = second ? this.currentPair.word2 : this.currentPair.word1;
            AudioClip wordClip = soundsVfs.Get<AudioClip>(word0.id);
            this.aEnv.PlayOneShot(wordClip);
        }
    }
}
