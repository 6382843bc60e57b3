/*
 * Runs a reading activity in which an object card is shown and the child taps which of two written
 * words names it. Start sets up asset lookup locations, fills the word bank for the slug, sizes
 * the UI from the canvas width and starts StartGame. StartGame advances levels when the current
 * one is won and otherwise calls CreateOption, which fills the card and the option buttons.
 * OnPressButton routes a tap to OnDropCorrect or OnDropWrong. After a correct answer,
 * OnDropCorrect calls StartGame again. After a wrong answer, OnDropWrong calls CreateOption with
 * the same word after the feedback audio.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_KIN_Read_Understand_Select_1 : Challenge
{

    /// <summary>
    /// A quiz entry: the correct id plus its distractors. They are merged into one shuffled options
    /// array, so the correct word's button position varies.
    /// </summary>
    public class WordObject
    {
        public int level;
        public string id;
        public string[] options;
        /// <summary>
        /// Set when the entry is chosen as a question, so later rounds at the same level skip it.
        /// </summary>
        public bool picked;
        public WordObject(int l, string i, string[] opts)
        {
            level = l;
            id = i;
            var optL = new List<string>();
            optL.Add(i);
            foreach (var o in opts) optL.Add(o);
            options = optL.ToArray();
            MathUtils.Shuffle(options);
            picked = false;
        }
    }

    List<WordObject> words = new List<WordObject>();
    /// <summary>
    /// Achievement card slug, filled by SetACBySlug before each answer is recorded. While it stays
    /// empty, no answer is recorded on the card.
    /// </summary>
    private string UNAME_AC = "";
    [HeaderAttribute("Challenge_LIN_KIN_Read_Understand_Select_1")]
    public int currentLevel = 0;

    public static Challenge_LIN_KIN_Read_Understand_Select_1 instance;
    private WordObject current;

    public enum ActivitySlug
    {
        LIN_KIN_Read_Understand_Select_1,
    }

    public ActivitySlug slug;
    private AudioPlayer m_audioPlayer;
    private ProceduralImageGroup m_proceduralImageGroup;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    /// <summary>
    /// vfs resolves images such as object cards, and soundsVfs resolves instruction and word-name
    /// audio. Each gets its own set of search locations.
    /// </summary>
    private VFS vfs, soundsVfs;

    public Image uiImageCard;
    public Transform prefabOption;
    public GameObject checkMark;
    public Color32 completedColor;

    float blockSize;
    int fontSize;
    CanvasGroup m_cgOptions;

    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
        m_cgOptions = prefabOption.parent.GetComponent<CanvasGroup>();
    }

    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, lookups go through bundles under language-specific
        // folders. Otherwise they point at local AssetBundle folders for this challenge.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/prefabs/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Read_Understand_Select_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        checkMark.SetActive(false);

        switch (slug)
        {
            case ActivitySlug.LIN_KIN_Read_Understand_Select_1:
                challengeLevels = new NorriRex.Level[3]
                {
                new NorriRex.Level(1, 2),
                new NorriRex.Level(2, 3),
                new NorriRex.Level(3, 3)
                };

                // Each entry has exactly one distractor, so every question shows two buttons.
                words.Add(new WordObject(1, "mom", new string[1] { "map" }));
                words.Add(new WordObject(1, "sun", new string[1] { "salt" }));
                words.Add(new WordObject(1, "monkey", new string[1] { "hand" }));
                words.Add(new WordObject(1, "nest", new string[1] { "boy" }));
                words.Add(new WordObject(1, "car", new string[1] { "classroom" }));
                words.Add(new WordObject(1, "table", new string[1] { "dough" }));
                words.Add(new WordObject(1, "bear", new string[1] { "donkey_f" }));
                words.Add(new WordObject(1, "shovel", new string[1] { "wood_stick" }));

                words.Add(new WordObject(2, "banana", new string[1] { "ironer" }));
                words.Add(new WordObject(2, "rabbit", new string[1] { "conch_2" }));
                words.Add(new WordObject(2, "sheep", new string[1] { "bee" }));
                words.Add(new WordObject(2, "coin", new string[1] { "mountain" }));
                words.Add(new WordObject(2, "tomato", new string[1] { "towel" }));
                words.Add(new WordObject(2, "paint", new string[1] { "penguin" }));
                words.Add(new WordObject(2, "ball_pelota", new string[1] { "fuzzy" }));
                words.Add(new WordObject(2, "shirt", new string[1] { "chicken_cl" }));

                words.Add(new WordObject(3, "shoe", new string[1] { "carrot" }));
                words.Add(new WordObject(3, "giraffe", new string[1] { "rider" }));
                words.Add(new WordObject(3, "island", new string[1] { "islander" }));
                words.Add(new WordObject(3, "fox", new string[1] { "thrush" }));
                words.Add(new WordObject(3, "fiddle", new string[1] { "violet" }));
                words.Add(new WordObject(3, "egg", new string[1] { "bone" }));
                words.Add(new WordObject(3, "star", new string[1] { "stadium" }));
                words.Add(new WordObject(3, "ghost", new string[1] { "fantasy" }));
                break;
        }

        // All sizes derive from a quarter of the canvas width. For example, a width of 1200 gives
        // blockSize 300, font size 100, option buttons 600 by 180, spacing 30, and a 600 by 600
        // card.
        blockSize = widthCanvas / 4;
        //Scale prefab option
        fontSize = Mathf.RoundToInt(blockSize / 3.0f);
        prefabOption.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 2f, blockSize * 0.6f);
        prefabOption.GetChild(1).GetComponent<Text>().fontSize = fontSize;
        prefabOption.parent.GetComponent<VerticalLayoutGroup>().spacing = blockSize / 10;
        uiImageCard.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 2f, blockSize * 2f);
        m_proceduralImageGroup.Set(blockSize / 30, blockSize / 10);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Only active children of the options container are destroyed, so an inactive template among
    /// them survives and can be cloned again.
    /// </summary>
    void ClearGame()
    {
        checkMark.SetActive(false);
        foreach (Transform t in prefabOption.parent)
        {
            if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// The level is read before the delay and checked after it, so a correct answer counted during
    /// the feedback can complete the level here.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // Past the last level, the challenge is flagged as finished, so no new question is
            // created below.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;

            }
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            CreateOption();
        }
    }

    /// <summary>
    /// Shuffling words before the scan makes the first unpicked word of the current level a random
    /// choice.
    /// </summary>
    IEnumerator CreateOptionCR(float time, WordObject restore)
    {
        yield return new WaitForSeconds(time);
        ClearGame();

        MathUtils.Shuffle(words);
        // With restore set, the same word is asked again and no new word is picked.
        if (restore != null)
            current = restore;
        foreach (WordObject w in words)
        {
            if (restore == null && !w.picked && w.level == currentLevel + 1)
            {
                w.picked = true;
                current = w;
                break;
            }
        }

        uiImageCard.sprite = GetExperienceCard(current.id, vfs);
        foreach (string id in current.options)
        {

            // Each clone is named with its word id. OnPressButton and the feedback loops compare
            // against this name.
            Transform option = Instantiate(prefabOption, prefabOption.parent);
            option.GetChild(1).GetComponent<Text>().text = DataController.instance.GetTextNameCharacter(id);
            // Child 0 stays hidden until the option is answered correctly.
            option.GetChild(0).gameObject.SetActive(false);
            option.name = id;
            option.gameObject.SetActive(true);
        }
        m_cgOptions.interactable = true;
        // Clearing picked on the repeated word returns it to the pool, so it can be drawn again in
        // a later round of the level.
        if (restore != null)
            foreach (WordObject w in words)
                if (w == restore)
                {
                    w.picked = false;
                    break;
                }
        PlayInstruction();
    }

    /// <summary>
    /// The time until which the current instruction message is still playing. PlayInstruction does
    /// nothing before then, so instructions don't overlap.
    /// </summary>
    float timeInstruction = 0f;
    void CreateOption(float time = 0f, WordObject restore = null)
    {
        StartCoroutine(CreateOptionCR(time, restore));
    }

    public void PlayInstruction()
    {
        if (timeInstruction > Time.time)
            return;

        // The value returned by ShowMessageByID is added to Time.time to give the moment the
        // instruction may be shown again.
        timeInstruction = UIViewsController.instance.companionMsg.ShowMessageByID("companion_select_word_that_corresponds_this_object", soundsVfs);
        timeInstruction += Time.time;
    }

    private void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_KIN_Read_Understand_Select_1:
                UNAME_AC = "UAC_REUSE1";
                break;
        }
    }

    /// <summary>
    /// Input is blocked as soon as a button is pressed. It is re-enabled only when CreateOptionCR
    /// builds the next set of options.
    /// </summary>
    public void OnPressButton(Transform btn)
    {
        m_cgOptions.interactable = false;
        if (btn.name == current.id)
            OnDropCorrect(btn.name);
        else
            OnDropWrong(btn.name);
    }

    public void OnDropCorrect(string id)
    {
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        checkMark.SetActive(true);
        // The chosen option is highlighted and shows child 0, while every other active option is
        // destroyed.
        foreach (Transform t in prefabOption.parent)
        {
            if (t.name == id)
            {
                t.GetChild(1).GetComponent<Text>().color = Color.white;
                t.GetChild(0).gameObject.SetActive(true);
            }
            else if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }

        // Plays the success sound, the word's own name clip and a random congratulation in
        // sequence. The returned total length sets how long to wait before the next round.
        float wait = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[3] { GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipRandomCongratulation(false) });

        UIViewsController.instance.companionMsg.HideMessageNow();

        // The bar is increased before StartGame runs, whose CheckIfWin call decides whether this
        // answer completes the level.
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(wait + 1));
    }

    public void OnDropWrong(string id)
    {
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        foreach (Transform t in prefabOption.parent)
        {
            if (t.name == id)
            {
                // Child 2 of the pressed option is shown as the wrong-answer mark. The options
                // stay on screen until CreateOptionCR clears them.
                t.GetChild(2).gameObject.SetActive(true);
                break;
            }
        }

        float wait = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[3] { GetAudioClip("Touch/card_wrong"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipTryAgain() });
        // Passing current as restore rebuilds the same question half a second after the feedback
        // audio ends.
        CreateOption(wait + 0.5f, current);
    }

}
