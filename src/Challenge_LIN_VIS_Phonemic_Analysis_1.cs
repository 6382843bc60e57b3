/*
 * Runs a word game in three levels: each word is shown with one extra vowel inserted, and the
 * player must drag that extra letter to a drop zone. WordMixed stores a word, its level and its
 * insertion map, builds the scrambled string and says which shown position holds the inserted
 * letter. Start sets up the asset lookups and the shuffled word list, then StartGame picks the
 * next unused word for the current level, builds the picture card and one letter card per
 * character, and fades them in timed to the instruction audio. The public On* methods are the
 * entry points for card input. A correct drop runs CorrectAnimationCR, which calls StartGame
 * again, and StartGame advances levels when Level.CheckIfWin reports it until finishChallenge is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

/// <summary>
/// Pairs a word with the letters to insert into it; the keys are character indexes used by
/// string.Insert, and each word built in Start has exactly one entry.
/// </summary>
[System.Serializable]
public class WordMixed
{
    public int level;
    public SylWord word;
    public bool picked;
    /// <summary>
    /// The constructor replaces this with the caller's dictionary by reference, not a copy, so
    /// later changes to that dictionary would show up here.
    /// </summary>
    Dictionary<int, string> insertData = new Dictionary<int, string>();

    public WordMixed(int lv, string sw, Dictionary<int,string> insert)
    {
        level = lv;
        word = new SylWord(lv, sw, true, 0);
        insertData = insert;
        picked = false;
    }
    /// <summary>
    /// Inserts each entry into word.word in dictionary enumeration order; for example, a word
    /// "abcd" with {1:"x"} gives "axbcd". Every key must be no greater than the current string
    /// length, or Insert throws.
    /// </summary>
    public string GetMixed()
    {
        string mix = word.word;
        foreach (KeyValuePair<int, string> d in insertData)
        {
            mix = mix.Insert(d.Key, d.Value);
        }
        return mix;
    }

    /// <summary>
    /// Returns true only when an entry's key equals pos and its value matches c ignoring case; for
    /// "axbcd" from {1:"x"}, (1,'X') is true, while (1,'b') or an 'x' at another index is false.
    /// With a single insertion, the key is also the letter's index in GetMixed's result, which is
    /// the index StartGame passes in.
    /// </summary>
    public bool IsMixedChar(int pos, char c)
    {
        foreach (KeyValuePair<int, string> d in insertData)
        {
            if (d.Value.ToLower() == c.ToString().ToLower())
            {
                if (d.Key.Equals(pos)) {
                    return true;
                }
            }
        }
        return false;
    }
}

public class Challenge_LIN_VIS_Phonemic_Analysis_1 : Challenge
{
    [Header("=== GAME ===")]
    private string UNAME_AC = "";
    public GameObject cardPrefab;
    public GameObject letterPrefab;
    public ParticleSystem fxParticleSystemCorrect;
    public GridLayoutGroup m_gridLayoutGroupRawImage;
    public GridLayoutGroup m_gridLayoutGroupCards;
    public GridLayoutGroup m_gridLayoutGroupOptions;
    public GridLayoutGroup m_gridLayoutGroupDropZone;
    public Transform experience3dContainer;
    public RawImage m_rawImageExperience3D;
    public Camera m_camera3D;

    public GameObject imageRecycleBinCheck;
    public Image m_imageBin;

    /// <summary>
    /// Letter cards of the current round, rebuilt in StartGame and switched to interactable only
    /// after the fade-in finishes.
    /// </summary>
    public List<SimpleCharCard> charCardsInGame = new List<SimpleCharCard>();
    public List<WordMixed> words = new List<WordMixed>();
    /// <summary>
    /// Shuffled once in Start; StartGame walks it in order and uses each word's picked flag so no
    /// word is shown twice.
    /// </summary>
    WordMixed[] wordsShuffle;
    WordMixed currentWord;
    /// <summary>
    /// Filled in Awake in the order cards, options, drop zone; StartGame fades these by index 0, 2,
    /// 1, so the order matters.
    /// </summary>
    private List<CanvasGroup> canvasList = new List<CanvasGroup>();
    /// <summary>
    /// True until the first correct drop, so the drag hint is shown only for the first word.
    /// </summary>
    bool handHintShow = true;
    /// <summary>
    /// Animator on the current picture card; CorrectAnimationCR also uses it to reach the card's
    /// transform, image and GameObject before destroying it.
    /// </summary>
    Animator experienceCard;
    ChallengeCard currentCard;

    // ==========================================================
    int currentLevel = 0;
    Level[] challengeLevels;
    Level level;
    private VFS vfs;
    private VFS soundsVfs;
    SyllableController m_syllableController;

    private Transform handHintFrom;

    /// <summary>
    /// Each of the three grids needs a CanvasGroup, or a null entry is stored and the later fades
    /// fail.
    /// </summary>
    void Awake()
    {
        m_syllableController = GetComponent<SyllableController>();
        canvasList.Add(m_gridLayoutGroupCards.GetComponent<CanvasGroup>());
        canvasList.Add(m_gridLayoutGroupOptions.GetComponent<CanvasGroup>());
        canvasList.Add(m_gridLayoutGroupDropZone.GetComponent<CanvasGroup>());
    }

    /// <summary>
    /// Coroutine that builds two lookup chains: vfs for textures and prefabs, soundsVfs for audio.
    /// Locations are added from most specific (language folder) to most general, with one set for
    /// the asset-bundle manager and another for plain folder paths.
    /// </summary>
    IEnumerator Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();

        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Phonemic_Analysis_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Phonemic_Analysis_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Phonemic_Analysis_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Phonemic_Analysis_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        yield return new WaitForSeconds(0.1f);

        // GAME
        UNAME_AC = "UAC_PAPNS1";

        // 3 levels
        challengeLevels = new Level[] { new Level(1, 2), new Level(2, 2), new Level(3, 2) };

        //-------------------------------------------------------------------------
        // PALABRAS
        //-------------------------------------------------------------------------
        Dictionary<int, string> dic = new Dictionary<int, string>();
        // Level 1 has three words, level 2 four and level 3 three; each gets one vowel inserted at
        // the given index.
        dic.Add(4, "e");
        words.Add(new WordMixed(1, "wood_stick", dic));
        // A new dictionary is needed for each word because WordMixed keeps the reference it
        // receives.
        dic = new Dictionary<int, string>();
        dic.Add(3, "e");
        words.Add(new WordMixed(1, "table", dic));
        dic = new Dictionary<int, string>();
        dic.Add(1, "a");
        words.Add(new WordMixed(1, "mime", dic));

        dic = new Dictionary<int, string>();
        dic.Add(2, "u");
        words.Add(new WordMixed(2, "weight", dic));
        dic = new Dictionary<int, string>();
        dic.Add(3, "i");
        words.Add(new WordMixed(2, "salt", dic));
        dic = new Dictionary<int, string>();
        dic.Add(1, "u");
        words.Add(new WordMixed(2, "hair", dic));
        dic = new Dictionary<int, string>();
        dic.Add(3, "e");
        words.Add(new WordMixed(2, "map", dic));

        dic = new Dictionary<int, string>();
        // The first level-3 word depends on the player's region; either way, level 3 keeps three
        // words.
        if (DataController.instance.FromChile())
        {
            dic.Add(2, "o");
            words.Add(new WordMixed(3, "mate_herb", dic));
        }
        else
        {
            dic.Add(0, "o");
            words.Add(new WordMixed(3, "monkey", dic));
        }

        dic = new Dictionary<int, string>();
        dic.Add(2, "i");
        words.Add(new WordMixed(3, "cougar", dic));
        dic = new Dictionary<int, string>();
        dic.Add(0, "u");
        words.Add(new WordMixed(3, "bear", dic));

        // Only the order within a level is random; StartGame still filters by level.
        wordsShuffle = m_syllableController.Shuffle(words.ToArray());

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        // The same render texture is the 3D camera's target and the RawImage's texture, so the 3D
        // experience appears inside the UI.
        RenderTexture textureExperience3D = vfs.Get<RenderTexture>("textures/Experience_in_UI");
        m_rawImageExperience3D.texture = textureExperience3D;
        m_camera3D.targetTexture = textureExperience3D;

        m_imageBin.sprite = vfs.Get<Sprite>("textures/recycle-bin-19");
        // Hides everything before the first round; StartGame clears again after its delay.
        ClearGame();
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Hides the bin check and raw image, sets the three canvases to transparent and destroys the
    /// picture card, letter cards and 3D objects. Children of the drop zone are left in place.
    /// Destroy takes effect at the end of the frame, so the loops are not affected by their own
    /// removals.
    /// </summary>
    void ClearGame()
    {
        imageRecycleBinCheck.SetActive(false);
        m_gridLayoutGroupRawImage.gameObject.SetActive(false);
        foreach (CanvasGroup canvas in canvasList)
        {
            canvas.alpha = 0;
        }
        foreach (Transform child in m_gridLayoutGroupCards.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in m_gridLayoutGroupOptions.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in experience3dContainer)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// startDelay is 0.5 seconds on the first call; after a correct answer it is the length of the
    /// audio and animation plus one second.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // NEXT LEVEL ?
        if (level.CheckIfWin())
        {
            // The level-completed display is shown both when moving to the next level and when the
            // last level ends; once finishChallenge is set, no new round is built.
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();

            // currentLevel counts from 0 while word levels count from 1, so a 1 is added; the
            // first unpicked match becomes the current word.
            foreach (WordMixed at in wordsShuffle)
            {
                if (!at.picked && at.level == currentLevel + 1)
                {
                    at.picked = true;
                    currentWord = at;
                    break;
                }
            }

            float ratio = UIViewsController.instance.GetCardRatio(widthCanvas, 1, 100);
            m_gridLayoutGroupCards.cellSize = new Vector2(ratio, ratio);
            m_gridLayoutGroupDropZone.cellSize = new Vector2(ratio, ratio);
            // The 3D image cell is 1.5 times the picture card; for a ratio of 100 that gives 150
            // by 150.
            m_gridLayoutGroupRawImage.cellSize = new Vector2(ratio * 1.5f, ratio * 1.5f);

            // INSTANCE
            GameObject card = Instantiate(cardPrefab, m_gridLayoutGroupCards.transform);
            currentCard = card.GetComponent<ChallengeCard>();
            experienceCard = card.GetComponent<Animator>();
            currentCard.Set(gameObject, currentWord.word.id, vfs, true);
            // The picture card stays locked until the fade sequence finishes.
            currentCard.interaction = false;
            m_gridLayoutGroupCards.enabled = true;

            charCardsInGame = new List<SimpleCharCard>();
            m_gridLayoutGroupOptions.enabled = true;

            string mixed = currentWord.GetMixed();
            // i is the index in the mixed string, so only the inserted letter gets m true; that
            // card also becomes the start point of the hand hint.
            int i = 0;
            foreach (char c in mixed.ToCharArray())
            {
                bool m = currentWord.IsMixedChar(i, c);
                GameObject lab = Instantiate(letterPrefab, m_gridLayoutGroupOptions.transform);
                SimpleCharCard sc = lab.GetComponent<SimpleCharCard>();
                sc.Set(gameObject, "drop_area", c, Color.black, m, i);
                if (m && handHintShow) {
                    handHintFrom = sc.transform;
                }
                charCardsInGame.Add(sc);
                i++;
            }

            // Sizes the letters for the word length plus one, which equals the mixed length when
            // one letter is inserted; constraintCount is set to that same number of letters.
            ratio = UIViewsController.instance.GetCardRatio(widthCanvas, currentWord.word.word.ToCharArray().Length + 1, 50);
            m_gridLayoutGroupOptions.constraintCount = mixed.ToCharArray().Length;
            m_gridLayoutGroupOptions.cellSize = new Vector2(ratio, ratio);

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_discover_extra_sound_and_drag_to_bin") + " " + currentWord.word.word);
            UIViewsController.instance.companionMsg.ShowMessage();
            // PlayAudioSecuence returns the total clip time, which is split into thirds: cards,
            // then drop zone, then letters; for example, 6 seconds gives a fade every 2 seconds.
            float timeAnim = m_syllableController.PlayAudioSecuence(new AudioClip[] {
                    soundsVfs.Get<AudioClip>("Instructions/companion_discover_extra_sound_and_drag_to_bin"), 
                    soundsVfs.Get<AudioClip>(currentWord.word.id)});

            LeanTween.alphaCanvas(canvasList[0], 1f, 1f);
            yield return new WaitForSeconds(timeAnim / 3);
            LeanTween.alphaCanvas(canvasList[2], 1f, 1f);
            yield return new WaitForSeconds(timeAnim / 3);
            LeanTween.alphaCanvas(canvasList[1], 1f, 0.2f);
            yield return new WaitForSeconds(timeAnim / 3);

            // With the grid disabled, it no longer moves the letters while they are being dragged.
            m_gridLayoutGroupOptions.enabled = false;

            foreach(SimpleCharCard c in charCardsInGame) {
                c.interactable = true;
            }
            currentCard.interaction = true;
            if (handHintShow)
            {
                UIViewsController.instance.ShowHandHint(handHintFrom, m_gridLayoutGroupDropZone.transform, 2.0f, 25, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Looks up a clip named after the letter, then tries the same name with "_1"; stopping the
    /// source first keeps sounds from overlapping.
    /// </summary>
    public void OnTouchCharCard(char c){
        AudioClip audioClip = soundsVfs.Get<AudioClip>(c.ToString());
        if (audioClip == null) audioClip = soundsVfs.Get<AudioClip>(c.ToString() + "_1");

        aEnv.Stop();
        aEnv.PlayOneShot(audioClip);
    }

    /// <summary>
    /// Records a correct answer, locks the card, hides the first-time hint, pops the bin check in
    /// from zero scale, and then replaces the mixed letters with the correct word as
    /// non-interactive cards laid out by the re-enabled grid.
    /// </summary>
    public void OnReleaseCharCardCorrect(char c){
        ChallengeController.instance.SetOptionInCard(currentWord.word.idNormalized, true, UNAME_AC);
        currentCard.interaction = false;
        if (handHintShow)
        {
            UIViewsController.instance.HideHandHint();
            handHintShow = false;
        }
        imageRecycleBinCheck.transform.localScale = Vector2.zero;
        imageRecycleBinCheck.SetActive(true);
        LeanTween.scale(imageRecycleBinCheck, Vector2.one, 0.5f).setEaseOutBounce();
        foreach (Transform child in m_gridLayoutGroupOptions.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (char lc in currentWord.word.word.ToCharArray())
        {
            GameObject lab = Instantiate(letterPrefab, m_gridLayoutGroupOptions.transform);
            SimpleCharCard sc = lab.GetComponent<SimpleCharCard>();
            sc.Set(this.gameObject, "", lc, Color.black, false);
        }
        m_gridLayoutGroupOptions.enabled = true;

        UIViewsController.instance.companionMsg.HideMessageNow();
        m_syllableController.PlayAudioSecuence(new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"), 
                soundsVfs.Get<AudioClip>(currentWord.word.id)});

        StartCoroutine(CorrectAnimationCR());
    }

    /// <summary>
    /// The grid and the Animator are disabled so they don't override the manual scale and position
    /// changes made below.
    /// </summary>
    IEnumerator CorrectAnimationCR() {
        m_gridLayoutGroupCards.enabled = false;
        experienceCard.enabled = false;
        
        yield return new WaitForSeconds(1f);

        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("experience_explosion"));
        RectTransform rect = experienceCard.GetComponent<RectTransform>();
        Image img = experienceCard.GetComponentInChildren<Image>();
        Vector2 initpos = rect.anchoredPosition;
        float t = 0;
        // Runs for about one second of frames: the card grows to 1.1 times its size, jitters by -2
        // to 1 units (the integer Random.Range excludes its maximum) and tints toward yellow.
        while(t < 1) {
            experienceCard.transform.localScale = Vector2.Lerp(Vector2.one, Vector2.one * 1.1f, t);
            rect.anchoredPosition = new Vector2(initpos.x + Random.Range(-2, 2), initpos.y + Random.Range(-2, 2));
            img.color = Color.Lerp(Color.white, Color.yellow, t);
            t += Time.deltaTime;
            yield return null;
        }
        Destroy(experienceCard.gameObject);


        fxParticleSystemCorrect.Play();

        m_gridLayoutGroupRawImage.gameObject.SetActive(true);

        // The congratulation clip time plus the experience animation time becomes the delay before
        // the next round.
        float currentTime = m_syllableController.PlayAudioSecuence(new AudioClip[] {
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });

        GameObject experience = CreateExperience(currentWord.word,
            vfs, experience3dContainer, true, 0f);
        currentTime += AnimateExperience(experience, 0, true);

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(currentTime + 1f));
    }

    /// <summary>
    /// Only records the wrong answer and plays the error sound; the round stays open for another
    /// try.
    /// </summary>
    public void OnReleaseCharCardWrong(char c){
        ChallengeController.instance.SetOptionInCard(currentWord.word.idNormalized, false, UNAME_AC);
        m_syllableController.PlayAudioSecuence(new AudioClip[] {GetAudioClip("Touch/card_wrong", "EN")});
    }

    /// <summary>
    /// Replays the word's audio only when nothing is already playing on the source, so repeated
    /// taps don't stack.
    /// </summary>
    public void OnTouchCard() {
        if (!aEnv.isPlaying) {
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(currentWord.word.id));
        }
    }
}
