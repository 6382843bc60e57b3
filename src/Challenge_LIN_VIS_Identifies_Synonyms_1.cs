/*
 * Runs a drag-to-match synonym game. Start sets up asset and sound lookup paths, builds three
 * levels and a shuffled word pool, sizes the option grid and phrase pieces from the canvas width,
 * then launches the StartGame coroutine. Each StartGame call clears the old options, advances the
 * level when the current one is won, then spawns one draggable ISyn_Option per candidate for the
 * next unpicked word. The options report back through the static instance to OnDropCorrect or
 * OnDropWrong. A correct drop schedules the next StartGame after three seconds. currentLevel, the
 * picked flags and handHint carry state from round to round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Identifies_Synonyms_1 : Challenge
{
    public enum ActivitySlug {LIN_VIS_Identifies_Synonyms_1};

    [Header("Challenge_LIN_VIS_Identifies_Synonyms_1")]
    public int currentLevel = 0;
    
    /// <summary>
    /// Assigned in Awake, so it is set before Start spawns any option; ISyn_Option reaches the
    /// challenge through it. If several copies exist, the last one to wake wins.
    /// </summary>
    public static Challenge_LIN_VIS_Identifies_Synonyms_1 instance;

    public ActivitySlug slug;

    public Transform containerOptions, containerDropZone;
    public RectTransform[] phrasePieces;
    
    public CanvasGroup cgMain, cgResponse, cgOptions;
    
    public Transform prefabWord;
    public Text baseWord, synonymWord;
    public UIParticleSystemFX uiPsfx;

    public GridLayoutGroup glgOptions;

    private AudioPlayer m_audioPlayer;
    /// <summary>
    /// Three entries built in Start; currentLevel indexes this array, and a word belongs to the
    /// level whose level field equals currentLevel + 1.
    /// </summary>
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    private VFS vfs;
    private VFS soundsVfs;
    
    /// <summary>
    /// Holds every word of every level. A word's picked flag is set once it is shown, so it is
    /// never offered again.
    /// </summary>
    private List<SynonymWord> words = new List<SynonymWord>();

    /// <summary>
    /// Set to a quarter of the canvas width. For a canvas 1000 wide: blockSize 250, fontSize 50,
    /// cells and phrase pieces 450 by 200, grid spacing 25.
    /// </summary>
    private float blockSize;
    private int fontSize;

    /// <summary>
    /// Stays true until the first correct drop. fromHint is captured only once, from the first
    /// round's correct option.
    /// </summary>
    private bool handHint = true;
    private Transform fromHint, toHint;

    /// <summary>
    /// Filled by SetACBySlug before each drop is reported; while it is empty, no card update is
    /// sent.
    /// </summary>
    private string UNAME_AC = "";
    private string lastCorrect = "";

    public class SynonymWord{
        public int level;
        public string word;
        public string correct;
        public string[] synonyms;
        public bool picked;

        /// <summary>
        /// Takes the level (1 to 3), the word key, the candidate keys and the correct key. A match
        /// is only possible when the correct key is one of the candidates, because the drop target
        /// is named after it.
        /// </summary>
        public SynonymWord(int l, string w, string[] s, string c)
        {
            level = l;
            word = w;
            synonyms = s;
            correct = c;
            picked = false;
        }

        /// <summary>
        /// Called each time the word is shown, so the correct option's grid slot changes from round
        /// to round.
        /// </summary>
        public void ScrambleWords()
        {
            MathUtils.Shuffle(synonyms);
        }
    }

    void Awake()
    {
        instance = this;
        glgOptions = containerOptions.GetComponent<GridLayoutGroup>();
        m_audioPlayer = GetComponent<AudioPlayer>();
        // Both groups start invisible: the response appears only after a correct drop, and the
        // main group fades in once a round is built.
        cgResponse.alpha = 0;
        cgMain.alpha = 0;
    }

    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, assets resolve from bundle paths; otherwise they
        // come from local challenge folders. Either way there are separate language-specific and
        // shared locations for data and for sounds.
        if(ABManager.GetInstance() != null){
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");

            soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
            soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
            soundsVfs.AddLocation("/Sounds/");
        }else{
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/"+DataController.lang.ToString().ToUpper()+"/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/"+DataController.lang.ToString().ToUpper()+"/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identifies_Synonyms_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/"+DataController.lang.ToString().ToUpper()+"/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch(slug){
            default:
            case ActivitySlug.LIN_VIS_Identifies_Synonyms_1:
                // Level 1 words have two candidates, level 2 words three and level 3 words four.
                // Keys serve both for display text, through GetTextNameCharacter, and for sound
                // names, through soundsVfs.
                challengeLevels = new NorriRex.Level[]{
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 3),
                    new NorriRex.Level(3, 4)
                };

                words.Add(new SynonymWord(1, "cute", new string[]{"beautiful", "ugly"}, "beautiful"));
                words.Add(new SynonymWord(1, "cheerful", new string[]{"pleased", "grieved"}, "pleased"));
                words.Add(new SynonymWord(1, "road", new string[]{"path", "channel"}, "path"));
                words.Add(new SynonymWord(1, "fight", new string[]{"brawl", "party"}, "brawl"));

                words.Add(new SynonymWord(2, "reserved", new string[]{"silent", "talker", "angry_2"}, "silent"));
                words.Add(new SynonymWord(2, "delicious", new string[]{"exquisite", "sweet", "tasteless"}, "exquisite"));
                words.Add(new SynonymWord(2, "angry", new string[]{"furious", "calm", "happy_2"}, "furious"));
                words.Add(new SynonymWord(2, "dirty", new string[]{"grimy", "clean", "rough"}, "grimy"));
                words.Add(new SynonymWord(2, "break", new string[]{"broke", "join", "shake"}, "broke"));

                words.Add(new SynonymWord(3, "small", new string[]{"tiny", "thin", "large", "delicate"}, "tiny"));
                words.Add(new SynonymWord(3, "affectionate", new string[]{"loving", "unfriendly", "kind", "cheerful"}, "loving"));
                words.Add(new SynonymWord(3, "murmur", new string[]{"whisper", "shout", "hum", "sing"}, "whisper"));
                words.Add(new SynonymWord(3, "cold_frio", new string[]{"hot", "warm", "icy", "brittle"}, "icy"));
                words.Add(new SynonymWord(3, "excuse", new string[]{"forgive", "accuse", "avoid", "ignore"}, "forgive"));
                words.Add(new SynonymWord(3, "warlock", new string[]{"sorcerer", "joker", "monk", "leader"}, "sorcerer"));
                words.Add(new SynonymWord(3, "fierce", new string[]{"cruel", "gentle", "noisy", "silent"}, "cruel"));

                break;
        }

        // Shuffling here means a different word of each level is picked first on each run, because
        // StartGame takes the first unpicked match.
        MathUtils.Shuffle(words);

        blockSize = widthCanvas / 4f;
        fontSize = Mathf.RoundToInt(blockSize / 5f);
        glgOptions.constraintCount = 2;
        glgOptions.cellSize = new Vector2(blockSize * 1.8f, blockSize * 0.8f);
        glgOptions.spacing = Vector2.one * (blockSize / 10f);

        // Each phrase piece gets the option cell size. Its first child's Text gets the shared font
        // size.
        foreach(RectTransform rt in phrasePieces){
            RectTransform rtDB = rt.GetChild(0).GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(blockSize * 1.8f, blockSize * 0.8f);
            rtDB.GetComponent<Text>().fontSize = fontSize;

            BoxCollider2D bc2d = rt.GetComponent<BoxCollider2D>();
            if(bc2d != null){
                // Shifts the collider right by half the piece width (0.9 of the 1.8-block width,
                // e.g. 225 for a 450-wide piece), with the box the same size as the piece.
                bc2d.offset = new Vector2(blockSize * 0.9f, 0f);
                bc2d.size = rt.sizeDelta;
            }
        }

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Gives the level bar all three levels, starting at index 0.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Turns off input, then destroys only active children. Inactive children are kept, and the
    /// clones spawned in StartGame are switched on explicitly.
    /// </summary>
    void ClearGame(){
        cgOptions.blocksRaycasts = false;
        foreach(Transform t in containerOptions){
            if(t.gameObject.activeInHierarchy){
                Destroy(t.gameObject);
            }
        }
    }

    /// <summary>
    /// The default 0.5-second delay applies to the first round; OnDropCorrect passes 3 so its
    /// feedback can play first. level is reread from currentLevel on every call.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f){
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        cgResponse.alpha = 0;

        ClearGame();

        // After a win, currentLevel moves on and the completion view is shown for
        // timeShowLevelCompleted. Past the last level, finishChallenge is set and no further round
        // is built. Otherwise the same call continues and builds the next level's first round.
        if(level.CheckIfWin()){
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

        if(ChallengeController.instance.finishChallenge == false)
        {
            ChallengeController.instance.ShowUICanvas();

            UIViewsController.instance.companionMsg.ShowMessageByID("companion_join_the_word_whit_his_synonym", soundsVfs, false);

            glgOptions.enabled = true;
            // Picks the first unpicked word of the level currentLevel + 1, marks it picked and
            // stops after that one word.
            foreach(SynonymWord w in words){
                if(w.level == currentLevel + 1 && !w.picked){
                    w.ScrambleWords();
                    w.picked = true;
                    Transform t;

                    baseWord.text = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(w.word));

                    foreach(string s in w.synonyms){
                        t = Instantiate(prefabWord, prefabWord.parent);
                        ISyn_Option o = t.GetComponent<ISyn_Option>();
                        // Every candidate gets its key, its capitalised display text and the
                        // shared font size; only the one equal to w.correct is flagged correct.
                        o.Set(s, StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(s)), fontSize, (s == w.correct));
                        o.gameObject.SetActive(true);

                        if(s == w.correct){
                            synonymWord.text = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(s));
                            // The drop target is renamed to the correct key: ISyn_Option accepts a
                            // drop only when the overlapped object's name equals its id, and
                            // OnDropWrong reads this name back.
                            synonymWord.gameObject.transform.parent.name = s;

                            if(handHint && fromHint == null){
                                fromHint = o.transform;
                            }
                        }
                    }

                    break;
                }
            }

            // The grid places the new options while it is enabled; disabling it afterwards stops
            // it from snapping dragged options back into their cells.
            yield return new WaitForSeconds(0.2f);

            glgOptions.enabled = false;
            LeanTween.alphaCanvas(cgMain, 1, 0.5f);

            if(handHint){
                // The drag hint runs from the first round's correct option to the parent of the
                // second phrase piece.
                toHint = phrasePieces[1].transform.parent;
                UIViewsController.instance.ShowHandHint(fromHint, toHint, 2f, 25, true, UIViewsController.HHMode.DRAG);
            }

            // Options accept input only after the round is fully laid out and visible.
            cgOptions.blocksRaycasts = true;
        }
    }

    private void SetACBySlug(){
        switch(slug){
            case ActivitySlug.LIN_VIS_Identifies_Synonyms_1:
                UNAME_AC = "UAC_ISYN1";
                break;
        }
    }

    /// <summary>
    /// Records the card, drops the hand hint after the first success, blocks further drags and
    /// shows the response. It then nudges both phrase pieces, plays the success and congratulation
    /// clips, advances the level bar and starts the next round after three seconds.
    /// </summary>
    public void OnDropCorrect(string id){
        SetACBySlug();
        lastCorrect = id;

        if(!string.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        if(handHint){
            handHint = false;
            UIViewsController.instance.HideHandHint(null);
        }

        cgOptions.blocksRaycasts = false;
        cgResponse.alpha = 1f;

        // Each piece tweens to a local x of -0.1 or 0.1 and back once; the second tween's
        // completion triggers PlayFX.
        LeanTween.moveLocalX(phrasePieces[0].gameObject, -0.1f, 0.2f).setEaseInOutSine().setLoopPingPong(1);
        LeanTween.moveLocalX(phrasePieces[1].gameObject, 0.1f, 0.2f).setEaseInOutSine().setLoopPingPong(1).setOnComplete(PlayFX);

        m_audioPlayer.PlaySequence(
            sounds[0], // AudioSource
            new AudioClip[]{
                GetAudioClip("Touch/card_success", "EN"),
                ChallengeController.instance.GetAudioClipRandomCongratulation(false)
            },
            0.1f, // Delay between clips to play
            null // OnFinish callback
        );

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(StartGame(3));
    }

    /// <summary>
    /// Input stays enabled and no new round is started, so the player keeps trying on the same
    /// word.
    /// </summary>
    public void OnDropWrong(string id){
        SetACBySlug();

        // A wrong drop marks the current round's correct word, not the dropped one.
        if(!string.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(synonymWord.gameObject.transform.parent.name, false, UNAME_AC);
        }
        
        m_audioPlayer.PlaySequence(
            sounds[0], // AudioSource
            new AudioClip[]{
                GetAudioClip("Touch/card_wrong", "EN"),
                ChallengeController.instance.GetAudioClipTryAgain()
            },
            0.1f, // Delay between clips to play
            null // OnFinish callback
        );
    }

    /// <summary>
    /// Runs when the phrase-piece nudge finishes, pairing the effect sound with the particle burst.
    /// </summary>
    void PlayFX(){
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>("switch22", true));
        uiPsfx.Play();
    }

    /// <summary>
    /// Stopping first cuts off any clip still playing on the shared source, so quick successive
    /// presses don't overlap.
    /// </summary>
    public void PlayWord(string id){
        sounds[0].Stop();
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(id, true));
    }
}
