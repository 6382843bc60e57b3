/*
 * Runs a drag-the-article game: each round shows a word with its 3D object, spawns one draggable
 * card per article option and checks which card the player drops. Start builds two asset lookups
 * (general assets and sounds), fills and shuffles the word list, sizes the UI from the canvas
 * width and launches the StartGame coroutine. StartGame clears the previous round, moves to the
 * next level when the current one reports a win, then picks the next unused word of that level.
 * Evaluate sends each drop to OnDropCorrect, which restarts StartGame once its audio ends, or to
 * OnDropWrong, which only plays feedback. The fields currentLevel, current and experience carry
 * the round state between these methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Associate_Articles_1 : Challenge
{
    [Header("===== LIN_VIS_Associate_Articles_1 =====")]
    public int currentLevel;
    public static Challenge_LIN_VIS_Associate_Articles_1 instance;
    public ActivitySlug slug;
    /// <summary>
    /// current is the word of the active round, set in StartGame and read by Evaluate and both drop
    /// handlers.
    /// </summary>
    List<ArticleWord> words = new List<ArticleWord>(); ArticleWord current;
    public RectTransform uiArticleTop; public Text uiArticleTopText;
    public RectTransform uiWordTop; public Text uiWordTopText;
    /// <summary>
    /// Clones of prefabArticle are made under its parent. ClearGame destroys only children active
    /// in the hierarchy, so an inactive object there survives a clear.
    /// </summary>
    public GameObject prefabArticle; public Text prefabArticleDragText;
    public Transform container3D;
    public HorizontalLayoutGroup m_horizontalLayoutGroup;
    public VerticalLayoutGroup m_verticalLayoutGroup;
    public GridLayoutGroup m_gridLayoutGroup;
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;
    NorriRex.Level[] challengeLevels; NorriRex.Level level;
    VFS vfs; VFS soundsVfs;
    /// <summary>
    /// UNAME_AC stays empty until SetACBySlug runs; blockSize and fontSize are fixed once in Start.
    /// </summary>
    string UNAME_AC = ""; float blockSize; int fontSize;

    GameObject experience;
    /// <summary>
    /// Adds an AudioPlayer if none is attached; CanvasGroup and ProceduralImageGroup are fetched
    /// without a fallback, and Start uses them without checking for null.
    /// </summary>
    void Awake()
    {
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    void Start()
    {
        // Runs before any path below is built, so in the Windows editor every language folder
        // resolves to ES.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        { DataController.lang = DataController.LANGUAGE.ES; }

        complexity = TypeComplexity.Moderate;
        vfs = new VFS(); soundsVfs = new VFS();
        // With a bundle manager present, lookups use bundle roots per language; otherwise they use
        // the local folder paths listed in the else branch.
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
            vfs.AddLocation("AssetBundle/Objects Names/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Associate_Articles_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Called before widthCanvas is read in the sizing step below.
        GetSizesCanvas(gameObject); UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Associate_Articles_1:
                // Three levels; the word list gives level 1 four words, level 2 four and level 3
                // five.
                challengeLevels = new NorriRex.Level[]{
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2)
                };

                //el-la
                words.Add(new ArticleWord(1, "bed", "la", "el,la"));
                // Arguments are level, word id, correct article and a comma-separated list of
                // article options.
                words.Add(new ArticleWord(1, "guitar", "la", "el,la"));
                words.Add(new ArticleWord(1, "house", "la", "el,la"));
                words.Add(new ArticleWord(1, "dog", "el", "el,la"));
                words.Add(new ArticleWord(2, "sun", "el", "el,la"));
                words.Add(new ArticleWord(2, "rocket", "el", "el,la"));
                words.Add(new ArticleWord(2, "lettuce", "la", "el,la"));
                words.Add(new ArticleWord(2, "turtle", "la", "el,la"));
                words.Add(new ArticleWord(3, "volcano", "el", "el,la"));
                words.Add(new ArticleWord(3, "raccoon", "el", "el,la"));
                words.Add(new ArticleWord(3, "telescope", "el", "el,la"));
                words.Add(new ArticleWord(3, "earth", "la", "el,la"));
                words.Add(new ArticleWord(3, "giraffe", "la", "el,la"));
                break;
        }

        // StartGame takes the first unpicked word of a level in list order, so shuffling varies
        // which word each round shows.
        MathUtils.Shuffle(words);

        // Example: widthCanvas 1000 gives blockSize 200 and fontSize 100, grid spacing 20, and
        // procedural image values 10 and 20.
        blockSize = widthCanvas / 5f; fontSize = Mathf.RoundToInt(blockSize / 2f);
        uiArticleTop.sizeDelta = Vector2.one * blockSize;
        uiArticleTopText.fontSize = fontSize; uiWordTopText.fontSize = fontSize; prefabArticleDragText.fontSize = fontSize;
        uiArticleTop.GetComponent<BoxCollider2D>().size = uiArticleTop.sizeDelta;

        m_gridLayoutGroup.cellSize = uiArticleTop.sizeDelta;
        m_gridLayoutGroup.spacing = (Vector2.one * blockSize) / 10.0f;
        m_proceduralImageGroup.Set(blockSize / 20.0f, blockSize / 10.0f);
        prefabArticle.GetComponent<BoxCollider2D>().size = uiArticleTop.sizeDelta;

        // The board stays invisible and ignores input until StartGame finishes building the first
        // round.
        m_canvasGroupMain.blocksRaycasts = false;
        m_canvasGroupMain.alpha = 0.0f;
        uiArticleTopText.gameObject.SetActive(false);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame());

    }

    void ClearGame()
    {
        m_canvasGroupMain.blocksRaycasts = false;
        m_canvasGroupMain.alpha = 0.0f;
        uiArticleTopText.gameObject.SetActive(false);

        foreach (Transform t in prefabArticle.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        foreach (Transform t in container3D.transform)
        {
            Destroy(t.gameObject);
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Read before currentLevel can change below, so the win check applies to the level just
        // played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // Verifico si gane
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

            // Receives currentLevel after the increment, i.e. the level just reached.
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        // When the last level has been won, no new round is set up.
        if (!ChallengeController.instance.finishChallenge)
        {
            // The first unpicked word of the current level becomes the round's word and is marked
            // so later rounds skip it.
            foreach (ArticleWord aWord in words)
            {
                if (aWord.level == currentLevel + 1)
                {
                    if (!aWord.picked)
                    {
                        current = aWord;
                        aWord.picked = true;
                        break;
                    }
                }
            }

            uiArticleTopText.text = current.correct; uiWordTopText.text = current.phrase;
            // Width is estimated from the character count; for example, a six-letter phrase at
            // fontSize 100 gives 6 × 55 = 330 wide and blockSize tall.
            uiWordTop.sizeDelta = new Vector2(current.phrase.Length * (fontSize * 0.55f), blockSize);

            // The grid places the fresh cards, then is switched off after 0.1 s so it no longer
            // repositions cards while they are dragged.
            m_gridLayoutGroup.enabled = true;
            foreach (string option in current.options)
            {
                GameObject go = Instantiate(prefabArticle, prefabArticle.transform.parent);
                // The lowercased option becomes the card's name, which Evaluate compares with
                // current.correct; the word list stores the articles in lowercase.
                go.name = option.ToLower();
                go.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = option;
                go.SetActive(true);
            }

            string idExperience = current.id;
            // Only the 3D experience uses "planet"; the word's sound is still fetched by
            // current.id.
            if (idExperience == "earth") { idExperience = "planet"; }
            experience = CreateExperience(idExperience, vfs, container3D);

            yield return new WaitForSeconds(0.1f);
            m_gridLayoutGroup.enabled = false;

            m_canvasGroupMain.blocksRaycasts = true;
            m_canvasGroupMain.alpha = 1f;
            ChallengeController.instance.ShowUICanvas();
            // The word's own clip plays only after the instruction message's duration has passed.
            float sound_wait = UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_article_word", soundsVfs);
            yield return new WaitForSeconds(sound_wait);
            sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(current.id));
        }
    }

    public void Evaluate(UniversalTrigger u)
    {
        // Drops that carry no data are ignored.
        if (u.data == null) { return; }
        string id = u.data.go.name;
        // The dragged object's name is compared with the correct article. Any other option counts
        // as wrong and keeps the round open.
        // OnDropCorrect gets the dropped option (u.data.go) and destroys it; the drop zone (u.gameObject),
        // the word's article box, stays for later rounds to drop on.
        if (id == current.correct) { OnDropCorrect(id, u.data.go); }
        else { OnDropWrong(id); }
    }

    public void PlayOptionSound(GameObject go)
    {
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(OptionClip(go.name)));
    }

    /// <summary>
    /// Maps an article card name to its sound id: "el" becomes "the", "la" becomes "the_la", and
    /// any other name passes through unchanged.
    /// </summary>
    static string OptionClip(string id)
    {
        if (id == "el") { id = "the"; }
        else if (id == "la") { id = "the_la"; }
        return id;
    }

    /// <summary>
    /// Only the one known slug sets a card key; otherwise UNAME_AC keeps its previous value, and
    /// the drop handlers skip the card update while it is empty.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Associate_Articles_1:
                UNAME_AC = "UAC_LCEO1";
                break;
        }
    }

    public void OnDropCorrect(string id, GameObject opt)
    {
        // Blocks further drops during feedback; StartGame turns raycasts back on after building
        // the next round.
        m_canvasGroupMain.blocksRaycasts = false;

        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        AnimateExperience(experience);

        // Reveals the correct article in the top box as the answer.
        uiArticleTopText.gameObject.SetActive(true);
        Destroy(opt);
        // PlaySequence returns the sequence length, and the next round starts one second after it;
        // with 3.2 s of clips, StartGame waits 4.2 s.
        float clipLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_success", "EN"),
            soundsVfs.Get<AudioClip>(OptionClip(id)),
            soundsVfs.Get<AudioClip>(current.id),
            ChallengeController.instance.GetAudioClipRandomCongratulation(false)
        });

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(clipLength + 1f));
    }

    /// <summary>
    /// Input stays enabled and the card is not destroyed, so the player can try another option in
    /// the same round.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_wrong", "EN"),
            soundsVfs.Get<AudioClip>(OptionClip(id)),
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }

    // LIN_VIS_Associate_Articles
    public class ArticleWord
    {
        /// <summary>
        /// picked marks a word as used so StartGame never offers it twice.
        /// </summary>
        public int level; public string id;
        public string correct; public string phrase; public string[] options; public bool picked;
        /// <summary>
        /// The display phrase is looked up once at construction, so DataController.instance must
        /// exist when Start fills the list; splitting "el,la" yields the options "el" and "la"
        /// without trimming spaces.
        /// </summary>
        public ArticleWord(int _l, string _i, string _c, string _o)
        { level = _l; id = _i; correct = _c; phrase = DataController.instance.GetTextNameCharacter(_i); options = _o.Split(','); }
    }

    /// <summary>
    /// Start and SetACBySlug both switch on this value, and each handles only this one case.
    /// </summary>
    public enum ActivitySlug { LIN_VIS_Associate_Articles_1 }
}
