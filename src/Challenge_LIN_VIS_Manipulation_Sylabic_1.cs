/*
 * Runs a syllable-removal round game. Each round shows a 3D object for a full word, a row of
 * circles marking which of its syllables to drop, and two picture cards: the word left after
 * removal and one filler. Start chooses the levels, word pairs and filler words by activitySlug,
 * sets up two VFS lookups (asset bundles or local folders) and launches StartGame. StartGame
 * checks level completion, picks an unpicked pair, builds the circles and cards, plays the
 * instructions and then enables touches. A correct card touch restarts StartGame after a delay, so
 * rounds chain through that coroutine, and the picked flags keep words from repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using NorriRex;

/// <summary>
/// Links a full word to the answer word and holds one flag per syllable of the full word, where
/// true marks a syllable to remove; the flags drive both the circles and the instruction key.
/// </summary>
[System.Serializable]
public class SylWordPairs
{
	public SylWord full;
	public SylWord removed;
	public bool[] active;

	/// <summary>
	/// _active defaults to null, but StartGame iterates it, so any pair that gets played needs an
	/// array whose length does not exceed the full word's syllable count, since OnCircleTouched
	/// indexes syllables by circle position.
	/// </summary>
	public SylWordPairs(SylWord _full, SylWord _removed, bool[] _active = null)
	{
		full = _full;
		removed = _removed;
		active = _active;
	}
}

public class Challenge_LIN_VIS_Manipulation_Sylabic_1 : Challenge
{
	/// <summary>
	/// Static, so a value set before the scene starts is shared by every instance; Start falls back
	/// to the first activity when it is empty.
	/// </summary>
	public static string activitySlug = "";

	public GameObject canvas3DExperience;
	public RectTransform rectOptionsContainer;
	public GameObject cardPrefab;
	public GameObject circleIndicatorPrefab;

	// Screens
	private SyllableController m_syllableController;

	// Game mechanics
	private Level[] challengeLevels;
	private Level level;

	/// <summary>
	/// UNAME_AC is sent with every SetOptionInCard call and is chosen per activity in Start.
	/// </summary>
	[Header("====GAME===")]
	string UNAME_AC = "";

	private SylWordPairs currentPair;
	/// <summary>
	/// Rebuilt each round; index i is both the circle's name and the syllable position it plays.
	/// </summary>
	List<GameObject> ciclesList = new List<GameObject>();
	List<SylWordPairs> pairs = new List<SylWordPairs>();
	List<SylWord> fillWords = new List<SylWord>();
	List<SylWord> wordsInGame = new List<SylWord>();
	List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
	List<GameObject> circleIndicators = new List<GameObject>();
	public Text uiTextWord;
	private GridLayoutGroup m_gridLayoutGroup;
	public GridLayoutGroup m_gridLayoutGroupCircles;
	private CanvasGroup m_canvasGroup;
	private VFS vfs;
	private VFS soundsVfs;
	private GameObject obj3d;

	/// <summary>
	/// Zero-based index into challengeLevels, while SylWord levels are one-based, hence the
	/// currentLevel + 1 comparisons below.
	/// </summary>
	private int currentLevel;


	private void Awake()
	{
		// rectOptionsContainer must carry both a GridLayoutGroup and a CanvasGroup.
		m_syllableController = GetComponent<SyllableController>();
		m_gridLayoutGroup = rectOptionsContainer.GetComponent<GridLayoutGroup>();
		m_canvasGroup = rectOptionsContainer.GetComponent<CanvasGroup>();
	}

	private void Start()
	{
		complexity = TypeComplexity.Moderate;
		vfs = new VFS();
		soundsVfs = new VFS();
		
		// With the bundle manager present, assets resolve from bundle paths, with the language
		// folder added before the root; otherwise local AssetBundle folders are used.
		if(ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("/");
			
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Sylabic_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Sylabic_1/" + DataController.lang.ToString().ToUpper() + "/");
			
			// Sounds
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Manipulation_Sylabic_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Objects/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
		}
		
		GetSizesCanvas(gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		uiTextWord.text = "";

		// Set config of the activity
		if (activitySlug == "")
		{
			activitySlug = "LIN_VIS_Manipulation_Sylabic_1";
		}

		// The slug picks the level list, the word pairs and the filler words; the second activity
		// adds a third level.
		switch (activitySlug)
		{
			case "LIN_VIS_Manipulation_Sylabic_1":
				UNAME_AC = "UAC_ASFNP1";
				challengeLevels = new Level[]{
					new Level(1,2),
					new Level(2,2),
				};

				pairs.Add(new SylWordPairs(new SylWord(1, "bottle"), new SylWord(1, "boat"), new bool[] { false, false, true }));
				pairs.Add(new SylWordPairs(new SylWord(1, "shoe"), new SylWord(1, "duck"), new bool[] { true, false, false }));
				pairs.Add(new SylWordPairs(new SylWord(1, "dove"), new SylWord(1, "wood_stick"), new bool[] { false, false, true }));

				pairs.Add(new SylWordPairs(new SylWord(2, "raccoon"), new SylWord(2, "map"), new bool[] { false, false, true }));
				pairs.Add(new SylWordPairs(new SylWord(2, "camera"), new SylWord(2, "bed"), new bool[] { false, false, true }));
				pairs.Add(new SylWordPairs(new SylWord(2, "padlock"), new SylWord(2, "dice"), new bool[] { true, false, false }));

				fillWords.Add(new SylWord(1, "rocket"));
				fillWords.Add(new SylWord(1, "flower"));
				fillWords.Add(new SylWord(1, "trumpet"));
				fillWords.Add(new SylWord(1, "clock"));
				fillWords.Add(new SylWord(1, "chocolate"));

				fillWords.Add(new SylWord(2, "camel"));
				fillWords.Add(new SylWord(2, "volcano"));
				fillWords.Add(new SylWord(2, "planet"));
				fillWords.Add(new SylWord(2, "microphone"));
				fillWords.Add(new SylWord(2, "calculator"));
				break;

			case "LIN_VIS_Manipulation_Sylabic_2":
				UNAME_AC = "UAC_ASFNP2";
				challengeLevels = new Level[]{
					new Level(1,2),
					new Level(2,2),
					new Level(3,3),
				};

				pairs.Add(new SylWordPairs(new SylWord(1, "butterfly"), new SylWord(1, "dough"), new bool[] { false, true, true, false }));
				pairs.Add(new SylWordPairs(new SylWord(1, "crocodile"), new SylWord(1, "coconut"), new bool[] { false, false, true, true }));
				// Only one level-1 pair differs when FromChile returns true.
				if (DataController.instance.FromChile())
				{
					pairs.Add(new SylWordPairs(new SylWord(1, "microphone"), new SylWord(1, "bus_cl"), new bool[] { false, false, true, true }));
				}
				else
				{
					pairs.Add(new SylWordPairs(new SylWord(1, "shrimp"), new SylWord(1, "bed"), new bool[] { false, false, true }));
				}
				pairs.Add(new SylWordPairs(new SylWord(2, "chocolate"), new SylWord(2, "tail"), new bool[] { true, false, false, true }));
				pairs.Add(new SylWordPairs(new SylWord(2, "planet"), new SylWord(2, "silver"), new bool[] { false, true, false }));
				pairs.Add(new SylWordPairs(new SylWord(2, "racquet"), new SylWord(2, "rat"), new bool[] { false, true, false }));

				pairs.Add(new SylWordPairs(new SylWord(3, "jellyfish"), new SylWord(3, "table"), new bool[] { false, true, false }));
				pairs.Add(new SylWordPairs(new SylWord(3, "piranha"), new SylWord(3, "pineapple"), new bool[] { false, true, false }));
				pairs.Add(new SylWordPairs(new SylWord(3, "submarine"), new SylWord(3, "hand"), new bool[] { true, false, true, false }));
				pairs.Add(new SylWordPairs(new SylWord(3, "eagle"), new SylWord(3, "wing"), new bool[] { false, true, false }));

				fillWords.Add(new SylWord(1, "rocket"));
				fillWords.Add(new SylWord(1, "flower"));
				fillWords.Add(new SylWord(1, "trumpet"));
				fillWords.Add(new SylWord(1, "clock"));
				fillWords.Add(new SylWord(1, "chocolate"));

				fillWords.Add(new SylWord(2, "camel"));
				fillWords.Add(new SylWord(2, "volcano"));
				fillWords.Add(new SylWord(2, "planet"));
				fillWords.Add(new SylWord(2, "microphone"));
				fillWords.Add(new SylWord(2, "calculator"));

				fillWords.Add(new SylWord(3, "airplane"));
				fillWords.Add(new SylWord(3, "dog"));
				fillWords.Add(new SylWord(3, "igloo"));
				fillWords.Add(new SylWord(3, "iguana"));
				fillWords.Add(new SylWord(3, "shoe"));
				fillWords.Add(new SylWord(3, "zebra"));
				break;
		}

		// Load AssetBundle
		circleIndicatorPrefab = vfs.Get<GameObject>("prefabs/circleIndicator");

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

		
		// Example: widthCanvas 1200 gives auxWidth 300, font size 75 and circle cells of 240.
		float auxWidth = widthCanvas / 4;
		int fontSize = Mathf.RoundToInt(auxWidth / 4);

		m_gridLayoutGroupCircles.cellSize = Vector2.one * auxWidth * 0.8f;

		uiTextWord.fontSize = fontSize;

		StartCoroutine(StartGame());
	}

	void ClearGame()
	{
		uiTextWord.text = "";
		m_canvasGroup.alpha = 0;
		foreach (Transform t in rectOptionsContainer)
		{
			Destroy(t.gameObject);
		}
		foreach (Transform t in canvas3DExperience.transform)
		{
			Destroy(t.gameObject);
		}
		HideCircles();
	}

	/// <summary>
	/// The level is read before the delay, so a level completed during the delay is still checked
	/// against the level that was being played.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
	{
		level = challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);

		ClearGame();

		// Check if it is the end of the game
		if (level.CheckIfWin())
		{
			// On a completed level, currentLevel advances; moving past the last level sets
			// finishChallenge, which skips the round setup below.
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;

			// YOU WIN!!
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel,GetComponent<Canvas>() );
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		// Also runs straight after a level-completed display, starting the first round of the next
		// level.
		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();

			//Get pairs
			List<SylWordPairs> unpickedPairs = new List<SylWordPairs>();
			// Only pairs of the current level not yet played are candidates; Random.Range with
			// ints excludes the upper bound, so the index stays inside the list.
			foreach(var pair in pairs)
			{
				if(pair.full.level == (currentLevel + 1) && !pair.full.picked)
				{
					unpickedPairs.Add(pair);
				}
			}

			int random = Random.Range(0, unpickedPairs.Count);
			currentPair = unpickedPairs[random];

			// Builds instruction text + lowercase word name + "?" or ".", matching the
			// single-syllable or any-syllable wording.
			UIViewsController.instance.companionMsg.SetLinesByLeght(
				DataController.instance.GetTextActivities( GetInstruction() ) + " " + DataController.instance.GetTextNameCharacter( currentPair.full.id ).ToLower() + GetInstructionFinish()
			);
				
			SylWord currentWord = currentPair.full;
			// Marks the first pair whose full word matches, so later rounds of this level skip it.
			foreach(var pair in pairs)
			{
				if(pair.full.word == currentPair.full.word)
				{
					pair.full.picked = true;
					break;
				}
			}

			SylWord correctWord = currentPair.removed;

			ciclesList = new List<GameObject>();
			int circleCounter = 0;
			// One circle per flag; the circle's name stores its index, which OnCircleTouched
			// parses back.
			foreach (var active in currentPair.active)
			{
				GameObject obj = Instantiate(circleIndicatorPrefab, m_gridLayoutGroupCircles.transform);
				Button button = obj.AddComponent<Button>();
				obj.transform.name = circleCounter.ToString();
				button.onClick.AddListener(delegate () { OnCircleTouched(obj.transform.name); } );
				ciclesList.Add(obj);
				circleCounter++;
			}
			m_gridLayoutGroupCircles.constraintCount = ciclesList.Count;

			// Shows the flags on the circles and pops them in; this tween also blocks circle taps
			// until it ends.
			AnimateCircles(currentPair.active);

			obj3d = CreateExperience(currentWord, vfs, canvas3DExperience.transform, true);

			// Add experience RAYCASTER helper
			ExperienceRaycaster expRay = obj3d.AddComponent<ExperienceRaycaster>();
			// Lets touches on the 3D object reach OnTouchExperience once interaction is enabled.
			expRay.Set(currentWord.id, this.gameObject);

			// Elements in game
			wordsInGame = new List<SylWord>();

			// Correct
			wordsInGame.Add(correctWord);

			// Wrong
			List<SylWord> filledWordsX = new List<SylWord>();
			// Takes the first unpicked filler of this level from a shuffled copy and marks it
			// picked, so filledWordsX holds exactly that one word and the next line returns it.
			foreach (var word in m_syllableController.ShuffleArray(fillWords.ToArray()))
			{
				if (!word.picked && word.level == (currentLevel + 1))
				{
					word.picked = true;
					filledWordsX.Add(word);
					break;
				}
			}
			SylWord filledWordSelected = m_syllableController.ShuffleArray(filledWordsX.ToArray())[0];
			wordsInGame.Add(filledWordSelected);

			cardsInGame = new List<ChallengeCard>();

			SylWord[] _wordsInGame = m_syllableController.ShuffleArray(wordsInGame.ToArray());

			m_gridLayoutGroup.enabled = true;

			float widthPanelSpaces = 0;

			if (WelveLorInfo.IsTablet())
			{
				widthPanelSpaces = widthCanvas * 0.6f;
				m_gridLayoutGroup.spacing = new Vector2(10, 10);
			}
			else
			{
				widthPanelSpaces = widthCanvas * 0.8f;
				m_gridLayoutGroup.spacing = new Vector2(5, 5);
			}

			// Example: tablet widthCanvas 1000 gives 600, (600 - 60) / 2 = 270, capped to 100, so
			// cells are 112.5.
			float cardSize = (widthPanelSpaces - widthPanelSpaces / 10) / _wordsInGame.Length;

			cardSize = cardSize > 100 ? 100 : cardSize;

			m_gridLayoutGroup.constraintCount = _wordsInGame.Length;
			m_gridLayoutGroup.cellSize = new Vector2(cardSize + cardSize / 8, cardSize + cardSize / 8);

			for (int i = 0; i < _wordsInGame.Length; i++)
			{
				ChallengeCard auxCard = Instantiate(cardPrefab, rectOptionsContainer).GetComponent<ChallengeCard>();

				// Remove cl in Chile
				string name = _wordsInGame[i].id;

				// Strips the "_cl" and "_pelota" suffixes so the sprite and the card name use the
				// base id; the sprite is tried as name_1, then name_01.
				if (name.Contains("_cl"))
				{
					name = name.Replace("_cl", "");
				}

				if (name.Contains("_pelota"))
				{
					name = name.Replace("_pelota", "");
				}

				Sprite spriteToLoad = vfs.Get<Sprite>(name + "_1");

				// Try with 01
				if (spriteToLoad == null)
				{
					spriteToLoad = vfs.Get<Sprite>(name + "_01");
				}

				// The card is marked correct by reference comparison with the removed word of the
				// pair.
				auxCard.Set
				(
					this.gameObject,
					name,
					spriteToLoad,
					correctWord == _wordsInGame[i] ? true : false
				);

				// Cards stay inert until the instruction audio finishes.
				auxCard.interaction = false;
				cardsInGame.Add(auxCard);
			}

			// Set Visual Indicatives
			float scaleY = widthPanelSpaces / heightCanvas;
			// Example: widthPanelSpaces 600 over heightCanvas 800 gives scale 0.75 + 0.2 = 0.95.
			m_gridLayoutGroupCircles.transform.localScale = new Vector3(scaleY + 0.2f, scaleY + 0.2f, 1);

			// PlayAudio
			if (!DataController.instance.FromChile())
			{
				// The instruction clip uses the same key as GetInstruction; when FromChile is
				// true, both the text and the clip switch to the any-syllable version.
				aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + GetInstruction());
			}
			else
			{
				UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_remove_any_syllable_latam"));
				aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + "companion_remove_any_syllable_latam");
			}

			uiTextWord.text = DataController.instance.GetTextNameCharacter(currentWord.id);

			UIViewsController.instance.companionMsg.HideMessageNow();

			UIViewsController.instance.companionMsg.ShowMessage(0);

			aEnv.Play();

			// Waits the clip's length, then plays the word's own clip if one exists, with a 0.2 s
			// gap.
			yield return new WaitForSeconds(aEnv.clip.length);

			AudioClip reasono = soundsVfs.Get<AudioClip>(currentWord.id);
			if (reasono)
			{
				aEnv.clip = reasono;
				aEnv.Play();
				yield return new WaitForSeconds(aEnv.clip.length + 0.2f);
			}

			// Turning the grid off keeps it from repositioning the cards after layout.
			m_gridLayoutGroup.enabled = false;

			// ClearGame set alpha to 0; the cards fade in over one second.
			LeanTween.alphaCanvas(m_canvasGroup, 1, 1);

			foreach (ChallengeCard card in cardsInGame)
			{
				card.interaction = true;
			}

			expRay.EnableInteraction();
		}
	}

	/// <summary>
	/// Locks all cards, reports the removed word, shows its name, plays success, word and
	/// congratulation clips, advances the bar, and schedules the next round 4.5 s later.
	/// </summary>
	public void OnTouchCorrectCard()
	{
		foreach (ChallengeCard card in cardsInGame)
		{
			card.interaction = false;
		}

		SylWord word = currentPair.removed;

		ChallengeController.instance.SetOptionInCard(word.idNormalized, true, UNAME_AC);

		// Experience
		AudioClip reasonAudioClip = soundsVfs.Get<AudioClip>(word.id);
		AnimateExperience(obj3d, 0, true);

		uiTextWord.text = DataController.instance.GetTextNameCharacter(word.id);

		m_syllableController.PlayAudioSecuence
		(
			new AudioClip[]
			{
				GetAudioClip("Touch/card_success"),

				reasonAudioClip,

				ChallengeController.instance.GetAudioClipRandomCongratulation()
			}
		);

		ChallengeController.instance.leverBar.IncreaseLevelBar();

		StartCoroutine(StartGame(4.5f));
	}

	/// <summary>
	/// Reports the wrong id without "_cl" and plays feedback; cards stay interactive, so the player
	/// can try again.
	/// </summary>
	public void OnTouchIncorrectCard(string i18word = "")
	{
		AudioClip reasonAudioClip = soundsVfs.Get<AudioClip>(i18word);

		ChallengeController.instance.SetOptionInCard(i18word.Replace("_cl", ""), false, UNAME_AC);

		m_syllableController.PlayAudioSecuence(
			new AudioClip[]
			{
				GetAudioClip("Touch/card_wrong"),
				reasonAudioClip
			}
		);
	}

	/// <summary>
	/// pos is the circle's name. Taps are ignored while aEnv plays or while the circle is still
	/// tweening, including its entry animation.
	/// </summary>
	public void OnCircleTouched(string pos)
	{
		int position = int.Parse(pos);

		if (aEnv.isPlaying)
		{
			return;
		}

		if (LeanTween.isTweening(ciclesList[position]))
		{
			return;
		}

		// The last argument tells the syllable lookup whether this is the first syllable.
		AudioClip audioToPlay = GetAudioClipTeacherSyllable(soundsVfs, currentPair.full.syllables[position], position == 0 ? true : false);

		if (audioToPlay != null)
		{
			aEnv.PlayOneShot(audioToPlay);
			ciclesList[position].transform.localScale = Vector3.one;
			// Pulses the circle to 1.3 scale and back once, over 0.5 s each way.
			LeanTween.scale(ciclesList[position], Vector3.one + Vector3.one * 0.3f, 0.5f).setEase(LeanTweenType.easeOutCirc).setLoopPingPong(1);
		}
	}

	/// <summary>
	/// Replaces whatever aEnv is playing with the clip for the touched object's id, if one exists.
	/// </summary>
	public void OnTouchExperience(string id)
	{
		AudioClip experienceClip = soundsVfs.Get<AudioClip>(id);
		if (experienceClip)
		{
			aEnv.clip = experienceClip;
			aEnv.Play();
		}
	}

	void HideCircles()
	{
		foreach (Transform t in m_gridLayoutGroupCircles.transform)
		{
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// Each circle hides all children, then shows "OFF" for a flagged syllable and "ON" otherwise;
	/// circles scale in from zero with a 0.2 s stagger, so the third starts at 0.4 s.
	/// </summary>
	void AnimateCircles(bool[] actives)
	{
		int counter = 0;
		foreach (bool active in actives)
		{
			foreach (Transform childCircle in ciclesList[counter].transform)
			{
				childCircle.gameObject.SetActive(false);
				if (active && childCircle.name == "OFF")
				{
					childCircle.gameObject.SetActive(true);
				}
				else if (!active && childCircle.name == "ON")
				{
					childCircle.gameObject.SetActive(true);
				}
			}
			ciclesList[counter].transform.localScale = Vector3.zero;
			LeanTween.scale(ciclesList[counter], Vector3.one, 1).setEase(LeanTweenType.easeInOutCirc).setDelay(0.2f * counter);
			counter++;
		}
	}

	/// <summary>
	/// Example: {false,false,true} has one flag, not first; length 3 with active[1] false gives
	/// "last". {false,true,true,false} has two flags and gives "any". The Length &gt; 2 test sends
	/// a flagged second syllable of a two-syllable word to "last".
	/// </summary>
	string GetInstruction()
	{
		string letter = "";
		letter = "any";
		var active = currentPair.active;

		int counter = 0;
		foreach (var act in active)
		{
			if (act)
			{
				counter++;
			}
		}

		if (counter == 1)
		{
			if (active[0])
			{
				letter = "first";
			}
			else if (active.Length > 2 && active[1])
			{
				letter = "medial";
			}
			else if (active[active.Length - 1])
			{
				letter = "last";
			}
		}

		return "companion_remove_" + letter + "_syllable";
	}

	/// <summary>
	/// "?" when exactly one syllable is flagged, "." otherwise.
	/// </summary>
	string GetInstructionFinish()
	{
		string letter = "";
		var active = currentPair.active;

		int counter = 0;
		foreach (var act in active)
		{
			if (act)
			{
				counter++;
			}
		}

		letter = ".";

		if (counter == 1)
		{
			letter = "?";
		}

		return letter;
	}
}
