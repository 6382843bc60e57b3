/*
 * Runs a two-part colour-mixing challenge. In the first part the player drags two paint buckets
 * into drop zones to make a target colour. In the second part the player taps moving objects of
 * that colour for a timed round. Start sets up asset search paths, picks the colour sets from
 * activitySlug, sizes the UI from the canvas width, then starts the StartGame coroutine. StartGame
 * lays out the option buckets; OnDropBucket checks each drop and starts FillAnimation, which after
 * the second correct drop starts StartMinigame. StartMinigame advances currentPhase and calls
 * StartGame again, so currentColor, colorsCompleted, blockInteraction and currentPhase carry state
 * across that cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

public class Challenge_VIS_MAT_Color_Mixer : Challenge
{
    /// <summary>
    /// Assigned in Awake; if another instance wakes later, it replaces this reference.
    /// </summary>
    public static Challenge_VIS_MAT_Color_Mixer instance;
    /// <summary>
    /// Start and the minigame only act on "VIS_MAT_Color_Mixer_1" or "VIS_MAT_Color_Mixer_2"; any
    /// other value leaves colorTypes, colorsToFind and challengeLevels unset.
    /// </summary>
    public static string activitySlug;

    [HeaderAttribute("=== Game ===")]
    public CanvasGroup canvasGroup;
    public ParticleSystem psDropRain;
    public Text uiTextColorName, uiTextPlus;
    /// <summary>
    /// Start sizes the splash images by index, so the first is blockSize wide, the second twice
    /// that, and so on.
    /// </summary>
    public Image[] uiImageSplash;
    public Transform uiBucketContainer;
    public GridLayoutGroup dropZone;
    public BoxCollider2D dropZoneA, dropZoneB;
    public Transform[] uiDropZones;
    public RawImage uiBucketEmpty;
    /// <summary>
    /// Holds one camera per option colour, indexed by position in colorsOptionsPool, so it needs at
    /// least 3 entries for Mixer_1 and 6 for Mixer_2. Each camera's first child is the 3D bucket it
    /// renders into a RawImage.
    /// </summary>
    public Camera[] uiBucketsCamera;
    public Camera uiBucketTransparentCamera;
    public GameObject pourEffect;

    /// <summary>
    /// Local z offset that places each 3D bucket in front of the camera it is parented to.
    /// </summary>
    private float zDistanceBucket = 1.4f;
    private EmptyBucket emptyBucket;
    private ProceduralImageGroup proceduralImageGroup;

    /// <summary>
    /// Shuffled once in Start and then read in order by currentPhase, one target colour per round.
    /// </summary>
    private Colormix.ColorObject[] colorsToFind;
    private Colormix.ColorObject currentColor;
    List<Colormix.ColorObject> colorsOptionsPool = new List<Colormix.ColorObject>();
    Colormix.ColorTypes colorTypesDatabase = new Colormix.ColorTypes();

    /// <summary>
    /// True only until the colour intro in StartGame has run once.
    /// </summary>
    private bool teachColors;
    private Colormix.ColorObject[] colorTypes;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    private VFS vfs;
    private string instruction = "";
    private VFS soundsVfs;

    /// <summary>
    /// Raised while the intro, the question and the fill animations run. Lowered at the end of
    /// StartGame and after a first correct drop has finished pouring.
    /// </summary>
    public bool blockInteraction;
    /// <summary>
    /// Layout unit equal to a fifth of the canvas width. For example, a width of 1000 gives 200:
    /// the empty bucket becomes 300x300, the colour-name font 67 and the plus sign font 133.
    /// </summary>
    private float blockSize;
    /// <summary>
    /// currentLevel indexes challengeLevels; currentPhase indexes colorsToFind and rises by one
    /// after each minigame.
    /// </summary>
    private int currentLevel, currentPhase;
    public Transform dropLocation;
    /// <summary>
    /// Counts correct drops in the current round; reaching 2 completes the mix.
    /// </summary>
    private int colorsCompleted;
    [HideInInspector] public string slugCard;
    /// <summary>
    /// The enum member's name is stored in slugCard and passed to SetOptionInCard.
    /// </summary>
    [HideInInspector] public enum cards{ UAC_CMIX1, UAC_CMIX2 }

    [HeaderAttribute("=== Minigame ===")]
    public CanvasGroup canvasGroupMg;
    public Text uiTextTime, uiTextScore;
    public ParticleSystem onCorrectTouchFX;

    /// <summary>
    /// Prefab names for Mixer_1. The pool builds 5 objects per entry, which gives 45 objects;
    /// Mixer_2 builds the same count using animals instead.
    /// </summary>
    private string[] objectsList = { "box", "cone", "cube", "cylinder", "donut", "mid_sphere", "pyramid_1", "pyramid_2", "sphere" };
    private List<VIS_MAT_MovingObj> objectsPool = new List<VIS_MAT_MovingObj>();
    /// <summary>
    /// ClearMiniGame resets time to 30 and score to 0; MinigameValidateTouch never lets score drop
    /// below 0.
    /// </summary>
    private int time, score;

    /// <summary>
    /// The drag hint is shown only in the first round of the session.
    /// </summary>
    private bool showHandHint = true;
    private void Awake()
    {
        instance = this;
        proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    private void Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, assets are found through language-specific bundle
        // folders; otherwise through fixed AssetBundle paths built from the common folder,
        // activitySlug and the language code.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            
            soundsVfs.AddLocation("/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/Bucket/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/Gout/");
            vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/Splash/Assets/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Color_Mixer_Common/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Runs before the layout code below, which reads widthCanvas.
        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        teachColors = true;
        companion.SetActive(false);

        // Mixer_1 teaches the primary colours, offers red, yellow and blue buckets and asks for
        // secondary colours. Mixer_2 teaches the secondaries, offers all six and asks for
        // tertiaries.
        if (activitySlug == "VIS_MAT_Color_Mixer_1")
        {
            slugCard = ((cards)cards.UAC_CMIX1).ToString();
            challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 3) };
            instruction = "companion_lets_know_primary";
            colorTypes = colorTypesDatabase.GetPrimaryColors();
            colorsOptionsPool = new List<Colormix.ColorObject>()
            {
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.red),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.yellow),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.blue)
            };
            colorsToFind = colorTypesDatabase.GetSecondaryColors();
        }
        else if (activitySlug == "VIS_MAT_Color_Mixer_2")
        {
            slugCard = ((cards)cards.UAC_CMIX2).ToString();
            challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 6) };
            instruction = "companion_lets_know_secondary";
            colorTypes = colorTypesDatabase.GetSecondaryColors();
            colorsOptionsPool = new List<Colormix.ColorObject>()
            {
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.red),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.yellow),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.blue),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.green),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.orange),
                new Colormix.ColorObject(Colormix.ColorObject.ColorName.purple),
            };
            colorsToFind = colorTypesDatabase.GetTertiaryColors();
        }

        // The transparent bucket is parented to its own camera and shown in uiBucketEmpty. Its
        // EmptyBucket component is what FillAnimation fills.
        Transform t = Instantiate(vfs.Get<GameObject>("bucket_transparent"), uiBucketTransparentCamera.transform).transform;
        t.localPosition = new Vector3(0, -0.5f, zDistanceBucket);
        t.localScale = Vector3.one;
        t.localRotation = Quaternion.identity;
        emptyBucket = t.GetComponent<EmptyBucket>();
        UIViewsController.instance.DisplayRenderTexture(uiBucketTransparentCamera, uiBucketEmpty);

        foreach (var i in uiImageSplash)
        {
            i.sprite = vfs.Get<Sprite>("Splash/Assets/paint_splash");
            i.gameObject.SetActive(false);
        }

        // Gives the loaded PaintSpit material the drop icon as its texture before assigning it to
        // the rain particles.
        Material psMat = vfs.Get<Material>("PaintSpit");
        psMat.mainTexture = vfs.Get<Texture>("icon_drop");
        psDropRain.GetComponent<ParticleSystemRenderer>().material = psMat;

        // Shuffling once per session randomises the order of target colours that currentPhase
        // walks through.
        MathUtils.Shuffle(colorsToFind);

        blockSize = widthCanvas / 5f;
        uiBucketEmpty.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 1.5f;
        uiTextColorName.fontSize = Mathf.RoundToInt(blockSize / 3);
        uiTextPlus.fontSize = Mathf.RoundToInt(blockSize / 1.5f);
        // Each drop cell is one block wide and one and a half blocks tall, one block apart. Each
        // child's collider is resized to match its cell.
        dropZone.cellSize = new Vector2(blockSize, blockSize * 1.5f);
        dropZone.spacing = new Vector2(blockSize, 0f);
        foreach (Transform i in dropZone.transform)
        {
            BoxCollider2D collider = i.GetComponent<BoxCollider2D>();
            if (collider != null)
            {
                collider.size = new Vector2(dropZone.cellSize.x, dropZone.cellSize.y);
            }
        }

        proceduralImageGroup.Set(blockSize / 20f, blockSize / 4f);

        uiTextTime.fontSize = Mathf.RoundToInt(blockSize / 3);
        uiTextScore.fontSize = Mathf.RoundToInt(blockSize / 3);

        // f starts at 1, so the splash sizes go blockSize, 2*blockSize, 3*blockSize, and so on.
        int f = 1;
        foreach (var i in uiImageSplash)
        {
            i.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * f;
            f++;
        }

        pourEffect.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize / 6f;          

        // Resets the board before the first round; StartGame calls ClearGame again after its
        // delay.
        ClearGame();
        StartCoroutine(StartGame());
    }
    /// <summary>
    /// Showing fades alpha to 1 over one second, while hiding is instant. Interactable and raycast
    /// blocking switch immediately either way, so a fading-in group accepts input before it is
    /// fully visible.
    /// </summary>
    private void CanvasSetActive(CanvasGroup cg, bool state)
    {
        if (state)
        {
            LeanTween.alphaCanvas(cg, 1, 1);
        }
        else
        {
            cg.alpha = 0;
        }

        cg.interactable = state;
        cg.blocksRaycasts = state;
    }
    #region GAME
    /// <summary>
    /// Resets a round. It hides the game canvas, destroys the option bucket UI, destroys the 3D
    /// bucket under each camera, destroys the first child of each drop zone, re-enables both drop
    /// colliders and resets the minigame counters.
    /// </summary>
    private void ClearGame()
    {
        CanvasSetActive(canvasGroup, false);
        colorsCompleted = 0;
        dropLocation = null;
        uiTextColorName.text = "";

        foreach (Transform i in uiBucketContainer)
        {
            Destroy(i.gameObject);
        }

        foreach (var i in uiBucketsCamera)
        {
            if (i.transform.childCount != 0)
                Destroy(i.transform.GetChild(0).gameObject);
        }

        foreach (var i in uiDropZones)
        {
            if (i.transform.childCount != 0)
                Destroy(i.transform.GetChild(0).gameObject);
        }

        dropZoneA.enabled = true;
        dropZoneB.enabled = true;

        ClearMiniGame();
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // sounds[0] carries the background music; StartMinigame swaps it and this call swaps it
        // back.
        sounds[0].clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        sounds[0].Play();

        // Read before the win check; after currentLevel advances below, level is not re-read in
        // this run.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // On a won level, currentLevel advances. Passing the last level sets finishChallenge,
        // which skips the round setup below. The level-complete view is shown for
        // timeShowLevelCompleted seconds.
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            currentLevel += 1;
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
            ChallengeController.instance.ShowUICanvas();

            blockInteraction = true;
            // The intro runs once. Each companion message is awaited for its returned duration
            // plus one second, then each teaching colour is demonstrated in turn.
            if (teachColors)
            {
                psDropRain.Play();

                teachColors = false;
                companion.SetActive(true);
                yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_lets_learn_mix_colors", soundsVfs, true) + 1);
                yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID(instruction, soundsVfs, true) + 1);
                companion.SetActive(false);

                psDropRain.Stop();

                foreach (Colormix.ColorObject co in colorTypes)
                {
                    // For each demo colour, a bucket is placed at (0,-1,0) and its child meshes
                    // are tinted. A drop starts 4 units above it and falls to 0.5 above over one
                    // second, with the slime sound at 0.8 s and the splash at 1 s.
                    GameObject bucketObj = Instantiate(vfs.Get<GameObject>("bucket_paint"));
                    Transform bucket = bucketObj.transform;
                    bucket.position = new Vector3(0, -1, 0);
                    bucket.localScale = Vector3.one;
                    bucket.localRotation = Quaternion.Euler(0f, Random.Range(-90, 90), 0f);
                    foreach (Transform t in bucket)
                        t.GetComponent<MeshRenderer>().material.color = co.GetColor();

                    uiTextColorName.color = co.GetColor();
                    uiTextColorName.GetComponent<Shadow>().effectColor = Color32.Lerp(co.GetColor(), Color.black, 0.3f);
                    uiTextColorName.text = DataController.instance.GetTextWords(co.GetColorName(false)).ToUpper();
                    yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextWords(co.GetColorName(false)), soundsVfs.Get<AudioClip>(co.GetColorName(false)), true));

                    GameObject drop = Instantiate(vfs.Get<GameObject>("Gout/paint_gout"));
                    drop.GetComponent<MeshRenderer>().material.color = co.GetColor();
                    drop.transform.position = bucket.position + Vector3.up * 4;
                    aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("water_pick"));
                    LeanTween.moveY(drop, (bucket.position.y + 0.5f), 1f).setEaseInSine();
                    yield return new WaitForSeconds(0.8f);
                    aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("slime"));
                    yield return new WaitForSeconds(0.2f);

                    // direction starts at -1 and rises by one per image, so three splashes land at
                    // heights -blockSize, 0 and blockSize, each at a random x within two blocks.
                    int direction = -1;
                    foreach (Image img in uiImageSplash)
                    {
                        img.transform.localScale = Vector2.zero;
                        img.transform.localPosition = new Vector2(UnityEngine.Random.Range(-blockSize * 2, blockSize * 2), (blockSize * direction));
                        img.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(-90, 90));
                        img.color = co.GetColor();
                        img.gameObject.SetActive(true);
                        LeanTween.scale(img.gameObject, Vector2.one, 0.3f).setEaseOutBounce();
                        direction++;
                    }
                    // Holds the splash for three seconds, then removes the demo bucket and drop
                    // and hides the splashes before the next colour.
                    yield return new WaitForSeconds(3f);
                    Destroy(bucket.gameObject);
                    Destroy(drop.gameObject);
                    foreach (Image img in uiImageSplash)
                    {
                        img.gameObject.SetActive(false);
                    }
                }
                // The level bar and timer start only after the intro has finished.
                ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
                ChallengeController.instance.challengeInitiated = true;
                ChallengeController.instance.PlayTimer();
                ChallengeController.instance.ShowUICanvas();
            }

            uiTextColorName.text = "";
            // currentPhase must stay below the length of colorsToFind.
            currentColor = colorsToFind[currentPhase];
            RectTransform correctOptionHandHint = null;

            // Reshuffling each round moves the correct buckets to new grid positions.
            MathUtils.Shuffle(colorsOptionsPool);
            int c = 0;

            // The grid layout is switched on only to place the buckets. It is switched off after
            // SetInitialPosition, so it no longer repositions them.
            GridLayoutGroup glg = uiBucketContainer.GetComponent<GridLayoutGroup>();
            glg.enabled = true;
            glg.cellSize = new Vector2(blockSize, blockSize);
            glg.spacing = new Vector2(blockSize / 9f, blockSize / 9f);
            List<VIS_MAT_BucketDrag> bucketComponent = new List<VIS_MAT_BucketDrag>();
            foreach (Colormix.ColorObject co in colorsOptionsPool)
            {
                // Each option gets a tinted 3D bucket under camera c and a UI bucket whose
                // RawImage shows that camera's render texture.
                Transform t = Instantiate(vfs.Get<GameObject>("Bucket/bucket_paint"), uiBucketsCamera[c].transform).transform;
                t.localPosition = new Vector3(0, -0.5f, zDistanceBucket);
                t.localScale = Vector3.one;
                t.localRotation = Quaternion.Euler(0f, Random.Range(-90, 90), 0f);
                foreach (Transform b in t)
                    b.GetComponent<MeshRenderer>().material.color = co.GetColor();

                Transform bucketObj = Instantiate(vfs.Get<GameObject>("Prefab/Bucket"), uiBucketContainer).transform;
                UIViewsController.instance.DisplayRenderTexture(uiBucketsCamera[c], bucketObj.GetComponent<RawImage>());
                VIS_MAT_BucketDrag bucket = bucketObj.GetComponent<VIS_MAT_BucketDrag>();

                // A bucket becomes the hint target when its name matches any colour in the
                // target's mix. The break only leaves the inner loop, so the last matching bucket
                // in shuffled order wins. For example, if the mix lists red and yellow and the
                // order is yellow, blue, red, the hint points at red.
                if (showHandHint)
                {
                    foreach (var j in currentColor.GetMix())
                    {
                        if (j.ToString() == co.GetColorName(false))
                        {
                            correctOptionHandHint = bucketObj.GetComponent<RectTransform>();
                            break;
                        }
                    }
                }

                // Initialises the drag component with its colour and the block size.
                bucket.Init(co, blockSize);
                bucketComponent.Add(bucket);
                // Moving camera c also moves its child bucket, spacing each camera-and-bucket pair
                // 10 units apart on x.
                uiBucketsCamera[c].transform.position = new Vector3(10 * c, 0, -100);
                c++;
            }

            // Gives the grid layout a frame to place the buckets before the hint and
            // SetInitialPosition read their positions.
            yield return new WaitForSeconds(0.1f);
            if(showHandHint)
            {
                showHandHint = false;
                // The hint drags from a correct bucket to drop zone A.
                UIViewsController.instance.ShowHandHint(correctOptionHandHint, dropZoneA.transform, 2f, 25f, true, UIViewsController.HHMode.DRAG);
            }
            foreach (VIS_MAT_BucketDrag b in bucketComponent)
                b.SetInitialPosition();
            glg.enabled = false;
            CanvasSetActive(canvasGroup, true);
            // The question combines the localized prompt with the lower-cased colour word and
            // plays the two clips in sequence. Interaction is unblocked only after its duration.
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextActivities("companion_what_colors_should_mix") + " " + DataController.instance.GetTextWords(currentColor.GetColorName(false)).ToLower() + "?", new AudioClip[] { soundsVfs.Get<AudioClip>("companion_what_colors_should_mix"), soundsVfs.Get<AudioClip>(currentColor.GetColorName(false)) }, false));
        }
        // Also reached when the challenge has finished, leaving interaction unblocked.
        blockInteraction = false;
    }

    /// <summary>
    /// Ignores drops made while dropLocation is null, which ClearGame sets.
    /// </summary>
    public void OnDropBucket(VIS_MAT_BucketDrag drag)
    {
        if (dropLocation == null)
            return;

        bool correct = false;

        // A drop is correct when the dragged colour's name, taken with GetColorName(true), equals
        // any entry of the target's mix.
        foreach (var i in currentColor.GetMix())
        {
            if (drag.colorObj.GetColorName(true) == i.ToString())
            {
                correct = true;
                break;
            }
        }

        if (correct)
        {
            UIViewsController.instance.HideHandHint();
            // A zone named "ColorA" tilts the bucket to -40 degrees and disables zone A's
            // collider; any other zone name tilts it to +40 and disables zone B's.
            string loc = dropLocation.name;
            drag.transform.SetParent(dropLocation);

            if (loc == "ColorA")
            {
                drag.transform.localRotation = Quaternion.Euler(0, 0, -40);
                dropZoneA.enabled = false;
            }
            else
            {
                drag.transform.localRotation = Quaternion.Euler(0, 0, 40);
                dropZoneB.enabled = false;
            }

            drag.SetCompleted();

            // Stays blocked until FillAnimation finishes a half fill, or through the whole reveal
            // and minigame after the second drop.
            blockInteraction = true;
            aEnv.PlayOneShot(GetAudioClip("Touch/card_success"));
            colorsCompleted += 1;
            // The first correct drop fills the empty bucket to 50 in the dropped colour; the
            // second fills it to 100 in the target colour.
            if (colorsCompleted == 2)
            {
                aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
                StartCoroutine(FillAnimation(100, currentColor.GetColor(), drag.transform, drag.colorObj.GetColor(), loc));
            }
            else
            {
                StartCoroutine(FillAnimation(50, drag.colorObj.GetColor(), drag.transform, drag.colorObj.GetColor(), loc));
            }
            // Records the result against the target colour on the card; a wrong drop records false
            // and changes no game state.
            ChallengeController.instance.SetOptionInCard(currentColor.colorName.ToString(), true, slugCard);

        }
        else
        {
            aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong"));
            ChallengeController.instance.SetOptionInCard(currentColor.colorName.ToString(), false, slugCard);
        }
    }

    /// <summary>
    /// Spawns 30 copies of the pour effect, one every 0.02 s. Each starts half a block from the
    /// dropped bucket, to the right for ColorA and to the left otherwise. Each moves to the empty
    /// bucket over one second while shrinking to zero over two.
    /// </summary>
    private IEnumerator FillAnimation(int amount, Color32 color, Transform uiBucket, Color32 bucketColor, string loc)
    {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("water_pour_loop"));
        emptyBucket.SetFill(amount, color);
        pourEffect.GetComponent<ProceduralImage>().color = bucketColor;
        List<GameObject> drops = new List<GameObject>();

        for (int i = 0; i < 30; i++)
        {
            GameObject pe = Instantiate(pourEffect, uiBucket);
            pe.transform.localScale = Vector2.one * Random.Range(1f, 2f);
            if (loc == "ColorA")
            {
                pe.transform.position = new Vector2(pe.transform.position.x + blockSize / 2, pe.transform.position.y);
            }
            else
            {
                pe.transform.position = new Vector2(pe.transform.position.x - blockSize / 2, pe.transform.position.y);
            }
            pe.SetActive(true);
            LeanTween.move(pe, uiBucketEmpty.transform.position, 1f).setEaseInOutSine();
            LeanTween.scale(pe, Vector2.zero, 2f);
            drops.Add(pe);

            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(2f);
        // Stops every clip playing on aEnv, including the pour loop started with PlayOneShot.
        aEnv.Stop();
        foreach (GameObject g in drops)
        {
            Destroy(g);
        }

        // Straightens the tilted bucket once pouring ends.
        uiBucket.localRotation = Quaternion.identity;

        // After the second drop, the canvas is hidden and the empty bucket reset. The mixed colour
        // is then revealed with the same drop-and-splash sequence as the intro, and the minigame
        // starts.
        if (colorsCompleted == 2)
        {
            CanvasSetActive(canvasGroup, false);
            emptyBucket.SetFill(0, Color.white);

            GameObject bucketObj = Instantiate(vfs.Get<GameObject>("Bucket/bucket_paint"));
            Transform bucket = bucketObj.transform;
            bucket.position = new Vector3(0, -1, 0);
            bucket.localScale = Vector3.one;
            bucket.localRotation = Quaternion.Euler(0f, Random.Range(-90, 90), 0f);
            foreach (Transform t in bucket)
                t.GetComponent<MeshRenderer>().material.color = currentColor.GetColor();

            uiTextColorName.color = currentColor.GetColor();
            uiTextColorName.GetComponent<Shadow>().effectColor = Color32.Lerp(currentColor.GetColor(), Color.black, 0.3f);
            uiTextColorName.text = DataController.instance.GetTextWords(currentColor.GetColorName(false)).ToUpper();
            // Not awaited, so the announcement plays alongside the drop animation.
            UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextActivities("companion_you_obtained_color") + " " + DataController.instance.GetTextWords(currentColor.GetColorName(false)).ToLower() + "!", new AudioClip[] { soundsVfs.Get<AudioClip>("companion_you_obtained_color"), soundsVfs.Get<AudioClip>(currentColor.GetColorName(false)) }, false);

            GameObject drop = Instantiate(vfs.Get<GameObject>("Gout/paint_gout"));
            drop.GetComponent<MeshRenderer>().material.color = currentColor.GetColor();
            drop.transform.position = bucket.position + Vector3.up * 4;
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("water_pick"));
            LeanTween.moveY(drop, (bucket.position.y + 0.5f), 1f).setEaseInSine();
            yield return new WaitForSeconds(0.8f);
            aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("slime"));
            yield return new WaitForSeconds(0.2f);

            int direction = -1;
            foreach (Image i in uiImageSplash)
            {
                i.transform.localScale = Vector2.zero;
                i.transform.localPosition = new Vector2(UnityEngine.Random.Range(-blockSize * 2, blockSize * 2), (blockSize * direction));
                i.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(-90, 90));
                i.color = currentColor.GetColor();
                i.gameObject.SetActive(true);
                LeanTween.scale(i.gameObject, Vector2.one, 0.3f).setEaseOutBounce();
                direction++;
            }
            yield return new WaitForSeconds(3f);
            Destroy(bucket.gameObject);
            Destroy(drop.gameObject);
            foreach (Image i in uiImageSplash)
            {
                i.gameObject.SetActive(false);
            }

            uiTextColorName.text = "";
            StartCoroutine(StartMinigame());
        }
        else
        {
            blockInteraction = false;
        }
    }
    /// <summary>
    /// Plays the clip whose name is c from the sound search paths.
    /// </summary>
    public void PlayColorSound(string c)
    {
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(c));
    }
    #endregion

    #region MINIGAME
    private void ClearMiniGame()
    {
        // The round lasts 30 seconds by default.
        time = 30;
        score = 0;
        CanvasSetActive(canvasGroupMg, false);
    }

    IEnumerator StartMinigame()
    {
        sounds[0].clip = Resources.Load<AudioClip>("Sounds/Background/POL-magical-sun-short");
        sounds[0].Play();
        if (activitySlug == "VIS_MAT_Color_Mixer_1")
        {
            UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextActivities("companion_minigame_instruction") + " " + DataController.instance.GetTextWords(currentColor.GetColorName(false)).ToLower(), new AudioClip[] { soundsVfs.Get<AudioClip>("companion_minigame_instruction"), soundsVfs.Get<AudioClip>(currentColor.GetColorName(false)) }, true);
        }
        else if (activitySlug == "VIS_MAT_Color_Mixer_2")
        {
            UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextActivities("companion_minigame_instruction_2") + " " + DataController.instance.GetTextWords(currentColor.GetColorName(false)).ToLower() + " " + DataController.instance.GetTextActivities("companion_minigame_instruction_3"), new AudioClip[] { soundsVfs.Get<AudioClip>("companion_minigame_instruction_2"), soundsVfs.Get<AudioClip>(currentColor.GetColorName(false)), soundsVfs.Get<AudioClip>("companion_minigame_instruction_3") }, true);
        }
        // The pool is built only on the first minigame and reused in later phases, since ClearGame
        // never empties it. Mixer_2 gives each animal a box collider of side 1.2.
        if (objectsPool.Count == 0)
        {
            GameObject objsContainer = new GameObject("Objs Container");
            for (int i = 0; i < 5; i++)
            {
                foreach (string s in objectsList)
                {
                    GameObject g = null;
                    if (activitySlug == "VIS_MAT_Color_Mixer_1")
                    {
                        g = Instantiate(vfs.Get<GameObject>("Prefab/" + s), objsContainer.transform);
                    }
                    else if (activitySlug == "VIS_MAT_Color_Mixer_2")
                    {
                        string[] animalNames = { "rabbit", "sheep", "cow" };
                        g = CreateExperience(animalNames[Random.Range(0, animalNames.Length)], vfs, objsContainer.transform);
                        g.AddComponent<BoxCollider>().size = Vector3.one * 1.2f;
                    }

                    VIS_MAT_MovingObj vmm = g.AddComponent<VIS_MAT_MovingObj>();
                    vmm.gameObject.SetActive(false);
                    objectsPool.Add(vmm);
                }
            }
        }

        CanvasSetActive(canvasGroupMg, true);
        // The bound is read from time when the loop starts. The loop runs time+1 times and spawns
        // one object per second. Values below 10 get a leading zero: 7 shows "0:07" and 25 shows
        // "0:25".
        for (int i = time; i >= 0; i--)
        {
            PutObjectInWorld();
            uiTextTime.text = i < 10 ? "0:0" + i : "0:" + i;
            yield return new WaitForSeconds(1f);
        }

        // Hides every pooled object, advances the level bar and the phase, then returns to
        // StartGame for the next target colour.
        foreach (VIS_MAT_MovingObj v in objectsPool)
        {
            v.gameObject.SetActive(false);
        }

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        currentPhase += 1;
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// c is never reset, so across all minigames every second spawn uses the target colour.
    /// </summary>
    private int c;
    Colormix.ColorObject co;
    /// <summary>
    /// Activates only the first inactive pooled object; when all are active, nothing spawns.
    /// </summary>
    void PutObjectInWorld()
    {
        foreach (VIS_MAT_MovingObj vmm in objectsPool)
        {
            if (!vmm.gameObject.activeInHierarchy)
            {
                if (activitySlug == "VIS_MAT_Color_Mixer_1")
                {
                    co = colorTypesDatabase.GetRandomColor(Colormix.ColorObject.ColorCategory.primary);
                }
                else if (activitySlug == "VIS_MAT_Color_Mixer_2")
                {
                    // Random.Range(0, 100) returns 0 to 99, so values 51 to 99 (49 of 100) pick a
                    // primary colour and the rest a secondary one.
                    if (Random.Range(0, 100) > 50)
                    {
                        co = colorTypesDatabase.GetRandomColor(Colormix.ColorObject.ColorCategory.primary);
                    }
                    else
                    {
                        co = colorTypesDatabase.GetRandomColor(Colormix.ColorObject.ColorCategory.secondary);
                    }
                }

                c += 1;
                // Even spawn counts override the random colour with currentColor itself.
                if (c % 2 == 0)
                {
                    co = currentColor;
                }

                vmm.gameObject.SetActive(true);
                
                if (activitySlug == "VIS_MAT_Color_Mixer_1")
                {
                    // Mixer_1 passes 0 as the last argument and keeps the prefab colours; Mixer_2
                    // passes 0.7 and tints the animal with the chosen colour.
                    vmm.Init(widthCanvas, heightCanvas, co, 0f);
                }
                else if(activitySlug == "VIS_MAT_Color_Mixer_2")
                {
                    vmm.Init(widthCanvas, heightCanvas, co, 0.7f);
                    ColorizeExperience(vmm.gameObject, co.GetColor());
                }
                break;
            }
        }
    }

    /// <summary>
    /// Compares with == against currentColor, so spawns assigned co = currentColor carry that same
    /// instance.
    /// </summary>
    public bool MinigameValidateTouch(VIS_MAT_MovingObj vmm)
    {
        if (vmm.colorObject == currentColor)
        {
            // Stopping first restarts the effect at the touched object's position even if it is
            // still playing.
            onCorrectTouchFX.Stop();
            onCorrectTouchFX.transform.position = vmm.transform.position;
            onCorrectTouchFX.Play();
            aEnv.PlayOneShot(GetAudioClip("Touch/card_success"));
            // A correct touch adds one point and one second to time and returns true.
            score += 1;
            time += 1;
            uiTextScore.text = score.ToString();
            return true;
        }
        else
        {
            aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong"));
            // A wrong touch costs one point, with the score floored at 0, and returns false.
            score -= 1;
            if (score < 0)
                score = 0;
            uiTextScore.text = score.ToString();
            return false;
        }
    }
    #endregion
}
