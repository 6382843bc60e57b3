/*
 * Runs a ring-toss round on three levels of three phases each. Awake loads nine tower prefabs and
 * the ring once, and each round reuses them. While Playing, FixedUpdate swings the companion and
 * the arrow, and Update throws the ring on a click unless the ring is in flight, the pointer is
 * over UI, or canTrow is off. Each AddRing call counts a hit toward ringGoal. Completing a goal
 * advances the phase or level, then runs ResetGameDelayed, which slides the towers out, lays out
 * new ones in PutRingTowers and restarts play. After level 3 phase 3 it runs Finished instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorriRex;

public class Challenge_PK3_GME_RIN : Challenge
{
    /// <summary>
    /// Awake overwrites this, so it points at the copy that woke most recently.
    /// </summary>
    public static Challenge_PK3_GME_RIN instance;
    public enum GAME_STATUS { Loading, Playing, Pause, GameOver };
    /// <summary>
    /// Only Playing lets the companion sway and lets throws happen; Loading is set between rounds
    /// and GameOver after the last goal.
    /// </summary>
    public Challenge_PK3_GME_RIN.GAME_STATUS gameStatus;

    [Header("UI Settings")]
    public UnityEngine.UI.Button buttonPlay;

    [Header("Game Settings")]
    public Transform arrowIndicator;
    public ParticleSystem particleRingOk;

    [Header("Tower Settings")]
    public Color towerSegmentCompleteColor;
    public ParticleSystem particleTowerNumber;
    public LayerMask towerLayer;

    [Range(1, 3)]
    public int level = 1;
    [Range(1, 3)]
    public int phase = 1;
    /// <summary>
    /// Cap for the sum GetRandomNumbers builds, where each pick counts as its value plus one; the
    /// picks are lowered until the sum fits.
    /// </summary>
    public int maxTowerSumTotal = 10;
    /// <summary>
    /// Level 1 uses zone 0 only. Levels 2 and 3 use zones 0 to 1 and 0 to 2, and they take child
    /// indexes 0 to 2, so those zones need at least three children.
    /// </summary>
    public List<Transform> ringTowerZones = new List<Transform>();

    [HideInInspector]
    public Transform ringFit;

    /// <summary>
    /// ringGoal is the summed towerNumber of every tower shown this round. ringCurrent counts hits
    /// across all of them and resets only when it reaches the goal.
    /// </summary>
    private int ringCurrent, ringGoal;
    private Transform companionTransform;
    private Transform ring;
    private RIN_Ring rinRing;
    [HideInInspector]
    public int timesIncorrect;
    [HideInInspector]
    public int ringsObtain;

    // Game Variables
    private float rotationSpeed = 0.5f;
    /// <summary>
    /// Swing amplitude in degrees either side of facing forward.
    /// </summary>
    private int maxRotation = 25;
    List<RIN_Tower> ringTowersList = new List<RIN_Tower>();
    /// <summary>
    /// Stays true until the first reset, so the opening PrepareGame leaves StartGame to DoRunGame
    /// after the intro.
    /// </summary>
    private bool firstTime = true;

    [Header("AUDIO")]
	public AudioSource audioSource;
    public AudioSource audioLaunchRing;
    public AudioSource audioClingRing;
    public AudioSource audioSuccess;
    public AudioSource audioWrong;
    public AudioSource audioSong;

    VFS vfs, soundsVfs;
    /// <summary>
    /// Off from the start of a reset until the towers finish sliding in. Throws are blocked during
    /// the tweens even though gameStatus is already Playing.
    /// </summary>
    private bool canTrow;

    public Color32[] colors;

    void Awake()
	{
        instance = this;
        vfs = new VFS();
        soundsVfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            // With an ABManager instance, main assets get the language folder and then the root,
            // and sounds get the language Sounds folder and then the language folder; otherwise
            // local AssetBundle paths are used.
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/PK3_GME_RIN/");
            vfs.AddLocation("AssetBundle/Challenges/PK3_GME_RIN/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/PK3_GME_RIN/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }

        List<GameObject> ringTowersPrefabs = new List<GameObject>();
        GameObject ringTowerCurrent, challengeContainer, ringInstancated;
        // i runs 1 to 9, loading ring_tower_01 to ring_tower_09, so ringTowersList holds nine
        // towers in that order and a list index picks a specific prefab.
        for (int i = 1; i < 10; i++)
        {
            GameObject prefab = vfs.Get<GameObject>("prefabs/towers/ring_tower_0" + i, true);
            ringTowersPrefabs.Add(prefab);
        }

        // Each tower is created once here and reused in every round; PutRingTowers only moves,
        // shows and hides them.
        foreach (GameObject ringTowerInstantiate in ringTowersPrefabs.ToArray())
        {
            ringTowerCurrent = Instantiate(ringTowerInstantiate, Vector3.zero, Quaternion.identity);
            ringTowerCurrent.transform.localScale = Vector3.one / 3f;
            ringTowerCurrent.transform.Rotate(0f, 180f, 0f);
            ringTowerCurrent.SetActive(false);

            RIN_Tower ringTower = ringTowerCurrent.GetComponent<RIN_Tower>();
            // numberTransform is filled in RIN_Tower.Awake, which Unity runs inside Instantiate
            // when the prefab is active, before the SetActive(false) above.
            ParticleSystem particle = Instantiate(particleTowerNumber);
            particle.transform.SetParent(ringTower.numberTransform);
            particle.transform.localScale = Vector3.one;
            particle.transform.localPosition = new Vector3(0f, 0.3f, 0.2f);

            ringTowersList.Add(ringTower);
        }

        challengeContainer = new GameObject("companionContainer");
        challengeContainer.transform.position = Vector3.zero;

        // The container sits at the origin with scale 0.3, so the companion shrinks with it and
        // keeps local position zero.
        companion.transform.SetParent(challengeContainer.transform);

        companionTransform = companion.transform;
        companionTransform.localPosition = Vector3.zero;
        challengeContainer.transform.localScale = Vector3.one * 0.3f;

        // Instantiate Ring
        ringInstancated = Instantiate(vfs.Get<GameObject>("prefabs/ring_trow", true), Vector3.zero, Quaternion.identity);
        ringInstancated.transform.localScale = Vector3.one / 4f;
        ring = ringInstancated.transform;

       // Init must come after companionTransform is set, because the ring parks itself at the
       // companion position.
       rinRing = ring.GetComponent<RIN_Ring>();
       rinRing.Init(companionTransform);

        // Nothing is instantiated here; ringFit references the prefab asset's own transform.
        GameObject ringFitIntt = vfs.Get<GameObject>("prefabs/ring_fit", true);
        ringFit = ringFitIntt.transform;
    }

    void Start()
    {
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(new Level[] { new Level(1, 9) }, 0, false);
      
        // Must run before RunGame, because PlayIntro plays the clip this assigns.
        PrepareInstructions();
        // Lays out the first round's towers while the intro starts; throwing unlocks when their 2
        // s slide-in ends.
        PrepareGame();
        ringsObtain = 0;

        RunGame();
    }

    void FixedUpdate()
	{
        // Rotate Companion
        if (gameStatus == GAME_STATUS.Playing)
        {
            // angle = 25·sin(t·(0.5 + 0.1·level)). At level 1 this gives 0.6 rad/s, one full swing
            // about every 10.5 s. At level 3 it gives 0.8 rad/s, about 7.9 s.
            companionTransform.rotation = Quaternion.Euler(0f, maxRotation * Mathf.Sin(Time.time * (rotationSpeed + (level * 0.1f))), 0f);
            arrowIndicator.rotation = companionTransform.rotation;
        }
    }

    // Update is called once per frame
    void Update () 
	{
        if (gameStatus == GAME_STATUS.Playing)
        {
            bool isOverButton = false;
            // On mobile this reads touch 0 every frame while playing, when a touch is present.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The count check comes first because GetTouch(0) throws when no touch exists.
                isOverButton = Input.touchCount > 0 && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
            else
            {
                // Without an argument this checks the mouse pointer.
                isOverButton = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
            }
            // One ring at a time: a click during flight, over UI, or while towers are moving is
            // ignored.
            if (!rinRing.isFlying && !isOverButton && canTrow)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // Shot ring
                    PlayLaunchRing();
                    rinRing.Trow();
                }
            }
        }
    }

    private void ResetGame()
    {
        // One copy of the coroutine is started by name, so the slide-out, PrepareGame and
        // StartGame each run once.
        StartCoroutine("ResetGameDelayed");
    }

    IEnumerator ResetGameDelayed()
    {
        // Throwing is locked first, so no ring leaves while the towers leave.
        canTrow = false;
        yield return new WaitForSeconds(1f);
        foreach (RIN_Tower ringTower in ringTowersList)
        {
            if (ringTower.gameObject.activeInHierarchy)
            {
                Vector3 slideOutPos = ringTower.transform.position;
                slideOutPos.x -= 4f;
                // Only visible towers slide 4 units left over 2 s; easeInCirc starts slow and
                // speeds up.
                LeanTween.move(ringTower.gameObject, slideOutPos, 2f).setEase(LeanTweenType.easeInCirc);
            }
        }

        // 2.5 s covers the 2 s tween plus a 0.5 s pause; from AddRing to throws unlocking takes 1
        // + 2.5 + 2 = 5.5 s.
        yield return new WaitForSeconds(2.5f);

        // Loading stops the swing and throws until PrepareGame calls StartGame.
        this.gameStatus = GAME_STATUS.Loading;

        this.firstTime = false;

        this.PrepareGame();
    }

    private void PrepareGame()
    {
        // Every object tagged Disposable is destroyed before the new layout.
        GameObject[] objectsToDestroy = GameObject.FindGameObjectsWithTag("Disposable");
        for (int i = 0; i < objectsToDestroy.Length; i++)
        {
            GameObject.Destroy(objectsToDestroy[i]);
        }

        this.PutRingTowers();

        if (!this.firstTime)
        {
            this.StartGame();
        }
    }

    public void RunGame()
    {
        StartCoroutine(DoRunGame());
    }

    IEnumerator DoRunGame()
    {
        PlayIntro();
        // StartGame runs 1 s after the intro starts, not when the clip ends.
        yield return new WaitForSeconds(1f);
        StartGame();
    }

    public void StartGame()
    {
        Debug.Log(">> StartGame");
        gameStatus = GAME_STATUS.Playing;
    }

    private IEnumerator Finished()
	{
		// The 2 s pause lets the last hit's feedback play before the completion view.
		yield return new WaitForSeconds(2.0f);
		ChallengeController.instance.finishChallenge = true;
		ChallengeController.instance.HideUICanvas();

		int numberComplete = 8;
		base.SetCameraElements3DInLevelCompleted(numberComplete, GetComponent<Canvas>());
		
		yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

		FinishLevelCompleted(GetComponent<Canvas>(), numberComplete);
	}

    private void PutRingTowers()
    {
        // Rebuilt from zero as the summed towerNumber of the towers activated below.
        ringGoal = 0;

        Transform towerZone = null;
        Transform towerZoneChild = null;
        List<int> randowTowersNumber = new List<int>();
        // Each use removes one child index, so in levels 2 and 3 no two towers take the same child
        // index, even in different zones.
        List<int> zonesTemp = new List<int> { 0, 1, 2};

        int slotIndex = 0;
        foreach (RIN_Tower tower in ringTowersList)
        {
            // Restores segment colours, number scale and collider, so a reused tower starts empty.
            tower.Restore();
            tower.gameObject.SetActive(false);
        }

        switch (level)
        {
            case 1:
                // One tower per phase, in list order: phases 1, 2 and 3 use towers 0, 1 and 2,
                // each at a random child of zone 0.
                towerZone = ringTowerZones[0];
                towerZoneChild = towerZone.GetChild(Random.Range(0, towerZone.childCount));
                ringTowersList[phase - 1].transform.position = towerZoneChild.position;
                ringTowersList[phase - 1].transform.gameObject.SetActive(true);
                ringGoal = ringTowersList[phase - 1].towerNumber;
                break;
            case 2:
                // Two distinct tower indexes from 0 to 4, one per zone 0 and 1.
                randowTowersNumber = GetRandomNumbers(0, 5, 2);
                for (int i = 0; i < 2; i++)
                {
                    towerZone = ringTowerZones[i];

                    slotIndex = Random.Range(0, zonesTemp.Count);
                    towerZoneChild = towerZone.GetChild(zonesTemp[slotIndex]);
                    zonesTemp.RemoveAt(slotIndex);

                    ringTowersList[randowTowersNumber[i]].transform.position = towerZoneChild.position;
                    ringTowersList[randowTowersNumber[i]].transform.gameObject.SetActive(true);
                    ringGoal += ringTowersList[randowTowersNumber[i]].towerNumber;
                }
                break;

            case 3:
                // Three distinct indexes from 0 to 8. With three zones and three child indexes,
                // the indexes are dealt out as a shuffle of 0, 1 and 2.
                randowTowersNumber = GetRandomNumbers(0, 9, 3);
                for (int i = 0; i < 3; i++)
                {
                    towerZone = ringTowerZones[i];
                    
                    slotIndex = Random.Range(0, zonesTemp.Count);
                    towerZoneChild = towerZone.GetChild(zonesTemp[slotIndex]);
                    zonesTemp.RemoveAt(slotIndex);

                    ringTowersList[randowTowersNumber[i]].transform.position = towerZoneChild.position;
                    ringTowersList[randowTowersNumber[i]].transform.gameObject.SetActive(true);
                    ringGoal += ringTowersList[randowTowersNumber[i]].towerNumber;
                }
                break;
        }

        float time = 2f;
        foreach (RIN_Tower ringTower in ringTowersList)
        {
            if (ringTower.gameObject.activeInHierarchy)
            {
                Vector3 restPos = ringTower.transform.position;
                Vector3 newPos = ringTower.transform.position;
                // Each shown tower starts 4 units right of its slot and tweens back over 2 s,
                // mirroring the slide-out in ResetGameDelayed.
                newPos.x += 4f;
                ringTower.transform.position = newPos;
                LeanTween.move(ringTower.gameObject, restPos, time).setEase(LeanTweenType.easeOutCirc);
            }
        }

        // Throws unlock exactly when the slide-in ends.
        StartCoroutine(EnableUserInteraction(time));
    }

    IEnumerator EnableUserInteraction(float animationTime)
    {
        yield return new WaitForSeconds(animationTime);
        canTrow = true;
    }
    #region ChallengeLogic
    //Public Methods

    public void AddRing()
    {
        // One call per ring hit; hits on any shown tower add to the same count.
        ringCurrent++;
        // Range(0,100) gives 0 to 99, so values 71 to 99 pass, a 29% chance of a congratulation.
        if (Random.Range(0, 100) > 70)
        {
            PlayCongratsSound();
        }
        Debug.Log(">> AddRing " + level + " " + phase);

        // Any hit clears the miss streak.
        timesIncorrect = 0;
       
        if (ringCurrent >= ringGoal)
        {
            StartCoroutine(SetIdleAnimation());
            audioSuccess.Play();

            timesIncorrect = 0;

            Debug.Log(" - Tower Completed");
            ringCurrent = 0;
            // Called once per reached goal, nine times over 3 levels of 3 phases.
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            // Order runs level 1 phases 1 to 3, then level 2 phase 1, and so on; after level 3
            // phase 3 the game ends.
            if (phase < 3)
            {
                // Next Phase
                phase++;
                ResetGame();
            }
            else
            {
                phase = 1;

                Debug.Log(" - Finish level " + level);
                if (level < 3)
                {
                    // Next Level
                    Debug.Log("CONTINUE");
                    level++;
                    ResetGame();
                }
                else
                {
                    // Game Finished
                    Debug.Log("FINISH GAME");
                    // Leaving Playing stops the swing and throwing here before Finished runs.
                    gameStatus = GAME_STATUS.GameOver;

                    StartCoroutine(Finished());
                }
            }
        }
    }

    IEnumerator SetIdleAnimation()
    {
        yield return new WaitForSeconds(4f);
    }

    /// <summary>
    /// Picks quantity distinct values from from (inclusive) to to (exclusive), capping quantity at
    /// the pool size and removing each pick from the pool.
    /// </summary>
    List<int> GetRandomNumbers(int from, int to, int quantity)
    {
        int sumTotal = 0;

        List<int> numbers = new List<int>();
        for (int index = from; index < to; index++)
        {
            numbers.Add(index);
        }
		if (quantity > numbers.Count)
		{
			quantity = numbers.Count;
		}

        List<int> randomNumbers = new List<int>();

        for (int index = 0; index < quantity; index++)
        {
            int random = Random.Range(0, numbers.Count);
            int randomValue = numbers[random];
            // Counts each pick as value plus one.
            sumTotal += (randomValue + 1);
            numbers.RemoveAt(random);
            randomNumbers.Add(randomValue);
            Debug.Log(" +++ " + randomValue);
        }

        Debug.Log(" === " + sumTotal);

        // Each pass lowers by one every value above 0 whose next lower value is not already picked,
        // and takes the count off the sum. Example with cap 10: picks 4,7,8 give sum 22, and two
        // passes give 2,5,6 with sum 16. Values stay distinct.
        while (sumTotal > maxTowerSumTotal)
        {
            for (int index = 0; index < randomNumbers.Count; index++)
            {
                if (randomNumbers[index] > 0 && !randomNumbers.Contains(randomNumbers[index] - 1))
                {
                    randomNumbers[index]--;
                    sumTotal--;
                }
            }
        }

        return randomNumbers;
    }
    #endregion ChallengeLogic

    #region GameSound

    #region GameInstructions

    void PrepareInstructions()
	{	
        //"Ayúdame a completar los anillos para cada torre."
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_intro_help_me_fit_rings"));
        aEnv.clip = GetAudioClipCompanionInstruction ("PK3_GME_RIN", "companion_intro_help_me_fit_rings");
	}

	public void PlayIntro()
	{
		aEnv.Play();
		// The message stays up one second longer than the clip.
		UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length + 1f, false);
	}

    public void PlayOhWasClose()
    {
        audioSource.Play();
    }

    public void PlayTryAgain()
    {
        audioSource.Play();
    }

    public void PlayLaunchRing()
    {
        audioLaunchRing.Play();
    }

    public void PlayClingRing()
    {
        audioClingRing.Play();
    }

    public void PlayCongratsSound()
    {
        // PlayOneShot leaves aEnv.clip untouched, so the intro clip from PrepareInstructions stays
        // in place for PlayIntro.
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
    }

    #endregion GameInstructions
    #endregion GameSound

    public Color32 GetColor()
    {
        return colors[Random.Range(0, colors.Length - 1)];
    }
}
