/*
 * Runs a syllable-counting round for one of three activity variants chosen by the static
 * activitySlug, which must be set before Start. Start fills the word list, the per-level
 * distractor counts and the asset search paths, then calls GameFlow. GameFlow either builds a new
 * round with NewGame or, once the current level reports a win, moves to the next level through
 * ShowProgressScreen. Each round spells the chosen word as coloured letters grouped by syllable,
 * spawns a 3D object and one number card per option, and unlocks input only after the instruction
 * and word audio finish. The cards call OptionGood or OptionBad, and letters reach AnimateSylAll
 * through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using NorriRex;

public class Challenge_LIN_MAT_Count_Syllables : Challenge
{
    // STATIC

    public static string activitySlug = "";

    // PREFABS

    public RectTransform rectAllWordContainer;
    public RectTransform rectWordContainerBG;
    public RectTransform rectWordContainer;
    public RectTransform rectOptionsContainer;
    public GameObject letterPrefab;
    public GameObject numberPrefab;

    public GameObject canvas3DExperience;

    // GAME

    [Header("GAME")]
    private string UNAME_AC = "";
    /// <summary>
    /// Every word of the active variant with its level; picked marks words already shown, so
    /// NewGame skips them until OptionBad releases them in normal mode.
    /// </summary>
    List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Letter objects of the current word, rebuilt by NewGame and handed to the syllable controller
    /// for animation.
    /// </summary>
    List<Count_Syllables_Letter> currentSylInGame = new List<Count_Syllables_Letter>();
    /// <summary>
    /// When true, the spelled word appears after the spoken instruction; when false, the word stays
    /// hidden until OptionBad shows it.
    /// </summary>
    bool visualHelpAtBeginning = true;
    /// <summary>
    /// One-based index into challengeLevels; it exceeds challengeLevels.Length once the last level
    /// is won.
    /// </summary>
    int currentLevel = 1;
    public static Challenge_LIN_MAT_Count_Syllables instance;
    SyllableController m_syllableController;

    Level[] challengeLevels;
    /// <summary>
    /// Number of wrong cards added beside the correct one, indexed by level number minus one.
    /// </summary>
    int[] challengeLevelsOptions;
    Level level;
    SylWord currentWord;
    /// <summary>
    /// Checked by the letter objects before they react to a touch; true while a round is being set
    /// up or an answer is being played back.
    /// </summary>
    public bool blockInteraction;
    GridLayoutGroup glg;
    VFS vfs;
    /// <summary>
    /// soundsVfs resolves the instruction and word clips, and syllablesVfs the syllable clips
    /// passed to the syllable controller.
    /// </summary>
    VFS soundsVfs;
    VFS syllablesVfs;

    GameObject obj3d;
    GameObject obtTemp;

    void Awake()
    {
        // The static instance lets the letter objects reach this challenge without holding a
        // reference.
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
        // The options container must carry a GridLayoutGroup, because NewGame resizes it for each
        // round.
        glg = rectOptionsContainer.GetComponent<GridLayoutGroup>();
    }

    // Use this for initialization
    void Start()
    {
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        syllablesVfs = new VFS();

        // With an asset bundle manager present, assets resolve from bundle paths; otherwise they
        // come from local AssetBundle folders. In both cases the language code is upper-cased in
        // each path.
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
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_MAT_Count_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");

            syllablesVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Each case sets the record key, the levels, the distractor counts per level and the words
        // with the level at which each one is offered.
        switch (activitySlug)
        {
            case "LIN_MAT_Count_Syllables_1":
                UNAME_AC = "UAC_RSDIM1";

                challengeLevels = new Level[2]
                {
                    new Level(1, 3),
                    new Level(2, 3)
                };
                challengeLevelsOptions = new int[]
                {
                    1,2
                };

                words.Add(new SylWord(1, "island", true));
                words.Add(new SylWord(1, "clock", true));
                words.Add(new SylWord(1, "trumpet", true));
                words.Add(new SylWord(1, "dolphin", true));

                words.Add(new SylWord(2, "chocolate", true));
                words.Add(new SylWord(2, "flower", true));
                words.Add(new SylWord(2, "rocket", true));
                words.Add(new SylWord(2, "volcano", true));

                break;

            case "LIN_MAT_Count_Syllables_2":
                UNAME_AC = "UAC_RSDIM2";

                challengeLevels = new Level[3]
                {
                    new Level(1, 2),
                    new Level(2, 3),
                    new Level(3, 3)
                };
                challengeLevelsOptions = new int[]
                {
                    1,2,3
                };

                words.Add(new SylWord(1, "sun", true));
                words.Add(new SylWord(1, "nest", true));
                words.Add(new SylWord(1, "camel", true));
                words.Add(new SylWord(1, "shoe", true));

                words.Add(new SylWord(2, "train", true));
                words.Add(new SylWord(2, "dinosaur", true));
                words.Add(new SylWord(2, "bear", true));
                words.Add(new SylWord(2, "planet", true));
                words.Add(new SylWord(2, "star", true));

                words.Add(new SylWord(3, "calculator", true));
                words.Add(new SylWord(3, "microphone", true));
                words.Add(new SylWord(3, "hippopotamus", true));
                words.Add(new SylWord(3, "xylophone_cl", true));

                break;

            case "LIN_MAT_Count_Syllables_3":
                UNAME_AC = "UAC_RSDIM3";

                challengeLevels = new Level[3]
                {
                    new Level(1, 2),
                    new Level(2, 3),
                    new Level(3, 3)
                };
                challengeLevelsOptions = new int[]
                {
                    1,2,3
                };

                words.Add(new SylWord(1, "cow", true));
                words.Add(new SylWord(1, "octopus", true));
                words.Add(new SylWord(1, "spider", true));
                words.Add(new SylWord(1, "raccoon", true));

                words.Add(new SylWord(2, "chicken", true));
                words.Add(new SylWord(2, "crocodile", true));
                words.Add(new SylWord(2, "crab", true));
                words.Add(new SylWord(2, "butterfly", true));

                words.Add(new SylWord(3, "shark", true));
                words.Add(new SylWord(3, "dinosaur", true));
                words.Add(new SylWord(3, "bat", true));
                words.Add(new SylWord(3, "hippopotamus", true));

                break;
        }

        if (WelveLorInfo.IsTablet())
        {
            rectAllWordContainer.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            rectAllWordContainer.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        // Timer, UI and level bar start before the first round, and SetLevelInfo receives the same
        // level array that GameFlow walks.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        GameFlow();
    }

    void GameFlow()
    {
        // Runs once from Start and again, through Invoke, after each correct answer.
        level = challengeLevels[currentLevel - 1];

        ChallengeController.instance.ShowUICanvas();
        
        Debug.Log("<challenge> = GameFlow(): " + currentLevel);
        Debug.Log("<challenge> - " + level.wins + " / " + level.timesToWin);

        // A won level advances currentLevel. Past the last level, the challenge is flagged
        // finished and only the progress screen is shown. Otherwise the board is cleared and
        // ShowProgressScreen starts the next level's first round.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            Debug.Log("<challenge> - " + currentLevel + " >? " + challengeLevels.Length);

            if (currentLevel > challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");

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

    IEnumerator ShowProgressScreen()
    {
        ChallengeController.instance.HideUICanvas();
        // currentLevel has already been incremented by GameFlow, so currentLevel - 1 is the level
        // just completed.
        SetCameraElements3DInLevelCompleted(currentLevel - 1, GetComponent<Canvas>());

        yield return new WaitForSeconds(timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), currentLevel - 1);

        // A new round starts here only when levels remain; level is reassigned because GameFlow
        // incremented currentLevel after setting it.
        if (!ChallengeController.instance.finishChallenge)
        {
            level = challengeLevels[currentLevel - 1];
            NewGame();
        }
    }

    void ClearGame()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old children still exist
        // briefly while NewGame adds new ones.
        foreach (Transform item in rectWordContainer)
        {
            Destroy(item.gameObject);
        }

        foreach (Transform item in rectOptionsContainer)
        {
            Destroy(item.gameObject);
        }

        foreach (Transform item in canvas3DExperience.transform)
        {
            Destroy(item.gameObject);
        }
    }

    void NewGame()
    {
        ClearGame();
        ChallengeController.instance.ShowUICanvas();
        blockInteraction = true;
        // A new list replaces the old one, so letters destroyed by ClearGame are no longer
        // referenced.
        currentSylInGame = new List<Count_Syllables_Letter>();

        List<SylWord> curWordsByLevel = new List<SylWord>();

        currentWord = null;

        // Only unpicked words of the current level are candidates; shuffling and taking index 0
        // gives a random pick, so at least one such word must remain.
        foreach (var item in words)
        {
            if (item.level == currentLevel && item.picked == false)
            {
                curWordsByLevel.Add(item);
            }
        }

        SylWord[] randomWords = null;
        randomWords = m_syllableController.ShuffleArray(curWordsByLevel.ToArray());

        currentWord = randomWords[0];

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_syllables_question") + "...?");

        // Marks the first entry whose text matches, searching across all levels.
        foreach (var item in words)
        {
            if (item.word == currentWord.word)
            {
                item.picked = true;
                break;
            }
        }

        if (!visualHelpAtBeginning)
        {
            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
        }

        // Width is the sum of each letter's size after Set, plus a 30-unit margin; three ordinary
        // letters give 3 × 22 + 30 = 96.
        float totalWidth = 0;

        foreach (var syllable in currentWord.syllables)
        {
            // One colour per syllable, so all letters of a syllable share it; the same colour
            // sequence also feeds the number cards below.
            Color c = m_syllableController.GetSecuencialColor();
            char[] chars = syllable.ToCharArray();
            int i = 0;

            foreach (char chr in chars)
            {
                Count_Syllables_Letter letter = Instantiate(letterPrefab, rectWordContainer).GetComponent<Count_Syllables_Letter>();
                // Each letter keeps its whole syllable string as its group, which GetSylGroup
                // returns to touch handlers.
                letter.Set(chr.ToString(), letter.size * i, c, syllable);
                currentSylInGame.Add(letter);
                totalWidth += letter.size;
                i++;
            }
        }
        rectWordContainer.sizeDelta = new Vector2(totalWidth + 30, rectWordContainer.sizeDelta.y);

        rectWordContainerBG.sizeDelta = rectWordContainer.sizeDelta;

        // Both stay hidden until PlayAudioInstruction reveals them, or until OptionBad does when
        // visual help is off.
        rectWordContainer.gameObject.SetActive(false);
        rectWordContainerBG.gameObject.SetActive(false);

        // Interaction on the 3D object is switched on later, at the end of PlayAudioInstruction.
        obj3d = CreateExperience(currentWord, vfs, canvas3DExperience.transform, true, 0f, gameObject);

        List<int> tmpListNumbers = new List<int>();
        // Candidate syllable counts; the third variant shifts the range upward at levels 2 and 3.
        int[] originalOptions = { 1, 2, 3, 4, 5 };

        switch (activitySlug)
        {
            case "LIN_MAT_Count_Syllables_3":
                switch (currentLevel)
                {
                    case 2:
                        originalOptions = new int[] { 2, 3, 4, 5, 6, 7 };
                        break;
                    case 3:
                        originalOptions = new int[] { 4, 5, 6, 7, 8 };
                        break;
                }
                break;
        }

        // Removes the correct count and shuffles the rest, and the first entries become
        // distractors. For example, a 3-syllable word with two distractors filters {1,2,3,4,5} to
        // {1,2,4,5}, takes two of them and shows three cards.
        int[] filteredArray = originalOptions.Where(val => val != currentWord.syllables.Count).ToArray();
        int[] rndOptions = m_syllableController.ShuffleArray(filteredArray);

        tmpListNumbers.Add(currentWord.syllables.Count);

        // Uses level.numLevel to index the counts, and the filtered array must hold at least that
        // many values.
        for (int i = 0; i < challengeLevelsOptions[level.numLevel - 1]; i++)
        {
            tmpListNumbers.Add(rndOptions[i]);
        }

        // The grid is enabled to lay out one row of square cards sized from the canvas width and
        // the card count. It is disabled after the audio so the cards keep those positions.
        glg.enabled = true;
        float cardSize = UIViewsController.instance.GetCardRatio(widthCanvas, tmpListNumbers.Count);
        glg.spacing = UIViewsController.instance.GetSpacingRatio();
        glg.constraintCount = tmpListNumbers.Count;
        glg.cellSize = new Vector2(cardSize, cardSize);

        // Shuffled again so that the slot of the correct card varies between rounds.
        int[] rndNumbers = m_syllableController.ShuffleArray(tmpListNumbers.ToArray());

        for (int i = 0; i < rndNumbers.Length; i++)
        {
            GameObject obj = Instantiate(numberPrefab, rectOptionsContainer);
            Count_Syllables_Number card = obj.GetComponent<Count_Syllables_Number>();

            obj.name = "Opt_" + i;

            // The card whose number equals the syllable count is flagged as the correct one.
            if (rndNumbers[i] == currentWord.syllables.Count)
            {
                card.Set(rndNumbers[i], m_syllableController.GetSecuencialColor(), true);
            }
            else
            {
                card.Set(rndNumbers[i], m_syllableController.GetSecuencialColor(), false);
            }
        }

        UIViewsController.instance.companionMsg.ShowMessage(0);

        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("PlayAudioInstruction");
    }

    IEnumerator PlayAudioInstruction()
    {
        // If the instruction clip is missing, the first wait falls back to one second.
        AudioClip curAudioInstruction = soundsVfs.Get<AudioClip>("instructions/companion_syllables_question");
        AudioClip curAudioToPlay;

        float t1 = 1;

        if (curAudioInstruction != null)
        {
            t1 = curAudioInstruction.length;
            aEnv.clip = curAudioInstruction;
            aEnv.Play();
        }

        // The extra 0.1 s leaves a short gap between the instruction and the word.
        yield return new WaitForSeconds(t1 + 0.1f);

        if (visualHelpAtBeginning)
        {
            if (rectWordContainer != null && rectWordContainerBG != null)
            {
                rectWordContainer.gameObject.SetActive(true);
                rectWordContainerBG.gameObject.SetActive(true);
                LeanTween.scale(rectWordContainer.gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeOutBack);
                LeanTween.scale(rectWordContainerBG.gameObject, Vector3.one * 1.1f, 0.5f).setEase(LeanTweenType.easeOutBack);
            }
        }

        // The word clip is looked up by the word id; if it is missing, the second wait reuses the
        // previous t1.
        curAudioToPlay = soundsVfs.Get<AudioClip>(currentWord.id);
        if (curAudioToPlay != null)
        {
            t1 = curAudioToPlay.length;
            aEnv.clip = curAudioToPlay;
            aEnv.Play();
        }

        yield return new WaitForSeconds(t1);

        // Input opens only after both clips have played; the null checks cover objects destroyed
        // during the wait.
        if (glg != null)
        {
            glg.enabled = false;
        }

        if (obj3d != null)
        {
            obj3d.GetComponent<ExperienceRaycaster>().EnableInteraction();
        }

        EnableInteraction();
    }

    public void EnableInteraction()
    {
        blockInteraction = false;
    }

    /// <summary>
    /// Receives the number shown on the touched card.
    /// </summary>
    public void OptionGood(int numberOption)
    {
        obj3d.GetComponent<ExperienceRaycaster>().DisableInteraction();
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, true, UNAME_AC);
        blockInteraction = true;

        StartCoroutine(UIViewsController.instance.companionMsg.BeginHideMessage());

        // Plays the success sound, the spoken number and a congratulation in sequence; the
        // returned value goes to AnimateSylAll with the letters.
        float t1 = m_syllableController.PlayAudioSecuence(
            new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                GetAudioClipTeacherNumber(numberOption.ToString())
                , ChallengeController.instance.GetAudioClipRandomCongratulation(false) },
            0);

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        m_syllableController.AnimateSylAll(null, currentSylInGame, syllablesVfs, t1, 0);

        // GameFlow runs after the 3D animation time, plus one second per syllable, plus 2.5 s; a 2
        // s animation with 3 syllables gives 7.5 s. Input stays blocked until the next round's
        // audio ends.
        Invoke("GameFlow", AnimateExperience(obj3d, currentWord.GetRandomAnimationId()) + currentWord.syllables.Count + 2.5f);
    }

    public void OptionBad(int numberOption)
    {
        // Records the wrong answer against the current word.
        ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, false, UNAME_AC);
        blockInteraction = true;

        m_syllableController.PlayAudioSecuence(
            new AudioClip[] {
                GetAudioClip("Touch/card_wrong", "EN"),
                GetAudioClipTeacherNumber(numberOption.ToString())
            },
            0);

        if (!visualHelpAtBeginning)
        {
            rectWordContainer.gameObject.SetActive(true);
            rectWordContainerBG.gameObject.SetActive(true);
        }

        // In normal mode a mistake resets the level bar and the level's wins. It also returns the
        // level's other words to the pool, so the level restarts with them, while the current word
        // stays picked.
        if (DataController.instance.IsNormalMode())
        {
            ChallengeController.instance.leverBar.ResetLevelBar();

            foreach (var item in words)
            {
                if (item.level == currentLevel)
                {
                    if (item.id != currentWord.id)
                    {
                        item.picked = false;
                    }
                }

                level.ResetWinInLevel();
            }
        }

        // Unlike OptionGood, this passes this object to the syllable controller instead of null.
        AnimateSylAll();
    }

    public void OnTouchExperience(string id)
    {
        // Any touch on the 3D object replays the clip of the current word; id is not used.
        aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id);
        aEnv.Play();
    }

    /// <summary>
    /// Animates only the letters whose group matches sylGroup.
    /// </summary>
    public void AnimateSyl(string sylGroup)
    {
        m_syllableController.AnimateSyl(currentWord, currentSylInGame, syllablesVfs, sylGroup);
    }

    public void AnimateSylAll()
    {
        m_syllableController.AnimateSylAll(gameObject, currentSylInGame, syllablesVfs);
    }
}
