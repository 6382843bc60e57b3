/*
 * Runs a drag-and-drop game in which clouds labelled with good or bad value words are offered, and
 * the player drags them onto a planet's land. Start sets up two asset lookups, plays two spoken
 * instructions through PlayIntro and places two happy citizens on the land. From then on,
 * SetNewOption, StartGame, PlayNewOptionSound and CreateButtons form a loop that spawns unhappy
 * citizens around the land and slides in a new set of clouds. A drop on the land is matched
 * against the good and bad value lists: a good value brings a random outside citizen onto the land
 * and grows it, while a bad one sends a random land citizen back out. When the round's quota of
 * good values is met, the clouds slide away; the level index advances once the land holds enough
 * citizens for it, and then the loop repeats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Challenge_INTER_LIN_1_Inclusion_Values : Challenge
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the active challenge once its Awake has run.
    /// </summary>
    public static Challenge_INTER_LIN_1_Inclusion_Values instance;

    public bool debug;
    /// <summary>
    /// Copied into Time.timeScale in Start, so any value other than 1 changes the speed of every
    /// WaitForSeconds and every deltaTime-driven animation here.
    /// </summary>
    public float debugTime = 1f;
    /// <summary>
    /// Level whose outside citizens were last spawned; starting at -1 makes the first
    /// PlayNewOptionSound spawn them, and later calls spawn again only after level changes.
    /// </summary>
    private int newLevel = -1;
    /// <summary>
    /// Clouds shown per round, indexed by level 0 to 3; for example, level 1 shows 3 clouds.
    /// </summary>
    private int[] optionsByLevel = new int[] { 2, 3, 3, 4 };
    /// <summary>
    /// How many of a round's clouds are good values, which is also how many good drops end the
    /// round; the rest are bad. At level 1 that is 2 good and 3 - 2 = 1 bad.
    /// </summary>
    private int[] goodValuesToAddByLevel = new int[] { 1, 2, 1, 1 };
    /// <summary>
    /// Land population needed to advance past each level. Level 0 starts with 2 citizens on land,
    /// so 5 - 2 = 3 citizens are spawned outside.
    /// </summary>
    private int[] communityByLevel = new int[] { 5, 7, 9, 12 };
    
    /// <summary>
    /// Keys of good values; each serves as the cloud id, as the localization key for its label and,
    /// without the value_ prefix, as the name of its audio clip. GetCitizenValuesForLevel hands
    /// them out in this order.
    /// </summary>
    string[] goodValues = new string[] { "value_give", "value_help", "value_empathy", "value_friendship", "value_effort", "value_will", "value_fun", "value_cheer_up", "value_friendly", "value_love", "value_mercy", "value_compassionate",
        "value_educated", "value_honest", "value_democratic", "value_optimism", "value_collaboration", "value_fellowship", "value_team", "value_dedication", "value_planification", "value_objectives", "value_hope", "value_resilience", "value_goals", "value_optimism", "value_commitment", "value_confidence", "value_motivation"
    };
    /// <summary>
    /// Keys of bad values, used the same way; dropping one of these on the land counts as wrong.
    /// </summary>
    string[] badValues = new string[] { "value_hate", "value_envy", "value_selfishness", "value_advantage", "value_destroy", "value_violence", "value_opportunism", "value_confrontation", "value_disrespectful", "value_insensitive", "value_gossip", "value_intrigue",
        "value_annoying", "value_dishonest", "value_dictatorship", "value_pessimist", "value_passive", "value_pessimism", "value_irresponsible", "value_aggressive", "value_procrastination", "value_least_effort", "value_individualism", "value_improvisation",
        "value_disintegrates", "value_isolate", "value_conflictive", "value_laziness"
    };

    /// <summary>
    /// Cleared after the first hand hint, so the drag hint appears at most once per run of the
    /// challenge.
    /// </summary>
    bool showHandHint = true;
    /// <summary>
    /// Next positions in the good and bad option lists; -1 means not started and is reset to 0 on
    /// first use, so options are handed out in order and wrap around at the end of each list.
    /// </summary>
    private int goodOptionsIndex = -1;
    private int badOptionsIndex = -1;
    
    [Header("Citizen Configuration")]
    //Outside citizen
    private List<GameObject> outsideCitizen = new List<GameObject>();
    //Internal citizen
    private List<GameObject> internalCitizen = new List<GameObject>();
    /// <summary>
    /// Citizens placed on land at start. internalCitizen holds the citizens on the land and
    /// outsideCitizen those around it; each citizen sits in one list and moves between them only
    /// through MakeAHappyCitizen and RemoveACitizenFromLand. The land only grows once it holds more
    /// than this many.
    /// </summary>
    private int initialHappyCitizen = 2; //PRIVATE

    
    /// <summary>
    /// Minimum spacing between land citizens, as a fraction of Screen.width; 0.05 on a
    /// 1000-pixel-wide screen keeps them 50 pixels apart.
    /// </summary>
    public float distanceBetweenCitizen = 0.05f;
    /// <summary>
    /// Subtracted from the land's screen-width fraction before halving, so new land positions stay
    /// inside the land's edge.
    /// </summary>
    public float landPadding = .3f;
    

    public float outsideHorizontalPadding = .1f;
    public float outsideVerticalPadding = .1f;
    /// <summary>
    /// Minimum spacing between outside citizens, also a fraction of Screen.width.
    /// </summary>
    public float outsideDistanceBetweenCitizen = .15f;
    
    /// <summary>
    /// Good drops counted in the current round; reset by StartGame and compared with
    /// goodValuesToAddByLevel.
    /// </summary>
    int currentGoodValuesAddedOnLevel;

    /// <summary>
    /// Index into the per-level arrays, raised in AnimateCorrectAnswer when the land is full
    /// enough. It is separate from currentLevel, which indexes challengeLevels.
    /// </summary>
    int level;
    /// <summary>
    /// Built once by PrepareOptionsToPlay; OptionDroppedOnLand searches these lists by name to
    /// decide whether a drop is good or bad.
    /// </summary>
    List<CitizenValue> goodValuesOptions;
    List<CitizenValue> badValuesOptions;
    
    [Header("Sounds")]
    AudioSource audioSource;

    

    //Content
    public GameObject cloudButtonPrefab;
    /// <summary>
    /// CreateButtons activates one of these layouts according to the cloud count and parents the
    /// clouds to its matching Transform array, so each array needs at least as many entries as that
    /// count.
    /// </summary>
    [Header("Buttons Configuration")]
    public GameObject twoButtonsContainer;
    public GameObject threeButtonsContainerV1;
    public GameObject threeButtonsContainerV2;
    public GameObject fourButtonsContainer;
    public Transform[] twoButtons;
    public Transform[] threeButtonsV1;
    public Transform[] threeButtonsV2;
    public Transform[] fourButtons;
    /// <summary>
    /// Clouds on screen in creation order; CleanButtons empties it and SetAllCloudsTextSizeEquals
    /// reads it.
    /// </summary>
    private List<GameObject> currentButtons;

    [Header("Canvas Properties")]
    public GraphicRaycaster graphicRaycaster;
    public EventSystem eventSystems;

    [Header("UI World")] 
    public Transform planet;
    /// <summary>
    /// starParticles burst where a good cloud was dropped; badParticles burst on a bad drop.
    /// </summary>
    public UIStarParticlesGenerator starParticles;
    public UIStarParticlesGenerator badParticles;

    [Header("Sound Fx")]
    public AudioSource squeakAudioSrc;

    /// <summary>
    /// handEnd is the point the drag hint moves toward.
    /// </summary>
    public Transform handStart;
    public Transform handEnd;

    /// <summary>
    /// Holds the single Level built in Start; lvl points to it, and its CheckIfWin decides in
    /// SetNewOption whether the challenge ends.
    /// </summary>
    NorriRex.Level[] challengeLevels;

    NorriRex.Level lvl;

    /// <summary>
    /// vfs finds prefabs and textures and soundsVfs finds audio clips; both get their search
    /// locations in Start before any Get call.
    /// </summary>
    VFS vfs;

    VFS soundsVfs;

    /// <summary>
    /// Count of completed entries of challengeLevels.
    /// </summary>
    int currentLevel;

    /// <summary>
    /// One UIInfoCloudOption per cloud on screen, carrying its id and card; every drop reports all
    /// of them.
    /// </summary>
    private List<UIInfoCloudOption> currentClouds;
    
    /// <summary>
    /// Card keys attached to values, passed as the enum names: good values get UAC_RPIS and bad
    /// values get UAC_RPES.
    /// </summary>
    enum cards
    {
        UAC_RPES,
        UAC_RPIS
    }

    private string card;
    
    void Awake()
    {
        Challenge_INTER_LIN_1_Inclusion_Values.instance = this;
    }

    IEnumerator Start()
    {
        GetSizesCanvas(gameObject);

        vfs = new VFS();

        soundsVfs = new VFS();

        // With an asset bundle manager present, both lookups use bundles with language folders
        // added first; otherwise they use paths under AssetBundle/ for this challenge, plus the
        // shared companion emotion and value-word sound folders.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;

            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Inclusion_Values/");

            vfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Inclusion_Values/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Inclusion_Values/Sounds/");

            soundsVfs.AddLocation("AssetBundle/Challenges/INTER_LIN_1_Inclusion_Values/" + DataController.lang.ToString().ToUpper() + "/Sounds/");

            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Emotions/" + DataController.lang.ToString().ToUpper()
                                                                           + "/");

            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Value Words/" + DataController.lang.ToString()
                .ToUpper() + "/");
        }

        GetSizesCanvas(gameObject);

        yield return new WaitForSeconds(0.2f);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        Challenge.complexity = TypeComplexity.High;

        Time.timeScale = debugTime;

        // Both option lists must exist before the intro ends and SetNewOption builds clouds.
        PrepareOptionsToPlay();

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        ChallengeController.instance.challengeInitiated = true;

        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();

        // A single Level entry, shown on the level bar at index 0.
        challengeLevels = new Level[] { new Level(1, 4) };

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        lvl = challengeLevels[0];

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");

        aEnv.loop = true;

        aEnv.Play();

        // Replaces any Inspector value of cloudButtonPrefab with the looked-up asset before any
        // cloud is created.
        cloudButtonPrefab = vfs.Get<GameObject>("CloudButton", true);
        planetLandGlow1Image.sprite = vfs.Get<Sprite>("textures/bg_inclusion_land_layer_1", true);
        planetLandGlow2Image.sprite = vfs.Get<Sprite>("textures/bg_inclusion_land_layer_1", true);

        // PlayIntro first waits 0.5 s, so the happy citizens created below exist, and
        // currentPlanetScreenPercentage is set, before the first round spawns outside citizens.
        StartCoroutine(PlayIntro());

        // Looping clip played and stopped by MoveCitizenToNewPosition while citizens walk.
        squeakAudioSrc.clip = soundsVfs.Get<AudioClip>("squeak", true);
        squeakAudioSrc.loop = true;

        CreateRandomHappyCitizen();
    }

    /// <summary>
    /// Turns both key arrays into CitizenValue lists tagged with their card key. Calling it again
    /// rebuilds the lists but leaves goodOptionsIndex and badOptionsIndex unchanged.
    /// </summary>
    public void PrepareOptionsToPlay()
    {
        Debug.Log("<challenge> - PrepareOptionToDisplay()");
        goodValuesOptions = GetCitizenValuesOptionsList(goodValues, cards.UAC_RPIS.ToString());

        badValuesOptions = GetCitizenValuesOptionsList(badValues, cards.UAC_RPES.ToString());
    }

    /// <summary>
    /// Every value in one array gets the same card key; order and duplicates are kept.
    /// </summary>
    List<CitizenValue> GetCitizenValuesOptionsList(string[] dictValues, string card)
    {
        List<CitizenValue> citizenValues = new List<CitizenValue>();
        foreach (var citizenValue in dictValues)
        {
            string acchievementKey = card;
            CitizenValue newCitizenValue = new CitizenValue(citizenValue, acchievementKey);

            citizenValues.Add(newCitizenValue);
        }

        return citizenValues;
    }

    /// <summary>
    /// Runs after the intro and after each completed round. When lvl reports a win, it waits 4 s,
    /// counts the level and runs the level-completed display; because challengeLevels holds one
    /// entry, currentLevel becomes 1 and finishChallenge is set. Otherwise a new round starts.
    /// </summary>
    public IEnumerator SetNewOption()
    {
        Debug.Log("<challenge> - Setting new option");

        if (lvl.CheckIfWin())
        {
            yield return new WaitForSeconds(4f);

            UIViewsController.instance.companionMsg.HideMessageNow();

            currentLevel++;

            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            StartGame();
        }
    }

    /// <summary>
    /// Plays two instruction clips in turn, each with its localized banner shown for the clip's
    /// length, then starts the first round. The waits are each clip's length plus 1 s and plus 0.1
    /// s respectively.
    /// </summary>
    IEnumerator PlayIntro()
    {
        yield return new WaitForSeconds(0.5f);

        var helpMeCreateInclusiveAndDiverseCommunity =
            soundsVfs.Get<AudioClip>("instructions/companion_help_me_create_inclusive_and_diverse_community", true);

        UIViewsController.instance.companionMsg
            .SetLinesByLeght(
                DataController.instance.GetTextActivities("companion_help_me_create_inclusive_and_diverse_community"));

        UIViewsController.instance.companionMsg.ShowMessage(helpMeCreateInclusiveAndDiverseCommunity.length, false);

        aEnv.PlayOneShot(helpMeCreateInclusiveAndDiverseCommunity);

        yield return new WaitForSeconds(helpMeCreateInclusiveAndDiverseCommunity.length + 1f);

        var addGoodValuesToIncludeCitizen =
            soundsVfs.Get<AudioClip>("instructions/companion_add_good_values_to_include_citizen", true);

        UIViewsController.instance.companionMsg.SetLinesByLeght(
            DataController.instance.GetTextActivities("companion_add_good_values_to_include_citizen"));

        UIViewsController.instance.companionMsg.ShowMessage(addGoodValuesToIncludeCitizen.length, false);

        aEnv.PlayOneShot(addGoodValuesToIncludeCitizen);

        yield return new WaitForSeconds(addGoodValuesToIncludeCitizen.length + 0.1f);

        yield return null;

        StartCoroutine(SetNewOption());
    }


    /// <summary>
    /// Plays no sound itself: after 1 s it spawns outside citizens if the level changed since the
    /// last spawn, then waits 2 s more and builds the clouds, so each round starts 3 s after
    /// StartGame.
    /// </summary>
    private IEnumerator PlayNewOptionSound()
    {
        var addToThePlanet = 2f;

        yield return new WaitForSeconds(1f);

        if (level != newLevel)
        {
            newLevel = level;

            CreateRandomOutsideCitizen();
        }

        yield return new WaitForSeconds(addToThePlanet);

        CreateButtons();
    }

    public void PlayCongratsSound()
    {
        aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
    }

    /// <summary>
    /// Called when a cloud is released over the land. Its id is looked up among the good values
    /// first, then the bad ones; an id in neither list does nothing. A good match scores the round
    /// and records success for that value. A bad match sends one land citizen out, flashes the land
    /// red, returns the cloud to its slot and counts as wrong.
    /// </summary>
    void OptionDroppedOnLand(DragUI droppedCitizenValue)
    {
        Debug.LogWarning("<challenge><ac> = OptionDroppedOnLand() - Validating citizen value");

        CitizenValue goodCitizenValue =
            goodValuesOptions.Find(citizenValue => citizenValue.name == droppedCitizenValue.id);

        CitizenValue badCitizenValue = badValuesOptions.Find(citizenValue => citizenValue.name == droppedCitizenValue.id);

        if (goodCitizenValue != null)
        {
            CorrectAnswer(droppedCitizenValue);

            Debug.Log($"<challenge><ac> = GOD {goodCitizenValue.name} {goodCitizenValue.acchievementID}");

            ChallengeController.instance.SetOptionInCardOnlySuccess(goodCitizenValue.name,
                goodCitizenValue.acchievementID);
        }
        else if (badCitizenValue != null)
        {
            RemoveACitizenFromLand();
            badParticles.Emit();
            StartCoroutine(AnimateNegativeLand());

            droppedCitizenValue.ResetPosition();
            WrongAnswer(droppedCitizenValue);
        }
    }

    /// <summary>
    /// Reports every cloud on screen, not just the dropped one, with the same result and each
    /// cloud's own card key; on a wrong drop, the good clouds of that round are reported as false
    /// too.
    /// </summary>
    void ProcessConceptsInClouds(bool result)
    {
        Debug.LogWarning($"<challenge><ac> = ProcessConceptsInClouds() {result}");

        foreach (var cloud in currentClouds)
        {
            Debug.LogWarning($"<challenge><ac> = {cloud.card} {cloud.id}");

            ChallengeController.instance.SetOptionInCard(cloud.id, result, cloud.card);
        }
    }

    /// <summary>
    /// When the count reaches the round's quota, the clouds start leaving after 1 s; at level 1,
    /// the first good drop makes the count 1 and the second makes it 2, which triggers
    /// CleanButtons. Any earlier AnimateCorrectAnswer is stopped and replaced, so only the newest
    /// one runs the end-of-round check.
    /// </summary>
    void CorrectAnswer(DragUI droppedCitizenValue)
    {
        Debug.Log("<challenge> - CorrectAnswer");

        UIViewsController.instance.HideHandHint(null);

        currentGoodValuesAddedOnLevel++;

        if (currentGoodValuesAddedOnLevel == goodValuesToAddByLevel[level])
        {
            StartCoroutine(CleanButtons());
        }

        if (animatingCorrect != null)
        {
            StopCoroutine(animatingCorrect);
        }

        animatingCorrect = AnimateCorrectAnswer(droppedCitizenValue);
        StartCoroutine(animatingCorrect);
        ProcessConceptsInClouds(true);
    }

    IEnumerator animatingCorrect;

    /// <summary>
    /// Hides the dropped cloud, pulses the planet, brings one outside citizen in and emits stars at
    /// the drop point. Level 0 starts with 2 on land and needs one good drop per round, so three
    /// rounds without wrong drops bring the land to 5 and advance to level 1.
    /// </summary>
    IEnumerator AnimateCorrectAnswer(DragUI droppedCitizenValue)
    {
        PlayCongratsSound();

        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));

        //Animation to the citizen value dropped on the planet
        droppedCitizenValue.gameObject.SetActive(false);

        //Animate planet
        AnimatePlanetReaction();

        MakeAHappyCitizen();

        //Animate particles
        starParticles.transform.position = droppedCitizenValue.lastPosition;
        starParticles.Emit();

        yield return new WaitForSeconds(1f);

        // Checked after the wait, so both the drop count and the land count are read as they stand
        // 1 s later. A new round starts whether or not the level rises.
        if (currentGoodValuesAddedOnLevel == goodValuesToAddByLevel[level])
        {
            if (internalCitizen.Count >= communityByLevel[level])
            {
                level++;
                ChallengeController.instance.leverBar.IncreaseLevelBar();
            }

            StartCoroutine(SetNewOption());
        }
    }

    /// <summary>
    /// Used both for bad values dropped on the land and for any cloud released outside the land;
    /// only the first case also removes a citizen. Plays the wrong sound and reports all clouds as
    /// failed.
    /// </summary>
    void WrongAnswer(DragUI droppedCitizenValue)
    {
        Debug.Log("<challenge> - WrongAnswer");

        UIViewsController.instance.HideHandHint(null);

        StartCoroutine(AnimateWrongAnswer());
        ProcessConceptsInClouds(false);
    }

    IEnumerator AnimateWrongAnswer()
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));

        yield return null;
    }

    /// <summary>
    /// Starts a round: clears the good-drop count, then begins the delayed spawn and cloud
    /// creation.
    /// </summary>
    void StartGame()
    {
        ChallengeController.instance.ShowUICanvas();

        currentGoodValuesAddedOnLevel = 0;

        StartCoroutine(PlayNewOptionSound());
    }

    /// <summary>
    /// Each cloud is parented to a slot of the chosen layout, wired to the drop handlers, labelled,
    /// given its value audio and a UIInfoCloudOption, then placed off-screen horizontally and slid
    /// into its slot.
    /// </summary>
    void CreateButtons()
    {
        currentClouds = new List<UIInfoCloudOption>();
        
        int amountOfOptions = optionsByLevel[level];

        Transform[] buttonPositions = new Transform[] { };
        switch (amountOfOptions)
        {
            case 2:
                twoButtonsContainer.SetActive(true);
                buttonPositions = twoButtons;
                break;
            case 3:
                // Picks one of the two three-cloud layouts with about even odds.
                if (Random.Range(0f, 1f) > 0.5f)
                {
                    threeButtonsContainerV1.SetActive(true);
                    buttonPositions = threeButtonsV1;
                }
                else
                {
                    threeButtonsContainerV2.SetActive(true);
                    buttonPositions = threeButtonsV2;
                }

                break;
            case 4:
                fourButtonsContainer.SetActive(true);
                buttonPositions = fourButtons;
                break;
        }

        // Good values come first in this list, so they always fill the first slots of the layout.
        List<CitizenValue> citizenValues = GetCitizenValuesForLevel();
        currentButtons = new List<GameObject>();

        float screenWidth = Screen.width;
        for (int i = 0; i < amountOfOptions; i++)
        {
            GameObject cloudButton = Instantiate(cloudButtonPrefab, buttonPositions[i]);
            DragUI dragUIScr = cloudButton.GetComponent<DragUI>();
            dragUIScr.m_EventSystem = eventSystems;
            dragUIScr.m_Raycaster = graphicRaycaster;

            dragUIScr.id = citizenValues[i].name;

            dragUIScr.actionDroppedOnTarget = new Action<DragUI>((droppedOption) =>
            {
                Debug.Log("Dropped on land");
                OptionDroppedOnLand(droppedOption);
            });
            dragUIScr.actionDroppedOnWrongTarget = new Action<DragUI>((droppedOption) =>
            {
                Debug.Log("Dropped out of land");
                WrongAnswer(droppedOption);
            });

            //Localization
            string acchievementText = "";
            acchievementText = GetCapitalizedCitizenValueName(citizenValues[i]);
            Debug.Log($"<challenge><value> " + citizenValues[i].name);
            
            cloudButton.GetComponentInChildren<Text>().text = acchievementText;

            // The clip name is the key lowercased without its prefix, so value_cheer_up looks up
            // cheer_up.
            dragUIScr.audioClip =
                soundsVfs.Get<AudioClip>(citizenValues[i].name.ToLower().Replace("value_", ""), true);

            UIInfoCloudOption currentCloud = cloudButton.AddComponent<UIInfoCloudOption>();
            currentCloud.id = citizenValues[i].name;
            currentCloud.card = citizenValues[i].acchievementID;
            
            currentButtons.Add(cloudButton);
            
            currentClouds.Add(currentCloud);

            // Start x: cloud 0 enters from -Screen.width / 2 and cloud 2 from 1.5 × Screen.width,
            // both -500 and 1500 on a 1000-pixel screen. Cloud 1 enters from the right when there
            // are two clouds and from a random side otherwise; cloud 3 keeps x at 0.
            Transform cloudButtonTransform = cloudButton.transform;
            var   originX = 0f;
            if (i == 0)
            {
                originX = -screenWidth / 2f;
            }
            else if(i == 2 || i == 1)
            {
                if (amountOfOptions == 2 || i == 2)
                {
                    originX = screenWidth * 1.5f;
                }
                else
                {
                    originX = Random.Range(0f, 1f) > 0.5f ? screenWidth * 1.5f : -screenWidth / 2f;
                }
            }

            // Zeroing localPosition first puts the cloud on its slot's y before only x is moved
            // off-screen; AnimateCloudOptionMovement then lerps localPosition back to zero.
            cloudButtonTransform.localPosition = Vector2.zero;
            cloudButtonTransform.position = new Vector2(originX, cloudButtonTransform.position.y);
            StartCoroutine(AnimateCloudOptionMovement(cloudButtonTransform, dragUIScr));
        }

        // Runs a frame later, after best fit has sized every label.
        StartCoroutine(SetAllCloudsTextSizeEquals());
    }

    /// <summary>
    /// Takes goodValuesToAddByLevel[level] good values and fills the remaining slots with bad
    /// values, each from its own running index that wraps to 0 at the end of its list. At level 1
    /// with goodOptionsIndex at 28, the last good entry is taken, the index wraps to 0 for the
    /// second good value, and then one bad value follows.
    /// </summary>
    List<CitizenValue> GetCitizenValuesForLevel()
    {
        List<CitizenValue> citizenValues = new List<CitizenValue>();

        for (int i = 0; i < goodValuesToAddByLevel[level]; i++)
        {
            if (goodOptionsIndex >= goodValuesOptions.Count || goodOptionsIndex == -1)
            {
                goodOptionsIndex = 0;
            }

            citizenValues.Add(goodValuesOptions[goodOptionsIndex++]);
        }

        for (int i = 0; i < optionsByLevel[level] - goodValuesToAddByLevel[level]; i++)
        {
            if (badOptionsIndex >= badValuesOptions.Count || badOptionsIndex == -1)
            {
                badOptionsIndex = 0;
            }

            citizenValues.Add(badValuesOptions[badOptionsIndex++]);
        }

        return citizenValues;
    }

    /// <summary>
    /// Looks up the localized label and upper-cases its first character, leaving the rest as it is.
    /// </summary>
    string GetCapitalizedCitizenValueName(CitizenValue citizenValue)
    {
        char[] characters = DataController.instance.GetTextActivities(citizenValue.name).ToString().ToCharArray();
        characters[0] = char.ToUpper(characters[0]);
        return new string(characters);
    }

    /// <summary>
    /// Waits 1 s, slides every cloud out, then after another second hides all four layout
    /// containers.
    /// </summary>
    IEnumerator CleanButtons()
    {
        yield return new WaitForSeconds(1f);
        if (currentButtons != null)
        {
            foreach (var cloudButton in currentButtons)
            {
                StartCoroutine(AnimateCloudOptionMovementOut(cloudButton.transform));
            }

            currentButtons.Clear();
        }
        yield return new WaitForSeconds(1f);

        twoButtonsContainer.SetActive(false);
        threeButtonsContainerV1.SetActive(false);
        threeButtonsContainerV2.SetActive(false);
        fourButtonsContainer.SetActive(false);
    }

    /// <summary>
    /// Eases localPosition to the slot over 1 s of scaled time; once there, the world position
    /// becomes the cloud's drag home. The first good cloud to arrive while showHandHint is set gets
    /// a drag hint toward handEnd.
    /// </summary>
    IEnumerator AnimateCloudOptionMovement(Transform buttonTransform, DragUI dragUIScr)
    {
        float interpolator = 0.0f;
        float duration = 1f;

        Vector2 initialPosition = buttonTransform.localPosition;
        Vector2 finalPosition = Vector2.zero;
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;
            var easedInterpolator = LerpUtils.EaseOut(interpolator);

            buttonTransform.localPosition = Vector2.Lerp(initialPosition, finalPosition, easedInterpolator);
            yield return null;
        }

        dragUIScr.forcedInitialPosition = true;
        dragUIScr.SetInitialPosition(buttonTransform.position);

        if (new List<string>(goodValues).Contains(dragUIScr.id) && showHandHint)
        {
            UIViewsController.instance.ShowHandHint(dragUIScr.transform, handEnd, 2f, 25f, true, UIViewsController.HHMode.DRAG);
            showHandHint = false;
        }
    }
    
    /// <summary>
    /// Restarts the pulse, stopping one that is already running.
    /// </summary>
    private void AnimatePlanetReaction()
    {
        if(planetScale != null)
        {
            StopCoroutine(planetScale);
        }

        planetScale = ScaleUpPlanet();
        StartCoroutine(planetScale);
    }

    IEnumerator planetScale;

    /// <summary>
    /// Scales to 1.075 times the current scale in 0.125 s, then back over 1.25 s. The start scale
    /// is read when the coroutine begins.
    /// </summary>
    private IEnumerator ScaleUpPlanet()
    {
        var interpolator = 0f;
        var duration = 0.125f;

        var initialScale = planet.localScale;
        var finalScale = initialScale * 1.075f;

        var interpolatorEased = 0f;

        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / duration;
            interpolatorEased = LerpUtils.EaseOut(interpolator);

            planet.localScale = Vector2.Lerp(initialScale, finalScale, interpolatorEased);

            yield return null;
        }

        interpolator = 0f;
        duration = 1.25f;

        while (interpolator < 1f)
        {
            interpolator += Time.deltaTime / duration;
            interpolatorEased = LerpUtils.EaseIn(interpolator);

            planet.localScale = Vector2.Lerp(finalScale, initialScale, interpolatorEased);

            yield return null;
        }
    }

    /// <summary>
    /// Moves the cloud off the nearer side over 0.4 s, keeping its y: x right of Screen.width / 2
    /// goes to 1.5 × Screen.width, otherwise to -Screen.width / 2. The cloud is destroyed on
    /// arrival.
    /// </summary>
    IEnumerator AnimateCloudOptionMovementOut(Transform buttonTransform)
    {
        float interpolator = 0.0f;
        float duration = 0.4f;

        Vector2 initialPosition = buttonTransform.position;
        Vector2 finalPosition = new Vector2(buttonTransform.position.x > Screen.width / 2f ? Screen.width * 1.5f : -Screen.width / 2, initialPosition.y);
        Debug.Log("<challenge> - Final position: " + finalPosition);
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;
            var easedInterpolator = LerpUtils.EaseOut(interpolator);

            buttonTransform.position = Vector2.Lerp(initialPosition, finalPosition, easedInterpolator);
            yield return null;
        }

        Destroy(buttonTransform.gameObject);
    }

    /// <summary>
    /// Waits one frame so the layout can fit the text first. The smallest fitted size among the
    /// clouds is applied to all clouds with best fit turned off.
    /// </summary>
    IEnumerator SetAllCloudsTextSizeEquals()
    {
        yield return null;

        // 0 means no size found yet, so the first cloud's fitted size always replaces it.
        int smallestFontSizeInChildrens = 0;

        List<Text> cloudTexts = new List<Text>();
        foreach (var cloud in currentButtons)
        {
            Text cloudText = cloud.GetComponentInChildren<Text>();
            cloudTexts.Add(cloudText);

            int fittedFontSize = cloudText.cachedTextGenerator.fontSizeUsedForBestFit;
            if (smallestFontSizeInChildrens == 0 || fittedFontSize < smallestFontSizeInChildrens)
            {
                smallestFontSizeInChildrens = fittedFontSize;
            }
        }

        foreach (var cloudText in cloudTexts)
        {
            cloudText.resizeTextForBestFit = false;
            cloudText.fontSize = smallestFontSizeInChildrens;
        }
    }

    #region Planet
    
    /// <summary>
    /// Resets the land's screen fraction, which GetLandFreeSpace reads, then places
    /// initialHappyCitizen citizens at free land spots with happy faces. Each face controller gets
    /// the six emotion prefabs before any expression is set, and each citizen joins internalCitizen
    /// before the next spot is picked, so spacing holds between them.
    /// </summary>
    void CreateRandomHappyCitizen()
    {
        var happyEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/happy");
        var angryEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/angry");
        var sadEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/sad");
        var fearEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/fear");
        var disgustedEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/disgusted");
        var surprisedEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/surprised");
        
        currentPlanetScreenPercentage = initialPlanetScreenPercentage;

        for (int i = 0; i < initialHappyCitizen; i++)
        {
            GameObject newCitizen = Instantiate(citizenModel, planetLandContainer);
            newCitizen.SetActive(true);
            Transform citizenTransform = newCitizen.transform;
            citizenTransform.position = GetLandFreeSpace();
            
            newCitizen.GetComponent<FaceExpressionUIController>().Init(happyEmotingsPrefab, angryEmotingsPrefab, sadEmotingsPrefab, fearEmotingsPrefab, disgustedEmotingsPrefab, surprisedEmotingsPrefab);
            
            internalCitizen.Add(newCitizen);

            newCitizen.GetComponent<FaceExpressionUIController>().SetAGoodExpression();

        }
    }

    /// <summary>
    /// The growth fraction is internalCitizen.Count / communityByLevel[level], or 0 while the land
    /// holds no more than initialHappyCitizen. The screen fraction used for free spots jumps at
    /// once by that share from initial to final, while the land scale moves to 1 + fraction × 0.4
    /// over 2 s. At level 0 with 3 on land, 3 / 5 = 0.6 gives a scale of 1.24; with 2 on land the
    /// scale returns to 1.
    /// </summary>
    IEnumerator UpdateLandSize()
    {
        currentPlanetScreenPercentage = initialPlanetScreenPercentage +
                                        (finalPlanetScreenPercentage - initialPlanetScreenPercentage) *
                                        (internalCitizen.Count > initialHappyCitizen ? (float)internalCitizen.Count / communityByLevel[level] : 0f);

        float interpolator = 0.0f;

        float duration = 2f;

        float interpolatorEased;

        float scaleToApply = 0.4f;

        Vector2 lastScale = planetLand.localScale;

        Vector2 newScale = Vector2.one + Vector2.one * (internalCitizen.Count > initialHappyCitizen ? (float)internalCitizen.Count / communityByLevel[level] : 0f) * scaleToApply;
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;

            interpolatorEased = LerpUtils.Smootherstep(interpolator);

            planetLand.localScale = Vector2.Lerp(lastScale, newScale, interpolatorEased);

            yield return null;
        }
    }

    /// <summary>
    /// Picks random points in a square centred on planetLand whose half-side is Screen.width ×
    /// (current fraction.x − landPadding) / 2, repeating until no land citizen lies within
    /// Screen.width × distanceBetweenCitizen. A 1000-pixel width, a fraction of 0.6 and padding of
    /// 0.3 give a half-side of 150 pixels and a minimum gap of 50.
    /// </summary>
    Vector2 GetLandFreeSpace()
    {
        float x = Screen.width * (currentPlanetScreenPercentage.x - landPadding) / 2;
        float y = Screen.width * (currentPlanetScreenPercentage.x - landPadding) / 2;

        Vector2 freeSpace;
        bool isRepeated;
        do
        {
            freeSpace = planetLand.position;
            freeSpace.x += Random.Range(-x, x);
            freeSpace.y += Random.Range(-y, y);

            isRepeated = false;

            foreach(GameObject citizen in internalCitizen)
            {
                if(Vector2.Distance(citizen.transform.position, freeSpace) < (Screen.width * distanceBetweenCitizen))
                {
                    isRepeated = true;
                }
            }
        } while (isRepeated);

        return freeSpace;
    }

    #endregion

    #region Outside Citizen

    /// <summary>
    /// Spawns enough outside citizens to reach communityByLevel[level] together with those on land,
    /// and none if the land already holds that many. Each gets a bad expression and walks in to its
    /// target over 4 s.
    /// </summary>
    void CreateRandomOutsideCitizen()
    {
        int difference = communityByLevel[level] - internalCitizen.Count;
        List<Vector2> crowdedPositions = new List<Vector2>();
        
        var happyEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/happy");
        var angryEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/angry");
        var sadEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/sad");
        var fearEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/fear");
        var disgustedEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/disgusted");
        var surprisedEmotingsPrefab = Resources.Load<GameObject>("Prefabs/Emotions/surprised");
        
        for (int i = 0; i < difference; i++)
        {
            GameObject newCitizen = Instantiate(citizenModel, outsideCitizenContainer);
            newCitizen.SetActive(true);
            Transform citizenTransform = newCitizen.transform;

            newCitizen.GetComponent<FaceExpressionUIController>().Init(happyEmotingsPrefab, angryEmotingsPrefab, sadEmotingsPrefab, fearEmotingsPrefab, disgustedEmotingsPrefab, surprisedEmotingsPrefab);

            Vector2 targetPoint = GetOutsideFreeSpace(crowdedPositions);

            // New citizens are still at their starting points while they walk, so their targets
            // are collected here and passed as an exclusion list to keep the targets apart.
            crowdedPositions.Add(targetPoint);

            outsideCitizen.Add(newCitizen);

            newCitizen.GetComponent<FaceExpressionUIController>().SetABadExpression();

            Vector2 initialPosition = targetPoint;
            // Targets right of the screen middle start half a screen further right; the others
            // start half a screen further left.
            initialPosition.x += (targetPoint.x > Screen.width / 2 ? Screen.width / 2 : -Screen.width / 2);

            citizenTransform.position = initialPosition;

            StartCoroutine(MoveCitizenToNewPosition(citizenTransform, targetPoint));
        }
    }
    
    /// <summary>
    /// Picks a point on a random side of planetLand on each axis, offset between the outside
    /// fraction's half-width and a padding-based outer limit. It retries while the point is too
    /// close to any outside citizen or to any point in excludeList. Width 1000, an outside fraction
    /// of 0.5 and phone paddings of 0.7 and 0.65 give x offsets of 250 to 350 and y offsets of 250
    /// to 325 pixels.
    /// </summary>
    Vector2 GetOutsideFreeSpace(List<Vector2> excludeList = null)
    {
        float x = Screen.width * (outsidePlanetScreenPercentage.x) / 2;
        float y = Screen.width * (outsidePlanetScreenPercentage.x) / 2;

        float widthPadding = WelveLorInfo.IsTablet() ? .875f : .7f;

        float heightPadding = WelveLorInfo.IsTablet() ? .6f : .65f;

        Vector2 freeSpace;
        bool isRepeated;
        do
        {
            freeSpace = planetLand.position;

            // Random.Range(0, 2) returns 0 or 1, so each side is chosen with even odds.
            if (Random.Range(0, 2) == 0)
            {
                freeSpace.x += Random.Range(x, Screen.width * widthPadding / 2);
            }
            else
            {
                freeSpace.x -= Random.Range(x, Screen.width * widthPadding / 2);
            }

            if (Random.Range(0, 2) == 0)
            {
                freeSpace.y += Random.Range(y, Screen.width * heightPadding / 2);
            }
            else
            {
                freeSpace.y -= Random.Range(y, Screen.width * heightPadding / 2);
            }

            isRepeated = false;

            foreach (GameObject citizen in outsideCitizen)
            {
                if (Vector2.Distance(citizen.transform.position, freeSpace) < (Screen.width * outsideDistanceBetweenCitizen))
                {
                    isRepeated = true;
                }
            }

            if (excludeList != null && !isRepeated)
            {
                foreach (Vector2 point in excludeList)
                {
                    if (Vector2.Distance(point, freeSpace) < (Screen.width * outsideDistanceBetweenCitizen))
                    {
                        isRepeated = true;
                    }
                }
            }
        } while (isRepeated);

        return freeSpace;
    }

    /// <summary>
    /// Moves a random outside citizen onto the land with a happy face, and does nothing if none are
    /// outside. The citizen joins internalCitizen before UpdateLandSize, so the new count sets the
    /// growth.
    /// </summary>
    void MakeAHappyCitizen()
    {
        if (outsideCitizen.Count > 0)
        {
            GameObject citizen = outsideCitizen[Random.Range(0, outsideCitizen.Count)];
            outsideCitizen.Remove(citizen);

            internalCitizen.Add(citizen);

            citizen.GetComponent<FaceExpressionUIController>().SetAGoodExpression();

            StartCoroutine(UpdateLandSize());

            Vector2 freeSpace = GetLandFreeSpace();
            StartCoroutine(MoveCitizenToNewPosition(citizen.transform, freeSpace));
        }
    }

    /// <summary>
    /// Does the reverse of MakeAHappyCitizen after a wrong drop: a random land citizen gets a bad
    /// expression, walks out, and the land shrinks to match the new count. Nothing happens if the
    /// land is empty.
    /// </summary>
    void RemoveACitizenFromLand()
    {
        if (internalCitizen.Count > 0)
        {
            GameObject citizen = internalCitizen[Random.Range(0, internalCitizen.Count)];
            internalCitizen.Remove(citizen);

            outsideCitizen.Add(citizen);

            citizen.GetComponent<FaceExpressionUIController>().SetABadExpression();
            
            StartCoroutine(UpdateLandSize());

            Vector2 freeSpace = GetOutsideFreeSpace();

            StartCoroutine(MoveCitizenToNewPosition(citizen.transform, freeSpace));
        }
    }

    /// <summary>
    /// Waits until the citizen has a UILittleCharacterAnimations child, then moves it with
    /// smootherstep over 4 s while the shared squeak loop plays, ending with AnimateSporadicJump.
    /// </summary>
    IEnumerator MoveCitizenToNewPosition(Transform citizen, Vector3 newPos)
    { 
        float interpolator = 0.0f;

        float duration = 4f;

        Vector3 lastPos = citizen.position;

        float interpolatorEased;

        UILittleCharacterAnimations citizenAnimation = null; 
        yield return new WaitWhile(() =>
        {
            citizenAnimation = citizen.GetComponentInChildren<UILittleCharacterAnimations>();
            return citizenAnimation == null;
        });

        citizenAnimation.AnimateMove();
        squeakAudioSrc.Play();
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;

            interpolatorEased = LerpUtils.Smootherstep(interpolator);

            citizen.position = Vector2.Lerp(lastPos, newPos, interpolatorEased);

            yield return null;
        }

        citizenAnimation.AnimateSporadicJump();
        squeakAudioSrc.Stop();
    }

    #endregion

    
    /// <summary>
    /// Sets the land image red and fades it linearly back to white over 0.5 s.
    /// </summary>
    IEnumerator AnimateNegativeLand()
    {
        float interpolator = 0.0f;
        float duration = 0.5f;

        planetLandImage.color = Color.red;
        
        while (interpolator < 1.0f)
        {
            interpolator += Time.deltaTime / duration;

            planetLandImage.color = Color.Lerp(Color.red, Color.white, interpolator);

            yield return null;
        }
    }
    
    //Planet Land
    public Transform planetLand;
    public Transform planetLandContainer; 
    /// <summary>
    /// Land fractions of Screen.width: its size at start, its size with a full community, and the
    /// inner edge of the outside band. The shown code reads only x.
    /// </summary>
    public Vector2 initialPlanetScreenPercentage;
    public Vector2 finalPlanetScreenPercentage;
    public Vector2 outsidePlanetScreenPercentage;
    /// <summary>
    /// Current land fraction, set in CreateRandomHappyCitizen and UpdateLandSize and read by
    /// GetLandFreeSpace.
    /// </summary>
    private UnityEngine.Vector2 currentPlanetScreenPercentage;

    //Citizen
    public GameObject citizenModel;
    public Transform outsideCitizenContainer;

    /// <summary>
    /// Tinted by AnimateNegativeLand; the two glow images get the same land sprite in Start.
    /// </summary>
    public Image planetLandImage;
    public Image planetLandGlow1Image;
    public Image planetLandGlow2Image;
}
