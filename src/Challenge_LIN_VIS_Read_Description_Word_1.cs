/*
 * Runs a drag-and-drop reading challenge: each round fills a grid with picture cards for the
 * current level's words and shows one unused word's description in rdp2, and the player drags the
 * matching card onto it. Start builds the asset lookup paths, sizes the layout from the canvas
 * width, shuffles the word list and launches the StartGame coroutine. OnCorrect and OnIncorrect
 * are called from outside on each drop; a correct drop restarts StartGame, which first checks
 * whether the level is won and either advances or ends the challenge. Levels are tracked
 * zero-based in currentLevel, while words store one-based levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Read_Description_Word_1 : Challenge
{
    [Header("Challenge_LIN_VIS_Read_Description_Word_1")]
    new public int currentLevel;
    public static Challenge_LIN_VIS_Read_Description_Word_1 instance;
    public new enum ActivitySlug { LIN_VIS_Read_Description_Word_1 };
    public ActivitySlug slug;
    public static string activitySlug;

    public CanvasGroup gameZone;
    public GameObject card;
    public Read_Description_Phrase rdp1;
    public Read_Description_Phrase rdp2;

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    List<Read_Description_Word> words = new List<Read_Description_Word>();
    int wordsPerLevelCount = 1;
    bool handHint = true;
    VFS vfs, soundsVfs;
    string uname_ac = "UAC_REDW1";
    AudioPlayer m_audioPlayer;

    float blockSize;
    ProceduralImageGroup pig;
    GridLayoutGroup glg;
    Transform handHintStart, handHintEnd;
    string currentOption;

    /// <summary>
    /// Keeps a static reference to this instance and reuses an existing AudioPlayer, adding one
    /// only if none is attached. The grid is taken from the card template's parent, so the spawned
    /// copies of card are laid out by it.
    /// </summary>
    void Awake () {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        if (m_audioPlayer == null) {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
        pig = GetComponent<ProceduralImageGroup>();
        glg = card.transform.parent.GetComponent<GridLayoutGroup>();
    }

    void Start () {
        // A slug already set on the static field is kept; otherwise the enum value's name is used
        // for the asset folder paths below.
        activitySlug = activitySlug == null ? slug.ToString() : activitySlug;
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            // With an asset bundle manager present, assets resolve from bundle roots; otherwise
            // they come from per-challenge folders, and sounds also search language-specific
            // subfolders.
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else {
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        gameZone.alpha = 0;

        challengeLevels = new NorriRex.Level[] {
            new NorriRex.Level(1, 2),
            new NorriRex.Level(2, 2),
            new NorriRex.Level(3, 2)
        };

        // Every size derives from a sixth of the canvas width: with a width of 1200, blockSize is
        // 200, each grid cell is 476 square and spacing is 40.
        blockSize = widthCanvas / 6;
        pig.Set(blockSize/25f, blockSize/10f);
        glg.cellSize = Vector2.one * blockSize * 2.38f;
        glg.spacing = Vector2.one * blockSize * 0.2f;

        switch (slug) {
            case ActivitySlug.LIN_VIS_Read_Description_Word_1:
                words.Add(new Read_Description_Word(1, "kiwi"));
                words.Add(new Read_Description_Word(1, "waterpolo"));
                words.Add(new Read_Description_Word(2, "wasabi"));
                words.Add(new Read_Description_Word(2, "wifi"));
                words.Add(new Read_Description_Word(3, "waffle"));
                words.Add(new Read_Description_Word(3, "windsurf"));
                break;
        }

        // Shuffling the word list changes the order of cards in the grid and which unused
        // description ends up in rdp2 each round.
        MathUtils.Shuffle(words);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        StartCoroutine(StartGame());
    }


    /// <summary>
    /// Destroys only active children, so the template card, which stays inactive, survives for
    /// later Instantiate calls. Resetting wordsPerLevelCount to 0 means each round needs exactly
    /// one correct drop before OnCorrect schedules the next one.
    /// </summary>
    void ClearGame () {
        wordsPerLevelCount = 0;
        foreach (Transform t in card.transform.parent) {
            if (t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }
        rdp1.Clear();
        rdp2.Clear();
        gameZone.interactable = true;
        gameZone.blocksRaycasts = true;
    }

    /// <summary>
    /// Runs at the start and again after every correct drop. Each round ends in one of two ways: it
    /// either finishes the challenge or rebuilds the grid for the current level.
    /// </summary>
    IEnumerator StartGame (float startDelay = 0.5f) {

        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // When the level reports a win, currentLevel moves on and the level-completed scene plays;
        // reaching the last index sets finishChallenge, which skips the rebuild below.
        if (level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();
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

            glg.enabled = true;
            int i = 0, j = 0;
            foreach (Read_Description_Word w in words) {
                // Word levels are one-based, so currentLevel 0 shows the cards for words with
                // level 1, for example kiwi and waterpolo.
                if (w.level == currentLevel + 1) {
                    var itemCard = Instantiate(card, card.transform.parent).GetComponent<Read_Description_Drag>();
                    itemCard.Set(
                        w.id,
                        vfs.Get<Sprite>(w.id + "_1"),
                        blockSize
                    );
                    itemCard.name = w.id;
                    itemCard.gameObject.SetActive(true);

                    // Every unpicked word of the level overwrites rdp2, so the last unpicked one
                    // in list order is shown. j records its index in the full words list, which is
                    // why i counts all words and not just matching ones.
                    if (!w.pickedDescription) {
                        rdp2.Set(w.id, w.description, blockSize);
                        j = i;
                        currentOption = w.id;
                    }

                    // The hint target is chosen by comparing each card with rdp2's id at the time
                    // that card is created.
                    if (handHint && w.id == rdp2.id) {
                        handHintStart = itemCard.transform;
                        handHintEnd = rdp2.transform;
                    }
                }
                i++;
            }

            // Marking the shown word as picked means the next round of the same level shows the
            // other word's description.
            words[j].pickedDescription = true;

            yield return new WaitForSeconds(0.2f);

            // The grid arranges the new cards for one short wait and is then switched off, so
            // dragged cards can leave their cells without being snapped back.
            glg.enabled = false;

            UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_every_word_to_his_description", soundsVfs);
            LeanTween.alphaCanvas(gameZone, 1, 0.5f);

            if (handHint) {
                UIViewsController.instance.ShowHandHint(handHintStart, handHintEnd, 2f,25,true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Hides the hand hint for good after the first success. It then hides every grid child except
    /// the dropped card and re-enables the layout so that card settles into a cell. Input is
    /// blocked until the next round, and the result is recorded under currentOption, not the id
    /// argument.
    /// </summary>
    public void OnCorrect (string id) {
        Debug.Log("<challenge> OnCorrect() " + currentOption);

        if (handHint) {
            UIViewsController.instance.HideHandHint();
            handHint = false;
        }

        foreach (Transform t in glg.transform) {
            if (id != t.name)
                t.gameObject.SetActive(false);
        }
        glg.enabled = true;

        gameZone.interactable = false;
        gameZone.blocksRaycasts = false;

        wordsPerLevelCount++;

        if (!string.IsNullOrEmpty(uname_ac)) {
            ChallengeController.instance.SetOptionInCard(currentOption, true, uname_ac);
        }

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_success"),
            ChallengeController.instance.GetAudioClipRandomCongratulation(false)
        });

        if (wordsPerLevelCount == 1) {
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(3));
        }
    }

    /// <summary>
    /// Records the miss against the description currently shown and plays feedback sounds. Input
    /// stays enabled, so the player can try again.
    /// </summary>
    public void OnIncorrect () {
        if (!string.IsNullOrEmpty(uname_ac)) {
            ChallengeController.instance.SetOptionInCard(currentOption, false, uname_ac);
        }

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_wrong"),
            ChallengeController.instance.GetAudioClipTryAgain()
        });
    }

    /// <summary>
    /// Stops any clip playing on aEnv before playing the sound whose name is the word id.
    /// </summary>
    public void PlayWordSound (string id) {
        aEnv.Stop();
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }
}

[System.Serializable]
public class Read_Description_Word
{
    public int level;
    public string id, word, description;
    public bool pickedDescription;

    /// <summary>
    /// Looks up both the display name and the "description_" text for the id when the word is
    /// created, so the language data must already be loaded.
    /// </summary>
    public Read_Description_Word (int l, string i) {
        level = l;
        id = i;
        word = DataController.instance.GetTextNameCharacter(id);
        description = DataController.instance.GetTextActivities("description_" + id);
        pickedDescription = false;
    }
}

public class Read_Description_Phrase : MonoBehaviour
{
    public string id;

    public Color32 idle, completed, error;

    public Image border;
    public Text text;
    public BoxCollider2D bc2D;

    /// <summary>
    /// Sizes follow blockSize: at 200 the font is 57, the collider is 1200 by 200 and the border is
    /// 1000 by 200.
    /// </summary>
    public void Set (string i, string d, float blockSize) {
        id = i;
        text.text = d;
        transform.name = id;
        text.fontSize = Mathf.RoundToInt(blockSize / 3.5f);
        bc2D.size = new Vector2(blockSize * 6, blockSize);
        border.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 5, blockSize);
        RestoreColor();
    }

    /// <summary>
    /// Flashes the error colour and returns to the idle colour after half a second through a
    /// name-based Invoke of RestoreColor.
    /// </summary>
    public void Error () {
        border.color = error;
        text.color = error;
        Invoke("RestoreColor", 0.5f);
    }

    void RestoreColor () {
        border.color = idle;
        text.color = idle;
    }

    /// <summary>
    /// Disabling the collider stops further drops on this phrase.
    /// </summary>
    public void Complete () {
        bc2D.enabled = false;
        border.color = completed;
        text.color = completed;
    }

    /// <summary>
    /// Re-enables the collider and empties the text but leaves the colours as they are; Set
    /// restores the idle colour.
    /// </summary>
    public void Clear () {
        bc2D.enabled = true;
        text.text = "";
    }
}
