/*
 * Runs an alphabetical sorting challenge over three levels of words. Start sets up two asset
 * lookups, fills and shuffles the word list and starts StartGame. For each level, StartGame
 * resizes the prefab templates, spawns one draggable option per chosen word and one numbered drop
 * box per word in alphabetical order of the displayed name. Each option reports its drop through
 * the static instance to OnDropCorrect or OnDropWrong: a correct drop hides and pools the option,
 * and a wrong drop brings the pooled options back and restarts the count. Once every option of a
 * level is placed, StartGame runs again after 3 s to show the level-completed screen and build the
 * next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Sort_Alpha : Challenge
{
    [Header("===== LIN_VIS_Sort_Alpha =====")]
    public int currentLevel = 0;
    /// <summary>
    /// Stays empty, so each SetOptionInCard call guarded by it is skipped.
    /// </summary>
    private string UNAME_AC = "";

    /// <summary>
    /// Set in Awake; Sort_Alpha_Option reaches PlaySound and the drop handlers through it.
    /// </summary>
    public static Challenge_LIN_VIS_Sort_Alpha instance;
    public enum ActivitySlug { LIN_VIS_Sort_Alpha }

    [Space]
    public ActivitySlug slug;
    public GridLayoutGroup m_gridLayoutGroup;
    public GameObject prefabOption;
    public GameObject prefabDropBox;

    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;

    private Level[] challengeLevels;
    private int[] optionsPerLevel;
    private string[] subject;
    private float[] uiSizes;
    private Level level;
    private int currentCount = 0;
    private List<SortWord> words = new List<SortWord>();
    /// <summary>
    /// Options already dropped correctly in the current level, kept inactive so a wrong drop can
    /// show them again.
    /// </summary>
    private List<GameObject> correctsPool = new List<GameObject>();

    private VFS vfs;
    /// <summary>
    /// A separate lookup for sounds: word clips and companion messages come from it, while sprites
    /// come from vfs.
    /// </summary>
    private VFS soundsVfs;
    private float blockSize;
    ProceduralImageGroup m_proceduralImageGroup;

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
        // In the Windows editor the language is forced to ES before any language folder is added.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        complexity = TypeComplexity.Moderate;

        UIViewsController.instance.companionMsg.SetSytaroBanner();

        vfs = new VFS();
        soundsVfs = new VFS();

        // try AB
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
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/prefabs/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Sort_Alpha/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Sort_Alpha:
                challengeLevels = new Level[] { new Level(1, 1), new Level(2, 1), new Level(3, 1) };
                // Parallel per-level arrays: level 1 uses 2 words, the bird message and divisor
                // 3.5, and level 3 uses 6 words, flower and 4.5; a larger divisor gives smaller
                // blocks.
                optionsPerLevel = new int[] { 2, 4, 6 };
                subject = new string[] { "bird", "animal", "flower" };
                uiSizes = new float[] { 3.5f, 4f, 4.5f };

                //Level 1
                words.Add(new SortWord(1, "hummingbird"));
                words.Add(new SortWord(1, "penguin"));
                words.Add(new SortWord(1, "chicken"));
                words.Add(new SortWord(1, "cardinal"));
                words.Add(new SortWord(1, "flamingo"));
                words.Add(new SortWord(1, "toucan"));
                words.Add(new SortWord(1, "ostrich"));
                words.Add(new SortWord(1, "parakeets"));
                words.Add(new SortWord(1, "duck"));
                words.Add(new SortWord(1, "hawk"));
                //Level 2
                words.Add(new SortWord(2, "alpaca"));
                words.Add(new SortWord(2, "anaconda"));
                words.Add(new SortWord(2, "iguana"));
                words.Add(new SortWord(2, "jaguar"));
                words.Add(new SortWord(2, "llama"));
                words.Add(new SortWord(2, "cougar"));
                words.Add(new SortWord(2, "fox"));
                words.Add(new SortWord(2, "armadillo"));
                words.Add(new SortWord(2, "marmoset"));
                words.Add(new SortWord(2, "bear"));
                words.Add(new SortWord(2, "rabbit"));
                //Level 3
                words.Add(new SortWord(3, "cocoa"));
                words.Add(new SortWord(3, "corn"));
                words.Add(new SortWord(3, "chili"));
                words.Add(new SortWord(3, "cactus"));
                words.Add(new SortWord(3, "sunflower"));
                words.Add(new SortWord(3, "rose"));
                words.Add(new SortWord(3, "orchid"));
                words.Add(new SortWord(3, "dahlia"));
                words.Add(new SortWord(3, "daisy"));
                words.Add(new SortWord(3, "tulips"));
                words.Add(new SortWord(3, "lavender"));
            break;
        }        

        // StartGame takes a level's words in list order, so shuffling here gives each run a
        // different subset.
        MathUtils.Shuffle(words);

        SetUI();

        // The board stays hidden and locked until StartGame has built the level and shown the
        // instruction.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame(0.5f));
    }

    //rows/columns, and force square size
    void SetUI(float size = 4.5f) {
        // Every size derives from blockSize: widthCanvas 900 with size 4.5 gives 200, so the font
        // is 100, drop cells are 200 by 100 with spacing about 66.7, and option cells are 140. The
        // prefabs themselves are resized, so the copies made in StartGame inherit these sizes.
        blockSize = widthCanvas / size;

        int fontSize = Mathf.RoundToInt(blockSize / 2);

        //DROPBOX
        prefabDropBox.transform.parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(blockSize, blockSize / 2f);
        prefabDropBox.transform.parent.GetComponent<GridLayoutGroup>().spacing = Vector2.one * blockSize / 3f;
        prefabDropBox.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;
        prefabDropBox.transform.GetChild(1).GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize / 2f;
        //DROP AREA
        prefabDropBox.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * blockSize * 0.7f;
        prefabDropBox.GetComponent<GridLayoutGroup>().spacing = Vector2.one * blockSize / 10f;
        prefabDropBox.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 0.9f, blockSize / 2f);
        prefabDropBox.GetComponent<BoxCollider2D>().offset = new Vector2(blockSize / 3, 0);

        //OPTIONS
        prefabOption.transform.parent.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * blockSize * 0.7f;
        prefabOption.transform.parent.GetComponent<GridLayoutGroup>().spacing = new Vector2(blockSize / 5f, blockSize / 2f);
        prefabOption.GetComponent<BoxCollider2D>().size = prefabOption.transform.parent.GetComponent<GridLayoutGroup>().cellSize * 0.8f;
        // fontSize / 4 is integer division before rounding, so a font of 90 gives 22, not 23.
        prefabOption.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(fontSize / 4);
        prefabOption.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -blockSize / 20);

        m_proceduralImageGroup.Set(
            blockSize / 20,
            blockSize / 10);
    }

    private void ClearGame() {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;
        foreach (Transform child in prefabOption.transform.parent)
        {
            // Only active children are destroyed, so an inactive template in the same parent
            // survives to be copied again.
            if (child.gameObject.activeInHierarchy) Destroy(child.gameObject);
        }

        foreach (Transform child in prefabDropBox.transform.parent)
        {
            if (child.gameObject.activeInHierarchy) Destroy(child.gameObject);
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f){

        // Read before the delay and before currentLevel may advance below, so the win check
        // applies to the level just played.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // On the first call no level has been won yet, so this is skipped and level 0 is built.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // Setting finishChallenge here stops the build below, but the completed screen is
            // still shown for the final level.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }
            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted (currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds (timeShowLevelCompleted);
            FinishLevelCompleted (GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            SetUI(uiSizes[currentLevel]);
            m_gridLayoutGroup.enabled = true;

            List<SortWord> wordsLevel = new List<SortWord>();
            List<string> wordsIds = new List<string>();
            // Takes the words whose one-based level matches, then spawns options in shuffled order
            // until the level's count is reached, e.g. 4 of the 11 level-2 words.
            foreach (var w in words)
            {
                if (w.level == currentLevel + 1)
                {
                    wordsLevel.Add(w);
                }
            }

            foreach (var w in wordsLevel)
            {
                var go = Instantiate(prefabOption, prefabOption.transform.parent);
                go.name = w.id;
                go.SetActive(true);

                // Joining the displayed name and the id with '|' lets the sort below order by name
                // while keeping the id; a name that contains '|' would split wrongly.
                wordsIds.Add(w.GetWord() + "|" + w.id);

                go.GetComponent<Sort_Alpha_Option>().Set(w, vfs.Get<Sprite>(w.id + "_1"));

                if (wordsIds.Count >= optionsPerLevel[currentLevel])
                {
                    break;
                }
            }

            //GRID COLUMNS
            int columnsG = 3;
            if (wordsIds.Count == 4) {
                columnsG = 2;
            }
            prefabOption.transform.parent.GetComponent<GridLayoutGroup>().constraintCount = columnsG;

            //GENERATE DROPBOX
            int cont = 1;

            // Uses the default string comparer: if the names read Alpaca and Llama, box 1 is named
            // alpaca and box 2 llama. Sort_Alpha_Option compares the box name with its word id to
            // judge a drop.
            wordsIds.Sort();

            foreach (var w in wordsIds)
            {
                string[] split = w.Split('|');

                var go = Instantiate(prefabDropBox, prefabDropBox.transform.parent);
                go.name = split[1];
                go.transform.GetChild(0).GetComponent<Text>().text = cont.ToString();
                go.SetActive(true);
                cont++;
            }

            // The grid is on for 0.1 s to lay out the options and then turned off, so dragging can
            // move them freely.
            yield return new WaitForSeconds(0.1f);
            m_gridLayoutGroup.enabled = false;

            m_canvasGroupMain.alpha = 1f;

            ChallengeController.instance.ShowUICanvas();

            // Input opens only after the duration returned for the instruction message has passed.
            float delay = UIViewsController.instance.companionMsg.ShowMessageByID("companion_sort_" + subject[currentLevel] + "_names", soundsVfs, false);
            yield return new WaitForSeconds(delay);
            m_canvasGroupMain.interactable = true;
        }
    }
    
    /// <summary>
    /// On pick the option
    /// </summary>
    /// <param name="id"></param>
    public void PlaySound(string id) {
        // Only the id "corn" is looked up with the "_cl" suffix; when no clip is found, nothing
        // plays.
        if (id == "corn")
        {
            id += "_cl";
        }

        AudioClip word = soundsVfs.Get<AudioClip>(id);
        if (word != null)
        {
            sounds[1].clip = word;
            sounds[1].Play();
        }
    }

    private void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Sort_Alpha:
                UNAME_AC = "";
                break;
        }
    }

    public void OnDropCorrect(GameObject correct, string id)
    {
        m_canvasGroupMain.interactable = false;

        // SetACBySlug only ever sets an empty name for the one slug, so the option record is
        // skipped.
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(
                sounds[0],
                new AudioClip[] {
                    GetAudioClip("Touch/card_success", "EN"),
                    ChallengeController.instance.GetAudioClipRandomCongratulation() },
                0.1f);

        // Hidden, not destroyed, so a later wrong drop in the same level can show it again.
        correct.SetActive(false);
        correctsPool.Add(correct);

        currentCount++;

        // When the count reaches the level's option count, the pooled options are destroyed, and
        // the next StartGame waits 3 s before its win check.
        if (currentCount == optionsPerLevel[currentLevel])
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            currentCount = 0;
            foreach (var c in correctsPool) {
                Destroy(c);
            }
            correctsPool = new List<GameObject>();
            StartCoroutine(StartGame(3));
        }
    }

    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[] {
                GetAudioClip ("Touch/card_wrong", "EN"),
                ChallengeController.instance.GetAudioClipTryAgain()}, 
            0.1f);

        // A wrong drop resets the whole level: each filled box image is cleared, the hidden
        // correct options come back, and the count returns to zero.
        foreach (Transform child in prefabDropBox.transform.parent)
        {
            if (child.gameObject.activeInHierarchy) {
                child.GetChild(1).GetChild(0).GetComponent<Image>().sprite = null;
            }
        }

        m_gridLayoutGroup.enabled = true;

        foreach (Transform child in prefabOption.transform.parent)
        {
            // Random.Range(0, 100) gives 0 to 99, so each option moves to the end with a 49 in 100
            // chance, which reshuffles the grid order.
            if (Random.Range(0, 100) > 50)
            {
                child.SetAsLastSibling();
            }
        }

        // The re-enabled grid needs a moment to place the reordered options before their positions
        // are taken and the grid is turned off.
        Invoke("DisableGridLayoutOptions", 0.1f);

        foreach (var corrects in correctsPool)
        {
            corrects.SetActive(true);
        }

        correctsPool = new List<GameObject>();
        currentCount = 0;
    }

    void DisableGridLayoutOptions() {
        foreach (Transform child in prefabOption.transform.parent)
        {
            // Runs on each option after the grid has placed it, before the grid is turned off.
            child.GetComponent<UniversalDragNDrop>().SetInitialPosition();
        }
        m_gridLayoutGroup.enabled = false;
    }
}

[System.Serializable]
public class SortWord
{
    public int level;
    public string id;

    public SortWord(int l, string i)
    {
        level = l;
        id = i;
    }

    public string GetWord()
    {
        // The displayed name for the id; the sort order follows this name, not the id.
        return DataController.instance.GetTextNameCharacter(id);
    }
}
