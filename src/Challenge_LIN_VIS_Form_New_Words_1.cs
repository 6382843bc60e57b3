/*
 * Runs a word-building game with 3D options. Start sets up asset lookup and the render textures
 * behind the two 3D views, and builds a fixed table of word pairs for three levels; StartGame then
 * plays one round per call. Each round picks an unused pair for the current level and shows its
 * two words as cards, with a spoken intro. It offers the answer word and one distractor as two 3D
 * options with matching buttons, and builds the answer's colored letters out of sight. The buttons
 * report back through the static instance to CheckResponse. Picked flags on the shared pair list
 * keep a pair from repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Form_New_Words_1 : Challenge
{
    /// <summary>
    /// Set in Awake so the option buttons can reach the running challenge without holding a
    /// reference; if several instances awake, only the last one is kept.
    /// </summary>
    public static Challenge_LIN_VIS_Form_New_Words_1 instance;

    public Camera camLeft;
    public Camera camRight;
    public RawImage rawLeft;
    public RawImage rawRight;
    public Text uiTextMiddle;
    /// <summary>
    /// True only while the player may answer. StartGame sets it at the end of the intro, and
    /// ClearGame and a correct answer clear it, so CheckResponse ignores presses during narration.
    /// </summary>
    public bool enableInteracion = false;
    public UIParticleSystemFX particleFx;

    public RectTransform rectAllWordContainer;
    public RectTransform rectWordContainerBG;
    public RectTransform rectWordContainer;
    public GameObject letterPrefab;

    /// <summary>
    /// One container per option slot, filled in order from the shuffled two-word option array, so
    /// there can be no more than two. buttonResponses is indexed in parallel with it.
    /// </summary>
    public GameObject[] canvas3DExperience;
    public RectTransform rectOptionsContainer;
    public RectTransform rect3DContainer;
    public Form_New_Words_Button_Response[] buttonResponses;

    [Header("====GAME===")]
    private string UNAME_AC = "";
    public GameObject cardPrefab;
    public ParticleSystem particleCorrect;
    public Color32 red;
    public Color32 blue;

    /// <summary>
    /// Letter objects of the current answer word. StartGame builds them hidden and CheckResponse
    /// animates them together after a correct answer.
    /// </summary>
    private List<Count_Syllables_Letter> currentSylInGame = new List<Count_Syllables_Letter>();
    private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
    private List<SylWord> wordsInGame = new List<SylWord>();
    /// <summary>
    /// StartGame puts the two cards' groups into entries 0 and 1. Entries 2 to 4 are faded in later
    /// in the intro and on a correct answer. ClearGame zeroes every non-null entry.
    /// </summary>
    public CanvasGroup[] canvasGroupFade;

    private SylWordSyllableSum currentPair;
    /// <summary>
    /// Every pair of all levels, built once in Start. The picked flag on a pair's first word keeps
    /// that pair out of later rounds.
    /// </summary>
    List<SylWordSyllableSum> pairs = new List<SylWordSyllableSum>();
    SyllableController m_syllableController;
    NorriRex.Level[] challengeLevels;
    int[] challengeLevelsOptions;
    NorriRex.Level level;

    private GridLayoutGroup m_gridLayoutGroupCards;
    private GridLayoutGroup m_gridLayoutGroup3Ds;

    VFS vfs;
    VFS soundsVfs;

    GameObject obj3dCorrect;

    /// <summary>
    /// Zero-based index into challengeLevels, while SylWord levels start at 1, hence the +1
    /// comparisons in StartGame.
    /// </summary>
    private int currentLevel;

    /// <summary>
    /// rectOptionsContainer and rect3DContainer must carry GridLayoutGroups, since StartGame sizes
    /// their cells.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();

        m_gridLayoutGroupCards = rectOptionsContainer.GetComponent<GridLayoutGroup>();
        m_gridLayoutGroup3Ds = rect3DContainer.GetComponent<GridLayoutGroup>();
    }


    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // When the bundle manager exists, assets resolve from the upper-cased language folder and
        // then the root. Otherwise they come from project asset folders, again keyed by the
        // upper-cased language.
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
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_New_Words_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_New_Words_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_New_Words_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects/");

            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        UNAME_AC = "UAC_FNPSI1";

        // Three levels; the SylWord level numbers 1 to 3 below correspond to positions 0 to 2
        // here.
        challengeLevels = new NorriRex.Level[]
        {
            new NorriRex.Level(1, 2),
            new NorriRex.Level(2, 2),
            new NorriRex.Level(3, 2)
        };


        #region LEVEL 1

        // Each pair takes its first and second words as the two cards and its third word as the
        // answer, followed by the list that one wrong option is drawn from per round.
        List<SylWord> tmpFills = new List<SylWord>();

        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(1, "cookie"));
        tmpFills.Add(new SylWord(1, "whistle"));
        tmpFills.Add(new SylWord(1, "shoe"));
        tmpFills.Add(new SylWord(1, "duck"));
        pairs.Add(new SylWordSyllableSum(new SylWord(1, "chicken"), new SylWord(1, "tomato"), new SylWord(1, "cat"), tmpFills, true, true));

        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(1, "raccoon"));
        tmpFills.Add(new SylWord(1, "maracas_cl"));
        tmpFills.Add(new SylWord(1, "peanut"));
        tmpFills.Add(new SylWord(1, "door_knob"));
        pairs.Add(new SylWordSyllableSum(new SylWord(1, "butterfly"), new SylWord(1, "umbrella"), new SylWord(1, "map"), tmpFills, true, true));

        tmpFills.Add(new SylWord(1, "pineapple"));
        tmpFills.Add(new SylWord(1, "pinata"));
        tmpFills.Add(new SylWord(1, "pepper"));
        tmpFills.Add(new SylWord(1, "smoking_pipe"));
        pairs.Add(new SylWordSyllableSum(new SylWord(1, "piranha"), new SylWord(1, "can"), new SylWord(1, "battery"), tmpFills, true, true));

        #endregion


        #region LEVEL 2 

        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(2, "calculator"));
        tmpFills.Add(new SylWord(2, "camera"));
        tmpFills.Add(new SylWord(2, "candle"));
        tmpFills.Add(new SylWord(2, "nest"));

        // Players from Chile get a different second word for this pair.
        if (DataController.instance.FromChile())
            pairs.Add(new SylWordSyllableSum(new SylWord(2, "horse"), new SylWord(2, "peanut"), new SylWord(2, "bed"), tmpFills, true, true));
        else
            pairs.Add(new SylWordSyllableSum(new SylWord(2, "horse"), new SylWord(2, "hand"), new SylWord(2, "bed"), tmpFills, true, true));

        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(2, "iguana"));
        tmpFills.Add(new SylWord(2, "banana"));
        tmpFills.Add(new SylWord(2, "sheep"));
        tmpFills.Add(new SylWord(2, "ant"));
        pairs.Add(new SylWordSyllableSum(new SylWord(2, "igloo"), new SylWord(2, "apple"), new SylWord(2, "magnet"), tmpFills, true, true));


        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(2, "dove"));
        tmpFills.Add(new SylWord(2, "piano"));
        tmpFills.Add(new SylWord(2, "pear"));
        pairs.Add(new SylWordSyllableSum(new SylWord(2, "wood_stick"), new SylWord(2, "bull"), new SylWord(2, "duck"), tmpFills, true, true));

        #endregion

        #region LEVEL 3 

        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(3, "microscope"));
        tmpFills.Add(new SylWord(3, "triangle"));
        tmpFills.Add(new SylWord(3, "bottle"));
        tmpFills.Add(new SylWord(3, "broccoli"));

        pairs.Add(new SylWordSyllableSum(new SylWord(3, "monkey"), new SylWord(3, "tomato"), new SylWord(3, "motorcycle"), tmpFills, true, true));


        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(3, "bathroom"));
        tmpFills.Add(new SylWord(3, "tomato"));
        tmpFills.Add(new SylWord(3, "shovel"));
        tmpFills.Add(new SylWord(3, "microscope"));
        pairs.Add(new SylWordSyllableSum(new SylWord(3, "bottle"), new SylWord(3, "telescope"), new SylWord(3, "boat"), tmpFills, true, true));


        tmpFills = new List<SylWord>();
        tmpFills.Add(new SylWord(3, "boat"));
        tmpFills.Add(new SylWord(3, "grape"));
        tmpFills.Add(new SylWord(3, "worm"));
        tmpFills.Add(new SylWord(3, "harp"));
        pairs.Add(new SylWordSyllableSum(new SylWord(3, "sailboat"), new SylWord(3, "pencil"), new SylWord(3, "candle"), tmpFills, true, true));

        #endregion

        // The two cameras render the 3D options into textures that the raw images display, which
        // is how the 3D objects appear inside the UI.
        RenderTexture rtLeft = vfs.Get<RenderTexture>("textures/experience_left");
        RenderTexture rtRight = vfs.Get<RenderTexture>("textures/experience_right");

        camLeft.targetTexture = rtLeft;
        camRight.targetTexture = rtRight;

        rawLeft.texture = rtLeft;
        rawRight.texture = rtRight;

        // The hidden letter row is scaled to 0.8 on tablets and 0.5 on other devices.
        if (WelveLorInfo.IsTablet())
        {
            rectAllWordContainer.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            rectAllWordContainer.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        // The controller is marked started and the level bar set to level 0 before the first round
        // begins half a second later.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Resets the board between rounds: blocks answers, hides the fades, destroys letters, cards
    /// and 3D objects, and reactivates every response button, since a correct answer hides the
    /// other one.
    /// </summary>
    void ClearGame()
    {
        enableInteracion = false;
        foreach (CanvasGroup c in canvasGroupFade)
        {
            if (c != null)
                c.alpha = 0;
        }
        foreach (Transform t in rectWordContainer)
        {
            Destroy(t.gameObject);
        }
        foreach (Transform t in rectOptionsContainer)
        {
            Destroy(t.gameObject);
        }
        foreach (GameObject canvas in canvas3DExperience)
        {
            foreach (Transform t in canvas.transform)
            {
                Destroy(t.gameObject);
            }
        }
        foreach (Form_New_Words_Button_Response b in buttonResponses)
        {
            b.gameObject.SetActive(true);
            b.Enable();
        }
    }

    /// <summary>
    /// The level is read before the delay. If it reports a win, currentLevel advances and the
    /// level-completed screen shows; the same call then plays the next level's first round unless
    /// the challenge is finished.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        #region IS WIN
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // Passing the last level sets finishChallenge, which skips the round setup below.
            if (currentLevel >= this.challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            this.SetCameraElements3DInLevelCompleted(this.currentLevel, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            this.FinishLevelCompleted(this.GetComponent<Canvas>(), this.currentLevel);
        }
        #endregion

        if (ChallengeController.instance.finishChallenge == false)
        {
            ChallengeController.instance.ShowUICanvas();
            Debug.Log(currentLevel);
            // Only pairs of the current level whose first word is not yet picked qualify.
            // Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can
            // come out.
            List<SylWordSyllableSum> posibles = new List<SylWordSyllableSum>();
            foreach (SylWordSyllableSum s in pairs)
            {
                if (s.word1.level == (currentLevel + 1) && s.word1.picked == false)
                    posibles.Add(s);
            }
            currentPair = posibles[Random.Range(0, posibles.Count)];

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_help_me_discover_word_initial_syllable_objects"));
            // The chosen pair is found again by its first word's text and marked, so later rounds
            // will not offer it.
            foreach (SylWordSyllableSum s in pairs)
            {
                if (s.word1.word == currentPair.word1.word)
                {
                    s.word1.picked = true;
                    break;
                }
            }

            // Walks a shuffled copy of the fills and takes the first unused one of this level,
            // then stops. Exactly one distractor is chosen and marked used.
            List<SylWord> tmpFills = new List<SylWord>();
            foreach (SylWord sil in m_syllableController.ShuffleArray(currentPair.fillWords.ToArray()))
            {
                Debug.Log(sil.id);
                if (sil.picked == false && sil.level == (currentLevel + 1))
                {
                    sil.picked = true;
                    tmpFills.Add(sil);
                    break;
                }
            }


            var fillArray = m_syllableController.ShuffleArray(tmpFills.ToArray());

            var correct = currentPair.anwser;
            var wrong = fillArray[0];

            // Answer and distractor are shuffled so the correct option can land in either slot.
            var sylwords = new SylWord[] { correct, wrong };
            var opFill = m_syllableController.ShuffleArray(sylwords);

            obj3dCorrect = null;
            var i = 0;
            // Slot i gets opFill[i]: its 3D object is created in that canvas and the matching
            // button learns the word. The correct slot's object is kept for the success animation.
            foreach (var canvas in canvas3DExperience)
            {
                var sylw = opFill[i];
                var obj = CreateExperience(sylw, vfs, canvas.transform);

                buttonResponses[i].Init(sylw);
                if (sylw == correct)
                    obj3dCorrect = obj;
                i++;
            }

            currentSylInGame = new List<Count_Syllables_Letter>();

            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);

            // Sums all letter widths so the container can be sized after the loop.
            float countWidth = 0;

            // Each syllable takes the controller's next color for all its letters. j restarts at 0
            // per syllable, so the offset passed is the letter's index within its syllable times
            // the letter size.
            foreach (string sil in currentPair.anwser.syllables)
            {
                char[] chars = sil.ToCharArray();
                Color silColor = m_syllableController.GetSecuencialColor();
                int j = 0;
                foreach (char c in chars)
                {
                    Count_Syllables_Letter sylGo = Instantiate(letterPrefab, rectWordContainer).GetComponent<Count_Syllables_Letter>();
                    sylGo.Set(c.ToString(), sylGo.size * j, silColor, sil);
                    currentSylInGame.Add(sylGo);
                    countWidth += sylGo.size;
                    j++;
                }
            }

            // Example: five letters of size 40 give countWidth 200, so the container is 230 wide
            // with the 30 padding; the background copies that size.
            rectWordContainer.sizeDelta = new Vector2(countWidth + 30.0f, rectWordContainer.sizeDelta.y);
            rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;

            // The word stays hidden until CheckResponse shows it after a correct answer.
            rectWordContainer.gameObject.SetActive(false);
            rectWordContainerBG.gameObject.SetActive(false);


            cardsInGame = new List<ChallengeCard>();

            // The cards show the pair's first and second words; the answer word is not among them.
            wordsInGame = new List<SylWord>();
            wordsInGame.Add(currentPair.word1);
            wordsInGame.Add(currentPair.word2);
            m_gridLayoutGroupCards.enabled = true;

            // Cards get 60% of the canvas width on tablets and 80% elsewhere. A tenth of that is
            // removed, the rest is split by the card count, and each card is capped at 100.
            // Example: a tablet with widthCanvas 1000 gives widthGrid 600, and (600 − 60) / 2 =
            // 270, capped to 100. Cells are then 112.5 square and the font size is 30.
            float widthGrid = 0;
            if (WelveLorInfo.IsTablet())
            {
                widthGrid = widthCanvas * 0.6f;
                m_gridLayoutGroupCards.spacing = new Vector2(10.0f, 10.0f);
            }
            else
            {
                widthGrid = widthCanvas * 0.8f;
                m_gridLayoutGroupCards.spacing = new Vector2(5.0f, 5.0f);
            }
            float widthCards = (widthGrid - widthGrid / 10.0f) / wordsInGame.Count;        //Sacar width para que estas entren en widthGrid
            widthCards = widthCards > 100 ? 100 : widthCards;
            uiTextMiddle.fontSize = Mathf.RoundToInt(widthGrid / 20.0f);
            m_gridLayoutGroupCards.constraintCount = wordsInGame.Count;
            m_gridLayoutGroupCards.cellSize = new Vector2(widthCards + (widthCards / 8), widthCards + (widthCards / 8));
            // The 3D container uses the same cell size so the options match the cards.
            m_gridLayoutGroup3Ds.cellSize = m_gridLayoutGroupCards.cellSize;

            for (int j = 0; j < wordsInGame.Count; j++)
            { 
                GameObject tmpCardGO = Instantiate(cardPrefab, rectOptionsContainer);
                // Each card starts invisible and its group takes slot j of canvasGroupFade, so the
                // intro can fade card 0 and card 1 in with their spoken words.
                tmpCardGO.AddComponent<CanvasGroup>().alpha = 0;
                canvasGroupFade[j] = tmpCardGO.GetComponent<CanvasGroup>();
                ChallengeCard tmpCard = tmpCardGO.GetComponent<ChallengeCard>();
                string i18Name = wordsInGame[j].id;
                // The _cl and _pelota suffixes are removed so variant ids share one sprite and
                // name; maracas_cl becomes maracas. The sprite is tried as name_1, then name_01.
                if (i18Name.Contains("_cl"))
                    i18Name = i18Name.Replace("_cl", "");
                if (i18Name.Contains("_pelota"))
                    i18Name = i18Name.Replace("_pelota", "");


                var sprite = vfs.Get<Sprite>(i18Name + "_1");
                if (sprite == null)
                    sprite = vfs.Get<Sprite>(i18Name + "_01");
                // The fourth argument is whether this card's word equals the answer under ==.
                tmpCard.Set(this.gameObject, i18Name, sprite, correct == wordsInGame[j], true);
                tmpCard.interaction = false;

                GameObject indicatorGO = Instantiate(vfs.Get<GameObject>("prefabs/Circles_Indicators"), tmpCardGO.transform);
                Form_New_Words_Indicator indicator = indicatorGO.GetComponent<Form_New_Words_Indicator>();

                float ratio = UIViewsController.instance.GetBorderRatio(widthCanvas);

                // The border thickness comes from the canvas width, and the second value passed is
                // twice that thickness.
                float balckBorderThickness = ratio;
                indicatorGO.GetComponent<ProceduralImageGroup>().Set(balckBorderThickness, balckBorderThickness * 2.0f);

                // The first card is blue and the second red; the indicator shows one circle per
                // syllable of the card's word.
                Color32 currentColor = j == 0 ? blue : red;
                indicator.Init(currentColor, wordsInGame[j].syllables.Count);

                cardsInGame.Add(tmpCard);
            }

            // The intro is timed by clip lengths. First the instruction, then the first word while
            // card 0 fades in over that word's length, then "and", then the second word with card
            // 1, then the phrase with slots 2 and 3. Each wait adds a 0.2 s gap, except the one
            // after "and".
            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage(0f);
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_help_me_discover_word_initial_syllable_objects");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            aEnv.clip = soundsVfs.Get<AudioClip>(currentPair.word1.id);
            aEnv.Play();
            LeanTween.alphaCanvas(canvasGroupFade[0], 1, aEnv.clip.length);
            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            aEnv.clip = GetAudioClip("and", "ST");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length);

            aEnv.clip = soundsVfs.Get<AudioClip>(currentPair.word2.id);
            aEnv.Play();
            LeanTween.alphaCanvas(canvasGroupFade[1], 1, aEnv.clip.length);
            yield return new WaitForSeconds(aEnv.clip.length + 0.2f);

            PlaySoundPhrase();
            LeanTween.alphaCanvas(canvasGroupFade[2], 1, 0.5f);
            yield return new WaitForSeconds(1f);

            LeanTween.alphaCanvas(canvasGroupFade[3], 1, 1f);
            yield return new WaitForSeconds(1f);

            // The grid is turned off once the cards are placed so it stops repositioning them;
            // only then are the cards and answers enabled.
            m_gridLayoutGroupCards.enabled = false;
            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = true;
            }

            enableInteracion = true;
        }
    }

    /// <summary>
    /// Cards stay locked while the tapped word plays, then EnableCards is invoked after the clip
    /// length, or after 1 s if no clip was found. The id is expected to be one of the pair's two
    /// words.
    /// </summary>
    public void OnTouchCard(string i18id)
    {
        foreach (ChallengeCard c in cardsInGame)
        {
            c.interaction = false;
        }

        SylWord sw = null;

        if (i18id == currentPair.word1.id)
        {
            sw = currentPair.word1;
        }
        else if (i18id == currentPair.word2.id)
        {
            sw = currentPair.word2;
        }

        AudioClip cardAudio = soundsVfs.Get<AudioClip>(sw.id);
        m_syllableController.PlayAudioSecuence(new AudioClip[] { cardAudio }, 0);
        float waitClip = cardAudio == null ? 1.0f : cardAudio.length;
        Invoke("EnableCards", waitClip);
    }

    /// <summary>
    /// On a correct answer it records the result, locks everything, plays effects, animates the
    /// correct 3D object and reveals the colored word with its syllables animated. On a wrong one
    /// it records that and plays the error sound and then the chosen word, leaving interaction on
    /// so the player can try again.
    /// </summary>
    public void CheckResponse(SylWord word)
    {
        if (!enableInteracion)
        {
            return;
        }

        if (word == currentPair.anwser)
        {
            ChallengeController.instance.SetOptionInCard(word.idNormalized, true, UNAME_AC);
            enableInteracion = false;

            ChallengeController.instance.leverBar.IncreaseLevelBar();

            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = false;
            }

            // The chosen button stays visible but disabled and the other is hidden; ClearGame
            // restores both for the next round.
            foreach(var b in buttonResponses)
            {
                if(b.sylWord != word)
                {
                    b.gameObject.SetActive(false);
                }
                else
                {
                    b.Disable();
                }
            }

            particleFx.Play();

            m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN") }, 0.0f);

            AnimateExperience(obj3dCorrect, 0);

            LeanTween.alphaCanvas(canvasGroupFade[4], 1, 1f);

            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
            m_syllableController.AnimateSylAll(gameObject, currentSylInGame, soundsVfs, 1f, 0);
        }
        else
        {
            ChallengeController.instance.SetOptionInCard(word.idNormalized, false, UNAME_AC);
            m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), soundsVfs.Get<AudioClip>(word.id) }, 0.0f);
        }
    }

    /// <summary>
    /// Plays a random congratulation and starts the next round after 1 s; StartGame's win check
    /// decides whether the level advances.
    /// </summary>
    private void EnableInteraction()
    {
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
        StartCoroutine(StartGame(1.0f));
    }

    /// <summary>
    /// Invoked by OnTouchCard once the tapped word's clip has had time to finish.
    /// </summary>
    private void EnableCards()
    {
        foreach (ChallengeCard c in cardsInGame)
        {
            c.interaction = true;
        }
    }

    /// <summary>
    /// Plays the phrase only when aEnv is silent, so it never overlaps a clip still playing.
    /// </summary>
    public void PlaySoundPhrase()
    {
        if (!aEnv.isPlaying)
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("Instructions/with_these_syllables_word"));
    }
}

/// <summary>
/// One round's data: the two card words, the answer word, and the list distractors are drawn from;
/// the two flags are stored as given.
/// </summary>
[System.Serializable]
public class SylWordSyllableSum
{
    public SylWord word1;
    public SylWord word2;
    public SylWord anwser;
    public List<SylWord> fillWords;

    public bool word1first;
    public bool word2first;

    public SylWordSyllableSum(SylWord _word1, SylWord _word2, SylWord _anwser, List<SylWord> _fillWords, bool _word1first, bool _word2first)
    {
        word1 = _word1;
        word2 = _word2;
        anwser = _anwser;
        word1first = _word1first;
        word2first = _word2first;
        fillWords = _fillWords;
    }
}
