/*
 * Runs a dog-ordering challenge in three rounds: each round places dogs of different sizes in a 3D
 * row, shuffles their positions and asks the player to sort them from smallest to largest. Start
 * loads assets through two VFS instances, lays out the UI and camera from the canvas width, and
 * then starts the StartGame coroutine. StartGame first checks whether the current level is won and
 * moves to the next one, then rebuilds the board. Player moves are handled by
 * Challenge_VIS_KIN_Dog components, which call back into CheckDogsSorting and the PlaySound
 * methods through the shared instance. The blockInteraction flag is true while the board is being
 * torn down or rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_VIS_KIN_Order_Size_Dogs_1 : Challenge
{
    public static Challenge_VIS_KIN_Order_Size_Dogs_1 instance;

    public enum challenges { VIS_KIN_Order_Size_Dogs_1 };
    public challenges slug;
    private string activitySlug;

    public Transform container3d;
    private LayoutGroup3D m_layoutGroup3D;

    private NorriRex.Level[] challengeLevels;
    private int[] dogsPerLevel;
    private NorriRex.Level level;

    private VFS vfs;
    private VFS soundsVfs;
    private float fov;
    public RectTransform arrowsRect;
    public Text[] arrowsTexts;

    /// <summary>
    /// Pairs a size rank with the asset id of a dog prefab. Equal ranks count as the same size, so
    /// at most one dog per rank is placed in a round.
    /// </summary>
    public class DogSize
    {
        public int size;
        public string dogId;
        public DogSize(int _size, string _dogId)
        {
            size = _size;
            dogId = _dogId;
        }
        public GameObject CreateDog(VFS vfs, Transform parent = null)
        {
            return Instantiate(vfs.Get<GameObject>(dogId), parent);
        }
    }
    private List<DogSize> dogs = new List<DogSize>();
    private List<DogSize> dogsInGame = new List<DogSize>();

    private string UNAME_AC = "UAC_ORDSD";
    private string UNIQUE_OPTION = "UNIQUE_OPTION";

    [Header("Block interactions")]
    public bool blockInteraction;

    private void Awake()
    {
        instance = this;

        // LayoutGroup3D is enabled only while new dogs are spawned. StartGame disables it again
        // before shuffling, so the manual swaps are not overridden.
        m_layoutGroup3D = container3d.GetComponent<LayoutGroup3D>();
    }

    private int currentLevel;
    private void Start()
    {
        // The slug text is part of the asset folder paths used below, which are the ones used when
        // ABManager has no instance.
        activitySlug = slug.ToString();

        vfs = new VFS();
        soundsVfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            vfs.AddLocation("/Textures/");
            soundsVfs.AddLocation("/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Realistic/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Textures/");
            vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Five distinct ranks (1 to 5) exist, so no round can ask for more than five dogs. This
        // matches the largest entry in dogsPerLevel.
        dogs = new List<DogSize>(){
            new DogSize(1, "dog_toy_terrier"),
            new DogSize(1, "dog_pug"),
            new DogSize(1, "dog_jr_terrier"),

            new DogSize(2, "dog_corgi"),
            new DogSize(3, "dog_bull_terrier"),
            new DogSize(4, "dog_pitbull"),
            new DogSize(4, "dog_collie"),
            new DogSize(4, "dog_akita"),
            new DogSize(4, "dog_dalmatian"),
            new DogSize(4, "dog_labrador"),
            new DogSize(4, "dog_g_retriever"),
            new DogSize(4, "dog_husky"),
            new DogSize(4, "dog_shepherd"),
            new DogSize(5, "dog_doberman")
        };
        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level(1,2),
            new NorriRex.Level(2,2),
            new NorriRex.Level(3,2)
        };
        // The number of dogs for each entry of challengeLevels, indexed by currentLevel.
        dogsPerLevel = new int[] { 3, 4, 5 };

        PreloadSounds();

        // The layout scales with the canvas width. For example, a width of 1200 gives a gap of
        // 200, arrow text size round(200/6) = 33, an arrows width of 1200 - 400 = 800 and a field
        // of view of 60 + 12 = 72.
        float gap = widthCanvas / 6f;
        int textSize = Mathf.RoundToInt(gap / 6f);
        arrowsRect.sizeDelta = new Vector2(widthCanvas - (gap * 2f), arrowsRect.sizeDelta.y);
        arrowsTexts[0].fontSize = textSize;
        arrowsTexts[1].fontSize = textSize;
        fov = 60f + (widthCanvas / 100f);
        Camera.main.fieldOfView = fov;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // The same levels array goes to the level bar. OnCorrectOption advances that bar before
        // StartGame checks level.CheckIfWin.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        aEnv.loop = true;
        aEnv.Play();

        paws.material = vfs.Get<Material>("paws", true);

        StartCoroutine(StartGame());
    }
    private void ClearGame()
    {
        blockInteraction = true;
        // This removes every dog from the previous round, so the hierarchy order of container3d
        // holds only the new round's dogs.
        foreach (Transform child in container3d)
        {
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// The same coroutine serves both the first round and every restart after a correct answer. The
    /// win check runs before the board is rebuilt.
    /// </summary>
    private IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();
        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();
            // currentLevel can move past the last index here. The finishChallenge break below
            // stops dogsPerLevel[currentLevel] from being read out of range.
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

        if (ChallengeController.instance.finishChallenge)
            yield break;

        ChallengeController.instance.ShowUICanvas();
        m_layoutGroup3D.enabled = true;
        dogs.Shuffle();
        dogsInGame = new List<DogSize>();

        // Each pass of the while loop adds at most one dog: the first dog in shuffled order whose
        // size is not already present. The result is one random dog for each of the first distinct
        // sizes found. The limit of 100 passes ends the loop if the count can't be reached.
        int cnt = 0;
        while (dogsInGame.Count < dogsPerLevel[currentLevel])
        {
            foreach (DogSize item in dogs)
            {
                if (!dogsInGame.Contains(item))
                {
                    bool contains = false;

                    foreach (DogSize os in dogsInGame)
                    {
                        if (os.size == item.size)
                        {
                            contains = true;
                            break;
                        }                        
                    }
                    if (!contains)
                    {
                        dogsInGame.Add(item);
                        break;
                    }
                }
            }
            cnt++;
            if (cnt > 100)
                break;
        }
        // Dogs are spawned in ascending size, so the sibling index of each dog equals its rank in
        // the correct answer.
        foreach (DogSize item in dogsInGame.OrderBy(o => o.size).ToList())
        {
            GameObject dog = item.CreateDog(vfs, container3d);
            // Layer 1 is set on the dog and its direct children only, not deeper descendants. It
            // is reset to layer 0 once shuffling is done.
            dog.layer = 1;
            foreach (Transform child in dog.transform)
            {
                child.gameObject.layer = 1;
            }
            dog.name = item.dogId;
            dog.AddComponent<Challenge_VIS_KIN_Dog>();
        }

        // This wait gives LayoutGroup3D time to place the new children before their order is
        // recorded and the group is turned off.
        yield return new WaitForSeconds(0.2f);

        // Each dog stores its correct position (0, 1, 2, ...) and its asset id here. This is
        // needed because its name may be overwritten with "swapped" below.
        int order = 0;
        foreach (Transform child in container3d)
        {
            child.GetComponent<Challenge_VIS_KIN_Dog>().Set(order, child.name);
            order++;
        }

        m_layoutGroup3D.enabled = false;

        bool swapDone = false;
        cnt = 0;

        // Each dog not yet marked swaps places with a random other unmarked dog and is then
        // renamed "swapped". The outer loop ends as soon as any dog carries that name, with 1000
        // passes as a limit.
        while (!swapDone)
        {
            foreach (Transform child in container3d)
            {
                Transform target = container3d.GetChild(UnityEngine.Random.Range(0, container3d.childCount));
                if (target != child && target.name != "swapped" && child.name != "swapped")
                {
                    Challenge_VIS_KIN_Dog dc_child = child.GetComponent<Challenge_VIS_KIN_Dog>();
                    dc_child.SwapDogsPositions(target, false);
                    dc_child.SetFirstPos();

                    child.name = "swapped";
                }
            }

            foreach (Transform child in container3d)
            {
                if (child.name == "swapped")
                {
                    swapDone = true;
                    break;
                }
            }
            cnt++;
            if (cnt > 1000)
                break;
        }

        foreach (Transform child in container3d)
        {
            child.gameObject.layer = 0;
            foreach (Transform child2 in child)
            {
                child2.gameObject.layer = 0;
            }
        }

        // The instruction clip is looked up first by bare name and then under Instructions/, so
        // both soundsVfs layouts set up in Start are covered.
        AudioClip ac = soundsVfs.Get<AudioClip>("companion_help_sort_dogs_asc");
        if (ac == null)
        {
            ac = soundsVfs.Get<AudioClip>("Instructions/companion_help_sort_dogs_asc");
        }
        UIViewsController.instance.companionMsg.ShowMessageWithAudio(DataController.instance.GetTextActivities("companion_help_sort_dogs_asc"), ac);

        blockInteraction = false;
    }

    /// <summary>
    /// The sorting counts as correct only when the children of container3d, read in hierarchy
    /// order, carry order values 0, 1, 2, ... with no gaps. Any mismatch stops the scan early.
    /// </summary>
    public void CheckDogsSorting()
    {
        bool correct = true;
        int cnt = 0;
        foreach (Transform child in container3d)
        {
            int order = child.GetComponent<Challenge_VIS_KIN_Dog>().order;
            if (cnt != order)
            {
                correct = false;
                break;
            }
            cnt++;
        }
        if (correct)
        {
            OnCorrectOption();
        }
        else
        {
            OnWrongOption();
        }
    }

    /// <summary>
    /// The level bar is increased before StartGame runs, so its CheckIfWin call after the 3-second
    /// delay can see the new progress.
    /// </summary>
    private void OnCorrectOption()
    {
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), true, UNAME_AC);
        blockInteraction = true;
        sounds[0].PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        sounds[0].PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(3f));
    }
    private void OnWrongOption()
    {
        ChallengeController.instance.SetOptionInCard(UNIQUE_OPTION.ToLower(), false, UNAME_AC);
    }

    public ParticleSystemRenderer paws;
    /// <summary>
    /// The order matters: indexes 0, 1 and 2 are the swap, drop and pick clips, and PlaySoundSwap,
    /// PlaySoundDrop and PlaySoundPick rely on those positions.
    /// </summary>
    void PreloadSounds()
    {
        audioClips = new List<AudioClip>(){
            soundsVfs.Get<AudioClip>("swap"),
            soundsVfs.Get<AudioClip>("drop"),
            soundsVfs.Get<AudioClip>("pick")
        };
    }

    public void PlaySoundSwap()
    {
        sounds[0].PlayOneShot(audioClips[0]);
    }
    public void PlaySoundPick()
    {
        sounds[0].PlayOneShot(audioClips[2]);
    }
    public void PlaySoundDrop()
    {
        sounds[0].PlayOneShot(audioClips[1]);
    }
}
