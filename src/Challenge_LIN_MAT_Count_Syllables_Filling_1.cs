/*
 * Runs a syllable-counting activity. Each round draws one word for the current level from the
 * active slug's list, lays out its letters coloured by syllable, shows a 3D object for it and
 * creates a row of circles for the child to paint, one per syllable. Start fills the word list and
 * level table, then GameFlow either advances the level or calls NewGame, which builds the round
 * and plays the spoken question. Holes call back through the static instance: OptionGood when a
 * circle is filled in turn, OptionBad when a circle is dragged out of turn. The shared counter
 * currentCircleToPaint names the next circle and resets to 1 once the word is done, after which
 * GameFlow runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_MAT_Count_Syllables_Filling_1 : Challenge
{
    public RectTransform rectAllWordContainer;
    public RectTransform rectWordContainerBG;
    public RectTransform rectWordContainer;
    /// <summary>
    /// Word pool for the selected slug. Each entry's level field decides which game level may draw
    /// it, and picked marks words already used so NewGame skips them.
    /// </summary>
    List<SylWord> words = new List<SylWord>();
    private SyllableController m_syllableController;
    GridLayoutGroup glg;
    public RectTransform rectOptionsContainer;
    public GameObject letterPrefab;
    public GameObject fillHolePrefab;
    public GameObject canvas3DExperience;
    /// <summary>
    /// Letter objects of the current word in reading order, passed to the syllable controller to
    /// animate or sound them; NewGame rebuilds the list.
    /// </summary>
    List<Count_Syllables_Letter> currentSylInGame = new List<Count_Syllables_Letter>();
    /// <summary>
    /// Holes of the current round in creation order, so index n-1 is the hole with circlePosition
    /// n; OptionBad uses this to flag the hole that should be painted next.
    /// </summary>
    List<Count_Syllable_Filling_Hole> currentHolesInGame = new List<Count_Syllable_Filling_Hole>();
    /// <summary>
    /// When true, the letters stay hidden until the spoken question ends and then pop in; when
    /// false, only OptionBad reveals them.
    /// </summary>
    bool visualHelpAtBeginning = true;

    /// <summary>
    /// Set in Awake so each hole can reach the running challenge without holding a reference.
    /// </summary>
    public static Challenge_LIN_MAT_Count_Syllables_Filling_1 instance;
    NorriRex.Level[] challengeLevels;
    /// <summary>
    /// Circle count per level, indexed by level number minus one; with 5 everywhere, every round
    /// shows five circles whatever the word's syllable count.
    /// </summary>
    int[] challengeLevelsOptions;
    NorriRex.Level level;

    public enum Slug
    {
        LIN_MAT_Count_Syllables_Filling_1,
        LIN_MAT_Count_Syllables_Filling_2,
        LIN_MAT_Count_Syllables_Filling_3,
        LIN_MAT_Count_Syllables_Filling_4,
    }
    public static string activitySlug = "";
    public Slug slug;
    SylWord currentWord;
    public bool blockInteraction = false;
    [Header("GAME")]
    private string UNAME_AC = "";

    /// <summary>
    /// One-based position of the circle that must be painted next. Holes compare their
    /// circlePosition with it, and it also picks the syllable to animate.
    /// </summary>
    public int currentCircleToPaint = 1;
    /// <summary>
    /// One-based index into challengeLevels.
    /// </summary>
    int currentLevel = 1;

    void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        glg = rectOptionsContainer.GetComponent<GridLayoutGroup>();
    }


    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        // Three lookups: general assets, spoken sounds and syllable recordings, each given its own
        // list of locations.
        vfs = new VFS();
        soundsVfs = new VFS();
        syllablesVfs = new VFS();

        // With a bundle manager present, assets come from bundles under paths keyed by the
        // upper-case language code; otherwise project folders are used.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            syllablesVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            syllablesVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_Filling_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_Filling_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_Filling_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");

            syllablesVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        // The slug chosen on the component selects the word list, the level table and the tag
        // passed to SetOptionInCard.
        activitySlug = slug.ToString();
        switch (activitySlug)
        {
            case "LIN_MAT_Count_Syllables_Filling_1":
                UNAME_AC = "UAC_CSF1";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2)
                };
                challengeLevelsOptions = new int[] { 5, 5, 5 };
                words.Add(new SylWord(1, "monkey", true, 0));
                words.Add(new SylWord(1, "pig", true, 0));
                words.Add(new SylWord(1, "bear", true, 0));
                words.Add(new SylWord(2, "penguin", true, 0));
                words.Add(new SylWord(2, "horse", true, 0));
                words.Add(new SylWord(2, "rabbit", true, 0));
                words.Add(new SylWord(3, "elephant", true, 0));
                words.Add(new SylWord(3, "bat", true, 0));
                words.Add(new SylWord(3, "butterfly", true, 0));
                break;
            case "LIN_MAT_Count_Syllables_Filling_2":
                UNAME_AC = "UAC_CSF2";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2)
                };
                challengeLevelsOptions = new int[] { 5, 5, 5 };
                words.Add(new SylWord(1, "harp", true, 0));
                words.Add(new SylWord(1, "drum", true, 0));
                words.Add(new SylWord(1, "fiddle", true, 0));
                words.Add(new SylWord(1, "piano", true, 0));
                words.Add(new SylWord(2, "maracas_cl", true, 0));
                words.Add(new SylWord(2, "guitar", true, 0));
                words.Add(new SylWord(2, "triangle", true, 0));
                words.Add(new SylWord(3, "xylophone_cl", true, 0));
                words.Add(new SylWord(3, "trumpet", true, 0));
                // This slug swaps one level-3 word depending on
                // DataController.instance.FromChile().
                if (DataController.instance.FromChile())
                {
                    words.Add(new SylWord(3, "gramophone", true, 0));
                }
                else
                {
                    words.Add(new SylWord(3, "microphone", true, 0));
                }
                words.Add(new SylWord(3, "tambourine", true, 0));
                break;
            case "LIN_MAT_Count_Syllables_Filling_3":
                UNAME_AC = "UAC_CSF3";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2)
                };
                challengeLevelsOptions = new int[] { 5, 5, 5 };
                words.Add(new SylWord(1, "fish", true, 0));
                words.Add(new SylWord(1, "blackboard", true, 0));
                words.Add(new SylWord(1, "shoe", true, 0));
                words.Add(new SylWord(1, "cup", true, 0));
                words.Add(new SylWord(1, "leaf", true, 0));
                words.Add(new SylWord(1, "ball_pelota", true, 0));
                words.Add(new SylWord(2, "guitar", true, 0));
                words.Add(new SylWord(2, "ghost", true, 0));
                words.Add(new SylWord(2, "apple", true, 0));
                words.Add(new SylWord(2, "heart", true, 0));
                words.Add(new SylWord(2, "pencil", true, 0));
                words.Add(new SylWord(3, "dinosaur", true, 0));
                words.Add(new SylWord(3, "elephant", true, 0));
                words.Add(new SylWord(3, "killer_whale", true, 0));
                words.Add(new SylWord(3, "zeppelin", true, 0));
                words.Add(new SylWord(3, "carrot", true, 0));
                break;
            case "LIN_MAT_Count_Syllables_Filling_4":
                UNAME_AC = "UAC_CSF4";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 2),
                    new NorriRex.Level(3, 2)
                };
                challengeLevelsOptions = new int[] { 5, 5, 5 };
                words.Add(new SylWord(1, "flower", true, 0));
                words.Add(new SylWord(1, "clock", true, 0));
                words.Add(new SylWord(1, "island", true, 0));
                words.Add(new SylWord(1, "sun", true, 0));
                words.Add(new SylWord(1, "monkey", true, 0));
                words.Add(new SylWord(1, "map", true, 0));
                words.Add(new SylWord(1, "cat", true, 0));
                words.Add(new SylWord(1, "boat", true, 0));
                words.Add(new SylWord(1, "bear", true, 0));
                words.Add(new SylWord(1, "dolphin", true, 0));
                words.Add(new SylWord(1, "bed", true, 0));
                words.Add(new SylWord(1, "volcano", true, 0));
                words.Add(new SylWord(2, "trumpet", true, 0));
                words.Add(new SylWord(2, "rocket", true, 0));
                words.Add(new SylWord(2, "star", true, 0));
                words.Add(new SylWord(2, "jupiter", true, 0));
                words.Add(new SylWord(2, "horse", true, 0));
                words.Add(new SylWord(2, "turtle", true, 0));
                words.Add(new SylWord(3, "chocolate", true, 0));
                words.Add(new SylWord(3, "bat", true, 0));
                words.Add(new SylWord(3, "butterfly", true, 0));
                words.Add(new SylWord(3, "xylophone", true, 0));
                words.Add(new SylWord(3, "unicorn", true, 0));
                break;
            default:
                break;
        }
        // The word strip is scaled down more on devices that are not tablets.
        if (WelveLorInfo.IsTablet())
        {
            rectAllWordContainer.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            rectAllWordContainer.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }


        // Marks the challenge as started, then runs the first round through GameFlow.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        GameFlow();
    }

    /// <summary>
    /// Decides the next step after a word. If the current level's win check passes, the level
    /// counter advances and the progress screen follows: as the end of the challenge once past the
    /// last level (currentLevel becoming 4 with three levels), or before the next level's first
    /// round. Otherwise another round of the same level starts.
    /// </summary>
    void GameFlow()
    {
        level = challengeLevels[currentLevel - 1];
        ChallengeController.instance.ShowUICanvas();
        if (level.CheckIfWin())
        {
            currentLevel++;
            if (currentLevel > challengeLevels.Length)
            {
                Debug.Log("GAME COMPLETE!!");
                //eoc screen
                ChallengeController.instance.finishChallenge = true;
                StartCoroutine(ShowProgressScreen());
            }
            else
            {
                ClearGame();
                StartCoroutine(ShowProgressScreen());
            }
        }
        else
        {
            NewGame();
        }
    }
    /// <summary>
    /// Shows the level-completed scene for the level just finished (currentLevel - 1, because
    /// GameFlow has already advanced it), waits timeShowLevelCompleted, then starts the next
    /// level's first round unless the challenge is finished.
    /// </summary>
    IEnumerator ShowProgressScreen()
    {
        ChallengeController.instance.HideUICanvas();

        SetCameraElements3DInLevelCompleted(currentLevel - 1, GetComponent<Canvas>());

        yield return new WaitForSeconds(timeShowLevelCompleted);
        FinishLevelCompleted(GetComponent<Canvas>(), currentLevel - 1);
        if (!ChallengeController.instance.finishChallenge)
        {
            level = challengeLevels[currentLevel - 1];
            NewGame();
        }

    }

    /// <summary>
    /// Destroys the previous round's letters, circles and 3D object and forgets the holes; NewGame
    /// resets the letter list separately.
    /// </summary>
    void ClearGame()
    {
        foreach (Transform child in rectWordContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in rectOptionsContainer)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in canvas3DExperience.transform)
        {
            Destroy(child.gameObject);
        }
        currentHolesInGame = new List<Count_Syllable_Filling_Hole>();



    }
    void NewGame()
    {
        ClearGame();
        ChallengeController.instance.ShowUICanvas();

        // Holes ignore pointer-down while this is true, and it stays set through the spoken
        // question.
        blockInteraction = true;
        currentSylInGame = new List<Count_Syllables_Letter>();
        List<SylWord> candidates = new List<SylWord>();


        // Candidates are the not-yet-picked words of the current level; the first element of the
        // shuffled array becomes the round's word.
        currentWord = null;
        foreach (SylWord w in words)
        {
            if (w.level == currentLevel)
            {
                if (w.picked == false)
                {
                    candidates.Add(w);
                }
            }
        }
        SylWord[] t = null;

        t = m_syllableController.ShuffleArray(candidates.ToArray());
        currentWord = t[0];
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_syllables_filling_question_part_1") + " " + DataController.instance.GetTextNameCharacter(currentWord.id).ToLower() + "? " + DataController.instance.GetTextActivities("companion_syllables_filling_question_part_2") + " " + DataController.instance.GetTextNameCharacter(currentWord.id).ToLower() + ".");
        // Marks the chosen word as picked by matching its text; only the first match is marked
        // before the search stops.
        foreach (SylWord w in words)
        {
            if (w.word == currentWord.word)
            {
                w.picked = true;
                break;
            }
        }


        if (!visualHelpAtBeginning)
        {
            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
        }
        float totalWidth = 0;
        //CREATE LETTERS CONTAINER
        foreach (string syl in currentWord.syllables)
        {
            char[] lettersForSyl = syl.ToCharArray();
            Color col = m_syllableController.GetSecuencialColor();
            int nLetter = 0;
            foreach (char l in lettersForSyl)
            {
                GameObject letterObj = Instantiate(letterPrefab, rectWordContainer);

                Count_Syllables_Letter letter = letterObj.GetComponent<Count_Syllables_Letter>();
                letter.Set(l.ToString(), (letter.size * nLetter), col, syl);
                currentSylInGame.Add(letter);
                totalWidth += letter.size;
                nLetter++;
            }
        }
        // Strip width is the sum of letter sizes plus 30 of padding, so six letters of size 40
        // give 270, and the background copies it. The strip is then hidden until the question ends
        // or a mistake reveals it.
        rectWordContainer.sizeDelta = new Vector2(totalWidth + 30, rectWordContainer.sizeDelta.y);
        rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;
        rectWordContainer.gameObject.SetActive(false);
        rectWordContainerBG.gameObject.SetActive(false);


        //INSTANTIATE 3D EXPERIENCE
        obj3d = CreateExperience(currentWord, vfs, canvas3DExperience.transform, true);
        AddClickListener(obj3d, OnClickExperience);


        //CREATE FILLING AREA
        List<int> circles = new List<int>();
        // Circle count comes from the level's numLevel, not from the word, so there can be more
        // circles than syllables; only the first syllable-count circles ever need painting.
        for (int i = 0; i < challengeLevelsOptions[level.numLevel - 1]; i++)
        {
            circles.Add(0);
        }
        // Cell size is computed from canvas width and circle count, and the grid is constrained to
        // that many cells per row.
        float buttonSize = UIViewsController.instance.GetCardRatio(widthCanvas, circles.Count, 100);
        glg.spacing = UIViewsController.instance.GetSpacingRatio();
        glg.constraintCount = circles.Count;
        glg.cellSize = new Vector2(buttonSize, buttonSize);
        // Only the shuffled array's length is used; holes get positions 1 upward in creation
        // (child) order.
        int[] shuffle = m_syllableController.ShuffleArray(circles.ToArray());
        for (int i = 0; i < shuffle.Length; i++)
        {
            GameObject nFillHole = Instantiate(fillHolePrefab, rectOptionsContainer);
            Count_Syllable_Filling_Hole filHole = nFillHole.GetComponent<Count_Syllable_Filling_Hole>();
            filHole.Set(buttonSize, i + 1);
            currentHolesInGame.Add(filHole);
            // The first hole is kept as the target of the hand hint.
            if (i == 0)
            {
                firstCircle = nFillHole.GetComponent<RectTransform>();
            }
        }
        StartCoroutine(PlayAudioInstruction());
    }

    RectTransform firstCircle;
    bool hideHandHint = false;

    VFS vfs;
    VFS soundsVfs;
    VFS syllablesVfs;

    GameObject obj3d;
    GameObject obtTemp;


    /// <summary>
    /// Speaks the question as four clips in order (first part, word, second part, word), waiting
    /// for each clip's length plus a small gap and skipping any clip that is not found. It then
    /// shows the hand hint, reveals the letters when visual help is on and starts the syllable
    /// animation of the whole word.
    /// </summary>
    private IEnumerator PlayAudioInstruction()
    {
        UIViewsController.instance.companionMsg.ShowMessage();
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_syllables_filling_question_part_1", true);
        if (aEnv.clip != null)
        {
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.01f);
        }
        aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id, true);
        if (aEnv.clip != null)
        {
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);
        }
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_syllables_filling_question_part_2", true);
        if (aEnv.clip != null)
        {
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.01f);
        }
        aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id, true);
        if (aEnv.clip != null)
        {
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);
        }



        if (!hideHandHint)
        {
            // The hint points at the first hole until the first correct fill sets hideHandHint.
            // Nothing here resets that flag, so later rounds play without the hint.
            UIViewsController.instance.ShowHandHint(firstCircle, firstCircle, 1f, 25f, true, UIViewsController.HHMode.SCRAP);
        }

        if (visualHelpAtBeginning)
        {
            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
            LeanTween.scale(rectWordContainer.gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeOutElastic);
            LeanTween.scale(rectWordContainerBG.gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeOutElastic);
        }
        m_syllableController.AnimateSylAll(gameObject, currentSylInGame, syllablesVfs, 0, 0);
    }

    /// <summary>
    /// Clears the block set by NewGame and by a finished word, so holes accept presses again.
    /// </summary>
    public void EnableInteraction()
    {
        blockInteraction = false;
    }

    /// <summary>
    /// Handler attached to the round's 3D object in NewGame.
    /// </summary>
    public void OnClickExperience()
    {
        PinExperience(obj3d, soundsVfs);
    }

    /// <summary>
    /// Called by a hole when it is fully painted in turn. It records a correct answer, animates
    /// that hole's syllable before the counter moves, then advances the counter. The word is done
    /// once the counter passes the syllable count: for a 2-syllable word the second fill takes it
    /// from 2 to 3, and 3 &gt;= 3 holds. Input is then blocked, the level bar rises, the counter
    /// resets to 1, and GameFlow runs after the 3D animation's duration plus 1.5 s.
    /// </summary>
    public void OptionGood()
    {

        if (!hideHandHint)
        {
            UIViewsController.instance.HideHandHint();
            hideHandHint = true;
        }
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, true, UNAME_AC);
        AnimateSyl();

        currentCircleToPaint++;
        if (currentCircleToPaint >= currentWord.syllables.Count + 1)
        {
            blockInteraction = true;
            StartCoroutine(UIViewsController.instance.companionMsg.BeginHideMessage());
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            m_syllableController.PlayAudioSecuence(new AudioClip[2] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation(false) }, 0f);
            currentCircleToPaint = 1;
            Invoke("GameFlow", AnimateExperience(obj3d) + 1.5f);
        }
        else
        {
            m_syllableController.PlayAudioSecuence(new AudioClip[2] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation(false) }, 0f);
        }
    }

    /// <summary>
    /// Called by a hole dragged out of turn. It records a wrong answer, resets the level bar in
    /// normal mode, and flags and replays the hole and syllable due next. It also un-picks the
    /// level's other words so later rounds can draw them again, while the current word stays
    /// picked.
    /// </summary>
    public void OptionBad()
    {
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, false, UNAME_AC);
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        // With visual help off, a mistake is what reveals the letter strip.
        if (!visualHelpAtBeginning)
        {
            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
        }
        if (DataController.instance.IsNormalMode())
        {
            ChallengeController.instance.leverBar.ResetLevelBar();
        }
        currentHolesInGame[currentCircleToPaint - 1].ShowHint();
        AnimateSyl();
        foreach (SylWord w in words)
        {
            if (w.level == currentLevel)
            {
                if (w.id != currentWord.id)
                {
                    w.picked = false;
                }
            }
        }
    }

    /// <summary>
    /// Animates the syllable at currentCircleToPaint - 1, the one matching the next hole; the index
    /// is valid only while the counter is between 1 and the syllable count.
    /// </summary>
    public void AnimateSyl()
    {
        m_syllableController.AnimateSyl(currentWord, currentSylInGame, syllablesVfs, currentWord.syllables[currentCircleToPaint - 1]);
    }

    /// <summary>
    /// Plays only when the sound is not already playing, so holes can call this on every brush
    /// stamp without restarting it; the clip is loaded on first use.
    /// </summary>
    public void PlayePencilSound()
    {
        if (!sounds[0].isPlaying)
        {
            if (sounds[0].clip == null)
            {
                sounds[0].clip = GetAudioClip("Effects/Pencil_Noise2", "EN");
            }
            sounds[0].Play();
        }
    }

    /// <summary>
    /// Stops only once PlayePencilSound has loaded a clip.
    /// </summary>
    public void StopPencilSound()
    {
        if (sounds[0].clip != null)
        {
            sounds[0].Stop();
        }
        

    }
}
