/*
 * Runs a four-level gender-words activity. Start fills the word and phrase lists, sizes the grids
 * from the canvas width and launches StartGame, which builds each round. In the first two levels
 * the player drags coloured UGW_Word cards onto two UGW_Bucket bins. In the last two the player
 * taps the circle on UGW_Pill phrase rows. Those components call back through the static instance
 * into OnDropCorrect/OnDropWrong or OnTouchCorrect/OnTouchWrong, which report the answer, play
 * feedback and, once a round's win count is reached, restart StartGame after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using NorriRex;

public class Challenge_LIN_VIS_Use_Gender_Words_1 : Challenge
{
	public enum ActivitySlug
	{
		LIN_VIS_Use_Gender_Words_1,
	};

	[Header("Challenge_LIN_VIS_Use_Gender_Words_1")]
	public int currentLevel;
    /// <summary>
    /// Set in Awake and read by UGW_Word, UGW_Bucket and UGW_Pill to reach this challenge; an
    /// instance that awakes later replaces it.
    /// </summary>
    public static Challenge_LIN_VIS_Use_Gender_Words_1 instance;
    public ActivitySlug slug;

    /// <summary>
    /// Word cards take these tints in turn through colorIndex. The array is shuffled once in Start,
    /// so the tint order differs between runs.
    /// </summary>
    public Color32[] colors;
    /// <summary>
    /// Template for phrase rows. Clones go into its own parent and are activated explicitly, and
    /// ClearGame destroys only active children there, so the template itself survives.
    /// </summary>
    public Transform prefabPill;
    /// <summary>
    /// Not reset between rounds, so the second word level continues the colour cycle where the
    /// first stopped.
    /// </summary>
    private int colorIndex = 0;
    public Transform containerOptions;
    public Transform containerDropZone;
	private GridLayoutGroup glgOptions;
    private GridLayoutGroup glgBuckets;

    private AudioPlayer m_audioPlayer;
    private ProceduralImageGroup m_pig;

    private Level[] challengeLevels;
    private Level level;
    private VFS vfs;
    private VFS soundsVfs;
    /// <summary>
    /// A quarter of the canvas width. Grid cells, bin and word colliders, and pill geometry are all
    /// multiples of it.
    /// </summary>
    public float blockSize;
    private int fontSize;
    /// <summary>
    /// Picked once for the drag hand hint and never cleared here. hintFrom is the first card built
    /// while handHint is on, and hintTo is the bin whose gender matches that card.
    /// </summary>
    private Transform hintFrom;
    private Transform hintTo;
    /// <summary>
    /// wins counts correct drops in a word round and resets at 5; wins_2 counts correct taps in a
    /// phrase round and resets at 2.
    /// </summary>
    private int wins;
    private int wins_2;

    List<GenderWord> words = new List<GenderWord>();
    List<GenderPhrase> phrases = new List<GenderPhrase>();

    private bool handHint = true;
    /// <summary>
    /// Rebuilt by SetACBySlug at the start of every answer callback, then given an F or M suffix
    /// from the gender.
    /// </summary>
    private string UNAME_AC = "";
    /// <summary>
    /// Remembered from the last correct tap that carried a gender, so a later tap without a gender
    /// can re-report that option.
    /// </summary>
    private string lastOptionCorrect = "";
    private string lastACCorrect = "";

    private void Awake()
    {
        instance = this;
        glgOptions = containerOptions.GetComponent<GridLayoutGroup>();
        glgBuckets = containerDropZone.GetComponent<GridLayoutGroup>();
        m_audioPlayer = this.GetComponent<AudioPlayer>();
        m_pig = this.GetComponent<ProceduralImageGroup>();
    }

    void Start()
	{
		Challenge.complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();

        // When an asset-bundle manager exists, lookups use the root and language folders; a
        // language that prints as en becomes "/EN/". Otherwise assets come from this challenge's
        // AssetBundle folder tree, plus its prefabs folder, its instruction sounds and the shared
        // object-names folder for the language.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/prefabs/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Gender_Words_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        GetSizesCanvas (gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Levels 1 and 2 each have five words. Levels 3 and 4 each have ten phrases, five marked
        // correct and five not, and only the correct ones carry a gender. The second Level
        // arguments (5, 5, 2, 2) match the win thresholds used in OnDropCorrect and
        // OnTouchCorrect.
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Use_Gender_Words_1:
                challengeLevels = new Level[]
                {
                    new Level(1, 5),
                    new Level(2, 5),
                    new Level(3, 2),
                    new Level(4, 2)
                };
                words.Add(new GenderWord(1, "chicken", "f"));
                words.Add(new GenderWord(1, "duck", "m"));
                words.Add(new GenderWord(1, "roster", "m"));
                words.Add(new GenderWord(1, "paw", "f"));
                words.Add(new GenderWord(1, "desk", "m"));
                words.Add(new GenderWord(2, "wheel", "f"));
                words.Add(new GenderWord(2, "star", "f"));
                words.Add(new GenderWord(2, "planet", "m"));
                words.Add(new GenderWord(2, "car", "m"));
                words.Add(new GenderWord(2, "chair", "f"));

                phrases.Add(new GenderPhrase(3, "dog_is_happy", true, "m"));
                phrases.Add(new GenderPhrase(3, "cat_is_dirty", false));
                phrases.Add(new GenderPhrase(3, "small_frog", false));
                phrases.Add(new GenderPhrase(3, "yellow_caterpillar", true, "f"));
                phrases.Add(new GenderPhrase(3, "bed_neat", true, "m"));
                phrases.Add(new GenderPhrase(3, "sofa_neat", false));
                phrases.Add(new GenderPhrase(3, "clean_bathroom", true, "m"));
                phrases.Add(new GenderPhrase(3, "clean_kitchen", false));
                phrases.Add(new GenderPhrase(3, "dirty_plates", true, "m"));
                phrases.Add(new GenderPhrase(3, "dirty_cups", false));

                phrases.Add(new GenderPhrase(4, "pink_cup", true, "f"));
                phrases.Add(new GenderPhrase(4, "white_plate", false));
                phrases.Add(new GenderPhrase(4, "empty_spoon", false));
                phrases.Add(new GenderPhrase(4, "clean_fork", true, "m"));
                phrases.Add(new GenderPhrase(4, "folded_clothes", false));
                phrases.Add(new GenderPhrase(4, "folded_towels", true, "f"));
                phrases.Add(new GenderPhrase(4, "dry_leafs", true, "f"));
                phrases.Add(new GenderPhrase(4, "dry_trunks", false));
                phrases.Add(new GenderPhrase(4, "black_pencils", true, "m"));
                phrases.Add(new GenderPhrase(4, "black_eraser", false));
                break;
        }            

        // Shuffling here changes the card order, which word gets the hand hint, and which phrases
        // StartGame picks for a round.
        MathUtils.Shuffle(words);
        MathUtils.Shuffle(colors);
        MathUtils.Shuffle(phrases);

        // Example: a canvas 1080 wide gives blockSize 270 and fontSize 54. Option cells are then
        // 405x135 with spacing 27, and bin cells are 405x405 with spacing of about 38.6.
        blockSize = widthCanvas / 4f;
		fontSize = Mathf.RoundToInt(blockSize / 5);

		glgOptions.constraintCount = 2;
		glgOptions.cellSize = new Vector2(blockSize * 1.5f, blockSize / 2);
		glgOptions.spacing = Vector2.one * (blockSize / 10);
        
		glgBuckets.constraintCount = 2;
		glgBuckets.cellSize = Vector2.one * blockSize*1.5f;
		glgBuckets.spacing = Vector2.one * (blockSize /7);
        
        m_pig.Set(0, blockSize / 10);

        ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Empties both grids and removes pill clones, so each round starts from a clean layout.
	/// </summary>
	void ClearGame()
	{
        foreach (Transform t in containerOptions)
            Destroy(t.gameObject);
        foreach (Transform t in containerDropZone)
            Destroy(t.gameObject);
        foreach(Transform t in prefabPill.parent)
        {
            if(t.gameObject.activeInHierarchy)
                Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// level is read before the delay, so it refers to the round just played. If that level reports
    /// a win, currentLevel advances and the level-completed view is shown. Moving past the last
    /// index sets finishChallenge, and no new round is built. Otherwise the next round is built for
    /// the current, possibly advanced, currentLevel.
    /// </summary>
    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);

        ClearGame();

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
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
		{
            ChallengeController.instance.ShowUICanvas();

            // currentLevel is zero-based while GenderWord.level and GenderPhrase.level start at 1.
            // Indices 0 and 1 build drag rounds from word levels 1 and 2; indices 2 and 3 build
            // tap rounds from phrase levels 3 and 4.
            if (currentLevel < 2)
            {
                UIViewsController.instance.companionMsg.ShowMessageByID("companion_select_only_words_write_correct", soundsVfs);
                glgOptions.enabled = true;

                string hintRelation = "";
                foreach (GenderWord item in words)
                {
                    if (item.level == currentLevel+1)
                    {
                        // The card's id keeps the raw word key, which PlayWordAudio uses as the
                        // clip name. The displayed text comes from GetTextNameCharacter.
                        var obj = Instantiate(vfs.Get<GameObject>("Word", true), containerOptions).GetComponent<UGW_Word>();
                        obj.Set(item.word, DataController.instance.GetTextNameCharacter(item.word), item.gender, colors[colorIndex], fontSize);
                        // Wraps the tint index. With 4 colours, successive cards get 0, 1, 2, 3
                        // and then 0 again.
                        if (colorIndex < colors.Length - 1)
                            colorIndex++;
                        else
                            colorIndex = 0;

                        if (handHint && hintFrom == null)
                        {
                            hintRelation = item.gender;
                            hintFrom = obj.transform;
                        }
                    }
                }
                // The grid lays the cards out and is then disabled, so it stops repositioning
                // children while they are dragged.
                yield return new WaitForSeconds(0.2f);
                glgOptions.enabled = false;

                // The array values only drive two passes: the first bin gets "m" with the "male"
                // label and the bucket_m sprite, the second gets "f".
                int[] aux = { 1, 2 };
                glgBuckets.enabled = true;
                string genderAux = "m";
                foreach (int item in aux)
                {
                    var obj = Instantiate(vfs.Get<GameObject>("Bucket", true), containerDropZone).GetComponent<UGW_Bucket>();
                    obj.Set(genderAux, DataController.instance.GetTextNameCharacter(genderAux == "m" ? "male" : "female"), vfs.Get<Sprite>("textures/bucket_" + genderAux, true), fontSize);
                    if (handHint && hintTo == null && genderAux == hintRelation)
                        hintTo = obj.transform;
                    genderAux = "f";
                }
                yield return new WaitForSeconds(0.2f);
                glgBuckets.enabled = false;

                if (handHint)
                    UIViewsController.instance.ShowHandHint(hintFrom, hintTo, 2, 25, true, UIViewsController.HHMode.DRAG);
            }
            else
            {
                UIViewsController.instance.companionMsg.ShowMessageByID("companion_select_only_phrases_write_correct", soundsVfs);

                // Takes at most two correct and two incorrect phrases of this level from the
                // shuffled list and stops at four. With five of each per level, every round has
                // exactly two correct rows, which matches the wins_2 threshold.
                int win = 0;
                int lose = 0;
                List<GenderPhrase> phrasesToUse = new List<GenderPhrase>();
                foreach (GenderPhrase item in phrases)
                {
                    if (item.level == currentLevel + 1)
                    {
                        if (item.correct)
                        {
                            if (win < 2)
                            {
                                win++;
                                phrasesToUse.Add(item);
                            }
                        }
                        else
                        {
                            if (lose < 2)
                            {
                                lose++;
                                phrasesToUse.Add(item);
                            }
                        }
                        if (phrasesToUse.Count == 4)
                            break;
                    }
                }

                foreach (GenderPhrase item in phrasesToUse)
                {
                    var obj = Instantiate(prefabPill, prefabPill.parent).GetComponent<UGW_Pill>();
                    // The phrase key becomes the pill id, which is used for audio and answer
                    // reporting. The visible text comes from GetTextActivities.
                    obj.Set(item.gender, item.phrase, DataController.instance.GetTextActivities(item.phrase), item.correct, blockSize, fontSize);
                    obj.gameObject.SetActive(true);
                }
            }
		}
	}

    /// <summary>
    /// Resets UNAME_AC to the base code on every call, so the gender suffix never accumulates. For
    /// example, "UAC_UGW1" plus "F" gives "UAC_UGW1F" each time.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Use_Gender_Words_1:
                UNAME_AC = "UAC_UGW1";
                break;
        }
    }

    /// <summary>
    /// Called by UGW_Word when a card is dropped on the bin of its own gender.
    /// </summary>
    public void OnDropCorrect(string id, string g)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            if (g == "f")
                UNAME_AC += "F";
            else if (g == "m")
                UNAME_AC += "M";
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }
        if (handHint)
        {
            // The first correct drop ends the hand hint for the rest of the challenge.
            handHint = false;
            UIViewsController.instance.HideHandHint();
        }
        wins++;
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // Five correct drops clear every card of a word level. A congratulation clip then plays
        // while StartGame waits 3 seconds.
        if (wins == 5)
        {
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f, null);
            wins = 0;
            StartCoroutine(StartGame(3));
        }
        else
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success") }, 0.1f, null);
    }

    /// <summary>
    /// Reports the miss and plays the try-again sound. No counter changes, and the card stays in
    /// play.
    /// </summary>
    public void OnDropWrong(string id, string g)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            if (g == "f")
                UNAME_AC += "F";
            else if (g == "m")
                UNAME_AC += "M";
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f, null);
    }

    public void OnTouchCorrect(string id, string g)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            // With no gender, the last correctly tapped option is reported again as correct under
            // its stored code.
            if (string.IsNullOrEmpty(g))
            {
                if (!string.IsNullOrEmpty(lastOptionCorrect))
                    ChallengeController.instance.SetOptionInCard(lastOptionCorrect, true, lastACCorrect);
            }
            else
            {
                if (g == "f")
                    UNAME_AC += "F";
                else if (g == "m")
                    UNAME_AC += "M";
                ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

                lastOptionCorrect = id;
                lastACCorrect = UNAME_AC;
            }
        }
        wins_2++;
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0.1f, null);
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // The second correct tap finishes the phrase round, and the next one starts after 3
        // seconds.
        if (wins_2 == 2)
        {
            wins_2 = 0;
            UIViewsController.instance.companionMsg.HideMessageNow();
            StartCoroutine(StartGame(3));
        }
    }

    public void OnTouchWrong(string id, string g)
    {
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            // Incorrect phrases carry an empty gender. In that case the last correctly tapped
            // option is reported as not correct under its stored code.
            if (string.IsNullOrEmpty(g))
            {
                if (!string.IsNullOrEmpty(lastOptionCorrect))
                    ChallengeController.instance.SetOptionInCard(lastOptionCorrect, false, lastACCorrect);
            }
            else
            {
                if (g == "f")
                    UNAME_AC += "F";
                else if (g == "m")
                    UNAME_AC += "M";
                ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
            }
        }

        // Moves ten randomly chosen children to the front to reorder the rows after a miss. The
        // same child can be picked more than once.
        for (int i = 0; i < 10; i++)
            prefabPill.parent.GetChild(Random.Range(0, prefabPill.parent.childCount)).SetAsFirstSibling();

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f, null);
    }

    public void PlayWordAudio(string id)
    {
        // Stops the current clip first so word sounds never overlap. The id is used directly as
        // the clip name.
        aEnv.Stop();
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id, true));
    }

    public void PlayBucketSound(int number)
    {
        aEnv.Stop();
        // Plays the clip named by the number, then the "syllables" clip, with no gap between them.
        m_audioPlayer.PlaySequence(aEnv, new AudioClip[] { soundsVfs.Get<AudioClip>(number.ToString(), true), soundsVfs.Get<AudioClip>("syllables", true) }, 0f, null);
    }

    /// <summary>
    /// level is 1-based. gender is "m" or "f" and is compared with UGW_Bucket.gender when a card is
    /// dropped.
    /// </summary>
    public class GenderWord
    {
        public int level;
        public string word;
        public string gender;
        public GenderWord(int l, string w, string g)
        {
            level = l;
            word = w;
            gender = g;
        }
    }

    /// <summary>
    /// gender defaults to an empty string, which the incorrect phrases keep.
    /// </summary>
    public class GenderPhrase
    {
        public int level;
        public string phrase;
        public string gender;
        public bool correct;
        public GenderPhrase(int l, string p, bool c, string g = "")
        {
            level = l;
            phrase = p;
            correct = c;
            gender = g;
        }
    }
}
