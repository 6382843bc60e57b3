/*
 * Runs a synonym game: the child sees a picture and a word, then taps the option card that means
 * the same. Start sets up asset lookup paths, builds the word pool, shuffles it, sizes the layout
 * from the canvas width and starts the StartGame coroutine. Each StartGame run clears the old
 * cards, checks whether the level is won, takes the next unpicked pair of the current level and
 * creates one card per option. Cards call back through the static instance, and a correct tap
 * schedules the next StartGame once the feedback audio ends.
 */
using System.Collections.Generic;
using UnityEngine;
using NorriRex;
using UnityEngine.UI;
using System.Collections;

public class Challenge_LIN_VIS_Recognize_Synonym_1 : Challenge {

    [Header("Challenge_LIN_VIS_Recognize_Synonym_1")]
    
    public int currentLevel = 0;

    /// <summary>
    /// Set in Awake; option cards reach the challenge only through this field, so the last instance
    /// to wake up receives every card click.
    /// </summary>
    public static Challenge_LIN_VIS_Recognize_Synonym_1 instance;
    public enum ActivitySlug {
        LIN_VIS_Recognize_Synonym_1
    }

    public ActivitySlug slug = ActivitySlug.LIN_VIS_Recognize_Synonym_1;

    public class SynonymOption {
        public string id;
        public bool correct;
        public SynonymOption(string _id, bool _correct = false) {
            id = _id; correct = _correct;
        }
    }
    public class SynonymPair {
        public int level;
        public string id;
        public SynonymOption[] opts;
        public bool picked;
        /// <summary>
        /// Lets the picture come from a different id than the word shown and spoken; empty means
        /// the pair's own id is used.
        /// </summary>
        public string forceSprite = "";
        public SynonymPair(int _level, string _id, SynonymOption[] _opts, string _forceSprite = "") {
            level = _level;
            id = _id;
            opts = _opts;
            forceSprite = _forceSprite;
            picked = false;
        }

        /// <summary>
        /// Example: id "fear_2" with forceSprite "fear" gives "fear_1", while "happy" with no
        /// forced sprite gives "happy_1".
        /// </summary>
        public string getSpriteId() {
            if (!string.IsNullOrEmpty(forceSprite)) {
                return forceSprite + "_1";
            }
            return id + "_1";
        }
    }

    SynonymPair current;
    List<SynonymPair> words = new List<SynonymPair>();
    /// <summary>
    /// Set by the first correct tap and cleared only when StartGame builds the next round, so
    /// repeated correct taps cannot start a second StartGame.
    /// </summary>
    bool roundAnswered = false;

    public RectTransform centerImage;
    public RectTransform[] elements;
    public Text topWord;
    public GameObject optionPrefab;

    Level[] challengeLevels;
    Level level;

    VFS vfs;
    VFS soundsVfs;
    AudioPlayer m_audioPlayer;

    float blockSize;
    ProceduralImageGroup m_pig;
    CanvasGroup canvasMain;

    void Awake() {
        instance = this;

        canvasMain = GetComponent<CanvasGroup>();
        m_pig = GetComponent<ProceduralImageGroup>();

        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null) {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
    }

    /// <summary>
    /// Filled by SetACBySlug on each answer; while it is empty, no card result is sent to
    /// ChallengeController.
    /// </summary>
    string UNAME_AC = "";

