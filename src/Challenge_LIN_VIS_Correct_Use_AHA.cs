/*
 * Runs a three-level fill-in-the-blank exercise: each round shows a phrase with one word replaced
 * by underscores, its picture and three option labels, and the player types the missing word into
 * an input field. Start configures the asset lookups, level table, option keys and word list,
 * shuffles the words, sizes the UI and launches StartGame. StartGame checks whether the last level
 * was won, then picks the next unpicked word of the current level and rebuilds the option labels.
 * CheckInputField fills the blanks as text is typed and, once none remain, hands over to
 * OnDropCorrect or OnDropWrong. A correct answer chains through ShowImage back into StartGame, so
 * rounds repeat until the last level is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;

/// <summary>
/// Awake reads both of these with GetComponent; the CanvasGroup it also reads is not listed here.
/// </summary>
[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]

public class Challenge_LIN_VIS_Correct_Use_AHA : Challenge {

    [Space(10)]
    [Header("===== LIN_VIS_Correct_Use_AHA =====")]

    public int currentLevel = 0;

    /// <summary>
    /// Replaced in Start for the chosen slug and then shuffled; the list order decides which word
    /// of a level is asked next.
    /// </summary>
    public List<AHAWord> words = new List<AHAWord>();

    /// <summary>
    /// One exercise item: level is 1-based and is matched against currentLevel + 1, id keys the
    /// phrase text, picture and word audio, and correct is the key of the answer word, which
    /// DataController resolves to display text.
    /// </summary>
    public class AHAWord
    {
        public int level;
        public string id;
        public string correct;
		/// <summary>
		/// Set by StartGame when the word is chosen for a round and never cleared, so each word is
		/// asked at most once per run.
		/// </summary>
		public bool picked;

        public AHAWord (int level, string id, string correct)
        {
            this.level = level;
            this.id = id;
            this.correct = correct;
        }

        /// <summary>
        /// Returns the exact string the typed input must equal, which CheckInputField compares
        /// case-sensitively. The answer is capitalised when the blank opens the phrase, and
        /// replaced by the fixed "Ay" when the phrase opens with an inverted question mark.
        /// </summary>
        public string GetAHA()
        {
			string x = DataController.instance.GetTextNameCharacter(correct);
			if (GetPhraseToComplete().StartsWith("_"))
			{
				x = StringUtils.UCFirst(x);
			}

			if (GetPhraseToComplete().StartsWith("¿"))
			{
				x = "Ay";
			}

			return x;
        }

        public string GetPhrase()
        {
            return StringUtils.UCFirst(DataController.instance.GetTextActivities(id));
        }

        /// <summary>
        /// Lowercases the phrase, replaces every whole-word occurrence of the lowercased answer
        /// with one underscore per character, then capitalises the first letter; an answer of "hay"
        /// becomes "___". The \b anchors keep "ay" from matching inside "hay". If the answer never
        /// appears as a whole word, no blank is produced.
        /// </summary>
        public string GetPhraseToComplete()
        {
			string phrase = DataController.instance.GetTextActivities(id).ToLower();
			string x = DataController.instance.GetTextNameCharacter(correct);
			string replace = "";
			foreach (char digit in x) {
				replace += "_";
			}

			phrase = Regex.Replace(phrase, @"\b" + Regex.Escape(x.ToLower()) + @"\b", replace);

			return StringUtils.UCFirst(phrase);
        }

        /// <summary>
        /// The sprite shares its key with the phrase text and the word audio.
        /// </summary>
        public Sprite GetImage(VFS vfs)
        {
            return vfs.Get<Sprite>(id);
        }
    }

    //LOGIC
    public static Challenge_LIN_VIS_Correct_Use_AHA instance;
    /// <summary>
    /// Picks the data set in Start; the enum has a single value.
    /// </summary>
    public ActivitySlug slug;
	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;
    private VFS vfs;
    private VFS soundsVfs;

    //ELEMENTS
    [Space(10)][Header("Elements to resize")]
    public ChallengeRect[] rects;
    public ChallengeGridLayoutGroup[] gridGridLayouts;
    public ChallengeVerticalLayoutGroup[] verticalLayouts;
    public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
    public ChallengeText[] texts;
    public GameObject[] levels;

    public Text uiPhrase;

	public GameObject prefabAHA;
	public GridLayoutGroup gridLayoutGroupOptions;
	/// <summary>
	/// A quarter of the canvas width, set in Start; all resizable elements scale from it.
	/// </summary>
	private float blockSize;

    // ORGANIZACION 3
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;
    private ProceduralImageGroup m_proceduralImageGroup;

    /// <summary>
    /// Publishes the static instance and caches components before any Start runs.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
        m_canvasGroupMain = GetComponent<CanvasGroup>();
        m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
    }

    //START
    void Start()
    {
        // WebGL builds switch to Spanish before any language-dependent asset path is built below.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }

        UIViewsController.instance.companionMsg.SetBetoBanner();

        //From ChallengeController

        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager, lookups use per-language bundle-root paths; otherwise they
        // read the project's AssetBundle folders. Both VFS objects are configured before SetVFS
        // and before any Get call.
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
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Names/");
            vfs.AddLocation("AssetBundle/Objects Cards/");

            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/prefabs/");

            //sounds
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Correct_Use_AHA/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
            
        }
        m_audioPlayer.SetVFS(soundsVfs);

		GetSizesCanvas(gameObject);


        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Correct_Use_AHA:
				// Indexed by currentLevel; StartGame uses CheckIfWin on the current entry to
				// decide when to advance.
				challengeLevels = new NorriRex.Level[] {
    				new NorriRex.Level(1, 3),
					new NorriRex.Level(2, 3),
					new NorriRex.Level(3, 3)
				};

				// Keys of the three answer options offered every round. StartGame resolves them to
				// display text when it builds the option labels.
				ahaWordIndex.Add("hay");
				ahaWordIndex.Add("ay");
				ahaWordIndex.Add("ahi");

                // One instruction message ID per level, indexed by currentLevel in StartGame.
                instruction = new string[] {
                    "companion_read_and_complete_each_phrase_dragging",
                    "companion_read_and_complete_each_phrase_dragging",
                    "companion_ay-ahi-hay"
				};

                // Six words per level. The correct key of each must occur as a whole word in its
                // phrase for GetPhraseToComplete to blank it.
                words = new List<AHAWord>
                {
                    //LEVEL 1
                    new AHAWord(1,"aha_tree","hay"),
                    new AHAWord(1,"aha_fall","ay"),
                    new AHAWord(1,"aha_house","ahi") ,
                    new AHAWord(1,"aha_picture","ahi"),
                    new AHAWord(1,"aha_ant","ay"),
                    new AHAWord(1,"aha_apple","hay"),

                    //LEVEL 2
                    new AHAWord(2,"aha_flowers","hay"),
                    new AHAWord(2,"aha_noon","ahi"),
                    new AHAWord(2,"aha_sad","ay"),
                    new AHAWord(2,"aha_glasses","ahi"),
                    new AHAWord(2,"aha_head","ay"),
                    new AHAWord(2,"aha_fish","hay"),

                    //LEVEL 3
                    new AHAWord(3,"aha_koala","hay"),
                    new AHAWord(3,"aha_chair","ahi"),
                    new AHAWord(3,"aha_bee","ay"),
                    new AHAWord(3,"aha_kid","ahi"),
                    new AHAWord(3,"aha_apples","hay"),
                    new AHAWord(3,"aha_pot","ay")
                };
                break;
        }

        //RANDOM
        MathUtils.Shuffle(words);

        // For example, a canvas width of 1080 gives a blockSize of 270.
        blockSize = widthCanvas / 4;

        //Scale elements
        foreach (ChallengeRect elem in rects)
            elem.Scale(blockSize, true, 0.8f);

        foreach (ChallengeText elem in texts)
            elem.Scale(blockSize, 8, false);

        foreach (ChallengeVerticalLayoutGroup elem in verticalLayouts)
            elem.Scale(blockSize);

        foreach (ChallengeHorizontalLayoutGroup elem in horizontalLayouts)
            elem.Scale(blockSize);

        foreach (ChallengeGridLayoutGroup elem in gridGridLayouts)
            elem.Scale(blockSize);

        m_proceduralImageGroup.Set(widthCanvas);

        // The canvas stays hidden and locked until StartGame has built the round.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;

        uiImageOfContainer.SetActive(false);

		// Shows only the first level's group.
		GameObjectProps.GameObjects.SetActiveGroup(0, levels);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo( this.challengeLevels , 0);

        StartCoroutine(StartGame(0.5f));
	}

    /// <summary>
    /// Hides and locks the canvas, hides the picture panel and destroys each active child under the
    /// option template's parent. The template itself survives only while it is inactive; clones are
    /// switched on explicitly after Instantiate.
    /// </summary>
    void ClearGame()
    {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.blocksRaycasts = false;
        m_canvasGroupMain.alpha = 0;

        uiImageOfContainer.SetActive(false);


        foreach (Transform cell in prefabAHA.transform.parent)
        {
            if (cell.gameObject.activeInHierarchy)
            {
                Destroy(cell.gameObject);
            }
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
	{
        // The level is read before the delay and before currentLevel may be incremented, so the
        // win check applies to the level just played.
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();

        

		//Verificamos si gana el nivel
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
			GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);
			gridLayoutGroupOptions.enabled = true;

			//Search Word
			foreach (AHAWord ahaWord in words)
			{
				// AHAWord.level is 1-based while currentLevel is 0-based, so level index 0 selects
				// words with level 1.
				if(ahaWord.level == (currentLevel + 1))
				{
					if (!ahaWord.picked)
					{
						ahaWord.picked = true;
						current = ahaWord;
						break;
					}
				}
			}

			uiPhrase.text = current.GetPhraseToComplete();
			// The phrase object is renamed to the answer key.
			uiPhrase.name = current.correct;

			uiImageOfText.text = current.GetPhrase();
			uiImageOf.sprite = current.GetImage(vfs);
			uiPhraseToInput.text = current.GetPhraseToComplete();

            //Add aha options
            MathUtils.Shuffle(ahaWordIndex);
            foreach (string ahaWord in ahaWordIndex)
			{
				GameObject go = Instantiate(prefabAHA, prefabAHA.transform.parent);
				go.name = ahaWord;
				go.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextNameCharacter(ahaWord);
				go.SetActive(true);
			}

            // The grid arranges the clones while it is enabled; after a short wait it is disabled
            // so it no longer repositions them.
            yield return new WaitForSeconds(0.1f);
			gridLayoutGroupOptions.enabled = false;

			m_canvasGroupMain.interactable = true;
			m_canvasGroupMain.blocksRaycasts = true;
			uiInput.text = "";
			uiInput.interactable = true;
			m_canvasGroupMain.alpha = 1;

			ChallengeController.instance.ShowUICanvas();
			// ShowMessageByID returns the message duration, so the word's own audio starts only
			// after the instruction ends.
			float timeInstruction = UIViewsController.instance.companionMsg.ShowMessageByID(instruction[currentLevel], soundsVfs);

			yield return new WaitForSeconds(timeInstruction + .1f);
			m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { soundsVfs.Get<AudioClip>(current.id) });

            // On the third level, a drag hand hint points at the input field and keyboard focus
            // moves there.
            if(currentLevel == 2)
            {
				UIViewsController.instance.ShowHandHint(uiInput.transform, uiInput.transform, 2, 25, true, UIViewsController.HHMode.DRAG);
				uiInput.Select();
				uiInput.ActivateInputField();
			}
		}
    }

    /// <summary>
    /// Plays the clip keyed by id through sounds[1], whereas the round audio uses sounds[0].
    /// </summary>
    public void PlaySound(string id)
    {
		m_audioPlayer.PlaySequence(sounds[1], new AudioClip[] { soundsVfs.Get<AudioClip>(id) });
    }

    private TouchScreenKeyboard keyboard;

    /// <summary>
    /// Projects the typed characters onto the blanks and judges the answer only once no blank
    /// remains. Each typed character replaces the first remaining underscore, in order: with blanks
    /// "___" and input "ha" the preview shows "ha_" and nothing is judged; with "hay" the text is
    /// compared with GetAHA. The inner loop only checks whether the phrase has a blank and stops at
    /// the first one.
    /// </summary>
    public void CheckInputField()
    {
        UIViewsController.instance.HideHandHint();
		//check input length == to hidden part
		//charge completed the word
		string phrase = current.GetPhraseToComplete();
        string phraseNew = phrase;

        string input = uiInput.text;
        foreach(char digit in input)
        {
            foreach (char c in phrase)
            {
				if (c == '_')
				{
					phraseNew = StringUtils.ReplaceFirst(phraseNew, "_", digit.ToString());
					break;
				}
			}    
        }

		// The comparison is exact, so capitals GetAHA adds for a leading blank must be typed too.
		// A wrong answer clears the input and restores all blanks.
		if (!phraseNew.Contains("_"))
		{
            Debug.Log(uiInput.text + "," + current.GetAHA());
            if(uiInput.text == current.GetAHA())
            {
                if(keyboard != null)
                    keyboard.active = false;

                uiInput.interactable = false;
                OnDropCorrect(current.correct);
            }
            else
            {
                uiInput.text = "";
				phraseNew = phrase;
				OnDropWrong(current.correct);
            }
		}

		// The preview is refreshed in every case: partly filled, completed or reset.
		uiPhraseToInput.text = phraseNew;
		
    }

	[Space(10)]
	public GameObject uiImageOfContainer;
	public Image uiImageOf;
	public Text uiImageOfText;
    public Text uiPhraseToInput;
	public InputField uiInput;

    /// <summary>
    /// Set by StartGame; read by CheckInputField, OnDropCorrect, ShowImage and OnDropWrong.
    /// </summary>
    private AHAWord current;
    private string[] instruction;
    private List<string> ahaWordIndex = new List<string>();

    string UNAME_AC = "";

    /// <summary>
    /// For the only slug, UNAME_AC stays empty, so OnDropCorrect and OnDropWrong skip their
    /// SetOptionInCard reports.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Correct_Use_AHA:
                UNAME_AC = "";
                break;
        }
    }

    //OnDrop Done
    public void OnDropCorrect(string id)
    {
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.blocksRaycasts = false;
        uiInput.interactable = false;
		SetACBySlug();

		if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
        }
        

		uiPhrase.text = current.GetPhrase();

		if (keyboard != null)
		{
			keyboard.active = false;
		}

		float timeSize = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation(false) });

        UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        StartCoroutine(ShowImage(timeSize + 1));
    }

    /// <summary>
    /// After the delay, the picture panel appears and the word audio plays. The next StartGame
    /// begins one second after that audio, and its ClearGame hides the panel again.
    /// </summary>
    IEnumerator ShowImage(float t)
    {
		yield return new WaitForSeconds(t);
        uiImageOfContainer.SetActive(true);

		t = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { soundsVfs.Get<AudioClip>(current.id) });

        StartCoroutine(StartGame(t + 1));
	}

    //OnDrop Fail
    public void OnDropWrong(string id)
    {
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
        }

        if (currentLevel == 2)
        {
            m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), soundsVfs.Get<AudioClip>(current.id), ChallengeController.instance.GetAudioClipTryAgain() });
            return;
        }

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipTryAgain() });
    }

    public enum ActivitySlug
    {
        LIN_VIS_Correct_Use_AHA
    }
}
