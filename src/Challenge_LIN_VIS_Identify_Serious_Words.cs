/*
 * Runs a three-level word challenge around a shop scene. Start sets up asset lookup paths, the
 * level list, a target count for each level and a shuffled word pool. It then scales the UI from
 * the canvas width and starts the StartGame coroutine. Levels 0 and 1 show six word cards, some
 * correct and some distractors, and a tap goes through OnSelectElement to OnDropCorrect or
 * OnDropWrong. Level 2 shows input fields for the words picked in level 1, which are checked by
 * ChunkWord_Inputfield and ValidateInputs. OnDropCorrect counts hits against the level target and,
 * when the target is met, calls StartGame again to move on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Identify_Serious_Words : Challenge {

	public enum ActivitySlug {
		LIN_VIS_Identify_Serious_Words
    }
	
	[Header("===== LIN_VIS_Identify_Serious_Words =====")]
	public int currentLevel = 0;
    /// <summary>
    /// Static handle that ChunkWord_Inputfield uses to report results back; Awake sets it to the
    /// latest instance.
    /// </summary>
    public static Challenge_LIN_VIS_Identify_Serious_Words instance;
	public ActivitySlug slug;
	
	AudioPlayer m_audioPlayer;
	
	private CanvasGroup m_canvasGroupMain;
	private ProceduralImageGroup m_proceduralImageGroup;
	
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;
	
	VFS vfs = new VFS ();
	VFS soundsVfs = new VFS ();
	
	float blockSize = 0;

	public CanvasGroup[] stages;
	public Image shopImage;
	public Image bgShopImage;
	
	/// <summary>
	/// Full shuffled pool, covering level 1 and level 2 entries; StartGame takes each level's cards
	/// from it in list order.
	/// </summary>
	List<ElementOption> elements = new List<ElementOption> ();
	List<ElementOption> elementsInGame = new List<ElementOption> ();
	/// <summary>
	/// Filled by OnDropCorrect during level 1 and used as the level 2 words.
	/// </summary>
	List<ElementOption> elementsSavedForTextInput = new List<ElementOption> ();
	List<ChunkWord_Inputfield> inputsInGame = new List<ChunkWord_Inputfield> ();
	
	[Header("===== 01 =====")]
	public GameObject obj3dContainer;
	public Camera cameraRender;
	public RawImage rawImageCharacter;
	public GameObject elementPrefab;
	
	GameObject obj3d;
	
	/// <summary>
	/// Correct answers needed per level, indexed by currentLevel: 3, 4, then 1. Level 2 needs only
	/// one because ValidateInputs reports all fields as a single hit.
	/// </summary>
	int[] targetElementsByLevel;
	
	[Header("===== 02 =====")]
	public GameObject prefabInputBlock;
	
	[Header("Elements to resize")]
	public ChallengeRect[] rects;
	public ChallengeGridLayoutGroup[] gridLayouts;
	public VerticalLayoutGroup[] verticalGridLayouts;
	public ChallengeText[] texts;
	
	int correctsCount;
	
	string[] instruction = {
		"companion_select_serious_words",
		"companion_select_4_serious_words",
		"companion_write_serious_words"
	};

	//*************** ATAJOS
	string UNAME_AC = "";
	//*************** FIN ATAJOS

	//*--------------------------------------
	// Challenge Methods
	//*--------------------------------------
	void Awake() {
		instance = this;

		m_audioPlayer = GetComponent<AudioPlayer>();
		if(m_audioPlayer==null) { m_audioPlayer = gameObject.AddComponent<AudioPlayer>(); }
		
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	void Start () {
		// Forces Spanish before any path is built, because every language folder below is taken
		// from DataController.lang.
		if(Application.platform == RuntimePlatform.WebGLPlayer) { DataController.lang = DataController.LANGUAGE.ES; }

		UIViewsController.instance.companionMsg.SetBetoBanner();
		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		
		vfs = new VFS();
		soundsVfs = new VFS();
		
		// Asset bundles resolve from language roots; without ABManager the same assets come from
		// local AssetBundle folders.
		if(ABManager.GetInstance() != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			
			// Sounds
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
		}else{
			// Objects
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Stickers/");
			
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/texture/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/"+DataController.lang.ToString().ToUpper()+"/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/prefabs/");
			
			// Sounds
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/"+DataController.lang.ToString().ToUpper()+"/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Serious_Words/Sounds/");
			
			soundsVfs.AddLocation("AssetBundle/Objects Names/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/"+DataController.lang.ToString().ToUpper()+"/");
		}
		
		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		
        switch(slug)
        {
            case ActivitySlug.LIN_VIS_Identify_Serious_Words:
				{
								
					challengeLevels = new NorriRex.Level[] {
						new NorriRex.Level(1,1),
						new NorriRex.Level(2,1),
						new NorriRex.Level(3,1)
					};
					
					targetElementsByLevel = new int[] {
						3, 4, 1
					};

					elements = new List<ElementOption> () {
						new ElementOption(1, "apples", false),
						new ElementOption(1, "sugar", false),
						new ElementOption(1, "strawberries", false),
						new ElementOption(1, "coffee", true),
						new ElementOption(1, "rice", true),
						new ElementOption(1, "oranges", false),
						new ElementOption(1, "cherries", false),
						new ElementOption(1, "pears", false),
						new ElementOption(1, "almonds", false),
						new ElementOption(1, "tuna", true),
						new ElementOption(1, "yogurt", true),
						new ElementOption(1, "blueberries", true),
						new ElementOption(1, "cauliflower", true),
						new ElementOption(1, "broccoli", true),
						new ElementOption(1, "bananas", true),
						
						new ElementOption(2, "bonbon", true),
						new ElementOption(2, "chestnuts", false),
						new ElementOption(2, "cherries", false),
						new ElementOption(2, "chocolate", false),
						new ElementOption(2, "peach", false),
						new ElementOption(2, "kiwi", false),
						new ElementOption(2, "tangerines", false),
						new ElementOption(2, "oranges", false),
						new ElementOption(2, "nectar", false),
						new ElementOption(2, "cake_2", true),
						new ElementOption(2, "parsley", true),
						new ElementOption(2, "pears", false),
						new ElementOption(2, "grapefruit", false),
						new ElementOption(2, "puree", true)
					};
										// Shuffling here changes which words each run uses, since
										// StartGame takes the first matching entries.
										MathUtils.Shuffle(elements);
										
					obj3d = Instantiate (vfs.Get<GameObject> ("cx_cal40_beto"), obj3dContainer.transform);
					UIViewsController.instance.DisplayRenderTexture(cameraRender, rawImageCharacter);
					GameObjectProps.Layers.SetLayerAllChildren (obj3d, 14);
				}
				break;            
		}
		 
		// Every size below derives from this quarter of widthCanvas; for example, a width of 1200
		// gives 300, and the character image becomes 660 square.
		blockSize = widthCanvas/4f; 

		rawImageCharacter.GetComponent<RectTransform>().sizeDelta = Vector2.one * blockSize * 2.2f;

		foreach(ChallengeRect rect in rects) {
			rect.Scale(blockSize, false);
		}
		
		foreach(ChallengeText text in texts) {
			text.Scale(blockSize, 8);
		}
		
		foreach(VerticalLayoutGroup layout in verticalGridLayouts) {
			layout.spacing = (blockSize/3);
		}
		
		foreach(ChallengeGridLayoutGroup layout in gridLayouts) {
			layout.Scale(blockSize);
		}

		m_proceduralImageGroup.Set(widthCanvas);
		// Kept hidden and non-interactive until StartGame reveals it after its delay.
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;

		shopImage.sprite = vfs.Get<Sprite>("shop_frame");
		bgShopImage.sprite = vfs.Get<Sprite>("shop_bg");
		
		foreach(CanvasGroup group in stages){
			group.alpha = 0;
		}
		
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels,0,false);
		StartCoroutine(StartGame(0.5f));
	}
	
	// -----------------
	
	void ClearGame() {
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;
		
		// Only active children are destroyed, so an inactive template is kept for cloning.
		foreach(Transform child in elementPrefab.transform.parent) {
			if(child.gameObject.activeInHierarchy) {
				Destroy(child.gameObject);
			}
		}
		
		foreach(CanvasGroup group in stages){
			group.alpha = 0;
		}
	}
	
	IEnumerator StartGame(float startDelay = 0.5f) {
		// The level object is read before currentLevel may be incremented below, so the win check
		// applies to the level just played.
		level = challengeLevels[currentLevel];
		
		yield return new WaitForSeconds(startDelay);
		
		ClearGame();
		if(level.CheckIfWin()) {
			UIViewsController.instance.companionMsg.HideMessageNow();
			
			currentLevel++;
			// Once past the last level, finishChallenge skips the setup block below, which also
			// keeps instruction and targetElementsByLevel from being indexed out of range.
			if(currentLevel >= challengeLevels.Length) {
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted); 
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}
		
		if(!ChallengeController.instance.finishChallenge) {
			float delay;
			
			// Levels 0 and 1 use tappable cards; level 2 uses typed answers.
			if(currentLevel < 2) {
				elementsInGame = new List<ElementOption> ();
				
				// Interactive items
				foreach (ElementOption e in elements) {
					if(e.level == (currentLevel+1) && !e.distractor) {
						elementsInGame.Add(e);
						// Stops at the level target; for example, level 0 has seven correct
						// level-1 items but takes only the first three in shuffled order.
						if(elementsInGame.Count == targetElementsByLevel[currentLevel]) { break; }
					}
				}
				
				// Distractor items
				foreach (ElementOption e in elements) {
					if(e.level == (currentLevel+1) && e.distractor) {
						elementsInGame.Add(e);
						// Caps the board at six cards, so distractors fill what is left: 3 at
						// level 0 and 2 at level 1.
						if(elementsInGame.Count == 6) { break; }
					}
				}
				
				// GAME GENERATOR HERE BEGINS
				MathUtils.Shuffle(elementsInGame);
				
				foreach (ElementOption e in elementsInGame) {
					string text = DataController.instance.GetTextNameCharacter(e.id);
					GameObject go = Instantiate(elementPrefab, elementPrefab.transform.parent);
					// The id is stored as the object name because OnSelectElement and
					// PlayAudioElement read it back from there.
					go.name = e.id;
					
					// Label width grows with word length; with blockSize 300, "apples" gives a 150
					// by 50 box.
					go.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize/12*text.Length, blockSize/6);
					go.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = text;
					go.GetComponent<Image>().sprite = e.GetSprite(vfs);
					
					go.SetActive(true);
				}
				
				stages[0].alpha = 1f;
			}else{
				// Normally this list already holds the four level-1 picks; the fixed list applies
				// only when nothing was saved.
				if(elementsSavedForTextInput.Count == 0){
					elementsSavedForTextInput = new List<ElementOption> () {
						new ElementOption(1, "chocolate", false),
						new ElementOption(1, "coffee", false),
						new ElementOption(1, "cake", false),
						new ElementOption(1, "broccoli", false)
					};
				}
				
				foreach (ElementOption e in elementsSavedForTextInput) {
					GameObject go = Instantiate(prefabInputBlock, prefabInputBlock.transform.parent);
					ChunkWord_Inputfield inputObj = go.GetComponent<ChunkWord_Inputfield>();
					inputObj.Set(e.id, e.GetSprite(vfs));
					
					go.SetActive(true);
					// Tracked so ValidateInputs can check every field.
					inputsInGame.Add(inputObj);
				}
				
				stages[1].alpha = 1f;
			}
			
			m_canvasGroupMain.alpha = 1f;
			ChallengeController.instance.ShowUICanvas();
			
			// One instruction per level; input stays disabled until the spoken message's duration
			// has passed.
			delay = UIViewsController.instance.companionMsg.ShowMessageByID(instruction[currentLevel], soundsVfs);
			yield return new WaitForSeconds(delay);
		
			m_canvasGroupMain.interactable = true;
		}
	}
	
	/// <summary>
	/// Checks the tapped card by name against the non-distractor cards on the board. A correct card
	/// is destroyed so it can't count twice, and anything else counts as wrong.
	/// </summary>
	public void OnSelectElement(Transform t) {
		bool correct = false;
		string id = t.name;
		ElementOption option = null;
		
		foreach(ElementOption e in elementsInGame) {
			if(e.id == id && !e.distractor) {
				option = e;
				correct = true;
				break;
			}
		}

		if(correct) { 
			OnDropCorrect (id, option);
			Destroy(t.gameObject);
		} else { 
			OnDropWrong (id);
		}
	}
	
	/// <summary>
	/// Depends on each field's checkmark, which ChunkWord_Inputfield.OnEndEdit sets. Only when
	/// every field has text and a checkmark is one correct answer reported, which meets the level 2
	/// target of 1.
	/// </summary>
	public void ValidateInputs()
	{
		bool allCorrect = true;
		bool allInput = true;
		
		foreach (var item in inputsInGame)
		{
			if (!item.uiCheckmark.activeInHierarchy) allCorrect = false;
			if (string.IsNullOrEmpty(item.uiInput.text)) allInput=false;
		}
		
		if (allInput)
		{
			if (allCorrect)
			{
				OnDropCorrect();
			}
		}
	}
	
	//*--------------------------------------
	// Sounds by Exercise
	//*--------------------------------------

	public void PlayAudioSuccess() {
		// Called by ChunkWord_Inputfield after a matching entry.
		m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_success", "EN")
		);
	}
	
	public void PlayAudioError() {
		m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_wrong", "EN")
		);
	}

	/// <summary>
	/// Plays the clip named after the card, which is the element id set in StartGame.
	/// </summary>
	public void PlayAudioElement(Transform t) {
		m_audioPlayer.PlaySequence(sounds[0],
			soundsVfs.Get<AudioClip>(t.name)
		);
	}
	
	//*--------------------------------------
	// Challenge Events
	//*--------------------------------------
	
	private void SetACBySlug()
	{
		switch(slug)
		{
			case ActivitySlug.LIN_VIS_Identify_Serious_Words:		UNAME_AC = "";							break;
		}
	}
		
	/// <summary>
	/// Handles both a correct card and the level 2 completion from ValidateInputs, which passes no
	/// id.
	/// </summary>
	public void OnDropCorrect(string id = "", ElementOption eo = null) {
		
		//*************** ATAJOS
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC) && !string.IsNullOrEmpty(id)) ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
		//*************** FIN ATAJOS
		
		m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_success", "EN"),
			soundsVfs.Get<AudioClip>(id),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
		);
		
		// Level 1 picks are saved as the words to type in level 2.
		if(currentLevel == 1){
			elementsSavedForTextInput.Add(eo);
		}
		
		correctsCount += 1;
		// For example, at level 0 the third correct pick resets the count, locks input, advances
		// the level bar and restarts StartGame after 3 seconds.
		if(correctsCount == targetElementsByLevel[currentLevel]){
			correctsCount = 0;
			
			m_canvasGroupMain.interactable = false;
			UIViewsController.instance.companionMsg.HideMessageNow();
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			StartCoroutine(StartGame(3f));
		}
	}
	
	public void OnDropWrong(string id = "") {
		
		//*************** ATAJOS
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC) && !string.IsNullOrEmpty(id)) ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
		//*************** FIN ATAJOS
		
		if(currentLevel < 2) {
			// Builds the spoken text from the word's localized name followed by the activity
			// phrase for a wrong choice.
			string msg = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(id)) + " " + DataController.instance.GetTextActivities("companion_word_is_not_serious");
			UIViewsController.instance.companionMsg.SetLinesByLeght(msg);
		
			float delay = m_audioPlayer.PlaySequence(sounds[0],
				GetAudioClip("Touch/card_wrong", "EN"),
				soundsVfs.Get<AudioClip>(id),
				soundsVfs.Get<AudioClip>("companion_word_is_not_serious")
			);
		
			// Given the length of the audio sequence plus 0.2 s.
			UIViewsController.instance.companionMsg.ShowMessage(delay + .2f);
		} else {
			m_audioPlayer.PlaySequence(sounds[0],
				GetAudioClip("Touch/card_wrong", "EN"),
				soundsVfs.Get<AudioClip>(id),
				ChallengeController.instance.GetAudioClipTryAgain()
			);
		}
	}
	
	/// <summary>
	/// Level is 1-based while currentLevel is 0-based, so StartGame matches e.level against
	/// currentLevel+1. A distractor is the wrong choice on its level.
	/// </summary>
	public class ElementOption {
		public int level;
		public string id;
		public bool distractor;
		
		public ElementOption(int level, string id, bool distractor = false) {
			this.level = level;
			this.id = id;
			this.distractor = distractor;
		}
		
		public Sprite GetSprite(VFS vfs) {
			string id2 = id;
			// The "cake_2" entry reuses the "cake" art.
			if(id == "cake_2"){
				id2 = "cake";
			}
		
			// The shop sprite is tried first, then the first sticker variant.
			Sprite sprite = vfs.Get<Sprite>("shop_"+id2);
			if(sprite == null) {
				sprite = vfs.Get<Sprite>("sticker_"+id2+"_1");
			}
			
			return sprite;
		}
	}
}
