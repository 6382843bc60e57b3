/*
 * Runs a trace-the-vowel challenge. Start picks the variant's card code, level and five words from
 * activitySlug, sets the asset search paths, scales the game area, shuffles the words and calls
 * NewGame. NewGame takes the next unused word, plays the prompt, shows that vowel's mask and
 * outline and builds the word's 3D object. The drawing component reports back through
 * DrawOnPointerUp, and once the trace passes the word's threshold RoundCompleted reveals the word
 * and fades the game area, then starts the next round or the progress screen. blockInteraction
 * keeps one round from completing twice.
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

public class Challenge_LIN_KIN_Vocal_Initial_1 : Challenge
{

    #region PUBLIC_VARIABLES
    [HeaderAttribute("== GAME ==")]
    private string UNAME_AC = "";
    /// <summary>
    /// Round pool: shuffled once in Start, then walked in order by NewGame, which marks each entry
    /// used so a word is not picked twice in one run.
    /// </summary>
    private List<ExperienceToScrap> words = new List<ExperienceToScrap>();
    /// <summary>
    /// One round: the word whose 3D object is shown, the vowel the player traces, and the
    /// completion percentage the trace must reach. used starts false, and only NewGame sets it.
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

    public DrawInTexture draw;
    /// <summary>
    /// Points taken off each word's percentCompletion before comparing, so a higher value accepts a
    /// less complete trace.
    /// </summary>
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
    /// <summary>
    /// Resources folder for the fill and outline letter sprites, used only when no ABManager
    /// instance exists.
    /// </summary>
    private const string UI_LETTER_PATH = "AssetBundle/Letters/Typo 2D/";
    private GameObject obtTemp;
    private ExperienceToScrap current;
    private Vector3 gameAreaInitialScale;
    private RectTransform gameAreaRect;
    public bool blockInteraction;
    private NorriRex.Level[] challengeLevels;
    /// <summary>
    /// Static, so a value assigned before this component starts picks the variant; an empty value
    /// falls back to LIN_KIN_Vocal_Initial_1.
    /// </summary>
    static public string activitySlug = "";
    private NorriRex.Level level;
    /// <summary>
    /// Extra scale of the game area, in percent per 100 canvas units of width; see the worked value
    /// in Start.
    /// </summary>
    private float scalePercentOfGameArea = 30f;
    VFS vfs;
    VFS soundsVfs;
    GameObject obj3d;
    #endregion

    #region UNITY_FUNCTIONS
    /// <summary>
    /// Caches the game area's RectTransform and the SyllableController before Start, because Start
    /// and NewGame use both right away.
    /// </summary>
    private void Awake()
    {
        gameAreaRect = gameArea.GetComponent<RectTransform>();
        m_syllableController = GetComponent<SyllableController>();
    }
    private void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();
        activitySlug = activitySlug != "" ? activitySlug : "LIN_KIN_Vocal_Initial_1";
        // With an ABManager present, both VFS instances search language-named bundle locations;
        // otherwise they search local AssetBundle folders built from activitySlug and the language
        // code.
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
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/"+ activitySlug+"/");
            vfs.AddLocation("AssetBundle/Challenges/"+ activitySlug+"/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");

            soundsVfs.AddLocation("AssetBundle/Challenges/"+ activitySlug+"/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Runs before the scale math below, which reads widthCanvas and heightCanvas.
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        // Each variant fixes its card code, a single level and five words, one for each vowel a,
        // e, i, o, u, each with its own completion threshold.
        switch (activitySlug)
        {
            case "LIN_KIN_Vocal_Initial_1":
                UNAME_AC = "UAC_RVIP1";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1,4)
                };
                words.Add(new ExperienceToScrap(new SylWord(1, "spider", true), "a", 41f));
                words.Add(new ExperienceToScrap(new SylWord(1, "elephant", true), "e", 40f));
                words.Add(new ExperienceToScrap(new SylWord(1, "iguana", true), "i", 19f));
                words.Add(new ExperienceToScrap(new SylWord(1, "bear", true), "o", 41f));
                words.Add(new ExperienceToScrap(new SylWord(1, "unicorn", true), "u", 39f));
                break;
            
            case "LIN_KIN_Vocal_Initial_2":
                UNAME_AC = "UAC_RVIP2";
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1,5)
                };
                words.Add(new ExperienceToScrap(new SylWord(1, "rainbow", true), "a", 41f));
                words.Add(new ExperienceToScrap(new SylWord(1, "star", true), "e", 40f));
                words.Add(new ExperienceToScrap(new SylWord(1, "magnet", true), "i", 19f));
                words.Add(new ExperienceToScrap(new SylWord(1, "sheep", true), "o", 41f));
                words.Add(new ExperienceToScrap(new SylWord(1, "grape", true), "u", 39f));
                break;
        }

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        // The level that RoundCompleted checks after each round is the same one handed to the
        // level bar.
        level = challengeLevels[0];

        // Ordering by a fresh Guid for each element gives a random order on every run.
        words = words.OrderBy(x => System.Guid.NewGuid()).ToList();

        // Example: widthCanvas 1000 gives 1000 * 30 / 100 = 300, then 300 / 100 = 3, so the scale
        // is 1 + 3 = 4 on every axis. NewGame restores this value after RoundCompleted enlarges
        // it.
        float percentOfCanvas = (widthCanvas * scalePercentOfGameArea / 100) / 100;
        gameAreaRect.localScale = Vector3.one + Vector3.one * percentOfCanvas;

        gameAreaInitialScale = gameAreaRect.localScale;

        float widthExperience = 0;

        // The word banner spans 60% of the canvas width on tablets and 80% on other devices.
        if (WelveLorInfo.IsTablet())
        {
            widthExperience = widthCanvas * .6f;
        }
        else
        {
            widthExperience = widthCanvas * .8f;
        }

        // Example: width 1000 on a tablet gives 600, and a height of 750 gives 0.8; adding 0.2
        // makes the scale (1, 1, 1).
        float percentW = widthExperience / heightCanvas;
        wordContainer.transform.localScale = new Vector3(percentW + .2f, percentW + .2f, 1f);

        NewGame();
    }
    #endregion
    
    /// <summary>
    /// Undoes the previous round's changes (banner, drawing, scale, alpha, 3D object, camera
    /// height) before it picks the next word. If no unused word is left, it logs an error and
    /// returns with the screen reset and blockInteraction unchanged.
    /// </summary>
    public void NewGame()
    {
        ChallengeController.instance.ShowUICanvas();
        wordContainer.SetActive(false);
        current = null;
        draw.Restore();

        gameAreaRect.localScale = gameAreaInitialScale;
        gameArea.alpha = 1f;

        // Clears the previous round's 3D object, so CreateExperience below leaves a single object
        // under the container.
        foreach (Transform t in canvas3DExperience.transform) Destroy(t.gameObject);

        CameraPutInBottom();

        // Takes the first unused word in shuffled order and marks it used right away.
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

        // The prompt plays the instruction clip, then the vowel clip. sounds[0] keeps the vowel
        // clip.
        AudioClip soundAid = soundsVfs.Get<AudioClip>(current.vocal.ToLower(), true);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_vocal_help_me_discover") + " " + current.vocal.ToUpper());
        AudioClip soundAid2 = soundsVfs.Get<AudioClip>("instructions/companion_vocal_help_me_discover", true);

        m_syllableController.PlayAudioSecuence(new AudioClip[] { soundAid2, soundAid });

        sounds[0].clip = soundAid;
        UIViewsController.instance.companionMsg.ShowMessage();

        // Hides every blocker, then shows only the child whose name matches the vowel, ignoring
        // case.
        foreach (Transform t in blockers)
        {
            t.gameObject.SetActive(false);

            if (t.name.ToLower() == current.vocal.ToLower()) t.gameObject.SetActive(true);
        }

        Color color = m_syllableController.GetSecuencialColor();

        camUI.backgroundColor = color;

        uiLetter.color = color;

        // A second call to GetSecuencialColor, separate from the color used for camUI and the
        // letter.
        camExp.backgroundColor = m_syllableController.GetSecuencialColor();

        string letterFileName = "letter_challenge_03_fill_" + current.vocal;
        string letterFileName2 = "letter_challenge_03_outline_" + current.vocal;

        // Without an ABManager the sprites load from the Resources Filled and Outline folders;
        // with one they come through vfs.
        if (ABManager.GetInstance() == null)
        {
            uiMask.sprite = Resources.Load<Sprite>(UI_LETTER_PATH + "Filled/" + letterFileName);
            uiLetterOutline.sprite = Resources.Load<Sprite>(UI_LETTER_PATH + "Outline/" + letterFileName2);
        }
        else
        {
            uiMask.sprite = vfs.Get<Sprite>(letterFileName,true);
            uiLetterOutline.sprite = vfs.Get<Sprite>(letterFileName2,true);
        }

        SylWord sw = current.sylWord;

        obj3d = CreateExperience(sw, vfs, canvas3DExperience.transform, true);

        // Input opens only after the letter, sprites and 3D object are in place.
        blockInteraction = false;
    }

    /// <summary>
    /// Triggered once per round from DrawOnPointerUp. It records the card, shows the word, plays
    /// the success audio, advances the level bar, fades the game area while the UI camera sits at
    /// the top, waits for the 3D animation, then ends the challenge or starts the next round.
    /// </summary>
    private IEnumerator RoundCompleted()
    {
        ChallengeController.instance.SetOptionInCard(current.sylWord.id, true, UNAME_AC);

        string word = DataController.instance.GetTextNameCharacter(current.sylWord.id).ToLower();

        foreach (RectTransform t in wordsInTop)
        {
            // Each top banner gets 30 units of width per letter, so "spider" gives 180.
            t.sizeDelta = new Vector2(word.Length * 30, t.sizeDelta.y);
        }

        char[] charWord = word.ToCharArray();
        bool firstLetter = true;

        experienceWord.text = "";

        // Wraps only the first character in a rich-text color tag, so an empty name leaves the
        // text empty.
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

        AudioClip experienceSound = soundsVfs.Get<AudioClip>(current.sylWord.id, true);

        m_syllableController.PlayAudioSecuence(new AudioClip[] {
            GetAudioClip("Touch/card_success", "EN"), experienceSound, ChallengeController.instance.GetAudioClipRandomCongratulation(false) });

        UIViewsController.instance.companionMsg.HideMessageNow();

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        CameraPutInTop();

        float f = 1f;

        // f drops by twice the frame time, so the loop lasts about half a second. Each frame adds
        // 0.1 to the x and y scale, which at 60 frames per second is about 3.0 in total. Alpha is
        // set before f drops, so the last frame leaves a small positive alpha.
        while (f > 0f)
        {
            gameAreaRect.localScale += new Vector3(.1f, .1f);
            gameArea.alpha = f;
            f -= Time.deltaTime * 2f;

            yield return null;
        }

		// Waits for the number of seconds that AnimateExperience returns.
		yield return new WaitForSeconds(AnimateExperience(obj3d, 0, true));
        
        // If CheckIfWin reports true, the challenge is marked finished and the progress screen
        // follows; otherwise the next word starts.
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
    /// Raises camUI to camExp's height and keeps its x and z.
    /// </summary>
    private void CameraPutInTop()
    {
        Vector3 vpos = camUI.transform.position;
        vpos.y = camExp.transform.position.y;
        camUI.transform.position = vpos;
    }

    /// <summary>
    /// Returns camUI to height 0 and keeps its x and z.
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
        // Ignores pointer-ups while a round is completing or before NewGame has opened input.
        if (blockInteraction)
            return;

        Debug.Log("<DrawCompletionStatus> " + completion +" / " + (current.percentCompletion - drawTolerance));

        // Example: a threshold of 41 with drawTolerance 5 accepts a completion of 36 or more.
        // Input is blocked before the coroutine starts, so a later pointer-up cannot start it
        // again.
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
        // Starts sounds[1] only when it is idle, so continuous drawing does not restart it on
        // every call.
        if (!sounds[1].isPlaying) sounds[1].Play();
    }

    public void DrawOnPointerPaint()
    {

    }
    
}