    void Start() {
        DataController.lang = DataController.LANGUAGE.ES;
        complexity = TypeComplexity.Moderate;

        // vfs serves sprites and soundsVfs serves audio clips. When an ABManager exists, lookups
        // use bundle-relative paths with a language folder; otherwise they use the AssetBundle
        // folders for this slug and language.
        vfs = new VFS(new string[]{});
        soundsVfs = new VFS(new string[]{});
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }else {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/"+slug.ToString()+"/");
            vfs.AddLocation("AssetBundle/Challenges/"+slug.ToString()+"/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/"+slug.ToString()+"/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/"+slug.ToString()+"/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/"+slug.ToString()+"/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Fills widthCanvas, which the layout sizing further down depends on, so it must run
        // before that step.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Kept hidden until StartGame fades the canvas in.
        canvasMain.alpha = 0.0f;
        
        switch (slug){
            case ActivitySlug.LIN_VIS_Recognize_Synonym_1:
                challengeLevels = new Level[]{
                    new Level(1, 2),
                    new Level(2, 2),
                    new Level(3, 2),
                };

                words.Add(new SynonymPair(1, "fear_2", 
                    new SynonymOption[]{
                        new SynonymOption("fear_3", true), 
                        new SynonymOption("brave")
                    },
                    "fear"
                ));
                words.Add(new SynonymPair(1, "happy", 
                    new SynonymOption[]{
                        new SynonymOption("cheerful", true), 
                        new SynonymOption("sad")
                    }
                ));
                // When FromChile is true the car pair is skipped, leaving level 1 with three pairs
                // instead of four.
                if (!DataController.instance.FromChile()) {
                    words.Add(new SynonymPair(1, "car_2", 
                        new SynonymOption[]{
                            new SynonymOption("car_3", true), 
                            new SynonymOption("airplane")
                        },
                        "car"
                    ));
                }
                words.Add(new SynonymPair(1, "lens", 
                    new SynonymOption[]{
                        new SynonymOption("lens_2", true), 
                        new SynonymOption("microscope")
                    }
                ));
                words.Add(new SynonymPair(2, "fast", 
                    new SynonymOption[]{
                        new SynonymOption("fast_2", true), 
                        new SynonymOption("slow")
                    },
                    "runner"
                ));
                words.Add(new SynonymPair(2, "house", 
                    new SynonymOption[]{
                        new SynonymOption("home", true), 
                        new SynonymOption("castle")
                    }
                ));
                words.Add(new SynonymPair(2, "food", 
                    new SynonymOption[]{
                        new SynonymOption("food_2", true), 
                        new SynonymOption("grater")
                    },
                    "to_fry"
                ));
                words.Add(new SynonymPair(3, "thin", 
                    new SynonymOption[]{
                        new SynonymOption("thin_2", true), 
                        new SynonymOption("fat")
                    },
                    "skinny"
                ));
                words.Add(new SynonymPair(3, "giant", 
                    new SynonymOption[]{
                        new SynonymOption("giant_2", true), 
                        new SynonymOption("small")
                    }
                ));
                words.Add(new SynonymPair(3, "cold_frio", 
                    new SynonymOption[]{
                        new SynonymOption("cold_2", true), 
                        new SynonymOption("hot")
                    },
                    "igloo"
                ));
                words.Add(new SynonymPair(3, "trash", 
                    new SynonymOption[]{
                        new SynonymOption("waste", true), 
                        new SynonymOption("fly")
                    },
                    "toxic"
                ));
            break;
        }

        // The whole pool is shuffled once, so the order of pairs within a level changes per
        // session; StartGame filters by level later.
        MathUtils.Shuffle(words);

        // Everything scales from a quarter of the canvas width. Example: width 1200 gives
        // blockSize 300, a 600x600 picture, 450x120 option slots with font size 60, and layout
        // spacing 30.
        blockSize = widthCanvas / 4;
        centerImage.sizeDelta = Vector2.one*blockSize*2;
        foreach (var e in elements) {
            e.sizeDelta = new Vector2(blockSize*1.5f, blockSize/2.5f);
            e.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize/5);
        }

        m_pig.Set(blockSize/30, blockSize/8);

        optionPrefab.transform.parent.GetComponent<HorizontalLayoutGroup>().spacing = Mathf.RoundToInt(blockSize/10);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        StartCoroutine(StartGame());
    }

