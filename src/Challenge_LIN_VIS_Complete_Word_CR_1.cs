/*
 * Runs a three-level drag-and-drop word challenge. Start sets up asset lookup paths, the word pool
 * and layout sizes derived from canvas width, then starts the StartGame coroutine, which builds
 * cards and phrases for each round. Cards call back through the static instance: PlayAudio on
 * press, and OnDropCorrect or OnDropWrong on release. After two correct drops, OnDropCorrect
 * restarts StartGame with a delay taken from the feedback audio. Before building a round,
 * StartGame checks the current Level for a win, advances currentLevel and ends the challenge after
 * the last level. A hand hint shows a drag from the first card to its phrase until the first
 * correct drop.
 */
using System.Collections;
using System.Collections.Generic;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Complete_Word_CR_1 : Challenge
{
    public enum ActivitySlug
    {
        LIN_VIS_Complete_Word_CR_1,
    }

    /// <summary>
    /// Pool entry holding its level, word id, the phrase text key ("p_cwcr_1_" + id) and whether a
    /// round has already used it.
    /// </summary>
    public class CompleteWord
    {
        public int level;
        public string id;
        public string phrase;
        public bool picked;

        public CompleteWord(int l, string i)
        {
            level = l;
			id = i;
			phrase = "p_cwcr_1_" + i;
			picked = false;
        }

        /// <summary>
        /// Maps a few ids to other sprite names, then loads "&lt;name&gt;_1" through the static
        /// instance's vfs, so Awake and Start must have run first. For example, "croak" loads
        /// "frog_1" and "desk" loads "desk_1".
        /// </summary>
        public Sprite GetSpr()
        {
            string name = id;
            if (id == "crater") name = "volcano";
            if (id == "cross") name = "rosary";
            if (id == "microbus") name = "bus_green";
            if (id == "croak") name = "frog";
            if (id == "crustacean") name = "shrimp";
            if (id == "acrobat") name = "acrobat_rope";
            return instance.vfs.Get<Sprite>(name + "_1");
		}
    }

    [Header("Challenge_LIN_VIS_Complete_Word_CR_1")]
    public int currentLevel;
    /// <summary>
    /// Set in Awake. Cards and CompleteWord.GetSpr reach the challenge only through it.
    /// </summary>
    public static Challenge_LIN_VIS_Complete_Word_CR_1 instance;
    public ActivitySlug slug;
    public UnityEngine.Transform optionPrefab;
    public UnityEngine.Transform phrasePrefab;
    Level[] challengeLevels;
    Level level;
    public VFS vfs;
    private VFS soundsVfs;
    private AudioPlayer m_audioPlayer;

    List<CompleteWord> completeWord = new List<CompleteWord>();
    /// <summary>
    /// Words of the current round, rebuilt by StartGame.
    /// </summary>
    List<CompleteWord> currentWords = new List<CompleteWord>();
    private ProceduralImageGroup m_pig;
    private float blockSize;
    private int fontSize;
    private bool handHint = true;
    private Transform handFrom;
    private Transform handTo;
    /// <summary>
    /// Correct drops in the current round, reset to 0 when it reaches 2.
    /// </summary>
    private int correctCount;

    string UNAME_AC = "";

    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_pig = GetComponent<ProceduralImageGroup>();
    }

    void Start()
    {
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

		this.vfs = new VFS();
		this.soundsVfs = new VFS();

		// When an asset bundle manager exists, lookups use bundle roots under the upper-cased
		// language name. Otherwise they use local AssetBundle folders.
		if (ABManager.GetInstance() != null)
		{
			this.vfs.useAB = true;
			this.soundsVfs.useAB = true;
			this.vfs.AddLocation("/");
			this.vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		}
		else
		{
			this.vfs.AddLocation("AssetBundle/Objects Cards/");
			this.vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/");
			this.vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/" + DataController.lang.ToString().ToUpper() + "/");
			this.vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/" + "prefabs" + "/");
			this.soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			this.soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/" + DataController.lang.ToString().ToUpper() + "/" + "Sounds/" + "Instructions" + "/");
			this.soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Complete_Word_CR_1" + "/" + "Sounds" + "/");
			this.soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}

		GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // Four words per level. Each round takes two unpicked words of its level, so one level's
        // pool fills two rounds.
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Complete_Word_CR_1:
                challengeLevels = new Level[] { new Level(1, 2), new Level(2, 2), new Level(3, 2) };
                completeWord.Add(new CompleteWord(1, "crater"));
				completeWord.Add(new CompleteWord(1, "cross"));
				completeWord.Add(new CompleteWord(1, "microbus"));
				completeWord.Add(new CompleteWord(1, "croak"));

				completeWord.Add(new CompleteWord(2, "cruise"));
				completeWord.Add(new CompleteWord(2, "desk"));
				completeWord.Add(new CompleteWord(2, "crayon_s"));
				completeWord.Add(new CompleteWord(2, "crustacean"));

				completeWord.Add(new CompleteWord(3, "microphone"));
				completeWord.Add(new CompleteWord(3, "microscope"));
				completeWord.Add(new CompleteWord(3, "chronometer"));
				completeWord.Add(new CompleteWord(3, "acrobat"));
                break;
        }
        // Pool order decides which words a round gets, because selection takes the first unpicked
        // matches in list order.
        MathUtils.Shuffle(completeWord);

		// Every size derives from canvas width. For example, width 1200 gives blockSize 300, font
		// 67 (300/4.5 = 66.7 rounded), phrase spacing 120, padding 75, option spacing 60, option
		// 420x420 and phrase 900x150.
		blockSize = widthCanvas / 4f;
		fontSize = Mathf.RoundToInt(blockSize / 4.5f);

		UnityEngine.UI.VerticalLayoutGroup pvlg = phrasePrefab.parent.GetComponent<VerticalLayoutGroup>();
		pvlg.spacing = blockSize / 2.5f;
		pvlg.padding.left = Mathf.RoundToInt(blockSize / 4f);
		pvlg.padding.right = Mathf.RoundToInt(blockSize / 4f);
        optionPrefab.parent.GetComponent<HorizontalLayoutGroup>().spacing = blockSize / 5f;
		optionPrefab.GetComponent<VerticalLayoutGroup>().spacing = blockSize / 5f;
        optionPrefab.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 1.4f;
		phrasePrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 3f, blockSize / 2f);

		m_pig.Set(0, blockSize / 10f);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
		StartCoroutine(StartGame(0.5f));

    }

	void ClearGame()
	{
		// Only active children are destroyed, so the inactive prefab templates under the same
		// parents survive and can still be cloned.
		foreach (UnityEngine.Transform child in optionPrefab.parent)
		{
			if (child.gameObject.activeInHierarchy) Destroy(child.gameObject);
		}

		foreach (UnityEngine.Transform child in phrasePrefab.parent)
		{
			if (child.gameObject.activeInHierarchy) Destroy(child.gameObject);
		}
	}

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        // Reads the level for currentLevel at call time, before the wait and before any advance
        // below.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        // On a win, currentLevel advances and the level-completed view shows for
        // timeShowLevelCompleted. Passing the last level sets finishChallenge, which skips
        // building a new round.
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
            SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
            ChallengeController.instance.ShowUICanvas();
            UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_and_complete_each_phrase_dragging", soundsVfs);
            // Takes the first two unpicked words whose level equals currentLevel + 1, since levels
            // are numbered from 1. Marking them picked sends the next round to the remaining
            // words.
            currentWords = new List<CompleteWord>();

            foreach (CompleteWord cw in completeWord)
            {
                if (cw.level == currentLevel + 1 && !cw.picked)
                {
                    cw.picked = true;
                    currentWords.Add(cw);
                    if (currentWords.Count == 2) break;
                }
            }

            // Reordered separately before building cards and before building phrases, so the two
            // orders are set independently.
            MathUtils.Shuffle(currentWords);

            // create options
            foreach(CompleteWord i in currentWords)
            {
                CWCR_Opt opt = null;
                Transform newOption = Instantiate(optionPrefab, optionPrefab.parent);
                newOption.name = i.id;
                
                // getting components
                foreach(UnityEngine.Transform child in newOption)
                {
                    if(child.name == "Option")
                    {
                        foreach (UnityEngine.Transform child2 in child)
                        {
                            if (child2.name == "OptionDrag")
                            {
                                opt = child2.GetComponent<CWCR_Opt>();
                                break;
                            }
                        }
                    }
                }

                //seting components
                opt.Set(i.id, DataController.instance.GetTextNameCharacter(i.id).ToLower(), i.GetSpr(), blockSize, fontSize);

                // ensures instantiated object is active
                newOption.gameObject.SetActive(true);
                // The hint starts at child 1 of the first card built. handTo below becomes the
                // phrase whose id equals that card's name.
                if (handHint && handFrom == null) handFrom = newOption.GetChild(1);
            }

            MathUtils.Shuffle(currentWords);

			// create phrases
			foreach (CompleteWord i in currentWords)
			{
                CWCR_Phrase p = Instantiate(phrasePrefab, phrasePrefab.parent).GetComponent<CWCR_Phrase>();

				// The blank is as long as the word's name text. The template comes from the
				// "<phrase>_partial" activity text, and the full name is what Complete writes in.
				p.Set(i.id, i.phrase, DataController.instance.GetTextNameCharacter(i.id).Length, DataController.instance.GetTextActivities(i.phrase + "_partial"), DataController.instance.GetTextNameCharacter(i.id), blockSize, fontSize);

				// ensures instantiated object is active
				p.gameObject.SetActive(true);
                if (handHint && handTo == null && handFrom.parent.name == i.id) handTo = p.transform;
            }

            yield return new WaitForSeconds(0.5f);
            // Shown half a second after building, and only until the first correct drop turns
            // handHint off.
            if (handHint) UIViewsController.instance.ShowHandHint(handFrom, handTo, 2.0f, 25.0f, true, UIViewsController.HHMode.DRAG);
        }
    }

	/// <summary>
	/// Maps the slug to the key used to record drop results. Only one slug is handled.
	/// </summary>
	void SetACBySlug()
	{
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Complete_Word_CR_1:
                UNAME_AC = "UAC_CWCR1";
                break;
        }
	}

    public void OnDropCorrect(string id, string idP)
    {
        SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        

		if (handHint)
		{
			handHint = false;
			UIViewsController.instance.HideHandHint();
		}

        // The second correct drop ends the round. The sequence plays the success sound, the phrase
        // audio and a congratulation, and its returned length plus one second delays the next
        // StartGame. For example, a = 3.2 starts the next round after 4.2 s, and that round first
        // runs ClearGame.
        correctCount++;
        if(correctCount == 2)
		{
            float a = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), soundsVfs.Get<AudioClip>(idP), ChallengeController.instance.GetAudioClipRandomCongratulation() });
            
            correctCount = 0;
            UIViewsController.instance.companionMsg.HideMessageNow();
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            StartCoroutine(StartGame(a + 1f));
        }
        else m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), soundsVfs.Get<AudioClip>(idP) });
    }

    public void OnDropWrong(string id)
    {
        SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        // A wrong drop records the result and plays feedback without changing round state.
        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain() });
    }

    public void PlayAudio(string id)
    {
        // Stops any clip already playing on aEnv, so repeated presses do not overlap, then plays
        // the word's clip found by id in soundsVfs.
        aEnv.Stop();
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }
}
