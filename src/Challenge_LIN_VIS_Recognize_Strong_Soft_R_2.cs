/*
 * Runs a drag-and-drop sorting game in which word cards are dropped into three buckets (soft,
 * strong, rr), over three levels of two rounds each. Start builds the asset lookups, the word
 * table and the buckets, then launches the StartGame coroutine, which spawns one round's cards and
 * buckets from the table. SSR2_Word cards report drops back through the static instance to
 * OnDropCorrect or OnDropWrong. Those methods count correct drops in wordCount (per round) and
 * wins (per level), and restart StartGame when a round is done. The phase, wins and currentLevel
 * fields carry progress between rounds and must move together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Recognize_Strong_Soft_R_2 : Challenge
{
    #region activity_slug

    public enum ActivitySlug
    {
        LIN_VIS_Recognize_Strong_Soft_R_2
    }

    #endregion activity_slug

    [Header("Challenge_LIN_VIS_Recognize_Strong_Soft_R_2")]
    public int currentLevel;

    public static Challenge_LIN_VIS_Recognize_Strong_Soft_R_2 instance;
    public ActivitySlug slug;

    public UnityEngine.Color32[] colors;
    private int colorIndex;

    /// <summary>
    /// One entry of the word table: the round within a level (phase, 1 or 2) in which the word
    /// appears, the word itself, and the bucket type it belongs in.
    /// </summary>
    public class BucketWord
    {
        public int phase;
        public SylWord sw;
        public Bucket.rType rClass;

        public BucketWord(int p,SylWord s, Bucket.rType t)
        {
            phase = p;
            sw = s;
            rClass = t;
        }
    }

    /// <summary>
    /// Describes one drop target: its type, its displayed label, and the colour that selects its
    /// sprite, textures/bucket_&lt;color&gt;.
    /// </summary>
    public class Bucket
    {
        public enum rType
        {
            soft,
            strong,
            rr
        }

        public Bucket.rType rClass;
        public string name;
        public string color;

        /// <summary>
        /// Colour defaults to blue, which soft keeps; rr becomes yellow and strong becomes red. The
        /// label is looked up by the enum name, e.g. "strong".
        /// </summary>
        public Bucket(Bucket.rType n)
        {
            rClass = n;
            name = DataController.instance.GetTextNameCharacter(n.ToString());
            color = "blue";
            switch (n)
            {
                case Bucket.rType.rr:
                    color = "yellow";
                    break;
                case Bucket.rType.strong:
                    color = "red";
                    break;
            }
        }
    }
    /// <summary>
    /// Holds the whole table for every level; each round filters it by level and phase rather than
    /// rebuilding it.
    /// </summary>
    List<BucketWord> words = new List<BucketWord>();
    List<Bucket> buckets = new List<Bucket>();

    /// <summary>
    /// Number of correct drops that ends a round, indexed by currentLevel; every round in the table
    /// offers exactly two words of the target type, so each entry is 2.
    /// </summary>
    private int[] wordsToWin;
    /// <summary>
    /// Target bucket type of the current level; SSR2_Word reads it to decide whether a drop counts
    /// as correct.
    /// </summary>
    public Bucket.rType currentType;
    public Transform containerOptions, containerDropZone;
    GridLayoutGroup glgOptions, glgBuckets;
    private AudioPlayer m_audioPlayer;
    List<UniversalDragNDrop> univDgd = new List<UniversalDragNDrop>();

    NorriRex.Level[] challengeLevels;
    NorriRex.Level level;
    VFS vfs;
    VFS soundsVfs;

    float blockSize;

    /// <summary>
    /// wins counts correct drops across a level's two rounds and triggers the level change at 4;
    /// wordCount counts them within one round; phase is the round number within the level, 1 or 2.
    /// </summary>
    int wins;
    int wordCount;
    int phase;
    string instructionMsg = "";
    string UNAME_AC = "";

    /// <summary>
    /// The drag hint is shown at the start of each round until the first correct drop turns it off
    /// for the rest of the game.
    /// </summary>
    bool handHint = true;
    Transform handHintFrom;
    Transform handHintTo;

    /// <summary>
    /// Publishes the static instance that word and bucket components call back into, and caches the
    /// layout groups and audio player that Start and StartGame use.
    /// </summary>
    private void Awake()
    {
        instance = this;
        glgOptions = containerOptions.GetComponent<GridLayoutGroup>();
        glgBuckets = containerDropZone.GetComponent<GridLayoutGroup>();
        m_audioPlayer = base.GetComponent<AudioPlayer>();
    }

    // Use this for initialization
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;

        // vfs resolves prefabs and textures; soundsVfs resolves word, bucket and instruction
        // audio. Each searches its listed locations.
        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, paths are relative to the bundle root and the
        // upper-cased language folder; otherwise they point at local AssetBundle folders.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            /*MAIN*/
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/prefabs/");

            /*SOUNDS*/
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_2/Sounds/");

            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas(this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Recognize_Strong_Soft_R_2:
                challengeLevels = new NorriRex.Level[]
                {
                    new NorriRex.Level (1, 2),
                    new NorriRex.Level (2, 2),
                    new NorriRex.Level (3, 2)
                };
                wordsToWin = new int[] {
                        2, 2, 2
                };

                // Each block below is one round, grouped by the first SylWord argument for levels
                // 1 to 3. Each round has exactly two words of the type its level targets (soft,
                // then strong, then rr), which matches wordsToWin.
                words.Add(new BucketWord(1, new SylWord(1, "rose", true), Bucket.rType.strong));
                words.Add(new BucketWord(1, new SylWord(1, "guitar", true), Bucket.rType.rr));
                words.Add(new BucketWord(1, new SylWord(1, "blackberry", true), Bucket.rType.soft));
                words.Add(new BucketWord(1, new SylWord(1, "earring", true), Bucket.rType.soft));
                words.Add(new BucketWord(1, new SylWord(1, "jar_2", true), Bucket.rType.rr));

                words.Add(new BucketWord(2, new SylWord(1, "mouse", true), Bucket.rType.strong));
                words.Add(new BucketWord(2, new SylWord(1, "heart", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(1, "queen", true), Bucket.rType.strong));
                words.Add(new BucketWord(2, new SylWord(1, "candy_caramel", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(1, "dog", true), Bucket.rType.rr));


                words.Add(new BucketWord(1, new SylWord(2, "rose", true), Bucket.rType.strong));
                // Random.Range with int bounds returns 0 to 99, so values above 50 (51 to 99) pick
                // the first word 49 times in 100.
                if (UnityEngine.Random.Range (0, 100) > 50)
                    words.Add(new BucketWord(1, new SylWord(2, "swirl", true), Bucket.rType.strong));
                else
                    words.Add(new BucketWord(1, new SylWord(2, "frog", true), Bucket.rType.strong));
                words.Add(new BucketWord(1, new SylWord(2, "pear", true), Bucket.rType.soft));
                words.Add(new BucketWord(1, new SylWord(2, "snail", true), Bucket.rType.soft));
                words.Add(new BucketWord(1, new SylWord(2, "bull", true), Bucket.rType.soft));

                words.Add(new BucketWord(2, new SylWord(2, "robot", true), Bucket.rType.strong));
                if (Random.Range(0, 100) > 50)
                    words.Add(new BucketWord(2, new SylWord(2, "wheel", true), Bucket.rType.strong));
                else
                    words.Add(new BucketWord(2, new SylWord(2, "branch", true), Bucket.rType.strong));
                words.Add(new BucketWord(2, new SylWord(2, "heart", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(2, "coral", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(2, "pear", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(2, "plum", true), Bucket.rType.soft));

                words.Add(new BucketWord(1, new SylWord(3, "blackboard", true), Bucket.rType.rr));
                if (Random.Range(0, 100) > 50)
                    words.Add(new BucketWord(1, new SylWord(3, "earth", true), Bucket.rType.rr));
                else
                    words.Add(new BucketWord(1, new SylWord(3, "guitar", true), Bucket.rType.rr));
                words.Add(new BucketWord(1, new SylWord(3, "frog", true), Bucket.rType.strong));
                words.Add(new BucketWord(1, new SylWord(3, "spider", true), Bucket.rType.soft));
                words.Add(new BucketWord(1, new SylWord(3, "purple_cl", true), Bucket.rType.soft));

                words.Add(new BucketWord(2, new SylWord(3, "hill", true), Bucket.rType.rr));
                words.Add(new BucketWord(2, new SylWord(3, "hat_2", true), Bucket.rType.rr));
                words.Add(new BucketWord(2, new SylWord(3, "wheel", true), Bucket.rType.strong));
                words.Add(new BucketWord(2, new SylWord(3, "rich", true), Bucket.rType.strong));
                words.Add(new BucketWord(2, new SylWord(3, "spider", true), Bucket.rType.soft));
                words.Add(new BucketWord(2, new SylWord(3, "crown", true), Bucket.rType.soft));


                // All three bucket types appear in every round; StartGame shuffles their order
                // each time.
                buckets = new List<Bucket>
                {
                    new Bucket(Bucket.rType.soft),
                    new Bucket(Bucket.rType.strong),
                    new Bucket(Bucket.rType.rr)
                };
                break;
            default:
                break;
        }

        // Shuffling words changes only the card order, since StartGame filters by level and phase;
        // shuffling colors varies which colour each card gets.
        MathUtils.Shuffle(words);
        MathUtils.Shuffle(colors);

        // SET VARS:
        blockSize = widthCanvas / 4f;

        // SET DIMENTSIONS:
        glgOptions.constraintCount = 2;
        // Word cells are 1.5 blocks wide and half a block tall, in two columns. For example, a
        // canvas 800 wide gives blockSize 200, cells 300 by 100 and spacing 20.
        glgOptions.cellSize = new Vector2(blockSize * 1.5f, blockSize / 2f);
        glgOptions.spacing = Vector2.one * (blockSize / 10f);

        // START THE GAME:
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        // The level bar starts at level 0; IncreaseLevelBar advances it after each finished round.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        // sounds[1] carries the looping background music, while sounds[0] is used for the feedback
        // sequences.
        sounds[1].clip = Resources.Load<AudioClip>("Sounds/Background/Insert-Quarter");
        sounds[1].loop = true;
        sounds[1].Play();

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Removes the previous round's cards and buckets and resets the per-round count. Resetting
    /// phase to 0 when it is 2 lets the phase++ in StartGame begin the next level at round 1.
    /// </summary>
    void ClearGame()
    {
        wordCount = 0;

        if (phase == 2)
        {
            phase = 0;
        }

        foreach (Transform child in containerOptions)
        {
            GameObject.Destroy(child.gameObject);
        }

        foreach (Transform child in containerDropZone)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Advances to the next round or level and builds it. For example, level 0 starts with phase 0,
    /// which gives round 1. After two correct drops, wins is 2 and phase becomes 2. After two more,
    /// wins is 4, ClearGame sets phase to 0, currentLevel becomes 1 and phase becomes 1 again.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();
        // Four wins means both rounds of the level are done. When currentLevel passes the last
        // level index, finishChallenge is set and no further round is built, but the
        // level-completed view still plays.
        if (wins == 4)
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
            wins = 0;
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            phase++;
            ChallengeController.instance.ShowUICanvas();

            // Each level targets one bucket type and has its own spoken instruction.
            switch (currentLevel)
            {
                case 0:
                    instructionMsg = "companion_drag_element_r_soft";
                    currentType = Bucket.rType.soft;
                    break;
                case 1:
                    instructionMsg = "companion_drag_element_r_strong";
                    currentType = Bucket.rType.strong;
                    break;
                case 2:
                    instructionMsg = "companion_drag_element_r_double";
                    currentType = Bucket.rType.rr;
                    break;
            }
			StartCoroutine (PlayInstruction (0f));

            int syllablesShown = 0;
            univDgd = new List<UniversalDragNDrop>();
            glgOptions.enabled = true;
            // Shows every word of this level and round. Non-target words always appear as
            // distractors, while target-type words stop after two, so at most two can be scored.
            foreach (BucketWord word in words)
            {
                if (word.sw.level == currentLevel + 1 && word.phase == phase)
                {
                    if (word.rClass == currentType)
                    {
                        if (syllablesShown == 2)
                        {
                            continue;
                        }
                        else
                        {
                            syllablesShown++;
                        }
                    }

                    SSR2_Word ssrW = Instantiate(vfs.Get<GameObject>("Word"), containerOptions).GetComponent<SSR2_Word>();
                    ssrW.Set(word.sw.id, word.rClass, DataController.instance.GetTextNameCharacter(word.sw.idNormalized), glgOptions.cellSize.y, colors[colorIndex]);

                    // colorIndex wraps, so with three colours it runs 0, 1, 2, 0; it carries over
                    // from round to round instead of restarting.
                    if (colorIndex < colors.Length - 1)
                    {
                        colorIndex++;
                    }
                    else
                    {
                        colorIndex = 0;
                    }

                    univDgd.Add(ssrW.GetComponent<UniversalDragNDrop>());

                    // The last soft word spawned becomes the hint's start point.
                    if (handHint && word.rClass == Bucket.rType.soft)
                    {
                        handHintFrom = ssrW.transform;
                    }
                }
            }
            // The grid places the cards during this wait and is then disabled so it no longer
            // repositions children while they are dragged.
            yield return new WaitForSeconds(0.2f);
            glgOptions.enabled = false;

            glgBuckets.constraintCount = 3;
            glgBuckets.cellSize = Vector2.one * blockSize;
            glgBuckets.spacing = Vector2.one * (blockSize / 7f);
            glgBuckets.enabled = true;
            // Bucket order is shuffled each round, so the target bucket's position varies.
            MathUtils.Shuffle(buckets);
            foreach (Bucket bucket in buckets)
            {
                SSR2_Bucket ssrB = Instantiate(vfs.Get<GameObject>("Bucket"), containerDropZone).GetComponent<SSR2_Bucket>();
                ssrB.Set(bucket, vfs.Get<Sprite>("textures/bucket_" + bucket.color), glgBuckets.cellSize);
                if (handHint && bucket.rClass == Bucket.rType.soft)
                {
                    handHintTo = ssrB.transform;
                }
            }
            yield return new WaitForSeconds(0.2f);
            glgBuckets.enabled = false;

            if (handHint)
            {
                UIViewsController.instance.ShowHandHint(handHintFrom, handHintTo, 2, 25, true, UIViewsController.HHMode.DRAG);
            }
        }
    }

    /// <summary>
    /// Builds the card key for a type: UAC_RWSR2 followed by 1 for soft, 2 for strong or 3 for rr,
    /// e.g. UAC_RWSR21. For any other slug, UNAME_AC keeps its previous value.
    /// </summary>
    void SetACBySlug(Bucket.rType t)
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Recognize_Strong_Soft_R_2:
                UNAME_AC = "UAC_RWSR2";
                switch (t)
                {
                    case Bucket.rType.soft:
                        UNAME_AC += "1";
                        break;
                    case Bucket.rType.strong:
                        UNAME_AC += "2";
                        break;
                    case Bucket.rType.rr:
                        UNAME_AC += "3";
                        break;
                }
                break;
        }
    }

	/// <summary>
	/// Called by a released SSR2_Word whose type matches both the bucket and currentType. Records
	/// the answer and removes the hint. When wordCount reaches wordsToWin for the level (2), it
	/// plays the success sequence, advances the level bar and starts the next round. It also
	/// disables every card's drag component, so no further drop counts during the 3-second wait.
	/// </summary>
	public void OnDropCorrect(string id, Bucket.rType type)
    {
		wins++;
		Debug.Log ("<challenge> - OnDropCorrect() "+id+" "+type.ToString());

        SetACBySlug(type);
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }

        if (handHint)
        {
            handHint = false;
            UIViewsController.instance.HideHandHint();
        }

        wordCount++;
        if (wordCount == wordsToWin[currentLevel])
        {
			m_audioPlayer.PlaySequence (sounds [0], new AudioClip[] {
				GetAudioClip ("Touch/card_success"),
				ChallengeController.instance.GetAudioClipRandomCongratulation(),
			});
            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            foreach (UniversalDragNDrop ud in univDgd)
            {
                ud.enabled = false;
            }
            StartCoroutine(StartGame(3f));
        } else {
			aEnv.PlayOneShot (GetAudioClip ("Touch/card_success"));
		}
    }

    /// <summary>
    /// Pressing Space advances the level bar without a drop.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            ChallengeController.instance.leverBar.IncreaseLevelBar();
        }
    }

    /// <summary>
    /// Called when a word is released over a bucket that is not a correct match, which includes a
    /// non-target word dropped in its own type's bucket. The instruction is repeated once the time
    /// returned for the feedback sequence has passed.
    /// </summary>
    public void OnDropWrong(string id, Bucket.rType type)
    {
        
        Debug.Log ("<challenge> - OnDropWrong() "+id+" "+type.ToString());

        SetACBySlug(type);
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        float t = m_audioPlayer.PlaySequence (sounds [0], new AudioClip[] {
			GetAudioClip ("Touch/card_wrong"),
			ChallengeController.instance.GetAudioClipTryAgain()
		});
		StartCoroutine(PlayInstruction(t));
    }

	/// <summary>
	/// Waits t seconds, then shows and voices the current instructionMsg from the sound locations.
	/// </summary>
	IEnumerator PlayInstruction(float t)
	{
		yield return new WaitForSeconds (t);
		UIViewsController.instance.companionMsg.ShowMessageByID(instructionMsg, soundsVfs);
	}

	/// <summary>
	/// Stops any clip on aEnv first, so rapid presses do not overlap word audio.
	/// </summary>
	public void PlayWordAudio(string id)
	{
		aEnv.Stop ();
		aEnv.PlayOneShot (soundsVfs.Get<AudioClip> (id));
	}

    /// <summary>
    /// Plays the clip named r_type_ plus the enum name, e.g. r_type_rr.
    /// </summary>
    public void PlayBucketSound(Bucket.rType t)
    {
        aEnv.Stop();
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[]{
            soundsVfs.Get<AudioClip>("r_type_"+t.ToString())
        }, 0f);
    }
}
