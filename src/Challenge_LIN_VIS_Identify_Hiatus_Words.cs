/*
 * Runs a picture-word choice round. Start builds asset lookups, sizes the layout from the canvas
 * width, loads three levels with their word lists and starts the StartGame coroutine. Each pass of
 * StartGame clears old pills, checks whether the current level is won (advancing or finishing),
 * then takes the next correct/incorrect pair from that level's Hiatus and spawns one pill per
 * word. A tapped pill reaches Validate, which sends it to OnDropCorrect or OnDropWrong; only the
 * correct path restarts StartGame, after three seconds, so rounds advance only on right answers.
 * currentLevel indexes both challengeLevels and words, so the two lists must keep the same length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Identify_Hiatus_Words : Challenge
{
    /// <summary>
    /// Index into both challengeLevels and words; being public it can be set in the Inspector, and
    /// a starting value outside 0 to 2 makes StartGame index past the arrays.
    /// </summary>
    [Header("===== LIN_VIS_Identify_Hiatus_Words =====")] public int currentLevel;
    public enum ActivitySlug
    {
        LIN_VIS_Identify_Hiatus_Words = 0,
    }

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Hiatus_Words instance;

    public ActivitySlug slug;

    AudioPlayer m_audioPlayer;
    CanvasGroup m_canvasGroupMain;
    Level[] challengeLevels;
    Level level;
    VFS vfs, soundsVfs;
    /// <summary>
    /// A quarter of the canvas width; every card, text and layout size set in Start is a multiple
    /// or fraction of it.
    /// </summary>
    float blockSize;

    public RectTransform[] cards;
    public GridLayoutGroup[] gridGridLayouts;
    public VerticalLayoutGroup[] verticalGridLayouts;
    public ChallengeText[] texts;

    ProceduralImageGroup m_proceduralImageGroup;

    //game
    public CanvasGroup question, response;
    /// <summary>
    /// Inactive template pill. Its parent holds the spawned copies, and ClearGame relies on the
    /// template staying inactive so that it survives the cleanup.
    /// </summary>
    public GameObject prefabPill;
    public Image imageCard;
    public Text textWord;
    /// <summary>
    /// Hiatus for the level being played; set in StartGame and read by Validate.
    /// </summary>
    Hiatus current;
    SyllableController m_syllableController;

    #region 3D
    public Transform obj3dContainer;
    private GameObject obj3d;
    private Animator obj3dAnim;
    #endregion

    private void Awake()
    {
        instance = this;
        // The AudioPlayer is added when missing, because OnDropCorrect and OnDropWrong call
        // PlaySequence on it without a null check.
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
        m_canvasGroupMain = GetComponent<CanvasGroup>();

        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
        m_syllableController = GetComponent<SyllableController>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // In the Windows editor the language is forced to ES before any of the language-dependent
        // paths below are built.
        if(Application.platform == RuntimePlatform.WindowsEditor)
            DataController.lang = DataController.LANGUAGE.ES;
            
        //UI
        UIViewsController.instance.companionMsg.SetBetoBanner();
        //Data                        
        Challenge.complexity = TypeComplexity.Moderate;

        //Challenge
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an ABManager present, assets come from bundles under the root and language folders;
        // otherwise they are read from the project's AssetBundle folders. The language folder name
        // is the upper-cased language value in both cases.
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
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Objects Names/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/prefabs/");


            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Hiatus_Words/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Hiatus_Words:
                {
                    // Three levels, each created with 3 as its second argument; the words entries
                    // below are matched to them by position.
                    challengeLevels = new Level[]
                    {
                        new Level(1,3),
                        new Level(2,3),
                        new Level(3,3),
                    };

                    // Each Hiatus takes comma-separated ids of correct words and of distractors;
                    // these ids become pill names as well as image and audio keys.
                    words.Add(new Hiatus("ear_2,rainbow,root,drums,bat,corn", "bottle,brush,silver,whistle"));
                    words.Add(new Hiatus("laughs,cold_frio,cockatoo,accentuate,owl,crane", "drum,celery,braid,wheel,candle,flight"));
                    words.Add(new Hiatus("koala,canoe,rocket,towel,carrot,lion", "otter,snake,horse,bee,goat"));
                }
                break;
        }

        //content sizes
        blockSize = widthCanvas / 4;
        foreach (RectTransform r in cards)
        {
            r.sizeDelta = Vector2.one * blockSize * 2;
        }
        foreach (ChallengeText t in texts)
        {
            t.Scale(blockSize);
        }
        foreach (VerticalLayoutGroup v in verticalGridLayouts)
        {
            v.spacing = blockSize / 3;
        }
        foreach (GridLayoutGroup g in gridGridLayouts)
        {
            g.spacing = Vector2.one * blockSize / 6;
            g.cellSize = new Vector2(blockSize * 1.4f, blockSize / 1.8f);
        }
        m_proceduralImageGroup.Set(widthCanvas);

        // Both answer panels start hidden; StartGame fades in question, and OnDropCorrect fades in
        // response.
        question.alpha = 0;
        response.alpha = 0;

        //UI
        m_canvasGroupMain.interactable = false;
        // The main group stays invisible and non-interactive until StartGame has built the first
        // round.
        m_canvasGroupMain.alpha = 0;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        //show 3d creature
        obj3d = Instantiate(vfs.Get<GameObject>("cx_cal40_beto"), obj3dContainer);
        obj3d.transform.localPosition = Vector3.zero;
        // The Animator sits on the first child of the spawned model; StartGame and OnDropWrong
        // drive it through the id integer and the go trigger.
        obj3dAnim = obj3d.transform.GetChild(0).GetComponent<Animator>();

        //start
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Resets the screen between rounds. Only active children under the pill parent are destroyed,
    /// so the inactive prefabPill template is kept for the next Instantiate.
    /// </summary>
    void ClearGame()
    {
        //UI
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;
        question.alpha = 0;
        response.alpha = 0;


        obj3dContainer.gameObject.SetActive(false);

        //clean options
        foreach (Transform t in prefabPill.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }
    }
    /// <summary>
    /// Runs one step of play: after the delay it clears the board, handles a won level, then sets
    /// up the next pair. level is read before currentLevel may be incremented, so the win check
    /// applies to the level just played.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        //Get current level
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);
        ClearGame();

        //check for level completed
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            // From here currentLevel points at the next level; the completion view receives that
            // value, and the pill setup below uses it to pick the next word pool.
            currentLevel++;

            //check end game
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            //Set ui
            ChallengeController.instance.HideUICanvas();

            //3d view
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            // After the completion display the coroutine falls through to set up the next level's
            // first pair, unless the last level has just been finished.
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        //Play level
        if (!ChallengeController.instance.finishChallenge)
        {
            //update the level
            current = words[currentLevel];
            // Each call consumes one correct and one incorrect id from this level's lists.
            string[] options = current.GetNextOption();
            //Create options
            foreach (string word in options)
            {
                GameObject instance = Instantiate(prefabPill, prefabPill.transform.parent);
                // The label shows the id's display name, lower-cased with the first letter upper;
                // the object name keeps the raw id, which Validate reads back.
                instance.transform.GetChild(1).GetComponent<Text>().text
                 = DataController.instance.GetTextNameCharacter(word).ToLower().UCFirst();
                instance.name = word;
                instance.SetActive(true);
            }
            //Set questionUI and 3d creatures
            LeanTween.alphaCanvas(question, 1, 1);

            obj3dContainer.gameObject.SetActive(true);
            obj3dAnim.SetInteger("id", 2);
            obj3dAnim.SetTrigger("go");

            m_canvasGroupMain.alpha = 1;
            //Show UI
            ChallengeController.instance.ShowUICanvas();
            float delay = UIViewsController.instance.companionMsg.ShowMessageByID("companion_select_hiatus_word", soundsVfs);

            // Taps are enabled halfway through the companion message's returned duration; for
            // example, a 4 s message unlocks them after 2 s.
            yield return new WaitForSeconds(delay / 2);
            m_canvasGroupMain.interactable = true;
        }
    }

    /// <summary>
    /// Called with a tapped pill; its name is the word id set when it was spawned.
    /// </summary>
    public void Validate(Transform t)
    {
        string cardString = t.name;
        if (current.IsCorrect(cardString))
        {
            OnDropCorrect(cardString);
        }
        else
        {
            OnDropWrong(cardString);
        }
    }

    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Hiatus_Words:
                // The only slug sets an empty value, so the SetOptionInCard calls guarded by a
                // non-empty check are skipped.
                UNAME_AC = "";
                break;
            default:
                break;
        }
    }

    #region DropEvents
    public void OnDropCorrect(string id)
    {
        // Interaction stays off until the StartGame call at the end re-enables it, so further taps
        // are ignored while the answer is shown.
        m_canvasGroupMain.interactable = false;
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        obj3dContainer.gameObject.SetActive(false);

        string word = DataController.instance.GetTextNameCharacter(id).ToLower();

        //hiatus tag
        string hl = HLHiatus(word);
        //update answer ui
        textWord.text = hl.UCFirst();
        // The default image key is the id plus _1; the switch below replaces it for three ids
        // whose picture is stored under a different key.
        imageCard.sprite = vfs.Get<Sprite>(id + "_1");
        switch (id)
        {
            case "ear_2":
                imageCard.sprite = vfs.Get<Sprite>("ear_1");
                break;
            case "laughs":
                imageCard.sprite = vfs.Get<Sprite>("happy_2");
                break;
            case "flight":
                imageCard.sprite = vfs.Get<Sprite>("airplane_1");
                break;
        }

        question.alpha = 0;
        LeanTween.alphaCanvas(response, 1, 1);

        //audio
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]
            {
                GetAudioClip("Touch/card_success","EN"),
                soundsVfs.Get<AudioClip>(id),
                ChallengeController.instance.GetAudioClipRandomCongratulation(),
            });

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // The 3 s delay keeps the answer panel visible before ClearGame hides it.
        StartCoroutine(StartGame(3));
    }

    /// <summary>
    /// A wrong pick leaves interaction on and does not call StartGame, so the same pair stays up
    /// for another try while the model plays animation id 1.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        obj3dAnim.SetInteger("id", 1);
        obj3dAnim.SetTrigger("go");


        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]
            {
                GetAudioClip("Touch/card_wrong","EN"),
                soundsVfs.Get<AudioClip>( id ),
                ChallengeController.instance.GetAudioClipTryAgain(),
            });
    }
    #endregion

    /// <summary>
    /// Wraps the vowel pair of each known display word in a rich-text color tag: the table places
    /// markers 1 and 2, which are then replaced by the opening and closing tags. Example: maíz
    /// becomes m1aí2z, then m&lt;color=#4C91FF&gt;aí&lt;/color&gt;z. Unlisted words get no markers
    /// and come back as they are, unless they contain the digits 1 or 2.
    /// </summary>
    private string HLHiatus(string s)
    {
        string t = s;
        switch (s.ToLower())
        {
            case "oído":
                t = "1oí2do";
                break;
            case "arcoíris":
                t = "arc1oí2ris";
                break;
            case "raíz":
                t = "r1aí2z";
                break;
            case "batería":
                t = "bater1ía2";
                break;
            case "murciélago":
                t = "murc1ié2lago";
                break;
            case "maíz":
                t = "m1aí2z";
                break;
            case "rÍe":
                t = "r1Íe2";
                break;
            case "frío":
                t = "fr1ío2";
                break;
            case "cacatúa":
                t = "cacat1úa2";
                break;
            case "acentúe":
                t = "acent1úe2";
                break;
            case "búho":
                t = "b1úho2";
                break;
            case "grúa":
                t = "gr1úa2";
                break;
            case "koala":
                t = "k1oa2la";
                break;
            case "canoa":
                t = "can1oa2";
                break;
            case "cohete":
                t = "c1ohe2te";
                break;
            case "toalla":
                t = "t1oa2lla";
                break;
            case "zanahoria":
                t = "zanahor1ia2";
                break;
            case "león":
                t = "l1eó2n";
                break;
            default:
                break;
        }
        t = t.Replace("1", "<color=#4C91FF>").Replace("2", "</color>");
        return t;
    }

    #region test data
    /// <summary>
    /// Indexed by currentLevel, with one entry per level, filled in Start.
    /// </summary>
    private List<Hiatus> words = new List<Hiatus>();

    private string UNAME_AC = "";

    /// <summary>
    /// Holds one level's word pool. GetNextOption hands out pairs in an order fixed on first use,
    /// and IsCorrect answers against the original corrects text.
    /// </summary>
    private class Hiatus
    {
        public string corrects;
        public string incorrects;
        int index;
        string[] correctsArray, incorrectsArray;

        public Hiatus(string corrects, string incorrects)
        {
            this.corrects = corrects;
            this.incorrects = incorrects;
            correctsArray = new string[0];
            incorrectsArray = new string[0];
        }

        /// <summary>
        /// The first call splits both lists and passes them through Shuffle; later calls reuse
        /// those arrays. Each call returns the index-th correct and index-th incorrect id as a
        /// two-item array, itself passed through Shuffle, then advances index. Calls must stay
        /// below the shorter list's length: the first level's distractors hold 4 ids, so a fifth
        /// call would throw.
        /// </summary>
        public string[] GetNextOption()
        {
            //Create and shuffle
            if (correctsArray.Length == 0 && incorrectsArray.Length == 0)
            {
                string[] correctWords = corrects.Split(',');
                string[] incorrectWords = incorrects.Split(',');
                correctWords.Shuffle();
                incorrectWords.Shuffle();

                //one pair from each
                correctsArray = correctWords;
                incorrectsArray = incorrectWords;
            }

            string[] options = new string[] { correctsArray[index], incorrectsArray[index] };

            options.Shuffle();
            index++;
            return (options);
        }

        public bool IsCorrect(string id)
        {
            // Tests whether id occurs anywhere within the comma-separated corrects text, not
            // within the split array.
            if (corrects.Contains(id))
                return true;
            else return false;
        }
    }
    #endregion

}
