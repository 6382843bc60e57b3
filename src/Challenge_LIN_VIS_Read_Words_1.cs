/*
 * Runs a word-reading challenge: a word is shown as text, and the player taps the picture card
 * that matches it among distractor cards. Start prepares asset paths, three levels, card counts,
 * per-level target lists and a shared distractor pool. It then runs StartGame, which picks the
 * next target, builds the cards and waits for the spoken instruction before enabling taps. Cards
 * report taps through OnTouchCorrectCard and OnTouchIncorrectCard, and a correct tap starts the
 * next round after the audio finishes. The phase field walks through the current level's shuffled
 * targets and is reset when a level is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Read_Words_1 : Challenge {

    [Header("LIN_VIS_Read_Words_1")]
    new public int currentLevel;
    public static Challenge_LIN_VIS_Read_Words_1 instance;
    public static string activitySlug;

    List<string[]> allLevelOptions = new List<string[]>();
    List<string> fillwords = new List<string>();
    string UNAME_AC = "UAC_REWNN1", current;
    List<string> currentOptions = new List<string>();
    int[] cardsPerLevel;
    List<ChallengeCard> cardsInGame = new List<ChallengeCard>();

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs, soundsVfs;
    GameObject obj3d;

    public GameObject cardPrefab;
    public Transform cardsContainer;
    public RectTransform word;
    public Text wordText;

    GridLayoutGroup m_glgOptions;
    ProceduralImageGroup m_proceduralImageGroup;
    AudioPlayer m_audioPlayer;

    float blockSize;
    int hint, phase;

    void Awake()
    {
        instance = this;

        m_glgOptions = cardsContainer.GetComponent<GridLayoutGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
        // Always adds a new AudioPlayer, without checking for an existing one.
        m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
    }

    void Start()
    {
        activitySlug = "LIN_VIS_Read_Words_1";
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/sounds/instructions/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        challengeLevels = new NorriRex.Level[] {
            new NorriRex.Level(1, 3),
            new NorriRex.Level(2, 3),
            new NorriRex.Level(3, 3)
        };

        // Card counts per level index: the target plus three distractors on level 0, and the
        // target plus five on levels 1 and 2.
        cardsPerLevel = new int[] {
            4, 6, 6
        };

        allLevelOptions.Add(new string[] {
            "pineapple", "nail", "bathroom", "log", "child", "hair_bow"
        });
        allLevelOptions.Add(new string[] {
            "nnandu", "diaper", "spider", "pinata", "bathtub", "chestnut", "gnocchi"
        });
        allLevelOptions.Add(new string[] {
            "flock", "eyelash", "handkerchief", "autumn", "mountain", "doll", "cottage", "birthday", "pinky", "cobweb"
        });

        // Each level's targets are shuffled once, and phase then takes them in that order, one per
        // round.
        MathUtils.Shuffle(allLevelOptions[0]);
        MathUtils.Shuffle(allLevelOptions[1]);
        MathUtils.Shuffle(allLevelOptions[2]);

        fillwords = new List<string>() {
            "actor", "bamboo", "banana", "bat", "bee", "cactus", "camel", "cat", "chair", "cow", "dinosaur", "dove", "eye", "fish", "hat", "magnet", "nest", "rabbit", "school", "shoe", "star", "tree", "umbrella", "unicorn", "volcano", "wing", "worm", "zebra"
        };

        // With a canvas width of 1200, blockSize is 200, giving a font size of 100, a word bar 154
        // high and 300-square cards.
        blockSize = widthCanvas / 6f;

        wordText.fontSize = Mathf.RoundToInt(blockSize / 2f);
        word.sizeDelta = new Vector2(0, blockSize / 1.3f);
        m_proceduralImageGroup.Set(blockSize/24, blockSize/5);
        m_glgOptions.cellSize = new Vector2(blockSize * 1.5f, blockSize * 1.5f);
        m_proceduralImageGroup.Set(blockSize/24, blockSize/6);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        ClearGame();
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Destroys every child of cardsContainer, because cards are instantiated from a prefab rather
    /// than from a template in the container.
    /// </summary>
    void ClearGame() {

        current = "";

        currentOptions = new List<string>();
        cardsInGame = new List<ChallengeCard>();
        word.gameObject.SetActive(false);

        foreach (Transform card in cardsContainer) {
            Destroy(card.gameObject);
        }
    }

    IEnumerator StartGame (float startDelay = 0.5f) {

        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // On a win, phase returns to 0 so the next level starts from its first shuffled target;
        // reaching the last level index sets finishChallenge and skips the rebuild.
        if (level.CheckIfWin()) {

            UIViewsController.instance.companionMsg.HideMessageNow();

            phase = 0;
            currentLevel++;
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

            string[] LevelOptions = allLevelOptions[currentLevel];
            current = LevelOptions[phase];
            currentOptions.Add(current);
            string textWord = DataController.instance.GetTextNameCharacter(current);
            phase++;

            // Reshuffling the pool each round means the first cardsPerLevel - 1 entries give a
            // fresh set of distractors.
            MathUtils.Shuffle(fillwords);

            for (int i=0; i<cardsPerLevel [currentLevel]-1; i++) {
                currentOptions.Add(fillwords[i]);
            }

            MathUtils.Shuffle(currentOptions);
            m_glgOptions.enabled = true;
            Transform hintTransform = null;

            foreach (string s in currentOptions)
            {
                // The card is told whether the localized name contains "ñ".
                bool hasN = DataController.instance.GetTextNameCharacter(s).ToLower().Contains("ñ");
                string option = s;
                ChallengeCard tempCard = Instantiate(cardPrefab, cardsContainer).GetComponent<ChallengeCard>();
                // The sprite name is formed from the option id after a few substring replacements,
                // plus "_1".
                tempCard.Set(gameObject, option, vfs.Get<Sprite>(option.Replace("_pelota","").Replace("_cl","").Replace("castle","palace").Replace("magical","magic") + "_1"), hasN, false, false);
                // The hint is shown only while hint is 0, so it appears in the first round that
                // has a correct card and never again once a correct tap sets hint to 2.
                if (tempCard.IsCorrect() && hint==0)
                {
                    hint = 1;
                    hintTransform = tempCard.transform;
                }
                tempCard.interaction = false;
                cardsInGame.Add(tempCard);
            }

            yield return new WaitForSeconds(0.1f);
            m_glgOptions.enabled = false;

            if (hintTransform != null)
            {
                UIViewsController.instance.ShowHandHint(hintTransform, hintTransform, 2f,25,true, UIViewsController.HHMode.CLICK);
            }

            // The word bar width is estimated from the localized text: blockSize / 5, plus
            // blockSize / 6 for each i or I, plus blockSize / 3 for any other character. At
            // blockSize 200 the text "nail" gives 40 + 66.7 + 33.3 + 66.7 + 66.7 = 273.3.
            float blockText = blockSize / 5;
            foreach (char c in textWord.ToCharArray()) {
                if (c == 'i' || c == 'I') {
                    blockText += blockSize / 6f;
                }
                else {
                    blockText += blockSize / 3f;
                }
            }

            word.sizeDelta = new Vector2(blockText, word.sizeDelta.y);
            wordText.text = textWord;

            word.gameObject.SetActive(true);
            // Cards stay non-interactive until the instruction message has run for the time
            // ShowMessageByID returns.
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_word_and_select_image", soundsVfs));
            foreach (ChallengeCard c in cardsInGame) {
                c.interaction = true;
            }
        }
    }

    /// <summary>
    /// Locks all cards and plays the success sound, the target's name and a congratulation. The
    /// level bar advances on every correct tap, and the next round starts one second after the
    /// sequence length returned by PlaySequence.
    /// </summary>
    public void OnTouchCorrectCard(string id)
    {
        Debug.Log("<challenge> OnTouchCorrectCard() " + id);
        ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        if (hint == 1)
        {
            hint = 2;
            UIViewsController.instance.HideHandHint();
        }

        foreach (ChallengeCard c in cardsInGame) {
            c.interaction = false;
        }

        float audioDelay = m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_success"),
            soundsVfs.Get<AudioClip>(id),
            ChallengeController.instance.GetAudioClipRandomCongratulation(false)
        });

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(audioDelay + 1f));
    }

    /// <summary>
    /// Stops current audio and plays the wrong sound followed by the name of the tapped card. Cards
    /// stay interactive, so the round continues.
    /// </summary>
    public void OnTouchIncorrectCard (string id)
    {
        Debug.Log("<challenge> OnTouchIncorrectCard() " + id);
        ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        aEnv.Stop();
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_wrong"),
            soundsVfs.Get<AudioClip>(id)
        });
    }

    /// <summary>
    /// Replays the current target's name unless something is already playing on aEnv.
    /// </summary>
    public void PlayWord ()
    {
        if (aEnv.isPlaying) {
            return;
        }
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(current));
    }
}