    void ClearGame() {
        canvasMain.alpha = 0.0f;
        // Only active children are destroyed, so the inactive prefab template that shares this
        // parent survives and can be cloned again.
        foreach (Transform o in optionPrefab.transform.parent) {
            if(o.gameObject.activeInHierarchy) {
                Destroy(o.gameObject);
            }
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f) {
        // The level is read before the delay and before any increment below, so after a win the
        // next StartGame call reads the new level.
        level = challengeLevels[currentLevel];
        
        yield return new WaitForSeconds(startDelay);

        ClearGame();
        roundAnswered = false;

        LeanTween.alphaCanvas(canvasMain, 1.0f, 1.0f);

        // On a win the level index advances; past the last level finishChallenge is set, and the
        // round-building block below is skipped.
        if(level.CheckIfWin()){
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel ++;
            if (currentLevel >= challengeLevels.Length) {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            // Pair levels are 1-based while currentLevel is a 0-based index, hence the +1. The
            // first unpicked match is taken and marked, so it is not shown again.
            foreach (var w in words) {
                if (w.level == currentLevel+1) {
                    if (!w.picked) {
                        current = w;
                        w.picked = true;
                        break;
                    }
                }
            }
            
            topWord.text = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(current.id));
            centerImage.GetComponent<Image>().sprite = vfs.Get<Sprite>(current.getSpriteId());

            SynonymOption[] list = current.opts;
            // Shuffles the pair's option array in place, so the correct card lands in a different
            // slot each time.
            MathUtils.Shuffle(list);
            foreach (var o in list) {
                var opt = Instantiate(optionPrefab, optionPrefab.transform.parent).GetComponent<LIN_VIS_Recognize_Synonym_Opt>();
                opt.Set(o);
                opt.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.1f);

            // Waits for the companion instruction to finish before speaking the target word, so
            // the two do not overlap.
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_find_synonym", soundsVfs));
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(current.id));
        }
    }

    void SetACBySlug() {
        switch (slug){
        case ActivitySlug.LIN_VIS_Recognize_Synonym_1:
            UNAME_AC = "UAC_RSYM1";
            break;
            
        }
    }

    /// <summary>
    /// Records the result, removes every other card, plays success audio, the chosen word and a
    /// congratulation, then raises the level bar.
    /// </summary>
    public void OnTouchCorrectCard(SynonymOption o) {
        if (roundAnswered) {
            return;
        }
        roundAnswered = true;

        SetACBySlug();

        if(!string.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(current.id, true, UNAME_AC);
        }

        UIViewsController.instance.companionMsg.HideMessageNow();

        foreach (Transform oo in optionPrefab.transform.parent) {
            // Depends on each card's GameObject being named after its option id, which the card's
            // Set method does.
            if(oo.gameObject.activeInHierarchy && oo.name != o.id) {
                Destroy(oo.gameObject);
            }
        }

        // t is the length of the audio sequence; the next round starts one second after it ends.
        float t = m_audioPlayer.PlaySequence(aEnv, new AudioClip[]{
            GetAudioClip("Touch/card_success"),
            soundsVfs.Get<AudioClip>(o.id),
            ChallengeController.instance.GetAudioClipRandomCongratulation(false),
        });

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // The tapped card is not disabled; later taps are ignored until the next round is built.
        StartCoroutine(StartGame(t + 1.0f));
    }
    /// <summary>
    /// A wrong tap does not end the round: it records a false result and plays the wrong sound, the
    /// word and a try-again clip, and all cards stay available.
    /// </summary>
    public void OnTouchIncorrectCard(SynonymOption o) {
        SetACBySlug();

        if(!string.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(current.id, false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[]{
            GetAudioClip("Touch/card_wrong"),
            soundsVfs.Get<AudioClip>(o.id),
            ChallengeController.instance.GetAudioClipTryAgain(),
        });
    }

    /// <summary>
    /// Looks up a clip in soundsVfs by id and plays it once on aEnv.
    /// </summary>
    public void PlayWord(string id) {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }
}
