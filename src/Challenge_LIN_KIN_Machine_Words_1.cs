/*
 * Runs a claw-machine game in which the player sorts words into letter-group boxes. Start sets up
 * per-language asset lookups, defines three levels of words tagged "tr", "tl" or an empty group,
 * sizes the on-screen joystick and starts the StartGame coroutine. StartGame copies the current
 * level's words into current, asks the 3D world to build the round and shows companion
 * instructions. The claw reports each drop through OnCorrect or OnIncorrect. OnCorrect counts
 * correct drops and reruns StartGame once the level's quota is reached, and StartGame moves on a
 * level when the level reports a win. The static instance set in Awake is how the world, claw and
 * characters reach the shared word list, boxes and sound helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_KIN_Machine_Words_1 : Challenge
{
    public enum ActivitySlug
    {
        LIN_KIN_Machine_Words_1,
    }

    [Header ("Challenge_LIN_KIN_Machine_Words_1")]
    public int currentLevel;
    public RectTransform joyControlsContainer;
    public RectTransform joyControlsBG;
    public RectTransform[] joyControls;
    public RectTransform[] joyButtons;

    /// <summary>
    /// Set in Awake; Machine_3DWorld, Machine_Claw and Machine_Char call back into the challenge
    /// through this handle.
    /// </summary>
    public static Challenge_LIN_KIN_Machine_Words_1 instance;

    public ActivitySlug slug;

    /// <summary>
    /// Kept static so a value assigned before Start survives; Start falls back to the slug enum
    /// name only while it is still null.
    /// </summary>
    public static string activitySlug;

    public Machine_3DWorld world;

    private Level[] challengeLevels;

    /// <summary>
    /// Correct drops that finish each level, matched by index to challengeLevels: 4, 4 and 6.
    /// </summary>
    private int[] wordPerLevel;
    /// <summary>
    /// Group each level asks for, shown to the player and used as an audio clip name; "tr_tl" marks
    /// the level that mixes both groups.
    /// </summary>
    private string[] targetByLevel;

    /// <summary>
    /// Every word of every level, shuffled once in Start and filtered into current each round.
    /// </summary>
    private List<MachineClawWord> words = new List<MachineClawWord>();
    /// <summary>
    /// Rebuilt by StartGame and read by Machine_3DWorld.NewGame to make boxes and spawn one
    /// character per entry.
    /// </summary>
    public List<MachineClawWord> current = new List<MachineClawWord>();

    private Level level;

    private VFS vfs;
    private VFS soundsVfs;

    private AudioPlayer m_audioPlayer;

    private float blockSize;
    /// <summary>
    /// Correct drops in the current round; ClearGame resets it and OnCorrect compares it with
    /// wordPerLevel.
    /// </summary>
    private int count;
    private List<Texture> charImages = new List<Texture>();
    /// <summary>
    /// Cursor into charImages that GetCharacterImage advances before each read.
    /// </summary>
    private int indexChar;



    /// <summary>
    /// Registers the instance before Start instantiates the world prefab, whose Awake reads it. It
    /// also adds an AudioPlayer when none is attached, because OnCorrect plays its sequences
    /// through m_audioPlayer.
    /// </summary>
    private void Awake()
    {

        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();

        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }

    }

    private void Start()
    {

        activitySlug = activitySlug == null ? slug.ToString() : activitySlug;
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, lookups use bundle-relative roots. Otherwise they
        // use AssetBundle folders keyed by activitySlug and the upper-cased language. The sound
        // lookup also searches language-specific sound and instruction folders.
        if (ABManager.GetInstance () != null) {

            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation ("/");
            vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");

            soundsVfs.AddLocation ("/Sounds/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");

        } else {
            vfs.AddLocation ("AssetBundle/Challenges/" + activitySlug + "/");
            vfs.AddLocation ("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString ().ToUpper () + "/");

            soundsVfs.AddLocation ("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/" + activitySlug + "/Sounds/");
            soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString ().ToUpper () + "/");
        }

        GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();



        switch (slug)
        {
            case ActivitySlug.LIN_KIN_Machine_Words_1:

                // The second argument of each Level matches wordPerLevel, which is the number of
                // grouped words each level holds.
                challengeLevels = new Level[] { new Level(1, 4), new Level(2, 4), new Level(3, 6) };
                wordPerLevel = new int[] { 4 , 4 , 6 };
                targetByLevel = new string[] { "tr" , "tl" , "tr_tl" };

                // Words with an empty group act as distractors: NewGame makes no box for them, so
                // GetBox returns null and the claw treats catching one as wrong. Level 3 holds
                // four "tr" and two "tl" words, giving its quota of 6.
                words.Add(new MachineClawWord(1, "star", "tr"));
                words.Add(new MachineClawWord(1, "triangle", "tr"));
                words.Add(new MachineClawWord(1, "train", "tr"));
                words.Add(new MachineClawWord(1, "sled", "tr"));
                words.Add(new MachineClawWord(1, "tiger", ""));
                words.Add(new MachineClawWord(1, "tree", ""));


                words.Add(new MachineClawWord(2, "athletics", "tl"));
                words.Add(new MachineClawWord(2, "athletic", "tl"));
                words.Add(new MachineClawWord(2, "atlas", "tl"));
                words.Add(new MachineClawWord(2, "athlete", "tl"));
                words.Add(new MachineClawWord(2, "tiger", ""));
                words.Add(new MachineClawWord(2, "tree", ""));
                words.Add(new MachineClawWord(2, "anchor", ""));
                words.Add(new MachineClawWord(2, "lectern", ""));



                words.Add(new MachineClawWord(3, "oyster", "tr"));
                words.Add(new MachineClawWord(3, "letter", "tr"));
                words.Add(new MachineClawWord(3, "trumpet", "tr"));
                words.Add(new MachineClawWord(3, "clover", "tr"));

                words.Add(new MachineClawWord(3, "atlantic", "tl"));
                words.Add(new MachineClawWord(3, "atlanta", "tl"));

                words.Add(new MachineClawWord(3, "banana", ""));
                words.Add(new MachineClawWord(3, "pencil_case", ""));
                words.Add(new MachineClawWord(3, "notebook", ""));

                break;
           
        }
        // Shuffling the full list randomizes the order of each level's words, since current is
        // filtered from it in list order.
        MathUtils.Shuffle(words);


        // Layout scales from a sixth of widthCanvas, read after GetSizesCanvas. For example, a
        // width of 1200 gives blockSize 200: the container is 400 tall, the background is 200 tall
        // at y -33.3, the controls are inset 50 from the top and the buttons are 133.3 square.
        blockSize = widthCanvas / 6;
        joyControlsContainer.sizeDelta = new Vector2(joyControlsContainer.sizeDelta.x, blockSize * 2);
        joyControlsBG.sizeDelta = new Vector2(joyControlsContainer.sizeDelta.x, blockSize);
        joyControlsBG.anchoredPosition = new Vector2(joyControlsContainer.anchoredPosition.x, -blockSize /6);
        foreach (RectTransform rt in joyControls)
        {
            rt.offsetMax = new Vector2(rt.offsetMax.x, -blockSize / 4);
        }
        foreach (RectTransform rt in joyButtons)
        {
            rt.sizeDelta = Vector2.one * blockSize/1.5f;
        }
        


        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/POL-chubby-cat-short");
        aEnv.volume = 0.15f;
        aEnv.loop = true;
        aEnv.Play();

        // Loads textures page-1 through page-10 and shuffles them; GetCharacterImage cycles
        // through them to skin spawned characters.
        for (var i = 1; i <= 10; i++)
        {
            charImages.Add(vfs.Get<Texture>("textures/page-" + i));
        }

        MathUtils.Shuffle(charImages);
        // The world is created only here, after instance is set, and NewGame in StartGame needs
        // it.
        world = Instantiate(vfs.Get<GameObject>("prefabs/3DWorld")).GetComponent<Machine_3DWorld>();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

        StartCoroutine(StartGame());

    }

    private void ClearGame()
    {
        count = 0;
    }

    /// <summary>
    /// Called from Start with the 0.5 s default and from OnCorrect with 3 s once a round's quota is
    /// met. level is read before the wait, so CheckIfWin judges the level just played.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {

        level = challengeLevels[currentLevel];


        yield return new WaitForSeconds(startDelay);
        ClearGame();

        if (level.CheckIfWin())
        {

            UIViewsController.instance.companionMsg.HideMessageNow();

            // Passing the last index sets finishChallenge, which skips building a new round below.
            currentLevel++;
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            //HIDE CANVAS VIEWS CHALLENGE
            ChallengeController.instance.HideUICanvas();

            //CONFIGURARION CANVAS LEVEL COMPLETE
			SetCameraElements3DInLevelCompleted (currentLevel, GetComponent<Canvas> ());

			//LEVEL COMPLETED - TIME 
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

			//CONFIGURATION CANVAS COMPLETE
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        // If CheckIfWin was false, currentLevel is unchanged and the same level is built again
        // with a fresh count.
        if (!ChallengeController.instance.finishChallenge)
        {

            ChallengeController.instance.ShowUICanvas();

            current = new List<MachineClawWord>();
            foreach (MachineClawWord w in words)
            {
                // Converts the zero-based currentLevel to the one-based word level, e.g. index 2
                // selects words tagged 3.
                if (w.level == (currentLevel + 1))
                {
                    current.Add(w);
                }

            }


            // Must follow the rebuild of current, since NewGame reads it for boxes and characters.
            world.NewGame();

            string msg;

            // "tr_tl" is shown as "TR y TL"; any other target is upper-cased, e.g. "tl" becomes
            // "TL".
            string msgLetters = targetByLevel[currentLevel] == "tr_tl" ? "TR y TL" : targetByLevel[currentLevel].ToUpper();

            msg = DataController.instance.GetTextActivities("companion_help_me_classify_words_with") + " " + msgLetters;
            // Waits for the duration ShowMessageWithAudio returns before the second message, so
            // the two instructions play one after the other.
            yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageWithAudio(msg, new AudioClip[] {
                soundsVfs.Get<AudioClip>("companion_help_me_classify_words_with"),
                soundsVfs.Get<AudioClip>(targetByLevel[currentLevel])
            }));

            msg = DataController.instance.GetTextActivities("companion_move_the_claw_and_catch_words_with_group") + " " + msgLetters;
            UIViewsController.instance.companionMsg.ShowMessageWithAudio(msg, new AudioClip[] {
                soundsVfs.Get<AudioClip>("companion_move_the_claw_and_catch_words_with_group"),
                soundsVfs.Get<AudioClip>(targetByLevel[currentLevel])
            });



        }



    }

    /// <summary>
    /// A direction of 0 stops the looping move sound; Move ignores the input unless the claw is in
    /// Moving.
    /// </summary>
    public void MoveClaw(int dir)
    {
        if (dir == 0)
        {
            StopClawSounds();
        }
        world.m_claw.Move(dir);

    }
    public void LaunchClaw()
    {
        world.m_claw.Launch();
    }

    /// <summary>
    /// Labels passed to SetOptionInCard. UNAME_AC1 stays empty until a correct "tr" or "tl" drop
    /// sets it, and until then OnCorrect and OnIncorrect make no card calls.
    /// </summary>
    string NAME_TL_TR = "NAME_TL_TR";
    string UNAME_AC1 = "";
    string UNAME_AC2 = "UAC_DGC1TLR";
    string lastOption = "";

    /// <summary>
    /// Compares case-insensitively; any group other than "tr" or "tl" leaves UNAME_AC1 as it was.
    /// </summary>
    public void SetPartAC(string pr)
    {

        if (pr.ToLower() == "tr")
        {
            UNAME_AC1 = "UAC_DGC1TR";
        }
        else if (pr.ToLower() == "tl")
        {
            UNAME_AC1 = "UAC_DGC1TL";
        }

    }

    /// <summary>
    /// Called by the claw's Release after a character is dropped over the box of its group. It
    /// records the card, plays success audio and raises the level bar. It restarts StartGame when
    /// count reaches the quota, e.g. the sixth correct drop at level index 2.
    /// </summary>
    public void OnCorrect(string id, string group)
    {

        Debug.Log("<ac><challenge> OnCorrect() " + id + " " + group);

        SetPartAC(group);

        if (!string.IsNullOrEmpty(UNAME_AC1))
        {
            ChallengeController.instance.SetOptionInCard(id.ToLower(), true, UNAME_AC1);
            ChallengeController.instance.SetOptionInCard(NAME_TL_TR, true, UNAME_AC2);
            lastOption = id.ToLower();
        }

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
            GetAudioClip("Touch/card_success", "EN"),
            soundsVfs.Get<AudioClip>(id) ,
            ChallengeController.instance.GetAudioClipRandomCongratulation()
        });
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        count++;

        if (count == wordPerLevel[currentLevel]) {
            StartCoroutine(StartGame(3));
        }

    }
    /// <summary>
    /// Called when a catch has no matching box. Once a card label exists, it marks the most recent
    /// correct id and the shared label false, then plays the claw error and wrong-card sounds.
    /// </summary>
    public void OnIncorrect(string id, string group)
    {
        Debug.Log("<ac><challenge> OnIncorrect() " + id + " " + group);
        if (!string.IsNullOrEmpty(UNAME_AC1))
        {
            if (!string.IsNullOrEmpty(lastOption))
            {
                ChallengeController.instance.SetOptionInCard(lastOption, false, UNAME_AC1);
            }
            

            ChallengeController.instance.SetOptionInCard(NAME_TL_TR, false, UNAME_AC2);
        }

        PlayClawErrorSound();

        sounds[0].PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
    }


    /// <summary>
    /// Resolves its display text from id through DataController at construction, so
    /// DataController.instance must exist when Start builds the list.
    /// </summary>
    public  class MachineClawWord
    {
        public int level; 
        public string id;
        public string word;
        
        public string group;

        public MachineClawWord ( int l, string i, string g) {
            level = l;
            id = i;
            word = DataController.instance.GetTextNameCharacter(id);
            group = g;
        }

    }


    /// <summary>
    /// Advances before reading, so with 10 images the order is 1 to 9, then 0, then 1 again. The
    /// list needs at least one image.
    /// </summary>
    public Texture GetCharacterImage()
    {

        if (indexChar < charImages.Count - 1)
        {
            indexChar++;
        }
        else
        {
            indexChar = 0;
        }

        return charImages[indexChar];

    }

    /// <summary>
    /// Matches the box id case-insensitively; returns null when no box has that id, as for
    /// distractors with an empty group.
    /// </summary>
    public Transform GetBox(string id)
    {


        foreach (Machine_Box b in world.boxes)
        {
            if (b.id.ToLower() == id.ToLower())
            {
                return b.transform;
            }
        }

        return null;
    }

    /// <summary>
    /// sounds[1] is the claw channel: the move loop plays there and the one-shot claw sounds below
    /// stop it first.
    /// </summary>
    private void StopClawSounds()
    {
        sounds[1].loop = false;
        sounds[1].Stop();
    }

    /// <summary>
    /// Starts the loop only when nothing is playing, so the per-step calls from the claw's
    /// FixedUpdate do not restart it.
    /// </summary>
    public void PlayClawMoveSound()
    {

        if (!sounds[1].isPlaying)
        {

            sounds[1].clip = soundsVfs.Get<AudioClip>("robot_attack");
            sounds[1].loop = true;
            sounds[1].Play();
        }
    }
    public void PlayClawFallSound()
    {
        StopClawSounds();
        sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("robot_arm"));
    }
    public void PlayClawUpSound()
    {
        StopClawSounds();
        sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("robot_continue"));
    }
    public void PlayClawErrorSound()
    {
        StopClawSounds();
        sounds[1].PlayOneShot(soundsVfs.Get<AudioClip>("robot_hit"));
    }

    /// <summary>
    /// sounds[2] is shared by the character sounds: the happy sound sets a random pitch from 1 to
    /// 1.5, so the angry and jump sounds reset it to 1.
    /// </summary>
    public void PlayMonsterSoundHappy()
    {
        sounds[2].pitch = Random.Range(1f, 1.5f);
        sounds[2].PlayOneShot(soundsVfs.Get<AudioClip>("char_happy"));
    }
    public void PlayMonsterSoundAngry()
    {
        sounds[2].pitch = 1;
        sounds[2].PlayOneShot(soundsVfs.Get<AudioClip>("char_angry"));
    }
    public void PlayMonsterSoundJump()
    {
        sounds[2].pitch = 1;
        sounds[2].PlayOneShot(soundsVfs.Get<AudioClip>("char_boing"));
    }
}
