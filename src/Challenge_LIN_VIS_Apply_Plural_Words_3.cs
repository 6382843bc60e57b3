/*
 * Runs a three-level singular/plural word activity on a Unity canvas. Start sets up asset lookups
 * for the current language and fixed, shuffled word and phrase lists, scales the UI from the
 * canvas width, and launches the StartGame coroutine. StartGame clears the previous round and
 * advances currentLevel when the level reports a win. It then builds either a memory-style board
 * of singular/plural card pairs (level indices 0 and 1) or a phrase whose plural word is blanked
 * out for typing (index 2). Card taps arrive through OnCardPicked and keystrokes through OnInput,
 * and both end in OnDropCorrect or OnDropWrong, which play feedback and restart StartGame once a
 * round's answers are complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;


[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Apply_Plural_Words_3 : Challenge {
	[Header("===== LIN_VIS_Apply_Plural_Words_3 =====")]
	public int currentLevel = 0;

	public enum ActivitySlug { LIN_VIS_Apply_Plural_Words_3 }
	/// <summary>
	/// Assigned in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static Challenge_LIN_VIS_Apply_Plural_Words_3 instance = null;
	public ActivitySlug slug = ActivitySlug.LIN_VIS_Apply_Plural_Words_3;
	/// <summary>
	/// One entry per level shown on the level bar, indexed by currentLevel; index 2 is the
	/// phrase-typing level.
	/// </summary>
	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;

	private VFS vfs;
	private VFS soundsVfs;

	private float blockSize;

	private AudioPlayer m_audioPlayer;
	private CanvasGroup m_canvasGroupMain;
	private ProceduralImageGroup m_proceduralImageGroup;

	[Header("Elements to resize")]
	public ChallengeRect[] rects;
	public ChallengeGridLayoutGroup[] gridGridLayouts;
	public ChallengeVerticalLayoutGroup[] verticalLayouts;
	public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
	public ChallengeText[] texts;

	public GameObject[] levels;

	public GameObject cardPrefab;
	public Image uiImageCard;
	public GameObject horizontalCardPrefab;
	public InputField uiInput;
	
	/// <summary>
	/// The full word pool for the card levels, with each pair tagged by the 1-based level it
	/// belongs to.
	/// </summary>
	private List<PairWord> words = new List<PairWord>();
	private List<PairWord> wordsInGame = new List<PairWord>();

	/// <summary>
	/// Holds two cards per pair, plural and singular, which share the same id so that OnCardPicked
	/// can tell a match by comparing ids.
	/// </summary>
	private List<APW_Card> cardsInGame = new List<APW_Card>();
	private List<SPPhraseCompletion> phrases = new List<SPPhraseCompletion>();
	/// <summary>
	/// Points at the next phrase to show, and stops advancing at the last phrase.
	/// </summary>
	private int phraseIndex = 0;

	/// <summary>
	/// The text on the plural phrase card, rewritten by OnInput after every keystroke.
	/// </summary>
	private Text phraseTextToEdit;
	private SPPhraseCompletion current;

	/// <summary>
	/// Sets how many pairs must be matched on each card level; only indices 0 and 1 exist, and
	/// OnDropCorrect returns before indexing it on level 2.
	/// </summary>
	private int[] optionsPerLevel;
	private int optionCurrent;
	private TouchScreenKeyboard keyboard;

	/// <summary>
	/// Collects the ids of the cards tapped in the current attempt and is reset after every second
	/// pick.
	/// </summary>
	private List<int> pickedIds = new List<int>();
	
	private string UNAME_AC = "";

	void Awake(){
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	public class PairWord
	{
		public int level;
		public string singular;
		public string plural;

		public PairWord(int level, string singular, string plural)
		{
			this.level = level;
			this.singular = singular;
			this.plural = plural;
		}

		/// <summary>
		/// Resolves the sprite for the singular or plural form by remapping a few words to their
		/// asset names and always appending "_1", so "ball" loads "ball_skyblue_1" and "coins"
		/// loads "coins_1".
		/// </summary>
		public Sprite GetSprite(VFS vfs, bool plu = false)
		{
			string key = plu ? plural : singular;
			string keyToSearch = key;
			switch (key)
			{
				case "ball":
					keyToSearch = "ball_skyblue";
					break;

				case "bills":
					keyToSearch = "money";
					break;

				case "balls":
					keyToSearch = "balls_skyblue";
					break;

				case "apples":
					keyToSearch = "apple_s";
					break;
			}

			return vfs.Get<Sprite>(keyToSearch + "_1");
		}
	}

	public class SPPhraseCompletion
	{
		public string singular;
		public string plural;
		public string singularPhrase;
		public string pluralPhrase;

		public SPPhraseCompletion(string singular, string plural, string singularPhrase, string pluralPhrase)
		{
			this.singular = singular;
			this.plural = plural;
			this.singularPhrase = singularPhrase;
			this.pluralPhrase = pluralPhrase;
		}

		/// <summary>
		/// Tries the remapped singular key as given first, then the same key with "_1" appended if
		/// nothing was found.
		/// </summary>
		public Sprite GetSpriteSin(VFS vfs)
		{
			string key = singular;
			switch (singular)
			{
				case "ball":
					key = "ball_skyblue";
					break;
			}

			Sprite s = vfs.Get<Sprite>(key);
			if (s == null)
			{
				s = vfs.Get<Sprite>(key + "_1");
			}

			return s;
		}

		/// <summary>
		/// The first lookup uses the plural exactly as stored, and the remapped key (for example
		/// "money" for "bills") is used only in the "_1" fallback.
		/// </summary>
		public Sprite GetSpritePlu(VFS vfs)
		{
			string key = plural;
			switch (plural)
			{
				case "bills":
					key = "money";
					break;

				case "balls":
					key = "balls_skyblue";
					break;

				case "apples":
					key = "apple_s";
					break;
			}

			Sprite s = vfs.Get<Sprite>(plural);
			if (s == null)
			{
				s = vfs.Get<Sprite>(key + "_1");
			}

			return s;
		}

		public string GetTextFull()
		{
			return DataController.instance.GetTextNameCharacter(singularPhrase);
		}

		/// <summary>
		/// Builds the blanked phrase: every occurrence of the resolved, lower-cased plural inside
		/// the resolved plural phrase becomes one underscore per character, so a six-letter plural
		/// leaves "______".
		/// </summary>
		public string GetTextToComplete()
		{
			string t = DataController.instance.GetTextNameCharacter(pluralPhrase);
			string p = DataController.instance.GetTextNameCharacter(plural).ToLower();

			char[] chars = p.ToCharArray();
			string r = "";
			foreach (char c in chars)
			{
				r += "_";
			}

			t = t.Replace(p, r);
			
			return t;
		}

		public string GetPluralWord()
		{
			return DataController.instance.GetTextNameCharacter(plural);
		}
	}
	
	void Start () {
        // In the Windows editor the language is forced to Spanish before any asset path is built
        // from it.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            DataController.lang = DataController.LANGUAGE.ES;

		UIViewsController.instance.companionMsg.SetSytaroBanner();

		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		vfs = new VFS();
		soundsVfs = new VFS();
		
		// With an asset bundle manager present, assets are looked up by language folder; otherwise
		// the project's local AssetBundle folders are searched.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/" + "Sounds" + "/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Apply_Plural_Words_3/Sounds/");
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
			default:
			case ActivitySlug.LIN_VIS_Apply_Plural_Words_3:
				{
					challengeLevels = new NorriRex.Level[] {
						new NorriRex.Level(1, 1),
						new NorriRex.Level(2, 1),
						new NorriRex.Level(3, 3),
					};
					
					// Three pairs are needed on each card level; level 1 draws 3 of its 8 words
					// and level 2 draws 3 of its 6.
					optionsPerLevel = new int[] { 3, 3 };

					words = new List<PairWord>(){
						new PairWord(1, "dice", "dices"),
						new PairWord(1, "bill", "bills"),
						new PairWord(1, "coin", "coins"),
						new PairWord(1, "bear", "bears"),
						new PairWord(1, "clock", "clocks"),
						new PairWord(1, "tree", "trees"),
						new PairWord(1, "train", "trains"),
						new PairWord(1, "car", "cars"),
						new PairWord(2, "fish", "fishes"),
						new PairWord(2, "worm", "worms"),
						new PairWord(2, "costume", "costumes"),
						new PairWord(2, "nut", "nuts"),
						new PairWord(2, "cross", "crosses"),
						new PairWord(2, "nose", "noses"),
					};
					
					phrases = new List<SPPhraseCompletion>(){
						new SPPhraseCompletion("house", "houses", "the-house-is-small", "the-houses-are-small"),
						new SPPhraseCompletion("apple", "apples", "the-apple-is-sweet", "the-apples-are-sweet"),
						new SPPhraseCompletion("lemon", "lemons", "the-lemon-is-sour", "the-lemons-are-sour"),
						new SPPhraseCompletion("tree", "trees", "the-tree-gives-me-shade", "the-trees-gives-me-shade"),
						new SPPhraseCompletion("ball", "balls", "a-skyblue-ball", "a-skyblue-balls"),
						new SPPhraseCompletion("dolphin", "dolphins", "a-dolphin-in-the-sea", "a-dolphins-in-the-sea"),
					};
				}
				break;
		}

		// Shuffling here is what makes the first-N selection in StartGame and the phrase order
		// random for each play.
		MathUtils.Shuffle(words);
		MathUtils.Shuffle(phrases);

		blockSize = widthCanvas / 4; // It must change depending on the grid
		foreach (ChallengeRect rect in rects){rect.Scale (blockSize, false, 0.8f);}
		foreach (ChallengeText text in texts){text.Scale (blockSize, 8f);}
		foreach (ChallengeVerticalLayoutGroup layout in verticalLayouts){layout.Scale (blockSize);}
		foreach (ChallengeHorizontalLayoutGroup layout in horizontalLayouts){layout.Scale (blockSize);}
		foreach (ChallengeGridLayoutGroup layout in gridGridLayouts){layout.Scale (blockSize);}

		m_proceduralImageGroup.Set(widthCanvas);

		uiImageCard.color = UIViewsController.instance.GetColorPleIQ("green");
		// The main group stays hidden and non-interactive until StartGame has built the first
		// round.
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0;

		GameObjectProps.GameObjects.SetActiveGroup(0, levels);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame(0.5f));
	}

	void ClearGame(){
		optionCurrent = 0;
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0;

		// Only active children are destroyed; the prefab templates sit inactive in the same
		// parents, so they survive and can be cloned again.
		foreach (Transform d in cardPrefab.transform.parent)
		{
			if (d.gameObject.activeInHierarchy)
			{
				Destroy(d.gameObject);
			}
		}

		foreach (Transform d in horizontalCardPrefab.transform.parent)
		{
			if (d.gameObject.activeInHierarchy)
			{
				Destroy(d.gameObject);
			}
		}
	}

	IEnumerator StartGame(float startDelay = 0.5f)
	{
		// The level is read before the wait and before any increment, so the win check applies to
		// the level that was just played.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);

		ClearGame();

		// For example, a win on index 1 moves currentLevel to 2, which is below 3, so the phrase
		// round is built next; a win on index 2 makes it 3 and marks the challenge finished.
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
			SetCameraElements3DInLevelCompleted(currentLevel, gameObject.GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(gameObject.GetComponent<Canvas>(), currentLevel);
		}

		// Once the challenge is finished, no new round is built.
		if(!ChallengeController.instance.finishChallenge)
		{
			GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);

			if (currentLevel == 2)
			{
				// Builds two horizontal cards: the first shows the full singular phrase, and the
				// second shows the plural phrase with the word blanked, which is the one the
				// player edits.
				current = phrases[phraseIndex];
				GameObject hCard = Instantiate(horizontalCardPrefab, horizontalCardPrefab.transform.parent);
				hCard.transform.GetChild(0).GetComponent<Image>().sprite = current.GetSpriteSin(vfs);
				hCard.transform.GetChild(1).GetComponent<Text>().text = current.GetTextFull();
				hCard.SetActive(true);

				GameObject hCardPlu = Instantiate(horizontalCardPrefab, horizontalCardPrefab.transform.parent);
				hCardPlu.transform.GetChild(0).GetComponent<Image>().sprite = current.GetSpritePlu(vfs);
				phraseTextToEdit = hCardPlu.transform.GetChild(1).GetComponent<Text>();
				phraseTextToEdit.text = current.GetTextToComplete();
				hCardPlu.SetActive(true);

				if (phraseIndex < phrases.Count - 1)
				{
					phraseIndex++;
				}

				// Caps the input at the plural's length, which matches the number of blanks
				// OnInput has to fill.
				uiInput.characterLimit = current.GetPluralWord().Length;

				yield return new WaitForSeconds(0.22f);

				UIViewsController.instance.ShowHandHint(hCardPlu.transform, hCardPlu.transform);
				m_canvasGroupMain.alpha = 1;
				uiInput.interactable = true;
				m_canvasGroupMain.interactable = true;
				ChallengeController.instance.ShowUICanvas();
				
				// The message's returned duration is waited out before the "s_" clip for the word
				// is played on the first audio source.
				float p = UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_complete_phrase_sing_plur", soundsVfs);
				yield return new WaitForSeconds(p);
				sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>("s_" + current.singular));
			}
			else
			{				
				wordsInGame = new List<PairWord>();
				foreach (PairWord pw in words)
				{
					// Takes words of the matching 1-based level in shuffled order and stops once
					// optionsPerLevel for this level is reached.
					if (pw.level == currentLevel + 1)
					{
						if (wordsInGame.Count >= optionsPerLevel[currentLevel])
						{
							break;
						}
						wordsInGame.Add(pw);
					}
				}

				int count = 0;
				cardsInGame = new List<APW_Card>();

				foreach (PairWord pw in wordsInGame)
				{
					// Each pair adds a plural card and a singular card with the same id, count,
					// which is 0, 1, 2 for three pairs.
					APW_Card newCard = Instantiate(cardPrefab, cardPrefab.transform.parent).GetComponent<APW_Card>();
					newCard.Set(count, pw.plural, pw.GetSprite(vfs, true));
					newCard.gameObject.SetActive(true);
					cardsInGame.Add(newCard);
					// Cards start at zero scale and are popped in one by one by the tween loop
					// further down.
					newCard.transform.localScale = Vector3.zero;

					newCard = Instantiate(cardPrefab, cardPrefab.transform.parent).GetComponent<APW_Card>();
					newCard.Set(count, pw.singular, pw.GetSprite(vfs, false));
					newCard.gameObject.SetActive(true);
					cardsInGame.Add(newCard);
					newCard.transform.localScale = Vector3.zero;

					count++;
				}

				// The count includes the inactive template, and ten passes of random sibling moves
				// scatter the cards so matching pairs are not adjacent.
				int childCount = cardPrefab.transform.parent.transform.childCount;

				for (int i = 0; i < 10; i++)
				{
					foreach (Transform child in cardPrefab.transform.parent)
					{
						child.SetSiblingIndex(Random.Range(0, childCount));
					}
				}

				m_canvasGroupMain.alpha = 1;
				m_canvasGroupMain.interactable = true;
				ChallengeController.instance.ShowUICanvas();
				float x = UIViewsController.instance.companionMsg.ShowMessageByID("companion_play_with_sing_plur_words", soundsVfs);
				yield return new WaitForSeconds(x);

				x = UIViewsController.instance.companionMsg.ShowMessageByID("companion_help_find_pairs_sing_plur", soundsVfs);
				yield return new WaitForSeconds(x*0.8f);

				// Each card grows to full size with an elastic tween, starting 0.3 seconds after
				// the previous one, with a draw sound for each.
				foreach (APW_Card a in cardsInGame)
				{
					PlaySoundVariant("card_draw");
					LeanTween.scale(a.gameObject, Vector3.one, 1.5f).setEaseOutElastic();
					yield return new WaitForSeconds(0.3f);
				}
			}
		}
	}
	
	/// <summary>
	/// Plays a single clip by id on the second audio source, with a 0.1 gap value passed to
	/// PlaySequence.
	/// </summary>
	public void PlaySound(string id, string id2 = "") {
		m_audioPlayer.PlaySequence(sounds[1], new AudioClip[]{
				soundsVfs.Get<AudioClip>(id),
		}, 0.1f);
	}

	/// <summary>
	/// Plays a clip on the third audio source with a random value between 0.9 and 1.1, so repeated
	/// card draws vary slightly.
	/// </summary>
	public void PlaySoundVariant(string id){
		m_audioPlayer.Play(
			soundsVfs.Get<AudioClip>(id),
			sounds[2],
			Random.Range (0.9f, 1.1f)
		);
	}
	
	/// <summary>
	/// A pick only records the id until a second one arrives; the two are then judged as a pair,
	/// and the word passed on is the second pick's.
	/// </summary>
	public void OnCardPicked(int internalId, string word){
		pickedIds.Add(internalId);

		if (pickedIds.Count == 2)
		{
			// Matching ids mean the plural and singular of the same pair, so both cards carrying
			// that id are marked completed.
			if (pickedIds[0] == pickedIds[1])
			{
				foreach (APW_Card apc in cardsInGame)
				{
					if (apc.id == pickedIds[0])
					{
						apc.SetCompleted();
					}
				}

				OnDropCorrect(word);
			}
			else
			{
				// On a mismatch, Hide(1f) is called on every card not yet completed, and already
				// matched cards stay as they are.
				foreach (APW_Card apc in cardsInGame)
				{
					if (!apc.completed)
					{
						apc.Hide(1f);
					}
				}

				OnDropWrong(word);
			}
			pickedIds = new List<int>();
		}
	}

	/// <summary>
	/// Rebuilds the display from the blanked phrase each time: every typed character fills the
	/// first remaining underscore, so typing "hou" for a six-letter plural leaves three blanks.
	/// </summary>
	public void OnInput()
	{
		UIViewsController.instance.HideHandHint();
		string comp = current.GetTextToComplete();
		string completed = comp;

		string input = uiInput.text;
		for (int i = 0; i < input.Length; i++)
		{
			char c = input[i];
			foreach (char a in comp)
			{
				if (a == '_')
				{
					completed = StringUtils.ReplaceFirst(completed, "_", c.ToString());
					break;
				}
			}
		}

		// The answer is judged only once no underscore remains, that is once the typed length
		// reaches the number of blanks.
		if (!completed.Contains("_"))
		{
			// The typed text must equal the lower-cased plural; on a match the keyboard and input
			// are shut off so the answer can't be changed during the success sequence.
			if (uiInput.text == current.GetPluralWord().ToLower())
			{
				if (keyboard != null)
					keyboard.active = false;
				uiInput.interactable = false;
				OnDropCorrect(current.plural);
			}
			else
			{
				// A wrong full answer clears the field and restores the fully blanked phrase.
				uiInput.text = "";
				completed = comp;
				OnDropWrong(current.plural);
			}
		}

		phraseTextToEdit.text = completed;
	}

	/// <summary>
	/// For this slug UNAME_AC is set to empty, so the SetOptionInCard calls in OnDropCorrect and
	/// OnDropWrong are skipped.
	/// </summary>
	private void SetACBySlug(){
		switch (slug)
		{
			case Challenge_LIN_VIS_Apply_Plural_Words_3.ActivitySlug.LIN_VIS_Apply_Plural_Words_3:
				UNAME_AC = "";
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// On the phrase level a single correct answer ends the round; on card levels, each matched
	/// pair counts toward optionsPerLevel.
	/// </summary>
	public void OnDropCorrect(string id){
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
		}

		float delaySound = 1f;

		// Success clip, the word's "p_" clip and a random congratulation play in sequence, and the
		// next StartGame waits for the sequence length plus one second.
		if (currentLevel == 2)
		{
			delaySound = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{
				GetAudioClip("Touch/card_success", "EN"),
				soundsVfs.Get<AudioClip>("p_" + current.singular),
				ChallengeController.instance.GetAudioClipRandomCongratulation()
			}, 0.1f);

			UIViewsController.instance.companionMsg.HideMessageNow();
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			StartCoroutine(StartGame(delaySound + 1f));
			return;
		}

		delaySound = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{
			GetAudioClip("Touch/card_success", "EN"),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
		}, 0.1f);

		// With three pairs needed, the third match locks the board and schedules StartGame, whose
		// win check then decides whether the level advances.
		optionCurrent++;
		if(optionCurrent == optionsPerLevel[currentLevel])
		{
			m_canvasGroupMain.interactable = false;
			UIViewsController.instance.companionMsg.HideMessageNow();
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			StartCoroutine(StartGame(delaySound + 1f));
		}
	}
	
	/// <summary>
	/// Wrong answers only play the error and try-again clips; no counter changes, so the player can
	/// retry the same round.
	/// </summary>
	public void OnDropWrong(string id){
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
		}

		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{
			GetAudioClip("Touch/card_wrong", "EN"),
			ChallengeController.instance.GetAudioClipTryAgain()
		}, 0.1f);

	}
}
