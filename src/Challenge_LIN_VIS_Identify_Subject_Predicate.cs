/*
 * Runs a two-round subject/predicate exercise. Start sets asset search paths, scales the layout,
 * shuffles the word list and starts the StartGame coroutine. On each pass that coroutine checks
 * the current level, draws up to three unused words for it and builds that round's items. In round
 * 0 the player taps the subject of each phrase, and CheckSubject sends the tap to OnDropCorrect or
 * OnDropWrong; three correct taps advance. In round 1 ISP_Drag reports pieces dropped on each
 * other to OnDrop, HandleJoin records up to three pairs, and ShowStats grades them and offers
 * Retry or End, with the static instance, the picked flags and correctCount tying these calls
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Identify_Subject_Predicate : Challenge
{
    public enum ActivitySlug
    {
        LIN_VIS_Identify_Subject_Predicate
    }

    /// <summary>
    /// One phrase entry. level is compared with currentLevel + 1 when a round draws words,
    /// subjectPosition (0 or 1) says which of the first two phrase segments is the subject, and
    /// picked keeps a word from being drawn twice until OnRetry clears it.
    /// </summary>
    public class SubjectPredicateWord
    {
        public int level;
        public string id;
        public int subjectPosition;

        public bool picked = false;

        public SubjectPredicateWord(int level, string id, int subjectPosition = 0)
        {
            this.level = level;
            this.id = id;
            this.subjectPosition = subjectPosition;
        }

        public string[] GetPhraseSegments()
        {
            // Looks up the localized text under the slug and splits it on '/'. Segments 0 and 1
            // are the two halves of the phrase; in round 1 every further segment becomes an extra
            // piece named id_Clone.
            return DataController.instance.GetTextActivities(GetSlug()).Split('/');
        }

        public Sprite GetSprite(VFS vfs)
        {
            string rawSubject = id.Replace("_Clone", "");
            rawSubject = rawSubject.Replace("Clone", "");
            string subject = rawSubject;
            // The switch maps ids whose picture has another base name, e.g. "ants" loads
            // "ant_s_1"; any other id is used as is, so "train" loads "train_1".
            switch (rawSubject)
            {
                case "fireman":
                    subject = "firefighter";
                    break;
                case "ants":
                    subject = "ant_s";
                    break;
                case "athlete":
                    subject = "karate";
                    break;
                case "penguins":
                    subject = "penguin";
                    break;
                case "butterflies":
                case "butterflie":
                    subject = "butterfly";
                    break;
                default:
                    break;
            }
            return vfs.Get<Sprite>(subject + "_1");
        }

        public string GetSlug()
        {
            return "isp_p_" + id;
        }
    }

    /// <summary>
    /// Result of one round-1 pairing: id is the first piece's name with its s_/p_ markers removed,
    /// textA and textB are the texts the two pieces showed, and correct says whether both came from
    /// the same phrase.
    /// </summary>
    public class SubjectPredicatJoin
    {
        public string id;
        public string textA;
        public string textB;
        public bool correct;

        public SubjectPredicatJoin(string id, string textA, string textB, bool correct)
        {
            this.id = id;
            this.textA = textA;
            this.textB = textB;
            this.correct = correct;
        }

        public Sprite GetSprite(VFS vfs)
        {
            // The clone suffixes are stripped before the name mapping because a join's id can come
            // from a distractor piece, e.g. "fireman_Clone" becomes "fireman", the switch turns it
            // into "firefighter", and "firefighter_1" is loaded.
            string rawSubject = id.Replace("_Clone", "");
            rawSubject = rawSubject.Replace("Clone", "");
            string subject = rawSubject;
            switch (rawSubject)
            {
                case "fireman":
                    subject = "firefighter";
                    break;
                case "ants":
                    subject = "ant_s";
                    break;
                case "athlete":
                    subject = "karate";
                    break;
                case "penguins":
                    subject = "penguin";
                    break;
                case "butterflies":
                case "butterflie":
                    subject = "butterfly";
                    break;
                default:
                    break;
            }
            return vfs.Get<Sprite>(subject + "_1");
        }
    }

    #region VARIABLES

    [Header("===== LIN_VIS_Identify_Subject_Predicate =====")]
    public int currentLevel = 0;
    /// <summary>
    /// Set in Awake so ISP_Drag pieces can call back into the running challenge.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Subject_Predicate instance;
    public ActivitySlug slug;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    private VFS vfs;
    private VFS soundsVfs;

    /// <summary>
    /// A quarter of the canvas width, the unit every ChallengeRect, text and layout group is scaled
    /// by.
    /// </summary>
    private float blockSize;
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;
    private string[] instructions;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    [Header("UI")]
    public GameObject[] levels;

    public Image[] blockSegment;

    public GameObject prefabItemList;
    public GameObject prefabItemDrag;

    public GridLayoutGroup gridLayoutGroupDragItems;

    public Transform joinedList;
    public Text uiTextStars;
    public Color starOn;
    public Color starOff;
    public Image[] stars;

    public Button uiButtonReady;
    public Button uiButtonRetry;
    public Button uiButtonEnd;

    /// <summary>
    /// All phrases for the activity, shuffled once in Start; rounds take words from it in that
    /// order.
    /// </summary>
    private List<SubjectPredicateWord> words = new List<SubjectPredicateWord>();
    /// <summary>
    /// Up to three words drawn for the round being played.
    /// </summary>
    private List<SubjectPredicateWord> wordsInGame = new List<SubjectPredicateWord>();

    /// <summary>
    /// Pairs made in round 1; HandleJoin stores at most three and ShowStats empties it after
    /// grading.
    /// </summary>
    private List<SubjectPredicatJoin> joined = new List<SubjectPredicatJoin>();

    /// <summary>
    /// Counts correct subject taps in round 0 (reset when it reaches 3) and afterwards each
    /// OnContinue call, which ShowStats reads to choose its final message.
    /// </summary>
    private int correctCount = 0;

    private string UNAME_AC = "";

    #endregion

    #region SETUP

    private void Awake()
    {
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    void Start()
    {
        // In the Windows editor the language is forced to Spanish before any language-dependent
        // path below is built.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        // Set Companion Banner Message
        UIViewsController.instance.companionMsg.SetBetoBanner();

        // Set Complexity
        Challenge.complexity = TypeComplexity.Moderate;

        // Two lookups are kept: vfs for sprites and prefabs, and soundsVfs for audio, which is
        // handed to the AudioPlayer and to companion messages. Their search folders depend on
        // whether an asset bundle manager exists, and both branches add language folders named
        // from DataController.lang in upper case.
        vfs = new VFS();
        soundsVfs = new VFS();

        // VFS ASSETBUNDLES
        if (ABManager.GetInstance() != null)
        {
            // Set AssetBundles Usage
            vfs.useAB = true;
            soundsVfs.useAB = true;

            // Prefabs location
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            // Audios location
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }

        // VFS RESOURCES
        else
        {
            // Prefabs location
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Names/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/prefabs/");

            // Audios location
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Subject_Predicate/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        m_audioPlayer.SetVFS(soundsVfs);

        // Called before blockSize is derived from widthCanvas below.
        GetSizesCanvas(gameObject);

        // Change Companion Banner Colours
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Subject_Predicate:
                // Two levels for this slug, while instructions has a third entry; words with level
                // 1 feed round 0 and words with level 2 feed round 1.
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2)
                };
                instructions = new string[]
                {
                    "companion_select_subject",
                    "companion_join_phrase",
                    "companion_join_phrase"
                };
                // subjectPosition 1 marks the phrases whose subject is their second segment; six
                // words serve round 0 and eleven round 1.
                words = new List<SubjectPredicateWord>()
                {
                    new SubjectPredicateWord(1, "train"),
                    new SubjectPredicateWord(1, "twins", 1),
                    new SubjectPredicateWord(1, "grandpa"),
                    new SubjectPredicateWord(1, "genie"),
                    new SubjectPredicateWord(1, "soccer"),
                    new SubjectPredicateWord(1, "magnifier", 1),

                    new SubjectPredicateWord(2, "bee"),
                    new SubjectPredicateWord(2, "koala"),
                    new SubjectPredicateWord(2, "witch"),
                    new SubjectPredicateWord(2, "gardener"),
                    new SubjectPredicateWord(2, "fireman"),
                    new SubjectPredicateWord(2, "girl"),
                    new SubjectPredicateWord(2, "ants"),
                    new SubjectPredicateWord(2, "athlete"),
                    new SubjectPredicateWord(2, "clock"),
                    new SubjectPredicateWord(2, "penguins"),
                    new SubjectPredicateWord(2, "butterflies")
                };
                break;
        }

        // Shuffled only here, so every draw and every retry walks the same order.
        MathUtils.Shuffle(words);

        // Example: a canvas 1200 units wide gives blockSize 300.
        blockSize = widthCanvas / 4.0f;
        // Resize elements
        foreach (ChallengeRect rect in rects)
        {
            rect.Scale(blockSize);
        }
        foreach (ChallengeText text in texts)
        {
            text.Scale(blockSize);
        }
        foreach (ChallengeVerticalLayoutGroup vLayout in verticalLayouts)
        {
            vLayout.Scale(blockSize);
        }
        foreach (ChallengeHorizontalLayoutGroup hLayout in horizontalLayouts)
        {
            hLayout.Scale(blockSize);
        }
        foreach (ChallengeGridLayoutGroup gridLayout in gridGridLayouts)
        {
            gridLayout.Scale(blockSize);
        }
        m_proceduralImageGroup.Set(widthCanvas);

        // The board stays hidden and untouchable until StartGame has built the round and the
        // instruction delay has passed.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0.0f;

        foreach (var item in blockSegment)
        {
            item.sprite = vfs.Get<Sprite>("bold_arrow");
        }

        // Disable other levels
        GameObjectProps.GameObjects.SetActiveGroup(levels);

        // Chronometer and level bar
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        // The first pass runs with the default half-second delay and currentLevel 0.
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Removes the items built by a previous pass. Only active children under each template's
    /// parent are destroyed, so the inactive templates survive to be cloned again; everything under
    /// joinedList goes. joined is reset so the new round starts with no pairs.
    /// </summary>
    void ClearGame()
    {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0.0f;
        joined = new List<SubjectPredicatJoin>();

        foreach (Transform t in prefabItemList.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        foreach (Transform t in prefabItemDrag.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        foreach (Transform t in joinedList)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Runs at start, after three correct taps, after OnContinue and on retry. level is read before
    /// the wait and checked with CheckIfWin. On a win, currentLevel advances and the level-complete
    /// screen is shown, and once currentLevel reaches the number of levels the challenge is flagged
    /// finished and no new round is built.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;
            // GAME COMPLETE!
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

        if (!ChallengeController.instance.finishChallenge) // IF NOT GAME COMPLETE!
        {
            // activar level
            GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);

            // Clear game
            ClearGame();

            // Get phrases
            wordsInGame = new List<SubjectPredicateWord>();
            // Takes, in shuffled order, the first three words whose level equals currentLevel + 1
            // and that are not yet picked, marking each one picked; fewer are taken if the list
            // runs out.
            foreach (var item in words)
            {
                if(item.level == (currentLevel+1) && !item.picked)
                {
                    item.picked = true;
                    wordsInGame.Add(item);
                    if(wordsInGame.Count == 3) break;
                }
            }

            switch (currentLevel)
            {
                case 0:
                    // Instancer list
                    foreach (var word in wordsInGame)
                    {
                        GameObject newItemList = Instantiate(prefabItemList, prefabItemList.transform.parent);

                        newItemList.name = word.id;

                        // Each list item holds two tappable segments whose names encode the
                        // answer: the one at subjectPosition is named id|correct and the other
                        // id|none, and CheckSubject later splits these names on '|'.
                        string[] words = word.GetPhraseSegments();

                        // Subject sin clone
                        newItemList.transform.GetChild(0).GetChild(0).name = word.subjectPosition == 0 ? word.id+"|correct" : word.id+"|none";
                        newItemList.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = words[0];

                        // Predicate sin clone
                        newItemList.transform.GetChild(0).GetChild(1).name = word.subjectPosition == 1 ? word.id+"|correct" : word.id+"|none";
                        newItemList.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = words[1];

                        // Image
                        newItemList.transform.GetChild(1).GetComponent<Image>().sprite = word.GetSprite(vfs);

                        newItemList.SetActive(true);
                    }
                break;

                case 1:
                    // Ready stays disabled until HandleJoin has recorded three pairs.
                    uiButtonReady.interactable = false;

                    // Instancer list joints
                    int count = 0;
                    gridLayoutGroupDragItems.enabled = true;
                    foreach (var word in wordsInGame)
                    {
                        int subCount = 0;
                        foreach (var item in word.GetPhraseSegments())
                        {
                            GameObject newItemDrag = Instantiate(prefabItemDrag, prefabItemDrag.transform.parent);

                            // The first two segments are named s_id or p_id depending on whether
                            // their index equals subjectPosition; later segments are distractors
                            // named id_Clone, which HandleJoin never counts as correct and
                            // PlaySound maps to a bad_ clip. Example: with subjectPosition 1,
                            // segment 0 becomes p_train and segment 1 s_train.
                            if (subCount < 2)
                                newItemDrag.name = (word.subjectPosition == subCount ? "s" : "p") + "_" + word.id;
                            else
                                newItemDrag.name = word.id + "_Clone";

                            newItemDrag.transform.GetChild(0).GetComponent<Text>().text = item;

                            newItemDrag.SetActive(true);

                            // count totals the pieces across all drawn words and bounds the
                            // shuffle index below.
                            count++;
                            subCount++;
                        }
                    }

                    // Shuffle
                    int items = 6 + 9;

                    // Fifteen moves: the child at index tr goes to the end when Random.Range(0,
                    // 100) gives 51 to 99, and to the front otherwise. tr steps up to count and
                    // then wraps to 0, and these indices include the template, which shares the
                    // parent.
                    int tr = 0;
                    int size = prefabItemDrag.transform.childCount;
                    for (; items > 0; items--)
                    {
                        Transform childTransform = prefabItemDrag.transform.parent.GetChild(tr);

                        if (UnityEngine.Random.Range(0, 100) > 50)
                            childTransform.SetAsLastSibling();
                        else
                            childTransform.SetAsFirstSibling();

                        if (tr < count)
                            tr++;
                        else
                            tr = 0;
                    }

                    // The grid is left on for one short wait so it places the pieces, then turned
                    // off so dragged pieces are not pulled back into the grid.
                    yield return new WaitForSeconds(0.1f);
                    gridLayoutGroupDragItems.enabled = false;
    
                break;
            }
            m_canvasGroupMain.alpha = 1.0f;
            ChallengeController.instance.ShowUICanvas();
            // Instructions
            float delayInter = UIViewsController.instance.companionMsg.ShowMessageByID(instructions[currentLevel], soundsVfs);
            yield return new WaitForSeconds(delayInter);
            m_canvasGroupMain.interactable = true;
        }
    }

    #endregion

    #region LEVEL 0

    /// <summary>
    /// Tap handler for a round-0 segment: the name id|correct or id|none built in StartGame picks
    /// the branch, and only a correct tap tints the segment green.
    /// </summary>
    public void CheckSubject(Transform tr)
    {
        string[] auxID = tr.name.Split('|');

        if (auxID[1] == "correct")
        {
            // Get the color in this case green
            tr.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
            OnDropCorrect(auxID[0]);
        }
        else
        {
            OnDropWrong(auxID[0]);
        }
    }

    #endregion

    #region GENERIC METHODS

    /// <summary>
    /// Sets the analytics name for the slug; for this slug it is empty, so the SetOptionInCard
    /// calls below are skipped.
    /// </summary>
    private void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Subject_Predicate:
                UNAME_AC = "";
                break;
        }
    }

    /// <summary>
    /// Plays the success sound, the s_ clip for the id and a congratulation in sequence, and the
    /// returned length delays the next StartGame. Only round 0 counts taps here: the third correct
    /// tap resets correctCount, locks the board, advances the level bar and restarts the coroutine
    /// one second after the audio ends.
    /// </summary>
    public void OnDropCorrect(string id, string aData = "", string bData = "")
    {
        SetACBySlug();
        // [ANALYTICS] - Fill - Card - Success event
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        // Feedback effects
        float tdelay = m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_success"),
                soundsVfs.Get<AudioClip>("s_" + id),
                ChallengeController.instance.GetAudioClipRandomCongratulation() });

        // check win conditions
        switch (currentLevel)
        {
            // default level -> Level 1
            case 0:
                correctCount++;
                if (correctCount == 3)
                {
                    correctCount = 0;
                    m_canvasGroupMain.interactable = false;
                    ChallengeController.instance.leverBar.IncreaseLevelBar();

                    UIViewsController.instance.companionMsg.HideMessageNow();
                    StartCoroutine(StartGame(tdelay + 1.0f));
                }

                break;

        }
    }

    /// <summary>
    /// Feedback only: plays the wrong sound, the p_ clip for the id and a try-again clip, and
    /// leaves correctCount unchanged.
    /// </summary>
    public void OnDropWrong(string id, string aData = "", string bData = "")
    {
        SetACBySlug();
        // [ANALYTICS] - Fill - Card - Error event
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        // Feedback effects
        m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_wrong"),
                soundsVfs.Get<AudioClip>("p_" + id),
                ChallengeController.instance.GetAudioClipTryAgain() });
    }

    #endregion

    #region LEVEL 1

    /// <summary>
    /// Called by ISP_Drag when one piece is released on another. Both pieces get one shared colour
    /// and move to the front, otherId first and then id, so the pair sits together with the dragged
    /// piece first. Nullify is called on their UniversalDragNDrop components and ISP_Drag.ignore is
    /// set so they take no further part. The grid is re-enabled for 0.2 s to lay the pieces out
    /// again, then the target's sound plays and HandleJoin records the pair.
    /// </summary>
    public void OnDrop(Transform id, Transform otherId)
    {
        string auxA = id.GetChild(0).GetComponent<Text>().text;
        string auxB = otherId.GetChild(0).GetComponent<Text>().text;

        Color32 auxColor = UIViewsController.instance.GetColorPleIQSecuencial();

        otherId.SetAsFirstSibling();
        id.SetAsFirstSibling();
        id.GetComponent<Image>().color = auxColor;
        otherId.GetComponent<Image>().color = auxColor;

        id.GetComponent<UniversalDragNDrop>().Nullify();
        otherId.GetComponent<UniversalDragNDrop>().Nullify();
        id.GetComponent<ISP_Drag>().ignore = true;
        otherId.GetComponent<ISP_Drag>().ignore = true;

        gridLayoutGroupDragItems.enabled = true;
        // Invoked by method name, so any rename of DisableGridLayoutGroupDragItems has to be
        // matched in this string.
        Invoke("DisableGridLayoutGroupDragItems", 0.2f);

        PlaySound(otherId.name);

        HandleJoin(id.name, otherId.name, auxA, auxB);
    }

    void DisableGridLayoutGroupDragItems()
    {
        gridLayoutGroupDragItems.enabled = false;
    }

    /// <summary>
    /// Clears picked on every word of the current round's level and rebuilds the round. Because
    /// words is not reshuffled, StartGame draws the same first three words again; in round 1, for
    /// example, all eleven level-2 words are released and the first three in shuffled order come
    /// back.
    /// </summary>
    public void OnRetry()
    {
        foreach (var word in words)
        {
            if (word.level == (currentLevel + 1))
            {
                word.picked = false;
            }
        }
        m_canvasGroupMain.interactable = false;
        StartCoroutine(StartGame(1.0f));
    }

    #endregion

    #region LEVEL 2

    /// <summary>
    /// Counts the continue in correctCount, locks the board, plays success and a congratulation,
    /// advances the level bar and reruns StartGame once the audio has finished.
    /// </summary>
    public void OnContinue()
    {
        correctCount++;
        m_canvasGroupMain.interactable = false;
        float tdelay = m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_success"),
                ChallengeController.instance.GetAudioClipRandomCongratulation() });

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        UIViewsController.instance.companionMsg.HideMessageNow();
        StartCoroutine(StartGame(tdelay));
    }

    #endregion

    #region PHRASES

    /// <summary>
    /// Piece names map to clip names: s_id and p_id are used as is, while a distractor plays bad_
    /// plus its id, e.g. "train_Clone" plays "bad_train".
    /// </summary>
    public void PlaySound(string s)
    {
        if (s.Contains("Clone"))
        {
            s = "bad_" + s.Replace("_Clone", "");
        }

        m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[] { soundsVfs.Get<AudioClip>(s) });
    }

    /// <summary>
    /// Both names lose their s_ and p_ markers, and the pair is correct when what remains matches,
    /// e.g. s_train and p_train both give train. A stripped distractor name still contains Clone,
    /// so it never matches a plain id, and a first piece containing Clone is never correct. Only
    /// the first three pairs are stored, and the third one enables Ready.
    /// </summary>
    private void HandleJoin(string id, string otherId, string aData, string bData)
    {
        bool auxCorrect = false;

        id = id.Replace("s_", "").Replace("p_", "");
        otherId = otherId.Replace("s_", "").Replace("p_", "");

        if(id == otherId)
        {
            auxCorrect = true;
        }

        if(id.Contains("Clone"))
        {
            auxCorrect = false;
        }

        if(joined.Count < 3)
        {
            joined.Add(new SubjectPredicatJoin(id, aData, bData, auxCorrect));
        }

        if(joined.Count == 3)
        {
            uiButtonReady.interactable = true;
        
        }
    }

    /// <summary>
    /// Shows the results group (index 2) and builds one row for each stored pair. A correct pair
    /// shows its word's own two segments with the subject tinted green; a wrong pair shows the two
    /// texts as the player joined them. The stars and the n/3 text follow the number correct.
    /// </summary>
    public void ShowStats()
    {
        GameObjectProps.GameObjects.SetActiveGroup(2, levels);

        int count = 0;

        // Create segments
        foreach (var item in joined)
        {
            GameObject newItemPhrase= Instantiate(prefabItemList, joinedList);

            if (item.correct)
            {
                foreach (var word in words)
                {
                    if(word.id == item.id)
                    {
                        string[] words = word.GetPhraseSegments();
                        newItemPhrase.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = words[0];
                        newItemPhrase.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = words[1];

                        // Set Color on Subject
                        newItemPhrase.transform.GetChild(0).GetChild(word.subjectPosition).GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
                        break;
                    }
                }
            }
            else
            {
                newItemPhrase.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = item.textA;
                newItemPhrase.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = item.textB;
            }

            newItemPhrase.transform.GetChild(1).GetComponent<Image>().sprite = item.GetSprite(vfs);
            newItemPhrase.SetActive(true);

            // Add Paints Ejs
            if (item.correct) count++;

        }

        // Show Paints
        uiTextStars.text = string.Format("{0}/{1}", count, 3);
        // Exactly three stars are set, matching the three pairs a round stores.
        for (int i = 0; i < 3; i++)
        {
            if(i < count)
            {
                // Show Star on
                stars[i].color = starOn;
            }
            else
            {
                // Hide Star off
                stars[i].color = starOff;
            }
        }

        // Show number of hits companion message sound effects
        string auxLastCompMsg = "companion_end_" + count.ToString();
        // The message id is companion_end_ plus the number correct, with _final added when
        // correctCount is 1 and two pairs were right; e.g. two correct after one continue gives
        // companion_end_2_final.
        if(correctCount == 1 && count == 2) auxLastCompMsg += "_final";
        UIViewsController.instance.companionMsg.ShowMessageByID(auxLastCompMsg, soundsVfs);

        // Show different buttons options
        // All wrong [Retry]
        // 1 Correct - 2 Wrong [Retry]
        // 2 Correct - 1 Wrong [Retry, End]
        // 3 Correct [End]

        // Disable all buttons
        uiButtonEnd.interactable = false;
        uiButtonRetry.interactable = false;

        if(count == 0)
        {
            uiButtonRetry.interactable = true;
        }
        else if (count == 1)
        {
            uiButtonRetry.interactable = true;
        }
        else if (count == 2)
        {
            uiButtonEnd.interactable = true;
            uiButtonRetry.interactable = true;
        }
        else if (count == 3)
        {
            uiButtonEnd.interactable = true;
        }

        // Also emptied here so the next continue or retry starts with no pairs.
        joined = new List<SubjectPredicatJoin>();
    }

    #endregion
}
