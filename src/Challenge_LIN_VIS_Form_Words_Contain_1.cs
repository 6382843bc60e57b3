/*
 * Runs a syllable-ordering word game: each round shows a picture card, a row of empty syllable
 * slots in word order, and a row of shuffled syllable tiles to drag into them. Start picks the
 * asset search paths, the three levels and the word list for the chosen slug, then starts the
 * StartGame coroutine. StartGame clears the board, checks whether the current level is won, and
 * builds the next round. The slot components report each drop back through the static instance to
 * OnCorrect or OnWrong. OnCorrect counts filled slots in syllableCount and, once every syllable is
 * placed, plays the word, shows a 3D object and schedules the next StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Form_Words_Contain_1 : Challenge
{
	/// <summary>
	/// Set in Awake; the slot components call OnCorrect and OnWrong through it, so the last
	/// instance to wake receives every drop.
	/// </summary>
	public static Challenge_LIN_VIS_Form_Words_Contain_1 instance;

	[Header("====GAME===")]
	public GameObject cardPrefab;
	public Transform cardContainer;
	public GameObject topContainer;
	public GameObject bottomContainer;
	public Transform obj3dContainer;
	public GameObject prefabDrag;
	public GameObject prefabDrop;

	public Image cardImage;
	public UIParticleSystemFX m_fx;

	/// <summary>
	/// Picks the level table and word list in Start; its member names are matched there and in
	/// SetACBySlug as strings, so renaming a member leaves words and challengeLevels unset.
	/// </summary>
	public challenges slug;
	private string activitySlug;
	private string UNAME_AC = "";

	/// <summary>
	/// Pool for all three levels; each SylWord's first argument is its 1-based level, and picked
	/// marks words already used, so the scan in StartGame skips them for the rest of the run.
	/// </summary>
	private SylWord[] words;
	private SylWord current;
	/// <summary>
	/// Slots filled correctly in the current round; ClearGame resets it, and OnCorrect finishes the
	/// word when it reaches current.syllables.Count.
	/// </summary>
	private int syllableCount;
	private float blockSize;
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;
	int phase = 0;
	SyllableController m_syllableController;
	ProceduralImageGroup m_proceduralImageGroup;
	GridLayoutGroup m_glgOptions, m_glgDrag, m_glgCard;
	/// <summary>
	/// 0 until the drag hand hint has been shown once; after that StartGame skips both hint targets
	/// and the hint itself.
	/// </summary>
	int hint = 0;

	VFS vfs, soundsVfs;
	GameObject obj3d;

	public class FormWordsContain
	{
		public string value;
		public bool picked;

		public FormWordsContain(string v)
		{
			value = v;
			picked = false;
		}
	}

	public enum challenges
	{
		LIN_VIS_Form_Words_Contain_1,
		LIN_VIS_Form_Words_Contain_2,
		LIN_VIS_Form_Words_Contain_3,
		LIN_VIS_Form_Words_Contain_4,
		LIN_VIS_Form_Words_Contain_5,
	}

	/// <summary>
	/// Caches the layout groups that StartGame resizes each round; it runs before Start, so
	/// instance is set before any tile exists.
	/// </summary>
	void Awake()
	{
		instance = this;
		m_syllableController = GetComponent<SyllableController>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
		m_glgOptions = topContainer.GetComponent<GridLayoutGroup>();
		m_glgDrag = bottomContainer.GetComponent<GridLayoutGroup>();
		m_glgCard = cardContainer.GetComponent<GridLayoutGroup>();
	}

	void Start()
	{
		activitySlug = slug.ToString();
		complexity = TypeComplexity.Moderate;

		// vfs resolves images and 3D objects, and soundsVfs resolves audio; with an asset-bundle
		// manager present both search language folders, otherwise they search local AssetBundle
		// paths, with the language code upper-cased in either case.
		vfs = new VFS();
		soundsVfs = new VFS();
		if(ABManager.GetInstance() != null){
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			vfs.AddLocation("/");
			
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/Sounds/Instructions/");
		}else{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Foods/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_Words_Contain_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_Words_Contain_1/"+DataController.lang.ToString().ToUpper()+"/");
			
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Form_Words_Contain_1/"+DataController.lang.ToString().ToUpper()+"/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Objects/");
		}

		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Each case sets three levels and a word list whose levels 1 to 3 match the level index
		// plus one used in StartGame.
		switch (activitySlug)
		{
		case "LIN_VIS_Form_Words_Contain_1":
			challengeLevels = new NorriRex.Level[3]
			{
		        new NorriRex.Level(1, 2),
		        new NorriRex.Level(2, 2),
		        new NorriRex.Level(3, 2)};

			words = new SylWord[]{
			new SylWord(1,"thread", true),
			new SylWord(1,"ice_cream", true),
			new SylWord(1,"leaf", true),
			new SylWord(1,"smoke", true),

			new SylWord(2,"hammock", true),
			new SylWord(2,"rocket", true),
			new SylWord(2,"bone", true),
			new SylWord(2,"ant", true),

			new SylWord(3,"home", true),
			new SylWord(3,"egg_s", true),
			new SylWord(3,"footprints", true),
			new SylWord(3,"ice", true),
			new SylWord(3,"flour", true)};
			break;
		case "LIN_VIS_Form_Words_Contain_2":
			challengeLevels = new NorriRex.Level[3]
			{
		        new NorriRex.Level(1, 3),
		        new NorriRex.Level(2, 3),
		        new NorriRex.Level(3, 4)};

			words = new SylWord[]{
			new SylWord(1,"coat", true),
			new SylWord(1,"ball", true),
			new SylWord(1,"robot", true),

			new SylWord(2,"drum", true),
			new SylWord(2,"bee", true),
			new SylWord(2,"bamboo", true),

			new SylWord(3,"dragonfly", true),
			new SylWord(3,"tray", true),
			new SylWord(3,"shark", true),
			new SylWord(3,"whistle", true)};
			break;
		case "LIN_VIS_Form_Words_Contain_3":
			challengeLevels = new NorriRex.Level[3]
			{
		        new NorriRex.Level(1, 3),
		        new NorriRex.Level(2, 4),
		        new NorriRex.Level(3, 5)};


			words = new SylWord[]{
			new SylWord(1,"feather_s", true),
			new SylWord(1,"beach", true),
			new SylWord(1,"silver", true),
			new SylWord(1,"plate", true),
			new SylWord(1,"plane", true),
			new SylWord(1,"iron", true),
			
			new SylWord(2,"planet", true),
			new SylWord(2,"plantation", true),
			new SylWord(2,"hotdog_cl", true),
			new SylWord(2,"explosion", true),
			new SylWord(2,"duster", true),
			new SylWord(2,"banana", true),
			new SylWord(2,"plastic", true),
			new SylWord(2,"clap", true),

			new SylWord(3,"airplane_2", true),
			new SylWord(3,"clay", true),
			new SylWord(3,"birthday", true),
			new SylWord(3,"canteen", true),
			new SylWord(3,"explorer", true)};
			break;
		case "LIN_VIS_Form_Words_Contain_4":
			challengeLevels = new NorriRex.Level[3]
			{
		        new NorriRex.Level(1, 2),
		        new NorriRex.Level(2, 2),
		        new NorriRex.Level(3, 2)};

			words = new SylWord[]{
			new SylWord(1,"taxi", true),
			new SylWord(1,"explosion", true),
			new SylWord(1,"sixth", true),
			new SylWord(1,"text", true),
			new SylWord(1,"toxic", true),

			new SylWord(2,"boxer", true),
			new SylWord(2,"extinguisher", true),
			new SylWord(2,"xylophone", true),
			new SylWord(2,"saxophone", true),
			
			new SylWord(3,"hexagon", true),
			new SylWord(3,"squeezer", true),
			new SylWord(3,"alien", true),
			new SylWord(3,"experiment", true)};
			break;
		case "LIN_VIS_Form_Words_Contain_5":
			challengeLevels = new NorriRex.Level[3]
			{
		        new NorriRex.Level(1, 3),
		        new NorriRex.Level(2, 4),
		        new NorriRex.Level(3, 5)};


			words = new SylWord[]{
			new SylWord(1,"pineapple", true),
			new SylWord(1,"nest", true),
			new SylWord(1,"leaf", true),
			new SylWord(1,"cat", true),
			new SylWord(1,"pear", true),
			new SylWord(1,"bed", true),
			new SylWord(1,"house", true),
			new SylWord(1,"moon", true),
			new SylWord(1,"soup", true),
			
			new SylWord(2,"blackboard", true),
			new SylWord(2,"sailboat", true),
			new SylWord(2,"lettuce", true),
			new SylWord(2,"grater", true),
			new SylWord(2,"tree", true),
			new SylWord(2,"bamboo", true),
			new SylWord(2,"tomato", true),
			new SylWord(2,"chain", true),
			new SylWord(2,"backpack", true),
			new SylWord(2,"heart", true),
			new SylWord(2,"orange", true),
			new SylWord(2,"star", true),
			
			new SylWord(3,"umbrella", true),
			new SylWord(3,"orange", true),
			new SylWord(3,"school", true),
			new SylWord(3,"microscope", true),
			new SylWord(3,"butterfly", true),
			new SylWord(3,"turtle", true),
			new SylWord(3,"curtain", true),
			new SylWord(3,"baggage", true),
			new SylWord(3,"stair", true),
			new SylWord(3,"banana", true),
			new SylWord(3,"bus_cl", true),
			new SylWord(3,"organ", true),
			new SylWord(3,"tambourine_cl", true),
			new SylWord(3,"bat", true),
			new SylWord(3,"elephant", true)};
			break;
		}
		// StartGame takes the first unpicked word of a level in array order, so the order set here
		// decides which words of each level appear.
		MathUtils.Shuffle(words);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Resets round state and empties the board; children named Base in both syllable rows are
	/// kept, while every child of obj3dContainer is destroyed, including the 3D object OnCorrect
	/// created.
	/// </summary>
	void ClearGame()
	{
		current = null;
		syllableCount = 0;

		foreach (Transform tr in topContainer.transform)
		{
			if(tr.name != "Base") Destroy(tr.gameObject);
		}
		foreach (Transform tr in bottomContainer.transform)
		{
			if(tr.name != "Base") Destroy(tr.gameObject);
		}
		foreach (Transform tr in obj3dContainer)
		{
			Destroy(tr.gameObject);
		}

		cardImage.gameObject.SetActive(true);
		m_fx.gameObject.SetActive(false);
	}

	/// <summary>
	/// 0-based index into challengeLevels; words are matched against level currentLevel+1.
	/// </summary>
	int currentLevel = 0;
	/// <summary>
	/// Round loop: called once from Start and again from OnCorrect after each finished word, with a
	/// delay that lets the 3D animation play before ClearGame removes it.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
	{
		// level is read before the win check, so CheckIfWin tests the level just played, and
		// currentLevel moves on only when that level is won.
		level = challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);
		ClearGame();

		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			// After the third level, finishChallenge stops the new round below from being built,
			// though the level-completed display still runs.
			if (currentLevel >= challengeLevels.Length) {
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if(!ChallengeController.instance.finishChallenge){
			ChallengeController.instance.ShowUICanvas();
			Debug.Log(currentLevel);

			// Scans in shuffled order for the first unused word of level currentLevel+1; current
			// is only set when one remains, and i keeps its 0 default otherwise.
			int i = 0;
			// find and set words by level
			for (int j = 0; j < words.Length; j++)
			{
				if(words[j].level == currentLevel+1 && !words[j].picked) {
					i = j;
					current = words[j];
					break;
				}
			}
			words[i].picked = true;
			// A name of two words leaves its space or hyphen at the end of a piece ("ice -cream"): no tile shows it.
			current.syllables = current.syllables.ConvertAll(s => s.Trim(' ', '-'));

			// Shrinks tiles as syllables grow: up to 2 gives 0.6, 3 gives 0.5, 4 gives 0.4 and
			// more gives 0.3. For example, with widthCanvas 900 and a 3-syllable word, blockSize
			// is 300 * 0.5 = 150, option and drag cells are 210 by 210, and the card cell is 300
			// by 300.
			float relationSize = 0.6f;
			if (current.syllables.Count == 3) {
				relationSize = 0.5f;
			} else if (current.syllables.Count == 4) {
				relationSize = 0.4f;
			} else if (current.syllables.Count > 4) {
				relationSize = 0.3f;
			}
			blockSize = ((widthCanvas / 3) * relationSize);

			// With blockSize 150 this passes 6.25 and 30.
			m_proceduralImageGroup.Set(blockSize / 24, blockSize / 5);
			m_glgOptions.cellSize = new Vector2(blockSize * 1.4f, blockSize * 1.4f);
			m_glgDrag.cellSize = m_glgOptions.cellSize;
			m_glgCard.cellSize = new Vector2((widthCanvas / 3), (widthCanvas / 3));

			// card image set
			Sprite cardSprite = vfs.Get<Sprite>(current.id+"_1", true);
			if (current.id == "smoke" || current.id == "explosion") {
				cardSprite = vfs.Get<Sprite>("volcano_1", true);
			}
			if (current.id == "feather_s") {
				cardSprite = vfs.Get<Sprite>("wing_1", true);
			}
			if (current.id == "beach") {
				cardSprite = vfs.Get<Sprite>("sea_1", true);
			}
			if (current.id == "sailboat") {
				cardSprite = vfs.Get<Sprite>("boat_1", true);
			}
			if (current.id == "tambourine_cl") {
				cardSprite = vfs.Get<Sprite>("tambourine_1", true);
			}
			if (current.id == "bus_cl") {
				cardSprite = vfs.Get<Sprite>("bus_1", true);
			}
			if (current.id == "airplane_2") {
				cardSprite = vfs.Get<Sprite>("airplane_1", true);
			}
			cardImage.sprite = cardSprite;

			// set options syllables
			Transform handHintStart = null;
			Transform handHintEnd = null;
			// One slot per syllable in word order; on the first round the first slot becomes the
			// hint's end point.
			foreach (string syl in current.syllables)
			{
				GameObject go1 = Instantiate(prefabDrop, topContainer.transform) as GameObject;
				UIOptionSyllableFormWords s1 = go1.GetComponent<UIOptionSyllableFormWords>();
				s1.Set(syl, m_glgOptions.cellSize);
				go1.SetActive(true);
				if(handHintEnd == null && hint == 0) handHintEnd = s1.transform;
			}

			// set drag syllables
			bool first = false;
			// Tiles come in shuffled order; OnCorrect only counts matches, so the slots can be
			// filled in any order.
			string[] randomSyllablesWithFirst = current.GetSyllablesShuffled();
			foreach (string syl in randomSyllablesWithFirst)
			{
				GameObject go2 = Instantiate(prefabDrag, bottomContainer.transform);
				// Only a child named DRAG gets the syllable and clip, and the tile is made active
				// only when such a child exists.
				foreach (Transform trChild in go2.transform)
				{
					if (trChild.name == "DRAG") {
						UIDragSyllableFormWords PD = trChild.GetComponent<UIDragSyllableFormWords>();

						// the first syllable starting with "r" uses its own audio, prefixed with "r"
						string AUDIO_NAME = syl;
						// The first flag limits the r-prefixed clip to one tile: a first syllable
						// ro loads the clip rro, while a second ro tile in the same word keeps ro.
						if (current.GetFirstSyllable().ToLower() == syl.ToLower() && current.GetFirstSyllable().ToLower().StartsWith("r") && !first) {
							AUDIO_NAME = "r"+AUDIO_NAME;
							first = true;
						}

						PD.Set(syl, soundsVfs.Get<AudioClip>(AUDIO_NAME, true), m_glgOptions.cellSize);
						go2.SetActive(true);
					}
				}
				// The hint starts at the tile whose text equals the first syllable exactly
				// (case-sensitive, unlike the audio check above); tiles before it leave it null,
				// and once set it is not replaced.
				if(handHintStart == null && hint == 0) handHintStart = (syl == current.GetFirstSyllable())?go2.transform:null;
			}

			ShowInstruction(true);

			// hint only at the begin
			if (hint == 0) {
				// The hand appears 1 second after the instruction starts, moving from the
				// first-syllable tile to the first slot; setting hint to 1 blocks it in later
				// rounds.
				yield return new WaitForSeconds(1f);
				UIViewsController.instance.ShowHandHint(handHintStart, handHintEnd, 2f, 25f, true, UIViewsController.HHMode.DRAG);
				hint = 1;
			}
		}
	}

	void ShowInstruction(bool withAudio = false, float delay = 0f)
	{
		StartCoroutine(ShowInstructionCR(withAudio, delay));
	}

	/// <summary>
	/// Builds the prompt text plus the current word's lower-cased name in bold. With audio it plays
	/// the instruction clip followed by the word clip; otherwise it shows the text only, as OnWrong
	/// does after its try-again message.
	/// </summary>
	IEnumerator ShowInstructionCR(bool withAudio, float delay)
	{
		yield return new WaitForSeconds(delay);
		string guide_text_companion_error = DataController.instance.GetTextActivities("companion_sort_syllables_and_form_words");
		string name = DataController.instance.GetTextNameCharacter(current.id).ToLower();
		string lineMessages = guide_text_companion_error + " <b>"
		                                                 + name + "</b>.";

		if (withAudio) {
			UIViewsController.instance.companionMsg.ShowMessageWithAudio(lineMessages,
				new AudioClip[]{ soundsVfs.Get<AudioClip>("companion_sort_syllables_and_form_words", true), soundsVfs.Get<AudioClip>(current.id, true) });
		}else {
			UIViewsController.instance.companionMsg.SetLinesByLeght(lineMessages);
			UIViewsController.instance.companionMsg.ShowMessage(0f);
		}
	}

	/// <summary>
	/// Maps the slug to the code passed to SetOptionInCard; an unmatched slug gives an empty
	/// string, which makes OnCorrect and OnWrong skip that call.
	/// </summary>
	void SetACBySlug()
	{
		switch (activitySlug)
		{
		case "LIN_VIS_Form_Words_Contain_1":
			UNAME_AC = "UAC_FOWC1"; break;
		case "LIN_VIS_Form_Words_Contain_2":
			UNAME_AC = "UAC_FOWC2"; break;
		case "LIN_VIS_Form_Words_Contain_3":
			UNAME_AC = "UAC_FOWC3"; break;
		case "LIN_VIS_Form_Words_Contain_4":
			UNAME_AC = "UAC_FOWC4"; break;
		case "LIN_VIS_Form_Words_Contain_5":
			UNAME_AC = "UAC_FOWC5"; break;
		default:
			UNAME_AC = ""; break;
		}
	}

	/// <summary>
	/// Called by a slot for each matching drop, so it runs once per syllable; every call records
	/// the word as correct and hides the hand hint.
	/// </summary>
	public void OnCorrect(string n)
	{
		Debug.Log("<challenge> OnCorrect() "+current.id);
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(current.id,true, UNAME_AC);

		UIViewsController.instance.HideHandHint();

		syllableCount++;

		// Name of the 3D object shown when the word is done, defaulting to idNormalized; smoke and
		// explosion both show volcano.
		string img_name = current.idNormalized;
		if (current.id == "smoke") {
			img_name = "volcano";
		}
		if (current.id == "feather_s") {
			img_name = "wing";
		}
		if (current.id == "beach") {
			img_name = "sea";
		}
		if (current.id == "explosion") {
			img_name = "volcano";
		}
		if (current.id == "flour") {
			img_name = "flour_2";
		}
		if (current.id == "airplane_2") {
			img_name = "airplane";
		}

		// Example: a 3-syllable word plays success and praise on the first two drops. On the third
		// it plays success, the word clip and praise, fills the level bar, swaps the card for the
		// effect and the 3D object, and starts the next round after the animation delay plus 2
		// seconds.
		if (syllableCount == current.syllables.Count) {
			AudioClip word_audio = soundsVfs.Get<AudioClip>(current.idNormalized, true);
			m_syllableController.PlayAudioSecuence(new AudioClip[]{ GetAudioClip("Touch/card_success", "EN"), word_audio, ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0f);
			ChallengeController.instance.leverBar.IncreaseLevelBar();

			cardImage.gameObject.SetActive(false);
			m_fx.gameObject.SetActive(true);
			m_fx.Play();

			GameObject go3d = CreateExperience(img_name, vfs, obj3dContainer, true);
			float delay = AnimateExperience(go3d, 0, true);

			StartCoroutine(StartGame(delay + 2f));
		} else {
			m_syllableController.PlayAudioSecuence(new AudioClip[]{ GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation() }, 0f);
		}
	}

	/// <summary>
	/// A tile dropped on the wrong slot stays active, unlike in OnCorrect; the try-again message
	/// waits for the sound delay, and the instruction text returns 1 second after that.
	/// </summary>
	public void OnWrong(string n)
	{
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(current.id,false, UNAME_AC);

		float delay = m_syllableController.PlayAudioSecuence(new AudioClip[]{ GetAudioClip("Touch/card_wrong", "EN") , ChallengeController.instance.GetAudioClipTryAgain()}, 0f);
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextUI("companion_oh_try_again"));
		UIViewsController.instance.companionMsg.ShowMessage(delay);
		ShowInstruction(false, delay+1f);
	}
}
