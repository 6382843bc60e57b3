/*
 * Runs an endless spiral runner in which letters are collected from road chunks laid along a
 * descending helix. Start sets up asset lookup paths, fills the chunk and letter pools, spawns the
 * companion and calls NewGame, which builds the first fifteen roads; the StartGame coroutine then
 * plays intro audio and a countdown before switching to Playing. While Playing, Update raises
 * music pitch and rotateSpeed, and MakeRoad appends chunks, sometimes with holes, places letters
 * in alphabet order and later at random, and hides the oldest chunk past the in-game limit.
 * SetLetter, AddLetter and AddScore record collected letters and end the round once enough are
 * counted, while GameOver sets lostBefore so the next StartGame resets the board.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



public class Challenge_LIN_VIS_1_Alphabet_Spiral : Challenge {

    [Header ("CHALLENGE")]
    public Color[] colors;



    /// <summary>
    /// Read by SPI_Clouds to choose whether its movement runs from FixedUpdate or Update.
    /// </summary>
    public bool useFixedUpdate = false;

    /// <summary>
    /// Set in Awake; SPI_Chunk and SPI_Clouds reach this challenge only through this static field.
    /// </summary>
    public static Challenge_LIN_VIS_1_Alphabet_Spiral instance;
    [HideInInspector]
    public const string ID_CARD = "UAC_SPI";

    public enum GAME_STATUS {
        Loading,
        Playing,
        Pause,
        GameOver
    }

    /// <summary>
    /// Only Playing lets Update change speed and pitch, and SPI_Chunk randomizes obstacles only
    /// while the status is Playing.
    /// </summary>
    public GAME_STATUS gameStatus = GAME_STATUS.Loading;

    //AUDIO 

    [Header ("Game Settings")]
    public AudioClip startSound;

    /// <summary>
    /// Used as Random.Range(0, 100) &lt;= letterSpawnPercent, so 50 lets 51 of the 100 possible
    /// values through, a 51% chance per road.
    /// </summary>
    [Header ("Letter Settings")]
    [Range (1, 100)]
    public int letterSpawnPercent = 50;

    // COMPANION SETTINGS

    [Header ("Companion Basic Settings")]
    public Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// Each road is placed this much lower than the previous one and turned spiralAngle degrees
    /// further around Y.
    /// </summary>
    private float spiralHeight = 1.085f;
    private float spiralAngle = 75.6f;
    public ParticleSystem particleEffectLetter;

    [Header ("Companion Jump Settings")]
    public float jumpForce = 7.0f;
    public float gravityMultiplier = 3.0f;

    [Header ("Companion Speed Settings")]
    [Range (0.01f, 5f)]
    public float rotateSpeed = 1.0f;
    [Range (0.01f, 0.1f)]
    public float addThisSpeed = 0.01f;
    /// <summary>
    /// Length of the cycle used by Update to add addThisSpeed once per cycle.
    /// </summary>
    public float everyThisSeconds = 2f;

    /// <summary>
    /// Selects which child of the companion's "boards" object stays active (1 is the first); at 0
    /// no child matches and all are hidden.
    /// </summary>
    [Range (1, 3)]
    public int boardType = 0;
    /// <summary>
    /// Latch that keeps Update from adding speed on every frame of the same cycle window.
    /// </summary>
    bool addSpeed = false;

    // CAME SETTINGS
    [Header ("Cam Settings (Requires restart)")]
    public SPI_Camera spiCamera;
    public Vector3 offsetPosition;
    public Vector3 offsetRotation;

    [Header ("UI Settings")]
    public Text scoreText;

    [Header ("BUTTONS")]
    public GameObject buttonContinue;
    public GameObject buttonPlay;








    /// <summary>
    /// Every pooled chunk, created once in CreatePooling; a chunk counts as free while its
    /// GameObject is inactive.
    /// </summary>
    List<SPI_Chunk> listOfChunksPooled = new List<SPI_Chunk> ();
    /// <summary>
    /// Chunks in the order they were placed; ingameIndex points at the oldest one not yet hidden.
    /// </summary>
    List<SPI_Chunk> listOfChunksIngame = new List<SPI_Chunk> ();

    List<GameObject> listOfChars = new List<GameObject> ();

    /// <summary>
    /// Holes come every createHoleMinRoads + 1 to createHoleMinRoads * 2 roads; see
    /// SetRandomHoleSeed and MakeRoad.
    /// </summary>
    int createHoleMinRoads = 6;
    int maxChunksInGame = 30;
    /// <summary>
    /// Must be at least maxChunksInGame so GetChunk can find a free chunk; Awake enforces this.
    /// </summary>
    int poolAmount = 40;


    /// <summary>
    /// One pooled letter object is created per entry, named after it; index 14 "nn" is skipped or
    /// turned into "n" outside Spanish, which is why the goal counts drop by one.
    /// </summary>
    string[] lettersToBeUsed = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "nn", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
    [HideInInspector]
    public int score = 0;

    [HideInInspector]
    public string lastLetterObtained = "A";

    private float initialSpeed;

    /// <summary>
    /// Count of roads placed so far; it sets each chunk's depth and yaw and is compared with
    /// holeIndex.
    /// </summary>
    int roadIndex = 0;
    int holeIndex = 0;
    int ingameIndex = 0;
    /// <summary>
    /// Next position in lettersToBeUsed for the ordered letter pass in GetChar.
    /// </summary>
    int letterIndex = 0;
    bool randomLetters = false;


    public SPI_Companion companionObject;




    [Header ("__ DEBUG __")]
    public bool noHoles;

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;

    VFS vfs;
    VFS soundsVfs;

    private void Awake () {
        instance = this;

        scoreText.gameObject.SetActive (false);

        // With the defaults, 40 is not below 30, so the pool stays at 40.
        if (poolAmount < maxChunksInGame) {
            poolAmount = maxChunksInGame * 2;
        }

        // Saved so NewGame can put the speed back after Update has raised it.
        initialSpeed = rotateSpeed;
        buttonContinue.SetActive (false);
        buttonPlay.SetActive (false);
    }

    void Start () {

        complexity = TypeComplexity.Moderate;

        vfs = new VFS ();
        soundsVfs = new VFS ();
        // With an asset-bundle manager present, paths are bundle locations per language; otherwise
        // local "AssetBundle/..." folders are used, including the shared letter models and teacher
        // number and letter sounds.
        if (ABManager.GetInstance () != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
            vfs.AddLocation ("/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
        } else {
            vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_1_Alphabet_Spiral/");
            vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_1_Alphabet_Spiral/" + DataController.lang.ToString ().ToUpper () + "/");
            vfs.AddLocation ("AssetBundle/Letters Yellow 3D/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_1_Alphabet_Spiral/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString ().ToUpper () + "/");
        }

        GetSizesCanvas (this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours ();

        AudioClip backgroundMusic = Resources.Load<AudioClip> ("Sounds/Background/background_music_game_bits_1");
        sounds[0].clip = backgroundMusic;
        sounds[0].Play ();

        // Pools must exist before NewGame, because MakeRoad draws chunks and letters from them.
        CreatePooling ();

        var characterObject = Instantiate (vfs.Get<GameObject> ("prefabs/companion_in_board", true), Vector3.zero, Quaternion.identity);
        // Needed before NewGame, which initializes this companion and attaches the camera to it.
        companionObject = characterObject.transform.GetChild (0).GetChild (0).GetComponent<SPI_Companion> ();

        // Set Board Type
        foreach (Transform child1 in characterObject.transform.GetChild (0).GetChild (0).transform) {
            if (child1.name == "boards") {
                int i = 0;
                foreach (Transform child in child1) {
                    // Example: boardType 2 activates only the second child (i == 1).
                    bool value = (i == boardType - 1) ? true : false;
                    child.gameObject.SetActive (value);
                    i++;
                }
                break;
            }
        }


        var remove = 0;

        // Outside Spanish "nn" is not a target, so the level has 26 steps instead of 27.
        if (DataController.lang != DataController.LANGUAGE.ES) {
            remove = 1;
        }

        challengeLevels = new NorriRex.Level[] {
                new NorriRex.Level (1, lettersToBeUsed.Length - remove)
            };

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer ();
        ChallengeController.instance.ShowUICanvas ();

        UIViewsController.instance.companionMsg.SetBannerWhiteColours ();

        ChallengeController.instance.leverBar.SetLevelInfo (challengeLevels, 0, false);

        // The board is built here, before the intro plays, so the spiral is visible during the
        // countdown.
        NewGame ();
        StartCoroutine (StartGame ());
    }


    IEnumerator StartGame () {

        //Game Settings
        sounds[0].pitch = 1f;
        level = challengeLevels[0];
        ChallengeController.instance.leverBar.ResetLevelBarAll ();
        ChallengeController.instance.leverBar.ResetLevelBar ();

        // Set by GameOver, so a restart through BeginGame rebuilds the board and resets the score.
        if (lostBefore) {
            NewGame ();
        }


        // START MESSAGE!
        yield return new WaitForSeconds (0.5f);
        aEnv.clip = soundsVfs.Get<AudioClip> ("instructions/companion_intro_play_alphabet", true);
        aEnv.Play ();
        UIViewsController.instance.companionMsg.SetLinesByLeght (DataController.instance.GetTextActivities ("companion_intro_play_alphabet"));
        UIViewsController.instance.companionMsg.ShowMessage (aEnv.clip.length, false);
        yield return new WaitForSeconds (aEnv.clip.length + 1.5f);

        string[] introAudios = new string[] {
            "companion_get_all_letters",
            "companion_jump_to_get_letters",
            "companion_jump"
        };
        // Random.Range with ints excludes the upper bound, so index 0 to 2 picks one of the three
        // clips.
        var randomPass = Random.Range (0, introAudios.Length);
        var randomAudioIntroKey = introAudios[randomPass];
        aEnv.clip = soundsVfs.Get<AudioClip> ("instructions/" + randomAudioIntroKey, true);
        aEnv.Play ();
        UIViewsController.instance.companionMsg.SetLinesByLeght (DataController.instance.GetTextActivities (randomAudioIntroKey));
        UIViewsController.instance.companionMsg.ShowMessage (aEnv.clip.length, false);
        yield return new WaitForSeconds (aEnv.clip.length + 1.5f);

        // COUNTDOWN
        for (int contador = 3; contador > 0; contador--) {
            // The countdown expects sound clips named "3", "2" and "1" in soundsVfs.
            aEnv.PlayOneShot (soundsVfs.Get<AudioClip> (contador.ToString (), true));
            UIViewsController.instance.companionMsg.SetOneLine (contador.ToString ());
            UIViewsController.instance.companionMsg.ShowMessage (0f, false);
            yield return new WaitForSeconds (1f);
        }
        UIViewsController.instance.companionMsg.HideMessageNow ();

        if (startSound != null) {
            aEnv.PlayOneShot (startSound);
        }

        yield return new WaitForSeconds (0.5f);

        // GAME START
        gameStatus = GAME_STATUS.Playing;
        // Only now, once Playing, do Update and SPI_Chunk.Initialize start their play-time
        // behaviour.
        scoreText.gameObject.SetActive (true);


    }

    public void BeginGame () {
        scoreText.text = "";
        buttonPlay.SetActive (false);
        StartCoroutine (StartGame ());
    }


    bool lostBefore;

    private void Update () {

        // Switching to GameOver here keeps the congrats view from being started again on later
        // frames.
        if (completedAlphabet && gameStatus == GAME_STATUS.Playing) {
            gameStatus = GAME_STATUS.GameOver;
            ShowCongratsView ();
        }


        if (gameStatus == GAME_STATUS.Playing) {

            if (sounds[0].pitch < 2.0f) {
                // At 0.003 per second, pitch climbs from 1 to its cap of 2 in about 333 seconds of
                // play.
                sounds[0].pitch += Time.deltaTime * 0.003f;
            }

            scoreText.text = score.ToString ();

            if (rotateSpeed < 5.0f) {

                // With everyThisSeconds 2, Time.time % 2 rounds to 0 only during roughly the first
                // half second of each 2-second window; addSpeed limits that window to one step,
                // e.g. 1.0 rises by 0.01 every 2 seconds.
                if (Mathf.Round (Time.time % everyThisSeconds) == 0) {
                    if (!addSpeed) {
                        rotateSpeed += addThisSpeed;
                        addSpeed = true;
                    }
                }
                else {
                    addSpeed = false;
                }
            }
            else {
                // Caps the speed so clouds, whose spin comes from rotateSpeed, never exceed 5.
                rotateSpeed = 5.0f;
            }
        }
    }


    public void ShowCongratsView () {
        StartCoroutine (this.ShowCogratsViewCR ());
    }

    IEnumerator ShowCogratsViewCR () {
        gameStatus = GAME_STATUS.GameOver;
        // The status is already GameOver, so play-time updates stop during this wait and the
        // level-completed display.
        yield return new WaitForSeconds (1f);

        UIViewsController.instance.companionMsg.HideMessageNow ();

        ChallengeController.instance.finishChallenge = true;
        ChallengeController.instance.HideUICanvas ();
        SetCameraElements3DInLevelCompleted (1, GetComponent<Canvas> ());

        yield return new WaitForSeconds (Challenge.timeShowLevelCompleted);

        FinishLevelCompleted (GetComponent<Canvas> (), 1);
    }

    bool completedAlphabet;
    bool completed = false;

    public void HaveAllAlphabet () {
        // Spanish needs all 27 distinct letters, other languages 26, since "nn" is never placed
        // there.
        if (DataController.lang == DataController.LANGUAGE.ES) {
            if (lettersObtained.Count == 27) {
                completedAlphabet = true;
                completed = true;
            }
        }
        else if (lettersObtained.Count == 26) {
            completedAlphabet = true;
            completed = true;
        }
    }


    public void SetLetter (string n) {
        Debug.Log ("<challenge> - SetLetter() " + n);
        lastLetterObtained = n;
    }

    public void AddLetter () {
        // Duplicates are ignored, so collecting the same letter twice does not advance completion.
        if (!lettersObtained.Contains (lastLetterObtained)) {
            lettersObtained.Add (lastLetterObtained);
            HaveAllAlphabet ();
        }
    }

    List<string> lettersObtained;
    public void NewGame () {
        Debug.Log ("<challenge> - NewGame()");
        completedAlphabet = false;
        completed = false;
        score = 0;
        // ClearPooling runs after the status is set to Loading, so SPI_Chunk.Initialize leaves
        // obstacles untouched while chunks are reset and rebuilt here.
        lettersObtained = new List<string> ();
        gameStatus = GAME_STATUS.Loading;
        ClearPooling ();
        roadIndex = 0;
        holeIndex = 0;
        ingameIndex = 0;
        letterIndex = 0;
        randomLetters = false;
        rotateSpeed = initialSpeed;


        // roadIndex is 0 here, so the first hole threshold is 6 to 11.
        SetRandomHoleSeed ();


        int howMuchRoadInitial = 15;
        int counterSurvivalInitial = 0;
        bool firstRoadWithoutHole = true;

        while (howMuchRoadInitial > 0) {
            // The first seven roads (counter 0 to 6) are built as initial runs with no hole or
            // letter; the remaining eight can get both.
            if (counterSurvivalInitial >= 7) {
                firstRoadWithoutHole = false;
            }
            MakeRoad (firstRoadWithoutHole);
            howMuchRoadInitial--;
            counterSurvivalInitial++;
        }

        // Runs after the roads exist, and the camera is parented to the companion afterwards with
        // the configured offsets.
        companionObject.Initialize ();

        spiCamera.Initialize (companionObject.gameObject, offsetPosition, offsetRotation);
    }

    void SetRandomHoleSeed () {
        // Random.Range(6, 12) gives 6 to 11; with roadIndex 10 the next hole falls on the first
        // road whose index is above 16 to 21.
        holeIndex = Random.Range (createHoleMinRoads, createHoleMinRoads * 2) + roadIndex;
    }

    public void MakeRoad (bool intialRun = false) {

        bool withHole = false;

        // Strictly greater: with holeIndex 8 the hole lands on road 9, and reseeding then measures
        // the next gap from 9.
        if (roadIndex > holeIndex && !intialRun) {
            withHole = true;
            SetRandomHoleSeed ();
        }

        var chunk = GetChunk (withHole);

        if (chunk != null) {

            // Example: road 4 sits 4 * 1.085 = 4.34 units down, turned 4 * 75.6 = 302.4 degrees.
            chunk.transform.position = -transform.up * roadIndex * spiralHeight;
            chunk.transform.localRotation = Quaternion.Euler (0, roadIndex * spiralAngle, 0);

            roadIndex++;

            // The first non-initial road always gets a letter; firstTimeSpawn is not cleared by
            // NewGame, so later games use only the random branch below.
            if (!intialRun && !firstTimeSpawn) {
                var letterTransform = GetChar ();
                if (letterTransform != null) {
                    letterTransform.position = chunk.letterSpawn.position;
                    // Faces the letter toward the spiral axis at its own height, then turns it 90
                    // degrees.
                    letterTransform.LookAt (new Vector3 (0f, letterTransform.position.y, 0f));
                    letterTransform.Rotate (0, 90, 0.0f);
                }
                firstTimeSpawn = true;
            }
            else if (Random.Range (0, 100) <= letterSpawnPercent && !intialRun) {
                // Reached only when the guaranteed first letter has already been placed; a letter
                // is placed here only if the roll succeeds.
                var letterTransform = GetChar ();
                if (letterTransform != null) {
                    letterTransform.position = chunk.letterSpawn.position;
                    letterTransform.LookAt (new Vector3 (0f, letterTransform.position.y, 0f));
                    letterTransform.Rotate (0, 90, 0.0f);
                    // The first "z" placed turns its chunk into the goal; goalReached keeps later
                    // "z" letters from doing so.
                    if (letterTransform.name == "z" && !goalReached) {
                        chunk.IsGoal ();
                        goalReached = true;
                    }
                }
            }

            // Once more than maxChunksInGame roads exist, each new road hides the oldest one,
            // keeping about 30 active out of the 40-chunk pool.
            if (roadIndex > maxChunksInGame) {
                listOfChunksIngame[ingameIndex].Initialize ();
                listOfChunksIngame[ingameIndex].gameObject.SetActive (false);
                ingameIndex++;
            }

        }
    }
    bool firstTimeSpawn = false;
    bool goalReached = false;
    SPI_Chunk GetChunk (bool withHole = false) {
        // Takes the first inactive pooled chunk and reinitializes it; a hole is carved unless the
        // noHoles debug flag is set.
        foreach (var chunk in listOfChunksPooled) {
            if (!chunk.gameObject.activeInHierarchy) {
                chunk.gameObject.SetActive (true);
                chunk.Initialize ();
                if (!noHoles) {
                    if (withHole) {
                        chunk.CreateHole ();
                    }
                }

                listOfChunksIngame.Add (chunk);

                return chunk;
            }
        }
        // All chunks active: MakeRoad then places nothing and roadIndex does not advance.
        return null;
    }


    Transform GetChar () {

        // After the whole alphabet has appeared once, letters come at random; in English and
        // Portuguese "nn" becomes "n".
        if (randomLetters) {
            // Int Random.Range excludes the upper bound, so any of the 27 entries can be drawn.
            int index = Random.Range (0, lettersToBeUsed.Length);
            var letter = lettersToBeUsed[index];

            if (DataController.lang.Equals (DataController.LANGUAGE.EN) || DataController.lang.Equals (DataController.LANGUAGE.PT)) {
                if (letter == "nn") {
                    letter = "n";
                }
            }

            // If the drawn letter's object is already in use, nothing is returned here and the
            // ordered pass below is used instead.
            foreach (var character in listOfChars) {
                if (character.name == letter && !character.activeInHierarchy) {
                    character.SetActive (true);
                    return character.transform;
                }
            }
        }

        // listOfChars was filled in lettersToBeUsed order, so the entry at letterIndex is found in
        // this loop.
        foreach (var character in listOfChars) {
            if (DataController.lang.Equals (DataController.LANGUAGE.EN) || DataController.lang.Equals (DataController.LANGUAGE.PT)) {
                if (lettersToBeUsed[letterIndex] == "nn") {
                    letterIndex++;
                }
            }
            // The ordered pass does not check whether the matching letter is already active before
            // returning it.
            if (character.name == lettersToBeUsed[letterIndex]) {
                character.SetActive (true);
                // After "z" (index 26) the index wraps to 0 and all later letters are drawn at
                // random.
                if (letterIndex < lettersToBeUsed.Length - 1) {
                    letterIndex++;
                }
                else {
                    letterIndex = 0;
                    randomLetters = true;
                }
                return character.transform;
            }
        }

        return null;
    }

    void CreatePooling () {

        // Spiral Segment
        var chunkGameObjectPrefab = vfs.Get<GameObject> ("prefabs/spiral_segment", true);
        var parentObject = new GameObject ("_roads");

        for (int i = 0; i < poolAmount; i++) {
            GameObject chunkObject = Instantiate (chunkGameObjectPrefab);
            chunkObject.name = chunkGameObjectPrefab.name;

            SPI_Chunk chunk = chunkObject.GetComponent<SPI_Chunk> ();

            chunkObject.transform.SetParent (parentObject.transform);
            chunkObject.SetActive (false);

            listOfChunksPooled.Add (chunk);
        }




        // Letters
        var parentChars = new GameObject ("_letters");
        // Each letter gets a trigger BoxCollider 5 wide and 3 deep, keeping the model's own
        // height.
        foreach (var chart_i in lettersToBeUsed) {
            var obj = Instantiate (vfs.Get<GameObject> ("Yellow3D/letter_" + chart_i, true));
            obj.name = chart_i;
            BoxCollider col = obj.AddComponent (typeof (BoxCollider)) as BoxCollider;
            col.isTrigger = true;
            col.size = new Vector3 (5f, col.size.y, 3f);

            obj.SetActive (false);
            obj.transform.SetParent (parentChars.transform);
            listOfChars.Add (obj);
        }







    }


    void ClearPooling () {
        ClearRoads ();
        ClearLetters ();
    }

    void ClearRoads () {

        // Every pooled chunk is reset and hidden, not just the in-game ones.
        foreach (var chunk in listOfChunksPooled) {
            chunk.Initialize ();
            chunk.gameObject.SetActive (false);
        }

        // Replaced together with the ingameIndex reset in NewGame so the oldest-chunk index starts
        // at 0 again.
        listOfChunksIngame = new List<SPI_Chunk> ();

    }

    void ClearLetters () {
        foreach (var character in listOfChars) {
            character.SetActive (false);
        }
    }

    public void AddScore () {
        score++;

        // Every third point (3, 6, 9, ...) also plays a random congratulation clip.
        if (score % 3 == 0) {
            PlayCongratsSound ();
        }

        aEnv.PlayOneShot (GetAudioClip ("Touch/card_success", "EN"));

        var remove = 0;

        if (DataController.lang != DataController.LANGUAGE.ES) {
            remove = 1;
        }


        // Ends the round at 27 points in Spanish or 26 elsewhere; before that each point advances
        // the level bar.
        if (score >= lettersToBeUsed.Length - remove) {
            ShowCongratsView ();
        }
        else {
            ChallengeController.instance.leverBar.IncreaseLevelBar ();
        }

    }

    public void SetAudioLetter (Collider other) {
        aEnv.PlayOneShot (soundsVfs.Get<AudioClip> (lastLetterObtained, true));
        particleEffectLetter.Play ();
    }

    public void PlayCongratsSound () {
        aEnv.PlayOneShot (ChallengeController.instance.GetAudioClipRandomCongratulation (true));
    }

    public void GameOver () {
        lostBefore = true;
        // Guards against a second loss call while already in GameOver; lostBefore is set
        // regardless.
        if (gameStatus != GAME_STATUS.GameOver) {
            gameStatus = GAME_STATUS.GameOver;
            aEnv.PlayOneShot (GetAudioClip ("Touch/card_wrong", "EN"));

            // With the continue button showing, the loss ends in the congrats view after two
            // seconds instead of a retry.
            if (buttonContinue.activeInHierarchy) {
                StartCoroutine (RunShowCongratsView ());
            }
            else {
                var s = instance.lastLetterObtained.ToUpper ();
                // In Spanish an upper-cased "Ñ" becomes "NN", so the card ID is "UAC_SPINN".
                if (DataController.lang.Equals (DataController.LANGUAGE.ES)) {
                    if (s == "Ñ") {
                        s = "NN";
                    }
                }

                ChallengeController.instance.SetOptionInCard (s, true, ID_CARD + s);
                // BeginGame, reached from this button, restarts through StartGame.
                buttonPlay.SetActive (true);
            }
        }
    }

    IEnumerator RunShowCongratsView () {
        yield return new WaitForSeconds (2.0f);
        ShowCongratsView ();
    }

    public Color GetColor () {
        // colors must have at least one entry; Random.Range(0, 0) returns 0, which would index
        // past an empty array.
        return colors[Random.Range (0, colors.Length)];
    }
}
