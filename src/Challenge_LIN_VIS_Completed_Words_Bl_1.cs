/*
 * Runs a word-completion game: each round splits a word into syllable slots with one slot left
 * open, offers syllable cards to drag into it, and loads a 3D model of the word. Start sets up
 * asset locations, levels and a shuffled round list, then StartGame builds each round.
 * Completed_Words_Drag cards call OnTouchCorrectCard or OnTouchIncorrectCard through the static
 * instance. A correct drop restarts StartGame after three seconds; it clears the board, advances
 * the level when the level reports a win, and builds the next round until the challenge is
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Completed_Words_Bl_1 : Challenge
{
	public enum ActivitySlug
	{
		LIN_VIS_Completed_Words_Bl_1
	}

	// ************* LEVELS ******* //
	[Header("Challenge_LIN_VIS_Completed_Words_Bl_1")]
	public int currentLevel = 0;

	/// <summary>
	/// Set in Awake and read by Completed_Words_Drag cards, which are created later in StartGame.
	/// </summary>
	public static Challenge_LIN_VIS_Completed_Words_Bl_1 instance;
	public ActivitySlug slug;

	/// <summary>
	/// Holds every round of all three levels; StartGame marks each one picked when it uses it, so
	/// no entry is shown twice.
	/// </summary>
	List<SentenceComplete> sentences = new List<SentenceComplete>();
	SentenceComplete current;

	//cambios para el RV
	public Camera camExp;

	public RawImage camOut;

	public GameObject container3D;

	public GameObject optionPrefab;
	public GameObject dropPrefab;
	public GameObject optionsContainer;
	public GameObject dropContainer;
	private GridLayoutGroup glgTop;
	private GridLayoutGroup glgBottom;
	/// <summary>
	/// True until the first correct drop; while true, each round shows a drag hint from the
	/// matching card to the open slot.
	/// </summary>
	private bool handHint = true;
	private Transform hintTo;
	private Transform hintFrom;
	string UNAME_AC = "UAC_COWBL1";

	// ************* IMPORTANT LEVEL INFO ******* //
	Level[] challengeLevels;
	Level level;
	// ************* Scripts ******* //

	VFS vfs;
	VFS soundsVfs;
	private AudioPlayer m_audioPlayer;

	private float blockSize;
	private GameObject obj3d;
	private string currentOption;

	/// <summary>
	/// One round: the word as syllables, the index of the syllable left open, and the two syllable
	/// choices offered.
	/// </summary>
	public class SentenceComplete
	{
		public int level;
		public SylWord word;

		public int hideAt;
		public string[] options;
		public bool picked;
		public string auxWord;

		public SentenceComplete(int lv, string sw, int hide, string[] opts)
		{
			word = new SylWord(lv, sw, true);
			auxWord = sw;
			hideAt = hide;
			options = opts;
			level = lv;
			picked = false;
		}
	}

	// ************* END COMMON VARIABLES TO COPY FOR EVERY CHALLENGE ******* //

	void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		if (m_audioPlayer == null)
		{
			m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
		}

		glgTop = dropContainer.GetComponent<GridLayoutGroup>();
		glgBottom = optionsContainer.GetComponent<GridLayoutGroup>();
	}

	void Start()
	{
		// The language is fixed to Spanish before the asset paths below are built from it.
		DataController.lang = DataController.LANGUAGE.ES;
		complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		// With the asset-bundle manager present, paths are bundle-relative; otherwise they point
		// at local AssetBundle folders.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation($"/");
			vfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/");
			soundsVfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/");
			soundsVfs.AddLocation($"/{DataController.lang.ToString().ToUpper()}/Sounds/");
		}
		else
		{
			vfs.AddLocation($"AssetBundle/Objects/");
			vfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Completed_Words_Bl_1/");
			vfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Completed_Words_Bl_1/{DataController.lang.ToString().ToUpper()}/");
			soundsVfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Completed_Words_Bl_1/{DataController.lang.ToString().ToUpper()}/Sounds/");
			soundsVfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Completed_Words_Bl_1/{DataController.lang.ToString().ToUpper()}/Sounds/Instructions/");
			soundsVfs.AddLocation($"AssetBundle/Challenges/LIN_VIS_Completed_Words_Bl_1/Sounds/");
			soundsVfs.AddLocation($"AssetBundle/Sounds Teacher/Syllables/{DataController.lang.ToString().ToUpper()}/");
			soundsVfs.AddLocation($"AssetBundle/Objects Names/{DataController.lang.ToString().ToUpper()}/");
		}

		GetSizesCanvas(gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Level numbers 1 to 3 match the level field of the rounds below, while currentLevel
		// counts from zero.
		challengeLevels = new Level[] {
			new Level(1, 2),
			new Level(2, 2),
			new Level(3, 2)
		};

		sentences.Add(new SentenceComplete(1, "blouse", 0, new[] { "blu", "blo" }));
		sentences.Add(new SentenceComplete(1, "wire", 1, new[] { "bli", "ble" }));
		sentences.Add(new SentenceComplete(1, "town", 1, new[] { "blo", "blu" }));
		sentences.Add(new SentenceComplete(1, "board", 1, new[] { "ble", "bla" }));
		sentences.Add(new SentenceComplete(1, "saber", 1, new[] { "bli", "ble" }));
		sentences.Add(new SentenceComplete(1, "block_lego", 0, new[] { "blo", "blu" }));

		sentences.Add(new SentenceComplete(2, "saber", 1, new[] { "ble", "blo" }));
		sentences.Add(new SentenceComplete(2, "tummy", 1, new[] { "bli", "ble" }));
		sentences.Add(new SentenceComplete(2, "wood_table", 1, new[] { "blo", "bla" }));
		sentences.Add(new SentenceComplete(2, "white", 0, new[] { "blan", "blen" }));
		sentences.Add(new SentenceComplete(2, "tummy", 1, new[] { "ble", "bli" }));
		sentences.Add(new SentenceComplete(2, "bible", 1, new[] { "blio", "blia" }));

		sentences.Add(new SentenceComplete(3, "cloudy", 1, new[] { "bla", "blo" }));
		sentences.Add(new SentenceComplete(3, "white", 0, new[] { "blan", "blen" }));
		sentences.Add(new SentenceComplete(3, "furniture", 1, new[] { "bla", "ble" }));
		sentences.Add(new SentenceComplete(3, "raincoat", 4, new[] { "bla", "ble" }));
		sentences.Add(new SentenceComplete(3, "library", 1, new[] { "blie", "blio" }));
		sentences.Add(new SentenceComplete(3, "sunscreen", 0, new[] { "bla", "blo" }));

		// Shuffling changes the round order within each level, because StartGame takes the first
		// unpicked entry of the current level.
		MathUtils.Shuffle(sentences);
		// GAME SETTINGS

		UIViewsController.instance.DisplayRenderTexture(camExp, camOut);
		// Sizes come from the canvas width: a width of 1200 gives a blockSize of 200, cells of 220
		// by about 111, spacing of about 33 and a 600 by 600 3D view.
		blockSize = widthCanvas / 6;
		glgTop.cellSize = new Vector2(blockSize * 1.1f, blockSize / 1.8f);
		glgBottom.cellSize = glgTop.cellSize;
		glgTop.spacing = Vector2.one * blockSize / 6f;
		glgBottom.spacing = glgTop.spacing;

		camOut.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 3;

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);

		StartCoroutine(StartGame(.5f));
	}

	/// <summary>
	/// Destroys the previous round's slots, cards and 3D model; inactive children of the two
	/// containers are left in place.
	/// </summary>
	void ClearGame()
	{
		foreach (Transform child in optionsContainer.transform)
		{
			if (child.gameObject.activeInHierarchy)
			{
				Destroy(child.gameObject);
			}
		}

		foreach (Transform child in dropContainer.transform)
		{
			if (child.gameObject.activeInHierarchy)
			{
				Destroy(child.gameObject);
			}
		}

		foreach (Transform child in container3D.transform)
		{
			Destroy(child.gameObject);
		}
	}

	IEnumerator StartGame(float startDelay = .5f)
	{
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);
		ClearGame();

		//handling with the level
		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			// After a win the index advances; passing the last level sets finishChallenge, and the
			// block below then builds no new round.
			currentLevel++;
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();

			// The completion screen stays up for timeShowLevelCompleted seconds before
			// FinishLevelCompleted runs.
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if (ChallengeController.instance.finishChallenge == false)
		{
			ChallengeController.instance.ShowUICanvas();
			// Takes the first unpicked round whose level equals currentLevel plus one.
			foreach (SentenceComplete s in sentences)
			{
				if (s.level == currentLevel + 1 && s.picked == false)
				{
					current = s;
					currentOption = current.auxWord;
					sentences[sentences.IndexOf(s)].picked = true;
					break;
				}
			}

			// The grid is on only long enough to lay out the new slots, then switched off after
			// 0.1 seconds so it stops positioning its children.
			glgTop.enabled = true;

			int i = 0;
			foreach (string s in current.word.syllables)
			{
				// isBlank is true for every syllable except the one at hideAt. Those slots are
				// filled at once, and the slot at hideAt stays open and becomes the hint target.
				// With hideAt 1 and three syllables, slots 0 and 2 are filled.
				bool isBlank = i == current.hideAt ? false : true;
				var obj = Instantiate(dropPrefab, dropContainer.transform);
				Order_Words_Slot osw = obj.GetComponent<Order_Words_Slot>();
				osw.Set(s, blockSize, glgTop.cellSize, isBlank);
				if (isBlank)
				{
					osw.Complete(s);
				}
				else if (handHint && hintTo == null)
				{
					hintTo = osw.transform;
				}
				i++;
			}

			yield return new WaitForSeconds(.1f);
			glgTop.enabled = false;
			glgBottom.enabled = true;

			foreach (string s in current.options)
			{
				var opt = Instantiate(optionPrefab, optionsContainer.transform);
				foreach (Transform child in opt.transform)
				{
					if (child.name == "DRAG")
					{
						// The card shows the localized, lowercased text for the syllable, while
						// its id stays the raw syllable used for matching.
						string traduction = DataController.instance.GetTextNameCharacter(s).ToLower();
						Completed_Words_Drag cwd = child.GetComponent<Completed_Words_Drag>();
						cwd.Set(s, traduction, blockSize, glgBottom.cellSize);
						opt.SetActive(true);
						// The hint starts at the card whose syllable equals the open slot's name.
						if (handHint && hintFrom == null && hintTo.name == s)
						{
							hintFrom = cwd.transform;
						}
					}
				}
			}

			yield return new WaitForSeconds(.1f);
			glgBottom.enabled = false;

			string wordi18n = current.word.id;
			// The 3D model for raincoat is loaded under the id coat.
			if (wordi18n == "raincoat")
			{
				wordi18n = "coat";
			}
			obj3d = CreateExperience(wordi18n, vfs, container3D.transform);
			UIViewsController.instance.companionMsg.ShowMessageByID("companion_complete_word_drag_syllable", soundsVfs, false);
			if (handHint)
			{
				UIViewsController.instance.ShowHandHint(hintFrom, hintTo, 2, 25f, true, UIViewsController.HHMode.DRAG);
			}
		}
	}

	/// <summary>
	/// Runs when a card is dropped on the matching slot. It records the answer, ends the hint for
	/// good, animates the model, plays the success, word and congratulation clips in sequence,
	/// fills the level bar, and starts the next round after three seconds.
	/// </summary>
	public void OnTouchCorrectCard()
	{
		Debug.Log($"<challenge> OnTouchCorrectCard() {currentOption}");
		ChallengeController.instance.SetOptionInCard(currentOption, true, UNAME_AC);

		if (handHint)
		{
			UIViewsController.instance.HideHandHint();
			handHint = false;
		}

		AnimateExperience(obj3d, 0);
		m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
			GetAudioClip("Touch/card_success", "EN"),
			soundsVfs.Get<AudioClip>(current.word.idNormalized),
				ChallengeController.instance.GetAudioClipRandomCongratulation()
		});
		ChallengeController.instance.leverBar.IncreaseLevelBar();

		StartCoroutine(StartGame(3f));
	}

	/// <summary>
	/// Records a wrong answer and plays the error sound; the round stays open so another card can
	/// be tried.
	/// </summary>
	public void OnTouchIncorrectCard()
	{
		Debug.Log($"<challenge> OnTouchIncorrectCard() {currentOption}");
		ChallengeController.instance.SetOptionInCard(currentOption, false, UNAME_AC);
		aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
	}

	/// <summary>
	/// Plays the clip for a syllable id when a card is picked up.
	/// </summary>
	public void PlayWord(string id)
	{
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
	}
}
