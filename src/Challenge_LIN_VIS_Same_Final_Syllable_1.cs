/*
 * Runs a word-sound challenge: a picture of a spoken word is shown, and the player must pick the
 * card whose word ends with the same final syllable. Start sets up asset lookup, the level table
 * and the word pools, spawns the Gus companion and wires its render texture, then launches
 * StartGame. Each StartGame call first checks whether the current level is won and advances it. It
 * then picks an unused prompt/answer pair, adds distractors, sizes the grid, spawns the cards,
 * plays the audio and finally unlocks the cards. The touch handlers score a choice, and a correct
 * one restarts StartGame after the congratulation audio. Rounds share currentLevel and the picked
 * flags on the word lists, so a used pair or distractor object is not offered again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

/// <summary>
/// Pairs the word Gus says with the card word that answers it; both words carry the same level
/// number.
/// </summary>
[Serializable]
public class SayAndResponse
{
    public int level;

    public SylWord wordSay;

    public SylWord wordResponse;

    /// <summary>
    /// Set in StartGame when the pair is drawn and never cleared here, so each pair is drawn at
    /// most once per run.
    /// </summary>
    public bool picked;

    public SayAndResponse(int lv, string say, string response)
    {
        this.level = lv;
        this.wordSay = new SylWord(lv, say);
        this.wordResponse = new SylWord(lv, response);
        this.picked = false;
    }
}

/// <summary>
/// Serves as the challenge screen: it owns the option grid, the Gus view and the audio flow of
/// every round.
/// </summary>
public class Challenge_LIN_VIS_Same_Final_Syllable_1 : Challenge
{
    public Transform gusContainer;
    private Companion_Gus m_companionGus;
    public RawImage rawGusContainer;
    public Camera cam3D;
    public MeshRenderer meshQuad;
    public RectTransform rectOptionsContainer;
    public GameObject cardPrefab;



    private SyllableController m_syllableController;
    private GridLayoutGroup m_gridLayoutGroup;
    private RectTransform m_rectTransform;

    /// <summary>
    /// Holds one entry per stage; StartGame reads the entry at currentLevel and asks it whether the
    /// stage is won.
    /// </summary>
    private Level[] challengeLevels;

    /// <summary>
    /// Gives the total cards per round for each level index, the answer card included: 2, 4 and 6
    /// cards, so 1, 3 and 5 distractors.
    /// </summary>
    private int[] optionsLevels;

    private Level level;



    [Header("====GAME===")]
    private string UNAME_AC = "";

    private List<SayAndResponse> words = new List<SayAndResponse>();

    private List<SylWord> fillWords = new List<SylWord>();

    private List<SylWord> wordsInGame = new List<SylWord>();

    private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();

    private SayAndResponse currentSayAndResponse;

    private List<CanvasGroup> m_canvasGroups = new List<CanvasGroup>();


    private Button m_buttonGus;

    private VFS vfs;
    private VFS soundsVfs;

    /// <summary>
    /// Holds the side length computed for one card cell, capped at 100 in every layout branch.
    /// </summary>
    private float cardRatio;
    private float sizeWidth;

    /// <summary>
    /// Is a zero-based index into challengeLevels and optionsLevels, while word levels are
    /// one-based, hence the currentLevel + 1 comparisons.
    /// </summary>
    private int currentLevel;




    /// <summary>
    /// Caches components and wires the Gus button. The Gus canvas group is added before the options
    /// group, and StartGame fades them in in that order.
    /// </summary>
    void Awake()
    {
        
        m_syllableController = GetComponent<SyllableController>();
        m_gridLayoutGroup = rectOptionsContainer.GetComponent<GridLayoutGroup>();
        m_canvasGroups.Add(rawGusContainer.GetComponent<CanvasGroup>());
        m_canvasGroups.Add(rectOptionsContainer.GetComponent<CanvasGroup>());
        m_rectTransform = rawGusContainer.GetComponent<RectTransform>();
        m_buttonGus = rawGusContainer.GetComponent<Button>();
        m_buttonGus.onClick.AddListener(OnTouchGus);
    }

    IEnumerator Start ()
    {
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // When the asset bundle manager exists, assets are looked up under the language folder and
        // then the root. Otherwise the local AssetBundle folders of this challenge and the shared
        // object folders are used.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper()+"/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper()+"/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper()+"/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Same_Final_Syllable_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Same_Final_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Same_Final_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Gus/Objects/" + DataController.lang.ToString().ToUpper() + "/");

        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        yield return new WaitForSeconds(0.5f);

        // This key is sent with every answer recorded through SetOptionInCard.
        UNAME_AC = "UAC_RPTMS1";

        // All three stages are built with the same second argument; only the first differs.
        challengeLevels = new Level[3];
        challengeLevels[0] = new Level(1, 2);
        challengeLevels[1] = new Level(2, 2);
        challengeLevels[2] = new Level(3, 2);

        optionsLevels = new int[3] { 2, 4, 6} ;

        // Level 1 pool: three pairs and eight distractors, enough for one distractor per two-card
        // round.
        words.Add(new SayAndResponse(1, "dice", "nest"));
        words.Add(new SayAndResponse(1, "cube", "balloon"));
        words.Add(new SayAndResponse(1, "table", "house"));
        fillWords.Add(new SylWord(1, "rocket"));
        fillWords.Add(new SylWord(1, "flower"));
        fillWords.Add(new SylWord(1, "trumpet"));
        fillWords.Add(new SylWord(1, "clock"));
        fillWords.Add(new SylWord(1, "chocolate"));
        fillWords.Add(new SylWord(1, "camel"));
        fillWords.Add(new SylWord(1, "volcano"));
        fillWords.Add(new SylWord(1, "planet"));

        // Level 2 pool: three pairs and eleven distractors, as each four-card round uses up three.
        words.Add(new SayAndResponse(2, "ball_cl", "basket"));
        words.Add(new SayAndResponse(2, "karate", "elephant"));
        words.Add(new SayAndResponse(2, "needle", "bee"));
        fillWords.Add(new SylWord(2, "bamboo"));
        fillWords.Add(new SylWord(2, "bear"));
        fillWords.Add(new SylWord(2, "bed"));
        fillWords.Add(new SylWord(2, "book"));
        fillWords.Add(new SylWord(2, "bottle"));
        fillWords.Add(new SylWord(2, "broccoli"));
        fillWords.Add(new SylWord(2, "bull"));
        fillWords.Add(new SylWord(2, "butterfly"));
        // The level 1 and level 2 "camel" entries are separate objects with their own picked
        // flags, so this word can appear at both levels.
        fillWords.Add(new SylWord(2, "camel"));
        fillWords.Add(new SylWord(2, "calculator"));
        // The Chile flag swaps in regional word variants, both here and for two of the level 3
        // pairs.
        if (DataController.instance.FromChile())
            fillWords.Add(new SylWord(2, "banana"));
        else
            fillWords.Add(new SylWord(2, "microphone"));

        if (DataController.instance.FromChile())
            words.Add(new SayAndResponse(3, "cake", "trumpet"));
        else
            words.Add(new SayAndResponse(3, "flute", "trumpet"));

        words.Add(new SayAndResponse(3, "melon", "trouser"));
        words.Add(new SayAndResponse(3, "star", "chair"));
        // Level 3 has twenty-seven distractors because each six-card round consumes five of them.
        fillWords.Add(new SylWord(3, "key"));
        fillWords.Add(new SylWord(3, "lion"));
        fillWords.Add(new SylWord(3, "lizard"));
        fillWords.Add(new SylWord(3, "magic"));
        fillWords.Add(new SylWord(3, "magnet"));
        fillWords.Add(new SylWord(3, "map"));
        fillWords.Add(new SylWord(3, "monkey"));
        fillWords.Add(new SylWord(3, "organ"));
        fillWords.Add(new SylWord(3, "padlock"));
        fillWords.Add(new SylWord(3, "palace"));
        fillWords.Add(new SylWord(3, "panda"));
        fillWords.Add(new SylWord(3, "penguin"));
        fillWords.Add(new SylWord(3, "pig"));
        fillWords.Add(new SylWord(3, "pineapple"));
        fillWords.Add(new SylWord(3, "piranha"));
        fillWords.Add(new SylWord(3, "quixote"));
        fillWords.Add(new SylWord(3, "rabbit"));
        fillWords.Add(new SylWord(3, "raccoon"));
        fillWords.Add(new SylWord(3, "rainbow"));
        fillWords.Add(new SylWord(3, "robot"));
        fillWords.Add(new SylWord(3, "nnandu"));
        fillWords.Add(new SylWord(3, "jaguar"));
        fillWords.Add(new SylWord(3, "guitar"));
        fillWords.Add(new SylWord(3, "broccoli"));
        fillWords.Add(new SylWord(3, "bull"));
        fillWords.Add(new SylWord(3, "butterfly"));
        fillWords.Add(new SylWord(3, "volcano"));
        

        // Both regional variants of this pair are also accepted explicitly as correct when the
        // cards are built, whatever GetLastSyllable returns.
        if (DataController.instance.FromChile())
            words.Add(new SayAndResponse(3, "peanut", "ufo"));
        else
            words.Add(new SayAndResponse(3, "pencil", "nose"));




        //Companion Gus aparece en pantalla
        GameObject intCompanionGus = Instantiate(vfs.Get<GameObject>("companion_gus"), gusContainer);
        // Resets the spawned companion to the container's origin.
        intCompanionGus.transform.localPosition = new Vector3(0, 0, 0);
        m_companionGus = intCompanionGus.GetComponent<Companion_Gus>();
        GameObjectProps.Layers.SetLayerAllChildren(intCompanionGus, 14);
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(this.challengeLevels, 0, false);

        // cam3D draws into this texture and the same texture is shown in rawGusContainer, which is
        // how the 3D Gus appears inside the UI.
        RenderTexture _renderGus = vfs.Get<RenderTexture>("textures/renderTextureGus");
        cam3D.targetTexture = _renderGus;
        rawGusContainer.texture = _renderGus;

        StartCoroutine(StartGame());
    }
    
    /// <summary>
    /// Sets the grid width to 60% of the canvas width on tablets and 75% on phones. Each card gets
    /// 90% of that width divided by the card count, capped at 100, and the Gus view is a square at
    /// 80% of the width. For example, a canvas 1000 wide on a phone gives sizeWidth 750; with 2
    /// cards (750 - 75) / 2 = 337.5, which is capped to 100.
    /// </summary>
    void SetSizeLayout(float nt, float np, SylWord[] shuffledCards)
    {
        if (WelveLorInfo.IsTablet())
        {
            sizeWidth = widthCanvas * 0.6f;
            m_gridLayoutGroup.spacing = new Vector2(10, 10);
        }
        else
        {
            sizeWidth = widthCanvas * 0.75f;
            m_gridLayoutGroup.spacing = new Vector2(5, 5);
        }

        cardRatio = (sizeWidth - (sizeWidth / 10f)) / shuffledCards.Length;
        cardRatio = cardRatio > 100f ? 100f : cardRatio;
        m_rectTransform.sizeDelta = new Vector2(sizeWidth *  .8f, sizeWidth * .8f);
    }

    /// <summary>
    /// Hides the round before the next one is built: Gus stops accepting taps, both groups go
    /// transparent, and the previous cards are destroyed. Unity destroys objects at the end of the
    /// frame.
    /// </summary>
    void ClearGame()
    {
        m_buttonGus.interactable = false;

        foreach (CanvasGroup c in m_canvasGroups)
        {
            c.alpha = 0;
        }

        foreach (Transform child in rectOptionsContainer)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// The delay lets the caller's audio finish before the screen is cleared. The initial call
    /// passes no argument and waits 0.5 s.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // The level is read before any increment, so the win check below applies to the stage that
        // was just played.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        //Etapa completada
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            //Desafío Completado
            if(currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(this.GetComponent<Canvas>(),currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            // Collects the pairs of the current level that have not been drawn yet.
            List<SayAndResponse> wl = new List<SayAndResponse>();

            foreach (SayAndResponse w in words)
            {
                if (w.level == (currentLevel + 1) && !w.picked)
                {
                    wl.Add(w);
                }
            }
            // Random.Range with integer bounds excludes the maximum, so each candidate index from
            // 0 to Count - 1 is equally likely.
            currentSayAndResponse = wl[UnityEngine.Random.Range(0, wl.Count)];

            // SayAndResponse does not override Equals, so this matches the drawn object itself.
            foreach (SayAndResponse w in words)
            {
                if (currentSayAndResponse.Equals(w))
                {
                    w.picked = true;
                    break;
                }
            }
            wordsInGame = new List<SylWord>();
            // The answer card is always in the list, added before any distractor.
            wordsInGame.Add(currentSayAndResponse.wordResponse);

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_gus_select_object_ends_same_syllable_word") + " " + currentSayAndResponse.wordSay.word + ".");


            // The prompt picture uses the key "ball_pelota" for the id "ball_cl"; every other id
            // uses its id plus "_1".
            string glabel = currentSayAndResponse.wordSay.id;
            if (glabel == "ball_cl")
                glabel = "ball_pelota";
            
            meshQuad.material.mainTexture = vfs.Get<Texture>(glabel + "_1");


            int ops = optionsLevels[currentLevel];
            // Shuffling first makes the distractors random. The loop stops adding once the count
            // reaches ops, and each distractor taken is flagged so later rounds skip it. For
            // example, at level index 1, ops is 4: the answer plus three distractors.
            SylWord[] sfillWords = m_syllableController.ShuffleArray(fillWords.ToArray());
            foreach (SylWord s in sfillWords)
            {
                if (s.level == (currentLevel + 1) && !s.picked && wordsInGame.Count < ops)
                {
                    s.picked = true;
                    wordsInGame.Add(s);
                }
            }

            cardsInGame = new List<ChallengeCard>();

            SylWord[] sha = null;

            // A second shuffle places the answer card at a random position.
            sha = m_syllableController.ShuffleArray(wordsInGame.ToArray());
 

            // The grid is re-enabled here because the end of the previous round disabled it.
            m_gridLayoutGroup.enabled = true;
            SetSizeLayout(0.6f, 0.8f, sha);

            // Picks the grid constraint and cell size from the card count. With 4 cards on a phone
            // and sizeWidth 600, 600 / 3.4 ≈ 176.5 is capped to 100, giving 125 x 125 cells. Only
            // 2, 4 and 6 come from optionsLevels; the 9-card branch is kept too.
            if (sha.Length <= 2)
            {
                m_gridLayoutGroup.constraintCount = sha.Length;
                m_gridLayoutGroup.cellSize = new Vector2(cardRatio + (cardRatio / 8), cardRatio + (cardRatio / 8));
            }
            else if (sha.Length == 3 || sha.Length == 4)
            {
                m_gridLayoutGroup.constraintCount = 2;
                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 3.5f;
                }
                else
                {
                    cardRatio = sizeWidth / 3.4f;
                }
                cardRatio = cardRatio > 100f ? 100f : cardRatio;
                m_gridLayoutGroup.cellSize = new Vector2(cardRatio + (cardRatio / 4), cardRatio + (cardRatio / 4));
            }
            else if (sha.Length == 6)
            {
                m_gridLayoutGroup.constraintCount = 3;
                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 3.0f;
                }
                else
                {
                    cardRatio = sizeWidth / 3.1f;
                }
                cardRatio = cardRatio > 100f ? 100f : cardRatio;
                m_gridLayoutGroup.cellSize = new Vector2(cardRatio, cardRatio);
            }
            else if (sha.Length == 9)
            {
                m_gridLayoutGroup.constraintCount = 3;
                
                if (WelveLorInfo.IsTablet())
                {
                    cardRatio = sizeWidth / 4.1f;
                }
                else
                {
                    cardRatio = sizeWidth / 4.2f;
                }
                cardRatio = cardRatio > 100f ? 100f : cardRatio;
                m_gridLayoutGroup.cellSize = new Vector2(cardRatio, cardRatio);
            }


            for (int i = 0; i < sha.Length; i++)
            {

                ChallengeCard card = Instantiate(cardPrefab, rectOptionsContainer).GetComponent<ChallengeCard>();
                // Card keys drop the "_cl" and "_pelota" suffixes; the sprite is looked up with
                // "_1" and then "_01".
                string glabel2 = sha[i].id;

                if (glabel2.Contains("_cl")) glabel2 = glabel2.Replace("_cl", "");
                if (glabel2.Contains("_pelota")) glabel2 = glabel2.Replace("_pelota", "");

                Sprite image = vfs.Get<Sprite>(glabel2 + "_1");

                if (image == null)
                    image = vfs.Get<Sprite>(glabel2 + "_01");

                // A card counts as correct when its last syllable matches the prompt's, or for the
                // two listed exception pairs. A distractor sharing the final syllable would
                // therefore also be accepted.
                card.Set(gameObject, glabel2, image, (currentSayAndResponse.wordSay.GetLastSyllable() == sha[i].GetLastSyllable()) ||
                                                     (currentSayAndResponse.wordSay.id == "peanut" && sha[i].id == "ufo") ||
                                                     (currentSayAndResponse.wordSay.id == "pencil" && sha[i].id == "nose")
                                                     , false, false);
                // Cards stay locked until every clip below has played.
                card.interaction = false;
                cardsInGame.Add(card);
            }

            UIViewsController.instance.companionMsg.ShowMessage();
            // Fades the Gus view and then the options in, each over 0.5 s, starting them 0.3 s
            // apart.
            foreach(CanvasGroup c in m_canvasGroups)
            {
                LeanTween.alphaCanvas(c, 1, 0.5f);
                yield return new WaitForSeconds(0.3f);
            }

            m_companionGus.AnimateIdle(-1);
            //Audio instrucciones de página
            aEnv.clip = soundsVfs.Get<AudioClip>("Instructions/companion_gus_select_object_ends_same_syllable_word");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.2F);
            
            aEnv.clip = GetGusClip(currentSayAndResponse.wordSay.id);
            aEnv.Play();
            m_companionGus.AnimateTalk(aEnv.clip, -1);
            yield return new WaitForSeconds(aEnv.clip.length + 0.5F);
            

            // Each card is pinned and its name spoken in grid order. "ball" and "school" use their
            // "_cl" clips, and a card without a clip is skipped with no wait.
            foreach (ChallengeCard c in cardsInGame)
            {
                c.Pin();
                AudioClip word = null;

                if (c.i18id == "ball" || c.i18id == "school")
                    word = soundsVfs.Get<AudioClip>(c.i18id + "_cl");

                else
                    word = soundsVfs.Get<AudioClip>(c.i18id);


                if (word != null)
                {
                    aEnv.PlayOneShot(word);
                    yield return new WaitForSeconds(word.length + 0.2f);

                }
            }


            foreach (ChallengeCard c in cardsInGame)
            {
                c.interaction = true;
            }

            // Turning the grid off leaves the cards where it last placed them. Gus becomes
            // tappable only now, so a replay cannot cut into the intro audio.
            m_gridLayoutGroup.enabled = false;
            m_buttonGus.interactable = true;
        }
    }

    /// <summary>
    /// Records the answer under the response word's normalized id. It plays the success sound, the
    /// response word and a random congratulation, and raises the level bar. The next round starts
    /// after the total duration returned by PlayAudioSecuence plus 1 s. Cards are locked at once so
    /// no second pick lands during that wait.
    /// </summary>
    public void OnTouchCorrectCard(string i18id)
    {
        ChallengeController.instance.SetOptionInCard(currentSayAndResponse.wordResponse.idNormalized, true, UNAME_AC);

        m_companionGus.AnimateCorrectOption();
        AudioClip _fx = soundsVfs.Get<AudioClip>(currentSayAndResponse.wordResponse.id);
        
        float _timeCongrats = m_syllableController.PlayAudioSecuence(
            new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                _fx,
                    ChallengeController.instance.GetAudioClipRandomCongratulation()
            }
        );
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(_timeCongrats + 1f));
        foreach (ChallengeCard c in cardsInGame)
        {
            c.interaction = false;
        }
    }
    /// <summary>
    /// Plays the wrong-card sound followed by the touched card's word. Nothing is recorded and the
    /// cards stay interactive, so the player can pick again.
    /// </summary>
    public void OnTouchIncorrectCard(string i18id)
    {
        m_companionGus.AnimateIncorrectOption();
        m_syllableController.PlayAudioSecuence(
            new AudioClip[] {
                GetAudioClip("Touch/card_wrong", "EN"),
                soundsVfs.Get<AudioClip>(i18id)
            }
        );
    }

    /// <summary>
    /// Records the prompt word every time. The prompt is only replayed when no audio is playing, so
    /// a tap never cuts off a clip.
    /// </summary>
    public void OnTouchGus()
    {
        ChallengeController.instance.SetOptionInCard(currentSayAndResponse.wordSay.idNormalized, true, UNAME_AC);

        if (!aEnv.isPlaying)
        {
            aEnv.clip = GetGusClip(currentSayAndResponse.wordSay.id);
            m_companionGus.AnimateTalk(aEnv.clip, -1);
            aEnv.Play();
        }
    }
    /// <summary>
    /// Prefers the Gus-voiced clip "gus_" + id and falls back to the plain id clip. It returns null
    /// when neither exists.
    /// </summary>
    AudioClip GetGusClip(string c)
    {
        AudioClip w = soundsVfs.Get<AudioClip>("gus_" + c);

        if (w == null)
            w = soundsVfs.Get<AudioClip>(c);

        return w;
    }
}
