/*
 * Runs a letter-sound game. The player picks a letter from a scrolling card menu, then drags
 * cookies printed with letters into a monster's mouth: matching cookies are eaten and wrong ones
 * bounce back to a free spot. Start sets up the virtual file systems, the monster, the
 * progress-bar stars, the saved star progress and the menu. The menu's selection handler calls
 * HideLettersMenu, which runs StartLetter through ZoomInCamera, and StartLetter spawns cookies
 * with CreateCookies. Every drop goes through ValidateIfCookieIsOnMonsterMouth; a correct cookie
 * runs AnimateMonsterEatingCookie, after which NextLetter moves on to the next level (1 to 3) or
 * to the next letter, reopening the menu through AnimateNextLetterTransition. The fields level,
 * cookiesEatenOnLevel, letterSelected, cookies and monsterIsEating carry state between these
 * coroutines, and the stars earned for each letter are saved to a per-child JSON file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class Challenge_LIN_VIS_1_Monster_Letters : Challenge
{
    /// <summary>
    /// Enabled cards, C=Character, I=Illustration M=Movile A=Artist
    /// </summary>
    private enum cards
    {
        /// <summary>
        /// Caption prefix that RegisterAC uses when the registered value starts with an uppercase
        /// letter.
        /// </summary>
        UAC_IFMA,
        /// <summary>
        /// Caption prefix that RegisterAC uses for every value whose first character is not
        /// uppercase.
        /// </summary>
        UAC_IFM
    }

    /// <summary>
    /// Image to pixel debug
    /// </summary>
    public Image debugPixel;

    /// <summary>
    /// Instance of this class to call the Coroutines stuffs if needed.
    /// </summary>
    public static Challenge_LIN_VIS_1_Monster_Letters instance;

    /// <summary>
    /// Array colors for background.
    /// </summary>
    public Color32[] colors;

    /// <summary>
    /// It can it be possible to click on a card and Show the Menu?
    /// </summary>
    public bool canClickCard = false;

    /// <summary>
    /// Amount of letters to play
    /// </summary>
    private const int LETTERS_TO_PLAY = 4;

    /// <summary>
    /// Amount of cookies to show on each level of the letter
    /// </summary>
    private const int COOKIES_PER_LEVEL = 5;

    /// <summary>
    /// Amount of cookies to eat by level
    /// </summary>
    private const int COOKIES_TO_EAT_BY_LEVEL = 2;

    /// <summary>
    /// The amount of levels per Letter
    /// </summary>
    private const int LEVELS_BY_LETTER = 3;

    /// <summary>
    /// The amount of Letters played
    /// </summary>
    private int playedLetters = 0;

    /// <summary>
    /// The current letter level
    /// </summary>
    private int level = 1;

    /// <summary>
    /// The amount of cookies eaten on the current level
    /// </summary>
    private int cookiesEatenOnLevel = 0;

    /// <summary>
    /// Letter unlocked Stars
    /// </summary>
    private List<StarsAcquired> letterUnlockedStars;

    /// <summary>
    /// Letter unlocked Stars to access faster
    /// </summary>
    private Dictionary<string, StarsAcquired> letterUnlockedStarsHelper;

    /// <summary>
    /// The letter selected
    /// </summary>
    private char letterSelected;

    /// <summary>
    /// Sound for when a letter is selected
    /// </summary>
    public AudioClip letterSelectedClip;

    /// <summary>
    /// Reference to the Monster of cookies game object
    /// </summary>
    [Header("Monster of Cookies")]
    public MonsterOfCookies monsterOfCookies;

    /// <summary>
    /// Cookies array to select the correct one, and destroy other cookies.
    /// </summary>
    private Drag3DSimple[] cookies;

    /// <summary>
    /// Inside mouth position to take the cookie.
    /// </summary>
    public Transform insideMouthPosition;

    /// <summary>
    /// Reference to the Color Bubbles Particle system of the monster
    /// </summary>
    public ColorBubblesParticles[] colorBubblesParticles;

    /// <summary>
    /// Reference to the Crumb Particles system of the monster
    /// </summary>
    public ColorBubblesParticles crumbParticles;

    /// <summary>
    /// The audio source for the bubble particle system
    /// </summary>
    public AudioSource bubblesAudioSrc;

    /// <summary>
    /// Reference to the Bubble sound of monster.
    /// </summary>
    private AudioClip bubblesFx;

    /// <summary>
    /// Reference to the Normal Cookie Font
    /// </summary>
    [Header("Fonts for Cookies")]
    public Font normalCookieFont;

    /// <summary>
    /// Reference to the Calligraphy Cookie Font
    /// </summary>
    public Font calligraphyCookieFont;

    // Menu
    [Header("UI")]

    /// <summary>
    /// Scroll Rect of the Letter Selection
    /// </summary>
    public ScrollRectSnap lettersMenu;

    /// <summary>
    /// Reference to the Fading UI of the letters menu
    /// </summary>
    public FadingUI lettersMenuFading;

    /// <summary>
    /// Containts an array of <MenuCardItem> Options for the letters menu
    /// </summary>
    private MenuCardItem[] letterOptions;

    /// <summary>
    /// Containts an array of <CanvasGroups> Options for the letters menu
    /// </summary>
    private CanvasGroup[] letterOptionsCVGroup;

    /// <summary>
    /// The prefab used to load the card options
    /// </summary>
    public GameObject cardModel;

    /// <summary>
    /// Back button
    /// </summary>
    public Button backBtn;

    /// <summary>
    /// Indicate if the letters menu is showing
    /// </summary>
    private bool lettersMenuShown = true;

    // Camera
    [Header("Camera")]

    /// <summary>
    /// Reference to the camera
    /// </summary>
    public Camera cam;

    /// <summary>
    /// Camera positions at level 1 and level 2
    /// </summary>
    public CameraPositions cameraPositions;

    /// <summary>
    /// Camera sizes for the levels
    /// </summary>
    public CameraOrthographicSizes orthographicSizes;

    /// <summary>
    /// The monster and every cookie are instantiated under world. The position and scale of
    /// cookiesSpace define the rectangle where cookies spawn.
    /// </summary>
    [Header("World")]

    /// <summary>
    /// World game object, used to move all the space
    /// </summary>
    public Transform world;

    /// <summary>
    /// Actual cookies space on the scene
    /// </summary>
    public Transform cookiesSpace;

    /// <summary>
    /// Letter hint button reference
    /// </summary>
    public Transform letterHintButton;

    /// <summary>
    /// Letter hint button monobehaviour reference
    /// </summary>
    private ActionOnMouseEvents3D hintButton;

    /// <summary>
    /// starModel is instantiated three times by CreateStarsOnProgressBar, which fills the
    /// starContainer and starImg of star1, star2 and star3 at runtime.
    /// </summary>
    [Header("Progress Bar Stars")]

    /// <summary>
    /// Star Game Object containing the star parts images.
    /// </summary>
    public GameObject starModel;

    /// <summary>
    /// First Progress bar star on middle and scales partway monster eats cookies.
    /// </summary>
    public ProgressBarStar star1;

    /// <summary>
    /// Second Progress bar star on late and scales partway monster eats cookies.
    /// </summary>
    public ProgressBarStar star2;

    /// <summary>
    /// Third Progress bar star on left and scales partway monster eats cookies.
    /// </summary>
    public ProgressBarStar star3;

    /// <summary>
    /// The cookies prefabs
    /// </summary>
    private GameObject[] cookiesPrefabs = new GameObject[3];

    /// <summary>
    /// The available letter options
    /// </summary>
    private List<char> options = new List<char>()
    {
        'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N',
        'Ñ', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
    };

    [Header("Stars Sound")]

    //AUdio Sources for cool cool star sounds
    private AudioClip starSound;

    /// <summary>
    /// Audio source for playing the start of star 1
    /// </summary>
    public AudioSource star1AudioSrc;

    /// <summary>
    /// Audio source for playing the start of star 2
    /// </summary>
    public AudioSource star2AudioSrc;

    /// <summary>
    /// Audio source for playing the start of star 3
    /// </summary>
    public AudioSource star3AudioSrc;

    /// <summary>
    /// VFS for the resources
    /// </summary>
    private VFS vfs;

    /// <summary>
    /// VFS for the sounds
    /// </summary>
    public VFS soundsVfs;

    /// <summary>
    /// VFS for the phonetics sounds
    /// </summary>
    public VFS soundsVfsPhonetics;

    /// <summary>
    /// The challenge levels
    /// </summary>
    private Level[] challengeLevels = new Level[]
    {
        new Level(1, 2),
        new Level(2, 2),
        new Level(3, 2)
    };

    /// <summary>
    /// Indicates if the first letter it started.
    /// </summary>
    bool startedLetter = false;

    /// <summary>
    /// Indicates if the bar was created.
    /// </summary>
    bool barcreated = false;

    /// <summary>
    /// Coroutine for starting the letter.
    /// </summary>
    IEnumerator startLetterCrt;

    /// <summary>
    /// Indicates if the monster is eating a cookie.
    /// </summary>
    bool monsterIsEating = false;

    /// <summary>
    /// Coroutine for cameraZoom animation.
    /// </summary>
    IEnumerator cameraZoom;

    /// <summary>
    /// The minimum percentage need to activate star 3.
    /// </summary>
    private const int STAR_3_MIN_PERCENTAGE_TO_ACTIVATE = 50;

    /// <summary>
    /// Helper boolean to prevent multiple clicks on hint button, in scale up and down coroutine.
    /// </summary>
    bool scalling;

    /// <summary>
    /// The sound of back buttom of Other buttons
    /// </summary>
    private UIButtonSound backBtnSound;

    /// <summary>
    /// The name file with the stars progress.
    /// </summary>
    private const string NAME_FILE_STARTS = "lin_vis_1_monster_letter_stars.json";

    /// <summary>
    /// Only logs; all setup happens in Start.
    /// </summary>
    void Awake()
    {
        Debug.Log("<challenge> = AWAKE");
    }

    /// <summary>
    /// The call order matters. CreateMonsterOfCookies assigns letterHintButton and bubblesAudioSrc,
    /// which later steps use. LoadStarsAcquiredProgress must fill letterUnlockedStarsHelper before
    /// CreateCardOptions reads it. The Ñ removal must happen before the cards are built.
    /// </summary>
    void Start()
    {
        Debug.Log("<challenge> = START");
        // The static instance is assigned here in Start, so it is null until this object's Start
        // has run.
        instance = this;

        //vfs
        vfs = new VFS();
        // soundsVfs and soundsVfsPhonetics are public, but they are replaced with fresh instances
        // here, so any values set in the inspector are discarded.
        soundsVfs = new VFS();
        soundsVfsPhonetics = new VFS();
        // When an asset bundle manager exists, all three file systems read from bundles under
        // language-prefixed paths such as "/ES/". Otherwise they read from local AssetBundle
        // folders.
        if (ABManager.GetInstance () != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            soundsVfsPhonetics.useAB = true;

            // vfs gets the language folder and then the root, so shared prefabs and
            // language-specific assets can both be requested by the same short keys.
            vfs.AddLocation("/" + DataController.lang.ToString ().ToUpper () + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");

            soundsVfsPhonetics.AddLocation("/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfsPhonetics.AddLocation("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
        } else
        {
            // The local branch adds the challenge folder, its language subfolder and the filled
            // letter sprites that CreateCardOptions requests by key.
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString ().ToUpper () + "/");
            vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");

            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/Sounds/");

            // Phonetic clips for the local branch come from one shared per-language phonetics
            // folder, not from the challenge folder.
            soundsVfsPhonetics.AddLocation("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString ().ToUpper () + "/");
        }

        //Get Canvas sizes
        GetSizesCanvas(gameObject);

        //UI Views
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        //Start game controller timers
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        //Create monster of cookies
        CreateMonsterOfCookies();

        //Stars
        CreateStarsOnProgressBar();

        // This must run after CreateMonsterOfCookies, because it assigns a clip to bubblesAudioSrc
        // and that reference is replaced from the monster's hierarchy there.
        LoadResources();

        //Load Star Stuff
        LoadStarsAcquiredProgress();

        //Select letter handler
        lettersMenu.selectionClicked = (ScrollRectSnapItem scrollRectSnapItem) =>
        {
            // Picking a card sets letterSelected and starts the letter. The water drop clip loaded
            // in LoadResources then plays as feedback.
            HideLettersMenu(scrollRectSnapItem);

            //Sound on letter selected
            aEnv.PlayOneShot(letterSelectedClip);
        };

        //Fade in UI
        lettersMenuFading.FadeInGroup();

        //Remove letter Ñ when is not spanish
        if (DataController.lang != DataController.LANGUAGE.ES)
        {
            // Outside Spanish the list drops to 26 letters. The menu cards, the cookie letter pool
            // and the wrap-around in NextLetter all read this list, but the saved star list still
            // keeps an Ñ entry.
            options.Remove('Ñ');
        }

        // letterHintButton is not the inspector value here; it is the child that
        // CreateMonsterOfCookies found inside the monster rig.
        hintButton = letterHintButton.GetComponent<ActionOnMouseEvents3D>();
        hintButton.actionOnMouseDown = () => PlayCurrentLetterPhoneticSound();

        // Builds one menu card per remaining option. This runs as a coroutine because the layout
        // and infinite scroll setup are spread over the following frames.
        StartCoroutine(CreateCardOptions());

        //AVGs
        StartCoroutine(PlayIntro());

        //Back Button
        SetBackButton();
        // The back button stays hidden until HideLettersMenu shows it after a letter is chosen.
        backBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Helper method to check if the letter is 'Ñ'
    /// </summary>
    /// <param name="l"></param>
    /// <returns></returns>
    private bool IsLetterÑ(char l)
    {
        // Callers use this to swap Ñ for the key "NN" in sound lookups and captions.
        // CreateCardOptions does its own check and uses "nn" for sprite keys.
        if (l == ('Ñ'))
            return true;
        return false;
    }

    /// <summary>
    /// Plays two instruction clips one after the other, each with its banner text. canClickCard
    /// becomes true only once both have finished.
    /// </summary>
    IEnumerator PlayIntro()
    {
        yield return new WaitForSeconds(1);

        //AVG 1
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("lets_play_with_letter_sounds"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/lets_play_with_letter_sounds");
        aEnv.Play();
        UIViewsController.instance.companionMsg.ShowMessage();

        // The wait comes from the clip length: a 3 s clip holds the message for 3.5 s before the
        // next one starts.
        yield return new WaitForSeconds(aEnv.clip.length + 0.5f);

        //AVG 2
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("our_friend_likes_cookies_with_letters_that_sound"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/our_friend_likes_cookies_with_letters_that_sound");
        aEnv.Play();
        UIViewsController.instance.companionMsg.ShowMessage();

        yield return new WaitForSeconds(aEnv.clip.length + 0.5f);
        canClickCard = true;

        UIViewsController.instance.companionMsg.HideMessageNow();
    }

    /// <summary>
    /// Load the resources.
    /// </summary>
    void LoadResources()
    {
        // The star confirmation clip comes from Resources, not from the challenge file system, so
        // it does not depend on the language folders.
        starSound = Resources.Load<AudioClip>("Sounds/Effects/ui_confirmation");

        DataController.LANGUAGE selLangPhon = DataController.LANGUAGE.EN;

        if (DataController.lang == DataController.LANGUAGE.PT)
        {
            selLangPhon = DataController.LANGUAGE.ES;
        } else
        {
            selLangPhon = DataController.lang;
        }
        Debug.Log("langPhonetics: " + selLangPhon);

        var mons = vfs.Get<GameObject>(@"prefabs/phonetic_alphabet_monster_01");

        // Replaces the three-slot array from the field initialiser with the round, square and star
        // cookie prefabs. CreateCookies picks one of them at random for each cookie.
        cookiesPrefabs = new GameObject[]
        {
            vfs.Get<GameObject>(@"prefabs/phonetic_alphabet_cookie"),
            vfs.Get<GameObject>(@"prefabs/phonetic_alphabet_cookie_square"),
            vfs.Get<GameObject>(@"prefabs/phonetic_alphabet_cookie_star")
        };

        // All three star audio sources share the single confirmation clip, so AnimateStarsAcquired
        // can play them in sequence without overlap cutting one off.
        star1AudioSrc.clip = star2AudioSrc.clip = star3AudioSrc.clip = starSound;

        bubblesFx = vfs.Get<AudioClip>("bubbling_reverse");
        bubblesAudioSrc.clip = bubblesFx;

        letterSelectedClip = vfs.Get<AudioClip>("water_drop");
    }

    /// <summary>
    /// Play a random congrat phrase and wait for finish.
    /// </summary>
    /// <returns></returns>
    public IEnumerator PlayCongratsSound()
    {
        // Waits 1 s, plays one random congratulation on sounds[0], and keeps the coroutine alive
        // one more second, about 2 s in all.
        yield return new WaitForSeconds(1);

        sounds[0].PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Validate if the cookie droped on the monster mouth it has the correct letter.
    /// </summary>
    /// <param name="droppedCookie"></param>
    void ValidateIfCookieIsOnMonsterMouth(Drag3DSimple droppedCookie)
    {
        // Handles every cookie drop. correctCookie means the monster was hit with the target
        // letter; wrongCookie means the monster was hit with another letter.
        bool correctCookie = false;
        bool wrongCookie = false;

        // While the monster is eating, drops are not checked at all, so correctCookie stays false
        // and the cookie is bounced back without the wrong sound.
        if (!monsterIsEating)
        {
            // lastHits2D holds the hits recorded by the drag. The first hit whose collider is the
            // monster decides the result.
            for (int i = 0; i < droppedCookie.lastHits2D.Length; i++)
            {
                if (droppedCookie.lastHits2D[i].collider.gameObject.Equals(monsterOfCookies.gameObject))
                {
                    // The cookie id is uppercased before comparing, so "a" and "A" both match
                    // letterSelected 'A'.
                    if (droppedCookie.id.ToUpper()[0].Equals(letterSelected))
                    {
                        correctCookie = true;

                        RegisterValueByLevel(true);
                        // cookiesEatenOnLevel is still the count before this cookie, because the
                        // increment happens in AnimateMonsterEatingCookie. The star is therefore
                        // granted on the second correct cookie of a level. For example, the second
                        // correct cookie on level 2 activates star2 and saves index 1.
                        if (cookiesEatenOnLevel.Equals(1))
                        {
                            switch (level)
                            {
                                case 1:
                                    StartCoroutine(ActivateStar(star1));
                                    SaveStarsAcquiredProgress(letterSelected.ToString(), 0);
                                    break;
                                case 2:
                                    StartCoroutine(ActivateStar(star2));
                                    SaveStarsAcquiredProgress(letterSelected.ToString(), 1);
                                    break;
                                case 3:
                                    StartCoroutine(ActivateStar(star3));
                                    SaveStarsAcquiredProgress(letterSelected.ToString(), 2);
                                    break;
                            }
                        }

                        // The congratulation, the eating animation and the hint hiding run side by
                        // side as separate coroutines.
                        StartCoroutine(PlayCongratsSound());

                        StartCoroutine(AnimateMonsterEatingCookie(droppedCookie));
                        StartCoroutine(HideHintButton());
                    }
                    else
                    {
                        wrongCookie = true;
                    }
                    // Stops at the first monster hit, so any further hits on the monster cannot
                    // change the result.
                    break;
                }
            }
        }

        if (!correctCookie)
        {
            // A drop that recorded zero or one hit gets no rejection animation; only drops with
            // more than one hit are bounced back.
            if (droppedCookie.lastHits2D.Length > 1)
            {
                // Drops that missed the monster also pass here with wrongCookie false; they are
                // bounced back silently, without the wrong sound or the angry animation.
                StartCoroutine(AnimateWrongCookie(droppedCookie, wrongCookie));
            }
        }
    }

    /// <summary>
    /// Initialize the first letter after to enter on the game.
    /// </summary>
    /// <returns></returns>
    IEnumerator StartLetter()
    {
        // lettersMenuShown is cleared by ZoomInCamera, so cookies are only spawned once the menu
        // has been dismissed.
        if (!lettersMenuShown)
        {
            // Play AVG 3 help the monster to find the cookies with that letter A
            if (cookiesEatenOnLevel == 0 && level == 1)
            {
                // The banner shows the instruction text followed by the letter, for example "… B".
                UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("help_our_friend_to_find_the_cookies_with_the_sound") + " " + letterSelected.ToString());
                aEnv.clip = soundsVfs.Get<AudioClip>("instructions/help_our_friend_to_find_the_cookies_with_the_sound");
                aEnv.Play();
                UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length + 0.5f);

                yield return new WaitForSeconds(aEnv.clip.length + 0.5f);

                // startedLetter is cleared so that the automatic phonetic playback below does not
                // pulse the hint button. The call itself sets startedLetter back to true, so later
                // presses on the hint button do pulse it.
                startedLetter = false;
                PlayCurrentLetterPhoneticSound();
                ChallengeController.instance.leverBar.ResetLevelBarAll();
                yield return new WaitForSeconds(1);
                ResetStars();
            }

            // The level bar with its three level entries is configured only once per session;
            // later letters only reset its fill.
            if (!barcreated)
            {
                ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
                barcreated = true;
            }

            // monsterIsEating is cleared before StopAllCoroutines, because the eating coroutine
            // that would normally clear it may be stopped there.
            monsterIsEating = false;

            // Halts every coroutine on this component, for example any unfinished animation,
            // before a fresh cookie set and the hint button animation start.
            StopAllCoroutines();
            StartCoroutine(CreateCookies());
            StartCoroutine(ShowHintButton());
        }
        else
        {
            // While the menu is visible nothing is spawned; only the debug pixel is tinted.
            debugPixel.color = Color.green;
        }
    }

    /// <summary>
    /// Animate to the monster eating the cookie
    /// </summary>
    /// <param name="droppedCookie"></param>
    /// <returns></returns>
    IEnumerator AnimateMonsterEatingCookie(Drag3DSimple droppedCookie)
    {
        monsterIsEating = true;

        cookiesEatenOnLevel++;
        // On levels 1 and 2 the other cookies are removed after each correct cookie. Level 3 shows
        // the target letter twice, so the rest stay until the second correct cookie makes the
        // count equal COOKIES_TO_EAT_BY_LEVEL (2).
        if (!level.Equals(3) || (level.Equals(3) && cookiesEatenOnLevel.Equals(COOKIES_TO_EAT_BY_LEVEL)))
        {
            StartCoroutine(DestroyCookies(droppedCookie));
        }
        StartCoroutine(monsterOfCookies.Eat());

        float interpolator = 0;
        float duration = 2;
        Vector3 droppedPosition = droppedCookie.t.position;
        Quaternion currentRotation = droppedCookie.t.rotation;
        // Adds a random tilt of 70 to 109 degrees around x, because the integer Random.Range
        // excludes its upper bound.
        Quaternion inMouthRotation = Quaternion.Euler(Random.Range(70, 110) + currentRotation.eulerAngles.x, currentRotation.eulerAngles.y, currentRotation.eulerAngles.z);

        TextMesh cookieLetter = droppedCookie.GetComponentInChildren<TextMesh>();
        Color cookieLetterColor = cookieLetter.color;
        cookieLetterColor.a = 0;

        StartCoroutine(CreateCrumbs());
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;

            // Dividing by 0.1 makes the fade and tilt finish within the first tenth of the 2 s
            // move (0.2 s). Color.Lerp and Slerp clamp anything beyond 1.
            cookieLetter.color = Color.Lerp(cookieLetter.color, cookieLetterColor, interpolator / 0.1f);
            droppedCookie.t.rotation = Quaternion.Slerp(currentRotation, inMouthRotation, interpolator / 0.1f);

            float smoothStepInterpolator = LerpUtils.Smoothstep(interpolator);
            // The position uses the full 2 s with smoothstep easing, from the drop point to the
            // mouth anchor.
            droppedCookie.t.position = Vector3.Lerp(droppedPosition, insideMouthPosition.position, smoothStepInterpolator);

            yield return null;
        }

        // Second phase: the cookie shrinks from its current scale to zero over another 2 s.
        interpolator = 0;
        Vector3 currentScale = droppedCookie.t.localScale;
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;

            droppedCookie.t.localScale = Vector3.Lerp(currentScale, Vector3.zero, interpolator);

            yield return null;
        }

        // The eaten cookie is destroyed only here, because DestroyCookies and
        // DestroyCookiesInmediate skip the cookie passed to them.
        Destroy(droppedCookie.gameObject);

        // Both bubble emitters and the bubbling clip run for 4 s after the cookie disappears.
        colorBubblesParticles[0].EnableEmission();
        colorBubblesParticles[1].EnableEmission();
        bubblesAudioSrc.Play();

        yield return new WaitForSeconds(4);
        colorBubblesParticles[0].DisableEmission();
        colorBubblesParticles[1].DisableEmission();

        //Progress Bar
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        Debug.Log("LEVEL IS: " + level);
        Debug.Log("COOKIES ON LEVEL: " + cookiesEatenOnLevel);

        // About 9 s pass between the drop and the next step: 2 s move, 2 s shrink, 4 s bubbles and
        // 1 s pause.
        yield return new WaitForSeconds(1);
        //New Cookies
        if (!level.Equals(3) || (level.Equals(3) && cookiesEatenOnLevel.Equals(COOKIES_TO_EAT_BY_LEVEL)))
        {
            // The letter is passed before NextLetter may advance letterSelected, so the star
            // animation later refers to the letter that was just played.
            NextLetter(letterSelected.ToString());
        } else
        {
            debugPixel.color = Color.white;
            Debug.Log ("<monster> Conditional exception p1:" + level + ", p2: " + cookiesEatenOnLevel);
        }

        monsterIsEating = false;
    }

    /// <summary>
    /// Go to the next Letter if reach the final limit of eaten cookies.
    /// </summary>
    void NextLetter(string letterCompleted)
    {
        // Reached after each eaten cookie. A level ends after two correct cookies: on levels 1 and
        // 2 the first cookie only triggers a fresh set with count 1, and the second raises the
        // level. A letter therefore takes six cookies.
        bool newLetter = false;
        if (cookiesEatenOnLevel >= COOKIES_TO_EAT_BY_LEVEL)
        {
            debugPixel.color = Color.black;
            Debug.Log("<monster> cookiesEatenOnLevel >= COOKIES_TO_EAT_BY_LEVEL");
            
            NextLetterLevel();
            // Past level 3 the letter is finished. playedLetters is only incremented here and
            // never reset.
            if (level > LEVELS_BY_LETTER)
            {
                debugPixel.color = Color.blue;
                Debug.Log("<monster> level > LEVELS_BY_LETTER");
                playedLetters++;
                int selectedIndex = options.IndexOf(letterSelected) + 1;
                // Wraps from the last option back to the first. For example, 'Z' at index 25 in
                // the 26-letter list gives 26, which becomes 0 ('A').
                if (selectedIndex >= options.Count)
                {
                    selectedIndex = 0;
                }
                letterSelected = options[selectedIndex];

                //if cookiesEatenOnLevel >= COOKIES_TO_EAT_BY_LEVEL and level > LEVELS_BY_LETTER
                level = 1;

                newLetter = true;
            }
        }

        // Once LETTERS_TO_PLAY (4) letters are finished, this method starts nothing further, so no
        // new cookies appear.
        if (playedLetters < LETTERS_TO_PLAY)
        {
            if (newLetter)
            {
                //Start next letter
                debugPixel.color = Color.cyan;
                Debug.Log("<monster> AnimateNextLetterTransition");
                StartCoroutine(AnimateNextLetterTransition(letterCompleted));
            }
            else
            {
                debugPixel.color = Color.red;
                Debug.Log("<monster> playedLetters < LETTERS_TO_PLAY && !newLetter");
                // Stops any previous StartLetter run so that only one is active before a new one
                // starts.
                if(startLetterCrt != null)
                {
                    StopCoroutine(startLetterCrt);
                }
                startLetterCrt = StartLetter();
                StartCoroutine(startLetterCrt);
            }
        }
    }

    /// <summary>
    /// Shows the menu without card input, animates the stars of the finished letter, steps the menu
    /// to the next card and hides the menu again. That last step sets letterSelected from the card
    /// and restarts play, about 4.7 s in all.
    /// </summary>
    IEnumerator AnimateNextLetterTransition(string letterCompleted)
    {
        ShowLettersMenu(false);
        yield return new WaitForSeconds(1);// Can play unlocked sound.

        StartCoroutine(AnimateStarsAcquired(letterCompleted));
        // 2.7 s matches the longest AnimateStarsAcquired run (three stars at 0.5 + 0.4 s each), so
        // the menu does not move to the next card while that animation is still running.
        yield return new WaitForSeconds(2.7f);

        // At this moment select another letter.
        lettersMenu.SelectNextItem();

        ChallengeController.instance.leverBar.ResetLevelBarAll();
        yield return new WaitForSeconds(1);

        HideLettersMenu(lettersMenu.GetSelectedItem());
    }

    /// <summary>
    /// Both values change together: the new level always starts with zero cookies eaten.
    /// </summary>
    void NextLetterLevel()
    {
        level++;
        cookiesEatenOnLevel = 0;
    }

    /// <summary>
    /// After a 1.5 s delay, emits crumb bursts of 12, 8 and 4 particles (24 in all) spread over 1.5
    /// s, then stops emission 1 s later.
    /// </summary>
    IEnumerator CreateCrumbs()
    {
        yield return new WaitForSeconds(1.5f);

        crumbParticles.Emit(12);
        yield return new WaitForSeconds(1);
        crumbParticles.Emit(8);
        yield return new WaitForSeconds(0.5f);
        crumbParticles.Emit(4);

        yield return new WaitForSeconds(1);
        crumbParticles.DisableEmission();
    }

    /// <summary>
    /// Animate the Monster rejecting the cookie.
    /// </summary>
    /// <param name="cookie"></param>
    /// <returns></returns>
    IEnumerator AnimateWrongCookie(Drag3DSimple cookie, bool playWrongSound)
    {
        // A failure is recorded for every bounced cookie, including drops that missed the monster
        // or arrived while it was eating.
        RegisterValueByLevel(false);

        // The wrong sound and the angry animation need all three conditions: the monster was hit,
        // it was not eating, and the letter differs from the target.
        if (playWrongSound && !monsterIsEating && cookie.id.ToUpper()[0] != letterSelected)
        {
            sounds[0].PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        }

        // The home position is first moved to a random free spot, so a rejected cookie settles
        // somewhere new instead of where it started.
        cookie.UpdateInitialPosition(GetEmptySpace());
        cookie.ReturnToInitialPosition();

        yield return new WaitForSeconds(0.25f);

        if (playWrongSound && !monsterIsEating && cookie.id.ToUpper()[0] != letterSelected)
        {
            StartCoroutine(monsterOfCookies.Angry());
        }

        yield return null;
    }

    /// <summary>
    /// interactable is true when coming from the back button and false during the automatic letter
    /// transition, so the cards stay blocked while the stars animate.
    /// </summary>
    void ShowLettersMenu(bool interactable)
    {
        lettersMenuFading.FadeInGroup();
        lettersMenu.EnableScrolling();

        if (interactable)
        {
            for (int i = 0; i < letterOptionsCVGroup.Length; i++)
            {
                letterOptionsCVGroup[i].blocksRaycasts = true;
                letterOptionsCVGroup[i].interactable = true;
            }
        }

        // Keeps a single camera coroutine by stopping the previous zoom before starting a new one.
        if(cameraZoom != null)
        {
            StopCoroutine(cameraZoom);
        }
        cameraZoom = ZoomOutCamera();
        StartCoroutine(cameraZoom);

        //Destroy Cookies needed as when is activated current cookies were showed what is not desired.
        StartCoroutine(DestroyCookies());
    }

    void HideLettersMenu(ScrollRectSnapItem menuItemSelected)
    {
        // Takes the first character of itemId, which CreateCardOptions set to the card's letter,
        // so letterSelected is always uppercase or 'Ñ'.
        letterSelected = menuItemSelected.GetComponent<MenuCardItem>().itemId[0];
        lettersMenuFading.FadeOutGroup();
        lettersMenu.DisableScrolling();

        // Turns off raycasts and interaction on every CanvasGroup gathered from the menu, so no
        // card can be picked while a letter is being played.
        for (int i = 0; i < letterOptionsCVGroup.Length; i++)
        {
            letterOptionsCVGroup[i].blocksRaycasts = false;
            letterOptionsCVGroup[i].interactable = false;
        }

        if (cameraZoom != null)
        {
            StopCoroutine(cameraZoom);
        }
        cameraZoom = ZoomInCamera();
        StartCoroutine(cameraZoom);

        // The back button only appears while a letter is being played; OnBackButtonPressed hides
        // it again.
        backBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// No camera values change here. The method waits 0.1 s, marks the menu as hidden and restarts
    /// StartLetter, which needs lettersMenuShown to be false before it spawns cookies.
    /// </summary>
    IEnumerator ZoomInCamera()
    {
        yield return new WaitForSeconds(0.1f);
        lettersMenuShown = false;
        if (startLetterCrt != null)
        {
            StopCoroutine(startLetterCrt);
        }
        startLetterCrt = StartLetter();
        StartCoroutine(startLetterCrt);
    }

    /// <summary>
    /// Marks the menu as shown and re-enables the back button component that OnBackButtonPressed
    /// disabled.
    /// </summary>
    IEnumerator ZoomOutCamera()
    {
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(HideHintButton());

        lettersMenuShown = true;
        backBtn.enabled = true;
    }

    /// <summary>
    /// Coroutine to create cookies on the scene based on the actual level and with some parameters.
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateCookies()
    {
        // Any existing set is scaled out and destroyed first; the 1 s wait matches the delay
        // inside DestroyCookies.
        if (cookies != null && cookies.Length != 0)
        {
            StartCoroutine(DestroyCookies());
            yield return new WaitForSeconds(1);
        }
        // The spawn width is recomputed every time, so it follows the current screen size.
        CalculateCookiesSpaceBounds();

        // Shuffles a copy of the options and keeps the first five, so the letters within one set
        // are distinct.
        List<char> cookieLetterOptions = new List<char>(options);
        Randomize(cookieLetterOptions);
        cookieLetterOptions = cookieLetterOptions.Take(COOKIES_PER_LEVEL).ToList();

        // Makes sure the target letter appears by writing it over a random slot from 0 to 4 when
        // the shuffle left it out.
        if (!cookieLetterOptions.Contains(letterSelected))
        {
            cookieLetterOptions[Random.Range(0, COOKIES_PER_LEVEL)] = letterSelected;
        }

        // Level 3 needs exactly two target cookies. The loop picks a slot that does not already
        // hold the target; it always ends, because at most one slot holds it.
        if (level.Equals(3))
        {
            int cookieReplaceIndex;
            char randomLetter;
            do
            {
                cookieReplaceIndex = Random.Range(0, cookieLetterOptions.Count);
                randomLetter = cookieLetterOptions[cookieReplaceIndex];
            } while (randomLetter.Equals(letterSelected));

            cookieLetterOptions[cookieReplaceIndex] = letterSelected;
        }

        cookies = new Drag3DSimple[COOKIES_PER_LEVEL];

        TextMesh firstSelectedLetterTextSet = null;
        for (int i = 0; i < cookies.Length; i++)
        {
            Vector3 cookiePosition;
            bool freeSpace;

            // Tries random points in the spawn rectangle at z -2.5. A point is rejected when it
            // lies within 1.5 units in XY (Vector2 drops z) of an earlier cookie. The attempts are
            // capped at STAR_3_MIN_PERCENTAGE_TO_ACTIVATE, which is 50.
            int safetyCounter = 0;
            do
            {
                freeSpace = true;
                cookiePosition = new Vector3(
                    Random.Range(-cookiesSpace.localScale.x / 2, cookiesSpace.localScale.x / 2),
                    Random.Range(-cookiesSpace.localScale.y / 2, cookiesSpace.localScale.y / 2),
                    -2.5f
                );

                cookiePosition += cookiesSpace.position;

                if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        if (Vector2.Distance(cookies[j].transform.position, cookiePosition) < 1.5f)
                        {
                            freeSpace = false;
                        }
                    }
                }

                safetyCounter++;
            } while (!freeSpace && safetyCounter < STAR_3_MIN_PERCENTAGE_TO_ACTIVATE);

            // When all 50 attempts failed, the else branch below sets i to -1 and destroys the
            // cookies placed so far, so after the loop increment the whole set is rebuilt from
            // index 0.
            if (safetyCounter < STAR_3_MIN_PERCENTAGE_TO_ACTIVATE)
            {
                int prefabIndex = Random.Range(0, cookiesPrefabs.Length);
                GameObject cookie = Instantiate(cookiesPrefabs[prefabIndex], cookiePosition, cookiesPrefabs[prefabIndex].transform.rotation, world);
                // Starts at zero scale; ScaleUpCookie grows it and only then enables dragging.
                cookie.transform.localScale = Vector3.zero;

                cookies[i] = cookie.GetComponent<Drag3DSimple>();
                // On release, z is raised by one to undo the step toward the camera taken on
                // press, and then the drop is validated.
                cookies[i].actionOnMouseUp = ((Drag3DSimple droppedCookie) =>
                {
                    Vector3 dragPosition = droppedCookie.transform.position;
                    dragPosition.z++;
                    droppedCookie.transform.position = dragPosition;
                    ValidateIfCookieIsOnMonsterMouth(droppedCookie);
                });

                TextMesh cookieLetter = cookie.GetComponentInChildren<TextMesh>();
                // The letter stays hidden while its text and font are set, and is shown again
                // after scaling begins.
                cookieLetter.gameObject.SetActive(false);

                char letterOptionChar = cookieLetterOptions[i];
                string letterOption = letterOptionChar.ToString();

                // Remembers the first cookie that carries the target. On level 3 the second target
                // cookie copies its opposite case and font from it.
                if (letterOptionChar.Equals(letterSelected) && firstSelectedLetterTextSet == null)
                {
                    firstSelectedLetterTextSet = cookieLetter;
                }

                // Level 1 shows uppercase and level 2 lowercase. On level 3, non-target cookies
                // and the first target get a random case, and the second target takes the other
                // case: if the first shows "a", the second shows "A".
                switch (level)
                {
                    case 1:
                        cookieLetter.text = letterOption.ToUpper();
                        break;
                    case 2:
                        cookieLetter.text = letterOption.ToLower();
                        break;
                    case 3:
                        if (!letterOptionChar.Equals(letterSelected) || cookieLetter.Equals(firstSelectedLetterTextSet))
                        {
                            cookieLetter.text = Random.Range(0, 2) == 0 ? letterOption.ToUpper() : letterOption.ToLower();
                        } else
                        {
                            cookieLetter.text = firstSelectedLetterTextSet.text == letterOption.ToUpper() ? letterOption.ToLower() : letterOption.ToUpper();
                        }
                        break;
                }

                //Set Fonts
                if (level < 3)
                {
                    // On levels 1 and 2 the fresh set uses the normal font, and the set shown
                    // after one cookie has been eaten uses the calligraphy font.
                    if (cookiesEatenOnLevel == 0)
                    {
                        cookieLetter.font = normalCookieFont;
                        cookieLetter.GetComponent<MeshRenderer>().material = normalCookieFont.material;
                    }
                    else
                    {
                        cookieLetter.font = calligraphyCookieFont;
                        cookieLetter.GetComponent<MeshRenderer>().material = calligraphyCookieFont.material;
                    }
                }
                else
                {
                    // On level 3 fonts are random, except the second target cookie, which takes
                    // the font the first target did not use.
                    if (!letterOptionChar.Equals(letterSelected) || cookieLetter.Equals(firstSelectedLetterTextSet))
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            cookieLetter.font = normalCookieFont;
                            cookieLetter.GetComponent<MeshRenderer>().material = normalCookieFont.material;
                        }
                        else
                        {
                            cookieLetter.font = calligraphyCookieFont;
                            cookieLetter.GetComponent<MeshRenderer>().material = calligraphyCookieFont.material;
                        }
                    }
                    else
                    {
                        if (firstSelectedLetterTextSet.font.name == normalCookieFont.name)
                        {
                            cookieLetter.font = calligraphyCookieFont;
                            cookieLetter.GetComponent<MeshRenderer>().material = calligraphyCookieFont.material;
                        }
                        else
                        {
                            cookieLetter.font = normalCookieFont;
                            cookieLetter.GetComponent<MeshRenderer>().material = normalCookieFont.material;

                        }
                    }
                }

                // On press the cookie moves one unit toward the camera and plays the sound of its
                // letter. letterOption still holds the uncased option, so an uppercase key is used
                // regardless of the displayed case.
                cookies[i].actionOnMouseDown = ((Drag3DSimple droppedCookie) =>
                {
                    Vector3 dragPosition = droppedCookie.transform.position;
                    dragPosition.z--;
                    droppedCookie.transform.position = dragPosition;

                    string auxStr = "";
                    // Ñ is looked up as "NN". The lookup tries the alphabet helper first, then the
                    // bare key, then the key with "_1".
                    if (IsLetterÑ(letterOption[0]))
                    {
                        auxStr = "NN";
                    } else
                    {
                        auxStr = letterOption;
                    }

                    AudioClip phoneticAlphabet = GetPhonetic(auxStr);
                    if (phoneticAlphabet == null)
                        phoneticAlphabet = soundsVfsPhonetics.Get<AudioClip>(auxStr);

                    if (phoneticAlphabet == null)
                        phoneticAlphabet = soundsVfsPhonetics.Get<AudioClip>(auxStr + "_1");

                    sounds[0].PlayOneShot(phoneticAlphabet);
                });

                Drag3DSimple drag3D = cookie.GetComponent<Drag3DSimple>();
                // The id is the displayed text, so its case carries meaning: AreCurrentUpperLetter
                // and AreCurrentLowerLetter read it, and validation uppercases it.
                drag3D.id = cookieLetter.text;

                StartCoroutine(ScaleUpCookie(cookie.transform, drag3D));
                // Each cookie spins at 45 degrees per unit in a random direction.
                cookie.GetComponent<RotateObject>().speed = Random.Range(0, 2) == 0 ? 45 : -45;
                cookieLetter.gameObject.SetActive(true);

                // When the target is I, a cookie whose id is "Y" has its letter's parent object
                // hidden, and the reverse when the target is Y. Only the uppercase ids are
                // compared.
                if (letterSelected == 'I')
                {
                    if (drag3D.id == "Y")
                    {
                        cookieLetter.transform.parent.gameObject.SetActive(false);
                    }
                }
                else if (letterSelected == 'Y')
                {
                    if (drag3D.id == "I")
                    {
                        cookieLetter.transform.parent.gameObject.SetActive(false);
                    }
                }
            } else
            {
                // i becomes -1 so that the loop increment restarts at 0; the attempt counter is
                // also cleared for the retry.
                i = -1;
                safetyCounter = 0;
                DestroyCookiesInmediate();
                Debug.Log("<challenge> - Too much attemps to create the cookies");
            }

            // Cookies appear 0.125 s apart, so a five-cookie set takes about 0.625 s to build.
            yield return new WaitForSeconds(0.125f);
        }
    }

    /// <summary>
    /// Coroutine to destroy cookies
    /// </summary>
    /// <param name="eatingCookie"></param>
    /// <returns></returns>
    IEnumerator DestroyCookies(Drag3DSimple eatingCookie = null)
    {
        // Scales every cookie except eatingCookie down over 0.5 s, waits 1 s, then destroys them.
        // When cookies is null, it does nothing.
        if (cookies != null)
        {
            for (int i = 0; i < cookies.Length; i++)
            {
                if (cookies[i] != null)
                {
                    if(eatingCookie == null || !cookies[i].Equals(eatingCookie))
                    {
                        // Cookies already destroyed compare equal to null in Unity, so the checks
                        // above skip them instead of animating a dead object.
                        if (cookies[i].transform != null)
                        {
                            StartCoroutine(ScaleDownCookie(cookies[i].transform));
                        }
                    }
                }
            }

            yield return new WaitForSeconds(1);
            DestroyCookiesInmediate(eatingCookie);
        }
    }

    /// <summary>
    /// Destroy the cookies inmediately.
    /// </summary>
    void DestroyCookiesInmediate(Drag3DSimple eatingCookie = null)
    {
        // Assumes cookies is not null; callers only reach this after the array exists.
        for (int i = 0; i < cookies.Length; i++)
        {
            if (cookies[i] != null)
            {
                if (eatingCookie == null || !cookies[i].Equals(eatingCookie))
                {
                    Destroy(cookies[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Doubles the world x found at 85% of the screen width to get the spawn width. For example,
    /// 4.2 gives a width of 8.4. The height and depth scale are kept.
    /// </summary>
    void CalculateCookiesSpaceBounds()
    {
        float width = cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.85f, 0, 0)).x * 2;
        cookiesSpace.localScale = new Vector3(width, cookiesSpace.localScale.y, cookiesSpace.localScale.z);
    }

    /// <summary>
    /// Bring the button with help
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowHintButton()
    {
        // Grows the hint button from zero to 0.15 scale in 0.25 s. Vector3.Lerp clamps the last
        // step if the interpolator passes 1.
        float interpolator = 0;
        float duration = 0.25f;
        Vector3 buttonScale = new Vector3(0.15f, 0.15f, 1);
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            float smoothInterpolator = LerpUtils.Exponential(interpolator);
            letterHintButton.localScale = Vector3.Lerp(Vector3.zero, buttonScale, smoothInterpolator);
            yield return null;
        }
    }

    /// <summary>
    /// Hide the button with help.
    /// </summary>
    /// <returns></returns>
    IEnumerator HideHintButton()
    {
        // Shrinks the hint button from 0.15 scale to zero in half the time ShowHintButton takes,
        // 0.125 s.
        float interpolator = 0;
        float duration = 0.125f;
        Vector3 buttonScale = new Vector3(0.15f, 0.15f, 1);
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            float smoothInterpolator = LerpUtils.Exponential(interpolator);
            letterHintButton.localScale = Vector3.Lerp(buttonScale, Vector3.zero, smoothInterpolator);
            yield return null;
        }
    }

    /// <summary>
    /// Get the phonetic audioClip.
    /// </summary>
    /// <param name="letter"></param>
    /// <returns></returns>
    AudioClip GetPhonetic(string letter)
    {
        // The alphabet helper is always asked with a lowercase key, so "NN" becomes "nn".
        return GetAudioClipAlphabetPhonetic(letter.ToLower());
    }

    /// <summary>
    /// Builds one card per option, giving each the letter as its id and name and the saved star
    /// count, then starts the infinite scroll over the finished set.
    /// </summary>
    IEnumerator CreateCardOptions()
    {
        for (int i = 0; i < options.Count; i++)
        {
            GameObject card = Instantiate(cardModel, lettersMenu.scrollRect.content);
            MenuCardItem cardMenuItem = card.GetComponent<MenuCardItem>();
            cardMenuItem.itemId = options[i].ToString();

            Sprite cardSprite = null;

            string keyAux = options[i].ToString();
            // Ñ uses "nn" in sprite keys, so 'B' maps to "letter_challenge_03_fill_b" and Ñ maps
            // to "letter_challenge_03_fill_nn".
            if(keyAux[0] == ('Ñ'))
            {
                keyAux = "nn";
            }
            string resourceSpriteKey = "letter_challenge_03_fill_" + keyAux.ToLower();
            cardSprite = vfs.Get<Sprite>(resourceSpriteKey);
            cardMenuItem.iconImage.sprite = cardSprite;

            card.SetActive(true);
            card.name = options[i].ToString();

            // Reads letterUnlockedStarsHelper, so the saved progress must already be loaded at
            // this point.
            SetCardLoadedStars(cardMenuItem, options[i].ToString());

        }

        lettersMenu.enabled = true;
        lettersMenu.GetComponent<UIInfiniteScrollSiblingsStarter>().Init();

        // Collects the cards and every CanvasGroup under the menu after all cards exist.
        // ShowLettersMenu and HideLettersMenu toggle these groups.
        letterOptions = lettersMenu.GetComponentsInChildren<MenuCardItem>();
        letterOptionsCVGroup = lettersMenu.GetComponentsInChildren<CanvasGroup>();

        // The single-frame waits split the steps: the layout group is enabled one frame after the
        // cards are built, and the infinite scroll is set up one frame after that.
        yield return null;

        lettersMenu.scrollRect.content.GetComponent<HorizontalLayoutGroup>().enabled = true;

        yield return null;

        lettersMenu.GetComponent<UI_InfiniteScroll>().Init();
    }

    /// <summary>
    /// Set the star colors.
    /// </summary>
    /// <param name="menuCardItem"></param>
    /// <param name="id"></param>
    private void SetCardLoadedStars(MenuCardItem menuCardItem, string id)
    {
        // Shows the highest unlocked star index, so a letter with only the third star shows 3, and
        // a letter with none makes no call. An id missing from the dictionary makes the indexer
        // throw KeyNotFoundException.
        bool star1Unlocked = letterUnlockedStarsHelper[id].stars[0];
        bool star2Unlocked = letterUnlockedStarsHelper[id].stars[1];
        if (letterUnlockedStarsHelper[id].stars[2])
        {
            menuCardItem.SetCardInitActiveStars(3);
        }
        else if (star2Unlocked)
        {
            menuCardItem.SetCardInitActiveStars(2);
        }
        else if(star1Unlocked)
        {
            menuCardItem.SetCardInitActiveStars(1);
        }
    }

    /// <summary>
    /// Scale up a cookie.
    /// </summary>
    /// <param name="cookieTransform"></param>
    /// <returns></returns>
    IEnumerator ScaleUpCookie(Transform cookieTransform, Drag3DSimple dragScr)
    {
        // Grows the cookie to 2.25 scale in 0.125 s and snaps to the exact size at the end. The
        // drag script is enabled only afterwards, even when the transform is already gone.
        float interpolator = 0;
        float duration = 0.125f;
        Vector3 cookieSize = Vector3.one * 2.25f;

        if (cookieTransform != null)
        {
            while (interpolator < 1)
            {
                interpolator += Time.deltaTime / duration;

                float smootherStepInterpolator = LerpUtils.EaseOut(interpolator);
                cookieTransform.localScale = Vector3.Lerp(Vector3.zero, cookieSize, smootherStepInterpolator);
                yield return null;
            }

            cookieTransform.localScale = cookieSize;
        }

        if (dragScr != null)
            dragScr.enabled = true;
    }

    /// <summary>
    /// Scale down a cookie.
    /// </summary>
    /// <param name="cookieTransform"></param>
    /// <returns></returns>
    IEnumerator ScaleDownCookie(Transform cookieTransform)
    {
        // Shrinks the cookie from 2.25 to zero over 0.5 s and stops early if the cookie is
        // destroyed during the animation.
        float interpolator = 0;
        float duration = 0.5f;
        Vector3 cookieSize = Vector3.one * 2.25f;

        while (interpolator < 1)
        {
            if (cookieTransform == null) break;

            interpolator += Time.deltaTime / duration;

            float smootherStepInterpolator = LerpUtils.EaseIn(interpolator);
            cookieTransform.localScale = Vector3.Lerp(cookieSize, Vector3.zero, smootherStepInterpolator);
            yield return null;
        }
    }

    /// <summary>
    /// The scalling flag makes repeated hint presses skip the pulse while one is already running,
    /// so the scale animations never overlap.
    /// </summary>
    IEnumerator HintButtonPopUp()
    {
        if (!scalling)
        {
            scalling = true;
            yield return StartCoroutine(SceneUtils.ScaleUpDownObject(hintButton.gameObject, 1.2f, 0.6f));
            scalling = false;
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Play the current phonetic sound
    /// </summary>
    void PlayCurrentLetterPhoneticSound()
    {
        // Uses the same "NN" substitution and lookup chain as the cookie press handler. Setting
        // clip and calling Play replaces whatever sounds[0] was playing, unlike the PlayOneShot
        // used for cookies.
        string auxStr = "";
        if(IsLetterÑ(letterSelected))
        {
            auxStr = "NN";
        } else
        {
            auxStr = letterSelected.ToString();
        }
        AudioClip phonetic = GetPhonetic(auxStr);
        if (phonetic == null)
            phonetic = soundsVfsPhonetics.Get<AudioClip>(auxStr);

        if (phonetic == null)
            phonetic = soundsVfsPhonetics.Get<AudioClip>(auxStr + "_1");

        sounds[0].clip = phonetic;

        sounds[0].Play();

        // The hint button pulses on every call except the first one after StartLetter clears
        // startedLetter.
        if (startedLetter)
        {
            StartCoroutine(HintButtonPopUp());
        }
        startedLetter = true;
    }

    /// <summary>
    /// Get the empty space that doesnt collides with cookies.
    /// </summary>
    /// <returns></returns>
    Vector3 GetEmptySpace()
    {
        // Samples the spawn rectangle like CreateCookies, checking against all live cookies,
        // including the one being returned. After 50 attempts it returns the last sample even if
        // that spot is occupied.
        Vector3 cookiePosition;
        bool freeSpace;

        int safetyCounter = 0;
        do
        {
            freeSpace = true;
            cookiePosition = new Vector3(
                Random.Range(-cookiesSpace.localScale.x / 2, cookiesSpace.localScale.x / 2),
                Random.Range(-cookiesSpace.localScale.y / 2, cookiesSpace.localScale.y / 2),
                -2.5f
            );

            cookiePosition += cookiesSpace.position;

            // Assumes cookies is not null; it is only called for cookies that belong to a spawned
            // set.
            if (cookies.Length != 0)
            {
                for (int j = 0; j < cookies.Length; j++)
                {
                    if (cookies[j] != null)
                    {
                        if (Vector2.Distance(cookies[j].transform.position, cookiePosition) < 1.5f)
                        {
                            freeSpace = false;
                        }
                    }
                }
            }

            safetyCounter++;
        } while (!freeSpace && safetyCounter < STAR_3_MIN_PERCENTAGE_TO_ACTIVATE);

        return cookiePosition;
    }

    /// <summary>
    /// After 1.25 s, grows the star container to 1.5 scale over 1 s. It also fades the container
    /// from 25% to full white and the star from translucent black to the RGB colour (242, 201, 76).
    /// </summary>
    IEnumerator ActivateStar(ProgressBarStar progressBarStar)
    {
        yield return new WaitForSeconds(1.25f);

        float interpolator = 0;
        float duration = 1;
        Transform starTransform = progressBarStar.starContainer.transform;
        Vector2 animatedScale = Vector2.one * 1.5f;

        Color containerInitialColor = new Color(1, 1, 1, 0.25f);
        Color containerEndColor = new Color(1, 1, 1, 1);

        Color starInitialColor = new Color(0, 0, 0, 0.25f);
        Color starEndColor = new Color(242f / 255f, 201f / 255f, 76f / 255f, 1);
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            float smootherStepInterpolator = LerpUtils.EaseOut(interpolator);

            starTransform.localScale = Vector2.Lerp(Vector2.one, animatedScale, smootherStepInterpolator);

            progressBarStar.starContainer.color = Color.Lerp(containerInitialColor, containerEndColor, smootherStepInterpolator);
            progressBarStar.starImg.color = Color.Lerp(starInitialColor, starEndColor, smootherStepInterpolator);

            yield return null;
        }
    }

    /// <summary>
    /// In charge of returning the stars to go with a star the letter selected at the beginning.
    /// </summary>
    void ResetStars()
    {
        // Restores exactly the starting values that ActivateStar animates from, and resets the
        // fade that AnimateStarsAcquired applied, so all three stars look unearned again.
        star1.starContainer.color = star2.starContainer.color = star3.starContainer.color = new Color(1, 1, 1, 0.25f);

        star1.starImg.color = star2.starImg.color = star3.starImg.color = new Color(0, 0, 0, 0.25f);

        star1.starContainer.transform.localScale = star2.starContainer.transform.localScale = star3.starContainer.transform.localScale = Vector2.one;

        star1.starContainer.GetComponent<FadingUI>().AlphaOne();
        star2.starContainer.GetComponent<FadingUI>().AlphaOne();
        star3.starContainer.GetComponent<FadingUI>().AlphaOne();

    }

    /// <summary>
    /// Animate and Play sound in charge of showing the 3 stars in the time, dropping the Recently Completed letter.
    /// Note: This should be called when the game should start after.
    /// </summary>
    /// <param name="letterID">The ID of the letter being dropped.</param>
    /// <returns></returns>
    IEnumerator AnimateStarsAcquired(string letterID)
    {
        // Get the selected letter from Letters Menu which is going to go to getting stars.
        ScrollRectSnapItem scrollRectSnapItem = lettersMenu.GetSelectedItem();
        // Uses the card currently selected in the menu, so this must run before SelectNextItem
        // moves the selection. AnimateNextLetterTransition waits 2.7 s first for that reason.
        MenuCardItem letterMenuCardItem = scrollRectSnapItem.GetComponent<MenuCardItem>();

        // First.
        star1.starContainer.GetComponent<FadingUI>().FadeOutGroup();
        yield return new WaitForSeconds(0.5f);
        // Each progress-bar star fades out, and if the saved progress, including earlier sessions,
        // has that star, the matching card star lights with a sound. The whole run takes 1.5 to
        // 2.7 s.
        if(letterUnlockedStarsHelper[letterID].stars[0])
        {
            StartCoroutine(letterMenuCardItem.ActivateStar(0));
            star1AudioSrc.Play();
            yield return new WaitForSeconds(0.4f);
        }

        // Second.
        star2.starContainer.GetComponent<FadingUI>().FadeOutGroup();
        yield return new WaitForSeconds(0.5f);
        if (letterUnlockedStarsHelper[letterID].stars[1])
        {
            StartCoroutine(letterMenuCardItem.ActivateStar(1));
            star2AudioSrc.Play();
            yield return new WaitForSeconds(0.4f);
        }

        // Third.
        star3.starContainer.GetComponent<FadingUI>().FadeOutGroup();
        yield return new WaitForSeconds(0.5f);
        if (letterUnlockedStarsHelper[letterID].stars[2])
        {
            StartCoroutine(letterMenuCardItem.ActivateStar(2));
            star3AudioSrc.Play();
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// Removing all listeners first ensures a single handler, even if this setup runs again.
    /// </summary>
    private void SetBackButton()
    {
        backBtn.onClick.RemoveAllListeners();
        backBtn.onClick.AddListener(OnBackButtonPressed);
    }

    /// <summary>
    /// The button is disabled until ZoomOutCamera re-enables it, which blocks double presses.
    /// Leaving mid-letter shows the earned stars, reopens the menu with input and resets to level 1
    /// with no cookies eaten.
    /// </summary>
    private void OnBackButtonPressed()
    {
        backBtn.enabled = false;
        // Stops a pending StartLetter so it cannot spawn cookies after the menu reopens.
        if (startLetterCrt != null)
        {
            StopCoroutine(startLetterCrt);
        }

        if (!lettersMenuShown)
        {
            StartCoroutine(AnimateStarsAcquired(letterSelected.ToString()));
            ShowLettersMenu(true);
            ChallengeController.instance.leverBar.ResetLevelBarAll();
            level = 1;
            cookiesEatenOnLevel = 0;
        }

        backBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Level 1 records the uppercase form and level 2 the lowercase form. Level 3 records whichever
    /// forms are on screen, so with both "a" and "A" present, a single drop records two results.
    /// </summary>
    void RegisterValueByLevel(bool correct)
    {
        switch (level)
        {
            case 1:
                RegisterAC(letterSelected.ToString().ToUpper(), correct);
                break;
            case 2:
                RegisterAC(letterSelected.ToString().ToLower(), correct);
                break;
            case 3:
                if(AreCurrentUpperLetter())
                    RegisterAC(letterSelected.ToString().ToUpper(), correct);
                if(AreCurrentLowerLetter())
                    RegisterAC(letterSelected.ToString().ToLower(), correct);
                break;
        }
    }

    /// <summary>
    /// Compares the raw first character with letterSelected, which is uppercase, and requires it to
    /// be uppercase.
    /// </summary>
    bool AreCurrentUpperLetter()
    {
        bool upperFinded = false;
        for (int i = 0; i < cookies.Length; i++)
        {
            if (cookies[i] != null)
            {
                if (cookies[i].id[0].Equals(letterSelected) && char.IsUpper(cookies[i].id [0]))
                {
                    upperFinded = true;
                }
            }
        }

        return upperFinded;
    }

    /// <summary>
    /// Uppercases the first character only for the letter match, then checks that the original
    /// character is lowercase.
    /// </summary>
    bool AreCurrentLowerLetter()
    {
        bool lowerFound = false;
        for (int i = 0; i < cookies.Length; i++)
        {
            if (cookies[i] != null)
            {
                if (cookies[i].id.ToUpper()[0].Equals(letterSelected) && char.IsLower(cookies[i].id [0]))
                {
                    lowerFound = true;
                }
            }
        }

        return lowerFound;
    }

    /// <summary>
    /// The prefix follows the case of the registered value, and the caption appends the uppercase
    /// letter, with "NN" for Ñ. For example, "b" gives "UAC_IFMB" and "B" gives "UAC_IFMAB".
    /// </summary>
    private void RegisterAC(string value, bool correct)
    {
        string auxString; 
        if (!char.IsUpper(value [0]))
        {
            auxString = cards.UAC_IFM.ToString();
        }
        else
        {
            auxString = cards.UAC_IFMA.ToString();
        }
        string auxStr = "";
        if(IsLetterÑ(letterSelected))
        {
            auxStr = "NN";
        } else
        {
            auxStr = letterSelected.ToString();
        }
        string caption = auxString + auxStr.ToUpper();
        Debug.Log("<challenge><ac> - RegisterAC() " + auxStr + " " + correct.ToString() + " " + caption);

        // The controller receives the letter key, the result and the caption.
        ChallengeController.instance.SetOptionInCard(auxStr, correct, caption);
    }

    /// <summary>
    /// Create the monster of cookies
    /// </summary>
    void CreateMonsterOfCookies()
    {
        // Places the monster under world at (0, -6.54, 0), turned 180 degrees about y and scaled
        // by 2.5. It then replaces the inspector references with children found by name, so a
        // renamed child makes Find return null and the following GetComponent call throw.
        Debug.Log("<challenge> = CreateMonsterOfCookies()");

        GameObject monster = Instantiate(vfs.Get<GameObject>(@"prefabs/phonetic_alphabet_monster_01"), new Vector3(0, -6.54f, 0), Quaternion.Euler(0, 180, 0), world);
        Transform monsterTransform = monster.transform;
        monsterTransform.localScale = Vector3.one * 2.5f;

        monsterOfCookies = monster.GetComponent<MonsterOfCookies>();
        insideMouthPosition = monsterTransform.Find("MouthInside");
        // colorBubblesParticles must already have at least two slots, because this writes indexes
        // 0 and 1 without resizing the array.
        colorBubblesParticles[0] = monsterTransform.Find("Color Bubble Particles/Particle System 1").GetComponent<ColorBubblesParticles>();
        colorBubblesParticles[1] = monsterTransform.Find("Color Bubble Particles/Particle System 2").GetComponent<ColorBubblesParticles>();
        crumbParticles = monsterTransform.Find("Crumb Particles").GetComponent<ColorBubblesParticles>();
        bubblesAudioSrc = monsterTransform.Find("Color Bubble Particles").GetComponent<AudioSource>();
        // The hint bubble sits deep in the rig's joint chain under jnt_spine_01, so it follows
        // that joint when the monster animates.
        letterHintButton = monsterTransform.Find("Character_cookie_monster_rig_wip_03:grp_RIG_cookie_monster" +
                "/Character_cookie_monster_rig_wip_03:grp_joint/Character_cookie_monster_rig_wip_03:grp_scale_joint" +
                "/Character_cookie_monster_rig_wip_03:jnt_COG_01/Character_cookie_monster_rig_wip_03:jnt_spine_01/HelpingBubble");
    }

    /// <summary>
    /// Create the Stars in the Progress Bar.
    /// </summary>
    public void CreateStarsOnProgressBar()
    {
        // Creates a stretched "Stars" container and three stars anchored at x 0.33, 0.66 and 1.0.
        // The third star's pivot is on its right edge so it stays inside the bar. The aspect
        // fitter makes each star a square sized by the container height.
        GameObject starContainer = new GameObject("Stars", new System.Type[] { typeof(RectTransform) });
        RectTransform containerRectTransform = starContainer.transform as RectTransform;
        containerRectTransform.anchorMin = Vector2.zero;
        containerRectTransform.anchorMax = Vector2.one;
        containerRectTransform.offsetMin = containerRectTransform.offsetMax = Vector2.zero;
        containerRectTransform.localScale = Vector2.one;

        // Star 1
        GameObject star1Obj = Instantiate(starModel, containerRectTransform);
        RectTransform star1RectTransform = star1Obj.transform as RectTransform;
        star1RectTransform.anchorMin = new Vector2(0.0f / 3.0f + 0.33f, 0f);
        star1RectTransform.anchorMax = new Vector2(0.0f / 3.0f + 0.33f, 1f);
        star1RectTransform.pivot = new Vector2(0.5f, 0.5f);
        star1RectTransform.offsetMin = star1RectTransform.offsetMax = Vector2.zero;

        AspectRatioFitter star1AspectRatio = star1Obj.AddComponent<AspectRatioFitter>();
        star1AspectRatio.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
        star1AspectRatio.aspectRatio = 1;

        star1.starContainer = star1Obj.GetComponent<Image>();
        star1.starImg = star1RectTransform.Find("Image").GetComponent<Image>();

        // Star 2
        GameObject star2Obj = Instantiate(starModel, containerRectTransform);
        RectTransform star2RectTransform = star2Obj.transform as RectTransform;
        star2RectTransform.anchorMin = new Vector2(0.66f, 0f);
        star2RectTransform.anchorMax = new Vector2(0.66f, 1f);
        star2RectTransform.pivot = new Vector2(0.5f, 0.5f);
        star2RectTransform.offsetMin = star2RectTransform.offsetMax = Vector2.zero;

        AspectRatioFitter star2AspectRatio = star2Obj.AddComponent<AspectRatioFitter>();
        star2AspectRatio.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
        star2AspectRatio.aspectRatio = 1;

        star2.starContainer = star2Obj.GetComponent<Image>();
        star2.starImg = star2RectTransform.Find("Image").GetComponent<Image>();

        // Star 3
        GameObject sta3Obj = Instantiate(starModel, containerRectTransform);
        RectTransform sta3RectTransform = sta3Obj.transform as RectTransform;
        sta3RectTransform.anchorMin = new Vector2(3.0f / 3.0f, 0f);
        sta3RectTransform.anchorMax = new Vector2(3.0f / 3.0f, 1f);
        sta3RectTransform.pivot = new Vector2(1f, 0.5f);
        sta3RectTransform.offsetMin = sta3RectTransform.offsetMax = Vector2.zero;

        AspectRatioFitter sta3AspectRatio = sta3Obj.AddComponent<AspectRatioFitter>();
        sta3AspectRatio.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
        sta3AspectRatio.aspectRatio = 1;

        star3.starContainer = sta3Obj.GetComponent<Image>();
        star3.starImg = sta3RectTransform.Find("Image").GetComponent<Image>();
    }

    private void OnDestroy()
    {
        // Destroys the three star objects this component created, since they are not children of
        // this object.
        if (star1.starContainer) { Destroy(star1.starContainer.gameObject); }
        if (star2.starContainer) { Destroy(star2.starContainer.gameObject); }
        if (star3.starContainer) { Destroy(star3.starContainer.gameObject); }
    }

    /// <summary>
    /// Save the letter and star acquired progress.
    /// </summary>
    /// <param name="letterID"></param>
    /// <param name="starIndex"></param>
    public void SaveStarsAcquiredProgress(string letterID, int starIndex)
    {
        // Saves the whole star list for the active child under persistentDataPath, in the child's
        // folder plus the fixed file name.
        string childrenActive = ChildrensController.instance.childPlaying.id;
        // Without a child id, progress is stored under WelveLorInfo.CHILD_SET_APP.
        if (string.IsNullOrEmpty(childrenActive))
        {
            childrenActive = WelveLorInfo.CHILD_SET_APP;
        }

        // The list and the dictionary are filled from the same entries in
        // LoadStarsAcquiredProgress, so setting the flag through both keeps them in step. An
        // unknown letterID makes the dictionary indexer throw.
        int idx = letterUnlockedStars.IndexOf(letterUnlockedStarsHelper[letterID]);
        letterUnlockedStars[idx].stars[starIndex] = true;
        letterUnlockedStarsHelper[letterID].stars[starIndex] = true;

        string pathSave = DataController.instance.GetPathFolderChild(childrenActive) + NAME_FILE_STARTS;
        string fullPath = Path.Combine(Application.persistentDataPath, pathSave);

        Debug.Log("<challente><file> - SaveStarsAcquiredProgress " + childrenActive + " at " + fullPath);

        // The whole list is rewritten on every star, not only the changed entry.
        string json = JsonHelper.ToJson<StarsAcquired>(letterUnlockedStars.ToArray());
        DataController.instance.SaveToDisk(fullPath, json);
    }

    /// <summary>
    /// Load the progress of each letter and star acquired
    /// </summary>
    public void LoadStarsAcquiredProgress()
    {
        // Uses the same child-id fallback and path as SaveStarsAcquiredProgress, so both methods
        // read and write the same file.
        string childrenActive = ChildrensController.instance.childPlaying.id;
        if (string.IsNullOrEmpty(childrenActive))
        {
            childrenActive = WelveLorInfo.CHILD_SET_APP;
        }

        string pathLoad = DataController.instance.GetPathFolderChild(childrenActive) + NAME_FILE_STARTS;
        string fullPath = Path.Combine(Application.persistentDataPath, pathLoad);
        Debug.Log("<challente><file> - LoadStarsAcquiredProgress " + childrenActive + " at " + fullPath);

        // Without a saved file, a default list is built with 27 letters, Ñ included, and every
        // star off.
        if (File.Exists(fullPath))
        {
            letterUnlockedStars = JsonHelper.FromJson<StarsAcquired>(File.ReadAllText(fullPath)).ToList();
        }
        else
        {
            letterUnlockedStars = new List<StarsAcquired>()
            {
                new StarsAcquired("A",new bool[3]),
                new StarsAcquired("B",new bool[3]),
                new StarsAcquired("C",new bool[3]),
                new StarsAcquired("D",new bool[3]),
                new StarsAcquired("E",new bool[3]),
                new StarsAcquired("F",new bool[3]),
                new StarsAcquired("G",new bool[3]),
                new StarsAcquired("H",new bool[3]),
                new StarsAcquired("I",new bool[3]),
                new StarsAcquired("J",new bool[3]),
                new StarsAcquired("K",new bool[3]),
                new StarsAcquired("L",new bool[3]),
                new StarsAcquired("M",new bool[3]),
                new StarsAcquired("N",new bool[3]),
                new StarsAcquired("Ñ", new bool[3]),
                new StarsAcquired("O",new bool[3]),
                new StarsAcquired("P",new bool[3]),
                new StarsAcquired("Q",new bool[3]),
                new StarsAcquired("R",new bool[3]),
                new StarsAcquired("S",new bool[3]),
                new StarsAcquired("T",new bool[3]),
                new StarsAcquired("U",new bool[3]),
                new StarsAcquired("V",new bool[3]),
                new StarsAcquired("W",new bool[3]),
                new StarsAcquired("X",new bool[3]),
                new StarsAcquired("Y",new bool[3]),
                new StarsAcquired("Z",new bool[3]),
            };
        }

        // Indexes the entries by letter id for quick lookup. A duplicate id in the file would
        // overwrite the earlier entry.
        letterUnlockedStarsHelper = new Dictionary<string, StarsAcquired>();
        for (int i = 0; i < letterUnlockedStars.Count; i++)
        {
            letterUnlockedStarsHelper[letterUnlockedStars[i].id] = letterUnlockedStars[i];
        }
    }

    /// <summary>
    /// Starts at -1, so the first call to GetNextBackgroundColor returns colors[0].
    /// </summary>
    private int colorIndex = -1;

    /// <summary>
    /// Get the next background color for the menus.
    /// </summary>
    /// <param name="rand"></param>
    /// <returns></returns>
    public Color GetNextBackgroundColor(bool rand = false)
    {
        // Steps through colors and wraps around. With three colours the calls return indexes 0, 1,
        // 2, 0. An empty array still sets the index to 0, so indexing it throws.
        if (colorIndex < colors.Length - 1)
        {
            colorIndex++;
        }
        else
        {
            colorIndex = 0;
        }

        return colors[colorIndex];
    }
}
