/*
 * Runs a three-level syllable-building challenge with two phases per round. Start sets up the
 * asset lookup paths, fills the word groups and the distractor words, and launches StartGame.
 * StartGame picks an unused group for the current level, shows its two source picture cards, and
 * spawns draggable syllable pieces plus a drop zone that expects the syllable formed from the
 * first letters of the two words. OptionRight opens phase two through OptionRightCR, where the
 * player picks the matching picture out of two cards. OnTouchCorrectCard then fills the level bar
 * and restarts StartGame, which checks for a level win before building the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorriRex;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

/// <summary>
/// One round's data: the two words whose first letters form the syllable, and the result word that
/// phase two shows as the answer picture; StartGame sets picked once the group is chosen, so it is
/// not used again.
/// </summary>
[Serializable]
public class MI_Group 
{
    public bool picked;
    public SylWord first;
    public SylWord last;
    public SylWord result;

    public MI_Group(SylWord _first, SylWord _last, SylWord _result)
    {
        first = _first;
        last = _last;
        result = _result;
        picked = false;
    }

    /// <summary>
    /// Joins the first character of each word's text, then lowercases and trims it; for example,
    /// word texts "Tomato" and "igloo" give "ti". Both word texts must be non-empty because index 0
    /// is read.
    /// </summary>
    public string GetSyllable()
    {
        char[] charsF = first.word.ToCharArray();
        char[] charsL = last.word.ToCharArray();
        return (charsF[0].ToString() + charsL[0].ToString()).ToLower().Trim();
    }
}

public class Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1 : Challenge
{
    /// <summary>
    /// Static handle assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    [HideInInspector]
    public static Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1 instance;

    /// <summary>
    /// Activity code passed to SetOptionInCard; it is only assigned in Start after the first delay.
    /// </summary>
    string UNAME_AC = "";

    [Header("Prefabs")]
    public ParticleSystem particlesSuccess;
    public RectTransform rectOptionsFirstContainer;
    public RectTransform rectPiecesFirstContainer;
    public RectTransform rectOptionsSecondContainer;
    public RectTransform rectDropZone;
    public Manipulation_Integration_Syllabic_DropZone dropZone;
    public GameObject cardPrefab;
    public GameObject uiFirst;
    public GameObject uiSecond;
    public GameObject[] arrows;

    public CanvasGroup cgCardsContainer;
    public CanvasGroup cgDropZone;
    public CanvasGroup cgOptionsContainer;
    public CanvasGroup cgCardsTwo;
    public RectTransform rectPiecePhaseTwo;

    /// <summary>
    /// Candidate rounds for every level; StartGame keeps only the unpicked ones whose first.level
    /// equals currentLevel + 1.
    /// </summary>
    public List<MI_Group> groups = new List<MI_Group>();
    /// <summary>
    /// Distractor pictures for phase two, tagged by level like the groups and consumed one at a
    /// time by GetFillWord.
    /// </summary>
    public List<SylWord> fillWords = new List<SylWord>();
    /// <summary>
    /// Picture cards for the two source words of phase one; cardsInGameSecond holds the two
    /// candidate answers of phase two; StartGame rebuilds both lists each round.
    /// </summary>
    public List<ChallengeCard> cardsInGameFirst = new List<ChallengeCard>();
    public List<ChallengeCard> cardsInGameSecond = new List<ChallengeCard>();

    private MI_Group currentGroup;
    private SyllableController m_syllableController;
    private UnityEngine.UI.GridLayoutGroup m_gridLayoutGroupCardsFirst;
    private UnityEngine.UI.GridLayoutGroup m_gridLayoutPiecesFirst;
    private UnityEngine.UI.GridLayoutGroup m_gridLayoutDropZone;
    private UnityEngine.UI.GridLayoutGroup m_gridLayoutGroupCardsSecond;

    private GameObject subTextCardPrefab;
    private GameObject piecePrefab;
    /// <summary>
    /// Syllables for this round's pieces: the correct syllable is added first, then the random
    /// ones, and only then is the list shuffled.
    /// </summary>
    private List<string> currentPieces = new List<string>();
    /// <summary>
    /// Overlays on the phase-one and phase-two cards; OnTouchCard searches them to map a touched
    /// card back to its word.
    /// </summary>
    private List<Manipulation_Integration_Syllabic_SubText> cardsInGame = new List<Manipulation_Integration_Syllabic_SubText>();
    private List<Manipulation_Integration_Syllabic_SubText> cardsInGame2 = new List<Manipulation_Integration_Syllabic_SubText>();
    private List<Manipulation_Integration_Syllabic_DragPiece> piecesInGame = new List<Manipulation_Integration_Syllabic_DragPiece>();
    private int currentPhase = 1;

    /// <summary>
    /// Set true once the drag hand hint has been shown and never reset, so the hint only appears in
    /// the first round this component runs.
    /// </summary>
    private bool handHint;
    private Transform handHintFrom;
    private Transform handHintTo;

    //Internal Logic Variables
    private Level[] challengeLevels;
    private int[] challengeLevelsOptions;
    private Level level;
    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// Zero-based index into challengeLevels, while word levels are one-based, hence every
    /// comparison uses currentLevel + 1.
    /// </summary>
    private int currentLevel;

    /// <summary>
    /// Caches the layout groups of the four containers. StartGame sets their spacing and cell sizes
    /// and toggles them, so these lookups must be done before it runs.
    /// </summary>
    private void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        m_gridLayoutGroupCardsFirst = rectOptionsFirstContainer.GetComponent<UnityEngine.UI.GridLayoutGroup>();
        m_gridLayoutPiecesFirst = rectPiecesFirstContainer.GetComponent<UnityEngine.UI.GridLayoutGroup>();
        m_gridLayoutGroupCardsSecond = rectOptionsSecondContainer.GetComponent<UnityEngine.UI.GridLayoutGroup>();
        m_gridLayoutDropZone = cgDropZone.gameObject.GetComponent<UnityEngine.UI.GridLayoutGroup>();
    }

    IEnumerator Start()
    {
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset bundle manager present, lookups use the upper-case language folder and the
        // root; otherwise they use local AssetBundle folders for cards, this challenge and object
        // names.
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
            vfs.AddLocation("AssetBundle/Objects Cards/");

            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Integration_Syllabic_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Integration_Syllabic_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Integration_Syllabic_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        yield return new WaitForSeconds(0.1f);

        UNAME_AC = "UAC_ISIPNS1";
        
        // Three levels; StartGame moves currentLevel forward whenever the level just played
        // reports a win.
        challengeLevels = new Level[]
        {
            new Level(1, 2),
            new Level(2, 2),
            new Level(3, 2),
        };

        // Four groups and four fill words per level; the first SylWord argument is the level that
        // StartGame and GetFillWord match against currentLevel + 1.
        groups.Add(new MI_Group(new SylWord(1, "chair", true), new SylWord(1, "bear", true), new SylWord(1, "soup", true)));
        groups.Add(new MI_Group(new SylWord(1, "tomato", true), new SylWord(1, "igloo", true), new SylWord(1, "tiger", true)));
        groups.Add(new MI_Group(new SylWord(1, "magnifier", true), new SylWord(1, "island", true), new SylWord(1, "lemon", true)));
        groups.Add(new MI_Group(new SylWord(1, "horse", true), new SylWord(1, "eye", true), new SylWord(1, "necklace", true)));

        fillWords.Add(new SylWord(1, "dog", true));
        fillWords.Add(new SylWord(1, "camel", true));
        fillWords.Add(new SylWord(1, "dolphin", true));
        fillWords.Add(new SylWord(1, "flower", true));

        groups.Add(new MI_Group(new SylWord(2, "umbrella", true), new SylWord(2, "hedgehog", true), new SylWord(2, "pear", true)));
        groups.Add(new MI_Group(new SylWord(2, "soldier", true), new SylWord(2, "grape", true), new SylWord(2, "sum", true)));
        groups.Add(new MI_Group(new SylWord(2, "tray", true), new SylWord(2, "blue", true), new SylWord(2, "whale", true)));
       
        // The last level-two group uses a different second word depending on
        // DataController.instance.FromChile().
        if (DataController.instance.FromChile())
        {
            groups.Add(new MI_Group(new SylWord(2, "toucan", true), new SylWord(2, "indian", true), new SylWord(2, "puppet", true)));
        } else
        {
            groups.Add(new MI_Group(new SylWord(2, "toucan", true), new SylWord(2, "magnet", true), new SylWord(2, "puppet", true)));
        }

        fillWords.Add(new SylWord(2, "crocodile", true));
        fillWords.Add(new SylWord(2, "elephant", true));
        fillWords.Add(new SylWord(2, "guitar", true));
        fillWords.Add(new SylWord(2, "house", true));

        groups.Add(new MI_Group(new SylWord(3, "dog", true), new SylWord(3, "iguana", true), new SylWord(3, "pinata", true)));
        groups.Add(new MI_Group(new SylWord(3, "pencil", true), new SylWord(3, "needle", true), new SylWord(3, "washer", true)));
        groups.Add(new MI_Group(new SylWord(3, "watermelon", true), new SylWord(3, "ring", true), new SylWord(3, "sharpener", true)));
        groups.Add(new MI_Group(new SylWord(3, "finger", true), new SylWord(3, "star", true), new SylWord(3, "detective", true)));

        fillWords.Add(new SylWord(3, "planet", true));
        fillWords.Add(new SylWord(3, "lizard", true));
        fillWords.Add(new SylWord(3, "sun", true));
        fillWords.Add(new SylWord(3, "robot", true));

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        // Prefabs are looked up under prefabs/ first and, if not found, by bare name.
        subTextCardPrefab = vfs.Get<GameObject>("prefabs/SubTextCard");
        piecePrefab = vfs.Get<GameObject>("prefabs/Piece");

        if (subTextCardPrefab == null)
        {
            subTextCardPrefab = vfs.Get<GameObject>("SubTextCard");
        }

        if (piecePrefab == null)
        {
            piecePrefab = vfs.Get<GameObject>("Piece");
        }

        // The hand hint always ends at the drop zone; StartGame sets its start point to the
        // correct piece.
        handHintTo = dropZone.transform;
        // Hides everything at once; StartGame clears again after its own delay before building the
        // round.
        ClearGame();
        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Walks a shuffled copy of fillWords and returns the first unpicked word of the current level,
    /// marking it picked so it is never offered twice; returns null when no such word is left.
    /// </summary>
    private SylWord GetFillWord()
    {
        foreach(SylWord s in m_syllableController.ShuffleArray(fillWords.ToArray()))
        {
            if(s.level == (currentLevel + 1) && !s.picked)
            {
                s.picked = true;
                return s;
            }
        }

        return null;
    }

    /// <summary>
    /// Resets round state and hides both phases. Canvas groups go transparent, the arrows that
    /// OptionRight hid are shown again, and every card and piece in the three containers is
    /// destroyed. Unity defers Destroy to the end of the frame, so the old children still exist for
    /// the rest of the current frame.
    /// </summary>
    private void ClearGame()
    {
        currentGroup = null;
        currentPhase = 1;

        uiFirst.SetActive(false);
        uiSecond.SetActive(false);

        cgCardsContainer.alpha = 0f;
        cgDropZone.alpha = 0f;
        cgOptionsContainer.alpha = 0f;
        cgCardsTwo.alpha = 0f;

        foreach(GameObject g in arrows)
        {
            g.SetActive(true);
        }

        foreach (Transform child in rectOptionsFirstContainer)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in rectPiecesFirstContainer)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in rectOptionsSecondContainer)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Drives one round. It waits startDelay, runs the level-complete sequence if the level was
    /// won, and then, unless the challenge is finished, builds phase one. Interaction is unlocked
    /// only after the instruction audio and hints have played.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // level is read before the delay and before the increment below, so CheckIfWin is asked of
        // the level that was just played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            // After the increment, currentLevel reaching challengeLevels.Length (3) means all
            // levels are done, and finishChallenge then skips the round setup below.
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
            uiFirst.SetActive(true);

            // Collects this level's unused groups, shuffles them, and takes the first as the
            // round's group.
            List<MI_Group> currentAvGroups = new List<MI_Group>();
            foreach (MI_Group m in groups)
            {
                if (!m.picked && m.first.level == (currentLevel + 1))
                {
                    currentAvGroups.Add(m);
                }
            }

            MI_Group[] randomG = m_syllableController.Shuffle<MI_Group>(currentAvGroups.ToArray());

            currentGroup = randomG[0];
            // MI_Group does not override Equals, so this compares references and marks exactly the
            // chosen instance.
            foreach (MI_Group m in groups)
            {
                if (currentGroup.Equals(m))
                {
                    m.picked = true;
                }
            }

            SylWord[] sylOptions = { currentGroup.first, currentGroup.last };

            m_gridLayoutGroupCardsFirst.enabled = true;

            float maxSizeGrid = 0;

            // Tablets get 60% of the canvas width and 10-unit spacing; other devices get 80% and
            // 5-unit spacing.
            if (WelveLorInfo.IsTablet())
            {
                maxSizeGrid = widthCanvas * 0.6f;
                m_gridLayoutGroupCardsFirst.spacing = new Vector2(10f, 10f);
                m_gridLayoutPiecesFirst.spacing = new Vector2(10f, 10f);
                m_gridLayoutGroupCardsSecond.spacing = new Vector2(10f, 10f);
                m_gridLayoutDropZone.spacing = new Vector2(10f, 10f);
            }
            else
            {
                maxSizeGrid = widthCanvas * 0.8f;
                m_gridLayoutGroupCardsFirst.spacing = new Vector2(5f, 5f);
                m_gridLayoutPiecesFirst.spacing = new Vector2(5f, 5f);
                m_gridLayoutGroupCardsSecond.spacing = new Vector2(5f, 5f);
                m_gridLayoutDropZone.spacing = new Vector2(5f, 5f);
            }

            // A quarter of the width is kept back and the rest is split between the two cards,
            // capped at 100. Example: widthCanvas 1000 on a tablet gives 600, (600 - 150) / 2 =
            // 225, capped to 100; widthCanvas 200 on a phone gives 160, (160 - 40) / 2 = 60.
            float cardRatio = (maxSizeGrid - (maxSizeGrid / 4f)) / ((float)sylOptions.Length);
            cardRatio = cardRatio > 100f ? 100f : cardRatio;
            m_gridLayoutGroupCardsFirst.constraintCount = sylOptions.Length;

            // Cells are cardRatio plus an eighth; for example, 100 gives 112.5. Phase-two cards
            // use the same size.
            m_gridLayoutGroupCardsFirst.cellSize = new Vector2((cardRatio) + (cardRatio / 8), (cardRatio) + (cardRatio / 8));
            m_gridLayoutGroupCardsSecond.cellSize = new Vector2((cardRatio) + (cardRatio / 8), (cardRatio) + (cardRatio / 8));

            cardsInGame = new List<Manipulation_Integration_Syllabic_SubText>();
            List<Color32> roundColors = new List<Color32>();
            cardsInGameFirst = new List<ChallengeCard>();

            for (int i = 0; i < sylOptions.Length; i++)
            {
                GameObject go = Instantiate(cardPrefab, rectOptionsFirstContainer);
                ChallengeCard card = go.GetComponent<ChallengeCard>();

                // Sprite names drop any "_cl" or "_pelota" part of the id, and the "_1" suffix is
                // tried before "_01".
                string realName = sylOptions[i].id;

                if (realName.Contains("_cl"))
                {
                    realName = realName.Replace("_cl", "");
                }

                if (realName.Contains("_pelota"))
                {
                    realName = realName.Replace("_pelota", "");
                }

                Sprite s = vfs.Get<Sprite>(realName + "_1");

                if (s == null)
                {
                    s = vfs.Get<Sprite>(realName + "_01");
                }

                // Phase-one cards start non-interactive; they are enabled only after the hints
                // near the end of StartGame.
                card.Set(gameObject, realName, s, false, true, false);
                card.interaction = false;

                GameObject go2 = Instantiate(subTextCardPrefab, go.transform);
                Manipulation_Integration_Syllabic_SubText st = go2.GetComponent<Manipulation_Integration_Syllabic_SubText>();

                // Each source card takes the next primary color. GetColorSecondary later combines
                // the two into colorSyl, which marks the correct piece, the drop zone and the
                // correct answer card.
                Color32 c = UIViewsController.instance.GetColorPrimarySecuencial();
                roundColors.Add(c);

                st.Set(sylOptions[i], c, cardRatio);
                cardsInGameFirst.Add(card);
                cardsInGame.Add(st);
            }

            // The grid places the cards during the wait and is then disabled, so it no longer
            // repositions them afterwards.
            yield return new WaitForSeconds(0.1f);
            m_gridLayoutGroupCardsFirst.enabled = false;

            string finalSyl = currentGroup.GetSyllable();

            Color32 colorSyl = UIViewsController.instance.GetColorSecondary(roundColors[0], roundColors[1]);

            m_gridLayoutGroupCardsSecond.enabled = true;
            cardsInGameSecond = new List<ChallengeCard>();

            // Pairs the group's result word with one fill word of this level and shuffles them, so
            // the correct card's position varies.
            SylWord[] sylOptions2 = { currentGroup.result, GetFillWord() };

            SylWord[] sylOptions2Random = m_syllableController.ShuffleArray(sylOptions2);

            cardsInGame2 = new List<Manipulation_Integration_Syllabic_SubText>();

            foreach (SylWord sw in sylOptions2Random)
            {
                GameObject go = Instantiate(cardPrefab, rectOptionsSecondContainer);
                ChallengeCard card = go.GetComponent<ChallengeCard>();

                string realName = sw.id;

                if (realName.Contains("_cl"))
                {
                    realName = realName.Replace("_cl", "");
                }

                if (realName.Contains("_pelota"))
                {
                    realName = realName.Replace("_pelota", "");
                }

                Sprite s = vfs.Get<Sprite>(realName + "_1");

                if (s == null)
                {
                    s = vfs.Get<Sprite>(realName + "_01");
                }

                // A candidate counts as correct when its first syllable, lowercased and with
                // accents removed, equals finalSyl; the check compares syllables, not which word
                // is currentGroup.result.
                bool correct = m_syllableController.RemoveAccents(sw.syllables[0].ToLower()) == finalSyl.ToLower();

                card.Set(gameObject, realName, s, correct, false, false);
                card.interaction = false;

                cardsInGameSecond.Add(card);
                GameObject go2 = Instantiate(subTextCardPrefab, go.transform);
                Manipulation_Integration_Syllabic_SubText st = go2.GetComponent<Manipulation_Integration_Syllabic_SubText>();

                st.SetSyl(sw, correct ? colorSyl : 
                    UIViewsController.instance.GetColorSecondarySecuencial(new Color32[] { colorSyl })
                    , cardRatio);
                cardsInGame2.Add(st);
            }

            m_gridLayoutPiecesFirst.enabled = true;
            piecesInGame = new List<Manipulation_Integration_Syllabic_DragPiece>();

            currentPieces = new List<string>();
            // Pieces are cardRatio / 1.8 square, about 55.6 for a cardRatio of 100; the drop zone
            // is given 1.2 times that width.
            m_gridLayoutPiecesFirst.cellSize = new Vector2((cardRatio / 1.8f), (cardRatio / 1.8f));
            currentPieces.Add(finalSyl);
            dropZone.Set(finalSyl, colorSyl, (m_gridLayoutPiecesFirst.cellSize.x * 1.2f));

            // Adds the syllables from GetRandomSyllables (requested with a count of 2) to
            // finalSyl, then shuffles the whole set before spawning pieces.
            string[] randomsSyl = m_syllableController.GetRandomSyllables(2, new string[] { finalSyl });

            foreach (string ss in randomsSyl)
            {
                currentPieces.Add(ss);
            }

            string[] currentPiecesRandom = m_syllableController.Shuffle<string>(currentPieces.ToArray());

            for (int i = 0; i < currentPiecesRandom.Length; i++)
            {
                GameObject go = Instantiate(piecePrefab, rectPiecesFirstContainer.transform);
                Manipulation_Integration_Syllabic_DragPiece p = go.GetComponent<Manipulation_Integration_Syllabic_DragPiece>();

                // The comparison ignores case. The correct piece gets colorSyl and is recorded as
                // the hand-hint start while the hint has not yet been shown; the others get a
                // color derived from colorSyl.
                if (finalSyl.ToLower() == currentPiecesRandom[i].ToLower())
                {
                    if (!handHint)
                    {
                        handHintFrom = p.transform;
                    }

                    p.Set(currentPiecesRandom[i].ToUpper(), colorSyl, true);
                }
                else
                {
                    p.Set(currentPiecesRandom[i].ToUpper(), 
                        UIViewsController.instance.GetColorSecondarySecuencial(new Color32[] { colorSyl })
                        , false);
                }

                piecesInGame.Add(p);
            }

            // The drop-zone cell is 1.2 times the piece cell. The zone sits at y = cardRatio -
            // cardRatio / 2.2, about 54.5 for a cardRatio of 100.
            m_gridLayoutDropZone.cellSize = m_gridLayoutPiecesFirst.cellSize * 1.2f;
            rectDropZone.anchoredPosition = new Vector2(0, cardRatio - (cardRatio / 2.2f));

            // Plays the instruction text and voice; the coroutine then waits for the full clip
            // length before any hint or interaction.
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_join_first_sound_each_image"));
            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage(0f);
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_join_first_sound_each_image");
            aEnv.Play();

            LeanTween.alphaCanvas(cgCardsContainer, 1f, 0.5f);
            LeanTween.alphaCanvas(cgOptionsContainer, 1f, 0.5f);

            yield return new WaitForSeconds(aEnv.clip.length);

            // All pieces play their hint together, then each source card plays its hint one second
            // apart.
            foreach (Manipulation_Integration_Syllabic_DragPiece dr in piecesInGame)
            {
                dr.ShowHint(soundsVfs);
            }

            foreach (Manipulation_Integration_Syllabic_SubText st in cardsInGame)
            {
                st.ShowHint(soundsVfs);
                yield return new WaitForSeconds(1f);
            }

            LeanTween.alphaCanvas(cgDropZone, 1f, 0.5f);

            // Disabling the grid stops it from repositioning pieces now that they can be dragged.
            m_gridLayoutPiecesFirst.enabled = false;

            foreach (Manipulation_Integration_Syllabic_DragPiece dr in piecesInGame)
            {
                dr.interactable = true;
            }

            foreach(ChallengeCard c in cardsInGameFirst)
            {
                c.interaction = true;
            }

            // The drag hint from the correct piece to the drop zone is shown only once.
            if (!handHint)
            {
                handHint = true;
                UIViewsController.instance.ShowHandHint(handHintFrom, handHintTo, 2f, 25f, true,
                        UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Ends phase one: plays the success effects and sounds, completes the drop zone, locks every
    /// piece, hides the arrows and the hand hint, then starts OptionRightCR to open phase two.
    /// </summary>
    public void OptionRight()
    {
        particlesSuccess.Play();
        UIViewsController.instance.companionMsg.HideMessageNow();
        currentPhase = 2;
        UIViewsController.instance.HideHandHint(null);

        dropZone.Complete();
        foreach (Manipulation_Integration_Syllabic_DragPiece dr in piecesInGame)
        {
            dr.interactable = false;
        }
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation() });

        foreach (GameObject g in arrows)
        {
            g.SetActive(false);
        }

        StartCoroutine(OptionRightCR());
    }

    /// <summary>
    /// Plays the wrong sound. On the first two levels (currentLevel 0 and 1) it also replays the
    /// piece and card hints through VisualHelpOne; the third level gets no replay.
    /// </summary>
    public void OptionWrong()
    {
        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });

        if (currentLevel < 2)
        {
            StartCoroutine(VisualHelpOne());
        }
    }


    /// <summary>
    /// Stops any instruction audio, then looks for the touched id among the phase-one overlays and,
    /// only if none match, among the phase-two overlays. A match shows that overlay's hint and
    /// swaps in the word's id as the clip name.
    /// </summary>
    public void OnTouchCard(string i18n)
    {
        if (aEnv.isPlaying)
        {
            aEnv.Stop();
        }

        bool a = false;
        foreach (Manipulation_Integration_Syllabic_SubText s in cardsInGame)
        {
            if(s.word.idNormalized == i18n)
            {
                i18n = s.word.id;
                s.ShowHint();
                a = true;
            }
        }

        if (!a)
        {
            foreach (Manipulation_Integration_Syllabic_SubText s in cardsInGame2)
            {
                if (s.word.idNormalized == i18n)
                {
                    i18n = s.word.id;
                    s.ShowHint();
                    a = true;
                }
            }
        }

        // If no overlay matched, the incoming string is used unchanged as the clip name.
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(i18n));
    }

    /// <summary>
    /// Records a correct choice under UNAME_AC, plays success audio, fills the level bar and starts
    /// the next round after 2 seconds; StartGame then checks whether the level is won.
    /// </summary>
    public void OnTouchCorrectCard(string i18n)
    {
        OnTouchCard(i18n);

        ChallengeController.instance.SetOptionInCard(i18n, true, UNAME_AC);
        UIViewsController.instance.companionMsg.HideMessageNow();

        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation() });
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(StartGame(2f));
    }

    /// <summary>
    /// Records a wrong choice and plays the wrong sound; the round stays open, so the player can
    /// choose again.
    /// </summary>
    public void OnTouchIncorrectCard(string i18n)
    {
        OnTouchCard(i18n);

        ChallengeController.instance.SetOptionInCard(i18n, false, UNAME_AC);

        m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") });
    }

    /// <summary>
    /// Fades out phase one, moves the drop zone to rectPiecePhaseTwo, grows it, clears it and then
    /// reveals the answer cards. The cards are read aloud one by one and made clickable only at the
    /// end.
    /// </summary>
    IEnumerator OptionRightCR()
    {
        LeanTween.alphaCanvas(cgCardsContainer, 0f, 0.5f);
        LeanTween.alphaCanvas(cgOptionsContainer, 0f, 0.5f);

        yield return new WaitForSeconds(2f);

        LeanTween.move(dropZone.gameObject, rectPiecePhaseTwo, 1f);        
        // The zone grows by 30 units per second in both width and height until its width reaches
        // 1.7 times the start; for example, 100 grows to 170 in about 2.3 seconds.
        float width_rdz = rectDropZone.rect.width * 1.7f;

        while (rectDropZone.rect.width < width_rdz)
        {
            rectDropZone.sizeDelta = new Vector2(rectDropZone.rect.width + (Time.deltaTime * 30f), 
                rectDropZone.rect.height + (Time.deltaTime * 30f));
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        dropZone.Clear();
        uiSecond.SetActive(true);

        LeanTween.alphaCanvas(cgCardsTwo, 1f, 0.5f);

        yield return new WaitForSeconds(0.1f);
        // The phase-two grid has laid out the cards during the short wait; disabling it keeps them
        // where it placed them.
        m_gridLayoutGroupCardsSecond.enabled = false;

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_now_select_object_syllable_formed"));
        UIViewsController.instance.companionMsg.ShowMessage(0f);
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_now_select_object_syllable_formed");
        aEnv.Play();

        yield return new WaitForSeconds(aEnv.clip.length);

        // Each answer card is pinned and its name played one second apart, and both are enabled
        // only after all have been read.
        foreach (ChallengeCard c in cardsInGameSecond)
        {
            c.Pin();
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(c.i18id));
            yield return new WaitForSeconds(1f);
        }

        foreach (ChallengeCard c in cardsInGameSecond)
        {
            c.interaction = true;
        }
    }

    /// <summary>
    /// Replays the phase-one hint sequence: all pieces at once, then each source card one second
    /// apart.
    /// </summary>
    IEnumerator VisualHelpOne()
    {
        foreach (Manipulation_Integration_Syllabic_DragPiece d in piecesInGame)
        {
            d.ShowHint(soundsVfs);
        }

        foreach (Manipulation_Integration_Syllabic_SubText st in cardsInGame)
        {
            st.ShowHint(soundsVfs);
            yield return new WaitForSeconds(1f);
        }
    }
}
