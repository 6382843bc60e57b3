/*
 * Runs a colour-fill drawing challenge. Start prepares the instruction-sound lookup and the audio
 * sources, then hands ChallengeStart to fill_view.init, which fills the level bar and calls
 * SetLevel. SetLevel sets the fill threshold and pencil thickness and chooses the patterns: a
 * shuffled list from levels, or the fixed dog and cat patterns, depending on the mode and
 * petSelected. SetPattern then loads the card, palette, template and fill texture, and leaves the
 * fill view paused until the right colour is picked. OnPatternCompleted either runs the
 * level-completed sequence and raises numLv, or waits and calls OnNewPattern for the next shuffled
 * pattern. newLevel and numLv are static, so their values carry over to later instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// challenge natural visual 1
/// </summary>
public class Challenge_VIS_NAT_1_Draw : Challenge
{
    public Text textPercentage;
    [Header("CANVAS GROUP")]
    public CanvasGroup cGroupCard;
    public CanvasGroup cGroupDraw;

    /// <summary>
    /// Static and starts true. After the first pattern plays the full instruction it becomes false,
    /// so later patterns, in this instance or later ones, only replay the card name or the
    /// alternate instruction.
    /// </summary>
    private static bool newLevel = true;
    /// <summary>
    /// Holds shuffled indices into levels[numLv].patterns, and pattern_idx walks it in a cycle. It
    /// is empty when a single dog or cat pattern is used.
    /// </summary>
    private int[] pattern_list;
    /// <summary>
    /// OnPatternCompleted sets this when the level is won. OnNewPattern reads it to load the next
    /// level instead of the next pattern.
    /// </summary>
    private bool new_level;
    private int pattern_idx;

    public Challenge_VIS_NAT_1.Card cardd;

    public float sound_delay = 0.5f;

    private string patterns_path = "Challenges/Patterns/Drawings/";

    [System.Serializable]
    public class LevelDef
    {
        public int numLv;
        public float pencil_size;
        public Challenge_VIS_NAT_1.FillPattern[] patterns;

        public LevelDef()
        {}

        public LevelDef(float pencs, Challenge_VIS_NAT_1.FillPattern[] pt)
        {
            this.pencil_size = pencs;
            this.patterns = pt;
        }
    }

    public LevelDef[] levels;

    public LinearProgressBar barProgress;

    public Challenge_VIS_NAT_1.ColorPalette palette;

    public GameObject good_obj;

    public GameObject ca;

    public GameObject lights;

    public Challenge_VIS_NAT_1.FillView fill_view;
    public RawImage template;

    private GameObject gameObjectLevel;
    private GameObject levelsBar;

    private int timesIncorrect;

    /// <summary>
    /// Current level index. SetLevel copies it from ChallengeController.currentLevel, and it goes
    /// up by one on each won level. It indexes both levels and the level bar's infoLevels.
    /// </summary>
    private static int numLv;

    /// <summary>
    /// Read only outside normal mode. An empty value chooses by activity image, "dog" or "cat"
    /// shows that single pattern, and "both" shows dog and cat in random order.
    /// </summary>
    public static string petSelected = "both"; //"cat"  "dog"  "both"

    /// <summary>
    /// Passed to the level bar in normal mode. Its length also caps numLv when OnNewPattern moves
    /// to the next level.
    /// </summary>
    public NorriRex.Level[] challengeLevels = new NorriRex.Level[] {
        new NorriRex.Level(1, 2),
        new NorriRex.Level(2, 3),
        new NorriRex.Level(3, 3),
        new NorriRex.Level(4, 3)};

    private NorriRex.Level level;

    private int num;
    private int numOld;

    [Header("CX")]
    public float pencil_size;
    /// <summary>
    /// The patterns used outside normal mode. In the two-pet case they are written into the current
    /// level's pattern array.
    /// </summary>
    public Challenge_VIS_NAT_1.FillPattern cat;
    public Challenge_VIS_NAT_1.FillPattern dog;
    /// <summary>
    /// Loaded only outside normal mode, in ChallengeStart. PlaySoundInstructionCX plays nothing
    /// when audioDrawThe is null.
    /// </summary>
    AudioClip audioDrawThe;
    AudioClip audioTheColour;

    VFS soundsVfs;

    /// <summary>
    /// The correct colour's palette name, with "Coffee" reported as "Brown". nameIDCard is
    /// "UAC_IAC_" plus that name in upper case.
    /// </summary>
    private string nameCorrectOption;
    private string nameIDCard;

    private void Awake()
    {
        WelveLorInfo.instance.LANGUAGE_APP = PlayerPrefs.GetString("LANGUAGE");
    }

    // Use this for initialization
    void Start()
    {
        this.soundsVfs = new VFS();

        complexity = Challenge.TypeComplexity.Moderate;
        ChallengeController.instance.PlayTimer();

        GetSizesCanvas(this.gameObject);

        // With a bundle manager, sounds are found through bundles under a language folder;
        // otherwise under an asset path. For example, lang en gives "/EN/Sounds/Instructions/".
        if (ABManager.GetInstance() != null)
        {
            this.soundsVfs.useAB = true;
            this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            this.soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_1_Draw/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }

        SetUpElementsUIChallenge();

        // Level setup waits until the fill view reports it is ready, through the ChallengeStart
        // callback.
        fill_view.init(ChallengeStart);

        // Order matters. SetAudiosChallenge indexes sounds[1] to sounds[3], which
        // SetAudiosCompanion creates, and it loads clips from the soundsVfs location added above.
        SetAudiosCompanion();
        SetAudiosChallenge();
    }

    private void ChallengeStart()
    {
        GetSizesCanvas(this.gameObject);

        // Palette colour names and the invalid-region warning use the same delay as the
        // congratulation sound.
        palette.color_sound_delay = sound_delay;
        fill_view.invalidRegionAudio_delay = sound_delay;

        ChallengeController.instance.ShowUICanvas();

        // Normal mode uses the full challengeLevels list. Otherwise a one-entry list is built: its
        // second value is 1 for a single pet and 2 for star or both.
        if (DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON)
        {
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        }
        else
        { //modo debug , no esta en gameactivity
            this.audioDrawThe = this.soundsVfs.Get<AudioClip>("draw_the");
            this.audioTheColour = this.soundsVfs.Get<AudioClip>("the_colour");

            // With no pet set, the activity image decides. An unrecognised image leaves the level
            // bar unset here.
            if (string.IsNullOrEmpty(petSelected))
            {//modo actividad, ninguna mascota definida
                if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_dog_brush")
                {
                    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 1) }, 0, true);
                }
                else if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_cat_brush")
                {
                    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 1) }, 0, true);
                }
                else if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_star_brush")
                {
                    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 2) }, 0, true);
                }
            }
            else
            {//modo actividad, mascota especifica
                if (petSelected != "both")
                {
                    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 1) }, 0, true);
                }
                else
                {
                    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 2) }, 0, true);
                }
            }

        }

        // Always passes the first bar entry. SetLevel itself takes the index from currentLevel.
        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
    }

    /// <summary>
    /// Configura la posición y tamaño de la barra de nivel
    /// </summary>
    private void SetUpElementsUIChallenge()
    {
        RectTransform rtBarProgressChild = barProgress.GetComponent<RectTransform>();
        RectTransform rtBarProgressParent = barProgress.transform.parent.gameObject.GetComponent<RectTransform>();

        // Example: a parent 800 wide gives a bar of 800 by 100, placed about 551.7 above its
        // anchor (800 / 1.45).
        rtBarProgressChild.sizeDelta = new Vector2(rtBarProgressParent.rect.width, rtBarProgressParent.rect.width / 8f);
        rtBarProgressChild.anchoredPosition = new Vector2(0f, rtBarProgressParent.rect.width / 1.45f);
    }

    /// <summary>
    /// Setea el nivel y los parámetros del challenge
    /// </summary>
    /// <param name="lv"></param>
    void SetLevel(NorriRex.Level lv)
    {
        // lv only chooses min_per, and level numbers outside 0 to 3 keep the previous threshold.
        // The pattern choice below uses numLv.
        numLv = ChallengeController.instance.currentLevel;
        switch (lv.numLevel)
        {
            case 0: fill_view.min_per = .9985f; break;
            case 1: fill_view.min_per = .9985f; break;
            case 2: fill_view.min_per = .998f;  break;
            case 3: fill_view.min_per = .998f;  break;
        }

        // OnPatternCompleted checks this entry with CheckIfWin to decide when the level is won.
        level = ChallengeController.instance.leverBar.infoLevels[numLv];

        // Resets the wrong-colour counter, so the every-second-mistake reminder restarts with each
        // level.
        timesIncorrect = 0;

        // Normal mode keeps this level-specific thickness because it returns early. The other
        // branches replace it with the pencil_size field at the end.
        fill_view.ChangeThick(levels[numLv].pencil_size);

        if (numLv < this.levels.Length)
        {

            if (DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON)
            {
                // One index per level pattern, shuffled. The first shuffled pattern is shown.
                this.pattern_list = new int[this.levels[numLv].patterns.Length];
                PrepareListPatterns();
                SetPattern(this.levels[numLv].patterns[this.pattern_list[0]]);
                return;
            }
            else
            { //modo debug // no esta en Actividad
                if (string.IsNullOrEmpty(petSelected))
                { //modo actividad
                    if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_dog_brush")
                    {
                        this.pattern_list = new int[0];
                        this.SetPattern(this.dog);
                    }
                    else if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_cat_brush")
                    {
                        this.pattern_list = new int[0];
                        this.SetPattern(this.cat);
                    }
                    else if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_star_brush")
                    {
                        this.pattern_list = new int[2];
                        PrepareListPatterns();
                        // Overwrites the first two entries of the level's pattern array, so the
                        // shuffled two-entry list picks dog or cat first. The array needs at least
                        // two entries.
                        this.levels[numLv].patterns[0] = this.dog;
                        this.levels[numLv].patterns[1] = this.cat;
                        SetPattern(this.levels[numLv].patterns[this.pattern_list[0]]);
                    }
                }
                else
                { //modo actividad
                    if (petSelected != "both")
                    {
                        this.pattern_list = new int[0];
                        if (petSelected == "dog")
                        {
                            this.SetPattern(this.dog);
                        }
                        else if (petSelected == "cat")
                        {
                            this.SetPattern(this.cat);
                        }
                    }
                    else
                    {
                        this.pattern_list = new int[2];
                        PrepareListPatterns();
                        this.levels[numLv].patterns[0] = this.dog;
                        this.levels[numLv].patterns[1] = this.cat;
                        SetPattern(this.levels[numLv].patterns[this.pattern_list[0]]);
                    }
                }//fin modo actividad
            }//fin modo debug

            fill_view.ChangeThick(pencil_size);
        }
    }

    /// <summary>
    /// Prepara la lista de patrones
    /// </summary>
    private void PrepareListPatterns()
    {
        // Fills 0 to n-1 and shuffles them. pattern_idx is reset so that pattern_list[0] is the
        // pattern shown now.
        for (int i = 0; i < this.pattern_list.Length; i++)
        {
            this.pattern_list[i] = i;
        }
        this.RandomizePatternList();
        this.pattern_idx = 0;
    }

    /// <summary>
    /// Randomiza la lista
    /// </summary>
    private void RandomizePatternList()
    {
        // n random pair swaps, so the result stays a permutation of 0 to n-1. The int overload of
        // Random.Range excludes its maximum. With two entries, each swap exchanges them half the
        // time.
        for (int i = 0; i < this.pattern_list.Length; i++)
        {
            int n = Random.Range(0, this.pattern_list.Length);
            int m = Random.Range(0, this.pattern_list.Length);
            int t = this.pattern_list[n];
            this.pattern_list[n] = this.pattern_list[m];
            this.pattern_list[m] = t;
        }
    }

    /// <summary>
    /// setea el patron a utilizar
    /// </summary>
    /// <param name="p"></param>
    void SetPattern(Challenge_VIS_NAT_1.FillPattern p)
    {
        Debug.Log("<challenge> - SetPattern() for " + p.experience);
        this.cardd.SetParams(p.experience);

        // Example: a palette entry named "Coffee" becomes "Brown", giving the card id
        // "UAC_IAC_BROWN".
        this.nameCorrectOption = this.palette.colors[p.color_id].color_name;
        if (this.nameCorrectOption == "Coffee")
        {
            this.nameCorrectOption = "Brown";
        }

        this.nameIDCard = "UAC_IAC_"+ this.nameCorrectOption.ToUpper();
        // The palette gets the correct id and the full colour set. Its right and wrong callbacks
        // drive the rest of the pattern.
        this.palette.GenerateColors(p.color_id, p.colors.Length, p.colors, OnColorSelected, OnIncorrectColorSelected);        

        // Only the first pattern plays the full instruction. Later patterns in normal mode replay
        // only the card's name.
        if (Challenge_VIS_NAT_1_Draw.newLevel)
        {
            if (DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON)
            {
                StartCoroutine(this.PlaySoundIntruction(""));
            }
            else
            { //modo debug y actividad
                StartCoroutine(this.PlaySoundInstructionCX());
            }

            Challenge_VIS_NAT_1_Draw.newLevel = false;
        }
        else
        {
            if (DataController.instance.IsNormalMode() || UIWindowsAccessActivities.viewActivityON)
            {
                this.cardd.PlaySoundNameCard();
            }
            else
            {
                StartCoroutine(this.PlaySoundInstructionCX());
            }
        }

        this.cGroupCard.alpha = 1f;

        string nameFileTexture = "";

        // The base name is nameFileTexture, or else experience. For example, "dog" loads
        // "dog_prefill" as the template and "dog_fill" as the fill texture.
        if (string.IsNullOrEmpty(p.nameFileTexture)){
            nameFileTexture = p.experience;
        }
        else
        {
            nameFileTexture = p.nameFileTexture;
        }
        this.template.texture = GetPatternTexture(nameFileTexture + "_prefill");
        this.cGroupDraw.alpha = 1f;
        this.fill_view.StartPattern(GetPatternTexture(nameFileTexture + "_fill"), this.palette.GetColor(p.color_id), OnPatternCompleted, OnProgressChange);
        // Filling stays paused until OnColorSelected resumes it.
        this.fill_view.Pause();
    }

    /// <summary>
    /// A pattern texture from the loaded bundles, or from Resources when no bundle manager is present.
    /// </summary>
    Texture2D GetPatternTexture(string name)
    {
        // The bundle lookup uses the bare name, while Resources adds the patterns_path prefix.
        return ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<Texture2D>(name) : Resources.Load<Texture2D>(patterns_path + name);
    }

    /// <summary>
    /// El usuario selecciono el color correcto
    /// </summary>
    void OnColorSelected()
    {
        // Resumes filling one frame later, through WaitFrames.
        this.fill_view.WaitFrames(1, this.fill_view.Continue);

        ChallengeController.instance.SetOptionInCard(this.nameCorrectOption, true, this.nameIDCard);
    }

    /// <summary>
    /// Controla el incremento de la barra de progreso.
    /// </summary>
    /// <param name="p"></param>
    void OnProgressChange(float p)
    {
        // Ignores p and rescales the fill view's own progress. For example, 0.42 becomes 42.
        this.barProgress.SetProgress(this.fill_view.GetProgress()*100);
    }

    /// <summary>
    /// El usuario selecciono un color incorrecto
    /// </summary>
    void OnIncorrectColorSelected()
    {
        ChallengeController.instance.SetOptionInCard(this.nameCorrectOption, false, nameIDCard);
        // In normal mode a wrong colour also resets the level bar.
        if (DataController.instance.IsNormalMode())
        {
            ChallengeController.instance.leverBar.ResetLevelBar();
        }

        this.timesIncorrect++;
        // The instruction repeats on every second mistake: the 2nd and 4th trigger it, the 1st and
        // 3rd do not.
        if (this.timesIncorrect == 2)
        {
            this.timesIncorrect = 0;
            StartCoroutine(this.PlaySoundIntruction("timesIncorrect"));
        }            
    }

    /// <summary>
    /// Clears the success marker and the bar. After a won level it loads the next one while numLv
    /// is below challengeLevels.Length. Otherwise it moves to the next pattern in the cycle: with 3
    /// patterns, index 2 goes back to 0.
    /// </summary>
    void OnNewPattern()
    {
        Debug.LogWarning("<challenge> = OnNewPattern () " + this.new_level);
        good_obj.SetActive(false);
        this.barProgress.SetProgress(0);
        if (this.new_level)
        {
            this.new_level = false;

            if (Challenge_VIS_NAT_1_Draw.numLv < this.challengeLevels.Length)
            {
                this.SetLevel(ChallengeController.instance.leverBar.infoLevels[Challenge_VIS_NAT_1_Draw.numLv]);
                ChallengeController.instance.ShowUICanvas();
            }
        }
        else
        {
            this.pattern_idx = (this.pattern_idx + 1) % this.pattern_list.Length;
            this.SetPattern(this.levels[Challenge_VIS_NAT_1_Draw.numLv].patterns[this.pattern_list[this.pattern_idx]]);
        }
    }

    /// <summary>
    /// termino el pattern
    /// </summary>
    void OnPatternCompleted()
    {
        good_obj.SetActive(true);

        this.cardd.CardPop();
        // The level bar is advanced before CheckIfWin, which decides whether this pattern ends the
        // level.
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        if (level.CheckIfWin())
        {       
            level.ReviewDoneChallenge();

            // numLv goes up before the completed view, so the view and the next SetLevel both see
            // the new level index.
            Challenge_VIS_NAT_1_Draw.numLv++;
            this.new_level = true;
            this.CallViewLevelCompleted();
        }
        else
        {
            // Not won yet, so the next pattern loads after 2 seconds.
            this.fill_view.Wait(2f, OnNewPattern);
        }

        // Stops an ongoing out-of-bounds warning so it does not overlap the congratulation.
        if (this.fill_view.invalidRegionAudio.isPlaying)
        {
            this.fill_view.invalidRegionAudio.Stop();
        }

        this.SetNumRandom();
        // sounds[0] is kept for congratulations. sounds[1] to sounds[3] belong to the fill view.
        this.sounds[0].clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        this.sounds[0].PlayDelayed(sound_delay);

        // Shows 100 % even though completion is reached at the min_per threshold, which is below
        // 1.
        textPercentage.text = "100 %";
        barProgress.SetProgress(100);
    }

    #region Level completed
    private void CallViewLevelCompleted()
    {
        StartCoroutine(this.DisplayViewLevelCompleted());
    }

    /// <summary>
    /// Lights go off, then after 2.5 × sound_delay (1.25 s at the default) the UI hides and the
    /// level-completed elements show. After timeShowLevelCompleted they are finished and the lights
    /// return. The next level loads unless the challenge has finished.
    /// </summary>
    private IEnumerator DisplayViewLevelCompleted()
    {
        this.lights.SetActive(false);

        yield return new WaitForSeconds(sound_delay*2.5f);

        ChallengeController.instance.HideUICanvas();
        this.SetCameraElements3DInLevelCompleted(Challenge_VIS_NAT_1_Draw.numLv, this.GetComponent<Canvas>());
        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        this.FinishLevelCompleted(this.GetComponent<Canvas>(), Challenge_VIS_NAT_1_Draw.numLv );
        this.lights.SetActive(true);
        if (!ChallengeController.instance.finishChallenge)
        {
            this.OnNewPattern();
        }
    }
    #endregion Level completed

    private void SetAudiosCompanion()
    {
        // Adds four sources. Index 0 is used for congratulations and indices 1 to 3 are handed to
        // the fill view.
        this.AddAudioSources(this.gameObject, 4);

        this.sounds = this.GetComponents<AudioSource>();
        this.SetAudioMixers(this.sounds, "Challenges", "Character");
    }

    private void SetAudiosChallenge()
    {
        this.fill_view.colorUnselectedAudio = this.sounds[0 + 1];
        this.fill_view.invalidRegionAudio = this.sounds[1 + 1];
        this.fill_view.paintWhitColor = this.sounds[2 + 1];

        this.fill_view.colorUnselectedAudio.clip = this.soundsVfs.Get<AudioClip>("choose_right_color");
        this.fill_view.invalidRegionAudio.clip = this.soundsVfs.Get<AudioClip>("should_be_paint_inside_figure");
        this.fill_view.paintWhitColor.clip = this.soundsVfs.Get<AudioClip>("paint_with_color");
    }

    /// <summary>
    /// Plays the paint_with_color clip, then the palette's correct colour name on the same source,
    /// waiting each clip's length. It then restores the original clip. The "timesIncorrect" case
    /// adds a 2 s lead-in.
    /// </summary>
    private IEnumerator PlaySoundIntruction(string fromCase)
    {
        if (fromCase.Equals("timesIncorrect"))
        {
            yield return new WaitForSeconds(2f);
        }

        this.fill_view.paintWhitColor.Play();
        yield return new WaitForSeconds(this.fill_view.paintWhitColor.clip.length);
        this.fill_view.paintWhitColor.clip = this.palette.colorNameCorrect;
        this.fill_view.paintWhitColor.Play();
        yield return new WaitForSeconds(this.fill_view.paintWhitColor.clip.length);
        this.fill_view.paintWhitColor.clip = this.soundsVfs.Get<AudioClip>("paint_with_color");
    }

    /// <summary>
    /// Plays "draw the", the card name, "the colour" and the colour name, with 0.3 s gaps. Missing
    /// pieces after the first are skipped, and nothing plays if the draw_the clip is missing.
    /// </summary>
    private IEnumerator PlaySoundInstructionCX()
    {
        if (this.audioDrawThe != null)
        {
            this.fill_view.paintWhitColor.clip = this.audioDrawThe;
            this.fill_view.paintWhitColor.Play();
            yield return new WaitForSeconds(this.audioDrawThe.length + 0.3f);
            if (this.cardd != null && this.cardd.sounds != null && this.cardd.sounds.Length > 0)
            {
                this.cardd.PlaySoundNameCard();
                yield return new WaitForSeconds(this.cardd.sounds[0].clip.length + 0.3f);
            }

            if (this.audioTheColour != null)
            {
                this.fill_view.paintWhitColor.clip = this.audioTheColour;
                this.fill_view.paintWhitColor.Play();
                yield return new WaitForSeconds(this.audioTheColour.length + 0.3f);
            }

            if (this.palette.colorNameCorrect != null)
            {
                this.fill_view.paintWhitColor.clip = this.palette.colorNameCorrect;
                this.fill_view.paintWhitColor.Play();
            }
        }
    }

    /// <summary>
    /// Picks 0, 1 or 2, differing from the previous pick. numOld starts at 0, so the first pick is
    /// 1 or 2.
    /// </summary>
    void SetNumRandom()
    {
        this.num = UnityEngine.Random.Range(0, 3);

        while (this.num == this.numOld)
        {
            this.num = UnityEngine.Random.Range(0, 3);
        }

        this.numOld = this.num;
    }
}
