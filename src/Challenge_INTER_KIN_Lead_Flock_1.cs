/*
 * Runs a three-stage challenge in which the player leads an albatross flock past word clouds.
 * Start loads assets through a VFS, builds an inactive pool of seven birds and one cloud face per
 * word, and shows the level bar. The play button runs StartGame, which shuffles the faces, places
 * a V formation sized to currentLevel, plays the companion intro, then starts the SpawnFaces loop
 * and switches gameStatus to PLAYING. Update watches birdSlider; when it reaches its maximum,
 * EndCinematic flies the birds off, hides the faces, advances currentLevel and calls StartGame
 * again, which either completes the challenge or sets up the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//Manage the flow of this specific challenge.
public class Challenge_INTER_KIN_Lead_Flock_1 : Challenge
{
    /// <summary>
    /// Set in Awake so other components can reach the running challenge; a later instance would
    /// overwrite it.
    /// </summary>
    public static Challenge_INTER_KIN_Lead_Flock_1 instance;
    /// <summary>
    /// INIT from Awake, PLAYING once StartGame's intro has played, END when the slider fills or the
    /// challenge completes; Update only acts in PLAYING.
    /// </summary>
    public GAME_STATUS gameStatus;
    public enum GAME_STATUS { INIT, PLAYING, END };

    [HideInInspector]
    public int score;

    [HeaderAttribute("UI")]

    public Text scoreText;
    public GameObject playButton;
    public Slider birdSlider;
    public Image iconBird;
    public Camera camTouch;
    public Camera camView;
    /// <summary>
    /// Selects both challengeLevels[currentLevel-1] and the formation branch in StartGame, so it
    /// must stay within 1 to 3.
    /// </summary>
    [Range(1,3)]
    public int currentLevel = 1;
    [HeaderAttribute("Faces")]
    public Color32[] goodColors;
    public Color32[] badColors;
    public Texture[] faceTextures;

    public enum cards { UAC_IPPRL, UAC_IPNRL }

    /// <summary>
    /// Each row pairs a word key (column 0) with an expression suffix (column 1); Start makes one
    /// cloud face per row and looks up the texture named "expression_" plus the suffix, e.g.
    /// {"value_team","happy_soft"} uses expression_happy_soft.
    /// </summary>
    public string[,] goodWords = { {"value_effort", "happy"},
                                   {"value_fellowship","happy_confident"},
                                   {"value_team","happy_soft"},
                                   {"value_dedication","happy"},
                                   { "value_planification","happy"},
                                   { "value_objectives","happy"},
                                   { "value_hope","happy_soft"},
                                   { "value_resilience","happy_soft"},
                                   { "value_goals","happy_soft"},
                                   { "value_optimism","happy_super"},
                                   { "value_commitment","happy_super"},
                                   { "value_confidence","happy_soft"},
                                   { "value_motivation","happy_super"}};

    /// <summary>
    /// Built like goodWords, but these faces get badColors and true as the last Init argument; with
    /// 13 good rows that makes 24 faces in faceList.
    /// </summary>
    public string[,] badWords = { {"value_passive","bored"},
                                  {"value_pessimism","sad_surprise"},
                                  {"value_irresponsible","confused"},
                                  {"value_aggressive","mad"},
                                  { "value_procrastination","bored"},
                                  { "value_least_effort","bored"},
                                  { "value_individualism","bored"},
                                  { "value_improvisation","confused"},
                                  { "value_disintegrates","sad_cry"},
                                  { "value_isolate","sad"},
                                  { "value_conflictive","annoyed"}};

    /// <summary>
    /// Reset by StartGame for each level: 5 for levels 1 and 2, 8 for level 3.
    /// </summary>
    public float globalSpeed = 5f;
    /// <summary>
    /// Clips that PlayOnce matches by name before it falls back to loading through the VFS.
    /// </summary>
    private AudioClip[] audioList;   
    [HideInInspector] public List<ALB_bird> birdList = new List<ALB_bird>();
    [HideInInspector] public List<ALB_Face> faceList = new List<ALB_Face>();
    [HideInInspector] private ALB_Enviro albEnviro;
    [HideInInspector] public bool isTouchingLeader;

    /// <summary>
    /// Height of the flying formation; pooled birds are spawned at twice this (40) so they start
    /// outside the formation.
    /// </summary>
    private float birdPosY = 20f;
    /// <summary>
    /// The first bird created; it is also birdList[0], which is why formation slot 0, the point (0,
    /// birdPosY, 0), always goes to the leader.
    /// </summary>
    private Transform birdLeader;
    /// <summary>
    /// Delay before the next face appears; 3 seconds for the first one, then redrawn after each
    /// spawn.
    /// </summary>
    private float randSec = 3f;
    /// <summary>
    /// Not reset between levels, so each stage continues cycling from where the previous one
    /// stopped, over the freshly shuffled list.
    /// </summary>
    private int currentfaceIndex;
    /// <summary>
    /// Handle kept so EndCinematic and StartGame can stop the running SpawnFaces loop before
    /// another starts.
    /// </summary>
    private Coroutine spawnFacesRoutine;
    /// <summary>
    /// Set per level by StartGame to 3, 5.5 or 8.5, growing with the formation's depth.
    /// </summary>
    [HideInInspector] public float zAdjust;

    /// <summary>
    /// Time.time after which Update plays the next albatross cry.
    /// </summary>
    private float randomSoundAlbatrossTime;
    public AudioSource m_audioEffects;
    public AudioSource m_audioVoices;
    public AudioSource m_audioMusic;

    /// <summary>
    /// One entry per stage, built in Start and indexed with currentLevel - 1.
    /// </summary>
    private NorriRex.Level [] challengeLevels;
    private NorriRex.Level level;

    private VFS vfs;

    /// <summary>
    /// Linear search of column 0 of a word table; returns false for a table with no rows.
    /// </summary>
    private bool Contains(string[,] a, string w)
    {
        for (int i = 0; i < a.GetLength(0) ; i++)
            if (a[i, 0] == w)
                return true;

        return false;
    }

    void Awake ()
    {
        instance = this;
        albEnviro = GetComponent<ALB_Enviro> ();
        gameStatus = GAME_STATUS.INIT;
        birdSlider.gameObject.SetActive(false);
        // Pushed 1000 seconds ahead so no cry plays before StartGame sets it to 0.
        randomSoundAlbatrossTime = Time.time + 1000f;
    }

    IEnumerator Start()
    {
        complexity = Challenge.TypeComplexity.High;

        vfs = new VFS ();

        // With the asset bundle manager present, bundles are read and the language folder is added
        // before the root; otherwise local asset folders are registered, language-specific sound
        // folders among them.
        if (ABManager.GetInstance () != null)
        {
            vfs.useAB = true;
            vfs.AddLocation ("/" + DataController.lang + "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/animations/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/materials/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/models/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/textures/");
            vfs.AddLocation("AssetBundle/Challenges/INTER_KIN_Lead_Flock_1/" + DataController.lang + "/Sounds/");
            vfs.AddLocation("AssetBundle/Challenges/" + DataController.lang + "/Sounds/Instructions/");
            vfs.AddLocation("AssetBundle/Sounds Companion/Value Words/" + DataController.lang + "/");
            vfs.AddLocation("Sounds/Background/");
        }

        yield return new WaitForSeconds(0.5f);

        GameObject[] prefabs = new GameObject[]
          {
            vfs.Get<GameObject>("prefabs/albatross", true),
            vfs.Get<GameObject>("prefabs/cloud", true),
            vfs.Get<GameObject>("prefabs/cloud_face", true),
            vfs.Get<GameObject>("prefabs/island1", true),
            vfs.Get<GameObject>("prefabs/island2", true),
          };


        GetSizesCanvas (gameObject);


        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        audioList = new AudioClip[]
         {
            vfs.Get<AudioClip>("sounds/seagulls-albatross-noise-sound", true),
            vfs.Get<AudioClip>("sounds/wind-on-beach-sound-effect", true)
        };

        faceTextures = new Texture[]{
            vfs.Get<Texture>("expressions/expression_annoyed", true),
            vfs.Get<Texture>("expressions/expression_bored", true),
            vfs.Get<Texture>("expressions/expression_confused", true),
            vfs.Get<Texture>("expressions/expression_happy", true),
            vfs.Get<Texture>("expressions/expression_happy_confident", true),
            vfs.Get<Texture>("expressions/expression_happy_soft", true),
            vfs.Get<Texture>("expressions/expression_happy_super", true),
            vfs.Get<Texture>("expressions/expression_mad", true),
            vfs.Get<Texture>("expressions/expression_sad", true),
            vfs.Get<Texture>("expressions/expression_sad_cry", true),
            vfs.Get<Texture>("expressions/expression_sad_surprise", true)
        };
        iconBird.sprite = vfs.Get<Sprite>("icon_bird_power", true);

        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level(1, 1),
            new NorriRex.Level(2, 1),
            new NorriRex.Level(3, 1),
        };
        
        m_audioMusic.loop = true;
        m_audioMusic.clip = Resources.Load<AudioClip>("Sounds/Background/POL-magical-sun-short");

        m_audioEffects.clip = vfs.Get<AudioClip>("wind-on-beach-sound-effect", true);
        m_audioEffects.loop = true;

        foreach (GameObject prefab in prefabs)
        {
            // The switch matches on the loaded prefab's name; a prefab whose name fits no case is
            // skipped.
            Debug.LogWarning(prefab.name);
            switch (prefab.name)
            {
                case "albatross":
                        // Seven birds are as many as level 3's formation uses; levels 1 and 2 use
                        // the first 3 or 5 and leave the rest inactive.
                        for (int i = 0; i < 7; i++)
                        {
                            GameObject albatross = Instantiate(prefab, new Vector3(Random.Range(-10, 10), birdPosY * 2f, -10f), Quaternion.identity) as GameObject;
                            ALB_bird alb = albatross.GetComponent<ALB_bird>();
                            albatross.name = "bird";
                            // Stays inactive until StartGame calls Init on the birds the level
                            // needs.
                            albatross.SetActive(false);

                            if (i == 0)
                            {
                                alb.isLeader = true;
                                alb.name += "_leader";
                                birdLeader = alb.transform;
                            }

                            birdList.Add(alb);

                        }
                    break;
                case "island1":
                case "island2":
                    albEnviro.CreateIslands (prefab);
                    break;
                case "cloud":
                    albEnviro.CreateIClouds(prefab);
                    break;
                case "cloud_face":

                    // One face per good word; its texture is found by name, and curTexture stays
                    // null when no texture matches.
                    int end = goodWords.GetLength(0);
                    for (int i = 0; i < end; i++)
                    {
                        ALB_Face face = Instantiate(prefab).GetComponent<ALB_Face>();

                        Texture curTexture=null;
                        foreach (Texture t in faceTextures)
                        {
                            if (t.name == "expression_" + goodWords[i,1])
                            {
                                curTexture = t;
                                break;
                            }
                        }

                        face.Init(goodWords[i, 0], curTexture, goodColors, false);
                        faceList.Add(face);
                    }

                    end = badWords.GetLength(0);
                    for (int i = 0; i < end; i++)
                    {
                        ALB_Face face = Instantiate(prefab).GetComponent<ALB_Face>();

                        Texture curTexture = null;
                        foreach (Texture t in faceTextures)
                        {
                            if (t.name == "expression_" + badWords[i, 1])
                            {
                                curTexture = t;
                                break;
                            }
                        }

                        face.Init(badWords[i, 0], curTexture, badColors, true);
                        faceList.Add(face);
                    }
                    
                    break;
            }
        }
        // Called only after the islands and clouds have been handed to albEnviro in the loop
        // above.
        albEnviro.CreateWorld();


        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();
        // Shows the three stages on the level bar, starting at index 0.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        m_audioEffects.Play();
        m_audioMusic.Play();
    }
	
    void Update()
    {
        if (gameStatus == GAME_STATUS.PLAYING)
        {
            // Negative scores are shown as 0 and stored back as 0.
            score = score < 0 ? 0 : score;
            scoreText.text = score.ToString();

            //Each 10/20 random seconds
            if (Time.time > randomSoundAlbatrossTime)
            {
                // Random.Range with integers returns 0 to 9, so the next cry comes 10 to 19
                // seconds later.
                randomSoundAlbatrossTime = Time.time + 10f + Random.Range(0, 10);
                PlayOnce("seagulls-albatross-noise-sound");
            }

            // Both values are rounded, so with a maximum of 20 a value of 19.6 already ends the
            // stage; setting END first keeps the next frames from starting EndCinematic again.
            if (Mathf.RoundToInt(birdSlider.value) == Mathf.RoundToInt(birdSlider.maxValue))
            {
                gameStatus = GAME_STATUS.END;

                StartCoroutine(EndCinematic());
            }
        }
    }

    /// <summary>
    /// Plays the stage's ending: every active bird gets a target of (0, 20*currentLevel,
    /// 20*currentLevel), e.g. (0, 40, 40) on level 2, the face loop stops and all faces hide.
    /// </summary>
    IEnumerator EndCinematic()
    {
        //Birds start to fly
        for (int i = 0; i < birdList.Count; i++)
            if (birdList[i].gameObject.activeInHierarchy == true)
                birdList[i].Init(new Vector3(0f, 20 * currentLevel, 20 * currentLevel), i);
        //Faces Desapear
        if (spawnFacesRoutine != null)
        {
            StopCoroutine(spawnFacesRoutine);
            spawnFacesRoutine = null;
        }
        foreach (ALB_Face f in faceList)
            f.gameObject.SetActive(false);
        // Congratulates through aEnv and moves the level bar on before the three-second pause.
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        yield return new WaitForSeconds(3);
        // At level 3 currentLevel is left unchanged, so StartGame re-reads the same stage;
        // otherwise it moves to the next stage before the pool is hidden.
        if (currentLevel == 3)
            DisablePooling();
        else
        {
            currentLevel++;
            DisablePooling();
        }

        // Each stage after the first starts from here rather than from the play button.
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        // Reads the stage for currentLevel; CheckIfWin on it decides whether to show the
        // level-completed sequence first.
        level = challengeLevels[currentLevel-1];

        playButton.SetActive(false);
        birdSlider.gameObject.SetActive(true);

        if(level.CheckIfWin()) {
            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;
            // Only stage 3's win is found here: EndCinematic keeps currentLevel at 3 after it, but moves
            // it past stages 1 and 2 to a level with no win yet. currentLevel then becomes 4.
            if (currentLevel >= challengeLevels.Length) {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
                gameStatus = GAME_STATUS.END;
            }

            ChallengeController.instance.HideUICanvas();

            // currentLevel - 1 is the stage just completed, since currentLevel was incremented
            // above.
            SetCameraElements3DInLevelCompleted(currentLevel-1, GetComponent<Canvas>());
            // The level-completed view stays up for Challenge.timeShowLevelCompleted seconds
            // before FinishLevelCompleted tears it down.
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel - 1);
        }


        // Skipped once finishChallenge is set, so a completed challenge shows no further stage.
        if(!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            // Zero makes Update play a cry on the first PLAYING frame.
            randomSoundAlbatrossTime = 0f;
            DisablePooling();
            // Fisher–Yates shuffle: with 24 faces, n runs from 23 down to 1 and each slot n swaps
            // with a random slot k in 0..n, so faces appear in a new order each stage.
            System.Random rng = new System.Random();
            int n = faceList.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                ALB_Face value = faceList[k];
                faceList[k] = faceList[n];
                faceList[n] = value;
            }
              
            Vector3 [] birdsPositions = new Vector3[0];
            Vector3 pos = camView.transform.position;



            // Each stage places a V behind the leader, 3, 5 or 7 birds, raises the view camera,
            // widens the touch camera, and starts the slider at half its maximum.
            if (currentLevel == 1)
            {
                birdsPositions = new Vector3[] { new Vector3(0f, birdPosY, 0f), new Vector3(-2f, birdPosY, -2f), new Vector3(2f, birdPosY, -2f) };
                globalSpeed = 5f;
                zAdjust = 3f;

                camTouch.orthographicSize = 10f;
                pos.y = 40f;
                camView.transform.position = pos;

                birdSlider.maxValue = 20f;
                birdSlider.value = 10f;
            }
            else if (currentLevel == 2)
            {
                birdsPositions = new Vector3[] { new Vector3(0f, birdPosY, 0f), 
                                                 new Vector3(-1.5f, birdPosY, -2f), new Vector3(1.5f, birdPosY, -2f), 
                                                 new Vector3(-3f, birdPosY, -4f), new Vector3( 3f, birdPosY, -4f)};
                globalSpeed = 5f;
                zAdjust = 5.5f;

                camTouch.orthographicSize = 14f;
                pos.y = 50f;
                camView.transform.position = pos;

                birdSlider.maxValue = 30f;
                birdSlider.value = 15f;
            }
            else if (currentLevel == 3)
            {
                birdsPositions = new Vector3[] { new Vector3(0f, birdPosY, 0f), 
                                                 new Vector3(-1.5f, birdPosY, -2f), new Vector3(1.5f, birdPosY, -2f),
                                                 new Vector3(-3f, birdPosY, -4f), new Vector3(3f, birdPosY, -4f), 
                                                 new Vector3(-4.5f, birdPosY, -6f), new Vector3(4.5f, birdPosY, -6f) };
                globalSpeed = 8f;
                zAdjust = 8.5f;

                camTouch.orthographicSize = 20f;
                pos.y = 60f;
                camView.transform.position = pos;
                
                    birdSlider.maxValue = 30f;
                birdSlider.value = 15f;
            }
              
            //Companion intro
            aEnv.clip = vfs.Get<AudioClip> ("Instructions/companion_intro_albatross", true);
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_intro_albatross"));
            UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
            aEnv.Play ();
            // Birds and faces only appear once the intro clip has finished, plus 0.1 seconds.
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);

            // Slot i goes to birdList[i], so the leader always takes the front position.
            for (int i = 0; i < birdsPositions.Length; i++)
                birdList[i].Init(birdsPositions[i], i);


            // Any earlier SpawnFaces loop is stopped through its handle before a new one starts.
            if (spawnFacesRoutine != null)
                StopCoroutine(spawnFacesRoutine);
            spawnFacesRoutine = StartCoroutine(SpawnFaces());
            //Play!
            gameStatus = GAME_STATUS.PLAYING;
            // The instructions play while the stage already runs.
            aEnv.clip = vfs.Get<AudioClip>("Instructions/companion_instructions_albatross", true);
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_instructions_albatross"));
            UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
            aEnv.Play();
            // Points the hand hint at the leader's slot.
            ShowHandHint(birdsPositions[0]);
        }
        
 

    }

    /// <summary>
    /// Endless loop: shows faces one at a time in faceList order until stopped through
    /// spawnFacesRoutine.
    /// </summary>
    IEnumerator SpawnFaces()
    {
        //Spawn in different times
        while (true)
        {
            yield return new WaitForSeconds(randSec);
            faceList[currentfaceIndex].Show();

            // Integer Random.Range excludes the upper bound, so the next face waits 3, 4 or 5
            // seconds.
            randSec = Random.Range(3, 6);

            // Wraps to 0 after the last face, e.g. index 23 of 24 goes back to 0.
            if (currentfaceIndex < faceList.Count - 1)
                currentfaceIndex++;
            else
                currentfaceIndex = 0;
        }
    }

    /// <summary>
    /// Hides every pooled bird and face so each stage starts from an empty scene.
    /// </summary>
    private void DisablePooling()
    {
        foreach(ALB_bird alb in birdList)
            alb.gameObject.SetActive(false);
        foreach (ALB_Face face in faceList)
            face.gameObject.SetActive(false);
    }
    /// <summary>
    /// Looks for a preloaded clip by name and plays it on the effects source; an unmatched name is
    /// loaded through the VFS and played on the voices source instead.
    /// </summary>
    public void PlayOnce(string audio)
    {

        foreach (AudioClip au in audioList)
        {
            if (au.name == audio)
            {
                m_audioEffects.PlayOneShot(au);

                return;
            }
        }

        m_audioVoices.PlayOneShot(vfs.Get<AudioClip>(audio, true));
    }
    /// <summary>
    /// Both feedback sounds go through m_audioMusic as one-shots, so the looping music clip keeps
    /// playing.
    /// </summary>
    public void PlayCorrect()
    {
        m_audioMusic.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
    }
    public void PlayWrong()
    {
        m_audioMusic.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
    }

    //Not allowed to touch a bird out of order
    public void PlayWrongBirdTouch()
    {
        m_audioMusic.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        // The companion's wrong-pick message plays only when aEnv is idle, so it never cuts off
        // the intro or instructions.
        if(!aEnv.isPlaying)
        {
            aEnv.clip = vfs.Get<AudioClip>("Instructions/companion_wrong_pick_albatross", true);
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_wrong_pick_albatross"));
            UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
            aEnv.Play ();
        }
    }

    public void SetCorrectConcept(string card, string concept)
    {
    }

    public void SetWrongConcept(string card, string concept)
    {
    }

    //UIController OnClickEvents
    public void OnClickPlayButton()
    {
        // Starts the first stage.
        StartCoroutine(StartGame());
    }

    void ShowHandHint (Vector3 pos)
    {
        UIViewsController.instance.ShowHandHint (pos, pos, 2f, 25f, true, UIViewsController.HHMode.CLICK);
    }
    /// <summary>
    /// Passes null to HideHandHint.
    /// </summary>
    public void HideHandHint ()
    {
        UIViewsController.instance.HideHandHint (null);
    }


}
