/*
 * Runs a timed crossword-writing challenge. Start builds two asset lookups, one for images and one
 * for language sounds, and scales the UI from the canvas width. It then waits for the crossword
 * engine to initialize and defines a single level sized to the engine's word count, and StartGame
 * fades the board in. Selecting a clue through OnClickCrossWord shows its description and starts a
 * 30-second countdown that Update ticks down, treating expiry as a wrong answer. OnDropCorrect and
 * OnDropWrong give audio feedback; two wrong answers in a row reveal a picture of the selected
 * word, and a won level ends the challenge through CheckEnd.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using CrossWordGame;

[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Write_Nouns_4 : Challenge
{
    private TouchScreenKeyboard keyboard;

    [Header("===== LIN_VIS_Write_Nouns_4 =====")]

    public int currentLevel;
    /// <summary>
    /// Static handle set in Awake so other components can reach the running challenge; a second
    /// instance overwrites it.
    /// </summary>
    public static Challenge_LIN_VIS_Write_Nouns_4 instance = null;

    public enum ActivitySlug
    {
        LIN_VIS_Write_Nouns_4
    }
    public ActivitySlug slug;

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs;
    VFS soundsVfs;

    private float blockSize;
    AudioPlayer m_audioPlayer;
    CanvasGroup m_canvasGroupMain;
    ProceduralImageGroup m_proceduralImageGroup;

    [Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;

    public CrossWordEngine crossWordEngine;
    public Text uiTextCrossWordDesc;
    /// <summary>
    /// Clue chosen last through OnClickCrossWord; ShowVisualHelp reads its word, so help can only
    /// be shown after a selection.
    /// </summary>
    CrossWordHighlite currentSelection;

    /// <summary>
    /// Seconds left for the current clue; Update counts it down only while countdownStarted is
    /// true.
    /// </summary>
    private float countdown;
    public Text uiCountdown;
    bool countdownStarted;

    public GameObject uiVisualHelp;
    public Image uiVisualHelpImage;

    /// <summary>
    /// Consecutive wrong answers; a correct answer resets it, and so does reaching two.
    /// </summary>
    int errorCount;

    private string UNAME_AC = "";

    void Awake()
    {
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    IEnumerator Start()
    {
        UIViewsController.instance.companionMsg.SetBetoBanner();

        // --DEBUG
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;   // Set the preferred language to [test]
        }
        // --

        Challenge.complexity = TypeComplexity.Moderate; //Set Type Complexity Challenge

		// vfs resolves images and prefabs, soundsVfs resolves audio; each searches the locations
		// added below.
		vfs = new VFS ();
		soundsVfs = new VFS ();

        //Configure Soruces
        if (ABManager.GetInstance () != null) {
			// With an asset-bundle manager present, lookups go to the bundle root and a language
			// folder, e.g. lang ES gives "/ES/" and "/ES/Sounds/"; otherwise the folders under
			// AssetBundle/ are used.
			vfs.useAB = soundsVfs.useAB = true;
			vfs.AddLocation ("/");
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
		} else {
			vfs.AddLocation ("AssetBundle/Stickers/");
			vfs.AddLocation ("AssetBundle/Objects/");
			vfs.AddLocation ("AssetBundle/Objects Names/");
			vfs.AddLocation ("AssetBundle/Objects Cards/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/prefabs/");
			// -
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Write_Nouns_4/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");

			// Globals
			soundsVfs.AddLocation ("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}

        // The audio player must receive soundsVfs before any feedback sequence is played.
        m_audioPlayer.SetVFS(soundsVfs);

        GetSizesCanvas(gameObject);

        //Set COLORS companion's message
        //setup
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // hide level from the beginning
        m_canvasGroupMain.interactable = false;
        // The board stays invisible and blocks input until StartGame fades it in after the
        // instruction message.
        m_canvasGroupMain.alpha = 0;

        // remember, the prior scale functions don't have an explicit "orientation" anymore, and will just use width
        blockSize = widthCanvas / 4;

        // Every element is sized in quarter-width blocks; with a 1080-wide canvas blockSize is
        // 270.
        foreach (ChallengeRect rect in rects) rect.Scale(blockSize);
        foreach (ChallengeText text in texts) text.Scale(blockSize, 8);
        foreach (ChallengeVerticalLayoutGroup verticalLayout in verticalLayouts) verticalLayout.Scale(blockSize);
        foreach (ChallengeHorizontalLayoutGroup horizontalLayout in horizontalLayouts) horizontalLayout.Scale(blockSize);
        foreach (ChallengeGridLayoutGroup gridLayout in gridGridLayouts) gridLayout.Scale(blockSize);

        m_proceduralImageGroup.Set(widthCanvas);


        // make sure the CROSSWORD ENGINE is initialized before the user can interact with it
        yield return new WaitUntil(() => crossWordEngine.Initialize(blockSize));


        // choose levels
        switch (slug)
        {
            // easy
            case ActivitySlug.LIN_VIS_Write_Nouns_4:

                // The level's second value comes from GetUsedWordsAmount, read only after the
                // WaitUntil above saw Initialize return true; Initialize is called again each
                // frame until then.
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, crossWordEngine.GetUsedWordsAmount()),
                };
                break;
        }


        // start one level
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        // your game
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        // StartGame runs as its own coroutine, so Start finishes once the level bar is set.
        StartCoroutine (StartGame ());
    }

    void Update()
    {
        // SECONDS LIMIT
        if (countdownStarted)
        {
            // start timer
            if (countdown > 0)
            {
                // Displayed seconds are rounded, so 29.6 remaining shows "30".
                countdown -= Time.deltaTime;
                uiCountdown.text = Mathf.RoundToInt(countdown).ToString();
            }
            // no time left
            else
            {
                uiCountdown.text = "0";
                // Counts as a wrong answer; OnDropWrong calls RestoreCountdown without start,
                // which stops the countdown, so expiry fires only once.
                OnDropWrong("");
            }
        }
    }

    void ClearGame()
    {
        // Also hides the countdown display and stops it, since no clue is active after a reset.
        RestoreCountdown();
        ShowVisualHelp(false);
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // currentLevel must be a valid index into challengeLevels, which holds one entry.
        level = challengeLevels[currentLevel];

        //Wait to Start Animations
        yield return new WaitForSeconds(startDelay);

        //Clear Level From Last Execution 
        ClearGame();

        // When the challenge is already finished the board is left hidden and non-interactive.
        if (!ChallengeController.instance.finishChallenge)
        {
            // make sure alphawise the level becomes visible
            LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
            ChallengeController.instance.ShowUICanvas();

			// message to the player appears before the interaction
			float timeMessage = UIViewsController.instance.companionMsg.ShowMessageByID ("companion_instruction_complete_crossword", soundsVfs, false);
            // Input is enabled only after the duration returned for the spoken instruction has
            // passed.
            yield return new WaitForSeconds(timeMessage);
            m_canvasGroupMain.interactable = true;
        }
    }

    /// <summary>
    /// Gives a fresh 30 seconds; start decides whether the countdown runs and whether its display,
    /// the text's parent object, is visible.
    /// </summary>
    void RestoreCountdown(bool start = false)
    {
        countdown = 30;
        countdownStarted = start;
        uiCountdown.transform.parent.gameObject.SetActive(start);
    }

    void ShowVisualHelp(bool show = true)
    {
        if (show)
        {
            // The sprite key is the selected word lowercased and passed through
            // StringUtils.RemoveAccents.
            uiVisualHelpImage.sprite = vfs.Get<Sprite>(StringUtils.RemoveAccents(currentSelection.crossWord.word.ToLower()));
        }
        uiVisualHelp.SetActive(show);
    }

    public void WriteAgain()
    {
        UIViewsController.instance.companionMsg.ShowMessageByID("companion_write_again", soundsVfs, true);
        ShowVisualHelp(false);
    }

    public void OnClickCrossWord(CrossWordHighlite c)
    {
        // Each selection restarts the countdown at 30 seconds, even when switching from another
        // clue.
        RestoreCountdown(true);

        uiTextCrossWordDesc.text = c.crossWord.description;
        currentSelection = c;
    }

    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Write_Nouns_4:
                UNAME_AC = "";
                break;
        }
    }

    public void OnDropCorrect(string id="")
    {
        RestoreCountdown();
        errorCount = 0;

        SetACBySlug();
        // Results are recorded on the card only when SetACBySlug left a non-empty name.
        if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard (id, true, UNAME_AC);

        // animar, sonidos
        float timeSounds = m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_success", "EN"),
                soundsVfs.Get<AudioClip>(id),
                ChallengeController.instance.GetAudioClipRandomCongratulation(false)
            });

        //increase level bar
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // CheckEnd waits for the length of the feedback sequence (success sound, the clip named by
        // id, a congratulation) before closing the level.
        StartCoroutine(CheckEnd(timeSounds));
    }

    IEnumerator CheckEnd(float t)
    {
        // Nothing happens until the level's win check passes; with one level, the first win
        // finishes the challenge.
        if (level.CheckIfWin())
        {
            yield return new WaitForSeconds(t);
            
            crossWordEngine.gameObject.SetActive(false);

            UIViewsController.instance.companionMsg.HideMessageNow();

            // Moving past the last level marks the challenge finished and shows the
            // level-completed scene before FinishLevelCompleted.
            currentLevel++;

            if (currentLevel >= challengeLevels.Length)
            {
                ChallengeController.instance.finishChallenge = true;
                ChallengeController.instance.HideUICanvas();

                SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
                yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
                FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
            }
        }
    }

    public void OnDropWrong(string id)
    {
        errorCount++;
        RestoreCountdown();

        if(keyboard != null)
        {
            keyboard.active = false;
        }


        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard (id, false, UNAME_AC);

        // animar, sonidos
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[] {
                GetAudioClip("Touch/card_wrong", "EN"),
                ChallengeController.instance.GetAudioClipTryAgain()
            });

        // On the second consecutive miss the counter restarts and the picture of the selected word
        // is shown as a hint.
        if (errorCount == 2)
        {
            errorCount = 0;

            // show what the solution is
            ShowVisualHelp();
        }
    }
}
