/*
 * Runs a cognate-matching challenge over three levels. Start sets up asset lookups for either the
 * asset-bundle or the local-folder layout, defines the levels and a shuffled word list, and
 * launches StartGame. Each StartGame round picks the next unpicked word of the current level,
 * shows its 3D model coloured with Color.black, spawns one LVAC_Box per option, and speaks the
 * instruction and then each option. Boxes call back through the static instance, using RestoreBox,
 * IsCorrect and OnDropCorrect or OnDropWrong. The shared blockInteraction flag locks input while
 * audio or animations play. A correct pick runs LevelCompletedAnimation, which restarts StartGame,
 * where level.CheckIfWin decides whether to advance.
 */
#pragma warning disable 108
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_LIN_VIS_Apply_Cognates_1 : Challenge {

    [Header("Challenge_LIN_VIS_Apply_Cognates_1")]
    public int currentLevel = 0;

    public enum ActivitySlug
    {
        LIN_VIS_Apply_Cognates_1,
    }

    /// <summary>
    /// Set in Awake; LVAC_Box reads it in its own Awake, which works because boxes are only
    /// instantiated later, from StartGame.
    /// </summary>
    public static Challenge_LIN_VIS_Apply_Cognates_1 instance;
    public ActivitySlug slug;
    private AudioPlayer m_audioPlayer; 
    public List<WordCognate> words = new List<WordCognate>();
    private WordCognate current;
    /// <summary>
    /// Rebuilt every round to hold only the boxes of the current word.
    /// </summary>
    private List<LVAC_Box> boxes = new List<LVAC_Box>();

    public Transform containerExperience;
    public Transform containerBoxes;
    public Transform prefabBox;
    public GameObject fakeSun;

    private ProceduralImageGroup m_proceduralImageGroup;
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    /// <summary>
    /// vfs resolves models and materials, soundsVfs resolves language-specific clips, and
    /// soundsVfsEN always points at English locations, from which the option clips are loaded.
    /// </summary>
    private VFS vfs, soundsVfs, soundsVfsEN;
    private float blockSize;
    private int fontSize;
    public bool blockInteraction = false;

    private GameObject experience3d = null;

    private void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }
    void Start()
    {
        complexity = TypeComplexity.Moderate;
        vfs = new VFS();
        soundsVfs = new VFS();
        soundsVfsEN = new VFS();

        // With an ABManager present, lookups use language-rooted bundle paths; otherwise they use
        // per-challenge folders under AssetBundle/.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            soundsVfsEN.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfsEN.AddLocation("/EN/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/");
            vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/prefabs/");
            vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/materials/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Apply_Cognates_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfsEN.AddLocation("AssetBundle/Objects Names/" + "EN/");
        }

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Apply_Cognates_1:
                // The second argument of each level matches the number of words tagged with that
                // level below (2, 3, 3).
                challengeLevels = new NorriRex.Level[] {
                    new NorriRex.Level(1, 2),
                    new NorriRex.Level(2, 3),
                    new NorriRex.Level(3, 3),
                };
                words.Add(new WordCognate(1, "crocodile", new string[] { "coconut" }));
                words.Add(new WordCognate(1, "banana_2", new string[] { "bathroom" }));

                words.Add(new WordCognate(2, "gorilla", new string[] { "gorgeous" }));
                words.Add(new WordCognate(2, "rock", new string[] { "rocket" }));
                words.Add(new WordCognate(2, "sun", new string[] { "salt" }));

                words.Add(new WordCognate(3, "lake", new string[] { "late" }));
                words.Add(new WordCognate(3, "plant", new string[] { "plan" }));
                words.Add(new WordCognate(3, "flower", new string[] { "flock" }));
                break;
        }

        // Shuffling the list changes which word of a level StartGame reaches first.
        MathUtils.Shuffle(words);

        // Example: a canvas 1080 wide gives blockSize 270 and fontSize 54.
        blockSize = widthCanvas / 4f;
        fontSize = Mathf.RoundToInt(blockSize / 5.0f);

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        StartCoroutine(StartGame());
    }

    void ClearGame()
    {
        // clean the box list on screen
        foreach (Transform child in containerBoxes)
        {
            if (child.gameObject.activeInHierarchy)
            {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in containerExperience)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// level is read before the delay, so after a currentLevel++ below, that same call carries on
    /// with the old level object.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);
        ClearGame();
        // On a win the index advances; passing the last level sets finishChallenge, which skips
        // the round setup below, but the level-complete screen is still shown.
        if (level.CheckIfWin())
        {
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
            ChallengeController.instance.ShowUICanvas();

            blockInteraction = true;
            foreach (WordCognate item in words)
            {
                // Word levels are 1-based and currentLevel is a 0-based index, so currentLevel 0
                // picks a level-1 word, and picked stops a word from being reused.
                if (item.level == currentLevel + 1 && !item.picked)
                {
                    item.picked = true;
                    current = item;
                    break;
                }
            }

            // The sun uses the scene's fakeSun object instead of a model loaded through
            // CreateExperience.
            if (current.id == "sun")
            {
                fakeSun.transform.SetParent(containerExperience);
                fakeSun.transform.localPosition = new Vector3(0f, 0f, 0f);
                fakeSun.transform.localScale = Vector3.one * 0.3f;
                experience3d = fakeSun;
                experience3d.SetActive(true);
            }
            else
            {
                // The "_2" suffix is dropped only for the model lookup, so "banana_2" loads the
                // "banana" model while text and sound still use the full id.
                experience3d = CreateExperience(current.id.Replace("_2", ""), vfs, containerExperience);
            }

            ColorizeExperience(experience3d, Color.black);

            // The model created above is the first child of containerExperience, because ClearGame
            // emptied it; LevelCompletedAnimation depends on this when it uses GetChild(0).
            boxes = new List<LVAC_Box>();
            foreach (string item in current.options)
            {
                LVAC_Box box = Instantiate(prefabBox, containerBoxes).GetComponent<LVAC_Box>();
                box.id = item;
                box.name = item;
                // Every box gets the same material and texture, so the boxes differ only in their
                // id and the clip they play.
                box.GetComponent<MeshRenderer>().material = vfs.Get<Material>("incognito_box");
                box.GetComponent<MeshRenderer>().material.mainTexture = vfs.Get<Texture>("incognito_texture");
                box.gameObject.SetActive(true);
                boxes.Add(box);
            }

            string instructionCode = "companion_select_cognate_that_corresponds_to_word";
            UIViewsController.instance.companionMsg.SetLinesByLeght(
                DataController.instance.GetTextActivities(instructionCode) + " " + DataController.instance.GetTextNameCharacter(current.id).ToLower() + "."
            );
            UIViewsController.instance.companionMsg.ShowMessage();
            
            float timeIntro = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]
                {
                    soundsVfs.Get<AudioClip>(instructionCode),
                    soundsVfs.Get<AudioClip>(current.id)
                },
                 0.1f);
            // PlaySequence returns a duration, and the extra second leaves a pause before the
            // options are spoken.
            yield return new WaitForSeconds(timeIntro + 1f);

            // Options are spoken one at a time, each followed by its clip length plus one second,
            // and input stays blocked until the last one has played.
            foreach (LVAC_Box box in boxes)
            {
                box.audioClip = soundsVfsEN.Get<AudioClip>(box.id.Replace("_2", ""));
                box.Animate();
                yield return new WaitForSeconds(box.audioClip.length + 1f);
            }

            blockInteraction = false;
        }
    }
    
    private string UNAME_AC = "";
    /// <summary>
    /// Maps the slug to the name passed with each answer; for a slug with no case UNAME_AC stays
    /// empty and no answer is recorded.
    /// </summary>
    private void SetACBySlug(){
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Apply_Cognates_1:
                UNAME_AC = "UAC_APCOG1";
                break;
        }
    }

    public void OnDropCorrect(string id, Transform box)
    {
        if (blockInteraction) return;

        SetACBySlug();
        if(!String.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]
            {
                GetAudioClip("Touch/card_success", "EN"),
                ChallengeController.instance.GetAudioClipRandomCongratulation ()
            }, 0.1f);
        // Input stays locked through the celebration; it is reopened only at the end of the next
        // StartGame round.
        blockInteraction = true;
        StartCoroutine(LevelCompletedAnimation(id, box));
    }

    
    public void OnDropWrong(string id, Transform box)
    {
        // A wrong pick records the answer and shakes the box but leaves input open, so the player
        // can try again in the same round.
        if (blockInteraction) return;

        SetACBySlug();
        if(!String.IsNullOrEmpty(UNAME_AC)){
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]
            {
                GetAudioClip("Touch/card_wrong", "EN"),
                ChallengeController.instance.GetAudioClipTryAgain ()
            }, 0.1f);

        ShakeExperience(box.gameObject, true, 0.1f);
    }

    public void PlayAudio(string id)
    {
        // Stop cuts whatever aEnv is playing, so clips from quick successive taps do not overlap.
        aEnv.Stop();
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }

    public void PlayAudio(AudioClip a)
    {
        aEnv.Stop();
        aEnv.PlayOneShot(a);
    }
    public bool IsCorrect(string id)
    {
        // Each word's options hold one distractor plus the word's own id, so exactly one box per
        // round matches.
        return id == current.id;
    }
    /// <summary>
    /// Clears touched on every box except the tapped one, so submitting needs two taps in a row on
    /// the same box.
    /// </summary>
    public void RestoreBox(string id)
    {
        foreach (LVAC_Box box in boxes)
        {
            if (id != box.id)
            {
                box.touched = false;
            }
        }
    }

    IEnumerator LevelCompletedAnimation(string id, Transform box)
    {

        // A fresh copy of the picked model starts at the box, grows from zero to its default scale
        // and flies to the coloured model's position over 1 s.
        GameObject experience = CreateExperience(
            id.Replace("_2", ""), vfs, containerExperience
        );

        experience.transform.position = box.position;
        Vector3 targetVector = containerExperience.GetChild(0).position;
        Vector3 defaultScale = experience.transform.localScale;

        // move to top
        experience.transform.localScale = Vector3.zero;
        LeanTween.move(experience, targetVector, 1.0f).setEaseInOutSine();
        LeanTween.scale(experience, defaultScale, 1.0f);

        // The coloured model is pushed 0.1 back in z and hidden after 1 s, leaving the new model
        // in its place.
        LeanTween.move(containerExperience.GetChild(0).gameObject, new Vector3(targetVector.x, targetVector.y, targetVector.z + 0.1f), 0.5f);
        yield return new WaitForSeconds(1.0f);
        containerExperience.GetChild(0).gameObject.SetActive(false);

        // The next round starts one second after the duration that AnimateExperience returns.
        float timeToWait = AnimateExperience(experience);
        UIViewsController.instance.companionMsg.HideMessageNow();

        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(timeToWait + 1f));
    }

    /// <summary>
    /// Holds one target word with its options and its level; picked marks words already used in a
    /// round.
    /// </summary>
    public class WordCognate
    {
        public int level;
        public string id;
        public string[] options;
        public bool picked;

        public WordCognate(int l, string i, string[] opts)
        {
            level = l;
            id = i;

            List<string> _options = new List<string>();
            foreach (string row in opts)
            {
                _options.Add(row);
            }

            // The target id is appended to the distractors, and the array is shuffled so the
            // correct box's position varies.
            _options.Add(id);
            options = _options.ToArray();
            MathUtils.Shuffle(options);
            picked = false;
        }
    }
}
