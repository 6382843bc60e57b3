/*
 * Runs a weight-comparison round game: the child drags each of two objects onto a robot scale,
 * each weight is written onto the matching card, and the child then taps the heavier card. Start
 * builds the language-aware asset lookups, a pool of weighted objects and a fixed list of pairs
 * per level, then launches StartGame. StartGame clears the previous round, advances the level when
 * the level reports a win, picks an unused pair and spawns its cards and draggable bubbles.
 * PlacedOnScale, WeightCompleted and EndWeightSequence drive each weighing; after two weighings
 * EnableCards unlocks CheckCard, and a correct answer runs CheckCardCR, which shows the result and
 * restarts StartGame. enableInteraction is off while messages play or an object is being weighed,
 * and it is turned back on when input is expected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_MAT_VIS_Comparing_Weights_1 : Challenge
{
    /// <summary>
    /// Static reference to the most recently awakened instance, set in Awake.
    /// </summary>
    public static Challenge_MAT_VIS_Comparing_Weights_1 instance;

    [Header("HAND HINT")]
    public bool showHandHint = true;
    public Transform handFrom;
    public Transform handTo;

    // CHALLENGE 
    [Header("CHALLENGE")]

    public AudioSource audioSourceScale;
    public Transform scaleContainer;
    public Transform bubbleContainerLeft;
    public Transform bubbleContainerRight;
    public GridLayoutGroup optionsContainer;
    public Transform container3DL;
    public Transform container3DR;
    public GameObject greaterThanImage;
    public RawImage rawResult;
    public Camera rawCam;
    private RectTransform m_rectGreaterThanImage;

    private Level[] challengeLevels;
    private Level level;
    /// <summary>
    /// Every weighable object with its weight, offsets and scale, built once in Start and shared by
    /// all pairs; each object's picked flag marks it as already used by a pair.
    /// </summary>
    private List<ScaleObject> pool = new List<ScaleObject>();
    /// <summary>
    /// Pairs in level order; StartGame takes the first unpicked pair whose level equals
    /// currentLevel + 1.
    /// </summary>
    private List<ScaleObjectPair> pairs = new List<ScaleObjectPair>();
    /// <summary>
    /// The spawned 3D objects of the current round, named by their i18 key so PlacedOnScale and
    /// CheckCardCR can find them by name; ClearGame replaces the list each round.
    /// </summary>
    private List<GameObject> objectsInGame = new List<GameObject>();
    private ScaleObjectPair currentPair;

    private float cardRatio;
    private Comparing_Weights_Bubble bubbleLeft;
    private Comparing_Weights_Bubble bubbleRight;
    private Comparing_Weights_Robot robot;
    private Comparing_Weights_Card CardA;
    private Comparing_Weights_Card CardB;

    private GameObject currentGameObjectInScale;
    private ScaleObject currentObjectInScale;
    /// <summary>
    /// Two weighings are needed per round; placedObjects counts them and ClearGame resets it to 0.
    /// </summary>
    private int targetObjectsToPlace = 2, placedObjects = 0;
    /// <summary>
    /// vfs resolves prefabs, sprites and textures, and soundsVfs resolves audio clips.
    /// </summary>
    private VFS vfs;
    private VFS soundsVfs;
    public bool scaling = false;
    public bool enableInteraction = false;
    /// <summary>
    /// Makes the extra UAC_CEPME report in CheckCard happen only on the first correct answer.
    /// </summary>
    private bool oneTime = false;
    /// <summary>
    /// Zero-based index into challengeLevels, while pair levels are one-based, so level-1 pairs
    /// belong to currentLevel 0.
    /// </summary>
    private int currentLevel = 0;
    public bool isCheckingCard = false;

    private string slugOption = "value";
    private enum slugACs { UAC_CEPMA, UAC_CEPME }

    void Awake()
    {
        instance = this;
        // Cached so StartGame can resize the result image to the card row width each round.
        m_rectGreaterThanImage = greaterThanImage.GetComponent<RectTransform>();
    }

    IEnumerator Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();
        // With an asset bundle manager present, assets are looked up in bundle paths, with the
        // upper-case language folder added before the root. Otherwise they come from local
        // AssetBundle folders for shared objects, this challenge, and its language-specific sounds
        // and object names.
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
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Comparing_Weights_1/");
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Comparing_Weights_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Comparing_Weights_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Comparing_Weights_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        // Set a challenge
        challengeLevels = new Level[] {
            new Level(1,1),
            new Level(2,2),
            new Level(3,3),
        };
        yield return new WaitForSeconds(0.1f);

        // Arguments are the name key, the weight, the offset inside the bubble, the offset on the
        // scale and scaleThreshold. The weight drives both the answer and the spawned size (value
        // / 10). Names that share a weight, such as monkey and dog at 6, are never put in the same
        // pair below.
        pool.Add(new ScaleObject("leaf", 1, Vector3.zero, new Vector3(0f, -0.077f, 0f), 5));
        pool.Add(new ScaleObject("ant", 2, Vector3.zero, new Vector3(0f, -0.046f, 0f), 3));
        pool.Add(new ScaleObject("bee", 3, new Vector3(0f, -0.1f, 0f), new Vector3(0f, -0.19f, 0f), 1.0f));
        pool.Add(new ScaleObject("apple", 4, Vector3.zero, new Vector3(0f, -0.091f, 0f), 1.0f));
        pool.Add(new ScaleObject("dove", 5, new Vector3(0f, -0.326f, 0f), new Vector3(0f, -0.105f, 0f), 1.0f));
        pool.Add(new ScaleObject("monkey", 6, new Vector3(0f, -0.1f, 0f), new Vector3(0f, -0.075f, 0f), 1.0f));
        pool.Add(new ScaleObject("dog", 6, new Vector3(0f, -0.2f, 0f), new Vector3(0f, -0.09f, 0f), 0.8f));
        pool.Add(new ScaleObject("bull", 7, new Vector3(0f, -0.68f, 0f), new Vector3(0f, -0.083f, 0f), 0.7f));
        pool.Add(new ScaleObject("cow", 7, new Vector3(0f, -0.3f, 0f), new Vector3(0f, -0.062f, 0f), 1.0f));
        pool.Add(new ScaleObject("bear", 8, new Vector3(0f, -0.15f, 0f), new Vector3(0f, -0.06f, 0f), 1.0f));
        pool.Add(new ScaleObject("elephant", 9, new Vector3(0f, -0.105f, 0f), new Vector3(0f, -0.0185f, 0f), 3.0f));
        pool.Add(new ScaleObject("dinosaur", 10, new Vector3(0f, -0.27f, 0f), new Vector3(0f, -0.05f, 0f), 0.5f));
        pool.Add(new ScaleObject("house", 11, new Vector3(0f, -0.72f, 0f), new Vector3(0f, -0.117f, 0f), 0.3f));
        pool.Add(new ScaleObject("airplane", 12, Vector3.zero, new Vector3(0f, 0.47f, 0f), 0.5f));

        // SHUFFLE
        System.Random _random = new System.Random();
        // In-place Fisher–Yates shuffle: each step swaps position g with a random index from 0 to
        // g inclusive.
        int g = pool.Count;
        while (g > 1)
        {
            g--;
            int k = _random.Next(g + 1);
            var value = pool[k];
            pool[k] = pool[g];
            pool[g] = value;
        }

        // Each pair draws objectA from rndA and objectB from rndB. Every A weight here (11–12)
        // exceeds every B weight (1–2), and levels 2 (9–10 vs 3–4) and 3 (7–8 vs 5–6) keep the
        // same order, so GetHeavier never meets a tie and returns objectA.
        string[] rndA = new string[] { "airplane", "house" };
        string[] rndB = new string[] { "ant", "leaf" };
        // Each name list holds as many entries as there are pairs of that level, so the two
        // level-1 pairs use up airplane, house, ant and leaf between them.
        pairs.Add(new ScaleObjectPair(1, pool, rndA, rndB));
        pairs.Add(new ScaleObjectPair(1, pool, rndA, rndB));

        rndA = new string[] { "dinosaur", "elephant" };
        rndB = new string[] { "apple", "bee" };
        pairs.Add(new ScaleObjectPair(2, pool, rndA, rndB));
        pairs.Add(new ScaleObjectPair(2, pool, rndA, rndB));

        rndA = new string[] { "bear", "bull", "cow" };
        rndB = new string[] { "monkey", "dove", "dog" };
        pairs.Add(new ScaleObjectPair(3, pool, rndA, rndB));
        pairs.Add(new ScaleObjectPair(3, pool, rndA, rndB));
        pairs.Add(new ScaleObjectPair(3, pool, rndA, rndB));

        // The robot scale is created once and reused; EndWeightSequence resets it after each
        // weighing.
        GameObject go = Instantiate(vfs.Get<GameObject>("prefabs/BalanceRobot"), scaleContainer);
        robot = go.GetComponent<Comparing_Weights_Robot>();

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        
        // The same render texture is the camera target and the RawImage texture, so the UI image
        // shows what rawCam renders.
        RenderTexture rt = vfs.Get<RenderTexture>("textures/greater_than_preview");
        rawResult.texture = rt;
        rawCam.targetTexture = rt;
        greaterThanImage.SetActive(false);
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Shows the localized text for msg, plays the clip with the same key from instructions/, and
    /// returns the clip length so callers can wait until the voice ends. With autoHide the banner
    /// is shown for that length; otherwise it stays until a later call hides it.
    /// </summary>
    private float ShowMessageCompanion(string msg, bool autoHide = true)
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(msg));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + msg);
        aEnv.Play();
        if (autoHide)
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);
        }
        else
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            UIViewsController.instance.companionMsg.ShowMessage();
        }
        return aEnv.clip.length;
    }

    /// <summary>
    /// Resets the per-round state and destroys the bubbles, the option cards and the children of
    /// both result containers, where CheckCardCR puts the 3D objects.
    /// </summary>
    private void ClearGame()
    {
        greaterThanImage.SetActive(false);
        enableInteraction = false;
        currentPair = null;
        objectsInGame = new List<GameObject>();
        currentObjectInScale = null;
        placedObjects = 0;
        if (bubbleLeft != null)
        {
            Destroy(bubbleLeft.gameObject);
        }
        if (bubbleRight != null)
        {
            Destroy(bubbleRight.gameObject);
        }
        foreach (Transform child in optionsContainer.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in container3DL)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in container3DR)
        {
            Destroy(child.gameObject);
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // The win check below uses this level; once currentLevel is advanced, the next call reads
        // the new level.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();

        // WIN CONDITION
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            // The level advances here, and once it passes the last level finishChallenge is set,
            // so no new round starts below.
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

        // START GAME
        if (!ChallengeController.instance.finishChallenge)
        {
            // Takes the first unused pair for this one-based level and marks it used, so the three
            // level-3 rounds get the three level-3 pairs in list order.
            foreach (ScaleObjectPair soPair in pairs)
            {
                if (soPair.level == currentLevel + 1 && !soPair.picked)
                {
                    soPair.picked = true;
                    currentPair = soPair;
                    break;
                }
            }

            // UI
            CardA = Instantiate(vfs.Get<GameObject>("prefabs/UI/CardWeight"), optionsContainer.transform).GetComponent<Comparing_Weights_Card>();
            CardB = Instantiate(vfs.Get<GameObject>("prefabs/UI/CardWeight"), optionsContainer.transform).GetComponent<Comparing_Weights_Card>();

            // Cards fill 70% of the canvas width on tablets and 85% otherwise, split over two
            // columns at half height. For example, a 1000-wide tablet canvas gives wCard 700,
            // cardRatio 350 and cells of 350 × 175.
            float wCard = 0f;
            int columns = 2;
            if (WelveLorInfo.IsTablet())
            {
                wCard = widthCanvas * 0.7f;
                optionsContainer.spacing = new Vector2(10, 10);
            }
            else
            {
                wCard = widthCanvas * 0.85f;
                optionsContainer.spacing = new Vector2(5, 5);
            }
            cardRatio = wCard / columns;
            optionsContainer.constraintCount = columns;
            optionsContainer.cellSize = new Vector2(cardRatio, cardRatio / 2);
            // Card sprites are looked up by the object key plus "_1", e.g. "apple_1".
            CardA.Set(cardRatio, currentPair.objectA, vfs.Get<Sprite>(currentPair.objectA.i18 + "_1"));
            CardB.Set(cardRatio, currentPair.objectB, vfs.Get<Sprite>(currentPair.objectB.i18 + "_1"));

            m_rectGreaterThanImage.sizeDelta = new Vector2(wCard, wCard);

            bubbleLeft = Instantiate(vfs.Get<GameObject>("prefabs/BubbleDrag"), bubbleContainerLeft).GetComponent<Comparing_Weights_Bubble>();
            bubbleRight = Instantiate(vfs.Get<GameObject>("prefabs/BubbleDrag"), bubbleContainerRight).GetComponent<Comparing_Weights_Bubble>();

            // The int overload of Range returns 0 to 99, so values 51 to 99 (49 of 100) put
            // objectA in the left bubble and the other 51 put it on the right.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                Spawn3D(currentPair.objectA, bubbleLeft);
                Spawn3D(currentPair.objectB, bubbleRight);
            }
            else
            {
                Spawn3D(currentPair.objectB, bubbleLeft);
                Spawn3D(currentPair.objectA, bubbleRight);
            }

            scaling = false;
            ChallengeController.instance.ShowUICanvas();
            // Waits for the whole instruction voice before showing the hint and enabling drags.
            yield return new WaitForSeconds(ShowMessageCompanion("companion_drag_to_scale_and_watch", false));

            if (showHandHint == true)
            {
                UIViewsController.instance.ShowHandHint(handFrom, handTo, 2, 25, true, UIViewsController.HHMode.DRAG);
            }

            enableInteraction = true;
        }
    }

    /// <summary>
    /// Creates the object's 3D model inside the bubble and names it by its key for later lookup. It
    /// is sized by weight: value 12 gives scale 1.2 and value 1 gives 0.1.
    /// </summary>
    private void Spawn3D(ScaleObject scaleObject, Comparing_Weights_Bubble bubble)
    {
        string i18 = scaleObject.i18;
        GameObject go = CreateExperience(i18, vfs, bubble.transformParent, true);
        go.name = i18;
        objectsInGame.Add(go);
        go.transform.localPosition = scaleObject.pos;
        go.transform.localScale = Vector3.one * scaleObject.value / 10f;
        bubble.Set(scaleObject);
    }

    /// <summary>
    /// Handles a bubble dropped on the scale: it blocks further drags, sets the robot to the
    /// object's weight, and moves the matching 3D object, found by name, to its on-scale offset
    /// before animating it.
    /// </summary>
    public void PlacedOnScale(ScaleObject so)
    {
        if (showHandHint == true)
        {
            UIViewsController.instance.HideHandHint();
        }
        enableInteraction = false;
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("bubble_explode"));
        robot.SetWeightTo(so.value);
        foreach (GameObject child in objectsInGame)
        {
            if (child != null && child.name == so.i18)
            {
                currentGameObjectInScale = child;
                currentObjectInScale = so;
            }
        }
        currentGameObjectInScale.transform.localPosition = so.posOnScale;
        AnimateExperience(currentGameObjectInScale, 0, true);
    }

    /// <summary>
    /// Counts a finished weighing and runs the follow-up, where placedObjects reaching
    /// targetObjectsToPlace (2) decides between the repeat prompt and enabling the cards.
    /// </summary>
    public void WeightCompleted()
    {
        placedObjects++;
        StartCoroutine(EndWeightSequence());
    }

    private IEnumerator EndWeightSequence()
    {
        yield return new WaitForSeconds(1f);
        // The weight is written to whichever card holds the weighed object, matched by key.
        if (CardA.obj.i18 == currentObjectInScale.i18)
        {
            CardA.SetValue(currentObjectInScale.value);
        }
        else if (CardB.obj.i18 == currentObjectInScale.i18)
        {
            CardB.SetValue(currentObjectInScale.value);
        }

        yield return new WaitForSeconds(4f);
        if (targetObjectsToPlace == placedObjects)
        {
            yield return new WaitForSeconds(ShowMessageCompanion("companion_weight_very_good_both_records"));
            yield return new WaitForSeconds(ShowMessageCompanion("companion_weight_heavier_option", false));
            EnableCards();
        }
        else
        {
            yield return new WaitForSeconds(ShowMessageCompanion("companion_weight_very_good_first_record"));
            yield return new WaitForSeconds(ShowMessageCompanion("companion_weight_now_repeat"));
        }
        // Hides the weighed object and resets the robot for the next placement, then reopens
        // interaction after one second.
        currentGameObjectInScale.SetActive(false);
        robot.Reset();
        yield return new WaitForSeconds(1f);
        enableInteraction = true;
    }

    /// <summary>
    /// Unlocks CheckCard and both card buttons; the hint targets the card with the larger value,
    /// and takes CardB when the values are equal.
    /// </summary>
    private void EnableCards()
    {
        isCheckingCard = false;
        CardA.EnableButton();
        CardB.EnableButton();

        Comparing_Weights_Card target = CardA.value > CardB.value ? CardA : CardB;
        if (showHandHint == true)
        {
            UIViewsController.instance.ShowHandHint(target.scaleMeterDial, target.scaleMeterDial, 2, 25, true, UIViewsController.HHMode.CLICK);
        }
    }

    /// <summary>
    /// Answers whether the tapped object is the heavier one of the pair. isCheckingCard blocks
    /// further taps while feedback runs: a wrong answer clears it when its message ends, while a
    /// correct one keeps it set until EnableCards in a later round. Returns false on a wrong answer
    /// or while locked.
    /// </summary>
    public bool CheckCard(ScaleObject so)
    {
        if (!isCheckingCard)
        {
            isCheckingCard = true;
            ScaleObject result = currentPair.GetHeavier();
            if (so.i18 == result.i18)
            {
                aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
                StartCoroutine(CheckCardCR("companion_weight_heavier_option_success"));

                if (showHandHint == true)
                {
                    UIViewsController.instance.HideHandHint();
                    showHandHint = false;
                }
                Debug.Log("<challenge> CORRECT " + so.i18 + " " + so.value);
                // A correct answer reports UAC_CEPMA and UAC_CEPME as true; on the first correct
                // answer only, an extra false report for UAC_CEPME follows those.
                ChallengeController.instance.SetOptionInCard(slugOption, true, slugACs.UAC_CEPMA.ToString());
                ChallengeController.instance.SetOptionInCard(slugOption, true, slugACs.UAC_CEPME.ToString());
                if (oneTime == false)
                {
                    oneTime = true;
                    ChallengeController.instance.SetOptionInCard(slugOption, false, slugACs.UAC_CEPME.ToString());
                }
                return true;
            }
            else
            {
                aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
                StartCoroutine(CheckCardCR("companion_weight_heavier_option_wrong"));
                Debug.Log("<challenge> WRONG " + so.i18 + " " + so.value);
                ChallengeController.instance.SetOptionInCard(slugOption, false, slugACs.UAC_CEPMA.ToString());
                ChallengeController.instance.SetOptionInCard(slugOption, true, slugACs.UAC_CEPME.ToString());
            }
        }
        return false;
    }

    /// <summary>
    /// On the success message, moves CardA's object into the left container and CardB's into the
    /// right, then shows them with the comparison image. It builds the sentence "A heavier_than B"
    /// from localized names and plays the first name clip, the link clip and the second name clip
    /// in turn, skipping missing name clips. Finally it advances the level bar and starts the next
    /// round after 3 seconds; any other message only unlocks card checking again.
    /// </summary>
    private IEnumerator CheckCardCR(string msg)
    {
        yield return new WaitForSeconds(ShowMessageCompanion(msg));
        
        if (msg == "companion_weight_heavier_option_success")
        {
            foreach (GameObject child in objectsInGame)
            {
                Transform p = null;
                Vector3 pos = Vector3.zero;
                if (child.name == CardA.obj.i18)
                {
                    p = container3DL;
                    pos = CardA.obj.pos;
                }
                else if (child.name == CardB.obj.i18)
                {
                    p = container3DR;
                    pos = CardB.obj.pos;
                }
                child.transform.SetParent(p);
                child.transform.localPosition = pos;
                child.SetActive(true);
            }
            greaterThanImage.SetActive(true);
            
            // The sentence always puts CardA first; with the pair lists in Start, CardA holds
            // objectA, which is the heavier object.
            string v = DataController.instance.GetTextNameCharacter(CardA.obj.i18)
            + " " + DataController.instance.GetTextActivities("heavier_than")
            + " " + DataController.instance.GetTextNameCharacter(CardB.obj.i18);
            UIViewsController.instance.companionMsg.SetLinesByLeght(v);
            UIViewsController.instance.companionMsg.ShowMessage();
            
            AudioClip heaveAC = soundsVfs.Get<AudioClip>(CardA.obj.i18);
            if (heaveAC != null)
            {
                aEnv.clip = heaveAC;
                aEnv.Play();
                yield return new WaitForSeconds(aEnv.clip.length);
            }
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/heavier_than");
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length);

            AudioClip lightAC = soundsVfs.Get<AudioClip>(CardB.obj.i18);
            if (lightAC != null)
            {
                aEnv.clip = lightAC;
                aEnv.Play();
                yield return new WaitForSeconds(aEnv.clip.length);
            }
            
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(3f));
        }
        else
        {
            isCheckingCard = false;
        }
    }
    
    /// <summary>
    /// Skips the request while the scale source is still playing, so overlapping calls never cut a
    /// sound short.
    /// </summary>
    public void PlaySoundScale(string snd)
    {
        if (!audioSourceScale.isPlaying)
        {
            audioSourceScale.clip = soundsVfs.Get<AudioClip>(snd);
            audioSourceScale.Play();
        }
    }

    public void StopAllSounds()
    {
        audioSourceScale.Stop();
    }

}

/// <summary>
/// A weighable object: i18 is its key for assets, texts and 3D object names, value is its weight,
/// and pos and posOnScale are its local offsets in the bubble and on the scale; picked marks it as
/// used by a pair.
/// </summary>
[System.Serializable]
public class ScaleObject
{
    public string i18 = "";
    public int value = 6;
    public bool picked;
    public Vector3 pos;
    public Vector3 posOnScale;
    public float scaleThreshold = 1f;
    public ScaleObject(string _i18, int _value, Vector3 _pos, Vector3 _posScale, float _scaleThreshold = 1f)
    {
        i18 = _i18;
        value = _value;
        pos = _pos;
        posOnScale = _posScale;
        scaleThreshold = _scaleThreshold;
        picked = false;
    }
}

[System.Serializable]
public class ScaleObjectPair
{
    public int level = 0;
    public ScaleObject objectA, objectB;
    public bool picked = false;

    /// <summary>
    /// Returns the object with the larger value, or null when both weigh the same.
    /// </summary>
    public ScaleObject GetHeavier()
    {
        if (objectA.value > objectB.value)
        {
            return objectA;
        }
        else if (objectA.value < objectB.value)
        {
            return objectB;
        }
        return null;
    }

    /// <summary>
    /// Shuffles both name lists in place, then takes as objectA the first unpicked pool object
    /// matching a name in shuffled rndA order, and objectB the same way from rndB, marking each as
    /// picked. The caller's arrays are reordered, and a slot stays null if every named object is
    /// already picked. With rndA {"airplane","house"}, the first pair gets one of them at random
    /// and the second pair gets the other.
    /// </summary>
    public ScaleObjectPair(int _level, List<ScaleObject> _pool, string[] _rndA, string[] _rndB)
    {
        // SHUFFLE
        System.Random _random = new System.Random();

        int a = _rndA.Length;
        while (a > 1)
        {
            a--;
            int k = _random.Next(a + 1);
            var value = _rndA[k];
            _rndA[k] = _rndA[a];
            _rndA[a] = value;
        }
        a = _rndB.Length;
        while (a > 1)
        {
            a--;
            int k = _random.Next(a + 1);
            var value = _rndB[k];
            _rndB[k] = _rndB[a];
            _rndB[a] = value;
        }

        for (int i = 0; i < _rndA.Length; i++)
        {
            foreach (ScaleObject so in _pool)
            {
                if (so.i18 == _rndA[i] && !so.picked)
                {
                    so.picked = true;
                    objectA = so;
                    break;
                }
            }
            if (objectA != null)
            {
                break;
            }
        }

        for (int i = 0; i < _rndB.Length; i++)
        {
            foreach (ScaleObject so in _pool)
            {
                if (so.i18 == _rndB[i] && !so.picked)
                {
                    so.picked = true;
                    objectB = so;
                    break;
                }
            }
            if (objectB != null)
            {
                break;
            }
        }

        level = _level;
        picked = false;
    }
}
