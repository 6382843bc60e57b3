/*
 * Runs a word-ordering challenge in which the player drags shuffled word tiles onto the slots of a
 * sentence that matches a picture. Start sets up asset lookup locations, three levels and six
 * sentences, sizes the layout from the canvas width and starts the StartGame coroutine. StartGame
 * either advances to the next level or picks an unused sentence for the current level, then builds
 * the ordered slots and the shuffled draggable tiles. Each tile reports drops back through
 * OnTouchCorrectCard or OnTouchIncorrectCard. Once the last word is placed, StartGame runs again
 * after the success audio ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Order_Words_1 : Challenge
{
    [Header("Challenge_LIN_VIS_Order_Words_Sentence_1")]
    public int currentLevel = 0;
    /// <summary>
    /// Set in Awake and read by each tile's Awake, so tiles must be created after this component
    /// has woken.
    /// </summary>
    public static Challenge_LIN_VIS_Order_Words_1 instance;

    /// <summary>
    /// True until the first correct drop, which hides the hand hint and keeps it off for later
    /// sentences.
    /// </summary>
    bool handHint = true;

    public enum ActivitySlug { Challenge_LIN_VIS_Order_Words_1 }
    public ActivitySlug slug = ActivitySlug.Challenge_LIN_VIS_Order_Words_1;
    /// <summary>
    /// Analytics key filled by SetACBySlug; the drop handlers skip analytics while it stays empty.
    /// </summary>
    string UNAME_AC = "";

    public Image phraseImage;

    public GridLayoutGroup glgCard;
    public Transform phraseContainer, optionContainer;
    public GameObject phraseWordPrefab, phraseWordDragPrefab;


    Sentence current;
    /// <summary>
    /// Shuffled once in Start, so sentences within a level appear in random order.
    /// </summary>
    public List<Sentence> sentences = new List<Sentence>();
    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    /// <summary>
    /// vfs resolves sprites and soundsVfs resolves audio, each searching its own list of locations
    /// set in Start.
    /// </summary>
    VFS vfs, soundsVfs;

    GridLayoutGroup glgTop, glgBottom;
    CanvasGroup m_canvasGroup;
    AudioPlayer m_audioPlayer;
    ProceduralImageGroup m_proceduralImageGroup;
    /// <summary>
    /// Unit length for all layout sizes, derived from the canvas width in Start.
    /// </summary>
    float blockSize;
    /// <summary>
    /// Hint targets: hintFrom is the first slot built and hintTo is the tile carrying the same
    /// word.
    /// </summary>
    Transform hintFrom, hintTo;

    /// <summary>
    /// Number of correct drops so far in the current sentence, reset to 0 when the sentence is
    /// completed.
    /// </summary>
    int wordCount;

    void Awake()
    {
        instance = this;
        glgTop = phraseContainer.GetComponent<GridLayoutGroup>();
        glgBottom = optionContainer.GetComponent<GridLayoutGroup>();
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
        m_canvasGroup = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // Locations are relative to the asset bundle when an ABManager exists, and otherwise are
        // project paths under AssetBundle/Challenges.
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
            //Load Assets
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_1/" + DataController.lang.ToString().ToUpper() + "/");

            //Load Sounds
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        //Set Size Canvas
        GetSizesCanvas(gameObject);
        //Set Companion Message Color
        UIViewsController.instance.companionMsg.SetBannerBlueColours();


        switch (slug)
        {
            case ActivitySlug.Challenge_LIN_VIS_Order_Words_1:
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2),
                };
                sentences.Add(new Sentence(1, "girl", new string[] { "the_la", "girl", "dances" }));
                sentences.Add(new Sentence(1, "rabbit", new string[] { "the", "rabbit", "jumps" }));

                sentences.Add(new Sentence(2, "chair", new string[] { "the_la", "chair", "is", "green" }));
                sentences.Add(new Sentence(2, "raining", new string[] { "today", "it_is", "raining" }));

                sentences.Add(new Sentence(3, "child", new string[] { "the", "child", "plays", "with", "the_la", "ball_pelota" }));
                sentences.Add(new Sentence(3, "dolphin", new string[] { "the", "dolphin", "swims", "and", "jumps" }));
                break;
        }

        // Shuffle is an extension method here, and its effect is to vary which sentence of a level
        // is shown first.
        sentences.Shuffle();

        // Example: a canvas width of 1060 gives blockSize 200, a picture cell of 700x600, word
        // cells of 260x71.4 and spacing of 50x66.7.
        blockSize = widthCanvas / 5.3f;
        glgCard.cellSize = new Vector2(blockSize * 3.5f, blockSize * 3f);
        glgTop.cellSize = new Vector2(blockSize * 1.3f, (blockSize / 2.8f));
        glgBottom.cellSize = glgTop.cellSize;
        glgTop.spacing = new Vector2(blockSize / 4f, blockSize / 3f);
        glgBottom.spacing = glgTop.spacing;
        m_proceduralImageGroup.Set(blockSize / 20f, blockSize / 15f);

        // Stays hidden until StartGame fades the canvas back in after the new sentence is built.
        m_canvasGroup.alpha = 0;

        //Start Time Challenge
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        //Level Bar
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0); //atualiza level bar

        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Only active children are destroyed, so any inactive child kept in the containers survives
    /// between sentences.
    /// </summary>
    void ClearGame()
    {
        m_canvasGroup.alpha = 0;

        foreach (Transform child in phraseContainer)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in optionContainer)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Called once from Start and again after each completed sentence. A won level bumps
    /// currentLevel and plays the level-completed sequence before the next sentence is picked.
    /// After the last level finishChallenge is set, and nothing more is built.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // CheckIfWin is evaluated after the delay, so the level bar increase from the completed
        // sentence is already counted.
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

            SetCameraElements3DInLevelCompleted(currentLevel, gameObject.GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(gameObject.GetComponent<Canvas>(), currentLevel);
        }


        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            //Pick and show new sentence
            int i = 0;
            // Takes the first unpicked sentence of this level in list order and marks it picked so
            // it is not repeated.
            foreach (Sentence s in sentences)
            {
                if (s.level == currentLevel + 1 && !s.picked)
                {
                    current = s;
                    sentences[i].Pick();
                    break;
                }
                i++;
            }
            // The picture sprite is loaded by the card name with a p_ prefix, and the same key
            // names the sentence audio in soundsVfs.
            phraseImage.sprite = vfs.Get<Sprite>("p_" + current.card);

            // The grid is enabled only long enough to position the new children, then disabled
            // after 0.1 s so removing tiles later does not make it rearrange the rest.
            glgTop.enabled = true;
            string fall = "";
            foreach (string o in current.GetOrdered())
            {
                GameObject gto = Instantiate(phraseWordPrefab, phraseContainer);
                Order_Words_Slot ows = gto.GetComponent<Order_Words_Slot>();
                ows.Set(o, blockSize, glgTop.cellSize);


                if (fall == "")
                {
                    fall = o;
                }

                // hintFrom is null only for the first slot built, so the hint always points at the
                // first word of the first sentence.
                if (handHint && hintFrom == null)
                {
                    hintFrom = ows.transform;
                } 
            }

            glgBottom.enabled = true;
            foreach (string s in current.GetShuffled())
            {
                GameObject gtb = Instantiate(phraseWordDragPrefab, optionContainer);
                // Only the child named DRAG is configured, and the whole tile is activated once
                // that child is found.
                foreach (Transform c in gtb.transform)
                {
                    if (c.name == "DRAG")
                    {
                        string n = DataController.instance.GetTextNameCharacter(s).ToLower();
                        // The first word of the sentence gets a capitalised label and the last
                        // gets a full stop. With one word, only the capital applies because of
                        // else-if.
                        if (s == current.GetFirst())
                        {
                            n = n.UCFirst();
                        }
                        else if (s == current.GetLast())
                        {
                            n += ".";
                        }

                        Order_Words_Drag_B owd = c.GetComponent<Order_Words_Drag_B>();
                        owd.Set(s, n, blockSize, glgBottom.cellSize);
                        gtb.SetActive(true);

                        // Pairs tiles with slots by comparing the tile word with the slot's object
                        // name, the same test Order_Words_Drag_B uses on drop.
                        if (handHint && hintTo == null && hintFrom.name == s)
                        {
                            hintTo = owd.transform;
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);

            glgBottom.enabled = false;
            glgTop.enabled = false;

            UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_and_sort_words", soundsVfs, false);
            LeanTween.alphaCanvas(m_canvasGroup, 1, 1f);

            if (handHint)
            {
                UIViewsController.instance.ShowHandHint(hintTo, hintFrom, 2f, 25, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    private void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.Challenge_LIN_VIS_Order_Words_1:
                UNAME_AC = "UAC_ORWD1";
                break;
        }
    }

    /// <summary>
    /// Example with three words: the first two calls raise wordCount to 1 and 2, and the third sees
    /// 2 &lt; 2 fail, so it plays the completion audio, resets the count and schedules StartGame.
    /// </summary>
    public void OnTouchCorrectCard()
    {
        Debug.Log("<challenge> OnTouchCorrectCard() " + current.card);

        //========== UNITY ANALYTICS - CHALLENGE OPTION =================
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(current.card, true, UNAME_AC);
        }

        if (handHint == true)
        {
            UIViewsController.instance.HideHandHint();
            handHint = false;
        }

        if (wordCount < current.words.Length - 1)
        {
            Debug.Log("<challenge> OnTouchCorrectCard() Added to sentence");
            wordCount ++;

            m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_success", "EN") }, 0.1f);
        }
        else
        {
            Debug.Log("<challenge> OnTouchCorrectCard() - Complete sentence");

            UIViewsController.instance.companionMsg.HideMessageNow();

            // PlaySequence returns a duration used as the delay before the next sentence, plus one
            // second.
            float ret = m_audioPlayer.PlaySequence(
                aEnv,
                new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                ChallengeController.instance.GetAudioClipRandomCongratulation(),
                soundsVfs.Get<AudioClip>("p_" + current.card)
                },
                0.1f
            );
            wordCount = 0;

            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(ret + 1f));
        }
    }
    /// <summary>
    /// Only sounds and analytics happen here, and wordCount is left unchanged.
    /// </summary>
    public void OnTouchIncorrectCard()
    {
        Debug.Log("<challenge> OnTouchIncorrectCard() " + current.card);

        //========== UNITY ANALYTICS - CHALLENGE OPTION =================
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(current.card, false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f);
    }

    /// <summary>
    /// Plays the spoken word whose audio key equals the tile id.
    /// </summary>
    public void PlayWord(string id)
    {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }

    [System.Serializable]
    public class Sentence
    {
        public int level;
        public string card;
        public string[] words;
        public bool picked;

        string[] initWords;

        /// <summary>
        /// words and initWords hold the same array reference, so both always show the same order.
        /// </summary>
        public Sentence(int _level, string _card, string[] _words)
        {
            level = _level;
            card = _card;
            words = _words;
            initWords = _words;
            picked = false;
        }

        public void Pick()
        {
            picked = true;
        }

        public string[] GetOrdered()
        {
            return initWords;
        }
        /// <summary>
        /// Builds a set of fixed rotations of the reversed word list and returns one of them.
        /// Random.Range with ints excludes its maximum, so for three words Count is 3 and the index
        /// is 0 or 1. Lengths other than 2 to 7 leave the list empty.
        /// </summary>
        public string[] GetShuffled()
        {
            List<string[]> final = new List<string[]>();

            if (words.Length == 2)
            {
                final.Add(new string[] { words[1], words[0] });
            }

            if (words.Length == 3)
            {
                final.Add(new string[] { words[2], words[1], words[0] });
                final.Add(new string[] { words[0], words[2], words[1] });
                final.Add(new string[] { words[1], words[0], words[2] });
            }

            if (words.Length == 4)
            {
                final.Add(new string[] { words[3], words[2], words[1], words[0] });
                final.Add(new string[] { words[0], words[3], words[2], words[1] });
                final.Add(new string[] { words[1], words[0], words[3], words[2] });
                final.Add(new string[] { words[2], words[1], words[0], words[3] });
            }

            if (words.Length == 5)
            {
                final.Add(new string[] { words[4], words[3], words[2], words[1], words[0] });
                final.Add(new string[] { words[0], words[4], words[3], words[2], words[1] });
                final.Add(new string[] { words[1], words[0], words[4], words[3], words[2] });
                final.Add(new string[] { words[2], words[1], words[0], words[4], words[3] });
                final.Add(new string[] { words[3], words[2], words[1], words[0], words[4] });
            }

            if (words.Length == 6)
            {
                final.Add(new string[] { words[5], words[4], words[3], words[2], words[1], words[0] });
                final.Add(new string[] { words[0], words[5], words[4], words[3], words[2], words[1] });
                final.Add(new string[] { words[1], words[0], words[5], words[4], words[3], words[2] });
                final.Add(new string[] { words[2], words[1], words[0], words[5], words[4], words[3] });
                final.Add(new string[] { words[3], words[2], words[1], words[0], words[5], words[4] });
                final.Add(new string[] { words[4], words[3], words[2], words[1], words[0], words[5] });
            }

            if (words.Length == 7)
            {
                final.Add(new string[] { words[6], words[5], words[4], words[3], words[2], words[1], words[0] });
                final.Add(new string[] { words[0], words[6], words[5], words[4], words[3], words[2], words[1] });
                final.Add(new string[] { words[1], words[0], words[6], words[5], words[4], words[3], words[2] });
                final.Add(new string[] { words[2], words[1], words[0], words[6], words[5], words[4], words[3] });
                final.Add(new string[] { words[3], words[2], words[1], words[0], words[6], words[5], words[4] });
                final.Add(new string[] { words[4], words[3], words[2], words[1], words[0], words[6], words[5] });
            }

            return final[Random.Range(0, final.Count - 1)];
        }

        public string GetFirst()
        {
            return initWords[0];
        }

        public string GetLast()
        {
            return initWords[initWords.Length - 1];
        }
    }
}
