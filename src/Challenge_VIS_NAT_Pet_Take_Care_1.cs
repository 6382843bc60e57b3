/*
 * Runs a two-stage pet-care challenge. An introductory panel lets the player tap body-part buttons
 * to hear the companion explain each one. An activity then spawns a random dog or cat, chosen by
 * slug, zooms the camera onto it and asks for the label of the current part to be dragged onto its
 * matching box. Start loads assets through two VFS instances and sizes the UI from the canvas
 * width, and the continue button leads through StartActivity into the StartGame coroutine. Drag
 * items report through the static instance to OnCorrect or OnIncorrect, and each correct answer
 * advances phase and restarts StartGame until phase reaches 5, which completes the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using NorriRex;

public class Challenge_VIS_NAT_Pet_Take_Care_1 : Challenge
{
    /// <summary>
    /// Set in Awake and read by VIS_NAT_Pet_Take_Care_Drag to report drops and to read
    /// currentPoint; the component that wakes last owns it.
    /// </summary>
    public static Challenge_VIS_NAT_Pet_Take_Care_1 instance;

    /// <summary>
    /// The slug picks both the pet list and the currentAC code in Start.
    /// </summary>
    public enum ActivitySlug
    {
        VIS_NAT_Pet_Take_Care_1 = 0,
        VIS_NAT_Pet_Take_Care_2 = 1
    }

    [Header("Challenge_VIS_NAT_Pet_Take_Care_1")]
    public ActivitySlug slug;

    /// <summary>
    /// Passed to SetOptionInCard with every correct or wrong answer.
    /// </summary>
    [HideInInspector] public string currentAC;
    public string UNIQUE_OPTION = "UNIQUE_OPTION";

    [Header("Introductory")]
    public Color32 highliteColorOption;
    public CanvasGroup cgIntroductory;
    public Camera cameraCompanion;
    public GameObject buttonPrefab;
    public GridLayoutGroup gridContainerButtons;
    public RectTransform companionImage, buttonContinue;
    public RawImage companionRenderImage;

    /// <summary>
    /// Filled in grid order in Start; OnIntroductoryButton recolours these to mark the tapped
    /// button.
    /// </summary>
    List<Image> buttonsGridImagesBase = new List<Image>();

    /// <summary>
    /// Each key names an "icon_" sprite, the button's GameObject name and, with an "intro_" prefix,
    /// its text and voice.
    /// </summary>
    string[] gridButtons;

    [Header("Activity")]
    public CanvasGroup cgActivity;
    public Transform container3d, companion3dPosition;
    public GridLayoutGroup glgDropOptions, glgDragOptions;
    public GameObject prefabDrop, prefabDrag;
    public Transform zoomNear, zoomFar;
    public LayerMask everythingMask;
    public RawImage zoomPetRaw;
    public Camera zoomPetCam;

    List<UniversalDragNDrop> options = new List<UniversalDragNDrop>();

    /// <summary>
    /// Counts correct answers: phase 0 plays the opening line in StartGame, later rounds only move
    /// the companion, and reaching 5 ends the challenge.
    /// </summary>
    public int phase;

    private string[] pets;

    private PetRealistic obj3dPet;
    private PetRealisticDragPoints obj3dPetParts;

    /// <summary>
    /// The part the player must drag this round; the drag script compares its point name with the
    /// dropped item's name.
    /// </summary>
    public PetRealisticPoint currentPoint;
    public bool blockInteraction;

    /// <summary>
    /// Captured once, when the companion is first parented into the 3D scene, and used as the
    /// anchor for its left offset and its return tween.
    /// </summary>
    private Vector3 companionInWorldStartPosition;
    private VFS vfs, soundsVfs;
    private AudioPlayer m_audioPlayer;

    private CompanionEyes companionEyes;

    /// <summary>
    /// Base layout unit, one sixth of the canvas width, from which every grid, button and label
    /// size below is scaled.
    /// </summary>
    private float blockSize;
    private int handHint;
    /// <summary>
    /// Seconds counter that Update cycles between 0 and 10 to switch the companion's gaze.
    /// </summary>
    private float alternateLook;

    private void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
    }

    private IEnumerator Start()
    {
        // The language is forced here, so every language folder below resolves to "ES".
        DataController.lang = DataController.LANGUAGE.ES;

        SetGoState(cgIntroductory, false);
        SetGoState(cgActivity, false);

        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With a bundle manager present, paths are bundle-relative; otherwise assets load from
        // local AssetBundle folders, including the shared object-name sounds.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Realistic/");
            vfs.AddLocation("AssetBundle/Icons/Outline/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Pet_Take_Care_1/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Pet_Take_Care_1/textures/");

            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Pet_Take_Care_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Pet_Take_Care_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_NAT_Pet_Take_Care_1/Sounds/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        yield return new WaitForSeconds(0.1f);

        GetSizesCanvas(cgIntroductory.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        blockInteraction = true;

        gridButtons = new string[]
        {
            "ears",
            "eyes",
            "fur",
            "mouth",
            "paws"
        };

        AudioClip acTemp;

        //  LOAD THE ACTIVITY BY ITS NAME
        switch (slug)
        {
            case ActivitySlug.VIS_NAT_Pet_Take_Care_1:
                currentAC = "UAC_CPCICP";
                pets = new string[3] { "dog_pug", "dog_collie", "dog_shepherd" };

                break;
            case ActivitySlug.VIS_NAT_Pet_Take_Care_2:
                currentAC = "UAC_CPCICG";
                pets = new string[3] { "cat_calico", "cat_tuxedo", "cat_tabby_orange" };

                break;
        }

        // Example with widthCanvas 1080: blockSize 180, intro cells 216 with spacing 36, drop and
        // drag cells 306 by 90, drop spacing 270, drag spacing 36, zoom view 540.
        blockSize = widthCanvas / 6;

        // Three columns, so the five grid buttons wrap into rows of 3 and 2.
        gridContainerButtons.constraintCount = 3;
        gridContainerButtons.cellSize = Vector2.one * blockSize * 1.2f;
        gridContainerButtons.spacing = Vector2.one * blockSize / 5;

        glgDropOptions.cellSize = new Vector2(blockSize * 1.7f, blockSize * 0.5f);
        glgDropOptions.spacing = new Vector2(blockSize * 1.5f, blockSize * 1.5f);

        glgDragOptions.cellSize = glgDropOptions.cellSize;
        glgDragOptions.spacing = Vector2.one * blockSize * 0.2f;

        zoomPetRaw.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 3;

        companionImage.sizeDelta = new Vector2(widthCanvas, widthCanvas);
        UIViewsController.instance.DisplayRenderTexture(cameraCompanion, companionRenderImage);

        buttonContinue.sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 0.8f);
        UIViewsController.instance.DisplayRenderTexture(zoomPetCam, zoomPetRaw);

        //  CREATE THE BUTTON GRID WITH DATA
        buttonPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("btn_base");

        foreach (string name in gridButtons)
        {
            GameObject tempGridButton = Instantiate(buttonPrefab, gridContainerButtons.transform);
            tempGridButton.transform.GetChild(0).GetComponent<Image>().sprite = vfs.Get<Sprite>("icon_" + name);
            tempGridButton.name = name;
            // The lambda captures this iteration's local, so each button passes its own name, such
            // as "ears", to OnIntroductoryButton.
            tempGridButton.GetComponent<Button>().onClick.AddListener(() => { OnIntroductoryButton(tempGridButton.name); });
            tempGridButton.SetActive(true);

            buttonsGridImagesBase.Add(tempGridButton.GetComponent<Image>());
        }

        buttonContinue.GetComponent<Button>().onClick.AddListener(StartActivity);

        SetGoState(cgIntroductory, true);

        //  COMPANION INTRODUCTORY SPEECH
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_pet_vet_steps_intro"));
        UIViewsController.instance.companionMsg.ShowMessage(0);

        acTemp = soundsVfs.Get<AudioClip>("companion_pet_vet_steps_intro");
        companionVoice = new VoiceSeq(acTemp);

        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }

        anim.SetTrigger("hello");

        companionEyes = companion.GetComponent<CompanionEyes>();

        //  SET BACKGROUND SOUND
        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        aEnv.volume = 0.25f;
        aEnv.loop = true;
        aEnv.Play();

        //  SET CAMERA POSITION
        camera3D.transform.position = zoomFar.position;
        // The camera starts at zoomFar; StartGame tweens it to zoomNear each round and OnCorrectCR
        // tweens it back.
        zoomPetRaw.gameObject.SetActive(false);
    }

    private void Update()
    {
        //  BEST EFFORT - COMPANION LOOK TO CAMERA OR PET
        if (obj3dPet != null && companion3dPosition.gameObject.activeInHierarchy)
        {
            Vector3 camPos = Camera.main.transform.position;
            camPos.y = companion.transform.position.y;

            Vector3 petPos = obj3dPet.transform.position;
            petPos.y = companion.transform.position.y;

            Vector3 dir = Vector3.zero;

            // Between 0 and 5 seconds the companion faces the camera, between 5 and 10 the pet,
            // and after 10 the counter resets; both targets are flattened to the companion's
            // height so it turns only around the vertical axis.
            if (alternateLook > 0 && alternateLook < 5)
            {
                companionEyes.SetEyesTarget(Camera.main.gameObject);
                dir = camPos;
            }
            else if (alternateLook > 5)
            {
                companionEyes.SetEyesTarget(obj3dPet.gameObject);
                dir = petPos;
            }

            var rotation = Quaternion.LookRotation(dir - companion.transform.position);

            // Slerping by 1.5 × deltaTime each frame eases the turn toward the target instead of
            // snapping to it.
            companion.transform.rotation = Quaternion.Slerp(companion.transform.rotation, rotation, 1.5f * Time.deltaTime);

            if (alternateLook > 10)
                alternateLook = 0;

            alternateLook += Time.deltaTime;
        }
    }

    //  INTRODUCTORY BUTTON - UPDATE BUTTON HIGHLIGHTED AND VOICE
    public void OnIntroductoryButton(string btn)
    {
        string key = btn;

        // Strips a "_cat" suffix so cat variants share text and audio keys, for example "ears_cat"
        // becomes "ears"; the highlight below still compares against the unstripped name.
        if (key.EndsWith("_cat"))
            key = key.Replace("_cat", "");

        UIViewsController.instance.companionMsg.HideMessageNow();

        string textCompanion = DataController.instance.GetTextActivities("intro_" + key);
        UIViewsController.instance.companionMsg.SetLinesByLeght(textCompanion);
        UIViewsController.instance.companionMsg.ShowMessage(0);

        AudioClip acTemp = soundsVfs.Get<AudioClip>("intro_" + key);
        companionVoice = new VoiceSeq(acTemp);

        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }

        foreach (Image imgTemp in buttonsGridImagesBase)
        {
            // Only the image whose GameObject name equals the tapped name gets the highlight; all
            // others go back to opaque white.
            imgTemp.color = imgTemp.transform.name == btn ? highliteColorOption : new Color32(255, 255, 255, 255);
        }
    }

    //  INTRODUCTORY BUTTON - START ACTIVITY
    private void StartActivity()
    {
        // Marks the challenge as started and starts its timer before the activity panel is shown.
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();

        SetGoState(cgIntroductory, false);
        SetGoState(cgActivity, true);

        // Cuts off any introductory speech still playing before the activity sound starts.
        if (speaker.audioToSpeak != null)
            speaker.audioToSpeak.Stop();

        sounds[0].PlayOneShot(Resources.Load<AudioClip>("Sounds/Effects/water_pick"));

        // One level whose bar OnCorrect raises once per correct answer.
        ChallengeController.instance.leverBar.SetLevelInfo(new Level[] { new Level(1, 5) });

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Hides the zoom view and removes the previous round's drag labels; inactive children stay,
    /// including the label a correct drop has hidden.
    /// </summary>
    private void ClearGame()
    {
        zoomPetRaw.gameObject.SetActive(false);

        foreach (Transform tempChild in glgDragOptions.transform)
        {
            if (tempChild.gameObject.activeInHierarchy)
                Destroy(tempChild.gameObject);
        }
    }

    //  ACTIVITY - START
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // Stops a pending round if the challenge has already been flagged as finished.
        if (ChallengeController.instance.finishChallenge)
            yield break;

        //  START LOGIC
        if (obj3dPet == null)
        {
            GameObject pet = Instantiate(vfs.Get<GameObject>(pets[UnityEngine.Random.Range(0, pets.Length)]), container3d);
            MathUtils.FixObjectIntoSphere(pet, 0.3f);
            pet.transform.localRotation = Quaternion.Euler(0, 160, 0);
            pet.transform.localPosition = new Vector3(0, 0, 1);
            obj3dPet = pet.GetComponent<PetRealistic>();
            obj3dPetParts = pet.GetComponent<PetRealisticDragPoints>();
            obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);

            GameObject tempHealthCareWorld = Instantiate(vfs.Get<GameObject>("world_3d_vet"));
            tempHealthCareWorld.transform.position = new Vector3(-0.143f, -0.311f, 0.4f);
            tempHealthCareWorld.transform.rotation = Quaternion.Euler(0, -28.178f, 0);

            companion.transform.SetParent(companion3dPosition);
            companion.transform.localPosition = Vector3.zero;
            companion.transform.localScale = Vector3.one * 0.3f;
            companionInWorldStartPosition = companion3dPosition.position;

            // Once the 3D scene exists, the main camera renders the layers in everythingMask.
            Camera.main.cullingMask = everythingMask;
        }

        switch (phase)
        {
            // In the first round the companion is placed 1 unit left of its anchor, and the
            // coroutine waits for the duration returned by ShowMessageByID before building the
            // round.
            case 0:

                Vector3 companionPos = companionInWorldStartPosition;
                companionPos.x -= 1;
                companion3dPosition.position = companionPos;

                //  COMPANION SPEECH
                yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_lets_learn_pet_parts", soundsVfs, true));

                break;

            default:

                // In later rounds the companion is tweened back to the left offset, because
                // OnCorrect has moved it to the anchor.
                Vector3 companionTarget = companionInWorldStartPosition;
                companionTarget.x -= 1;
                LeanTween.move(companion3dPosition.gameObject, companionTarget, 1f).setEaseInSine();

                break;
        }

        // The activity panel stays hidden and non-interactive until ActivatePetParts runs at the
        // end of the camera tween.
        SetGoState(cgActivity, false);

        currentPoint = obj3dPetParts.GetPoint();

        //  CREATE THE DROP CATEGORY BOXES
        if (!obj3dPetParts.linesCreated)
        {
            PetRealisticPoint[] points = obj3dPetParts.GetPoints();
            // Swaps the third and fifth points to set the box order in the grid; this indexing
            // needs at least five points.
            PetRealisticPoint swap = points[2];
            points[2] = points[4];
            points[4] = swap;

            foreach (PetRealisticPoint item in points)
            {
                GameObject tempDrop = Instantiate(prefabDrop, glgDropOptions.transform);
                tempDrop.name = item.point.ToString();
                Text label = tempDrop.transform.GetChild(0).GetComponent<Text>();
                label.text = DataController.instance.GetTextNameCharacter(item.point.ToString().ToLower());
                label.fontSize = Mathf.RoundToInt(blockSize / 5);
                tempDrop.SetActive(true);

                // Matching the collider to the cell lets a drop register anywhere over the box.
                tempDrop.GetComponent<BoxCollider2D>().size = glgDropOptions.cellSize;
            }
        }

        //  CREATE THE SHUFFLED CATEGORY NAMES AND IMAGES
        options = new List<UniversalDragNDrop>();

        // The grid is on for 0.1 s so it lays out the new labels, then off so dragged labels are
        // not pulled back into the layout.
        glgDragOptions.enabled = true;

        foreach (PetRealisticPoint item in obj3dPetParts.GetPointsShuffled())
        {
            GameObject tempDrag = Instantiate(prefabDrag, glgDragOptions.transform);
            tempDrag.name = item.point.ToString();
            Text label = tempDrag.transform.GetChild(0).GetComponent<Text>();
            label.text = DataController.instance.GetTextNameCharacter(item.point.ToString().ToLower());
            label.fontSize = Mathf.RoundToInt(blockSize / 5);
            tempDrag.SetActive(true);

            tempDrag.GetComponent<BoxCollider2D>().size = glgDragOptions.cellSize;

            options.Add(tempDrag.GetComponent<UniversalDragNDrop>());
        }

        yield return new WaitForSeconds(0.1f);

        glgDragOptions.enabled = false;

        //  INSTRUCTIONS VOICE
        string text = DataController.instance.GetTextActivities("companion_drag_pet_part") + ": " + DataController.instance.GetTextNameCharacter(currentPoint.point.ToString().ToLower());
        UIViewsController.instance.companionMsg.SetLinesByLeght(text);
        UIViewsController.instance.companionMsg.ShowMessage(0);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2]
        {
            soundsVfs.Get<AudioClip>("companion_drag_pet_part"),
            soundsVfs.Get<AudioClip>("intro_" + currentPoint.point.ToString())
        }, 0.1f);

        //  ANIMATE CAMERA NEAR PET
        LeanTween.move(camera3D, zoomNear, 1f).setEaseInOutSine().setOnComplete(ActivatePetParts);
    }

    /// <summary>
    /// Shows the pet's lines to the drop boxes, or draws them on first use, then stores each
    /// label's laid-out spot as its return position before enabling the panel.
    /// </summary>
    private void ActivatePetParts()
    {
        if (obj3dPetParts.linesCreated)
        {
            obj3dPetParts.ShowLines(true);
        }
        else
        {
            obj3dPetParts.DrawLines(glgDropOptions.transform, vfs.Get<Material>("materials/lineMaterial"));
        }

        foreach (UniversalDragNDrop tempDrag in options)
        {
            tempDrag.SetInitialPositionCurrent();
        }

        SetGoState(cgActivity, true);
    }

    //  HANDLE RIGHT TOUCH
    public void OnCorrect(Transform t)
    {
        LeanTween.move(companion3dPosition.gameObject, companionInWorldStartPosition, 1f).setEaseOutSine().setDelay(2);
        // Raises the level bar once per correct drop.
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        obj3dPet.PlayVoice(1f);

        StartCoroutine(OnCorrectCR(t));
    }

    /// <summary>
    /// The dropped-on box is named after its point, so tr.name both finds the matching part and
    /// builds the "_correct" text and audio keys.
    /// </summary>
    private IEnumerator OnCorrectCR(Transform tr)
    {
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), true, currentAC);

        string id = tr.name;
        AudioClip correct = soundsVfs.Get<AudioClip>(id + "_correct");

        // The returned sequence length is added to the part's "_correct" clip length to time the
        // rest of the round.
        float audioLength = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2]
        {
            //  TOUCH SUCCESS
            GetAudioClip("Touch/card_success"),

            //  CONGRATULATIONS
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        }, 0.1f);

        yield return new WaitForSeconds(2f);

        // Aims the zoom camera at the matched part: 0.05 closer on z, fur shifted 0.1 to the left,
        // and eyes and nose lowered 0.01 for cats only.
        foreach (PetRealisticPoint item in obj3dPetParts.GetPoints())
        {
            if (item.point.ToString().ToLower() == tr.name.ToLower())
            {
                Vector3 pos = item.pointTransform.position;
                pos.z -= 0.05f;

                if (item.point == PetRealisticDragPoints.Point.Fur)
                    pos.x -= 0.1f;

                if (slug == ActivitySlug.VIS_NAT_Pet_Take_Care_2)
                {
                    switch (item.point)
                    {
                        case PetRealisticDragPoints.Point.Eyes:
                        case PetRealisticDragPoints.Point.Nose:
                            pos.y -= 0.01f;
                            break;
                    }
                }

                zoomPetCam.transform.position = pos;
                zoomPetCam.transform.LookAt(item.pointTransform);

                break;
            }
        }

        // The zoom view starts one canvas height below and slides up to the centre in 0.5 s.
        zoomPetRaw.transform.localPosition = new Vector2(0, -heightCanvas);
        zoomPetRaw.gameObject.SetActive(true);
        LeanTween.moveLocalY(zoomPetRaw.gameObject, 0, 0.5f).setEaseOutSine();

        //  HIDE POINT INDICATIVE
        tr.GetChild(1).gameObject.SetActive(false);

        //  STOP PERMIT DRAGGING
        SetGoState(cgActivity, false);

        //  HIDE LINES IN 3D PET
        obj3dPetParts.ShowLines(false);

        //  ANIMATE CAMERA MOVEMENT ZOOM OUT
        LeanTween.move(camera3D, zoomFar, 1f).setEaseInOutSine();

        //  COMPANION MSG
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(id.ToLower() + "_correct"));
        UIViewsController.instance.companionMsg.ShowMessage(0);

        //  CHANGE VOICE
        companionVoice = new VoiceSeq(correct);

        if (companionVoice != null)
        {
            speaker = companion.GetComponent<Speak>();
            speaker.PlayVoiceSeq(companionVoice);
        }

        // The wait is split in halves: with a 2 s sequence and a 3 s clip, the zoom view slides
        // away after 2.5 s and the round advances 2.5 s later.
        float totalWaitingTime = audioLength + correct.length;
        yield return new WaitForSeconds(totalWaitingTime / 2);
        LeanTween.moveLocalY(zoomPetRaw.gameObject, -heightCanvas, 0.5f).setEaseInSine();
        yield return new WaitForSeconds(totalWaitingTime / 2);

        phase++;

        // After five correct answers the pet shows love, the closing line plays, and the
        // level-completed screen uses the intro canvas.
        if (phase == 5)
        {
            zoomPetRaw.gameObject.SetActive(false);
            obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);

            yield return new WaitForSeconds(1);

            //  FINAL LINES
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_pet_vet_completed"));
            UIViewsController.instance.companionMsg.ShowMessage(0);

            AudioClip acTemp = soundsVfs.Get<AudioClip>("companion_pet_vet_completed");
            companionVoice = new VoiceSeq(acTemp);

            if (companionVoice != null)
            {
                speaker = companion.GetComponent<Speak>();
                speaker.PlayVoiceSeq(companionVoice);
            }

            // Waits for the closing clip plus 0.5 s before hiding the message and flagging the
            // challenge as finished.
            yield return new WaitForSeconds(acTemp.length + 0.5f);

            //  HERE THE ACTIVITY ENDS
            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(1, cgIntroductory.GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(cgIntroductory.GetComponent<Canvas>(), 1);

            yield break;
        }
        else
        {
            //  RANDOM EFFECT
            if (Random.Range(0, 100) > 50)
                obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
            else
                obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);

            //  RESTART NEXT PART

            StartCoroutine(StartGame());
        }
    }

    //  HANDLE WRONG TOUCH
    public void OnIncorrect(string id)
    {
        // Records the wrong answer, then stops sounds[0] so the fail feedback does not overlap the
        // instruction voice.
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), false, currentAC);

        sounds[0].Stop();

        //  TOUCH FAIL - TRY AGAIN
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2]
        {
            GetAudioClip("Touch/card_wrong"),
            ChallengeController.instance.GetAudioClipTryAgain()
        }, 0.1f);
    }

    /// <summary>
    /// Interactivity and raycast blocking switch at once; only the alpha fades, over 0.2 s, when
    /// animated is set.
    /// </summary>
    public void SetGoState(CanvasGroup cg, bool active, bool animated = false)
    {
        cg.interactable = active;
        cg.blocksRaycasts = active;

        if (animated)
        {
            LeanTween.alphaCanvas(cg, active ? 1 : 0, 0.2f);
        }
        else
        {
            cg.alpha = active ? 1 : 0;
        }
    }
}
