/*
 * Runs a music road-runner challenge. Start sets up two VFS lookups, using asset bundle paths when
 * an ABManager exists and local AssetBundle folders otherwise. It then lays out roadSize road
 * chunks and has runNotes fill them with notes and obstacles. Chunks move toward negative z only
 * while gameStatus is playing. A chunk that falls far enough behind is handed to DestroyChunk,
 * which moves it to the front, plays a beat and refills it. A LastNote child ends the run as a
 * win, GameOver marks a loss, and StartGame then reloads the scene. RUN_Chunk reads status, speed
 * and sizes through the static instance set in Awake.
 */
using NorriRex;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge_MUS_VIS_1_Notes_Runner : Challenge
{
    /// <summary>
    /// Set in Awake and read by every RUN_Chunk each frame, so a second runner in the scene would
    /// replace the reference all chunks use.
    /// </summary>
    public static Challenge_MUS_VIS_1_Notes_Runner instance;

    [HideInInspector] public const string ID_CARD = "UAC_OTLN";
    public UIHandMove secondHandHint;
    public int score;
    /// <summary>
    /// GameOver upper-cases this and appends it to ID_CARD to build the card option id, so "c"
    /// becomes "C" and the id becomes ID_CARD + "C".
    /// </summary>
    public static string lastNote = "C";

    [HideInInspector] public enum GAME_STATUS { waiting = 0, playing = 1, win = 2, lose = 3 }
    public GAME_STATUS gameStatus;

    [Header("UI Settings")]
    public Button buttonPlayAgain;
    public Text scoreText;

    [Header("- Speed and sizes")]
    public float lerpSpeedColor = 1f;
    public float sideStepSize = 1f;
    /// <summary>
    /// Update raises this by one unit per second while playing, as long as it is below 20; from 14
    /// that takes about six seconds and may overshoot 20 by one frame's delta.
    /// </summary>
    public float speed = 14f;
    /// <summary>
    /// Spacing between chunk origins; RUN_Chunk also recycles a chunk once it is past minus twice
    /// this value, which is -40 with the default.
    /// </summary>
    public float chunkSizeZ = 20f;
    [HideInInspector] public Vector3 moveVector = new Vector3(0f, 0f, -1f);

    [Header("Game Settings")]
    [Header("- Effects and Colors")]
    public Color[] chunkColors;
    /// <summary>
    /// bColor starts at 1 and indexes this array, so the border cycle needs at least two colours.
    /// </summary>
    public Color[] borderColors;
    public MeshRenderer[] bordersMeshes;
    private Color bordersLerpedColor = Color.white;
    public Transform transformMusicFX;

    [HideInInspector] public bool useSongSpeed;
    public const int roadSize = 10;

    /// <summary>
    /// Frontmost chunk; DestroyChunk places each recycled chunk one chunkSizeZ beyond it.
    /// </summary>
    private GameObject lastChunk;
    private ParticleSystem particleMusicFX;

    [HideInInspector] public RUN_Notes runNotes;
    [HideInInspector] public RUN_Obstacles runObstacles;
    private AudioSource audioSource;
    public int firstNoteAtPosition;

    private AudioClip beatKick;
    private AudioClip beatClap;
    public VFS vfs;
    public VFS soundsVfs;

    /// <summary>
    /// Even counts play the kick and odd counts play the clap, so the beats alternate once per
    /// recycled chunk.
    /// </summary>
    private int beatCounter = 0;
    /// <summary>
    /// aColor and bColor index borderColors; tColor is the blend weight between them, and
    /// addingColor says whether that weight is rising or falling.
    /// </summary>
    private int bColor = 1;
    private int aColor;
    private float tColor;
    private bool addingColor = true;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        complexity = TypeComplexity.Moderate;
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        vfs = new VFS();
        soundsVfs = new VFS();

        ABManager abm = ABManager.GetInstance();
        if (abm != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/");
            soundsVfs.AddLocation("/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Letters Yellow 3D/");
            vfs.AddLocation("AssetBundle/Challenges/MUS_VIS_1_Notes_Runner/");
            vfs.AddLocation("AssetBundle/Challenges/MUS_VIS_1_Notes_Runner/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/MUS_VIS_1_Notes_Runner/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MUS_VIS_1_Notes_Runner/Sounds/");
        }

        buttonPlayAgain.gameObject.SetActive(false);
        score = 0;
        useSongSpeed = false;
        gameStatus = GAME_STATUS.waiting;

        audioSource = GetComponent<AudioSource>();

        runObstacles = GetComponent<RUN_Obstacles>();
        runNotes = GetComponent<RUN_Notes>();

        // Init must run before the setup loop calls PutANoteAndObstacle.
        runNotes.Init();

        GameObject prefabChunk = vfs.Get<GameObject>("prefabs/music_road_chunk", true);

        companion = Instantiate(vfs.Get<GameObject>("prefabs/companion_runner", true),
                                 Vector3.zero, Quaternion.identity);

        GameObject sceneAssets = Instantiate(vfs.Get<GameObject>("prefabs/scene_assets", true));
        // Picks the child named fx_music; if there is none, the inspector value of
        // transformMusicFX is kept.
        foreach (Transform a in sceneAssets.transform)
        {
            if (a.name == "fx_music")
                transformMusicFX = a;
        }

        beatKick = soundsVfs.Get<AudioClip>("kick", true);
        beatClap = soundsVfs.Get<AudioClip>("clap", true);

        // With defaults, chunks sit at z = 0, 20, and so on up to 180, and lastChunk ends at z =
        // 180. Only chunks with index 2 and up get a note and obstacle, so the first two are left
        // empty.
        for (int i = 0; i < roadSize; i++)
        {
            GameObject p = Instantiate(prefabChunk);
            p.transform.position = new Vector3(0f, -0.5f, i * chunkSizeZ);
            lastChunk = p;
            p.GetComponentInChildren<MeshRenderer>().material.color = chunkColors[i % 2];

            if (i > 1)
            {
                runNotes.PutANoteAndObstacle(p.transform);
            }
        }

        companion.AddComponent<RUN_Companion>().Init();

        // The music particles follow the companion one unit up and stay stopped until StartGameCR
        // sets the game playing.
        transformMusicFX.SetParent(companion.transform);
        transformMusicFX.localPosition = new Vector3(0f, 1f, 0f);
        particleMusicFX = transformMusicFX.GetComponent<ParticleSystem>();
        particleMusicFX.Stop();

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(new Level[1] { new Level(1, 1)}, 0, false);

        // Status is still waiting here, so this starts the intro coroutine rather than reloading
        // the scene.
        StartGame();
    }

    private void Update()
    {
        BorderColorHandler();
        scoreText.text = score.ToString();

        if (gameStatus == GAME_STATUS.playing && speed < 20)
        {
            speed += Time.deltaTime;
        }
    }


    public void StartGame()
    {
        buttonPlayAgain.gameObject.SetActive(false);
        UIViewsController.instance.companionMsg.HideMessageNow();

        // After a loss, the whole scene is reloaded instead of resetting state; from waiting or
        // win, the intro runs again.
        if (gameStatus == GAME_STATUS.lose)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            StartCoroutine("StartGameCR");
        }
    }

    private IEnumerator StartGameCR()
    {
        // Chunks stay still during the intro, because play begins only after both instruction
        // clips. The first clip is followed by a 1.5 second pause and the second by a 0.5 second
        // pause.
        yield return new WaitForSeconds(0.5f);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_intro_play_musicals_notes"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_intro_play_musicals_notes", true);
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length + 1.5f);

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_play_avoid_red_obstacle"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_play_avoid_red_obstacle", true);
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);

        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length + 0.5f);
        gameStatus = GAME_STATUS.playing;
        particleMusicFX.Play();
    }

    public void DestroyChunk(RUN_Chunk moveElement)
    {
        // For example, if lastChunk is at z = 180, the recycled chunk moves to z = 200 and becomes
        // the new lastChunk.
        Vector3 v = lastChunk.transform.position;
        v.z += chunkSizeZ;
        lastChunk = moveElement.gameObject;
        lastChunk.transform.position = v;

        if (beatCounter % 2 == 0)
        {
            aEnv.PlayOneShot(beatKick, 0.5f);
        }
        else
        {
            aEnv.PlayOneShot(beatClap, 0.5f);
        }
        beatCounter++;

        // Every child except MusicalRoadChunk is hidden. A LastNote child triggers GameWin only
        // when its chunk is recycled, after it has passed behind the player, and the chunk is
        // still refilled afterwards.
        foreach (Transform a in lastChunk.transform)
        {
            if (a.name != "MusicalRoadChunk")
            {
                a.gameObject.SetActive(false);
                if (a.CompareTag("LastNote"))
                {
                    GameWin();
                }
            }
        }
        runNotes.PutANoteAndObstacle(lastChunk.transform);
    }


    public void GameOver()
    {
        string noteName = lastNote.ToUpper();
        ChallengeController.instance.SetOptionInCard(noteName, false, ID_CARD + noteName);
        gameStatus = GAME_STATUS.lose;
        // The wrong-answer sound is always loaded with "EN", whatever the current language.
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        buttonPlayAgain.gameObject.SetActive(true);
    }


    public void GameWin()
    {
        // Leaving the playing state stops chunk movement and the speed ramp in Update.
        gameStatus = GAME_STATUS.win;
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_great_completed_melody"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_great_completed_melody", true);
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
        aEnv.Play();
        StartCoroutine(LauchCongratsView());
    }


    IEnumerator LauchCongratsView()
    {
        // Sequence: fill the level bar and set finishChallenge, wait five seconds, hide the UI,
        // show the completed view, wait timeShowLevelCompleted, then finish.
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        ChallengeController.instance.finishChallenge = true;
        yield return new WaitForSeconds(5.0f);

        ChallengeController.instance.HideUICanvas();

        SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), 1);
    }


    /// <summary>
    /// tColor rises from 0 to 1 at lerpSpeedColor per second, then falls back to 0. When a turn
    /// ends, the index the blend is not currently at moves one step ahead, wrapping to 0. With
    /// three colours the border fades 0 to 1, then 1 to 2, then 2 to 0, and the turn points match,
    /// so there is no jump. Color.Lerp clamps t, so overshooting past 0 or 1 has no visible effect.
    /// </summary>
    private void BorderColorHandler()
    {
        if (addingColor)
        {
            if (tColor < 1)
            {
                tColor += Time.deltaTime * lerpSpeedColor;
            }
            else
            {
                if (bColor < borderColors.Length - 1)
                {
                    aColor = bColor + 1;
                }
                else
                {
                    aColor = 0;
                }
                addingColor = false;
            }
        }
        else
        {
            if (tColor > 0)
            {
                tColor -= Time.deltaTime * lerpSpeedColor;
            }
            else
            {
                if (aColor < borderColors.Length - 1)
                {
                    bColor = aColor + 1;
                }
                else
                {
                    bColor = 0;
                }
                addingColor = true;
            }
        }

        Color firstColor = borderColors[aColor];
        Color secondColor = borderColors[bColor];
        bordersLerpedColor = Color.Lerp(firstColor, secondColor, tColor);

        foreach (MeshRenderer r in bordersMeshes)
        {
            r.material.color = bordersLerpedColor;
        }
    }
}
