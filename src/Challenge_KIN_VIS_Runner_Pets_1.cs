/*
 * Runs an endless three-lane runner in which a pet collects coins and dodges obstacles on a
 * recycled strip of road tiles. Start loads assets through two VFS instances and sizes the UI from
 * the canvas width. It then builds a pool of 40 road tiles and begins the countdown coroutine.
 * ClearGame followed by StartGame resets and restarts a run, both at first launch and through
 * PlayAgain. While gameStatus is Playing, Update raises speed and distance. Public methods such as
 * NewRoad, AddCoin, ActivatePower and PickObstacle are left for other components, and the coin
 * script reads state through the static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talteto;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Challenge_KIN_VIS_Runner_Pets_1 : Challenge
{
    /// <summary>
    /// Set in Awake so components created later in Start, such as coins, can read it from their own
    /// Awake.
    /// </summary>
    public static Challenge_KIN_VIS_Runner_Pets_1 instance;

    [Header("====GAME===")] 
    public challenges slug;
    /// <summary>
    /// Filled from slug in Start; an empty value falls back to the Pets_1 variant, and the switch
    /// statements compare against these exact strings.
    /// </summary>
    public string activitySlug;
    
    public RectTransform uiRectBtnPlayAgain;
    public Text uiTextCountdown,uiTextPlayAgain;

    private GameObject powerUpSphere;
    public Color32 nightShade,nightSky;
    public Transform uiHandA,uiHandB;
    
    //Variables
    private int totalCoins;
    /// <summary>
    /// Read by Update to show or hide the power-up sphere, and by coins to decide whether to fly
    /// toward the player.
    /// </summary>
    public bool powerUpActive;
    private int totalDistance;
    /// <summary>
    /// Whole-second Time.time threshold after which the next distance metre is counted.
    /// </summary>
    private int distanceTimer;
    public GameObject player;
    private GameObject prefabPowerUp;
    /// <summary>
    /// Whole-second Time.time threshold after which the next power-up may spawn.
    /// </summary>
    private int powerUpTimer;
    public LayerMask layerMaskRoad;
    public MeshRenderer background;
    public CanvasGroup m_canvasGroup;
    [Header("====Camera Settings===")] 
    public Transform cameraTransform;

    public bool lookAt;
    public Vector3 lookAtOffset,cameraOffset;
    private GradientSkyCamera gradientSkyCamera;
    
    // UI
    [Header("====UI===")]
    public RectTransform scoreContainer;
    public RectTransform[] scoreIcons, scoreTexts;
    public Text uiTextCoins,uiTextDistance;
    

    //Track
    private float zLastRoadPos;
    private GameObject coinPrefab;
    public float[] xPositions;
    public gamestatus gameStatus;

    private VFS vfs;
    private VFS soundsVfs;
    private float blockSize;
    private SoundsHandler m_soundsHandler;
    private AudioClip runningSounds;
    

    //Settings
    [Header("====Settings===")]
    public float gameSpeed = 1;
    public float cameraSmoothSpeed = 0.125f;
    /// <summary>
    /// Length of one road tile along z; it spaces the initial tiles and is the step by which
    /// zLastRoadPos advances.
    /// </summary>
    private int roadSize = 3;
    
    /// <summary>
    /// Fixed pool filled in Start; NewRoad reuses inactive tiles from it instead of instantiating
    /// new ones.
    /// </summary>
    private List<KIN_VIS_Runner_Road> roadsPool = new List<KIN_VIS_Runner_Road>();
    public List<ObstacleRunner> obstacles = new List<ObstacleRunner>();
    /// <summary>
    /// Number of coin-free tiles before the next coin run starts; rerolled after each run.
    /// </summary>
    private int minGapRoads = 10;

    /// <summary>
    /// Pitch of the coin pickup sound, raised by AddCoin and reset by RestoreCoinCombo.
    /// </summary>
    private float sfxCoinPitch = 1;

    
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;
        activitySlug =slug.ToString();
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, lookups go through bundle paths with language
        // folders listed before shared ones; otherwise local AssetBundle folders for this
        // challenge are used.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Realistic/");
            vfs.AddLocation("AssetBundle/Realistic/cat_realistic/Assets/");
            vfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Runner_Pets_1/");
            vfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Runner_Pets_1/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Runner_Pets_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Runner_Pets_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Runner_Pets_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();


        if (activitySlug == "")
        {
            activitySlug = "KIN_VIS_Runner_Pets_1"; 
        }

        // Lane x positions for left, centre and right; coins, obstacles and GetEmptySpace all pick
        // from these three values.
        xPositions = new float[] {-0.8f, 0.0f, 0.8f};

        GameObject prefabPlayer = null;
        string controllerPlayer = "";
        // Each variant picks its own player model, animator controller and power-up prefab; Pets_2
        // also switches to night lighting and a flat camera colour in place of the gradient sky.
        switch (activitySlug)
        {
            case "KIN_VIS_Runner_Pets_1":
                UNAME_AC = "UAC_RUNP";
                prefabPlayer = vfs.Get<GameObject>("dog_labrador");
                controllerPlayer = "dogController";
                this.prefabPowerUp= vfs.Get<GameObject>("prefabs/Powerup_dog");
                background.material.mainTexture =vfs.Get<Texture>("textures/bg");
                break;
            case "KIN_VIS_Runner_Pets_2":
                UNAME_AC = "UAC_RUNG";
                prefabPlayer = vfs.Get<GameObject>("cat_tabby_orange");
                controllerPlayer = "catController";
                this.prefabPowerUp= vfs.Get<GameObject>("prefabs/Powerup_cat");
                RenderSettings.ambientLight = nightShade;
                RenderSettings.fogColor = nightSky;
                background.material.color = Color.blue;
                background.material.mainTexture =vfs.Get<Texture>("textures/bg");
                cameraTransform.GetComponent<GradientSkyCamera>().enabled = false;
                cameraTransform.GetComponent<Camera>().backgroundColor = nightSky;
                break;
        }

        runningSounds = soundsVfs.Get<AudioClip>("running");
        // Init UI Elements sizes and postions
        blockSize = widthCanvas / 6;

        uiTextCountdown.fontSize = Mathf.RoundToInt(blockSize);
        uiTextPlayAgain.fontSize = Mathf.RoundToInt(blockSize/4);
        uiRectBtnPlayAgain.sizeDelta = new Vector2(blockSize * 2, blockSize);
       
        // Offset of blockSize/6 subtracted on both axes, giving (-30, -30) when blockSize is 180.
        scoreContainer.anchoredPosition = new Vector2( blockSize / 6, blockSize / 6)*-1;

        float sizeScores = blockSize/4f;
        scoreContainer.GetComponent<HorizontalLayoutGroup>().padding = new RectOffset(Mathf.RoundToInt(sizeScores/2f), 0, 0, 0);
        foreach (RectTransform scoreIcon in scoreIcons)
        {
            scoreIcon.sizeDelta = new Vector2(sizeScores, sizeScores);
        }

        foreach (RectTransform scoreText in scoreTexts)
        {
            scoreText.anchoredPosition = new Vector2(sizeScores+5, 0);
            scoreText.sizeDelta = new Vector2(sizeScores * 1.5f, sizeScores);
            scoreText.GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 5);
        }

        player = Instantiate(prefabPlayer);
        player.GetComponent<Animator>().runtimeAnimatorController = vfs.Get<RuntimeAnimatorController>(controllerPlayer);
        player.AddComponent<KIN_VIS_Runner_Player>();
        // A kinematic rigidbody lets the script move the player directly while Unity still reports
        // trigger contacts.
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.transform.position = new Vector3(0, 0.1f, 3);
        player.name = "player";

        // Parented to the player so it follows every move; Update toggles it with powerUpActive.
        powerUpSphere = Instantiate((vfs.Get<GameObject>("prefabs/PowerUpSphere")));
        powerUpSphere.transform.SetParent(player.transform);
        powerUpSphere.transform.localPosition = new Vector3(0, 0.45f, -0.5f);
        powerUpSphere.transform.localScale = Vector3.one;
        LeanTween.rotateLocal(powerUpSphere, Vector3.one * 180, 1).setLoopClamp();
        
        m_soundsHandler = player.GetComponent<SoundsHandler>();

        // The optional second argument is the speed gameSpeed must exceed before PickObstacle may
        // choose that obstacle; rock and fence use 0.
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/rock_1")));
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/bike"),13));
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/bin"),10));
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/fence")));
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/logs"),11));
        obstacles.Add(new ObstacleRunner(vfs.Get<GameObject>("prefabs/obstacles/fence-broken"),12));
    
        coinPrefab = vfs.Get<GameObject>("prefabs/Coin");
        
        background.transform.position = new Vector3(-2, background.transform.position.y, background.transform.position.z);
        LeanTween.moveX(background.gameObject, 2, 10).setLoopPingPong();
        
        // 40 tiles of length 3 cover z from 0 to 117, and only tiles 21 to 39 get coins or
        // obstacles, so the start of the track stays clear.
        int roadIterations = 40;
        GameObject world = new GameObject("world");
        for (int i = 0; i < roadIterations; i++)
        {
            GameObject newRoad = Instantiate((vfs.Get<GameObject>("prefabs/Road")), world.transform);
            newRoad.transform.position = new Vector3(0, 0.0f, i * roadSize);
            KIN_VIS_Runner_Road newRoadscript = newRoad.GetComponent<KIN_VIS_Runner_Road>();
            
            newRoadscript.CreateRoad();
            newRoadscript.CreateCoins(coinPrefab);

            if (i > roadIterations / 2)
            {
                if (ShouldSpawnCoins())
                {
                    newRoadscript.ShowCoins(xPosCoin);
                }

                if (ShouldSpawnObstacles())
                {
                    newRoadscript.AddObstacles(GetEmptySpace(xPosCoin));
                }            
            }

            
            roadsPool.Add(newRoadscript);
        }

        // The next recycled tile is placed here, at z 120 after the initial build.
        zLastRoadPos = roadIterations * roadSize;

        PlayBGM();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Resets speed, scores, timers and tiles before the first countdown, exactly as a replay
        // does.
        ClearGame();
        StartCoroutine(StartGame());
    }
    

    /// <summary>
    /// Puts the run back into Init with the variant's start speed (10 or 15), hides the play-again
    /// panel and zeroes distance and coins.
    /// </summary>
    private void ClearGame()
    {
        gameStatus = gamestatus.Init;
        switch (activitySlug)
        {
            case "KIN_VIS_Runner_Pets_1":
                gameSpeed = 10;
                break;
            case "KIN_VIS_Runner_Pets_2":
                gameSpeed = 15;
                break;
        }
        uiTextCountdown.text = "";
        m_canvasGroup.interactable = false;
        m_canvasGroup.alpha = 0;

        foreach (KIN_VIS_Runner_Road road in roadsPool)
        {
            road.Clear();
        }

        totalDistance = 0;
        totalCoins = 0;
        distanceTimer = 0;
        // The first power-up cannot spawn until about 30 seconds after a reset.
        powerUpTimer = Mathf.RoundToInt(Time.time + 30);
    }

    /// <summary>
    /// Waits startDelay, then marks the finish option unless the challenge is already finished. It
    /// then shows the companion message and waits the duration that call returns. Next it runs a
    /// 3-2-1 countdown, switches to Playing, and shows a drag hint for 4 seconds.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        yield return new WaitForSeconds(startDelay);

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.SetOptionInCard(FINISH_OPTION.ToLower(),true,UNAME_AC);
            ChallengeController.instance.ShowUICanvas();
        }
        float delay = UIViewsController.instance.companionMsg.ShowMessageByID("companion_control_player_dodge_obstacles", soundsVfs);
        yield return new WaitForSeconds(delay);
        
        Color[]  colors  = new []{ Color.green, Color.yellow, Color.red };
        for (int i = 3; i > 0; i--)
        {
            // Each step plays the clip named by its digit; colors[i-1] makes 3 red, 2 yellow and 1
            // green.
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(i+""));
            uiTextCountdown.color = colors[i-1];
            uiTextCountdown.text = i.ToString();
            uiTextCountdown.transform.localScale = Vector3.zero;
            LeanTween.scale(uiTextCountdown.gameObject, Vector3.one, 0.5f).setEaseOutBounce();
            yield return new WaitForSeconds(1);
        }
        uiTextCountdown.text = "";
        gameStatus = gamestatus.Playing;

        GameObject handHintObj =UIViewsController.instance.ShowHandHint(uiHandA, uiHandB, loop: true, handHintMode: UIViewsController.HHMode.DRAG);    
        yield return new WaitForSeconds(4);
        UIViewsController.instance.HideHandHint(handHintObj);
    }
    
    /// <summary>
    /// Clears the finish option in the card before resetting, so the option is marked again by
    /// AddCoin or StartGame.
    /// </summary>
    public void PlayAgain()
    {
        ChallengeController.instance.SetOptionInCard(FINISH_OPTION.ToLower(), false,UNAME_AC);
        ClearGame();
        StartCoroutine(StartGame());
    }
    
    /// <summary>
    /// Hides the companion and UI, flags the challenge finished, and shows the level-completed view
    /// for Challenge.timeShowLevelCompleted seconds before finishing.
    /// </summary>
    IEnumerator EndGame()
    {
        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.finishChallenge = true;
        ChallengeController.instance.HideUICanvas();
        
        SetCameraElements3DInLevelCompleted(0, GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        
        FinishLevelCompleted(GetComponent<Canvas>(), 0);
    }

    void Update()
    {
        if (gameStatus == gamestatus.Playing)
        {
            
            // Speed grows by 0.1 per second, so Pets_1 goes from 10 to 13 after 30 seconds of
            // play.
            gameSpeed += 0.1f * Time.deltaTime;
            
            if (distanceTimer < Time.time)
            {
                totalDistance++;
                // Rounding Time.time + 0.5 lands on the next whole second, for example 10.2 gives
                // 11, so distance rises by about one metre per second.
                distanceTimer = Mathf.RoundToInt(Time.time + 0.5f);
            }
        }
        // The labels refresh in every state, so values zeroed by ClearGame show before play
        // starts.
        uiTextDistance.text = totalDistance.ToString() + "m";

        uiTextCoins.text = totalCoins.ToString();
        // The width grows with the text length: with blockSize 180 and texts "12m" and "5", 4
        // characters give 180 * (1.6 + 4/60) = 300, and the height is 90.
        scoreContainer.sizeDelta = new Vector2(blockSize * (1.6f + (uiTextDistance.text.Length+uiTextCoins.text.Length) / (blockSize/3)), blockSize / 2f);

        powerUpSphere.SetActive(powerUpActive);
    }

    /// <summary>
    /// Hides oldRoad, then refills every tile in the pool whose instance is inactive. Each one is
    /// moved to zLastRoadPos, advances it by roadSize, gets coins or a power-up and maybe an
    /// obstacle, and is activated.
    /// </summary>
    public void NewRoad(KIN_VIS_Runner_Road oldRoad)
    {
        oldRoad.HideRoad();

        foreach (KIN_VIS_Runner_Road road in roadsPool)
        {
            if (road.instance.activeInHierarchy) continue;

            road.instance.transform.position= new Vector3(0,0,zLastRoadPos);
            zLastRoadPos += roadSize;
            road.CreateRoad();
            if (ShouldSpawnCoins())
            {
                road.ShowCoins(xPosCoin);
            }
            else if (ShouldSpawnPowerUp())
            {
                road.ShowPowerUp(prefabPowerUp);
            }

            if (ShouldSpawnObstacles())
            {
                road.AddObstacles(GetEmptySpace(xPosCoin));
            }
            road.instance.SetActive(true);
        }
    }
    
    private int currentGap;
    private int coinsPerSegment;
    private int coinCount;

    /// <summary>
    /// Cycles between gaps and runs. Starting with minGapRoads 10, the first 10 calls return false
    /// and reroll coinsPerSegment between 3 and 8. The next coinsPerSegment calls return true. One
    /// more call then picks a new gap of 3 to 9, a new lane, resets both counters and returns
    /// false.
    /// </summary>
    bool ShouldSpawnCoins()
    {
        //Create a gap between roads
        if (currentGap < minGapRoads)
        {
            coinsPerSegment = Random.Range(3, minGapRoads - 1);
            currentGap++;
            return false;
        }
        if (coinCount < coinsPerSegment)
        {
            coinCount++;
            return true;
        }
        else
        {
            minGapRoads = Random.Range(3, 10);
            // Lane of the next coin run; before the first reset xPosCoin is 0, so the first run
            // uses the centre lane.
            xPosCoin = xPositions[Random.Range(0, xPositions.Length)];

            coinCount = 0;
            currentGap = 0;
        }
            return false;
    }
    
    /// <summary>
    /// Lane shared by the current coin run and, through GetEmptySpace, by the obstacles placed away
    /// from it.
    /// </summary>
    private float xPosCoin;

    public void RestoreCoinCombo()
    {
        sfxCoinPitch = 1;
    }
    
    /// <summary>
    /// Each coin marks the finish option as a success, adds a 9 percent chance of an extra
    /// character sound, and raises the pickup pitch.
    /// </summary>
    public void AddCoin()
    {
        ChallengeController.instance.SetOptionInCardOnlySuccess(FINISH_OPTION.ToLower(),UNAME_AC);
        if(Random.Range(0, 100) > 90)
            aEnv.PlayOneShot(m_soundsHandler.GetRandomSound());

        totalCoins++;
        sfxCoinPitch += 0.01f;
        // At 0.01 per coin, 200 uninterrupted coins take the pitch from 1 to the cap of 3.
        if (sfxCoinPitch > 3)
        {
            sfxCoinPitch = 3;
        }

        sounds[0].pitch = sfxCoinPitch;
        
        sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>("coin_pickup_sound"));
    }

    bool ShouldSpawnObstacles()
    {
        // Random.Range with int bounds returns 0 to 99, so only 91 to 99 pass, a 9 percent chance
        // per tile.
        if (Random.Range(0, 100) > 90)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shuffles the lanes with random sort keys and returns the first one that differs from notIn;
    /// for example notIn 0.8 yields -0.8 or 0.0. It returns 0 only if no lane differs.
    /// </summary>
    float GetEmptySpace(float notIn)
    {
        System.Random rnd = new System.Random();
        foreach (float x in xPositions.OrderBy(x => rnd.Next()).ToArray())
        {
            if (x != notIn)
                return x;
        }

        return 0;
    }

    /// <summary>
    /// Chooses uniformly among obstacles whose minimum speed is strictly below gameSpeed. With
    /// Pets_1 at speed 10, logs (11) join after about 10 seconds, fence-broken after 20 and the
    /// bike after 30; Pets_2 starts at 15 with all six.
    /// </summary>
    public ObstacleRunner PickObstacle()
    {
        List<ObstacleRunner> options = new List<ObstacleRunner>();
        foreach (var ob in obstacles)
        {
            if (ob.minSpeedToSpawn < gameSpeed)
            {
                options.Add(ob);
            }
        }

        return options[Random.Range(0, options.Count)];
    }

    /// <summary>
    /// Returns true at most once per 60 seconds, pushing the timer forward each time it fires.
    /// </summary>
    bool ShouldSpawnPowerUp()
    {
        if (powerUpTimer < Time.time)
        {
            powerUpTimer = Mathf.RoundToInt(Time.time + 60);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Switches to power-up music and flags the power as active; DeactivatePower restores the
    /// normal music and clears the flag 15 seconds later.
    /// </summary>
    public void ActivatePower()
    {
        aEnv.PlayOneShot(m_soundsHandler.GetRandomSound());
        PlayBGMPowerUp();
        powerUpActive = true;
        StartCoroutine(DeactivatePower());
    }

    IEnumerator DeactivatePower()
    {
        yield return new WaitForSeconds(15);
        
        PlayBGM();
        powerUpActive = false;
        
    }

    /// <summary>
    /// Returns early only while the running clip is already playing, so repeated calls do not
    /// restart the loop.
    /// </summary>
    public void PlayRunningSound()
    {
        
        if (sounds[1].isPlaying)
        {
            if (sounds[1].clip == runningSounds) return;
        }
        
        sounds[1].clip = runningSounds;
        sounds[1].loop = true;
        sounds[1].Play();
    }

    /// <summary>
    /// Stops the running loop so the jump clip plays alone; a later PlayRunningSound sees the
    /// source idle and restarts the loop.
    /// </summary>
    public void PlayJumpSound()
    {
        sounds[1].Stop();
        var ss = soundsVfs.Get<AudioClip>("jumping");
        sounds[1].PlayOneShot(ss);
    }

    public void PlayMoveSound()
    {
        sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("moving"));
    }

    /// <summary>
    /// StopAllCoroutines halts every coroutine on this component, including the countdown and a
    /// pending DeactivatePower, before the impact sound and shake.
    /// </summary>
    public void PlayCrashSound()
    {
        StopAllCoroutines();
        sounds[1].Stop();
        sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("impact"));
        StartCoroutine(ShakeCamera());
    }

    /// <summary>
    /// sounds[2] carries the looping background music: a cartoon track for Pets_1 and crickets for
    /// the night variant.
    /// </summary>
    void PlayBGM()
    {
        var backgroundToSound = activitySlug== "KIN_VIS_Runner_Pets_1"? "Background_Game_Cartoon":"Background_Crickets";
        sounds[2].clip =
            Resources.Load<AudioClip>("Sounds/Background/" + backgroundToSound);
        sounds[2].loop = true;
        sounds[2].Play();
    }
    void PlayBGMPowerUp()
    {
        sounds[2].clip =
            Resources.Load<AudioClip>("Sounds/Background/POL-magical-sun-short");
        sounds[2].loop = true;
        sounds[2].Play();
    }

    /// <summary>
    /// Jitters the camera by up to 0.1 on x and y for 20 steps of 0.01 seconds, then fades in the
    /// play-again panel over 1 second and enables it after 0.5 seconds.
    /// </summary>
    IEnumerator ShakeCamera()
    {
        var camPos = cameraTransform.position;
        float shakeAmount = 0.1f;

        for (int i = 0; i < 20; i++)
        {
            cameraTransform.position = camPos + new Vector3(Random.Range(-shakeAmount,shakeAmount),Random.Range(-shakeAmount,shakeAmount),0);

            yield return new WaitForSeconds(.01f);
        }
        
        LeanTween.alphaCanvas(m_canvasGroup, 1, 1);
        yield return new WaitForSeconds(0.5f);
        m_canvasGroup.interactable = true;
    }

    /// <summary>
    /// Used by coins under a power-up; anything closer than 12 units counts as near.
    /// </summary>
    public bool IsNearPlayer(Transform target)
    {
        if (Vector3.Distance(player.transform.position,target.transform.position) < 12)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The member names match the activitySlug strings, since Start fills activitySlug with
    /// slug.ToString().
    /// </summary>
    [Serializable]
    public enum challenges : int
    {
        KIN_VIS_Runner_Pets_1,
        KIN_VIS_Runner_Pets_2,
    }

    /// <summary>
    /// Update only acts in Playing; within this class only Init and Playing are assigned.
    /// </summary>
    [Serializable]
    public enum gamestatus : int
    {
        Init,
        Playing,
        Pause,
        GameOver,
        Waiting,
    }
    /// <summary>
    /// Per-variant card identifier set in Start and passed with FINISH_OPTION to every
    /// SetOptionInCard call.
    /// </summary>
    private string UNAME_AC = "";
    private string FINISH_OPTION  ="FINISH_OPTION";
}

/// <summary>
/// Pairs an obstacle prefab with the speed gameSpeed must exceed before PickObstacle may choose it;
/// the default of 0 makes an obstacle available from the start.
/// </summary>
public class ObstacleRunner
{
    public GameObject go;
    public float minSpeedToSpawn;

    public ObstacleRunner(GameObject g, float speedReq = 0)
    {
        go = g;
        minSpeedToSpawn = speedReq;
    }
}
