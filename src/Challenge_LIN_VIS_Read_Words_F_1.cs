/*
 * Runs a syllable-sorting game: each round puts word blocks and one drop box per syllable count on
 * the board, and the player drags each word into the box that matches its syllables. Start fills
 * the word list and the per-level box counts, shuffles words and colours, sizes the grids from the
 * canvas width and launches the StartGame coroutine. Dropped blocks report back through
 * OnDropCorrect or OnDropWrong. A correct drop runs CinematicSequence, which counts down the words
 * still on the board; when the count reaches zero it restarts StartGame, which checks the level
 * and builds the next round. The colour cursor is shared by the block colours and the cinematic
 * syllable colours.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Read_Words_F_1 : Challenge
{
    //Variables
    [Header("Challenge_LIN_VIS_Read_Words_F_1")]
    public int currentLevel;

    //Instance of the class
    public static Challenge_LIN_VIS_Read_Words_F_1 instance = null;

    //Attributes
    public ActivitySlug slug;

    //UI
    [Header("UI")]
    public Text cinematicWord;
    public Image cinematicImage;
    public GridLayoutGroup gridLayoutGroup;
    public CanvasGroup cgGame;
    public CanvasGroup cgCinematic;
    /// <summary>
    /// All candidate words for every level, shuffled once in Start, so each round takes words in
    /// that shuffled order.
    /// </summary>
    List<SylWord> words = new List<SylWord>();
    /// <summary>
    /// Words already placed on the board in any round; a word whose id is in this list is never
    /// placed again.
    /// </summary>
    List<SylWord> usedWords = new List<SylWord>();
    /// <summary>
    /// Per level, the syllable counts that get a drop box; for example { 2, 3 } gives two boxes on
    /// the first level.
    /// </summary>
    List<int[]> sylPerLevel = new List<int[]>();

    // Stored names of challenge activities, to be loaded
    public static string activitySlug = null;

    // Auxiliar Variables
    public Color32[] colors;
    public string[] hexColors;
    /// <summary>
    /// Shared cursor into colors and hexColors, advanced by both GetNext methods.
    /// </summary>
    int colorIndex;
    SylWord current;

    public Transform containerOptions, containerDropZone;
    GridLayoutGroup glgOptions, glgBuckets;
    /// <summary>
    /// Box size multiplier indexed by the number of boxes minus one: one or two boxes get 1.5 ×
    /// blockSize, and three get 1 × blockSize.
    /// </summary>
    float[] bucketSize = { 1.5f, 1.5f, 1f };
    AudioPlayer m_audioPlayer;

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs, soundsVfs;
    /// <summary>
    /// A quarter of the canvas width; every grid cell, spacing and the cinematic font size are
    /// derived from it.
    /// </summary>
    float blockSize;

    //Hand Hint
    bool handHint = true;
    /// <summary>
    /// Syllable count of the last word placed while the hint is on; the box with the same number
    /// becomes handHintEnd.
    /// </summary>
    int handHintComparison;
    Transform handHintStart, handHintEnd;

    //Utils
    int wordCount;
    /// <summary>
    /// Word used to build the tracking key; during round building it ends as the last word placed,
    /// and afterwards it holds the word last dropped.
    /// </summary>
    SylWord currentOption;
    string UNAME_AC = "";

    void Awake()
    {
        instance = this;
        glgOptions = containerOptions.GetComponent<GridLayoutGroup>();
        glgBuckets = containerDropZone.GetComponent<GridLayoutGroup>();
        m_audioPlayer = GetComponent<AudioPlayer>();
    }

    void Start()
    {
        // Keeps a slug that was set from outside; the inspector enum value is used only when none
        // was set.
        activitySlug = activitySlug == null ? slug.ToString() : activitySlug;
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        // Set VFS
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, assets resolve from the bundle root and its
        // language folder; otherwise they come from local AssetBundle folders for this challenge,
        // the shared object cards and the teacher and companion sound sets.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            //RAIZ
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            //AB Objects Cards
            vfs.AddLocation("AssetBundle/Objects Cards/");

            //AB activities
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/"+ DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/prefabs/");

            //Sounds
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        // Init components of the editor
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Words and box counts are defined only for this slug.
        if (activitySlug == ActivitySlug.LIN_VIS_Read_Words_F_1.ToString())
        {
            challengeLevels = new NorriRex.Level[] {
                new NorriRex.Level(1, 4),
                new NorriRex.Level(2, 6)
            };

            //Level1
            sylPerLevel.Add(new int[2] { 2, 3 });
            words.Add(new SylWord(1, "dolphin", true, 2));
            words.Add(new SylWord(1, "coffee", true, 2));
            words.Add(new SylWord(1, "seal", true, 2));
            words.Add(new SylWord(1, "picture", true, 2));
            words.Add(new SylWord(1, "skirt", true, 2));
            words.Add(new SylWord(1, "happy", true, 2));
            words.Add(new SylWord(1, "latern", true, 2));
            words.Add(new SylWord(1, "giraffe", true, 3));
            words.Add(new SylWord(1, "pin", true, 3));
            words.Add(new SylWord(1, "family", true, 3));
            words.Add(new SylWord(1, "famous", true, 3));
            words.Add(new SylWord(1, "ghost", true, 3));

            //Level2
            sylPerLevel.Add(new int[2] { 3, 4 });
            words.Add(new SylWord(2, "scarf", true, 3));
            words.Add(new SylWord(2, "feline", true, 3));
            words.Add(new SylWord(2, "fillet", true, 3));
            words.Add(new SylWord(2, "pin", true, 3));
            words.Add(new SylWord(2, "traffic_lights", true, 4));
            words.Add(new SylWord(2, "elephant", true, 4));
            words.Add(new SylWord(2, "phone", true, 4));
            words.Add(new SylWord(2, "philosopher", true, 4));
            words.Add(new SylWord(2, "photocopy", true, 4));
        }

        //Ordering the words
        MathUtils.Shuffle<SylWord>(words);
        MathUtils.Shuffle<Color32>(colors);
        //Size
        blockSize = widthCanvas / 4;
        glgOptions.constraintCount = 2;
        glgOptions.cellSize = new Vector2(blockSize * 1.5f, blockSize / 2);
        glgOptions.spacing = Vector2.one * (blockSize / 10);
        gridLayoutGroup.cellSize = Vector2.one * blockSize * 2;
        //Make it transparent
        cgGame.alpha = 0;
        cgCinematic.alpha = 0;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        StartCoroutine(StartGame());
    }

    void ClearGame()
    {
        wordCount = 0;
        cgGame.alpha = 0;
        cgGame.interactable = false;
        cgCinematic.alpha = 0;
        foreach (Transform child in containerOptions)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in containerDropZone)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Runs once per round. After startDelay it clears the board. If the current level reports a
    /// win, it advances currentLevel, shows the level-completed view and may end the challenge.
    /// Unless the challenge has ended, it then builds the next round. CinematicSequence calls it
    /// again with a 3-second delay once the board is empty.
    /// </summary>
    IEnumerator StartGame(float startDelay = .5f)
    {
        //Current level
        level = challengeLevels[currentLevel];
        // Wait before a new game starts
        yield return new WaitForSeconds(startDelay);
        //Clear all
        ClearGame();
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel++;
            // Past the last level only the finish flag is set, and the block below then skips
            // building a round.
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
            //Create
            ChallengeController.instance.ShowUICanvas();
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_each_word_to_box_by_syllables", soundsVfs);

            int first = 0;
            int second = 0;
            int third = 0;
            glgOptions.enabled = true;
            // Walks the shuffled list and takes unused words of the current level until each
            // syllable-count quota is full.
            foreach (SylWord w in words)
            {
                bool canAddIt = true;
                foreach (SylWord usedW in usedWords)
                {
                    if (w.id == usedW.id)
                    {
                        canAddIt = false;
                        break;
                    }
                }

                if (w.level == (currentLevel + 1) && canAddIt)
                {
                    bool canBeAdded = false;
                    if (w.syllables.Count == 2 && first < 2)
                    {
                        canBeAdded = true;
                        first++;
                    }
                    // Quota for three- and four-syllable words is 2 on the first level and 3 after
                    // it, while two-syllable words are capped at 2; on level index 1 up to 2 + 3 +
                    // 3 = 8 words can be placed.
                    int number = currentLevel == 0 ? 2 : 3;
                    if (w.syllables.Count == 3 && second < number)
                    {
                        canBeAdded = true;
                        second++;
                    }
                    if (w.syllables.Count == 4 && third < number)
                    {
                        canBeAdded = true;
                        third++;
                    }

                    if (canBeAdded)
                    {
                        LIN_KIN_Classify_Words_Syllables_Word block = Instantiate(vfs.Get<GameObject>("Word"), containerOptions)
                                                                        .GetComponent<LIN_KIN_Classify_Words_Syllables_Word>();
                        currentOption = w;
                        block.Set(w, w.id, DataController.instance.GetTextNameCharacter(w.idNormalized), w.syllables.Count, glgOptions.cellSize.y, GetNextColor());
                        // While the hint is on, each placed word overwrites the hint start, so the
                        // last word placed is the one the hand drags from.
                        if (handHint)
                        {
                            handHintComparison = w.syllables.Count;
                            handHintStart = block.transform;
                        }
                        wordCount++;
                        usedWords.Add(w);
                    }
                }
            }

            // The grid positions the new blocks during this wait and is then switched off, so it
            // stops rearranging them afterwards.
            yield return new WaitForSeconds(0.2f);
            glgOptions.enabled = false;

            // One column per box; for example sylPerLevel { 3, 4 } has Length 2, so bucketSize[1]
            // gives cells of 1.5 × blockSize, which is 450 with blockSize 300, with spacing 300 /
            // 7 ≈ 42.9.
            glgBuckets.constraintCount = sylPerLevel[currentLevel].Length;
            glgBuckets.cellSize = Vector2.one * blockSize * bucketSize[sylPerLevel[currentLevel].Length - 1];
            glgBuckets.spacing = Vector2.one * (blockSize / 7);
            int[] bucketType = sylPerLevel[currentLevel];
            glgBuckets.enabled = true;
            foreach (int number in bucketType)
            {
                LIN_KIN_Classify_Words_Syllables_Bucket block = Instantiate(vfs.Get<GameObject>("Bucket"), containerDropZone)
                                                                    .GetComponent<LIN_KIN_Classify_Words_Syllables_Bucket>();
                block.Set(number, vfs.Get<Sprite>("textures/bucket"), glgBuckets.cellSize);
                // The box whose number equals the hint word's syllable count becomes the hint
                // target.
                if (handHint && number == handHintComparison)
                {
                    handHintEnd = block.transform;
                }
            }

            yield return new WaitForSeconds(0.2f);
            glgBuckets.enabled = false;
            // Input is enabled only after both grids are built and frozen.
            cgGame.interactable = true;
            LeanTween.alphaCanvas(cgGame, 1, 0.5f);

            if (handHint)
            {
                UIViewsController.instance.ShowHandHint(handHintStart, handHintEnd, 2, 25, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Returns the colour at colorIndex and then advances the cursor, wrapping to 0 after the last
    /// entry; with three colours the sequence is 0, 1, 2, 0, and so on.
    /// </summary>
    Color32 GetNextColor()
    {
        Color32 col = colors[colorIndex];
        if (colorIndex < colors.Length - 1)
        {
            colorIndex++;
            return col;
        }
        else
        {
            colorIndex = 0;
            return col;
        }
    }

    /// <summary>
    /// Uses the same cursor as GetNextColor, so calling either one moves the rotation for both.
    /// </summary>
    string GetNextHexColor()
    {
        string hex = hexColors[colorIndex];
        if (colorIndex < colors.Length - 1)
        {
            colorIndex++;
            return hex;
        }
        else
        {
            colorIndex = 0;
            return hex;
        }
    }

    private void SetACByPart()
    {
        // The tracking key is built from the word that was dropped.
        UNAME_AC = "UAC_REWF1" + currentOption.quantitySylables;
    }

    /// <summary>
    /// Called with the dropped word. It records a correct option under the tracking key, turns the
    /// hand hint off for the rest of the game, plays the success sound and advances the level bar.
    /// It then hides the board while CinematicSequence runs.
    /// </summary>
    public void OnDropCorrect(string id, SylWord word)
    {
        Debug.Log("<challenge> OnDropCorrect() " + id + " " + word.quantitySylables);
        currentOption = word;
        SetACByPart();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(currentOption.id,  true, UNAME_AC);
        }

        if (handHint)
        {
            handHint = false;
            UIViewsController.instance.HideHandHint();
        }
        m_audioPlayer.StopAllSounds();
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success") });

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // The board is hidden and its input blocked at once, before the cinematic fades in.
        cgGame.alpha = 0;
        cgGame.interactable = false;
        LeanTween.alphaCanvas(cgCinematic, 1, 0.5f);
        StartCoroutine(CinematicSequence(word));
    }

    /// <summary>
    /// Only an id string arrives here, so the word is found by comparing it with each used word's
    /// id. If several match, the last one wins; if none matches, currentOption keeps its previous
    /// word.
    /// </summary>
    public void OnDropWrong(string id)
    {
        Debug.Log("<challenge> OnDropWrong() " + id);
        foreach (SylWord w in usedWords)
        {
            if (w.id.ToString() == id)
            {
                currentOption = w;
            }
        }
        SetACByPart();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(currentOption.id, false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() });
    }

    /// <summary>
    /// Each syllable string doubles as the name of its clip in soundsVfs; the clips play in
    /// syllable order on sounds[0], cutting off whatever was playing.
    /// </summary>
    public void PlayWordAudio(SylWord w)
    {
        m_audioPlayer.StopAllSounds();
        List<AudioClip> _audios = new List<AudioClip>();
        foreach (string s in w.syllables)
        {
            _audios.Add(soundsVfs.Get<AudioClip>(s));
        }

        m_audioPlayer.PlaySequence(sounds[0], _audios.ToArray());
    }

    /// <summary>
    /// After stopping the environment source, plays the clip named after the box number followed by
    /// the "syllables" clip.
    /// </summary>
    public void PlayBucketSound(int number)
    {
        aEnv.Stop();
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { soundsVfs.Get<AudioClip>(number.ToString()), soundsVfs.Get<AudioClip>("syllables") }, 0f);
    }

    /// <summary>
    /// Shows the word with each syllable in its own colour, then highlights the syllables one by
    /// one, 10 points larger, while playing each syllable's clip. Timing is 0.5 s, plus 1 s per
    /// syllable, plus 1 s idle, so a three-syllable word takes 4.5 s.
    /// </summary>
    IEnumerator CinematicSequence(SylWord word)
    {
        int fontSize = Mathf.RoundToInt(blockSize / 2);
        cinematicWord.fontSize = fontSize;
        List<string> colorsOrdered = new List<string>();
        string idleWord = "";
        foreach (string sylStr in word.syllables)
        {
            //Get color
            string hexColor = GetNextHexColor();
            colorsOrdered.Add(hexColor);
            // Nested color and size rich-text tags for Unity's Text component.
            idleWord += "<color=#"+ hexColor + ">";
            idleWord += "<size=" + fontSize.ToString() + ">";
            idleWord += sylStr;
            idleWord += "</size>";
            idleWord += "</color>";
        }

        cinematicWord.text = idleWord;
        //Incopatibility of naming by using cougar for image, not changing sound because Tutors recorded with Feline
        string imageID = word.idNormalized;
        if (imageID == "feline")
        {
            imageID = "cougar";
        }
        cinematicImage.sprite = vfs.Get<Sprite>(imageID + "_1");
        yield return new WaitForSeconds(.5f);
        // count selects the syllable to enlarge; the inner loop rebuilds the whole string each
        // frame with only that syllable at fontSize + 10 and picks its clip name.
        for (int count = 0; count < word.syllables.Count; count++)
        {
            string wString = "";
            // This counter is local to the loop body; the wordCount decremented after the loop is
            // the field.
            int wordCount = 0;
            string sylFontSize = "";
            string currentSoundVFS = "";
            foreach (string sylStr in word.syllables)
            {
                if (count == wordCount)
                {
                    sylFontSize = (fontSize + 10).ToString();
                    currentSoundVFS = sylStr;
                }
                else
                {
                    sylFontSize = fontSize.ToString();
                }

                wString += "<color=#" + colorsOrdered[wordCount] + ">";
                wString += "<size=" + sylFontSize + ">";
                wString += sylStr;
                wString += "</size>";
                wString += "</color>";
                wordCount++;
            }
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(currentSoundVFS));
            cinematicWord.text = wString;
            yield return new WaitForSeconds(1f);
        }
        cinematicWord.text = idleWord;
        yield return new WaitForSeconds(1f);
        // One fewer word is left on the board. At zero the round is over and StartGame runs after
        // 3 s; otherwise the board fades back in for the next drop.
        wordCount--;
        if (wordCount == 0)
        {
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { ChallengeController.instance.GetAudioClipRandomCongratulation() });

            UIViewsController.instance.companionMsg.HideMessageNow();
            StartCoroutine(StartGame(3));
        }
        else
        {
            //Fade out and in
            cgCinematic.alpha = 0;
            cgGame.interactable = true;
            LeanTween.alphaCanvas(cgGame, 1, 0.5f);
        }
    }

    /// <summary>
    /// Enum to get the challenge's slugs
    /// </summary>
    public enum ActivitySlug
    {
        LIN_VIS_Read_Words_F_1
    }
}
