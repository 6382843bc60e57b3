/*
 * Runs a trace-the-vowel challenge with one fixed word set: five shuffled words, one for each
 * vowel. Start sets up asset paths, the level and the game-area scale, then calls NewGame. NewGame
 * takes the next unused word, plays the vowel prompt, shows the letter mask and outline and builds
 * the 3D object. The drawing component calls DrawOnPointerUp, and once the trace passes the
 * threshold RoundCompleted shows the word, fades the game area, waits a computed time, then starts
 * another round or the progress screen. blockInteraction keeps a round from completing twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Unity.Analytics.StandardEvents;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class Challenge_LIN_VIS_Vocal_Initial_1 : Challenge
{

    #region PUBLIC_VARIABLES

    private List<ExperienceToScrap> words = new List<ExperienceToScrap>();
    /// <summary>
    /// One level, created with the arguments (1, 4), shared with the level bar and checked after
    /// every round.
    /// </summary>
    private NorriRex.Level[] challengeLevels = new NorriRex.Level[] {
        new NorriRex.Level(1,4)
    };
    /// <summary>
    /// One round: the word shown as a 3D object, the vowel to trace, and the percentage the trace
    /// must reach. used is set only by NewGame.
    /// </summary>
    [Serializable]
    public class ExperienceToScrap
    {
        public SylWord sylWord;
        public string vocal;
        public float percentCompletion;
        public bool used;

        public ExperienceToScrap(SylWord sw, string v, float pc)
        {
            sylWord = sw;
            vocal = v;
            percentCompletion = pc;
        }
    }

    [HeaderAttribute("=== Challenge ===")]
    public DrawInTexture draw;
    public int drawTolerance;
    public Camera camUI;
    public Camera camExp;
    public Image uiMask;
    public RawImage uiLetter;
    public Image uiLetterOutline;
    public CanvasGroup gameArea;
    public GameObject wordContainer;
    public RectTransform[] wordsInTop;
    public Text experienceWord;
    public Transform blockers;
    public GameObject canvas3DExperience;
    #endregion

    #region PRIVATE_VARIABLES
    private SyllableController m_syllableController;
    private const string UI_LETTER_PATH = "AssetBundle/Letters/Typo 2D/";
    private GameObject obtTemp;
    private ExperienceToScrap current;
    private Vector3 gameAreaInitialScale;
    private RectTransform gameAreaRect;
    public bool blockInteraction;
    private NorriRex.Level level;
    private float scalePercentOfGameArea = 30f;
    VFS vfs;
    VFS soundsVfs;
    GameObject obj3d;
    #endregion

    #region UNITY_FUNCTIONS
    private void Awake()
    {
        gameAreaRect = gameArea.GetComponent<RectTransform>();
        m_syllableController = GetComponent<SyllableController>();
    }
    private void Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an ABManager present, lookups go to language-named bundle locations; otherwise they
        // go to local folders for this challenge and its experience container.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Experiences/Container_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Initial_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Initial_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Initial_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Experiences/Container_1/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        level = challengeLevels[0];

        // Thresholds sit slightly higher than in the kinesthetic variant; the "i" word needs only
        // 20%.
        words.Add(new ExperienceToScrap(new SylWord(1, "spider", true), "a", 43f));
        words.Add(new ExperienceToScrap(new SylWord(1, "elephant", true), "e", 42f));
        words.Add(new ExperienceToScrap(new SylWord(1, "iguana", true), "i", 20f));
        words.Add(new ExperienceToScrap(new SylWord(1, "bear", true), "o", 43f));
        words.Add(new ExperienceToScrap(new SylWord(1, "unicorn", true), "u", 40f));

        // A fresh Guid as the sort key gives a new random order on every run.
        words = words.OrderBy(x => System.Guid.NewGuid()).ToList();

        // Example: widthCanvas 800 gives 800 * 30 / 100 = 240, then 2.4, so the scale is 3.4 on
        // every axis. NewGame restores it each round.
        float percentOfCanvas = (widthCanvas * scalePercentOfGameArea / 100) / 100;
        gameAreaRect.localScale = Vector3.one + Vector3.one * percentOfCanvas;

        gameAreaInitialScale = gameAreaRect.localScale;

        NewGame();
    }
    #endregion

    /// <summary>
    /// Resets the previous round's visuals before it selects a word. If every word is used, it logs
    /// and returns without reopening input.
    /// </summary>
    public void NewGame()
    {
        ChallengeController.instance.ShowUICanvas();
        wordContainer.SetActive(false);
        current = null;
        draw.Restore();

        gameAreaRect.localScale = gameAreaInitialScale;
        gameArea.alpha = 1f;

        foreach (Transform t in canvas3DExperience.transform) Destroy(t.gameObject);

        CameraPutInBottom();

        foreach (ExperienceToScrap inwords in words)
        {
            if (!inwords.used)
            {
                inwords.used = true;
                current = inwords;
                break;
            }
        }

        if (current == null)
        {
            Debug.LogError("<NewGame> No experiences to play");
            return;
        }

        // The vowel clip comes from GetAudioClipTeacherLetter rather than from soundsVfs.
        AudioClip soundAid = GetAudioClipTeacherLetter(current.vocal.ToLower());

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_vocal_help_me_discover") + " " + current.vocal.ToUpper());
        AudioClip soundAid2 = soundsVfs.Get<AudioClip>("instructions/companion_vocal_help_me_discover", true);

        m_syllableController.PlayAudioSecuence(new AudioClip[] { soundAid2, soundAid });

        // Also makes the vowel clip the one that DrawOnPointerDraw replays while the player draws.
        sounds[0].clip = soundAid;
        UIViewsController.instance.companionMsg.ShowMessage();

        // Only the blocker whose name matches the vowel, ignoring case, stays active.
        foreach (Transform t in blockers)
        {
            t.gameObject.SetActive(false);

            if (t.name.ToLower() == current.vocal.ToLower()) t.gameObject.SetActive(true);
        }

        Color color = m_syllableController.GetSecuencialColor();

        camUI.backgroundColor = color;

        uiLetter.color= color;

        camExp.backgroundColor = m_syllableController.GetSecuencialColor();

        string letterFileName = "letter_challenge_03_fill_" + current.vocal;
        string letterFileName2 = "letter_challenge_03_outline_" + current.vocal;

        // Without an ABManager the sprites load from Resources; otherwise they come straight from
        // ABManager.GetAsset.
        if (ABManager.GetInstance()==null)
        {
            uiMask.sprite = Resources.Load<Sprite>(UI_LETTER_PATH + "Filled/" + letterFileName);
            uiLetterOutline.sprite = Resources.Load<Sprite>(UI_LETTER_PATH + "Outline/" + letterFileName2);
        }
        else
        {
            uiMask.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterFileName);
            uiLetterOutline.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterFileName2);
        }

        SylWord sw = current.sylWord;

        obj3d = CreateExperience(sw, vfs, canvas3DExperience.transform, true);

        // Input opens only once the round is fully set up.
        blockInteraction = false;
    }

    /// <summary>
    /// Shows the word with its first letter colored, plays the success audio, advances the level
    /// bar, fades and enlarges the game area, then waits long enough for the word's sound before
    /// the next step.
    /// </summary>
    private IEnumerator RoundCompleted()
    {
        string word = DataController.instance.GetTextNameCharacter(current.sylWord.id).ToLower();

        foreach (RectTransform t in wordsInTop)
        {
            // 30 units of width per letter, e.g. "bear" gives 120.
            t.sizeDelta = new Vector2(word.Length * 30, t.sizeDelta.y);
        }

        char[] charWord = word.ToCharArray();
        bool firstLetter = true;

        experienceWord.text = "";

        foreach (char c in charWord)
        {
            string sc = c.ToString();
            if (firstLetter)
            {
                firstLetter = false;
                sc = "<color=#16CC90>" + c.ToString() + "</color>";
            }
            experienceWord.text += sc;
        }

        wordContainer.SetActive(true);

        // The word's sound is looked up under "_Sounds/" plus its id.
        AudioClip experienceSound = soundsVfs.Get<AudioClip>("_Sounds/" + current.sylWord.id, true);

        m_syllableController.PlayAudioSecuence(new AudioClip[] {
            GetAudioClip("Touch/card_success", "EN"), experienceSound, ChallengeController.instance.GetAudioClipRandomCongratulation(false) });

        UIViewsController.instance.companionMsg.HideMessageNow();

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        CameraPutInTop();

        float f = 1f;

        // Lasts about half a second, because f loses twice the frame time on each frame. Scale
        // grows by 0.1 on x and y every frame.
        while (f > 0f)
        {
            gameAreaRect.localScale += new Vector3(.1f, .1f);
            gameArea.alpha = f;
            f -= Time.deltaTime * 2f;

            yield return null;
        }

        AnimateExperience(obj3d, 0, true);
        // The loop's last frame leaves a small alpha, so the game area is hidden fully here.
        gameArea.alpha = 0;
        
        // Example: a 1.5-second clip gives 3.5 seconds, and a missing clip gives 5. The unicorn
        // word adds 10 more, so 13.5 with that clip.
        float timeShow = experienceSound != null ? experienceSound.length + 2.0f : 5f;

		if(current.sylWord.id == "unicorn") {
			timeShow += 10.0f; 
		}

		yield return new WaitForSeconds(timeShow);

        // If CheckIfWin reports true, the challenge ends with the progress screen; otherwise the
        // next word starts.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.finishChallenge = true;

            StartCoroutine(ShowProgressScreen());
        }
        else
        {
            NewGame();
        }
    }

    /// <summary>
    /// Hides the shared UI, shows the level-completed elements for level 1, waits
    /// timeShowLevelCompleted seconds, then finishes.
    /// </summary>
    private IEnumerator ShowProgressScreen()
    {
        ChallengeController.instance.HideUICanvas();
        SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());

        yield return new WaitForSeconds(timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), 1);
    }

    /// <summary>
    /// Moves camUI up to camExp's height; x and z are unchanged.
    /// </summary>
    private void CameraPutInTop()
    {
        Vector3 vpos = camUI.transform.position;
        vpos.y = camExp.transform.position.y;
        camUI.transform.position = vpos;
    }

    /// <summary>
    /// Puts camUI back at height 0 for drawing.
    /// </summary>
    private void CameraPutInBottom()
    {
        Vector3 vpos = camUI.transform.position;
        vpos.y = 0;
        camUI.transform.position = vpos;
    }

    // Scripts de DrawBase

    public void DrawOnPointerUp(float completion)
    {
        // Pointer-ups are ignored until NewGame opens input and while a round is completing.
        if (blockInteraction)
        {
            return;
        }

        Debug.Log("<DrawCompletionStatus> " + completion +" / " + (current.percentCompletion - drawTolerance));

        // Example: a threshold of 43 with drawTolerance 3 accepts a completion of 40 or more.
        // Input is blocked first, so only one RoundCompleted runs per round.
        if (completion >= current.percentCompletion - drawTolerance)
        {
            blockInteraction = true;
            StartCoroutine(RoundCompleted());
        }
    }

    public void DrawOnPointerDown()
    {

    }

    public void DrawOnPointerDraw()
    {
        // Replays the vowel clip that NewGame placed in sounds[0], but only when it is not already
        // playing.
        if (!sounds[0].isPlaying) sounds[0].Play();
    }
}
