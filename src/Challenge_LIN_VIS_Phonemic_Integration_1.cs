/*
 * Runs a sound-blending picture challenge: each round shows a target word and one distractor as
 * picture cards, spells the target out letter by letter with sounds, and waits for the player to
 * tap the matching card. Start sets up asset lookup, the 3D companion and the word table for the
 * variant chosen by activitySlug, then hands off to the StartGame coroutine. StartGame checks for
 * a finished level, picks an unpicked word of the current level, builds and fades in the cards,
 * plays the instruction and calls AnimatePhoneticWord. Card taps come back through
 * OnTouchCorrectCard, which schedules the next StartGame, or OnTouchIncorrectCard, which only
 * plays feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cards are created with this GameObject as their owner, and their taps arrive through the public
/// OnTouch methods below.
/// </summary>
public class Challenge_LIN_VIS_Phonemic_Integration_1 : Challenge {

	public RawImage rawImageGus;
	public Camera cam3D;
	public RectTransform rectOptionsContainer;
	public RectTransform rectGusContainer;
	public GameObject cardPrefab;
	public RectTransform uiBalloonText;
	public RectTransform uiLetterRect;
	public Text uiTextWord, uiTextLetter;
	public Color highLigthColor;
	public CanvasGroup m_balloonCanvas;

	/// <summary>
	/// Created in Start from the companion_gus prefab under the first child of cam3D; it drives the
	/// talk, congratulation and wrong-answer animations.
	/// </summary>
	Companion_Gus m_companionGus = null;

	/// <summary>
	/// Target of the current round; it is set in StartGame before SetSizeLayout runs, because that
	/// method reads its word text.
	/// </summary>
	SylWord currentWord = null;
	Button m_buttonGus;
	SyllableController m_syllableController;
	GridLayoutGroup m_gridLayoutGroup, m_gridLayoutGroupGus;
	/// <summary>
	/// Result key passed with every answer to ChallengeController.SetOptionInCard; it is set per
	/// variant in Start.
	/// </summary>
	[Header("====GAME===")]
	string UNAME_AC = "";
	/// <summary>
	/// Target words with their distractors for the active variant; each WordSimil's word.picked
	/// flag keeps a target from being drawn twice.
	/// </summary>
	public List<WordSimil> words = new List<WordSimil>();
	/// <summary>
	/// Cards of the current round, rebuilt in StartGame; the methods below toggle their interaction
	/// flag to lock or unlock input.
	/// </summary>
	List<ChallengeCard> cardsInGame = new List<ChallengeCard>();
	/// <summary>
	/// Gus container first, then options container, filled in that order by Awake; StartGame fades
	/// them in in this same order.
	/// </summary>
	List<CanvasGroup> m_canvasGroups = new List<CanvasGroup>();
	/// <summary>
	/// Levels for the progress bar, indexed by the zero-based currentLevel.
	/// </summary>
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;
	VFS vfs;
	VFS soundsVfs;
	/// <summary>
	/// cardRatio is the card edge length worked out by SetSizeLayout and refined in StartGame;
	/// sizeWidth is the usable width it is taken from.
	/// </summary>
	float cardRatio, sizeWidth;
	/// <summary>
	/// Static, so a value set before the scene loads selects the variant; an empty value falls back
	/// to the second variant.
	/// </summary>
	public static string activitySlug = "";
	/// <summary>
	/// Zero-based index into challengeLevels, while SylWord levels start at 1, so word filtering
	/// compares against currentLevel + 1.
	/// </summary>
	int currentLevel;

	/// <summary>
	/// Caches the layout components and wires the Gus button; the canvas group order added here
	/// sets the fade order in StartGame.
	/// </summary>
	private void Awake () {

		m_syllableController = GetComponent<SyllableController> ();
		m_gridLayoutGroup = rectOptionsContainer.GetComponent<GridLayoutGroup> ();
		m_gridLayoutGroupGus = rectGusContainer.GetComponent<GridLayoutGroup> ();
		m_canvasGroups.Add (rectGusContainer.GetComponent<CanvasGroup> ());
		m_canvasGroups.Add (rectOptionsContainer.GetComponent<CanvasGroup> ());
		m_buttonGus = rawImageGus.GetComponent<Button> ();
		m_buttonGus.onClick.AddListener (OnTouchGus);

	}

	/// <summary>
	/// Coroutine entry point: builds the asset lookups, spawns the companion, fills the word table
	/// for the chosen variant, starts the timer and UI, then launches the first round.
	/// </summary>
	IEnumerator Start () {

		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		vfs = new VFS ();
		soundsVfs = new VFS ();
		// With an asset bundle manager, assets are looked up in language-named bundle folders;
		// without one, local AssetBundle folder paths are used, including the phonetics sound
		// folder for the language.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			vfs.AddLocation ("/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
		} else {
			vfs.AddLocation ("AssetBundle/Objects/");
			vfs.AddLocation ("AssetBundle/Objects Cards/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Phonemic_Integration_1/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Phonemic_Integration_1/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Phonemic_Integration_1/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString ().ToUpper () + "/");
		}
		GetSizesCanvas (this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours ();
		// The companion is parented under cam3D's first child and reset to the local origin so
		// that camera frames it.
		GameObject goGus = Instantiate (vfs.Get<GameObject> ("companion_gus"), cam3D.transform.GetChild (0).transform);
		goGus.transform.localPosition = Vector3.zero;
		m_companionGus = goGus.GetComponent<Companion_Gus> ();
		GameObjectProps.Layers.SetLayerAllChildren (goGus.transform, 14);
		// Half a second passes before the word table is built and the UI is shown.
		yield return new WaitForSeconds (0.5f);
		activitySlug = activitySlug == "" ? "LIN_VIS_Phonemic_Integration_2" : activitySlug;
		switch (activitySlug) {
		case "LIN_VIS_Phonemic_Integration_1":
			UNAME_AC = "UAC_IFSC1";
			challengeLevels = new NorriRex.Level[] {
				new NorriRex.Level (1, 3),
				new NorriRex.Level (2, 3)
			};
			words.Add (new WordSimil (new SylWord (1, "sun", true), new SylWord[] {
				new SylWord (1, "soldier", true),
				new SylWord (1, "wave", true),//playa
				new SylWord (1, "venus", true)
			}));
			// Players from Chile get a different distractor here, and further down a different
			// target word, in both variants.
			if (DataController.instance.FromChile ()) {
				words.Add (new WordSimil (new SylWord (1, "nest", true), new SylWord[] {
					new SylWord (1, "bird", true),
					new SylWord (1, "bus_cl", true),
					new SylWord (1, "ring", true)
				}));
			} else {
				words.Add (new WordSimil (new SylWord (1, "nest", true), new SylWord[] {
					new SylWord (1, "bird", true),
					new SylWord (1, "plate", true),
					new SylWord (1, "ring", true)
				}));
			}
			words.Add (new WordSimil (new SylWord (1, "bear", true), new SylWord[] {
				new SylWord (1, "eye", true),
				new SylWord (1, "bull", true),
				new SylWord (1, "coconut", true),
				new SylWord (1, "soup", true)
			}));
			words.Add (new WordSimil (new SylWord (1, "grape", true), new SylWord[] {
				new SylWord (1, "cow", true),
				new SylWord (1, "wing", true),
				new SylWord (1, "candle", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "cat", true), new SylWord[] {
				new SylWord (2, "duck", true),
				new SylWord (2, "shoe", true),
				new SylWord (2, "wood_stick", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "sheep", true), new SylWord[] {
				new SylWord (2, "bee", true),
				new SylWord (2, "ear", true),
				new SylWord (2, "tray", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "island", true), new SylWord[] {
				new SylWord (2, "shovel", true),
				new SylWord (2, "candle", true),
				new SylWord (2, "cloth", true)
			}));
			if(DataController.instance.FromChile()){
				words.Add (new WordSimil (new SylWord (2, "car", true), new SylWord[] {
					new SylWord (2, "flute", true),
					new SylWord (2, "motorcycle", true),
					new SylWord (2, "lizard", true)
				}));
			}else{
				words.Add (new WordSimil (new SylWord (2, "motorcycle", true), new SylWord[] {
					new SylWord (2, "flute", true),
					new SylWord (2, "lizard", true)
				}));
			}

			break;
		case "LIN_VIS_Phonemic_Integration_2":
			UNAME_AC = "UAC_IFSC2";
			challengeLevels = new NorriRex.Level[] {
				new NorriRex.Level (1, 3),
				new NorriRex.Level (2, 3),
				new NorriRex.Level (3, 3)
			};

			words.Add (new WordSimil (new SylWord (1, "bread", true), new SylWord[] {
				new SylWord (1, "avocado", true),
				new SylWord (1, "duck", true)
			}));
			words.Add (new WordSimil (new SylWord (1, "flan", true), new SylWord[] {
				new SylWord (1, "flute", true),
				new SylWord (1, "wool", true)
			}));
			words.Add (new WordSimil (new SylWord (1, "two", true), new SylWord[] {
				new SylWord (1, "dices", true),
				new SylWord (1, "fork", true),
				new SylWord (1, "bear", true)
			}));
			words.Add (new WordSimil (new SylWord (1, "garlic", true), new SylWord[] {
				new SylWord (1, "rabbit", true),
				new SylWord (1, "eye", true),
				new SylWord (1, "crab", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "battery", true), new SylWord[] {
				new SylWord (2, "smoking_pipe", true),
				new SylWord (2, "pineapple", true),
				new SylWord (2, "piranha", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "chair", true), new SylWord[] {
				new SylWord (2, "keychain", true),
				new SylWord (2, "key", true),
				new SylWord (2, "star", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "book", true), new SylWord[] {
				new SylWord (2, "lemon", true),
				new SylWord (2, "dragonfly", true)
			}));
			words.Add (new WordSimil (new SylWord (2, "coffee", true), new SylWord[] {
				new SylWord (2, "house", true),
				new SylWord (2, "chain", true)
			}));

			if(DataController.instance.FromChile()){
				words.Add(new WordSimil(new SylWord( 2, "wool", true), new SylWord[] {
					new SylWord( 2, "bed", true),
					new SylWord( 2, "frog", true),
					new SylWord( 2, "iguana", true)
				}));
			}else{
				words.Add(new WordSimil(new SylWord( 2, "can", true), new SylWord[] {
					new SylWord( 2, "bed", true),
					new SylWord( 2, "frog", true),
					new SylWord( 2, "iguana", true)
				}));
			}


			words.Add(new WordSimil(new SylWord( 3, "bag", true), new SylWord[] {
				new SylWord( 3, "cookie", true),
				new SylWord( 3, "trumpet", true),
				new SylWord( 3, "tomato", true)
			}));
			words.Add(new WordSimil(new SylWord( 3, "rabbit", true), new SylWord[] {
				new SylWord( 3, "crab", true),
				new SylWord( 3, "heart", true),
				new SylWord( 3, "ear", true)
			}));
			words.Add(new WordSimil(new SylWord( 3, "gorilla", true), new SylWord[] {
				new SylWord( 3, "battery", true),
				new SylWord( 3, "eagle", true),
				new SylWord( 3, "gazelle", true)
			}));
			words.Add(new WordSimil(new SylWord( 3, "washer", true), new SylWord[] {
				new SylWord( 3, "calculator", true),
				new SylWord( 3, "lizard", true)
			}));

			break;
		}
		// Timer, UI canvas and level bar start at level index 0 only after the word table exists.
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer ();
		ChallengeController.instance.ShowUICanvas ();
		ChallengeController.instance.leverBar.SetLevelInfo (challengeLevels, 0);

		// cam3D renders into this texture and rawImageGus displays it, so the companion appears
		// inside the UI.
		RenderTexture l_renderTexture = vfs.Get<RenderTexture> ("textures/renderTextureGus 1");
		cam3D.targetTexture = l_renderTexture;
		rawImageGus.texture = l_renderTexture;

		m_balloonCanvas.alpha = 0f;
		UIViewsController.instance.companionMsg.SetLinesByLeght (DataController.instance.GetTextActivities ("companion_select_sound_compounded_by_sounds") + "...");
		uiLetterRect.gameObject.SetActive (false);
		StartCoroutine (StartGame ());
	}

	/// <summary>
	/// Sizes the cards, the word balloon and the letter box for the current round. Example, phone
	/// with widthCanvas 200: sizeWidth is 150, and with two cards cardRatio is (150 - 15) / 2 =
	/// 67.5, below the cap of 100.
	/// </summary>
	void SetSizeLayout (float nt, float np, SylWord[] shuffledCards) {

		float scaleWordText = 0.8f;
		if (WelveLorInfo.IsTablet ()) {
			sizeWidth = widthCanvas * 0.6f;
			m_gridLayoutGroup.spacing = new Vector2 (10, 10);
			m_gridLayoutGroupGus.spacing = new Vector2 (10, 10);
		} else {
			scaleWordText = 0.5f;
			sizeWidth = widthCanvas * 0.75f;
			m_gridLayoutGroup.spacing = new Vector2 (5, 5);
			m_gridLayoutGroupGus.spacing = new Vector2 (5, 5);
		}

		// A tenth of the width is kept free and the rest is split evenly between the cards; the
		// result is capped at 100 on the next line.
		cardRatio = ((sizeWidth) - (sizeWidth / 10)) / shuffledCards.Length;
		cardRatio = cardRatio > 100 ? 100 : cardRatio;

		int l_h = Mathf.RoundToInt (uiBalloonText.rect.height - 5);
		uiTextWord.fontSize = l_h;
		// Balloon width grows 22 units per character plus 15: "cat" gives 3 * 22 + 15 = 81.
		uiBalloonText.sizeDelta =
			new Vector2 ((currentWord.word.ToCharArray ().Length * 22) + 15, uiBalloonText.sizeDelta.y);

		uiTextLetter.fontSize = l_h;
		// The letter box is square, using the balloon's height for both sides.
		uiLetterRect.sizeDelta = new Vector2 (uiBalloonText.sizeDelta.y, uiBalloonText.sizeDelta.y);
		// Scale is the base plus 1 / length, divided by 1.5 for words of six or more letters.
		// Tablet: "cat" gives 0.8 + 0.333 = 1.133, an eight-letter word gives (0.8 + 0.125) / 1.5
		// ≈ 0.617.
		if (uiTextWord.text.Length >= 6) {
			uiBalloonText.localScale = (Vector2.one * ((scaleWordText + (1f / uiTextWord.text.Length)) / 1.5f));
		} else {
			uiBalloonText.localScale = (Vector2.one * (scaleWordText + (1f / uiTextWord.text.Length)));
		}
	}

	/// <summary>
	/// Hides the balloon and letter box, locks the Gus button, makes both containers transparent
	/// and destroys the previous round's cards.
	/// </summary>
	void ClearGame () {
		m_balloonCanvas.alpha = 0f;
		m_buttonGus.interactable = false;
		uiLetterRect.gameObject.SetActive (false);
		foreach (var canvasGroup in m_canvasGroups)
			canvasGroup.alpha = 0f;
		foreach (Transform child in rectOptionsContainer) {
			Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// Runs one round after startDelay, handling a level-up first when the level bar reports a win;
	/// it is called from Start and after each correct answer.
	/// </summary>
	IEnumerator StartGame (float startDelay = 0.5f) {

		// The level object is read before the wait and before any level-up in this call.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds (startDelay);

		ClearGame ();

		// When the level is won, currentLevel moves on, and passing the last level sets
		// finishChallenge, which skips the round setup below.
		if (level.CheckIfWin ()) {
			UIViewsController.instance.companionMsg.HideMessageNow ();
			currentLevel++;
			if (currentLevel >= challengeLevels.Length) {
				Debug.Log ("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas ();
			SetCameraElements3DInLevelCompleted (currentLevel, GetComponent<Canvas> ());
			yield return new WaitForSeconds (timeShowLevelCompleted);
			FinishLevelCompleted (GetComponent<Canvas> (), currentLevel);
		}

		// Round setup runs only while the challenge is unfinished, either right after a level-up
		// or in a normal round.
		if (ChallengeController.instance.finishChallenge == false) {

			ChallengeController.instance.ShowUICanvas ();
			List<SylWord> wordsInGame = new List<SylWord> ();
			List<SylWord> wordsInLevel = new List<SylWord> ();
			WordSimil wordMatch;

			// Collects the targets of the current level that have not yet been shown.
			foreach (WordSimil w in words) {
				if (w.word.level == (currentLevel + 1) && w.word.picked == false) {
					wordsInLevel.Add (w.word);
				}
			}

			wordMatch = null;
			// The current level must still hold an unpicked target here; with an empty list,
			// Random.Range(0, 0) returns 0 and the index is out of range.
			currentWord = wordsInLevel[Random.Range (0, wordsInLevel.Count)];
			// currentWord is one of the words' own entries, so this search finds its WordSimil and
			// marks it picked.
			foreach (WordSimil w in words) {
				if (currentWord.Equals (w.word)) {
					wordMatch = w;
					w.word.picked = true;
					break;
				}
			}
			// The text is set before SetSizeLayout, which divides by its length to compute the
			// balloon scale.
			uiTextWord.text = currentWord.word;
			wordsInGame.Add (currentWord);
			// Each round shows exactly two cards, the target and one randomly chosen distractor.
			wordsInGame.Add (wordMatch.GetRandomSimil ());

			cardsInGame = new List<ChallengeCard> ();

			SylWord[] shuffledCards = null;
			shuffledCards = m_syllableController.ShuffleArray (wordsInGame.ToArray ());

			m_gridLayoutGroup.enabled = true;
			SetSizeLayout (0.6f, 0.8f, shuffledCards);
			// With the two cards built above, this first branch applies: a row of two cells, each
			// cardRatio plus an eighth, e.g. 67.5 gives 75.94.
			if (shuffledCards.Length <= 2) {
				m_gridLayoutGroup.constraintCount = shuffledCards.Length;
				m_gridLayoutGroup.cellSize = new Vector2 (cardRatio + (cardRatio / 8), cardRatio + (cardRatio / 8));
			} else if (shuffledCards.Length == 3 || shuffledCards.Length == 4) {
				m_gridLayoutGroup.constraintCount = 2;
				if (WelveLorInfo.IsTablet ()) {
					cardRatio = sizeWidth / 3.5f;
				} else {
					cardRatio = sizeWidth / 3.4f;
				}
				cardRatio = cardRatio > 100 ? 100 : cardRatio;
				m_gridLayoutGroup.cellSize = new Vector2 (cardRatio + (cardRatio / 4), cardRatio + (cardRatio / 4));
			} else if (shuffledCards.Length == 6) {
				m_gridLayoutGroup.constraintCount = 3;
				if (WelveLorInfo.IsTablet ()) {
					cardRatio = sizeWidth / 3.0f;
				} else {
					cardRatio = sizeWidth / 3.1f;
				}
				cardRatio = cardRatio > 100 ? 100 : cardRatio;
				m_gridLayoutGroup.cellSize = new Vector2 (cardRatio, cardRatio);
			} else if (shuffledCards.Length == 9) {
				m_gridLayoutGroup.constraintCount = 3;
				if (WelveLorInfo.IsTablet ()) {
					cardRatio = sizeWidth / 4.1f;
				} else {
					cardRatio = sizeWidth / 4.2f;
				}
				cardRatio = cardRatio > 100 ? 100 : cardRatio;
				m_gridLayoutGroup.cellSize = new Vector2 (cardRatio, cardRatio);
			}
			// The Gus container cells are 1.6 times the option cells.
			m_gridLayoutGroupGus.cellSize = m_gridLayoutGroup.cellSize * 1.6f;

			for (int i = 0; i < shuffledCards.Length; i++) {
				ChallengeCard card = (Instantiate (cardPrefab, rectOptionsContainer)).GetComponent<ChallengeCard> ();
				string i18nID = shuffledCards[i].id;
				// Card ids are normalised for sprite and text lookup: "bus_cl" becomes "bus", and
				// "wave" becomes "beach". The correct flag below still compares the raw ids.
				if (i18nID.Contains ("_cl")) {
					i18nID = i18nID.Replace ("_cl", "");
				}
				if (i18nID.Contains ("_pelota")) {
					i18nID = i18nID.Replace ("_pelota", "");
				}
				if (i18nID == "wave") {
					i18nID = "beach";
				}

				// Tries the id with "_1" first and falls back to the "_01" sprite name.
				Sprite l_sp = vfs.Get<Sprite> ((i18nID) + "_1", true);
				if (l_sp == null) {
					l_sp = vfs.Get<Sprite> ((i18nID) + "_01");
				}

				// The last argument marks the card as correct; input stays off until the letter
				// animation ends.
				card.Set (this.gameObject, i18nID, l_sp, currentWord.id == shuffledCards[i].id);
				card.interaction = false;
				cardsInGame.Add (card);
			}

			// Fades the Gus container and then the options container in, half a second each.
			foreach (var canvasGroup in m_canvasGroups) {
				LeanTween.alphaCanvas (canvasGroup, 1f, 0.5f);
				yield return new WaitForSeconds (0.5f);
			}

			aEnv.clip = soundsVfs.Get<AudioClip> ("Instructions/companion_select_sound_compounded_by_sounds");
			aEnv.Play ();
			UIViewsController.instance.companionMsg.ShowMessage ();
			m_companionGus.AnimateTalk (aEnv.clip);
			// The phonetic spelling starts only after the spoken instruction has finished.
			yield return new WaitForSeconds (aEnv.clip.length);
			AnimatePhoneticWord ();
			// Disabling the grid leaves the cards where it placed them so the group no longer
			// repositions them.
			m_gridLayoutGroup.enabled = false;
			m_buttonGus.interactable = true;
		}
	}

	/// <summary>
	/// Locks the cards, then starts two animations together: the SyllableController highlights
	/// letters of the word text every 0.5 s using sounds from soundsVfs, and AnimateLetterCR shows
	/// each letter in its own box.
	/// </summary>
	public void AnimatePhoneticWord () {
		foreach (var card in cardsInGame)
			card.interaction = false;
		string codeLug = "";
		// Only the target "washer" passes the extra code "_3" to the letter animation.
		if (currentWord.id == "washer") {
			codeLug = "_3";
		}
		m_syllableController.AnimateTextLetters (currentWord.word, uiTextWord, 0.5f, highLigthColor, soundsVfs, this.gameObject, codeLug);
		// Started without stopping an earlier run, so a Gus tap during an animation starts a
		// second letter sequence alongside the first.
		StartCoroutine (AnimateLetterCR ());
	}

	/// <summary>
	/// Shows each character of the word for one second in the letter box, then hides it; a
	/// five-letter word takes five seconds.
	/// </summary>
	IEnumerator AnimateLetterCR () {
		uiLetterRect.gameObject.SetActive (true);
		foreach (var letter in currentWord.word) {
			string lett = letter.ToString ();
			// For the target "chair", any letter l is shown as "LL".
			if (currentWord.id == "chair" && lett.ToLower () == "l") {
				lett = "LL";
			}
			uiTextLetter.text = lett;
			yield return new WaitForSeconds (1f);
		}
		uiLetterRect.gameObject.SetActive (false);
	}

	/// <summary>
	/// Turns input back on for every card of the round; AnimatePhoneticWord and the correct-answer
	/// handler switch it off, and no method in this class calls this one.
	/// </summary>
	public void OnAnimateTextLettersComplete () {
		foreach (var card in cardsInGame)
			card.interaction = true;
	}

	/// <summary>
	/// Records a correct answer, locks the cards and the Gus button, plays the success sound, the
	/// word and a random congratulation, advances the level bar, and schedules the next round.
	/// </summary>
	public void OnTouchCorrectCard () {
		LeanTween.alphaCanvas (m_balloonCanvas, 1f, 1f);
		ChallengeController.instance.SetOptionInCard (currentWord.idNormalized, true, UNAME_AC);
		UIViewsController.instance.companionMsg.HideMessageNow ();
		m_companionGus.AnimateCongratsRandom ();
        foreach (var card in cardsInGame) { card.interaction = false; }
		m_buttonGus.interactable = false;
		// The target's sound is looked up by its raw id, unlike the wrong-answer handler, which
		// gets the normalised card id.
		AudioClip correctAudio = soundsVfs.Get<AudioClip> (currentWord.id);
		AudioClip[] audios = new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), correctAudio, ChallengeController.instance.GetAudioClipRandomCongratulation() };
		// The returned float delays the next round; one more second is added before StartGame
		// clears the board.
		float timeAC = m_syllableController.PlayAudioSecuence (audios, 0f);
		ChallengeController.instance.leverBar.IncreaseLevelBar ();
		StartCoroutine (StartGame (timeAC + 1f));
	}

	/// <summary>
	/// Records a wrong answer and plays the wrong sound and the tapped card's name; cards stay
	/// active, so the player can try again in the same round.
	/// </summary>
	public void OnTouchIncorrectCard (string i18id) {
		LeanTween.alphaCanvas (m_balloonCanvas, 1f, 1f);
		ChallengeController.instance.SetOptionInCard (currentWord.idNormalized, false, UNAME_AC);
		m_companionGus.AnimateIncorrectOption ();
		// The card passes its normalised id, so the "_cl" sound is tried first: "bus" looks up
		// "bus_cl" and falls back to "bus".
		AudioClip idAudio = soundsVfs.Get<AudioClip> (i18id + "_cl");
		if (idAudio == null) {
			idAudio = soundsVfs.Get<AudioClip> (i18id);
		}
		AudioClip[] audios = new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), idAudio };
		m_syllableController.PlayAudioSecuence (audios, 0f);
	}

	/// <summary>
	/// Replays the phonetic spelling; the button is only interactable between the end of the
	/// instruction and a correct answer.
	/// </summary>
	public void OnTouchGus () {
		m_companionGus.AnimateShowObject ();
		AnimatePhoneticWord ();
	}
}

/// <summary>
/// Pairs a target word with its possible distractors; Serializable lets the words list show in the
/// Unity inspector.
/// </summary>
[System.Serializable]
public class WordSimil {
	public SylWord word;
	public SylWord[] simils;
	public string variation;
	public WordSimil (SylWord _word, SylWord[] _simils, string _variation = "") {
		word = _word;
		simils = _simils;
		variation = _variation;
	}

	/// <summary>
	/// Unity's integer Random.Range excludes the maximum, so any index of simils can come out; an
	/// empty array would make the index out of range.
	/// </summary>
	public SylWord GetRandomSimil () {
		return simils[Random.Range (0, simils.Length)];
	}

}
