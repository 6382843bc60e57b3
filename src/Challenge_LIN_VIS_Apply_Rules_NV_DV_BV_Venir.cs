/*
 * Runs a matching game in which the player drags a line from each word card to the card holding
 * its definition. Start builds the asset lookups, the level list and the word pool, scales the
 * layout to the canvas, and launches StartGame. StartGame clears the board, advances the level
 * when the current one reports a win, and spawns three word and definition cards from hidden
 * templates. LineDraw and LineDetect write the drag state into the static instance:
 * currentDrawingId, inCorrectTransform, movingLine and currentLineDetect. Validate reads that
 * state on release. After three correct matches, ShowBeto shows a summary and calls StartGame
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

/// <summary>
/// Challenge LIN_VIS_Apply_Rules_NV_DV_BV_Venir.
/// </summary>
[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir : Challenge
{
	#region Fields

	/// <summary>
	/// Zero-based index into challengeLevels and betoMsg; the words it selects are those whose
	/// PairWord.level equals currentLevel + 1.
	/// </summary>
	[Header("===== LIN_VIS_Apply_Rules_NV_DV_BV_Venir =====")]
	public int currentLevel;
	/// <summary>
	/// Set in Awake and read by LineDraw and LineDetect in their own Awake, so this component must
	/// be awake before the cards are.
	/// </summary>
	public static Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir instance;

	public ActivitySlug slug;

    private Level[] challengeLevels;
    private Level level;

    private VFS vfs;
    private VFS soundsVfs;

    /// <summary>
    /// Layout unit for every scaled element: one quarter of the canvas width.
    /// </summary>
    private float blockSize;

    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    public GameObject mainContainer;
    public GameObject betoContainer;
    public GameObject betoContainer3D;

    public GameObject prefabL;
    public GameObject prefabR;
    /// <summary>
    /// Name (PairWord.value) of the word card being dragged; empty while no drag is pending.
    /// </summary>
    public string currentDrawingId;
    /// <summary>
    /// Definition card under the pointer whose name equals currentDrawingId, or null; Validate
    /// treats non-null as a correct drop.
    /// </summary>
    public Transform inCorrectTransform;
    public bool movingLine;

    /// <summary>
    /// Last definition card entered during a drag; OnDropCorrect and OnDropWrong colour it.
    /// </summary>
    public LineDetect currentLineDetect;

    public Camera rawCam;
    public RawImage rawImg;

    public Text uiBetoText;

    GameObject obj3d;
    #endregion

    #region Methods

    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    void Start()
    {
        // Language is forced before any path below is built, because the paths embed
        // DataController.lang.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        UIViewsController.instance.companionMsg.SetBetoBanner();

        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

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
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Rules_NV_DV_BV_Venir/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        m_audioPlayer.SetVFS(soundsVfs);

        // Runs before widthCanvas is read for blockSize and the procedural images.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Apply_Rules_NV_DV_BV_Venir:
                {
                    // Two levels, so currentLevel takes the values 0 and 1 during play and reaches
                    // 2 only when the challenge finishes.
                    challengeLevels = new Level[] {
						new Level(1,1),
						new Level(2,1),
					};

                    // Six words per level, of which StartGame uses only the first three after
                    // shuffling. Each round therefore shows a random three of the six.
                    words = new List<PairWord>() {
                        new PairWord(1,"invention"),
                        new PairWord(1,"invisible"),
                        new PairWord(1,"warning"),
                        new PairWord(1,"adversary"),
                        new PairWord(1,"talk"),
                        new PairWord(1,"winter"),
                        new PairWord(2,"obvious"),
                        new PairWord(2,"agreement"),
                        new PairWord(2,"subvalorate"),
                        new PairWord(2,"prevent"),
                        new PairWord(2,"to_intervene"),
                        new PairWord(2,"grant")
                    };

                    MathUtils.Shuffle(words);
                }
                break;
        }
        // For example, a canvas width of 1080 gives a blockSize of 270.
        blockSize = widthCanvas / 4f;

        foreach (ChallengeRect rt in rects)
        {
            rt.Scale(blockSize, false, 0.8f);
        }

        foreach (ChallengeText ct in texts)
        {
            ct.Scale(blockSize);
        }

        foreach (ChallengeVerticalLayoutGroup vert in verticalLayouts)
        {
            vert.Scale(blockSize);
        }

        foreach (ChallengeHorizontalLayoutGroup hor in horizontalLayouts)
        {
            hor.Scale(blockSize);
        }

        foreach (ChallengeGridLayoutGroup gridgr in gridGridLayouts)
        {
            gridgr.Scale(blockSize);
        }

        m_proceduralImageGroup.Set(widthCanvas);

        // Stays hidden and locked until StartGame has spawned the cards and the instruction
        // message has finished.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;
        betoContainer.SetActive(false);

        obj3d = Instantiate(vfs.Get<GameObject>("cx_cal40_beto"), betoContainer3D.transform);
        GameObjectProps.Layers.SetLayerAllChildren(obj3d, 14);

        UIViewsController.instance.DisplayRenderTexture(rawCam, rawImg);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame());
    }

    /// <summary>
    /// Resets the board. Only active children are destroyed, so the inactive prefabL and prefabR
    /// templates under the same parents survive. Destroy is deferred to the end of the frame, so
    /// removing children while iterating is fine.
    /// </summary>
    void ClearGame()
    {
        mainContainer.SetActive(true);

        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;
        betoContainer.SetActive(false);

        foreach (GameObject go in tempLines)
        {
            Destroy(go);
        }

        foreach (Transform t in prefabL.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        foreach (Transform t in prefabR.transform.parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                Destroy(t.gameObject);
            }
        }

        currentDrawingId = "";
        inCorrectTransform = null;
    }

	/// <summary>
	/// The local level is read before the delay, so a later currentLevel++ does not change which
	/// Level was checked for a win.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
    {   
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // When the level reports a win, the player moves on. Once currentLevel passes the last
        // index, finishChallenge is set and the card setup below is skipped.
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
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {

            mainContainer.SetActive(true);

            // Takes the first three words of level currentLevel + 1 in shuffled order. For
            // example, with currentLevel 0, level-1 words are taken until three are found.
            wordsInGame = new List<PairWord>();

            for (int i = 0; i < words.Count; i++)
            {
                if (words[i].level == currentLevel + 1 && wordsInGame.Count < 3)
                {
                    wordsInGame.Add(words[i]);
                }
            }


            foreach (PairWord w in wordsInGame)
            {
                GameObject left = Instantiate(prefabL, prefabL.transform.parent);
                left.name = w.value;
                left.transform.GetChild(0).GetComponent<Text>().text = w.GetValue();
                left.SetActive(true);

                GameObject right = Instantiate(prefabR, prefabR.transform.parent);
                right.name = w.value;
                right.transform.GetChild(0).GetComponent<Text>().text = w.GetDesc();
                right.SetActive(true);
            }

            // Moves a random child to the end nine times per column. The integer Random.Range
            // upper bound is exclusive, so the index runs from 0 to childCount - 2.
            for (int i = 0; i < 9; i++)
            {
                prefabL.transform.parent.GetChild(Random.Range(0, prefabL.transform.parent.childCount - 1)).SetAsLastSibling();
                prefabR.transform.parent.GetChild(Random.Range(0, prefabR.transform.parent.childCount - 1)).SetAsLastSibling();
            }

            m_canvasGroupMain.alpha = 1f;
            ChallengeController.instance.ShowUICanvas();

            // The returned message duration delays interactivity until the instruction has played.
            float t = UIViewsController.instance.companionMsg.ShowMessageByID("companion_join_definitions", soundsVfs, false);

            yield return new WaitForSeconds(t);

            m_canvasGroupMain.interactable = true;
        }
    }

    /// <summary>
    /// Called by LineDraw on pointer release. It returns true only when a drag is pending and the
    /// pointer last entered the matching definition card. A wrong drop plays feedback but leaves
    /// currentDrawingId set. A call with no pending drag returns false with no feedback.
    /// </summary>
    public bool Validate()
    {
        if (currentDrawingId != "")
        {

            if (inCorrectTransform != null)
            {
                OnDropCorrect(currentDrawingId);
                currentDrawingId = "";
                return true;
            }
            else
            {
                OnDropWrong(currentDrawingId);
                return false;
            }

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Plays a named clip from soundsVfs on sounds[1], apart from the feedback sequences, which use
    /// sounds[0].
    /// </summary>
    public void PlaySound(string clipName)
    {
        m_audioPlayer.PlaySequence(sounds[1], new[] { soundsVfs.Get<AudioClip>(clipName) });
    }

    private string UNAME_AC = "";

    /// <summary>
    /// Sets UNAME_AC from slug; OnDropCorrect and OnDropWrong call SetOptionInCard only when the
    /// value is non-empty.
    /// </summary>
    private void SetACBySlug()
    {
        // Set ability center unique name
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Apply_Rules_NV_DV_BV_Venir:
                {
                    UNAME_AC = "";
                }
                break;
        }
    }

    List<PairWord> words = new List<PairWord>();
    List<PairWord> wordsInGame = new List<PairWord>();

    /// <summary>
    /// One message key per level, indexed by currentLevel, which has not yet been incremented when
    /// ShowBeto reads it.
    /// </summary>
    string[] betoMsg = { "companion_good_remember_NVDV", "companion_good_remember_BVV" };

    /// <summary>
    /// Permanent line copies made by LineDraw on correct drops; ClearGame destroys them.
    /// </summary>
    public List<GameObject> tempLines = new List<GameObject>();

    /// <summary>
    /// Correct matches in the current round; three equals the size of wordsInGame.
    /// </summary>
    int internalCount;

    public void OnDropCorrect(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(sounds[0], new[] { GetAudioClip("Touch/card_success") });

        internalCount++;
        currentLineDetect.Complete();
        // On the third match, input is locked, the level bar advances and the summary coroutine
        // takes over.
        if (internalCount == 3)
        {
            internalCount = 0;
            m_canvasGroupMain.interactable = false;
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(ShowBeto());
        }
    }

    /// <summary>
    /// Waits two seconds, hides the board, and shows the companion with a sentence listing the
    /// round's words. The matching audio sets the wait time before StartGame runs again.
    /// </summary>
    IEnumerator ShowBeto()
    {

        yield return new WaitForSeconds(2);

        UIViewsController.instance.companionMsg.HideMessageNow();
        mainContainer.SetActive(false);
        betoContainer.SetActive(true);

        string s = DataController.instance.GetTextActivities(betoMsg[currentLevel]) + " ";

        foreach (PairWord p in wordsInGame)
        {
            s += p.GetValue().ToLower() + ", ";
        }

        // For "Msg a, b, c, ", Remove(len-2, 1) drops the last comma, giving "Msg a, b, c " and
        // then "Msg a, b, c" after Trim; the period follows.
        s = s.Remove(s.Length - 2, 1).Trim();
        s += ".";

        // Indexes wordsInGame[0..2] directly, so it needs exactly three words in play. The
        // returned length sets the wait below.
        float clip = m_audioPlayer.PlaySequence(
        sounds[0],
        new[] {
            soundsVfs.Get<AudioClip>(betoMsg[currentLevel]),
            soundsVfs.Get<AudioClip>(wordsInGame[0].value),
            soundsVfs.Get<AudioClip>(wordsInGame[1].value),
            soundsVfs.Get<AudioClip>(wordsInGame[2].value)
        });

        uiBetoText.text = s;

        yield return new WaitForSeconds(clip + 1.0f);
        // A one-second delay; StartGame then checks the level for a win before spawning the next
        // round.
        StartCoroutine(StartGame(1));
    }

    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        currentLineDetect.Error();

        // Failure sound, then the dragged word's own clip (id is its value key), then the
        // try-again clip.
        m_audioPlayer.PlaySequence(sounds[0], new[] 
        {
            GetAudioClip("Touch/card_wrong"),
            soundsVfs.Get<AudioClip>(id), 
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }
    #endregion

    #region Class
    /// <summary>
    /// One vocabulary item: level is the 1-based level it belongs to, and value is the key for its
    /// display name, its definition text (value + "_desc"), its audio clips and the card GameObject
    /// names that matching compares.
    /// </summary>
    public class PairWord
    {

        public int level;
        public string value;

        public PairWord(int level, string value)
        {
            this.level = level;
            this.value = value;
        }

        /// <summary>
        /// Localized name with its first letter uppercased, shown on the word card.
        /// </summary>
        public string GetValue()
        {
            return StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(value));
        }

        /// <summary>
        /// Localized definition text, shown on the definition card.
        /// </summary>
        public string GetDesc()
        {
            return DataController.instance.GetTextActivities(value+"_desc");
        }
    }

    public enum ActivitySlug
    {
        LIN_VIS_Apply_Rules_NV_DV_BV_Venir = 0
    }

    #endregion
}
