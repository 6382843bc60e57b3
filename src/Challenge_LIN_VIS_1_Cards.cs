/*
 * Runs a picture-card letter challenge. A target letter is shown, as a 3D letter in normal mode
 * and otherwise as a sprite, and the player must touch the one card whose translated word starts
 * with it (normal mode) or ends with it (other mode). Start loads assets, groups word ids by
 * letter through AddCardOption into optionsToPlay and sets up four levels; SetLevel then sizes the
 * grid, picks the next letter, chooses the correct picture and fills the other slots with
 * non-matching fillers. Pressing a card runs TouchCard, which judges the answer and plays
 * feedback. ValidateOptionSelected, started alongside it, updates the shared AdaptiveController
 * counters and can switch play into spaced-repetition mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

/// <summary>
/// Challenge Letter Imagen.
/// </summary>
public class Challenge_LIN_VIS_1_Cards : Challenge
{
    /// <summary>
    /// Level whose CheckIfWin decides when to advance; SetLevel fills it lazily from
    /// leverBar.infoLevels[numLv], and TouchCard replaces it when numLv moves up.
    /// </summary>
    private NorriRex.Level level;

    /// <summary>
    /// Filled in Start with four entries whose second argument differs by mode (3, 3, 4, 5 in
    /// normal mode, 1, 1, 2, 2 otherwise); its Length bounds numLv when TouchCard checks for the
    /// last level.
    /// </summary>
    private NorriRex.Level[] challengeLevels = new NorriRex.Level[4]; //Containing the information of each level

    /// <summary>
    /// Static, so the value outlives and is shared across instances; SetLevel overwrites it from
    /// ChallengeController.currentLevel, and a won level increments it.
    /// </summary>
    private static int numLv; //Number of Level

    /// <summary>
    /// Lowercase target letter of the current round; TouchCard compares the first or last letter of
    /// the touched word against it.
    /// </summary>
    private char letter; //Character of type letter

    public GameObject cardPrefab; //Card prefab

    public GridLayoutGroup grid; //Grid where the cards are given

    /// <summary>
    /// Besides the cell size, a value of zero tells PrepareGrid that the grid rectangle has not
    /// been sized yet.
    /// </summary>
    private float sizeCard; //Size of each card in the grid

    private float spacingGrid; //Space between cards

    private float sizeGrid; //Size of grid

    private int columnsGrid; // Quantity of columns in the grid

    /// <summary>
    /// Set by PrepareGrid: 2 on level 1, 4 on level 2, and 9 (normal mode) or 6 (other mode) on
    /// levels 3 and 4.
    /// </summary>
    private int numCardsForGrid; //Cards quantity that is in the grid

    /// <summary>
    /// TouchCard reads this static to find the Challenge_C1_Card the player pressed.
    /// </summary>
    public static GameObject cardTouched;

    /// <summary>
    /// Replaced whenever a new letter is displayed, by DisplayLetter in normal mode or
    /// SetImageLetterTop otherwise.
    /// </summary>
    private AudioSource audioCha; //Audio of the character

    private AudioSource audioComp; //Audio of the companion

    /// <summary>
    /// Shuffled letter pool of the session; SetLevel takes letters from it in order and reshuffles
    /// it once nextLetter reaches its end.
    /// </summary>
    private char[] letters; //Letters to play

    /// <summary>
    /// Position of the next letter to play, in letters during normal play and in
    /// spacedRepetitionsModeletters during SR mode; leaving SR mode resets it to
    /// returningLetterIndex.
    /// </summary>
    private int nextLetter; //Index of letters

    /// <summary>
    /// Uppercase form of letter reported through SetOptionInCard; ReviewLetterForAC turns a Spanish
    /// Ñ into "NN".
    /// </summary>
    private string letterReady;

    /// <summary>
    /// Fetched lazily from the companion object before each use.
    /// </summary>
    private Companion_In_Canvas ccp;

    /// <summary>
    /// Name of the image is in index 0.
    /// </summary>
    public const int NAME_CARD = 0;

    /// <summary>
    /// Score Timer CW.
    /// </summary>
    public const int CARD_CW = 1;

    /// <summary>
    /// Lookup locations for the picture cards; Start registers the root and the language folder
    /// when asset bundles are available.
    /// </summary>
    private VFS vfs; //Experiences vfs

    /// <summary>
    /// Lookup locations for sounds under the language folder, its Sounds folder and its
    /// Instructions folder.
    /// </summary>
    private VFS soundsVfs; //Sounds vfs

    #region CX - Companion Stuff
    /// <summary>
    /// Word ids offered in normal mode, one list per language (optionsEN, optiosnES, optiosnPT);
    /// PrepareOptions picks the list for DataController.lang, and a language outside these three
    /// leaves no options at all.
    /// </summary>
    public List<string> optionsEN = new List<string>()
    {
        "ball", "camel", "cat", "colour", "crocodile", "dog", "dolphin", "elephant", "flower", "guitar",
        "hippopotamus", "house", "jaguar", "karate", "lion", "lizard", "magic", "nest", "planet", "quixote",
        "robot", "sun", "turtle", "volcano", "windsurf", "xylophone", "yeti", "zeppelin", "apple", "igloo",
        "ostrich", "umbrella"
    };
    public List<string> optiosnES = new List<string>()
    {
        "airplane", "ball", "camel", "cat", "colour", "crocodile", "dog", "dolphin", "elephant", "flower",
        "guitar", "hippopotamus", "house", "island", "jaguar", "karate", "lion", "lizard", "magic", "nest",
        "nnandu", "organ", "planet", "quixote", "robot", "sun", "turtle", "unicorn", "volcano", "windsurf",
        "xylophone", "yeti", "zeppelin", "apple", "igloo", "ostrich", "umbrella"
    };
    public List<string> optiosnPT = new List<string>()
    {
        "airplane", "ball", "colour", "crocodile", "dolphin", "elephant", "flower", "guitar", "home", "island",
        "jaguar", "karate", "lizard", "magic", "nest", "nnandu", "organ", "planet", "quixote", "robot",
        "sun", "turtle", "unicorn", "volcano", "windsurf", "xylophone", "yeti", "zeppelin"
    };
    /// <summary>
    /// Members used by the non-normal mode: the intro clip, the letter sprite at the top and its
    /// animator.
    /// </summary>
    [Header("CX")]
    public AudioSource audioInstruction;
    public AudioClip clipIntroCX;
    public Image imgLetterTop;
    public Animator animLetter;

    /// <summary>
    /// Handle of the running intro coroutine, kept so PlayInstruction can stop the previous run
    /// before restarting and TouchCard can stop it when a card is pressed.
    /// </summary>
    IEnumerator coPlayIntro = null;
    #endregion

    #region Challenge Parameters
    /// <summary>
    /// List that has the normal options and the spacued repetetitions options
    /// </summary>
    private List<LetterOptionHandler> optionsToPlay;
    
    /// <summary>
    /// List with all prepared sprites for the challenge
    /// </summary>
    private List<HandlerCardImage> allSprites;

    /// <summary>
    /// List of all sprites loaded
    /// </summary>
    private List<Sprite> imagesArray;

    /// <summary>
    /// List with all sprite sources
    /// </summary>
    private List<HandlerCardImage> imagesSourcesList;

    /// <summary>
    /// Image type (guitar_1, guitar_2 or guitar_3)
    /// </summary>
    private int numType;

    /// <summary>
    /// Right card
    /// </summary>
    private CardOptionHandler correctOption;
    /// <summary>
    /// Static copy of correctOption, refreshed at the end of each SetCorrectSprite call.
    /// </summary>
    public static CardOptionHandler correctOptionStatic;

    /// <summary>
    /// Sprite of the right card
    /// </summary>
    private HandlerCardImage correctSprite;

    /// <summary>
    /// Options to fill the grid
    /// </summary>
    private List<HandlerCardImage> imagesToFillList;
    
    /// <summary>
    /// List of sprites that has been added
    /// </summary>
    private List<string> spritesAdded;

    /// <summary>
    /// Old indexes
    /// </summary>
    private int[] range;

    /// <summary>
    /// List that hast all cards for the preview
    /// </summary>
    public List<Challenge_C1_Card> challengeC1Cards;
    /// <summary>
    /// Index of the next card to preview in challengeC1Cards; SetLevel resets it to zero every
    /// round.
    /// </summary>
    private int indexPreview = 0;
    /// <summary>
    /// Duration returned by Challenge_C1_Card.PreviewCard; Review waits this long before previewing
    /// the next card.
    /// </summary>
    private float timePreview;
    #endregion

    #region Variables for the answer
    private bool correct; //Boolean to know if the character is correct
    private char characterWord; //Character of the word that is being play
    private string wordTraslate; //Selected words
    /// <summary>
    /// Set by the first touch of a round; ReviewCardPreview stops the preview chain once it is
    /// true.
    /// </summary>
    private bool touchedCard;
    #endregion

    #region SR_Mode
    /// <summary>
    /// Index into letters of the letter being played when SR mode began; SR rounds skip that
    /// letter, and leaving SR mode resumes normal play at it.
    /// </summary>
    private int returningLetterIndex; //Index to letter returned in SR Mode
    /// <summary>
    /// Shuffled copy of letters made when SR mode begins, so the normal order in letters is left
    /// intact.
    /// </summary>
    private char[] spacedRepetitionsModeletters; // Reset of the characters array
    /// <summary>
    /// Letter that was missed when SR mode began; FillGridOptions inserts one filler picture for it
    /// in a chosen SR round.
    /// </summary>
    private char letterWrong; //Letter to repeat again
    /// <summary>
    /// Reset to false on entering SR mode and checked, together with InThisIteration, before the
    /// missed-letter card is inserted.
    /// </summary>
    private bool addedOptionWrong; //Boolean to repeat one time, in only one iteration
    #endregion

    #region Hints
    /// <summary>
    /// This is the controller where we can set the hint gameobject which will be
    /// shown and the sprite
    /// </summary>
    [Header("HINTS")]
    public HintsController hintsController;
    #endregion

    #region Audio Hint Experiences (Reference)
    /// <summary>
    /// This is the controller of the audio hints, here we play the audio hint
    /// and show a gameobject
    /// </summary>
    public AudioHintButton audioHintButtonScr;
    #endregion

    #region Variables for SR Mode
    /// <summary>
    /// Iteration for SR
    /// </summary>
    private int numIter;

    /// <summary>
    /// Reference index iteration of SR
    /// </summary>
    private int iterSR;
    #endregion

    // Use this for initialization
    void Start()
    {
        // Two separate lookup sets, one for pictures and one for sounds, so each can search its
        // own folders.
        vfs = new VFS();
        soundsVfs = new VFS();

        // With asset bundles present, assets are read through the VFS locations; without them the
        // intro clip falls back to the Resources folder.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            clipIntroCX = ABManager.GetInstance().GetAsset<AudioClip>(DataController.lang + "/Instructions/companion_found_figure_final_letter");
        }
        else
        {
            clipIntroCX = Resources.Load<AudioClip>("AssetBundle/Challenges/LIN_VIS_1_Cards/cx/" + DataController.lang + "/Instructions/companion_found_figure_final_letter");
        }

        complexity = Challenge.TypeComplexity.Low;

        // Disabled after a correct answer to block further taps, and re-enabled by SetLevel for
        // the next round.
        canvasRaycaster = this.gameObject.GetComponent<GraphicRaycaster>();

        ChallengeController.instance.PlayTimer();

        // Kept ahead of SetLevel, whose PrepareGrid sizes the grid from widthCanvas and
        // heightCanvas.
        GetSizesCanvas(this.gameObject); //get size of canvas. Don't move that

        AddSoundsCard();

        // Must run before SetLevel, which reads letters, optionsToPlay and imagesSourcesList built
        // here.
        SetOptionsToPlay();

        // Normal mode sets up the level bar and also initialises the AdaptiveController; the other
        // mode uses smaller second arguments and skips InitializeParameters.
        if (DataController.instance.IsNormalMode())
        {
            challengeLevels[0] = new NorriRex.Level(1, 3);
            challengeLevels[1] = new NorriRex.Level(2, 3);
            challengeLevels[2] = new NorriRex.Level(3, 4);
            challengeLevels[3] = new NorriRex.Level(4, 5);
            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
            SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
            AdaptiveController.instance.InitializeParameters(); //Activate the AC
        }
        else
        {
            challengeLevels[0] = new NorriRex.Level(1, 1);
            challengeLevels[1] = new NorriRex.Level(2, 1);
            challengeLevels[2] = new NorriRex.Level(3, 2);
            challengeLevels[3] = new NorriRex.Level(4, 2);
            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
            SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
        }
    }

    /// <summary>
    /// Sets the image in the image screen.
    /// </summary>
    /// <param name="l">Letter.</param>
    public void SetImageLetterTop(char l)
    {
        // Asset name is the fixed prefix plus the letter, with "_mx" appended for MXCX; the sprite
        // is loaded only through ABManager.
        string nameAsset = "activity_trace_letter_cursive_fill_lowercase_" + l;
        if (DataController.instance.IsMXCX())
        {
            nameAsset = nameAsset + "_mx";
        }
        this.imgLetterTop.sprite = ABManager.GetInstance().GetAsset<Sprite>(nameAsset);
        audioCha = imgLetterTop.GetComponent<AudioSource>();
        Debug.Log("<letter> - SetImageLetterTop() " + l);
        audioCha.clip = GetAudioClipTeacherLetter("" + l);
        SetAudioMixer(audioCha, "Challenges", "Voice");
    }

    /// <summary>
    /// Shows the target letter in the non-normal mode: ensures the sprite is active, loads it and
    /// its voice clip, plays both, and in MXCX starts the card preview after 2.5 seconds.
    /// </summary>
    public void DisplayImgLetter()
    {
        if (!imgLetterTop.gameObject.activeInHierarchy)
        {
            imgLetterTop.gameObject.SetActive(true);
        }
        SetImageLetterTop(letter);
        audioCha.Play();
        animLetter.SetTrigger("play");
        if (DataController.instance.IsMXCX())
        {
            StartCoroutine(BegingPreview(2.5f));
        }
    }

    /// <summary>
    /// Replays the letter sound and animation when the top letter is touched, without reloading the
    /// clip.
    /// </summary>
    public void TouchLetterTop2D()
    {
        audioCha.Play();
        animLetter.SetTrigger("play");
    }

    /// <summary>
    /// Plays the letter sound and companion sound.
    /// </summary>
    private void PlayInstruction()
    {
        // Stopping the old run first keeps two intro sequences from overlapping.
        if (coPlayIntro != null)
        {
            StopCoroutine(coPlayIntro);
        }
        coPlayIntro = CoPlayIntruction();
        StartCoroutine(coPlayIntro);
    }

    /// <summary>
    /// Stops every part of the intro. TouchCard calls this only when coPlayIntro is set, and by
    /// then CoPlayIntruction has already run to its first yield and filled audioComp.
    /// </summary>
    void StopIntruction()
    {
        audioCha.Stop();
        audioComp.Stop();
        if (ccp == null)
        {
            ccp = companion.GetComponent<Companion_In_Canvas>();
        }
        if (ccp != null)
        {
            ccp.speakCompanion.StopVoiceSeq();
        }
        StopCoroutine(coPlayIntro);
    }
    /// <summary>
    /// Gos the play intruction.
    /// </summary>
    IEnumerator CoPlayIntruction()
    {
        // Companion components are fetched lazily here, so the first intro also fills ccp and
        // audioComp for later use.
        if (ccp == null)
        {
            ccp = companion.GetComponent<Companion_In_Canvas>();
        }
        if (audioComp == null)
        {
            audioComp = companion.GetComponent<AudioSource>();
        }
        audioComp.clip = clipIntroCX;
        ccp.sequenceVoice = new VoiceSeq(audioComp.clip);
        ccp.speakCompanion.PlayVoiceSeq(ccp.sequenceVoice, false);
        // The extra 0.3 seconds leaves a short gap after the companion's line before the letter
        // sound starts.
        yield return new WaitForSeconds(audioComp.clip.length + 0.3f);
        audioCha.Play();
    }

    /// <summary>
    /// Prepares the challenge LevelForTrace.
    /// </summary>
    void SetOptionsToPlay()
    {
        // Both pools start empty; PrepareListSprite fills imagesSourcesList only while it is
        // empty.
        imagesSourcesList = new List<HandlerCardImage>();
        imagesArray = new List<Sprite>();

        if (DataController.instance.IsNormalMode())
        {
            // Normal mode plays every letter WelveLorInfo supplies; the other mode is limited to
            // the five vowels.
            letters = WelveLorInfo.instance.GetAllLetters();
        }
        else
        {
            letters = new char[] { 'A', 'E', 'I', 'O', 'U' };
        }

        DisorderCharOptions(letters);

        // Starting at zero makes the first SetLevel take the first letter of the shuffled pool.
        nextLetter = 0;

        PrepareOptions();
    }

    /// <summary>
    /// With this method we prepare all the sprites included at the options list
    /// </summary>
    private void PrepareOptions()
    {
        // All sprites are loaded before any option is grouped, because GetAllSpritesOption
        // searches allSprites when AddCardOption is called below.
        allSprites = new List<HandlerCardImage>();

        Debug.Log("<challenge> - PrepareOptions()");

        // Both branches load sprites first and then group the options; normal mode uses the
        // language list, the other mode a fixed list of eleven word ids.
        if (DataController.instance.IsNormalMode())
        {
            optionsToPlay = new List<LetterOptionHandler>();
            List<string> optionsAux = new List<string>();
            if (DataController.lang == DataController.LANGUAGE.EN)
            {
                optionsAux = optionsEN;
            }
            else if (DataController.lang == DataController.LANGUAGE.ES)
            {
                optionsAux = optiosnES;
            }
            else if (DataController.lang == DataController.LANGUAGE.PT)
            {
                optionsAux = optiosnPT;
            }
            
            // All sprites have been added and stored in allSprites
            foreach (string option in optionsAux)
            {
                PrepareAllSprite(option);
            }

            // All sprites are stored and assigned to their options
            foreach (string slug in optionsAux)
            {
                // Each word id becomes one CardOptionHandler carrying its translated text and
                // every variant sprite found for it.
                AddCardOption(new CardOptionHandler(slug, DataController.instance.GetTextNameCharacter(slug)), optionsToPlay, null, GetAllSpritesOption(slug));
            }
        }
        else
        {
            List<string> listAux = new List<string>();
            listAux.Add("guitar");
            listAux.Add("turtle");
            listAux.Add("planet");
            listAux.Add("elephant");
            listAux.Add("quixote");
            listAux.Add("karate");
            listAux.Add("yeti");
            listAux.Add("xylophone");
            listAux.Add("unicorn");
            listAux.Add("nest");
            listAux.Add("nnandu");

            foreach (string slug in listAux)
            {
                PrepareAllSprite(slug);
            }

            optionsToPlay = new List<LetterOptionHandler>();
            AddCardOption(new CardOptionHandler("guitar", DataController.instance.GetTextNameCharacter("guitar")), optionsToPlay, null, GetAllSpritesOption("guitar"));
            AddCardOption(new CardOptionHandler("turtle", DataController.instance.GetTextNameCharacter("turtle")), optionsToPlay, null, GetAllSpritesOption("turtle"));
            AddCardOption(new CardOptionHandler("planet", DataController.instance.GetTextNameCharacter("planet")), optionsToPlay, null, GetAllSpritesOption("planet"));
            AddCardOption(new CardOptionHandler("elephant", DataController.instance.GetTextNameCharacter("elephant")), optionsToPlay, null, GetAllSpritesOption("elephant"));
            AddCardOption(new CardOptionHandler("quixote", DataController.instance.GetTextNameCharacter("quixote")), optionsToPlay, null, GetAllSpritesOption("quixote"));
            AddCardOption(new CardOptionHandler("karate", DataController.instance.GetTextNameCharacter("karate")), optionsToPlay, null, GetAllSpritesOption("karate"));
            AddCardOption(new CardOptionHandler("yeti", DataController.instance.GetTextNameCharacter("yeti")), optionsToPlay, null, GetAllSpritesOption("yeti"));
            AddCardOption(new CardOptionHandler("xylophone", DataController.instance.GetTextNameCharacter("xylophone")), optionsToPlay, null, GetAllSpritesOption("xylophone"));
            AddCardOption(new CardOptionHandler("unicorn", DataController.instance.GetTextNameCharacter("unicorn")), optionsToPlay, null, GetAllSpritesOption("unicorn"));
            AddCardOption(new CardOptionHandler("nest", DataController.instance.GetTextNameCharacter("nest")), optionsToPlay, null, GetAllSpritesOption("nest"));
            AddCardOption(new CardOptionHandler("nnandu", DataController.instance.GetTextNameCharacter("nnandu")), optionsToPlay, null, GetAllSpritesOption("nnandu"));
        }
    }

    /// <summary>
    /// Prepares all the sprite.
    /// </summary>
    void PrepareAllSprite(string s)
    {
        // Looks for up to three variants of a word id, stored as id_1, id_2 and id_3. Only a
        // missing first variant is logged; missing second and third variants are skipped without a
        // message, so a word can end up with one, two or three pictures.
        Sprite sp = GetExperienceCard(s, vfs, 1);
        if (sp != null)
        {
            allSprites.Add(new HandlerCardImage(s + "_1", sp));
        }
        else
        {
            Debug.LogWarning("<challenge> - PrepareOptions() Not found [" + s + "_1]");
        }

        sp = GetExperienceCard(s, vfs, 2);
        if (sp != null)
        {
            allSprites.Add(new HandlerCardImage(s + "_2", sp));
        }

        sp = GetExperienceCard(s, vfs, 3);
        if (sp != null)
        {
            allSprites.Add(new HandlerCardImage(s + "_3", sp));
        }
    }

    /// <summary>
    /// Sets the level.
    /// </summary>
    /// <param name="lv">Lv.</param>
    void SetLevel(NorriRex.Level lv)
    {
        // numLv is reloaded from the controller every round, so an increment made elsewhere only
        // lasts if the controller's currentLevel follows it.
        numLv = ChallengeController.instance.currentLevel;
        Debug.Log("<challenge> - SetLevel() " + numLv);

        canvasRaycaster.enabled = true;

        #region Prepare Grid Layout
        // SR rounds always use the level 1 layout of two cards, whatever level is active.
        if (!AdaptiveController.instance.SR_MODE)
        {
            PrepareGrid(lv.numLevel);
        }
        else
        {
            PrepareGrid(1);
        }
        #endregion

        // Only the first call assigns level here; later changes come from TouchCard.
        if (level == null)
        {
            level = ChallengeController.instance.leverBar.infoLevels[numLv];
        }

        // SR rounds still pass the active level's number, but the pool is rebuilt only when empty,
        // so SR keeps the current level's pictures.
        PrepareListSprite(lv.numLevel);

        // Reshuffling on wrap means the letter order changes every pass through the pool.
        if (nextLetter == letters.Length)
        {
            DisorderCharOptions(letters);
			nextLetter = 0;
        }

        // Set the current letter
        if (!AdaptiveController.instance.SR_MODE) //If is the normal mode
        {
            letter = Char.ToLower(letters[nextLetter]);
            nextLetter++;
        }
        else // If we need to repeat some options
        {
            // Cycles through the shuffled SR copy and retries while it lands on
            // letters[returningLetterIndex], so the missed letter is never the target in SR.
            // Example: with the missed letter 'e' and the next SR pick 'e', the loop advances once
            // more and plays the letter after it.
            do
            {
                if (spacedRepetitionsModeletters.Length != 0)
                {
                    if (nextLetter >= spacedRepetitionsModeletters.Length)
                    {
                        nextLetter = 0;
                    }
                    letter = Char.ToLower(spacedRepetitionsModeletters[nextLetter]);
                    nextLetter++;
                }
                else
                {
                    // With an empty SR copy the first letter of the pool is used, without
                    // advancing nextLetter.
                    letter = Char.ToLower(letters[0]);
                }
            } while (letter == Char.ToLower(letters[returningLetterIndex]));
        }
        if (DataController.instance.IsNormalMode())
        {
            DisplayLetter();
        }
        else
        {
            DisplayImgLetter();
        }

        // New round: the touch flag, preview index and preview list are cleared before the cards
        // are built.
        touchedCard = false;
        indexPreview = 0;
        challengeC1Cards = new List<Challenge_C1_Card>();

        // Set the correct sprite depends of the letter
        SetCorrectSprite();

        // Fill the grid with the options
        FillGridOptions();
    }

    /// <summary>
    /// Prepares the grid.
    /// </summary>
    /// <param name="lv">Number of the level.</param>
    void PrepareGrid(int lv)
    {
        // Sizes the grid only on the first call: 65% of the canvas width on tablets, otherwise
        // 88%, placed below the centre by a sixth-and-a-half of the canvas height. Example: a
        // width of 1000 gives a grid of 880 on a phone.
        if (sizeCard == 0)// Just run one time
        {
            RectTransform gridRectTransform = grid.GetComponent<RectTransform>();
            if (WelveLorInfo.IsTablet(widthCanvas))
            {
                sizeGrid = widthCanvas * 65 / 100;
            }
            else
            {
                sizeGrid = widthCanvas * 88 / 100;
            }
            gridRectTransform.sizeDelta = new Vector2(sizeGrid, sizeGrid);
            gridRectTransform.localPosition = new Vector2(0, -(heightCanvas / 6.5f));
        }

        // Spacing is 3% of the grid side. Example: a grid of 1000 gives spacing 30, cards of (1000
        // - 30) / 2 = 485 on levels 1 and 2, and (1000 - 60) / 3 ≈ 313.3 on levels 3 and 4.
        spacingGrid = sizeGrid * 3 / 100;

        // Level 1 shows two cards in one row and level 2 a 2x2 grid; a number outside 1 to 4 keeps
        // the previous sizes.
        switch (lv)
        {
            case 1:
                sizeCard = (sizeGrid - spacingGrid) / 2;
                columnsGrid = 2;
                numCardsForGrid = 2;
                break;
            case 2:
                sizeCard = (sizeGrid - spacingGrid) / 2;
                columnsGrid = 2;
                numCardsForGrid = 4;
                break;
            case 3:
                sizeCard = (sizeGrid - (spacingGrid * 2)) / 3;
                MatrixLv3Lv4();
                break;
            case 4:
                sizeCard = (sizeGrid - (spacingGrid * 2)) / 3;
                MatrixLv3Lv4();
                break;
        }

        // Cells stay square, and the column count is fixed through constraintCount.
        grid.cellSize = new Vector2(sizeCard, sizeCard);
        grid.spacing = new Vector2(spacingGrid, spacingGrid);
        grid.constraintCount = columnsGrid;
    }

    /// <summary>
    /// Matrix for Lv3 and Lv4.
    /// </summary>
    void MatrixLv3Lv4()
    {
        // Both modes use three columns; only the card count differs (a full 3x3 in normal mode,
        // two rows of three otherwise).
        if (DataController.instance.IsNormalMode())
        {
            columnsGrid = 3;
            numCardsForGrid = 9;
        }
        else
        {
            columnsGrid = 3;
            numCardsForGrid = 6;
        }
    }

    /// <summary>
    /// Updates the level.
    /// </summary>
    /// <param name="ln">Lv.</param>
    void UpdateLevel(int ln)
    {
        // The argument is not used; every call rebuilds the round at the current numLv.
        StartCoroutine(GoUpdateLevel());
    }

    /// <summary>
    /// Update level after 0,5 seconds to destroy all childs.
    /// </summary>
    IEnumerator GoUpdateLevel()
    {
        // Clears the grid first and waits half a second before SetLevel builds new cards.
        DestroyChilds(grid.gameObject);
        yield return new WaitForSeconds(0.5f);
        SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
        ChallengeController.instance.ShowUICanvas();
    }

    /// <summary>
    /// Generates a list of type.
    /// </summary>
    void PrepareListSprite(int lv)
    {
        // Maps the level to the highest picture variant allowed: levels 1 and 2 use variant 1,
        // level 3 variants up to 2, level 4 up to 3.
        numType = 0;
        switch (lv)
        {
            case 1:
                numType = 1;
                break;
            case 2:
                numType = 1;
                break;
            case 3:
                numType = 2;
                break;
            case 4:
                numType = 3;
                break;
        }

        // Rebuilt only when empty; TouchCard clears it on a level change so the new numType takes
        // effect. Each picture's last character is its variant digit, so at level 3 guitar_1 and
        // guitar_2 are kept while guitar_3 is left out.
        if (imagesSourcesList.Count == 0)
        {
            foreach (LetterOptionHandler loh in optionsToPlay)
            {
                foreach (HandlerCardImage hci in loh.imagesCards)
                {
                    if (hci != null)
                    {
                        if (int.Parse(hci.name[hci.name.Length - 1].ToString()) <= numType)
                        {
                            imagesSourcesList.Add(hci);
                        }
                    }
                    else
                    {
                        Debug.LogError("<challenge> PrepareListSprite() - Sprite null for " + loh.letter);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Set the correct sprite depending on the letter
    /// </summary>
    private void SetCorrectSprite()
    {
        // Both are cleared first, so a letter with no group in optionsToPlay leaves them null.
        correctSprite = null;
        correctOption = null;

        foreach (LetterOptionHandler loh in optionsToPlay)
        {
            // Groups are keyed by letter, so at most one group can match; the loop stops at it.
            if (string.Equals(loh.letter, letter.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {                
                if(loh.cardOptions.Count == 1)
                {
                    correctOption = loh.cardOptions[0];
                    correctSprite = GetSpriteCardOption(correctOption.wordId, loh.imagesCards);
                    break;
                }
                else if (loh.cardOptions.Count > 1)
                {
                    // When several words share the letter, one is picked at random each round.
                    int rn = Random.Range(0, loh.cardOptions.Count);
                    correctOption = loh.cardOptions[rn];
                    correctSprite = GetSpriteCardOption(correctOption.wordId, loh.imagesCards);
                    break;
                }
                else
                {
                    Debug.LogError("<challenge> SetCorrectSprite() - Not have options");
                    break;
                }
            }
        }

        // The hint shows the correct picture, so it is set as soon as that picture is known.
        if(correctSprite != null)
        {
            if (correctSprite.sprite)
            {
                hintsController.SetSpriteHint(correctSprite.sprite);
            }
        }

        correctOptionStatic = correctOption;
    }

    /// <summary>
    /// Fills the range with the number of sprites available
    /// </summary>
    void FillRange()
    {
        // Builds the identity order 0 to n-1 over the current pool, which DisorderIntOptions then
        // shuffles.
        range = new int[imagesToFillList.Count];
        for (int i = 0; i < range.Length; i++)
        {
            range[i] = i;
        }
    }

    /// <summary>
    /// Fills the grid.
    /// </summary>
    void FillGridOptions()
    {
        // Each slot gets a fresh card; one random slot holds the correct picture and the others
        // get fillers that must not answer the letter.
        Debug.Log("<challenge> FillGridOptions()");

        // Clears any cards from the previous round before new ones are parented to the grid.
        DestroyChilds(grid.gameObject);

        imagesToFillList = new List<HandlerCardImage>();
        spritesAdded = new List<string>();
        #region For draw the cards
        int nSoucers;
        int numRandom;
        GameObject card;
        GameObject cont;

        // The fillers come from the level's pictures (PrepareListSprite), copied so taking one
        // leaves the level's list whole.
        foreach (HandlerCardImage hci in imagesSourcesList)
        {
            imagesToFillList.Add(hci);
        }
        
        // Seeding with the correct name keeps that exact picture out of the fillers.
        spritesAdded.Add(correctSprite.name);

        // Random.Range with integers excludes the upper bound, so the correct slot is one of 0 to
        // numCardsForGrid - 1.
        numRandom = Random.Range(0, numCardsForGrid);

        for (int i = 0; i < numCardsForGrid; i++)
        {
            // The prefab is a container whose first child is the card itself; the container is
            // what gets parented to the grid.
            cont = Instantiate(cardPrefab);
            card = cont.transform.GetChild(0).gameObject;
            card.AddComponent<Challenge_C1_Card>();
            if (numRandom == i)
            {
                AddComponentsCard(card, cont, correctSprite, correctOption);
            }
            else
            {
                if (AdaptiveController.instance.SR_MODE)
                {
                    // iterSR counts SR filler slots across rounds; with two cards per SR round it
                    // rises by one per round, so it matches numIter in SR round numIter.
                    iterSR += 1;
                }
                if (AdaptiveController.instance.SR_MODE && !addedOptionWrong && InThisIteration())
                {
                    // Inserts the first pool picture whose name starts with the missed letter,
                    // comparing the first character of the word id with letterWrong.
                    foreach (HandlerCardImage sp in imagesToFillList)
                    {
                        if (sp.name[0].Equals(letterWrong))
                        {
                            spritesAdded.Add(sp.name);
                            AddComponentsCard(card, cont, sp, GetCardOption(sp.name));
                            break;
                        }
                    }
                }
                else
                {
                    if (DataController.instance.IsNormalMode())
                    {
                        HandlerCardImage sp;
                        // Keeps drawing at random until one picture is new, is not the correct
                        // word and whose translation does not start with the letter; each drawn
                        // candidate is taken out of the pool even when it is rejected for its
                        // letter.
                        while (true)
                        {
                            nSoucers = Random.Range(0, imagesToFillList.Count); //Numero aleatorio
                            sp = imagesToFillList[nSoucers];
                            // spritesAdded holds full names such as guitar_1 in this branch.
                            if (!spritesAdded.Contains(sp.name) && !sp.name.Contains(correctOption.wordId))
                            {
                                spritesAdded.Add(sp.name);
                                imagesToFillList.Remove(sp);
                                // The first letter of the translated word, as TouchCard reads
                                // it, so no filler matches the target letter.
                                if (!WelveLorInfo.ReviewLetterAcent(GetCardOption(sp.name).wordTranslate[0]).Equals(letter))
                                {
                                    break;
                                }
                            }
                        }
                        AddComponentsCard(card, cont, sp, GetCardOption(sp.name));
                    }
                    else
                    {
                        // The index order is rebuilt for every slot because the pool shrinks each
                        // time a picture is taken.
                        FillRange();

                        DisorderIntOptions(range);

                        for (int j = 0; j < range.Length; j++)
                        {
                            HandlerCardImage sp = imagesToFillList[range[j]];
                            string name = sp.name.Split('_')[0];
                            // In this branch spritesAdded holds bare word ids, so once a word is
                            // considered none of its other variants is tried in the same round.
                            if (!spritesAdded.Contains(name) && !name.Contains(correctOption.wordId))
                            {
                                spritesAdded.Add(name);
                                // The last letter of the translated word, as TouchCard reads it.
                                string word = GetCardOption(sp.name).wordTranslate;
                                if (!WelveLorInfo.ReviewLetterAcent(word[word.Length - 1]).Equals(letter))
                                {
                                    // A picture leaves the pool only once taken: skipped ones stay, so range's indexes
                                    // keep pointing inside the pool for a later range[j].
                                    imagesToFillList.Remove(sp);
                                    AddComponentsCard(card, cont, sp, GetCardOption(sp.name));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        // The names only matter within one fill; the next fill starts again from the correct name.
        spritesAdded.Clear();
        #endregion
    }
    #region TouchLogic
    /// <summary>
    /// Wires one card: gives it its option data, picture and touch listeners, parents its container
    /// to the grid without keeping world position so the layout places it, and adds it to the
    /// preview list in grid order.
    /// </summary>
    private void AddComponentsCard(GameObject card, GameObject cont, HandlerCardImage sp, CardOptionHandler coh)
    {
        Challenge_C1_Card c1c = card.GetComponent<Challenge_C1_Card>();
        c1c.cardOptionHandler = coh;
        AddSpriteToCard(card, sp, sp.name);
        AddEventTriggerToCard(card);
        cont.transform.SetParent(grid.transform, false);
        challengeC1Cards.Add(c1c);
    }

    /// <summary>
    /// Delayed start of the card preview sequence.
    /// </summary>
    IEnumerator BegingPreview(float t)
    {
        yield return new WaitForSeconds(t);
        ReviewCardPreview();
    }

    /// <summary>
    /// Previews one card and schedules the next through Review; the chain stops once every card has
    /// been previewed or the player touches a card.
    /// </summary>
    private void ReviewCardPreview()
    {
        if (touchedCard)
        {
            return;
        }

        if (indexPreview <= challengeC1Cards.Count - 1)
        {
            Challenge_C1_Card card = challengeC1Cards[indexPreview];
            timePreview = card.PreviewCard();
            indexPreview++;
            StartCoroutine(Review());
        }
    }

    /// <summary>
    /// Waits for the current preview to finish before moving on, and checks the index again so the
    /// chain ends after the last card.
    /// </summary>
    IEnumerator Review()
    {
        yield return new WaitForSeconds(timePreview);
        if (indexPreview <= challengeC1Cards.Count - 1)
        {
            ReviewCardPreview();
        }
    }

    /// <summary>
    /// Card Options touched.
    /// </summary>
    public void CardOptionTouched()
    {
        // Entry point from each card's PointerDown listener; the answer is handled in a coroutine
        // so feedback can wait on audio.
        StartCoroutine(TouchCard());
    }

    /// <summary>
    /// Checks the touched card and plays the feedback.
    /// </summary>
    IEnumerator TouchCard()
    {
        // In the other mode a pending intro is stopped so it does not talk over the feedback.
        if (!DataController.instance.IsNormalMode())
        {
            if (coPlayIntro != null)
            {
                StopIntruction();
            }
        }
        Challenge_C1_Card card = cardTouched.GetComponent<Challenge_C1_Card>();
        // Marks the round as touched, which ends the preview chain.
        touchedCard = true;
        if (card != null)
        {
            card.SetId();
            correct = false;
            wordTraslate = DataController.instance.GetTextNameCharacter(card.wordId);
            if (!string.IsNullOrEmpty(wordTraslate))
            {
                if (DataController.instance.IsNormalMode())
                {
                    // Uses the same end of the translated word that AddCardOption used to group
                    // options: the first character in normal mode, the last otherwise.
                    characterWord = wordTraslate[0];
                }
                else
                {
                    characterWord = wordTraslate[wordTraslate.Length - 1];
                }
                // The character is lowercased and passed through ReviewLetterAcent, the same
                // mapping used when grouping, so both sides compare alike.
                characterWord = WelveLorInfo.ReviewLetterAcent(characterWord.ToString().ToLower()[0]);
                if (characterWord.ToString().ToLower() == letter.ToString().ToLower())
                {
                    correct = true;
                }
                else
                {
                    correct = false;
                }

                // Runs in parallel with the feedback below; its 1.25-second delay means the
                // adaptive counters change while these sounds are playing.
                StartCoroutine(ValidateOptionSelected(card));

                if (correct)
                {
                    // Blocks further taps until SetLevel re-enables the raycaster for the next
                    // round.
                    canvasRaycaster.enabled = false;
                    card.SetIsCorrect(true);
                    card.PlayAnimationCardTouched();
                    if (1 < card.sounds.Length)
                    {
                        card.sounds[1].Play();
                    }
                    // The card's second child is shown as the correct-answer mark.
                    cardTouched.transform.GetChild(1).gameObject.SetActive(true);
                    // Only normal play advances the level bar; SR rounds skip it.
                    if (!AdaptiveController.instance.SR_MODE)
                    {
                        // Advance in the level bar
                        ChallengeController.instance.leverBar.IncreaseLevelBar();
                        if (1 < card.sounds.Length)
                        {
                            yield return new WaitForSeconds(card.sounds[1].clip.length);
                        }
                    }

                    ReviewLetterForAC();

                    ChallengeController.instance.SetOptionInCard(letterReady, true, "UAC_COL" + letterReady);

                    // Play audio when select the right card
                    if (card.sounds.Length > 0)
                    {
                        card.sounds[0].Play();
                        if (card.sounds[0].clip != null)
                        {
                            yield return new WaitForSeconds(card.sounds[0].clip.length);
                        }
                        else
                        {
                            yield return new WaitForSeconds(2f);
                        }
                    }

                    // A random congratulation from the companion, waiting until it finishes.
                    if (ccp == null)
                    {
                        ccp = companion.GetComponent<Companion_In_Canvas>();
                    }
                    if (ccp != null)
                    {
                        if (audioComp == null)
                        {
                            audioComp = companion.GetComponent<AudioSource>();
                        }
                        audioComp.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
                        ccp.sequenceVoice = new VoiceSeq(audioComp.clip);
                        ccp.speakCompanion.PlayVoiceSeq(ccp.sequenceVoice, false);
                        yield return new WaitForSeconds(audioComp.clip.length);
                    }

                    // SR_MODE is read again after the waits, by which time ValidateOptionSelected
                    // may already have changed it.
                    if (!AdaptiveController.instance.SR_MODE)
                    {
                        // if true win
                        if (level.CheckIfWin())
                        {
                            // On the last of the four levels the challenge is marked finished
                            // instead of moving on.
                            if (numLv >= challengeLevels.Length - 1)
                            {
                                numLv++;
                                ChallengeController.instance.finishChallenge = true;
                                yield return new WaitForSeconds(0.5f);
                            }
                            else
                            {
                                // Emptying the pool makes PrepareListSprite rebuild it with the
                                // next level's variant limit.
                                imagesSourcesList.Clear();

                                //Update current level
                                numLv++;
                                level = ChallengeController.instance.leverBar.infoLevels[numLv];
                            }

                            Canvas canvasTemp = GetComponent<Canvas>();
                            ChallengeController.instance.HideUICanvas();

                            // Shows the level-completed scene for timeShowLevelCompleted seconds
                            // before handing back through FinishLevelCompleted.
                            SetCameraElements3DInLevelCompleted(numLv, canvasTemp);

                            yield return new WaitForSeconds(timeShowLevelCompleted);
                            FinishLevelCompleted(canvasTemp, numLv);
                        }
                    }

                    // Unless the challenge is over, the grid is cleared and a new round starts at
                    // once, in both normal and SR play.
                    if (!ChallengeController.instance.finishChallenge)
                    {
                        DestroyChilds(grid.gameObject);

                        // Clamps numLv so the lookup below stays inside infoLevels after the last
                        // increment.
                        if (numLv >= ChallengeController.instance.leverBar.infoLevels.Length)
                        {
                            numLv = ChallengeController.instance.leverBar.infoLevels.Length - 1;
                        }
                        SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
                        ChallengeController.instance.ShowUICanvas();
                    }
                }
                else
                {
                    // A wrong answer is reported with false, and in normal mode the level bar is
                    // reset.
                    ReviewLetterForAC();
                    ChallengeController.instance.SetOptionInCard(letterReady, false, "UAC_COL" + letterReady);
                    if(DataController.instance.IsNormalMode())
                    {
                        // If is incorrect, reset the level bar
                        ChallengeController.instance.leverBar.ResetLevelBar();
                    }

                    card.SetIsCorrect(false);
                    card.PlayAnimationCardTouched();

                    // Play audios when select the wrong card
                    card.sounds[1].Play();
                    yield return new WaitForSeconds(card.sounds[1].clip.length);
                    card.sounds[0].Play();
                    if (card.sounds[0] != null)
                    {
                        if (card.sounds[0].clip != null)
                        {
                            yield return new WaitForSeconds(card.sounds[0].clip.length);
                        }
                        else
                        {
                            Debug.Log("<challenge> Not sound enabled in card");
                            yield return new WaitForSeconds(1f);
                        }
                    }

                    if (!DataController.instance.IsNormalMode())
                    {
                        PlayInstruction();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the uppercase letter id for reporting; a Spanish ñ is sent as "NN".
    /// </summary>
    private void ReviewLetterForAC()
    {
        letterReady = letter.ToString().ToUpper();

        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase) && string.Equals(letter.ToString(), "Ñ", System.StringComparison.OrdinalIgnoreCase))
        {
            letterReady = "NN";
        }
    }

    /// <summary>
    /// Add listeners to cards
    /// </summary>
    /// <param name="card">Card.</param>
    void AddEventTriggerToCard(GameObject card)
    {
        // Relies on the card carrying an EventTrigger. Two PointerDown entries are added in order,
        // so SetCardTouched runs before CardOptionTouched on every press.
        EventTrigger trigger = card.GetComponent<EventTrigger>();
        EventTrigger.Entry entryPressedDownCard = new EventTrigger.Entry();
        entryPressedDownCard.eventID = EventTriggerType.PointerDown;
        entryPressedDownCard.callback.AddListener((PointerEventData) => { card.GetComponent<Challenge_C1_Card>().SetCardTouched(); });
        trigger.triggers.Add(entryPressedDownCard);
        entryPressedDownCard = new EventTrigger.Entry();
        entryPressedDownCard.eventID = EventTriggerType.PointerDown;
        entryPressedDownCard.callback.AddListener((PointerEventData) => { CardOptionTouched(); });
        trigger.triggers.Add(entryPressedDownCard);
    }
    #endregion

    /// <summary>
    /// Displaies the letter on the top of the board as graphic.
    /// </summary>
    void DisplayLetter()
    {
        // Remove previous image
        if (camera3D.transform.Find("Text") != null)
        {
            // Removes the previous round's letter container so only one 3D letter sits under the
            // camera.
            Destroy(camera3D.transform.Find("Text").gameObject);
        }
        string nameLetter = "";
        // In Spanish ñ maps to the prefab and sound name "nn"; every other letter uses itself.
        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && letter == 'ñ')
        {
            nameLetter = "nn";
        }
        else
        {
            nameLetter = "" + letter;
        }
        // The letter prefab comes from the "LN" set, with its renderer disabled at creation.
        GameObject letterInstance =  Instantiate(GetPrefab("letter_" + nameLetter, "LN")) as GameObject;
        letterInstance.GetComponent<Renderer>().enabled = false;
        GameObject container = new GameObject();
        container.name = "Text";

        SetParent(container, camera3D, false);

        // The container scale follows the camera viewport width: a full-width viewport (width 1)
        // gives a scale of 3.5.
        float sizeByTwo = camera3D.GetComponent<Camera>().rect.width * 3.5f;
        SetScale(container, sizeByTwo, sizeByTwo, sizeByTwo);

        SetPosition(container, -3.0f, 0.0f, 10f);
        SetRotation(container, 0, 5f, 0);

        letterInstance.name = nameLetter;
        SetParent(letterInstance, container, false);

        SetScale(letterInstance, 1.5f, 1.5f, 1.5f);
        SetPosition(letterInstance, 0.0f, 0.0f, 0.0f);
        SetRotation(letterInstance, 0.0f, -180.0f, 0.0f);

        // A collider, Character component and audio source are added so the letter can be touched
        // and can speak; the popup animator is attached last.
        letterInstance.AddComponent<BoxCollider>();
        letterInstance.AddComponent<Character>();
        letterInstance.AddComponent<AudioSource>();
        SetAnimator(letterInstance, "Animations/popup_character");
        ///////////////
        // Add audio
        audioCha = letterInstance.GetComponent<AudioSource>();
        audioCha.clip = GetAudioClipTeacherLetter(nameLetter);
        SetAudioMixer(audioCha, "Challenges", "Voice");
        ///////////////
        audioCha.Play();
    }

    /// <summary>
    /// Add the sounds of the cards.
    /// sounds[0] = Sound of the name of the card.
    /// sounds[1] 0 Sound of the name of the letter.
    /// </summary>
    void AddSoundsCard()
    {
        // Two audio sources are added to the challenge object and all its sources are gathered
        // into sounds.
        AddAudioSources(this.gameObject, 2);
        sounds = GetComponents<AudioSource>();
    }

    /// <summary>
    /// Adds the sprite to card.
    /// </summary>
    /// <param name="card">Card.</param>
    /// <param name="sp">Sprite.</param>
    void AddSpriteToCard(GameObject card, HandlerCardImage sp, string name)
    {
        // Add the sprite
        card.transform.Find("CardImage").GetComponent<Image>().sprite = sp.sprite;
        // The card object takes the picture name, such as guitar_2.
        card.name = name;
    }

    /// <summary>
    /// Validates the option selected.
    /// </summary>
    /// <returns>The option selected.</returns>
    /// <param name="answer_card">Answer_card.</param>
    IEnumerator ValidateOptionSelected(Challenge_C1_Card answer_card)
    {
        // Waits 1.25 seconds before updating the adaptive counters, while TouchCard's feedback
        // runs.
        yield return new WaitForSeconds(1.25f);

        if (!AdaptiveController.instance.SR_MODE)
        {
            if (answer_card.isCorrect)
            {
                // A correct answer in normal play refills RA to its maximum MAA, so only wrong
                // answers in a row can empty it.
                AdaptiveController.instance.RA = AdaptiveController.instance.MAA;
                hintsController.HideHint();
            }
            else
            {
                // Each wrong answer lowers RA; reaching zero switches to SR mode. Example: with
                // MAA of 3, three wrong answers without a correct one in between start SR.
                AdaptiveController.instance.RA--;
                if (AdaptiveController.instance.RA <= 0)
                {
                    AdaptiveController.instance.SR_MODE = true;
                    AdaptiveController.instance.SR_CA = 0;

                    Debug.Log("<challenge> - Setting to SR Mode");

                    // nextLetter has already moved past the current letter, so nextLetter - 1 is
                    // the missed letter's index.
                    returningLetterIndex = nextLetter != 0 ? (nextLetter - 1) : letters.Length;
                    spacedRepetitionsModeletters = (char[])letters.Clone();
                    DisorderCharOptions(spacedRepetitionsModeletters);
                    
                    addedOptionWrong = false;

                    // The missed letter, and the SR round in which its card is inserted, are fixed
                    // here.
                    letterWrong = letter;
                    // Get correct sprite that wil be the wrong card
                    SetIterationLetterWrong();

                    audioHintButtonScr.HideButton();
                    ChallengeController.instance.leverBar.HideLevelBar();

                    AdaptiveController.instance.PlayAudioBeginSR();
                    // Starts the first SR round at once, since the wrong-answer branch of
                    // TouchCard does not rebuild the grid.
                    UpdateLevel(0); //In this method the first level is start
                    hintsController.HideHint();
                }
                else
                {
                    if (DataController.instance.IsNormalMode())
                    {
                        // The hint audio is set from the word id of the correct picture (its name
                        // before the first underscore), by letter and word in normal mode and by
                        // word alone otherwise.
                        audioHintButtonScr.audioClipByLetterScr.SetExperienceLetterToReproduce(letter, correctSprite.name.Split('_')[0]);
                    }
                    else
                    {
                        audioHintButtonScr.audioClipByLetterScr.SetAudioHintByExperience(correctSprite.name.Split('_')[0]);
                    }
                    hintsController.ShowHint();
                }
            }
        }
        else // SR MODE
        {
            if (answer_card.isCorrect)
            {
                // Counts correct SR answers; at SR_NCA normal play resumes with RA refilled and
                // nextLetter back on the missed letter. Example: if the missed letter was at index
                // 4, the next normal round plays letters[4] again.
                AdaptiveController.instance.SR_CA++;
                if (AdaptiveController.instance.SR_CA >= AdaptiveController.instance.SR_NCA)
                {
                    AdaptiveController.instance.SR_MODE = false;
                    AdaptiveController.instance.RA = AdaptiveController.instance.MAA;
                    nextLetter = returningLetterIndex;
                    ChallengeController.instance.leverBar.ShowLevelBar();
                    Debug.Log("<challenge> - Restablishing SR mode to false");
                }
                hintsController.HideHint();
            }
            else
            {
                // A wrong SR answer does not reset SR_CA; it only shows the hint.
                if (DataController.instance.IsNormalMode())
                {
                    audioHintButtonScr.audioClipByLetterScr.SetExperienceLetterToReproduce(letter, correctSprite.name.Split('_')[0]);
                }
                else
                {
                    audioHintButtonScr.audioClipByLetterScr.SetAudioHintByExperience(correctSprite.name.Split('_')[0]);
                }
                hintsController.ShowHint();
            }
        }
    }

    /// <summary>
    /// To set the number of iteration whey the SR_mode is on
    /// </summary>
    private void SetIterationLetterWrong()
    {
        // numIter is drawn from 1 to SR_NCA inclusive, because the integer Random.Range excludes
        // its upper bound; iterSR restarts counting from zero.
        numIter = 0;
        iterSR = 0;
        numIter = Random.Range(1, AdaptiveController.instance.SR_NCA + 1);
    }

    /// <summary>
    /// Method to get if the current iteration is the correct one
    /// </summary>
    /// <returns></returns>
    private bool InThisIteration()
    {
        // True only on the SR filler slot whose count equals the chosen iteration.
        if (iterSR == numIter)
        {
            return true;
        }
        return false;
    }
    #region Util Methods
    /// <summary>
    /// Adds the card option to the option of its letter in the given list, each option has a letter, a list of CardOptionsHandler and a list
    /// of ImageCards, each image has his name and his sprite
    /// </summary>
    public void AddCardOption(CardOptionHandler cardOptionHandler, List<LetterOptionHandler> listOptions, HandlerCardImage spriteCard, List<HandlerCardImage> list = null)
    {
        // The grouping letter is the first or last character of the translated word, passed
        // through ReviewLetterAcent, matching how TouchCard reads the touched word.
        string firstLetter = "";
        bool addedWord = false;
        if (DataController.instance.IsNormalMode())
        {
            firstLetter = WelveLorInfo.ReviewLetterAcent(cardOptionHandler.wordTranslate[0]).ToString();
        }
        else
        {
            firstLetter = WelveLorInfo.ReviewLetterAcent(cardOptionHandler.wordTranslate[cardOptionHandler.wordTranslate.Length - 1]).ToString();
        }

        // At most one group per letter exists, since a new group is made only when none matched;
        // the loop stops at the first match.
        for (int i = 0; i < listOptions.Count; i++)
        {
            LetterOptionHandler loh = listOptions[i];
            if (loh.letter == firstLetter)
            {
                bool alreadyExists = false;
                foreach (CardOptionHandler coh in loh.cardOptions)
                {
                    // A word id already in the group only adds its images, so repeating a word
                    // never creates a second option for it.
                    if (coh.wordId == cardOptionHandler.wordId)
                    {
                        alreadyExists = true;
                        addedWord = true;
                        if (spriteCard != null)
                        {
                            loh.imagesCards.Add(spriteCard);
                        }
                        else
                        {
                            foreach (HandlerCardImage hci in list)
                            {
                                loh.imagesCards.Add(hci);
                            }
                        }
                        break;
                    }
                }
                if (alreadyExists)
                {
                    break;
                }
                #region Add cards into list
                // A new word joins the matching group together with its images: the single sprite
                // when given, otherwise every sprite in list.
                loh.cardOptions.Add(cardOptionHandler);
                if (spriteCard != null)
                {
                    loh.imagesCards.Add(spriteCard);
                }
                else
                {
                    foreach (HandlerCardImage hci in list)
                    {
                        loh.imagesCards.Add(hci);
                    }
                }
                addedWord = true;
                #endregion
                break;
            }
        }
        // No group for this letter yet: one is created. Without a single sprite the group keeps
        // the list passed in, and later words for the letter append to that same list.
        if (!addedWord)
        {
            #region Create new option for the new card
            if (spriteCard != null)
            {
                listOptions.Add(new LetterOptionHandler(firstLetter, new List<CardOptionHandler>() { cardOptionHandler }, new List<HandlerCardImage>() { spriteCard }));
            }
            else
            {
                listOptions.Add(new LetterOptionHandler(firstLetter, new List<CardOptionHandler>() { cardOptionHandler }, list));
            }
            #endregion
        }
    }

    /// <summary>
    /// Looks for the variant allowed by the current numType and falls back to variant 1. Example:
    /// on level 4 with nest_3 missing, nest_1 is used; the failed lookup still logs a warning.
    /// </summary>
    private HandlerCardImage GetSpriteCardOption(string wordId, List<HandlerCardImage> sprites)
    {
        string name = wordId + "_" + numType;
        HandlerCardImage hci = GetImageCard(name, sprites);

        if (hci == null)
        {
            return GetImageCard(wordId + "_1", sprites);
        }
        return hci;
    }

    /// <summary>
    /// Exact-name linear search; returns null and logs a warning when nothing matches.
    /// </summary>
    private HandlerCardImage GetImageCard(string n, List<HandlerCardImage> sprites)
    {
        foreach (HandlerCardImage hci in sprites)
        {
            if (hci.name == n)
            {
                return hci;
            }
        }
        Debug.LogWarning("<challenge> - GetImageCard() - NOT found " + n);
        return null;
    }

    /// <summary>
    /// Collects every loaded variant whose name before the first underscore equals the word id, so
    /// guitar matches guitar_1 to guitar_3.
    /// </summary>
    private List<HandlerCardImage> GetAllSpritesOption(string slug)
    {
        List<HandlerCardImage> list = new List<HandlerCardImage>();
        string tempSlug;
        foreach (HandlerCardImage hci in allSprites)
        {
            tempSlug = hci.name.Split('_')[0];
            if (slug == tempSlug)
            {
                list.Add(hci);
            }
        }

        return list;
    }

    /// <summary>
    /// Strips the variant suffix and returns the first option with that word id in any letter
    /// group, or null when none has it.
    /// </summary>
    private CardOptionHandler GetCardOption(string slug)
    {
        bool found = false;
        foreach (LetterOptionHandler loh in optionsToPlay)
        {
            string tempSlug = slug.Split('_')[0];
            foreach (CardOptionHandler coh in loh.cardOptions)
            {
                if (coh.wordId == tempSlug)
                {
                    found = true;
                    return coh;
                }
            }
            if (found)
            {
                break;
            }
        }
        return null;
    }
    #endregion
}
