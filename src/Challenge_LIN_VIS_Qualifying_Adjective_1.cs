/*
 * Runs a three-level activity about qualifying adjectives for fairy-tale characters. Start builds
 * the asset lookups, adds three characters with two adjectives each and shuffles them, and sizes
 * the UI templates from the canvas width. The StartGame coroutine then clears the previous clones
 * and checks for a win. It advances currentLevel and fills in the matching step. In level 0,
 * dragged options report to the card they overlap, and the card calls OnDropCorrect or OnDropWrong
 * through the static instance. In levels 1 and 2, a typed text arms a two-click confirm button
 * that saves a screenshot and then advances the game through OnDropCorrect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorriRex;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Pairs an id with its adjectives. The id is the key for the character's sprite and sound in the
/// VFS lookups, and each adjective is a key for localized text and for its sound. The constructor
/// keeps the array it is given.
/// </summary>
public class TaleCharacter
{    
    public TaleCharacter(string _id, string[] _adjectives)
    {
        id = _id;
        adjectives = _adjectives;
    }

    public string id;
    public string[] adjectives;
}

public class Challenge_LIN_VIS_Qualifying_Adjective_1 : Challenge
{
    public enum ActivitySlug
    {
        LIN_VIS_Qualifying_Adjective_1
    }

    [Header("===== LIN_VIS_Qualifying_Adjective_1 =====")]

    public int currentLevel = 0;
    /// <summary>
    /// Set in Awake. Cards and options call back into the challenge through this field, so the most
    /// recently awakened challenge receives every callback.
    /// </summary>
    public static Challenge_LIN_VIS_Qualifying_Adjective_1 instance;
    public ActivitySlug slug;
    
    public HorizontalLayoutGroup m_horizontalLayoutGroup;
    public VerticalLayoutGroup m_verticalLayoutGroup;
    public GridLayoutGroup m_gridLayoutGroup;    
    
    AudioPlayer m_audioPlayer;
    CanvasGroup m_canvasGroupMain;
     
    /// <summary>
    /// Filled and shuffled once in Start. The shuffled order decides which two characters get cards
    /// in level 0, and the order of the options and portraits.
    /// </summary>
    List<TaleCharacter> taleCharacters = new List<TaleCharacter>();
    /// <summary>
    /// Written by SetACBySlug. While it is empty, OnDropCorrect and OnDropWrong skip
    /// SetOptionInCard.
    /// </summary>
    string UNAME_AC = "";
        
    Level[] challengeLevels;
    Level level;
    
    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// Base unit for every size in the activity: a quarter of the canvas width.
    /// </summary>
    private float blockSize;
    /// <summary>
    /// Counts correct drops in level 0, and reaching 4 ends that level. It is never reset.
    /// </summary>
    private int activityStepCount;

    /// <summary>
    /// Indexed by level number through EnableStep, so it needs an entry for each of the three
    /// levels.
    /// </summary>
    public GameObject[] stepsGameObjects;
    public Color32 colorButtonNormal;
    public Color32 colorButtonReady;
    public Color32 colorButtonDownload;

    [Header("===== Step 1 =====")]
    public GameObject s1_cardPrefab;
    public GameObject s1_optPrefab;
    private GridLayoutGroup glg1;
    private GridLayoutGroup glg2;

    [Header("===== Step 2 =====")]
    public RectTransform s2_box;
    public Transform s2_box_hint;
    public GameObject s2_mask;
    public Image s2_imagePreview;
    public InputField s2_textInput;
    public GameObject s2_confirmButton;
    public GameObject s2_characterPrefab;

    [Header("===== Step 2 =====")]
    public RectTransform s3_box;
    public Transform s3_box_hint;
    public InputField s3_textInput;
    public GameObject s3_confirmButton;

    private ProceduralImageGroup m_proceduralImageGroup;
    
    private void Awake ()
    {
        instance = this;
        
        m_audioPlayer = GetComponent<AudioPlayer>();
        // Adds an AudioPlayer when the object has none, so the PlaySequence calls below cannot hit
        // a null player.
        if (m_audioPlayer == null) { m_audioPlayer = gameObject.AddComponent<AudioPlayer>(); }
        
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();

        // Each edit re-evaluates the button. Typing after the button reached its download state
        // drops it back to state 0 or 1 and restores the ready text.
        s2_textInput.onValueChanged.AddListener((a) => { Phase2_OnValueChangedTextDesc(); });
        s2_confirmButton.GetComponent<Button>().onClick.AddListener(() => { Phase2_OnClickButtonConfirm(); });

        s3_textInput.onValueChanged.AddListener((a) => { Phase3_OnValueChangedTextDesc(); });
        s3_confirmButton.GetComponent<Button>().onClick.AddListener(() => { Phase3_OnClickButtonConfirm(); });
    }
    
    private void Start ()
    {
        // Sets the language before any path is built, because the language code is part of most
        // asset locations below.
        if(Application.platform == RuntimePlatform.Android)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }
        
        Challenge.complexity = TypeComplexity.Moderate;
                
        vfs = new VFS();
        soundsVfs = new VFS();
                
        // With an ABManager present, assets resolve from bundle-relative roots. Otherwise they
        // resolve from per-slug AssetBundle folders plus shared sticker, object and teacher-sound
        // folders.
        if(ABManager.GetInstance() != null)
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
            
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/prefabs/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/textures/");
                        
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }
        
        GetSizesCanvas(gameObject);
        
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        UIViewsController.instance.companionMsg.SetBetoBanner();

        switch(slug)
        {
            case ActivitySlug.LIN_VIS_Qualifying_Adjective_1:
                // Three levels, one for each step of the activity. StartGame indexes this array
                // with currentLevel.
                challengeLevels = new Level[] { new Level(1, 1), new Level(2, 1), new Level(3, 1) };
                taleCharacters.Add(new TaleCharacter("grandma", new string[] { "gray-haired","granny" }));
                taleCharacters.Add(new TaleCharacter("redcap", new string[] { "small", "blonde" }));
                taleCharacters.Add(new TaleCharacter("wolf", new string[] { "big", "hairy" }));
                break;
        }

        // The shuffle runs before any level is built, so every level in a session uses the same
        // character order.
        MathUtils.Shuffle(taleCharacters);

        // Set Elements Sizes
        blockSize = widthCanvas / 4f;
        // With a 1600-pixel-wide canvas, blockSize is 400 and fontSize is round(400 / 8) = 50.
        int fontSize = Mathf.RoundToInt(blockSize / 8f);

        EnableStep(1);
        // Sizes are set on the templates themselves, so every clone made by Instantiate inherits
        // them. For blockSize 400 the card is 600 × 880.
        s1_cardPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 2.2f);
        // The card's adjective-slot grid gets cells of blockSize × blockSize / 4, which is 400 ×
        // 100 for blockSize 400.
        glg1 = s1_cardPrefab.transform.GetChild(0).GetComponent<GridLayoutGroup>();
        glg1.cellSize = new Vector2(blockSize, blockSize / 4f);
        glg1.spacing = new Vector2(0, blockSize / 10f);
        s1_cardPrefab.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 0.8f, blockSize * 3.5f);

        // Options sit in a grid whose cells match the card slots, so a dragged option is the same
        // size as the slot it fills.
        glg2 = s1_optPrefab.transform.parent.GetComponent<GridLayoutGroup>();
        glg2.cellSize = glg1.cellSize;
        glg2.spacing = Vector2.one * blockSize / 10f;
        // The option collider covers half the cell width and the full cell height.
        s1_optPrefab.GetComponent<BoxCollider2D>().size = new Vector2(glg1.cellSize.x / 2f, glg1.cellSize.y);
        s1_cardPrefab.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().fontSize = fontSize;
        s1_optPrefab.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;

        // The level 1 box is 3.5 × 3 blocks, and its grid cells are 1.6 blocks square.
        s2_box.sizeDelta = new Vector2(blockSize * 3.5f, blockSize * 3f);
        s2_box.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * (blockSize * 3.2f / 2f);
        s2_box.GetComponent<GridLayoutGroup>().spacing = Vector2.one * blockSize / 10f;
        s2_textInput.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;
        s2_textInput.transform.GetChild(1).GetComponent<Text>().fontSize = fontSize;
        m_proceduralImageGroup.Set(blockSize / 40f, blockSize / 18f);
        s2_confirmButton.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize, blockSize / 4f);
        s2_confirmButton.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;
        s2_characterPrefab.transform.parent.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * blockSize;
        s2_characterPrefab.transform.parent.GetComponent<GridLayoutGroup>().spacing = Vector2.one * blockSize / 10f;

        s3_box.sizeDelta = new Vector2(blockSize * 3.5f, blockSize * 3f);
        s3_textInput.GetComponent<RectTransform>().sizeDelta = s3_box.sizeDelta * 0.85f;
        s3_confirmButton.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize, blockSize / 4f);
        s3_confirmButton.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;

        // Start Game
        m_canvasGroupMain.interactable = false;
        // The main canvas stays hidden and inert until StartGame fades it in.
        m_canvasGroupMain.alpha = 0f;
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, currentLevel);
        StartCoroutine(StartGame());
    }

    //** Game
    private void EnableStep(int s)
    {
        // Deactivates every step before showing the one at index s. An index past the array's end
        // throws.
        foreach(var sgo in stepsGameObjects)
        {
            sgo.SetActive(false);
        }

        stepsGameObjects[s].SetActive(true);
    }

    /// <summary>
    /// Removes the clones from the previous round. The activeInHierarchy test leaves inactive
    /// children alone, including the templates that Instantiate copies. Destroy takes effect at the
    /// end of the frame.
    /// </summary>
    void ClearGame()
    {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0f;

        foreach (Transform child in s1_cardPrefab.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
        }

        foreach (Transform child in s1_optPrefab.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// The level is read before the delay. After the delay, a won level moves currentLevel on
    /// before the next step is built. The default 0.5 s is used only by the first call from Start.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // Check Win
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // With three levels, currentLevel reaching 3 marks the whole challenge finished, and
            // no new step is built below.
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

        // Start Game
        if(!ChallengeController.instance.finishChallenge)
        {
            // The level index doubles as the step index, so level 0 shows stepsGameObjects[0].
            EnableStep(currentLevel);

            switch (currentLevel)
            {
                case 0:
                    // The grids are enabled so the new clones get laid out. They are disabled a
                    // second later so the layout does not pull dragged items back into place.
                    glg1.enabled = true;
                    glg2.enabled = true;

                    // Only the first two shuffled characters get cards, but the loop below adds
                    // options for all three. That gives six options: four match a card and two are
                    // distractors, which is why four correct drops end the level.
                    for (int i = 0; i < 2; i++)
                    {
                        var tc = taleCharacters[i];
                        var card = Instantiate(s1_cardPrefab, s1_cardPrefab.transform.parent);
                        var card_TaleCharacter_Card = card.GetComponent<TaleCharacter_Card>();
                        card_TaleCharacter_Card.SetData(vfs, tc);
                        card.SetActive(true);
                    }

                    foreach (TaleCharacter tc in taleCharacters)
                    {
                        foreach (string adj in tc.adjectives)
                        {
                            var opt = Instantiate(s1_optPrefab, s1_optPrefab.transform.parent);
                            var opt_TaleCharacter_Option = opt.GetComponent<TaleCharacter_Option>();
                            opt_TaleCharacter_Option.SetData(adj);
                            // The clone is named by its adjective key.
                            opt.transform.name = adj;
                            opt.SetActive(true);
                        }
                    }

                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_watch_characters", soundsVfs);

                    yield return new WaitForSeconds(1.0f);

                    glg1.enabled = false;
                    glg2.enabled = false;

                    UIViewsController.instance.ShowHandHint(glg2.transform, stepsGameObjects[0].transform, 2.0f, 25, true, UIViewsController.HHMode.DRAG);
                    break;

                case 1:
                    // Level 1 shows a portrait for every character. Each is named by its id,
                    // because Phase2_SetCharacterSelection looks up the sprite and sound by the
                    // transform's name.
                    foreach (TaleCharacter tc in taleCharacters)
                    {
                        var character = Instantiate(s2_characterPrefab, s2_characterPrefab.transform.parent);
                        var characterImage = character.GetComponent<Image>();
                        characterImage.sprite = vfs.Get<Sprite>(tc.id);
                        characterImage.transform.name = tc.id;
                        characterImage.gameObject.SetActive(true);
                    }

                    // Resets the button state and colour for the current text before the button is
                    // hidden.
                    Phase2_OnValueChangedTextDesc();
                    s2_confirmButton.SetActive(false);
                    s2_mask.SetActive(true);

                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_select_characters", soundsVfs);

                    yield return new WaitForSeconds(1.0f);

                    UIViewsController.instance.ShowHandHint(s2_characterPrefab.transform.parent, s2_characterPrefab.transform.parent, 2.0f, 25, true, UIViewsController.HHMode.CLICK);
                    break;

                case 2:
                    Phase3_OnValueChangedTextDesc();

                    UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_brief_desc", soundsVfs);

                    yield return new WaitForSeconds(1.0f);

                    UIViewsController.instance.ShowHandHint(s3_box_hint, s3_box_hint, 2.0f, 25, true, UIViewsController.HHMode.CLICK);
                    UIViewsController.instance.HideHandHint(3);
                    break;
            }

            ChallengeController.instance.ShowUICanvas();
            // The fade takes one second, but input is enabled at once.
            LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
            m_canvasGroupMain.interactable = true;
        }
    }
    //** Game

    public void OnDropCorrect(string id = "")
    {
        // Shared completion path. Level 0 calls it once per matched adjective, and levels 1 and 2
        // call it from FinishPhase2 and FinishPhase3 with an empty id.
        UIViewsController.instance.HideHandHint();

        m_canvasGroupMain.interactable = false;

        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        switch (currentLevel)
        {
            case 0:
                m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f);
                // Level 0 advances only on the fourth correct drop, after a 3-second delay.
                activityStepCount++;
                if(activityStepCount == 4)
                {
                    UIViewsController.instance.companionMsg.HideMessageNow();
                    ChallengeController.instance.leverBar.IncreaseLevelBar();
                    StartCoroutine(StartGame(3.0f));
                }
                break;

            case 1:
                m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f);
                UIViewsController.instance.companionMsg.HideMessageNow();
                ChallengeController.instance.leverBar.IncreaseLevelBar();
                StartCoroutine(StartGame(4.0f));
                break;

            case 2:
                UIViewsController.instance.companionMsg.HideMessageNow();
                ChallengeController.instance.leverBar.IncreaseLevelBar();
                // ShowMessageByID returns a duration, so the next StartGame waits for the message
                // plus one second.
                var t = UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_very_good_context", soundsVfs);
                StartCoroutine(StartGame(t + 1.0f));
                break;

            default:
                break;
        }        
    }

    /// <summary>
    /// Plays the wrong and try-again sounds without changing any state.
    /// TaleCharacter_Option.Validate clears its card reference so the option can be dropped again.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f);
    }

    #region Phase 2
    /// <summary>
    /// Expects a transform named by a character id. It loads that sprite into the preview, hides
    /// the portrait grid, shows the confirm button and plays the character's name sound.
    /// </summary>
    public void Phase2_SetCharacterSelection(Transform charName)
    {
        s2_imagePreview.sprite = vfs.Get<Sprite>(charName.name);
        s2_characterPrefab.transform.parent.gameObject.SetActive(false);
        s2_confirmButton.SetActive(true);
        s2_mask.SetActive(false);
        PlaySound(charName.name);

        UIViewsController.instance.HideHandHint();
        UIViewsController.instance.ShowHandHint(s2_box_hint, s2_box_hint, 2.0f, 25, true, UIViewsController.HHMode.CLICK);
        UIViewsController.instance.HideHandHint(3);
    }

    /// <summary>
    /// 0 means too few words, 1 means ready (one click shows the download state) and 2 means
    /// download armed (the next click saves).
    /// </summary>
    int phase2_buttonState = 0;
    void Phase2_OnValueChangedTextDesc()
    {
        phase2_buttonState = 0;
        var col = colorButtonNormal;        
        // Split on single spaces counts pieces, not words. "a b c d" gives 4 pieces, which is more
        // than 3, so the button is ready. "a  b c" gives 4 pieces too, because the double space
        // adds an empty entry.
        if (s2_textInput.text.Split(' ').Length > 3)
        {
            col = colorButtonReady;
            phase2_buttonState = 1;
        }
        s2_confirmButton.GetComponent<Image>().color = col;
        s2_confirmButton.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextUI("ui_ready");
    }

    /// <summary>
    /// The player needs two clicks to save: the first switches the button to download, and the
    /// second disables it and captures the screen. A click in state 0 does nothing.
    /// </summary>
    void Phase2_OnClickButtonConfirm()
    {
        switch (phase2_buttonState)
        {            
            case 1:
                UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_very_good_download", soundsVfs);

                s2_confirmButton.GetComponent<Image>().color = colorButtonDownload;
                s2_confirmButton.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextUI("ui_download");

                phase2_buttonState = 2;
                break;

            case 2:               
                s2_confirmButton.GetComponent<Button>().interactable = false;
                
                var t = UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_own_desc", soundsVfs);

                DownloadFile(s2_textInput.text);

                StartCoroutine(FinishPhase2(t));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Waits for the companion message plus half a second before completing the level.
    /// </summary>
    IEnumerator FinishPhase2(float t)
    {
        yield return new WaitForSeconds(t + 0.5f);
        OnDropCorrect();
    }
    #endregion

    #region Phase 3
    int phase3_buttonState = 0;
    void Phase3_OnValueChangedTextDesc()
    {
        phase3_buttonState = 0;
        var col = colorButtonNormal;
        // The same piece count as level 1, but it needs at least six pieces.
        if (s3_textInput.text.Split(' ').Length > 5)
        {
            col = colorButtonReady;
            phase3_buttonState = 1;
        }
        s3_confirmButton.GetComponent<Image>().color = col;
        s3_confirmButton.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextUI("ui_ready");
    }

    /// <summary>
    /// Follows the same two-click cycle as Phase2_OnClickButtonConfirm, but with a different
    /// closing message and the level 2 text.
    /// </summary>
    void Phase3_OnClickButtonConfirm()
    {
        switch (phase3_buttonState)
        {
            case 1:
                UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_very_good_download", soundsVfs);

                s3_confirmButton.GetComponent<Image>().color = colorButtonDownload;
                s3_confirmButton.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextUI("ui_download");

                phase3_buttonState = 2;
                break;

            case 2:
                s3_confirmButton.GetComponent<Button>().interactable = false;

                var t1 = UIViewsController.instance.companionMsg.ShowMessageByID("companion_adj_download_desc", soundsVfs);
                
                DownloadFile(s3_textInput.text);

                StartCoroutine(FinishPhase3(t1));
                break;

            default:
                break;
        }   
    }

    /// <summary>
    /// Waits for the returned message length plus half a second, then completes level 2 through
    /// OnDropCorrect.
    /// </summary>
    IEnumerator FinishPhase3(float t)
    {
        yield return new WaitForSeconds(t + 0.5f);
        OnDropCorrect();
    }
    #endregion

    public void DownloadFile(string data)
    {
        UIViewsController.instance.companionMsg.HideMessageNow();
        // The capture area starts at the origin and drops 10 pixels of width and a sixth of the
        // height. On a 1920 × 1080 screen it is 1910 × 900.
        var currentRect = new Rect(0, 0, Screen.width - 10, Screen.height - Screen.height / 6);
        // A GUID in "N" format gives 32 hex digits with no hyphens, so each save gets a new file
        // name.
        ScreenshotManager.SaveScreenshot("pleiq_adj_" + System.Guid.NewGuid().ToString("N"), "PleIQ", "png", currentRect);
    }

    public void PlaySound(string s)
    {
        // Plays on the first source in sounds, with the clip looked up by name. That name is an
        // adjective key in level 0 and a character id in level 1.
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>(s));
    }

    /// <summary>
    /// The only slug value sets an empty string, so the SetOptionInCard calls in OnDropCorrect and
    /// OnDropWrong are skipped.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Qualifying_Adjective_1:
                UNAME_AC = "";
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// Card for one character in level 0. It holds a text slot for each adjective and fills the slots
/// as matching options are dropped on it.
/// </summary>
public class TaleCharacter_Card : MonoBehaviour
{
    Image cardImage;

    public Transform qualifyOpt;
    List<Text> adjs = new List<Text>();

    TaleCharacter taleCharacter;

    /// <summary>
    /// Makes one slot clone per adjective and then blanks every slot. Calling it twice on the same
    /// card would add a second set of slots.
    /// </summary>
    public void SetData(VFS vfs, TaleCharacter tc)
    {
        taleCharacter = tc;
        cardImage = GetComponent<Image>();
        cardImage.sprite = vfs.Get<Sprite>(taleCharacter.id);

        foreach (string adj in taleCharacter.adjectives)
        {
            var opt = Instantiate(qualifyOpt, qualifyOpt.parent);
            opt.name = adj;
            adjs.Add(opt.GetChild(0).GetComponent<Text>());
            opt.gameObject.SetActive(true);
        }

        foreach (Text t in adjs)
        {
            t.text = "";
        }
    }

    /// <summary>
    /// Compares case-insensitively, so "Big" matches "big". Besides returning the result, it
    /// reports the drop to the challenge and, on a match, writes the word into the next free slot.
    /// </summary>
    public bool ContainsAdjective(string adj)
    {
        bool answer = false;
        foreach (string a in taleCharacter.adjectives)
        {
            if (a.ToLower() == adj.ToLower())
            {
                answer = true;
                break;
            }
        }

        if(answer)
        {
            Challenge_LIN_VIS_Qualifying_Adjective_1.instance.OnDropCorrect(adj);
            PutValueBelowChar(adj.ToLower());
        }
        else
        {
            Challenge_LIN_VIS_Qualifying_Adjective_1.instance.OnDropWrong(adj);
        }

        return answer;
    }

    /// <summary>
    /// Fills the first empty slot with the localized word. With two adjectives there are two slots,
    /// and once both are full the call changes nothing.
    /// </summary>
    void PutValueBelowChar(string adj)
    {
        foreach (Text t in adjs)
        {
            if(string.IsNullOrEmpty(t.text))
            {
                t.text = DataController.instance.GetTextNameCharacter(adj).ToLower();
                break;
            }
        }
    }
}

/// <summary>
/// Draggable adjective in level 0. It remembers which card it overlaps, so Validate can check the
/// drop against that card.
/// </summary>
public class TaleCharacter_Option : MonoBehaviour
{
    public string id;
    public Text optText;

    TaleCharacter_Card tcc = null;

    /// <summary>
    /// id keeps the raw key used for matching and for the sound, while the label shows the
    /// localized text in lower case.
    /// </summary>
    public void SetData(string adjective)
    {
        id = adjective;
        optText.text = DataController.instance.GetTextNameCharacter(adjective).ToLower();
    }

    /// <summary>
    /// Does nothing unless a card is overlapped. On a match the option destroys itself. On a miss
    /// it forgets the card, so another Validate does nothing until the option enters a card again.
    /// </summary>
    public void Validate()
    {
        if (tcc != null)
        {
            if (tcc.ContainsAdjective(id))
            {
                Destroy(this.gameObject);
            }
            else
            {
                tcc = null;
            }
        }
    }

    public void PlayName()
    {
        // Plays the sound named by the adjective key.
        Challenge_LIN_VIS_Qualifying_Adjective_1.instance.PlaySound(id);
    }

    /// <summary>
    /// The card from the most recent trigger entry wins. Leaving that card clears it, and
    /// touching a non-card collider sets it to null.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        tcc = collision.GetComponent<TaleCharacter_Card>();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Clears the card only when leaving that same card. Exiting any other collider keeps the
        // current target.
        if (tcc != null && collision.GetComponent<TaleCharacter_Card>() == tcc)
            tcc = null;
    }
}
