/*
 * Runs an article-matching exercise in which the player drags an article option onto a phrase or
 * word. Start fills the word list, the article options per level and the level table for the
 * scene's slug, sizes the layout from the canvas width, starts background music and then launches
 * StartGame. Each StartGame round clears the old option cards, advances the level if it is won,
 * takes the next unpicked word of the level, shows its picture and hidden phrase, and spawns one
 * draggable card per article of the level. OnCorrect plays feedback and restarts StartGame after a
 * delay, which forms the round loop; OnWrong only gives feedback. The fields current and
 * currentWord hold the word of the running round and are read by both handlers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Identify_Article_1 : Challenge
{
    /// <summary>
    /// One exercise item: a 1-based level (matched against currentLevel + 1), a word id, the
    /// expected article, and a picked flag that keeps the same entry from being served twice.
    /// </summary>
    [System.Serializable]
    public class WordArticle
    {
        public int level;
        public Articles article;
        public string wordId;
        public bool picked;

        public WordArticle(int l, string id, Articles a) {
            level = l;
            wordId = id;
            article = a;
            picked = false;
        }

        public string GetWord() {
            // Looks up the display text for wordId and lowercases it.
            return DataController.instance.GetTextNameCharacter(wordId).ToLower();
        }

        public string GetPhrase() {
            // Builds the phrase key from the static slug and the word id, then lowercases it; slug
            // LIN_VIS_Identify_Article_2 with "house" gives "p_lin_vis_identify_article_2_house".
            // It depends on Start having set activitySlug first.
            string phraseId = ("p_" + activitySlug + "_" + wordId).ToLower();
            return DataController.instance.GetTextActivities(phraseId);
        }
    }

    /// <summary>
    /// Enum names double as asset and result keys: ToString() names option cards and sound clips,
    /// the lowercased name is what the phrase drop expects, and the name is appended to the result
    /// code in SetPartAC.
    /// </summary>
    public enum Articles { UN, UNA, UNOS, UNAS, EL, LA, LOS, LAS }
    /// <summary>
    /// Selects the data set built in Start; its ToString() is also the folder name used in the
    /// non-bundle asset paths.
    /// </summary>
    public enum ActivitySlug { LIN_VIS_Identify_Article_1, LIN_VIS_Identify_Article_2, LIN_VIS_Identify_Article_3 };
    
    [Header("Challenge_LIN_VIS_Identify_Article_1")]
    public int currentLevel;
    public static Challenge_LIN_VIS_Identify_Article_1 instance;
    public ActivitySlug slug;
    /// <summary>
    /// Hides Challenge.activitySlug, so code in this class, including WordArticle.GetPhrase, reads
    /// this field.
    /// </summary>
    public static new string activitySlug;

    public GameObject optionPrefab;
    public Transform optionsContainer;

    [Header("UI")]
    public CanvasGroup gameContainer;
    public GridLayoutGroup[] glgs;
    public Text phraseText;

    public ProceduralImageGroup pig;
    public RectTransform objDrop;
    public RectTransform objPhrase;
    public RectTransform objPhrase2;

    public Color32[] optionColors;
    /// <summary>
    /// Index of the next option color; each card takes the current color and the index then wraps
    /// back to 0 after the last entry.
    /// </summary>
    private int colorIndex;
    
    public Image cardImage;

    public UIParticleSystemFX fx;

    /// <summary>
    /// Set to the same item as currentWord in StartGame.
    /// </summary>
    Challenge_LIN_VIS_Identify_Article_1.WordArticle current;

    private System.Collections.Generic.List<WordArticle> words = new System.Collections.Generic.List<WordArticle>();
    /// <summary>
    /// One article set per level, indexed in step with challengeLevels, so both lists need the same
    /// number of entries.
    /// </summary>
    private System.Collections.Generic.List<Articles[]> articleLevels = new System.Collections.Generic.List<Articles[]>();

    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    private VFS vfs;
    private VFS soundsVfs;
    private AudioPlayer m_audioPlayer;
    /// <summary>
    /// A fifth of the canvas width; every card, font and spacing size is derived from it.
    /// </summary>
    private float blockSize;
    private int fontSize;
    /// <summary>
    /// Stays true until the first correct answer, so the hand hint is only shown before the player
    /// has solved a round.
    /// </summary>
    private bool handHint = true;
    /// <summary>
    /// The DRAG child of the correct option card in the first round; it is captured once and never
    /// cleared.
    /// </summary>
    Transform handHintStart;

    string pHidden, pCompleted;

    UIPhraseTextDrop m_UIPhraseTextDrop;

    string instructionStr = "";
    WordArticle currentWord;

    /// <summary>
    /// Sets up the shared instance and components before Start runs; the container is hidden until
    /// StartGame fades it in.
    /// </summary>
    void Awake() {

        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();

        if (m_audioPlayer == null) {
            m_audioPlayer = this.gameObject.AddComponent<AudioPlayer>();
        }

        gameContainer.alpha = 0f;

        m_UIPhraseTextDrop =  phraseText.GetComponent<UIPhraseTextDrop>();
    }

    /// <summary>
    /// Coroutine that prepares all data and layout, waits briefly, hands control to the challenge
    /// controller and then starts the first round.
    /// </summary>
    IEnumerator Start () {

        // The static slug is shared by every instance: each scene sets its own.
        activitySlug =  slug.ToString();
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset bundle manager, lookups go to bundle locations by language; otherwise they
        // use folder paths built from the slug and the language code.
        if(ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        } else {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Random starting color, so the sequence of card colors differs between runs.
        colorIndex = Random.Range(0, optionColors.Length);

        switch (slug) {
            case ActivitySlug.LIN_VIS_Identify_Article_1:

                instructionStr = "companion_select_article_by_word";

                // Three levels, in step with the three article sets added below.
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 4),
                    new NorriRex.Level(2, 4),
                    new NorriRex.Level(3, 4)
                };

                articleLevels.Add(new[] {
                    Articles.UN,  Articles.UNA
                });
                articleLevels.Add(new[] {
                    Articles.UNOS,  Articles.UNAS
                });
                articleLevels.Add(new[] {
                    Articles.UN,  Articles.UNA, Articles.UNOS,  Articles.UNAS
                });

                //NIVEL 1
                words.Add(new WordArticle(1, "nest", Articles.UN));
                words.Add(new WordArticle(1, "sun", Articles.UN));
                words.Add(new WordArticle(1, "panda", Articles.UN));
                words.Add(new WordArticle(1, "tomato", Articles.UN));
                words.Add(new WordArticle(1, "hand", Articles.UNA));
                words.Add(new WordArticle(1, "wool", Articles.UNA));
                words.Add(new WordArticle(1, "coin", Articles.UNA));
                words.Add(new WordArticle(1, "bottle", Articles.UNA));
                //NIVEL 2
                words.Add(new WordArticle(2, "lemon_s", Articles.UNOS));
                words.Add(new WordArticle(2, "dices", Articles.UNOS));
                words.Add(new WordArticle(2, "melon_s", Articles.UNOS));
                words.Add(new WordArticle(2, "smoking_pipe_s", Articles.UNAS));
                words.Add(new WordArticle(2, "shovel_s", Articles.UNAS));
                words.Add(new WordArticle(2, "magnifier_s", Articles.UNAS));
                //NIVEL 3
                words.Add(new WordArticle(3, "chocolate", Articles.UN));
                words.Add(new WordArticle(3, "candy_caramel", Articles.UN));
                words.Add(new WordArticle(3, "dog", Articles.UN));
                words.Add(new WordArticle(3, "sun", Articles.UN));

                words.Add(new WordArticle(3, "chair", Articles.UNA));
                words.Add(new WordArticle(3, "bed", Articles.UNA));
                words.Add(new WordArticle(3, "table", Articles.UNA));
                words.Add(new WordArticle(3, "wool", Articles.UNA));

                words.Add(new WordArticle(3, "melon_s", Articles.UNOS));
                words.Add(new WordArticle(3, "balloon_s", Articles.UNOS));
                words.Add(new WordArticle(3, "fishes", Articles.UNOS));
                words.Add(new WordArticle(3, "egg_s", Articles.UNOS));

                words.Add(new WordArticle(3, "magnifier_s", Articles.UNAS));
                words.Add(new WordArticle(3, "rose_s", Articles.UNAS));
                words.Add(new WordArticle(3, "ant_s", Articles.UNAS));
                words.Add(new WordArticle(3, "house_s", Articles.UNAS));

                break;
            case ActivitySlug.LIN_VIS_Identify_Article_2:

                // Left empty because this mode builds its instruction per level inside StartGame.
                instructionStr = "";

                challengeLevels = new NorriRex.Level[] {
                   new NorriRex.Level(1, 3),
                   new NorriRex.Level(2, 3),
                   new NorriRex.Level(3, 4)
                };

                articleLevels.Add(new[] {
                    Articles.EL,  Articles.LA
                });
                articleLevels.Add(new[] {
                    Articles.LOS,  Articles.LAS
                });
                articleLevels.Add(new[] {
                    Articles.EL,  Articles.LA, Articles.LOS,  Articles.LAS
                });

                //NIVEL 1
                words.Add(new WordArticle(1, "house", Articles.LA));
                words.Add(new WordArticle(1, "brush", Articles.EL));

                words.Add(new WordArticle(1, "apple", Articles.LA));
                words.Add(new WordArticle(1, "ant", Articles.LA));
                //NIVEL 2

                words.Add(new WordArticle(2, "duck_s", Articles.LOS));
                words.Add(new WordArticle(2, "fishes", Articles.LOS));

                words.Add(new WordArticle(2, "sheep_s", Articles.LAS));
                
                //NIVEL 3
                words.Add(new WordArticle(3, "spider", Articles.LA));
                words.Add(new WordArticle(3, "apple_s", Articles.LAS));
                words.Add(new WordArticle(3, "rabbit", Articles.EL));
                words.Add(new WordArticle(3, "dove", Articles.LA));
                words.Add(new WordArticle(3, "horse", Articles.LOS));
                words.Add(new WordArticle(3, "penguin", Articles.EL));
                words.Add(new WordArticle(3, "giraffe", Articles.LA));

                break;
            case ActivitySlug.LIN_VIS_Identify_Article_3:

                instructionStr = "companion_put_correct_article_by_image";

                // Two levels, both offering all four articles; on the second one the option cards
                // play no sound (see StartGame).
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 4),
                    new NorriRex.Level(2, 4)
                };

                articleLevels.Add(new[] {
                    Articles.UN,  Articles.UNA,Articles.UNOS,  Articles.UNAS
                });
                articleLevels.Add(new[] {
                   Articles.UN,  Articles.UNA,Articles.UNOS,  Articles.UNAS
                });
                

                words.Add(new WordArticle(1, "house_s", Articles.UNAS));
                words.Add(new WordArticle(1, "balloon_s", Articles.UNOS));
                words.Add(new WordArticle(1, "rose", Articles.UNA));
                words.Add(new WordArticle(1, "drum", Articles.UN));
                words.Add(new WordArticle(1, "backpack", Articles.UNA));
                words.Add(new WordArticle(1, "shoe", Articles.UN));
                // Uses a fixed picture variant: StartGame forces image number 1 for this id.
                words.Add(new WordArticle(1, "banana", Articles.UNOS));
                words.Add(new WordArticle(1, "coin_s", Articles.UNAS));

                words.Add(new WordArticle(2, "chocolate", Articles.UN));
                words.Add(new WordArticle(2, "candies", Articles.UNOS));
                words.Add(new WordArticle(2, "tie", Articles.UNA));
                words.Add(new WordArticle(2, "ball_s", Articles.UNAS));
                words.Add(new WordArticle(2, "pencil", Articles.UN));
                words.Add(new WordArticle(2, "flower_s", Articles.UNAS));
                words.Add(new WordArticle(2, "necklace_s", Articles.UNOS));
                words.Add(new WordArticle(2, "zebra", Articles.UNA));

                break;
        }

        // Shuffles the whole list, so within a level the words are served in random order:
        // StartGame takes the first unpicked match in list order.
        MathUtils.Shuffle(words);

        // Example: widthCanvas 1000 gives blockSize 200, so option cells are 200x100 with spacing
        // 20, the card cell is 600x600, fontSize is 67 (200/3 = 66.67 rounded), and the phrase box
        // is about 933 wide and 400 tall.
        blockSize = widthCanvas / 5;

        pig.Set(0, blockSize/10);

        foreach (var item in glgs) {
            // The grid named "Card" holds the picture and gets a square cell three blocks wide;
            // every other grid holds article options.
            if (item.name != "Card") {
                item.cellSize = new Vector2(blockSize, blockSize/2);
                item.spacing = Vector2.one * blockSize/10;
            } else
                item.cellSize = Vector2.one * blockSize*3;
        }

        fontSize = Mathf.RoundToInt(blockSize/3);

        if (objDrop != null) {
            objDrop.sizeDelta = new Vector2(blockSize, blockSize/2);
        }

        phraseText.fontSize = fontSize;
        phraseText.GetComponent<RectTransform>().sizeDelta = new Vector2(widthCanvas - blockSize/3, blockSize*2);

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        aEnv.loop = true;
        aEnv.volume = 0.15f;
        aEnv.Play();

        // Short pause before the controller is told that the challenge has started.
        yield return new WaitForSeconds(0.2f);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();
        // Shows the level table starting at level index 0.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        StartCoroutine(StartGame(0.5f));
    }

    /// <summary>
    /// Hides the game and destroys the option cards of the previous round; inactive children are
    /// kept, and Destroy only takes effect at the end of the frame.
    /// </summary>
    void ClearGame () {
        gameContainer.alpha = 0;

        foreach (Transform item in optionsContainer) {
            if (item.gameObject.activeInHierarchy) {
                Destroy(item.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Runs one round: it checks whether the level is complete, then builds the next word, picture,
    /// options and instruction.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f) {

        // Read before currentLevel may change below, so CheckIfWin tests the level that was just
        // played; the next call picks up the new level.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        //LimpiarJuego
        ClearGame();

        //VERIFICAR NIVEL
        if (level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;

            // Past the last level the challenge ends, and the block that builds a new round is
            // skipped.
            if (currentLevel >= challengeLevels.Length) {
                // Ha Terminado todos los niveles del juego
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            // Keeps the level-completed view on screen for the shared duration before it is
            // dismissed.
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            // Layout groups are enabled so they arrange the new cards, then disabled again after
            // 0.2 seconds so the computed positions stay fixed.
            foreach (var item in glgs) {
                item.enabled = true;
            }

            // When the loop breaks, i is the list index of the chosen word, which is then marked
            // as used.
            int i = 0;
            foreach (var item in words) {
                if (item.level == (currentLevel+1) && !item.picked) {
                    currentWord = item;
                    current = item;
                    break;
                }
                i++;
            }

            words[i].picked = true;

            // The first mode completes the bare word, the second completes a phrase, and the third
            // passes true to the phrase drop.
            if(slug == ActivitySlug.LIN_VIS_Identify_Article_1) {
                m_UIPhraseTextDrop.Set(current.article.ToString().ToLower(),current.GetWord(),false);
            }else if(slug == ActivitySlug.LIN_VIS_Identify_Article_2) {
                m_UIPhraseTextDrop.Set(current.article.ToString().ToLower(), current.GetPhrase(), false);
            } else if (slug == ActivitySlug.LIN_VIS_Identify_Article_3) {
                m_UIPhraseTextDrop.Set(current.article.ToString().ToLower(), current.GetPhrase(), true);

            }

                // The hidden form stays visible until OnCorrect swaps in the completed phrase.
                phraseText.text = m_UIPhraseTextDrop.GetHiddenPhrase();

            string wordId = current.wordId;
            // Random.Range(1, 3) returns 1 or 2, so randn is 2 or 3 and the sprite is for example
            // "dog_2" or "dog_3"; if that is missing, "dog_1" is used.
            int randn = Random.Range(1, 3)+1;
            // Only the picture name changes; sounds and result codes still use the original word
            // id.
            if (wordId == "sheep_s")
                wordId = "flock";
            if (wordId == "banana")
                randn = 1;

            Sprite imgCard = vfs.Get<Sprite>(wordId + "_" + randn);
            if (imgCard == null)
                imgCard = vfs.Get<Sprite>(wordId + "_" + 1);
            cardImage.sprite = imgCard;

            // One card per article of the level; for example the second mode at level index 2
            // spawns four cards: EL, LA, LOS, LAS.
            foreach (var item in articleLevels[currentLevel]) {
                GameObject d = Instantiate(optionPrefab, optionsContainer);

                foreach (Transform t in d.transform) {
                    // Only the child named DRAG is configured: label, sound, size, font and color.
                    if (t.name == "DRAG") {
                        Color32 color = optionColors[colorIndex];
                        UIDragIA1 UIDIA1 = t.GetComponent<UIDragIA1>();
                        bool playSoundOption = true;
                        // In the third mode, cards on the second level are silent.
                        if (slug == ActivitySlug.LIN_VIS_Identify_Article_3 && currentLevel == 1) {
                            playSoundOption = false;
                        }
                        UIDIA1.Set(item.ToString(), soundsVfs.Get<AudioClip>(item.ToString()), Vector2.one * blockSize, fontSize, color, playSoundOption);
                        if (colorIndex < optionColors.Length - 1) {
                            colorIndex++;
                        } else {
                            colorIndex = 0;
                        }
                        // The hint target is the DRAG child of the correct article, captured in
                        // the first round only.
                        if (handHint && item == current.article && handHintStart == null) {
                            handHintStart = t;
                        }

                    }
                }

                d.name = item.ToString();
                d.SetActive(true);
            }

            // This mode shows the instruction text followed by the level's articles and plays the
            // instruction clip and then one clip per article, 0.1 seconds apart.
            if (slug == ActivitySlug.LIN_VIS_Identify_Article_2) {
                string instruction = "";
                string companionBubbleTextId = "";
                switch (currentLevel) {
                    case 0:
                        companionBubbleTextId = "companion_complete_with_article";
                        instruction = DataController.instance.GetTextActivities(companionBubbleTextId) + " EL-LA.";
                        m_audioPlayer.PlaySequence(sounds[0], new [] { soundsVfs.Get<AudioClip>(companionBubbleTextId), soundsVfs.Get<AudioClip>("el"), soundsVfs.Get<AudioClip>("la") }, 0.1f);
                        break;
                    case 1:
                        companionBubbleTextId = "companion_complete_with_articles";
                        instruction = DataController.instance.GetTextActivities(companionBubbleTextId) + " LOS-LAS.";
                        m_audioPlayer.PlaySequence(sounds[0], new [] { soundsVfs.Get<AudioClip>(companionBubbleTextId), soundsVfs.Get<AudioClip>("los"), soundsVfs.Get<AudioClip>("las") }, 0.1f);
                        break;
                    case 2:
                        companionBubbleTextId = "companion_complete_with_articles";
                        instruction = DataController.instance.GetTextActivities(companionBubbleTextId) + " EL-LA-LOS-LAS.";
                        m_audioPlayer.PlaySequence(sounds[0], new [] { soundsVfs.Get<AudioClip>(companionBubbleTextId), soundsVfs.Get<AudioClip>("el"), soundsVfs.Get<AudioClip>("la"), soundsVfs.Get<AudioClip>("los"), soundsVfs.Get<AudioClip>("las") }, 0.1f);
                        break;
                }

                UIViewsController.instance.companionMsg.SetLinesByLeght(instruction);
                UIViewsController.instance.companionMsg.ShowMessage(0, false);
            } else
                UIViewsController.instance.companionMsg.ShowMessageByID(instructionStr,soundsVfs, false);

            // Fades the game in over half a second.
            LeanTween.alphaCanvas(gameContainer, 1, 0.5f);

            yield return new WaitForSeconds(0.2f);

            foreach (var item in glgs) {
                item.enabled = false;
            }

            // Animates a drag gesture from the correct card to the phrase text until the first
            // correct answer.
            if (handHint) {
                yield return new WaitForSeconds(0.2f);
                UIViewsController.instance.ShowHandHint(handHintStart, phraseText.transform, 2, 25, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Result code passed to the challenge controller, rebuilt by SetPartAC before each report.
    /// </summary>
    string UNAME_AC = "";
    string partAC;

     /// <summary>
     /// Builds the result code from a prefix per mode plus the expected article, in upper case; the
     /// second mode with LA gives "UAC_IDA2LA".
     /// </summary>
     void SetPartAC() {
        switch (slug) {
            case ActivitySlug.LIN_VIS_Identify_Article_1:
                partAC = "UAC_IDA1";
                break;
            case ActivitySlug.LIN_VIS_Identify_Article_2:
                partAC = "UAC_IDA2";
                break;
            case ActivitySlug.LIN_VIS_Identify_Article_3:
                partAC = "UAC_IDA3";
                break;
        }

        UNAME_AC = partAC+current.article;
        UNAME_AC = UNAME_AC.ToUpper();
    }

    /// <summary>
    /// Handles a correct drop: it records the result, completes the phrase, plays feedback and
    /// schedules the next round.
    /// </summary>
    public void OnCorrect(string v) {

        SetPartAC();

        // Reports the word id in lowercase together with the result code.
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(currentWord.wordId.ToLower(), true, UNAME_AC);

        phraseText.text = m_UIPhraseTextDrop.GetCompletedPhrase();

        UIViewsController.instance.companionMsg.HideMessageNow();
        // Turns the hint off for the rest of the session.
        if (handHint) {
            handHint = false;
            UIViewsController.instance.HideHandHint();
        }

        fx.Play();
        // Stops whatever is playing, such as the instruction, so the success sequence starts
        // cleanly.
        m_audioPlayer.StopAllSounds();
        // Delay before the next round: 3 seconds when only the word is read, 5 seconds in the
        // phrase modes, which play a full phrase clip.
        float time = 3f;
        switch (slug) {
            case ActivitySlug.LIN_VIS_Identify_Article_1:
                // Success sound, then the article and the word as separate clips, then a random
                // congratulation.
                m_audioPlayer
                    .PlaySequence(sounds[0],
                        new[] {
                            GetAudioClip("Touch/card_success", "EN"),
                            soundsVfs.Get<AudioClip>(current.article.ToString()),
                            soundsVfs.Get<AudioClip>(current.wordId),
                            ChallengeController.instance.GetAudioClipRandomCongratulation()
                        }, 0.1f);
                break;

            case ActivitySlug.LIN_VIS_Identify_Article_2:
            case ActivitySlug.LIN_VIS_Identify_Article_3:

                time = 5f;

                // Success sound, then the phrase clip "p_" + wordId, then a random congratulation.
                m_audioPlayer
                    .PlaySequence(sounds[0],
                        new[] {
                            GetAudioClip("Touch/card_success", "EN"),
                            soundsVfs.Get<AudioClip>("p_" + current.wordId),
                            ChallengeController.instance.GetAudioClipRandomCongratulation()
                        }, 0.1f);
                break;
        }

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // Starts the next round after the delay; StartGame then checks whether the level is won.
        StartCoroutine(StartGame(time));
    }

    /// <summary>
    /// Handles a wrong drop: it records the miss and plays the wrong-answer and try-again clips; no
    /// new round starts, so the same word stays on screen.
    /// </summary>
    public void OnWrong(string v) {

        SetPartAC();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(currentWord.wordId.ToLower(), false, UNAME_AC);

        m_audioPlayer
            .PlaySequence(sounds[0],
                new[] {
                    GetAudioClip("Touch/card_wrong","EN"),
                    ChallengeController.instance.GetAudioClipTryAgain()
                }, 0.1f);
    }
}
