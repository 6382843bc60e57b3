/*
 * Runs a three-level activity in which the player supplies the pronoun missing from a sentence
 * shown with a picture. Start sets up asset and sound lookups, builds the level list and a word
 * table, shuffles the table, scales the layout and starts the StartGame coroutine. Each round
 * StartGame clears the old round, advances the level once its win check passes, takes the next
 * unused word for the level and builds tap buttons (level 0), draggable pieces (level 1) or a text
 * field (level 2). ValidateOption, ValidateDrag and ValidateTextInput check the answer against the
 * shared current word, and a correct answer restarts StartGame after its feedback audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake reads both of these components with GetComponent, so Unity adds them with this one.
/// </summary>
[RequireComponent( typeof( AudioPlayer ) )]
[RequireComponent( typeof ( ProceduralImageGroup) )]
public class Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun : Challenge
{
    [Header("===== LIN_VIS_Replace_Subject_Personal_Pronoun =====")]
    new public int currentLevel = 0;
    new public static Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun instance;

    public enum ActivitySlug
    {
        LIN_VIS_Replace_Subject_Personal_Pronoun
    }
    
    public ActivitySlug slug;
    
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    private VFS vfs;
    private VFS soundsVfs;
    private float blockSize;
    List<PPWord> words = new List<PPWord>();
    /// <summary>
    /// Stays true until the intro message has played once, so the intro is heard only in the first
    /// round of a run.
    /// </summary>
    bool firstInstructionOnly = true;
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;
    /// <summary>
    /// Set by StartGame each round and read by every validator and by the feedback audio.
    /// </summary>
    private PPWord current;
    
    /// <summary>
    /// One sentence to complete. The level and id build the text and audio key, and correct is a
    /// pronoun key, not displayed text.
    /// </summary>
    public class PPWord
    {
        public int level;
        public int id;
        public string correct;
        public string[] options;
        /// <summary>
        /// Set when StartGame takes the word, so each word is shown at most once per run.
        /// </summary>
        public bool picked;
        /// <summary>
        /// Overrides the sprite key. Only the level-1 words set it.
        /// </summary>
        public string spriteReplace;

        public PPWord( int level, int id, string correct, string spriteReplace, string[] options = null )
        {
            this.level = level;
            this.id = id;
            this.correct = correct;
            this.spriteReplace = spriteReplace;
            this.options = options;
        }
        
        /// <summary>
        /// Leaves spriteReplace null, so GetSprite falls back to the slug. The level-3 words pass
        /// no options at all.
        /// </summary>
        public PPWord(int level, int id, string correct, string[] options = null )
        {
            this.level = level;
            this.id = id;
            this.correct = correct;
            this.options = options;
        }

        /// <summary>
        /// Localized text of the answer, looked up as "pronoun_" plus the key. Level 2 compares
        /// typed input against it exactly.
        /// </summary>
        public string GetCorrect()
        {
            return DataController.instance.GetTextNameCharacter("pronoun_" + correct);
        }

        /// <summary>
        /// Tries the key itself first, then the key with "_1" appended. It returns null if neither
        /// exists.
        /// </summary>
        public Sprite GetSprite(VFS vfs)
        {
            string slug = string.IsNullOrEmpty(spriteReplace) ? GetSlug() : spriteReplace;
            Sprite sprite = vfs.Get<Sprite>(slug);
            if (sprite == null)
            {
                sprite = vfs.Get<Sprite>(slug + "_1");
            }
            return sprite;
        }

        /// <summary>
        /// The text between the parentheses is the answer. It is handed to StringUtils together
        /// with the full phrase so the answer can be turned into a gap.
        /// </summary>
        public string GetPhraseIncomplete()
        {
            string phrase = DataController.instance.GetTextActivities(GetSlug());
            string phraseCorrect = StringUtils.GetBetween(phrase, '(', ')');
            return StringUtils.GetToCompleteString(phrase, phraseCorrect, "()" );
        }

        public string GetPhrase()
        {
            return DataController.instance.GetTextActivities(GetSlug()).Replace("(","").Replace(")","");
        }
        
        /// <summary>
        /// Splits the text at ')'. For "X (Y) Z" this gives "X (Y" and " Z", so segment 0 becomes
        /// "X Y" and segment 1 is " Z". The answer therefore ends segment 0.
        /// </summary>
        public string GetPhraseSegment(int segment)
        {
            return DataController.instance.GetTextActivities(GetSlug()).Split(')')[segment].Replace("(","");
        }

        /// <summary>
        /// Plain concatenation: level 2, id 3 gives "rspp_23". Keys stay distinct only while ids
        /// are single digits.
        /// </summary>
        public string GetSlug()
        {
            return "rspp_" + level + id;
        }
    }

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    [Header("UI")]
    public GameObject[] levels;
    /// <summary>
    /// Template for the level-0 buttons. ClearGame destroys only active children, so the template
    /// must stay inactive to survive.
    /// </summary>
    public GameObject prefab;
    
    public Image uiImage;
    public Text uiText;
    
    /// <summary>
    /// Level-1 sentence piece that holds the answer segment. StartGame names it after the correct
    /// key, so it works as the matching drop target.
    /// </summary>
    public GameObject pieceLeft;
    public GameObject pieceRight;
    
    /// <summary>
    /// Template for the level-1 draggable options. Each clone is named after its option key.
    /// </summary>
    public GameObject pieceDrag;
    
    public HorizontalLayoutGroup horizontalLayoutPieces;
    
    public HorizontalLayoutGroup horizontalLayoutPieces2;
    public GameObject pieceLeft2;
    public GameObject pieceRight2;

    public InputField uiInput;
    private TouchScreenKeyboard keyboard;
    
    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }
    
    void Start()
    {
        // Must run before any path below is built from DataController.lang.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }
        
        UIViewsController.instance.companionMsg.SetSytaroBanner();
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        
        
        // Uses bundle roots when a bundle manager exists and project folders otherwise. The
        // language folder is the upper-cased enum name, for example ES gives "/ES/".
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            
            //Sounds
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Names/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/prefabs/");
            
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Replace_Subject_Personal_Pronoun/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() +  "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() +  "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() +  "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() +  "/");
        }
        
        // Clips played through m_audioPlayer by name, as in PlaySound, are resolved from the sound
        // locations.
        m_audioPlayer.SetVFS(soundsVfs);

        GetSizesCanvas(gameObject);
        
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Replace_Subject_Personal_Pronoun:
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level(1, 3),
                    new NorriRex.Level(2, 3),
                    new NorriRex.Level(3, 3)
                };
                
                // Level-1 words have four options and a sprite override, level-2 words have two,
                // and level-3 words have none because the answer is typed. In every word that has
                // options, correct is one of them, so a right answer always exists.
                words = new List<PPWord>()
                {
                    new PPWord(1, 0, "ella", "witch", new[]{"tu","ella","el","yo"}),
                    new PPWord(1, 1, "el", "airplane", new[]{"tu","ella","el","yo"}),
                    new PPWord(1, 2, "ellos", "twins", new[]{"ellos","ella","nosotros","tu"}),
                    new PPWord(1, 3, "yo","skater", new[]{"el","tu","yo","ellos"}),
                    new PPWord(1, 4, "nosotras", "girls", new[]{"ellos","nosotras","ellas","tu"}),
                    new PPWord(1, 5, "tu", "karate", new[]{"el","yo","tu","nosotros"}),
                    new PPWord(2, 0, "ella", new[]{"tu","ella"}),
                    new PPWord(2, 1, "el", new[]{"yo","el"}),
                    new PPWord(2, 2, "ella", new[]{"ellas","ella"}),
                    new PPWord(2, 3, "el", new[]{"el","tu"}),
                    new PPWord(2, 4, "ellos", new[]{"ellos","nosotros"}),
                    new PPWord(2, 5, "nosotros", new[]{"nosotros","ellas"}),
                    new PPWord(3, 0, "ellas"),
                    new PPWord(3, 1, "ellos"),
                    new PPWord(3, 2, "nosotros"),
                    new PPWord(3, 3, "el"),
                    new PPWord(3, 4, "ella"),
                    new PPWord(3, 5, "tu")
                };
                
                break;

            default:
                break;
        }

        // Shuffled once per run. StartGame takes the first unpicked word of a level, so the order
        // within each level is random.
        MathUtils.Shuffle(words);
        
        // A quarter of the canvas width, for example 1080 gives 270. Every scaled element and the
        // piece overlap in ValidateDrag and ValidateTextInput use it.
        blockSize = widthCanvas / 4f;
        foreach (ChallengeRect rect in rects)
        {
            rect.Scale(blockSize, true);
        }

        foreach (ChallengeText text in texts)
        {
            text.Scale(blockSize);
        }

        foreach (ChallengeVerticalLayoutGroup layout in verticalLayouts)
        {
            layout.Scale(blockSize);
        }

        foreach (ChallengeHorizontalLayoutGroup layout in horizontalLayouts)
        {
            layout.Scale(blockSize);
        }
        
        foreach (ChallengeGridLayoutGroup layout in gridGridLayouts)
        {
            layout.Scale(blockSize);
        }

        m_proceduralImageGroup.Set( widthCanvas );
        
        // Input stays blocked until StartGame has shown the round and its instructions.
        GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false);
        GameObjectProps.GameObjects.SetActiveGroup(levels);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Removes the option clones of the previous round. The inactive templates are kept.
    /// </summary>
    void ClearGame()
    {
        GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false);
        foreach (Transform child in prefab.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject );
            }
        }
        foreach (Transform child in pieceDrag.transform.parent)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject );
            }
        }
        GameObjectProps.GameObjects.SetActiveGroup(levels);
    }

    /// <summary>
    /// The delay lets the feedback from the previous round finish. OnDropCorrect passes its audio
    /// length plus one second.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Read before the win check, so after a level is won it still refers to the level just
        // finished.
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);
        
        ClearGame();
        
        // When the level is won, currentLevel is advanced. Past the last level, finishChallenge is
        // set and the round-building block below is skipped.
        if (level.CheckIfWin())
        {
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
            GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);

            // PPWord.level is one-based, hence the +1. Marking the word as picked keeps it from
            // being chosen in a later round.
            foreach (PPWord ppWord in words)
            {
                if (ppWord.level == currentLevel + 1 && !ppWord.picked)
                {
                    ppWord.picked = true;
                    current = ppWord;
                    break;
                }
            }

            uiImage.sprite = current.GetSprite(vfs);
            
            uiText.text = current.GetPhraseIncomplete();

            switch (currentLevel)
            {
                case 0:
                    // Shuffled in place every round. Each button is named after its key so
                    // ValidateOption can compare the name with correct.
                    MathUtils.Shuffle(current.options);
                    foreach (var option in current.options)
                    {
                        GameObject newOb = Instantiate( prefab, prefab.transform.parent );
                        newOb.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextNameCharacter("pronoun_" + option);
                        newOb.name = option;
                        newOb.SetActive(true);
                    }
                    break;
                case 1:
                    // Spacing 0 leaves the pieces apart. A correct drop sets it to -blockSize/2
                    // (for example -135 when blockSize is 270) so the pieces join.
                    horizontalLayoutPieces.spacing = 0;
                    // Resets the piece, because a correct drop in the previous round turned it
                    // blue.
                    pieceLeft.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
                    pieceLeft.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                    pieceLeft.transform.GetChild(0).GetComponent<Text>().text = current.GetPhraseSegment(0);
                    pieceRight.transform.GetChild(0).GetComponent<Text>().text = current.GetPhraseSegment(1);
                    
                    MathUtils.Shuffle(current.options);
                    foreach (var option in current.options)
                    {
                        GameObject newOb = Instantiate( pieceDrag, pieceDrag.transform.parent );
                        newOb.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextNameCharacter("pronoun_" + option);
                        newOb.transform.name = option;
                        newOb.SetActive(true);
                    }
                    // A drop matches in ValidateDrag only when the dragged clone's name equals
                    // this name.
                    pieceLeft.transform.name = current.correct;
                    break;
                case 2:
                    horizontalLayoutPieces2.spacing = 0;
                    pieceLeft2.GetComponent<Image>().color = Color.white;
                    pieceLeft2.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                    pieceLeft2.transform.GetChild(0).GetComponent<Text>().text = current.GetPhraseSegment(0);
                    pieceRight2.transform.GetChild(0).GetComponent<Text>().text = current.GetPhraseSegment(1);
                    pieceLeft.transform.name = current.correct;
                    
                    uiInput.gameObject.SetActive(true);
                    uiInput.interactable = true;
                    uiInput.ActivateInputField();

                    UIViewsController.instance.ShowHandHint(uiInput.transform, uiInput.transform);
                    UIViewsController.instance.HideHandHint(3);
                    break;
                default:
                    break;
            }
        
            LeanTween.alphaCanvas(m_canvasGroupMain, 1, 1f);
            
            ChallengeController.instance.ShowUICanvas();
            
            // ShowMessageByID returns a length that is used as the wait, so the next message does
            // not cut off the current one.
            float delay = 0;
            if (firstInstructionOnly)
            {
                delay = UIViewsController.instance.companionMsg.ShowMessageByID("companion_lvrspp_intro", soundsVfs);
                yield return new WaitForSeconds(delay);
                firstInstructionOnly = false;
            }

            delay = UIViewsController.instance.companionMsg.ShowMessageByID("companion_lvrspp_" + currentLevel, soundsVfs);
            yield return new WaitForSeconds(delay);
            
            // Level 0 plays no sentence here. The higher levels also play the sentence clip stored
            // under the word's slug.
            if (currentLevel > 0)
            {
                m_audioPlayer.PlaySequence( sounds[0],
                    new[]
                    {
                        soundsVfs.Get<AudioClip>(current.GetSlug())
                    }
                );
            }
            
            // Input is re-enabled only after all instructions have played.
            GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, true);
        }
    }
    
    private string UNAME_AC = "";
    /// <summary>
    /// Reports the answer only when SetACBySlug leaves a non-empty name.
    /// </summary>
    void RegisterAC(string id)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
    }
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Replace_Subject_Personal_Pronoun:
                UNAME_AC = "";
                break;

        }
    }
    
    /// <summary>
    /// Blocks input, plays the feedback sequence and queues the next round. Level 0 says the
    /// pronoun and then the sentence clip, while other levels add a switch sound and use the
    /// "i_"-prefixed sentence clip.
    /// </summary>
    public void OnDropCorrect(string id)
    {
        RegisterAC(id);
        GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false, 1);
        float delay = 0;

        if (currentLevel == 0)
        {
            delay = m_audioPlayer.PlaySequence( sounds[0],
                new[]
                {
                    GetAudioClip( "Touch/card_success", "EN" ),
                    soundsVfs.Get<AudioClip>("pronoun_" + id),
                    soundsVfs.Get<AudioClip>(current.GetSlug()),
                    ChallengeController.instance.GetAudioClipRandomCongratulation()
                }
            );
        }
        else
        {
            delay = m_audioPlayer.PlaySequence( sounds[0],
                new[]
                {
                    soundsVfs.Get<AudioClip>("switch22"),
                    GetAudioClip( "Touch/card_success", "EN" ),
                    soundsVfs.Get<AudioClip>("pronoun_" + id),
                    soundsVfs.Get<AudioClip>("i_" + current.GetSlug()),
                    ChallengeController.instance.GetAudioClipRandomCongratulation()
                }
            );
        }
        

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        
        // For a sequence of 4.2 s, StartGame waits 5.2 s before it clears and builds the next
        // round.
        StartCoroutine(StartGame(delay + 1f));
    }

    /// <summary>
    /// Counts across rounds and levels. Only the third miss resets it.
    /// </summary>
    private int wrongCount = 0;

    public void OnDropWrong(string id)
    {
        RegisterAC(id);
        wrongCount++;
        // Misses one and two play a retry prompt. The third plays the error message instead and
        // resets the count to 0.
        if (wrongCount == 3)
        {
            wrongCount = 0;
            m_audioPlayer.PlaySequence( sounds[0],
                new[]
                {
                    GetAudioClip( "Touch/card_wrong", "EN" )
                }
            );

            UIViewsController.instance.companionMsg.ShowMessageByID("companion_lvrspp_error", soundsVfs);
        }
        else
        {
            // Only level 0 also speaks the wrongly chosen pronoun.
            if (currentLevel == 0)
            {
                m_audioPlayer.PlaySequence( sounds[0],
                    new[]
                    {
                        GetAudioClip( "Touch/card_wrong", "EN" ),
                        soundsVfs.Get<AudioClip>("pronoun_" + id),
                        ChallengeController.instance.GetAudioClipTryAgain()
                    }
                );
            }
            else
            {
                m_audioPlayer.PlaySequence( sounds[0],
                    new[]
                    {
                        GetAudioClip( "Touch/card_wrong", "EN" ),
                        ChallengeController.instance.GetAudioClipTryAgain()
                    }
                );
            }
        }
    }

    /// <summary>
    /// Tap handler for the level-0 buttons. On a match the full sentence replaces the gapped one
    /// and the button turns green before the feedback starts.
    /// </summary>
    public void ValidateOption(Transform t)
    {
        if (t.name == current.correct)
        {
            uiText.text = current.GetPhrase();;
            t.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
            OnDropCorrect(t.name);
        }
        else
        {
            OnDropWrong(t.name);
        }
    }

    /// <summary>
    /// A null collider means the piece was dropped on no target, so nothing happens. A match means
    /// the target's name equals the dragged clone's name.
    /// </summary>
    public void ValidateDrag(UniversalDragNDrop u)
    {
        if ( u.collider2d == null )
            return;
        
        if (u.collider2d.name == u.transform.name)
        {
            pieceLeft.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("blue");
            Text text = pieceLeft.transform.GetChild(0).GetComponent<Text>();
            text.color = Color.white;
            text.text = current.GetCorrect();
            horizontalLayoutPieces.spacing = -blockSize/2;
            OnDropCorrect(u.collider2d.name);

            // Removes the remaining option clones so none can be dragged during the feedback.
            foreach (Transform child in pieceDrag.transform.parent)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Destroy(child.gameObject );
                }
            }
        }
        else
        {
            OnDropWrong(u.collider2d.name);
        }
    }

    /// <summary>
    /// Exact comparison with the localized answer text, so case and extra spaces count as wrong. On
    /// a miss the correct key is passed on, and at this level it is not spoken.
    /// </summary>
    public void ValidateTextInput()
    {
        if (uiInput.text == current.GetCorrect())
        {
            pieceLeft2.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
            Text text = pieceLeft2.transform.GetChild(0).GetComponent<Text>();
            text.color = Color.white;
            text.text = current.GetCorrect();
            uiInput.interactable = false;
            uiInput.DeactivateInputField();
            horizontalLayoutPieces2.spacing = -blockSize/2;
            
            if (keyboard != null)
                keyboard.active = false;
            uiInput.gameObject.SetActive(false);
            
            OnDropCorrect(uiInput.text);
        }
        else
        {
            OnDropWrong(current.correct);;
        }

        // Cleared in both cases. On success this happens after OnDropCorrect has already read the
        // text.
        uiInput.text = "";
    }

    /// <summary>
    /// Called with an option object. Its name is the pronoun key, so the matching "pronoun_" clip
    /// plays.
    /// </summary>
    public void PlaySound(Transform t)
    {
        m_audioPlayer.PlayByID("pronoun_" + t.name);
    }
}
