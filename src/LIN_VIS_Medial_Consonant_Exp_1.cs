/*
 * Runs a kite-choosing word game. Start loads the asset bundles, builds one lookup for prefabs and
 * textures and one for sounds, spawns the companion, then starts the first round through
 * StartGame. Each round clears the old kites and picks one unused target word plus unused filler
 * words. It spawns one hidden kite per word, plays the instructions, reveals the kites one by one
 * with their word audio, then makes them touchable. The public handlers OnTouchCorrect and
 * OnTouchWrong react to touches, and a correct one leads through CorrectOptionSequence back to
 * StartGame. Rounds move to the next level when level.CheckIfWin holds, and the challenge finishes
 * after the last of the three levels.
 */
using NorriRex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LIN_VIS_Medial_Consonant_Exp_1 : Challenge
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened component.
    /// </summary>
    public static LIN_VIS_Medial_Consonant_Exp_1 instance;
    /// <summary>
    /// Hidden in Awake and shown by HideLoader once loading ends, before the error check, so it
    /// also appears when loading fails.
    /// </summary>
    public GameObject enviroment;

    /// <summary>
    /// Awake overwrites this with 20. It scales both the horizontal spread and the lift of spawned
    /// kites.
    /// </summary>
    [HideInInspector]
    public int scaleFactor = 1;

    public Transform gusContainer;
    private Companion_Gus m_companionGus;
    /// <summary>
    /// AddCompanionLook attaches a look component to this object and expects a CompanionEyes
    /// component on it.
    /// </summary>
    public GameObject companionObj;
    /// <summary>
    /// Anchor for kite spawn positions; it is also handed to each kite in Set.
    /// </summary>
    public Transform companionHand;

    private GameObject kitePrefab;
    public Text uiText;
    /// <summary>
    /// Reassigned every round to the kite whose word is currentWord; CorrectOptionSequence flies
    /// it.
    /// </summary>
    private LIN_VIS_Kite correctKite;

    /// <summary>
    /// Target words; each is marked picked once chosen, so a target is not repeated across rounds.
    /// </summary>
    private List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Distractor words; every filler shown in a round is marked picked, so fillers are not reused
    /// either.
    /// </summary>
    private List<SylWord> fillWords = new List<SylWord>();
    /// <summary>
    /// Static so DestroyElementsKites can reach the kites without an instance; ClearGame replaces
    /// the list each round.
    /// </summary>
    public static List<LIN_VIS_Kite> kitesInGame = new List<LIN_VIS_Kite>();
    private SylWord currentWord;
    /// <summary>
    /// Used as the y of the random offset and, times scaleFactor, as extra lift: 0.35 + 0.35*20 =
    /// 7.35 above the hand. CorrectOptionSequence also flies the correct kite to twice this.
    /// </summary>
    private float kitesInitalHeight = 0.35f;
    private SyllableController m_syllableController;

    Level[] challengeLevels;
    /// <summary>
    /// Indexed in step with challengeLevels by currentLevel: the levels show 3, 4 and 5 kites,
    /// which is one target plus 2, 3 and 4 fillers.
    /// </summary>
    private int[] optionsLevels;
    private Level level;
    /// <summary>
    /// Set to "M" in Start; OnTouchCorrect highlights it in the shown word.
    /// </summary>
    private string objectiveLetter;

    private VFS vfs;
    private VFS soundsVfs;

    [HideInInspector]
    public VisualLoaderExperience visualLoader;

    public static bool created = false;


    /// <summary>
    /// Only advanced when level.CheckIfWin is true at the start of a round.
    /// </summary>
    private int currentLevel;

    private CharacterLook look;
    CharacterLook lookComp;

    public UIController uicontroller;

    /// <summary>
    /// Keeps the scene hidden until the assets are loaded.
    /// </summary>
    private void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        scaleFactor = 20;
        enviroment.SetActive(false);

    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);


        AsyncAssetLoader m_assetLoader = gameObject.GetComponent<AsyncAssetLoader>();
        if (!m_assetLoader)
        {
            m_assetLoader = gameObject.AddComponent<AsyncAssetLoader>();
        }

        m_assetLoader.assetBundlesToLoad.Add("sounds/companion/congratulations/*");
        m_assetLoader.assetBundlesToLoad.Add("sounds/companion/alphabet_phonetics/*");

        m_assetLoader.assetBundlesToLoad.Add("ar/lin_vis_medial_consonant_exp_1/*");
        m_assetLoader.assetBundlesToLoad.Add("ar/lin_vis_medial_consonant_exp_1/common");

        // Each word's id builds its bundle paths, its kite texture key (id + "_1") and its audio
        // key. Adding a word here therefore needs matching name and card bundles.
        words.Add(new SylWord(0, "ant", true, 0));
        words.Add(new SylWord(0, "shrimp", true, 0));
        words.Add(new SylWord(0, "bed", true, 0));
        words.Add(new SylWord(0, "magnet", true, 0));
        words.Add(new SylWord(0, "tomato", true, 0));
        words.Add(new SylWord(0, "trumpet", true, 0));
        words.Add(new SylWord(0, "bamboo", true, 0));

        fillWords.Add(new SylWord(0, "airplane", true, 0));
        fillWords.Add(new SylWord(0, "banana", true, 0));
        fillWords.Add(new SylWord(0, "cat", true, 0));
        fillWords.Add(new SylWord(0, "cheese", true, 0));
        fillWords.Add(new SylWord(0, "dolphin", true, 0));
        fillWords.Add(new SylWord(0, "fish", true, 0));
        fillWords.Add(new SylWord(0, "frog", true, 0));
        fillWords.Add(new SylWord(0, "island", true, 0));
        fillWords.Add(new SylWord(0, "jaguar", true, 0));
        fillWords.Add(new SylWord(0, "rainbow", true, 0));
        fillWords.Add(new SylWord(0, "shoe", true, 0));
        fillWords.Add(new SylWord(0, "sheep", true, 0));
        fillWords.Add(new SylWord(0, "tiger", true, 0));
        fillWords.Add(new SylWord(0, "volcano", true, 0));
        fillWords.Add(new SylWord(0, "unicorn", true, 0));
        fillWords.Add(new SylWord(0, "worm", true, 0));
        fillWords.Add(new SylWord(0, "zebra", true, 0));
        fillWords.Add(new SylWord(0, "zeppelin", true, 0));

        foreach (var wrd in words)
        {
            m_assetLoader.assetBundlesToLoad.Add("obj/names/*/" + wrd.id);
        }
        foreach (var wrd in fillWords)
        {
            m_assetLoader.assetBundlesToLoad.Add("obj/names/*/" + wrd.id);
        }

        foreach (var wrd in words)
        {
            m_assetLoader.assetBundlesToLoad.Add("obj/cards/" + wrd.id);
        }
        foreach (var wrd in fillWords)
        {
            m_assetLoader.assetBundlesToLoad.Add("obj/cards/" + wrd.id);
        }

        m_assetLoader.assetBundlesToLoad.Add("obj/prefabs/companion_gus");

        ShowLoader();

        // Waits until the loader finishes, whether it succeeds or fails.
        yield return m_assetLoader.LoadAssets();

        HideLoader();

        // On failure the round never starts; RetryStart reruns this whole coroutine, including the
        // one second wait and the loading.
        if (m_assetLoader.Error)
        {
            ShowErrorMessage();
            yield break;
        }

        vfs = new VFS();
        soundsVfs = new VFS();

        vfs.useAB = true;
        vfs.assetLoader = m_assetLoader;

        soundsVfs.useAB = true;
        soundsVfs.assetLoader = m_assetLoader;

        // Textures and prefabs are looked up in the upper-cased language folder and the root;
        // sounds in that language's Sounds folder and the language folder.
        vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        vfs.AddLocation("/");

        soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        objectiveLetter = "M";

        challengeLevels = new NorriRex.Level[]
        {
            new Level(1, 1),
            new Level(2, 1),
            new Level(3, 1)
        };


        optionsLevels = new int[]
        {
            3,
            4,
            5
        };

        yield return new WaitForSeconds(.5f);

        // A missing prefab is only logged, but StartGame still instantiates it for every kite.
        kitePrefab = vfs.Get<GameObject>("prefabs/Kite");
        if (!kitePrefab)
        {
            Debug.LogError("kite is null!");
        }
        GameObject companionObj = Instantiate(vfs.Get<GameObject>("companion_gus"), gusContainer);
        companionObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_companionGus = companionObj.GetComponent<Companion_Gus>();

        // Marks the challenge as running, starts its timer and shows the level bar at level 0
        // before the first round.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();

        UIViewsController.instance.ShowButtonsExit(false);
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame(.5f));
    }

    private void Update()
    {
    }

    void ShowLoader()
    {
        if (visualLoader != null)
        {
            visualLoader.vlh.SetLoading();
        }
    }

    void HideLoader()
    {
        if (visualLoader != null)
        {
            visualLoader.vlh.SetHide(true);
        }
        enviroment.SetActive(true);
    }

    void ShowErrorMessage()
    {
        Debug.LogError("<error> - ShowErrorMessage()");
        if (visualLoader != null)
        {
            visualLoader.vlh.SetError();
        }
        // Plays the need-internet prompt only when CheckInternetFast(false) returns true.
        if (WelveLorInfo.CheckInternetFast(false))
        {
            UIViewsController.instance.PlayNeedInternet();
        }
    }

    public void RetryStart()
    {
        StartCoroutine(Start());
    }
    private void ClearGame()
    {
        uiText.text = "";
        // Skips null entries, which in Unity also covers kites already destroyed.
        foreach (var kite in kitesInGame)
        {
            if (kite != null)
            {
                kite.DestroyKite();
            }
        }
        kitesInGame = new List<LIN_VIS_Kite>();
    }
    /// <summary>
    /// Reads level before the win check, so after currentLevel is incremented this round still
    /// holds the old level while optionsLevels uses the new index. For example, after winning level
    /// 0 the next round shows 4 kites.
    /// </summary>
    IEnumerator StartGame(float startDelay = .5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();
        AddGusLook();
        AddCompanionLook();
        created = true;
        ReviewSetUIController();

        if (uicontroller != null)
            uicontroller.HideUIInterface();

        UIViewsController.instance.ShowButtonsExit(false);

        // Once currentLevel reaches 3, finishChallenge is set, Gus congratulates, the ending audio
        // plays and no new round is built.
        if (level.CheckIfWin())
        {
            currentLevel++;
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
                m_companionGus.AnimateCongrats();
                //PLAY ENDING AUDIO
                m_syllableController.PlayAudioSecuence(new AudioClip[]
            {
                    ChallengeController.instance.GetAudioClipFinishChallenge(soundsVfs)
            }, 0f);
            }
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            List<SylWord> optionWords = new List<SylWord>();
            List<SylWord> availableWords = new List<SylWord>();
            List<SylWord> availableFillWords = new List<SylWord>();

            foreach (var item in words)
            {
                if (!item.picked)
                {
                    availableWords.Add(item);
                }
            }

            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Count - 1 can come up.
            currentWord = availableWords[UnityEngine.Random.Range(0, availableWords.Count)];
            foreach (var wrd in words)
            {
                if (wrd == currentWord)
                {
                    wrd.picked = true;
                }
            }
            optionWords.Add(currentWord);

            availableFillWords = new List<SylWord>();
            foreach (var item in fillWords)
            {
                if (!item.picked)
                {
                    availableFillWords.Add(item);
                }
            }

            // Fillers are shuffled first, so the first rngToFill entries are a random choice.
            var shuffledFillWords = m_syllableController.ShuffleArray(availableFillWords.ToArray());
            int rngToFill = optionsLevels[currentLevel] - 1;

            for (int i = 0; i < rngToFill; i++)
            {
                optionWords.Add(shuffledFillWords[i]);
            }

            foreach (var wrd in fillWords)
            {
                foreach (var itm in optionWords)
                {
                    if (itm == wrd)
                    {
                        wrd.picked = true;
                    }
                }
            }

            // Shuffled so the correct kite's spawn order is random. The index passed to Set counts
            // from 1 in this shuffled order.
            var shuffledWords = m_syllableController.ShuffleArray(optionWords.ToArray());

            int index = 1;
            foreach (var wrd in shuffledWords)
            {
                // A word with no texture gets no kite and only a logged error, so a round can show
                // fewer kites than optionsLevels asks for.
                Texture kiteTexture = vfs.Get<Texture>(wrd.id + "_1");
                if (kiteTexture != null)
                {
                    // With scaleFactor 20 the int overload gives x and z offsets from -60 to 59,
                    // picked independently for each kite.
                    Vector3 tmpPos = new Vector3(UnityEngine.Random.Range(-3 * scaleFactor, 3 * scaleFactor), kitesInitalHeight, UnityEngine.Random.Range(-3 * scaleFactor, 3 * scaleFactor));
                    Vector3 position = companionHand.position + tmpPos + Vector3.up * kitesInitalHeight * scaleFactor;
                    LIN_VIS_Kite kite = Instantiate(kitePrefab, position, Quaternion.identity).GetComponent<LIN_VIS_Kite>();
                    var isCorrect = currentWord == wrd;
                    if (isCorrect)
                    {
                        correctKite = kite;
                    }
                    kite.Set(wrd, position, companionHand, kiteTexture, isCorrect, index);
                    // Kites stay hidden and untouchable until the instructions finish.
                    kite.gameObject.SetActive(false);

                    kitesInGame.Add(kite);
                    index++;
                }
                else
                {
                    Debug.LogError(wrd.id + " : " + "Not found texture");
                }
            }

            foreach (var kite in kitesInGame)
            {
                kite.interactable = false;
            }

            // An empty suffix when FromChile is true, otherwise "_latam"; it selects both the
            // instruction text and its audio.
            var chl_str = DataController.instance.FromChile() ? "" : "_latam";
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_touch_kites_medial_sound" + chl_str));
            var letter = soundsVfs.Get<AudioClip>(objectiveLetter);
            if (letter == null)
            {
                letter = soundsVfs.Get<AudioClip>(objectiveLetter + "_1");
            }
            if (letter == null)
            {
                letter = soundsVfs.Get<AudioClip>(objectiveLetter + "_2");
            }
            // The returned duration times the talk animation, the message and the wait before the
            // kites appear.
            float tutorialTime = m_syllableController.PlayAudioSecuence(new AudioClip[]
           {
                soundsVfs.Get<AudioClip>("instructions/companion_touch_kites_medial_sound" + chl_str)
           }, 0.0f);

            yield return new WaitForSeconds(0.1f);
            if (m_companionGus != null)
            {
                m_companionGus.AnimateTalk(tutorialTime);
            }
            UIViewsController.instance.companionMsg.ShowMessage(tutorialTime, false);
            yield return new WaitForSeconds(tutorialTime);

            // Reveals the kites one per second, each with its own word audio, and only afterwards
            // enables touching for all of them.
            foreach (var kite in kitesInGame)
            {
                kite.gameObject.SetActive(true);
                aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(kite.word.id));
                yield return new WaitForSeconds(1f);
            }

            foreach (var kite in kitesInGame)
            {
                kite.interactable = true;
            }
        }
    }

    public void OnTouchCorrect()
    {
        // Upper-cases the word and wraps every "M" in a yellow rich-text tag, e.g. "TOMATO"
        // becomes "TO<color=yellow>M</color>ATO".
        uiText.text = currentWord.word.ToUpper().Replace(objectiveLetter, "<color=yellow>" + objectiveLetter + "</color>");

        // Blocks further touches while the success sequence runs.
        foreach (var item in kitesInGame)
        {
            item.interactable = false;
        }

        // Plays the success sound, then the word, then a random congratulation.
        m_syllableController.PlayAudioSecuence(
            new AudioClip[]
            {
            GetAudioClip("Touch/card_success","EN"),
            soundsVfs.Get<AudioClip>(currentWord.id),
            ChallengeController.instance.GetAudioClipRandomCongratulation(soundsVfs, false)
            }, 0
        );

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(CorrectOptionSequence());
    }

    /// <summary>
    /// Leaves the other kites touchable, so the player can keep choosing after a wrong pick.
    /// </summary>
    public void OnTouchWrong(LIN_VIS_Kite kite)
    {
        m_companionGus.AnimateIncorrectOption();
        uiText.text = kite.word.word.ToUpper();

        m_syllableController.PlayAudioSecuence(
            new AudioClip[]
            {
                GetAudioClip("Touch/card_wrong","EN"),
                soundsVfs.Get<AudioClip>(kite.word.id)
            }, 0
        );
        kite.Fly(-1f, 6.0f);
    }

    /// <summary>
    /// After half a second the correct kite rises while the others fly away. Then, after six
    /// seconds and the 1.5 second delay in StartGame, the next round clears these kites.
    /// </summary>
    IEnumerator CorrectOptionSequence()
    {
        yield return new WaitForSeconds(.5f);
        correctKite.Fly(kitesInitalHeight * 2, 6.0f);
        foreach (var item in kitesInGame)
        {
            if (item != correctKite)
            {
                item.FlyAway();
            }
        }
        m_companionGus.AnimateCongrats();
        yield return new WaitForSeconds(6.0f);
        StartCoroutine(StartGame(1.5f));
    }



    /// <summary>
    /// Called at each round start; it only adds the look component when the active scene is "Main".
    /// </summary>
    void AddGusLook()
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            look = m_companionGus.gameObject.AddComponent<CharacterLook>();
            look.target = GameObject.Find("ARCamera");
            look.vec = new Vector3(0, 0, 1);
            look.delay = 0.5f;
            look.velocity = 0.5f;
        }
    }

    /// <summary>
    /// Points both the look component and the companion's eyes at the object named "ARCamera".
    /// </summary>
    public void AddCompanionLook()
    {
        lookComp = companionObj.AddComponent<CharacterLook>();
        lookComp.target = GameObject.Find("ARCamera");
        lookComp.delay = 0.5f;
        lookComp.velocity = 0.5f;

        companionObj.GetComponent<CompanionEyes>().SetEyesTarget(lookComp.target);
    }

    /// <summary>
    /// Lets code without an instance destroy the current kites; the list itself is left in place.
    /// </summary>
    public static void DestroyElementsKites()
    {
        foreach (var kt in kitesInGame)
        {
            kt.DestroyKite();
        }
    }

    /// <summary>
    /// Fills in uicontroller from the "CanvasUI" object when it is unassigned; StartGame then hides
    /// that interface if it was found.
    /// </summary>
    public void ReviewSetUIController()
    {
        if (uicontroller == null)
        {
            GameObject objU = GameObject.Find("CanvasUI");
            if (objU != null)
                uicontroller = objU.GetComponent<UIController>();
        }
    }
}
