/*
 * Runs a drag-and-drop game in which word labels are dragged onto picture cards, and only the
 * diminutive word dropped on its own picture counts as a match. Start sets up asset lookups, the
 * level table and a shuffled list of word pairs, sizes the grids from the canvas width, and then
 * starts the StartGame coroutine. Each round, StartGame lays out one pair as two draggable
 * IDW_Word labels and two IDW_Card pictures. An IDW_Word tracks the card it overlaps through 2D
 * triggers and, on drop, reports to OnDropCorrect or OnDropWrong through the static instance. A
 * correct drop moves to the next pair and runs StartGame again, which also checks whether the
 * level is won.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using NorriRex;

public class Challenge_LIN_VIS_Identify_Diminutive_Words_1 : Challenge {
	public static string 	activitySlug = "LIN_VIS_Identify_Diminutive_Words_1";
	
	/// <summary>
	/// A word and its display text. The text is looked up from DataController by id when the object
	/// is built, so it uses the language active at that moment. isCorrect marks the id that must be
	/// dropped on its own card.
	/// </summary>
	[System.Serializable]
	public class WordDiminutive{
		
		public string id;
		public string word;
		public bool picked;
		public bool isCorrect;
		
		public WordDiminutive(string _id, bool _isCorrect = false){
			this.id = _id;
			this.word = DataController.instance.GetTextNameCharacter(id);
			this.picked = false;
			this.isCorrect = _isCorrect;
		}
	}
	
	[Header("Challenge_LIN_VIS_Identify_Diminutive_Words_1")]
	public int currentLevel;
	public static	 Challenge_LIN_VIS_Identify_Diminutive_Words_1	instance;
	public GameObject prefabWord;
	public GameObject prefabCard;
	public Transform containerOptions;
	public Transform containerCards;

	private GridLayoutGroup glgContainerOptions;
	private GridLayoutGroup glgContainerCards;

	AudioPlayer m_audioPlayer;
	ProceduralImageGroup m_pig;

	Level[] challengeLevels;
	Level level;
	
	/// <summary>
	/// Each inner list is one round: a plain id and its "_tiny" id. The outer list is shuffled once
	/// in Start, and currentIndex walks through it one pair per correct drop.
	/// </summary>
	List<List<WordDiminutive>> words = new List<List<WordDiminutive>>();
	List<WordDiminutive> currentWords = new List<WordDiminutive>();
	
	List<int[]> wordsPerLevel = new  List<int[]>();
	int currentIndex = 0;

	VFS vfs;
	VFS soundsVfs;

	float blockSize;
	
	/// <summary>
	/// Stays true until the first correct drop. While it is true, the drag hint from handFrom to
	/// handTo is shown at the end of each round setup.
	/// </summary>
	bool handHint = true;
	Transform handFrom;
	Transform handTo;

	string UNAME_AC = "";
	
	void Awake () {
		instance = this; 
		glgContainerOptions = containerOptions.GetComponent<GridLayoutGroup>();
		glgContainerCards = containerCards.GetComponent<GridLayoutGroup>();
		
		m_pig = GetComponent<ProceduralImageGroup>();
		m_audioPlayer = GetComponent<AudioPlayer>();
	}

	void Start () {
		complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		// Uses asset-bundle locations when an ABManager instance exists, and project folders
		// otherwise. Sounds get their own lookup so clips and sprites resolve separately.
		if(ABManager.GetInstance() != null){
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		}else{
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/");
			vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/prefabs/");
			vfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/materials/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + "LIN_VIS_Identify_Diminutive_Words_1" + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}
		
		GetSizesCanvas(gameObject);
		
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		switch(activitySlug)
		{
			case "LIN_VIS_Identify_Diminutive_Words_1":
				challengeLevels = new Level[]{
						new Level(1, 2),
						new Level(2, 3), 
						new Level(3, 4)
				};
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("candle", false),
					new WordDiminutive("candle_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("ball_pelota", false),
					new WordDiminutive("ball_pelota_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("star", false),
					new WordDiminutive("star_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("cradle", false),
					new WordDiminutive("cradle_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("rose", false),
					new WordDiminutive("rose_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("balloon", false),
					new WordDiminutive("balloon_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("airplane", false),
					new WordDiminutive("airplane_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("tomato", false),
					new WordDiminutive("tomato_tiny", true)
				});
				
				words.Add(new List<WordDiminutive>{
					new WordDiminutive("flower", false),
					new WordDiminutive("flower_tiny", true)
				});
				
			break;
		}
		
		MathUtils.Shuffle<List<WordDiminutive>>(words);

		// Every size derives from this value. For a canvas 1200 wide: blockSize is 300, cards are
		// 450 by 450 with about 33 spacing, option cells are 300 by 120 with spacing 30, and the
		// word font is 60.
		blockSize = this.widthCanvas/4;

		glgContainerCards.cellSize = Vector2.one * blockSize * 1.5f;
		glgContainerCards.spacing = Vector2.one  * blockSize/9;

		glgContainerOptions.cellSize = new Vector2(blockSize, blockSize/2.5f);
		glgContainerOptions.spacing = Vector2.one * blockSize/10;

		m_pig.Set(blockSize / 30, blockSize / 10);

		// Set on the prefab before any card is cloned, so every card starts with this material
		// until Saturate clears it.
		prefabCard.GetComponent<Image>().material = vfs.Get<Material>("sprgray");
		
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

		StartCoroutine(StartGame(0.5f));
	}

	/// <summary>
	/// Only children that are active in the hierarchy are destroyed, so any inactive child of the
	/// containers is kept. Destroy takes effect at the end of the frame.
	/// </summary>
	void ClearGame(){
		foreach(Transform t in containerOptions){
			if(t.gameObject.activeInHierarchy)Destroy(t.gameObject);
		}
		foreach(Transform t in containerCards){
			if(t.gameObject.activeInHierarchy)Destroy(t.gameObject);
		}
	}
	
	/// <summary>
	/// level is read before the delay, so a level that is won is detected on the call after the
	/// winning drop. The increased currentLevel is then read on the next call.
	/// </summary>
	System.Collections.IEnumerator StartGame(float startDelay = 0.5f){
		
		level = challengeLevels[currentLevel];
		
		yield return new WaitForSeconds(startDelay);
		
		ClearGame();
		
		if(level.CheckIfWin()){
			
			UIViewsController.instance.companionMsg.HideMessageNow();
			
			currentLevel ++;
			
			// Past the last level, finishChallenge is set. The completed screen still plays, but
			// the round setup below is skipped.
			if(currentLevel >= challengeLevels.Length){
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			
				ChallengeController.instance.HideUICanvas();
				
				SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
				
				yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}
		
		if(!ChallengeController.instance.finishChallenge){
			ChallengeController.instance.ShowUICanvas();
			
			UIViewsController.instance.companionMsg.ShowMessageByID ("companion_drag_word_to_object", soundsVfs);
			
			currentWords = words[currentIndex];
			
			// Shuffles the order inside the pair. The random sibling move below can also put a
			// label first: Range(0, 100) gives 0 to 99, and the move happens for 51 to 99, about
			// half the time.
			MathUtils.Shuffle<WordDiminutive>(currentWords);
			
			glgContainerOptions.enabled = true;

			List<IDW_Card> cardsInGame = new List<IDW_Card>();
			List<IDW_Word> optionsInGame = new List<IDW_Word>();
			
			for (var i = 0; i < currentWords.Count; i++) {
				
				GameObject pWord = Instantiate (prefabWord, containerOptions);
				
				if(UnityEngine.Random.Range(0, 100) > 50){
					pWord.transform.SetAsFirstSibling();
				}
				
				IDW_Word iOption = null;
				
				// The IDW_Word lives on a direct child named "Drag". A prefab without it still
				// gets a card but no draggable label.
				foreach(Transform t in pWord.transform){
					if(t.name == "Drag"){
						iOption = t.GetComponent<IDW_Word>();
					}
				}
				
				if(iOption != null){
					pWord.transform.name = currentWords[i].id;

					iOption.Set(currentWords[i], blockSize);
					
					pWord.gameObject.SetActive(true);
					
					optionsInGame.Add(iOption);
				}
				
				GameObject pCard = Instantiate (prefabCard, containerCards);
				
				IDW_Card iCard = pCard.GetComponent<IDW_Card>();
				pCard.transform.name = currentWords[i].id;
				
				Sprite spCard = null;
				string spName = "";
				
				// Card sprites are named as the id plus "_1", for example "candle_tiny_1".
				spName = currentWords[i].id + "_1";
				
				spCard = vfs.Get<Sprite>(spName);

				// Only the first "_tiny" word seen while handFrom is unset becomes the hint
				// target, so the targets are chosen once, in the first round.
				if (currentWords [i].id.Contains ("_tiny") && handHint && handFrom == null) {
					handFrom = pWord.transform;
					handTo = iCard.transform;
				}

				iCard.Set(currentWords[i], spCard);
				
				pCard.gameObject.SetActive(true);
				
				cardsInGame.Add(iCard);
			}

			// Waits so the grid can give the new children their cell sizes before the grid is
			// turned off and the colliders are sized from those sizes.
			yield return new WaitForSeconds(0.1f);

			glgContainerOptions.enabled = false;
			
			foreach(IDW_Card ic in cardsInGame){
				ic.UpdateColliderSize();
			}
			
			foreach(IDW_Word io in optionsInGame){
				io.UpdateColliderSize();
			}

			if(handHint) UIViewsController.instance.ShowHandHint(handFrom, handTo, 2, 25, true, UIViewsController.HHMode.DRAG);
		}
	}
	
	void SetACBySlug(){
		
		switch(activitySlug)
		{
			case "LIN_VIS_Identify_Diminutive_Words_1":
				UNAME_AC = "UAC_IDW1";
			break;
		}
	}
	
	/// <summary>
	/// _u is a word id. The clip with that name is played on the first inherited audio source.
	/// </summary>
	public void PlayWordAudio(string _u){
		
		AudioClip s = soundsVfs.Get<AudioClip>(_u);
		sounds[0].PlayOneShot(s);
	}
	
	/// <summary>
	/// Sends telemetry only when SetACBySlug finds a code for the slug. Then it plays success
	/// audio, moves to the next pair, and rebuilds the round after 3 seconds.
	/// </summary>
	public void OnDropCorrect(WordDiminutive word, IDW_Card card){
		
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		
		Debug.Log("<challenge> - OnDropCorrect() " + word.id + " " + card.wordDiminutive.id);
		
		// Enviar telemetria 
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))ChallengeController.instance.SetOptionInCard(word.id, true, UNAME_AC);
		
		if(handHint){
			handHint = false;
			UIViewsController.instance.HideHandHint(null);
		}

		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{
			GetAudioClip("Touch/card_success"),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
		});

		currentIndex ++;

		StartCoroutine(StartGame(3));
	}
	
	public void OnDropWrong(WordDiminutive word, IDW_Card card){
		Debug.Log("<challenge> - OnDropCorrect() " + word.id + " " + card.wordDiminutive.id);
		
		// Enviar telemetria 
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))ChallengeController.instance.SetOptionInCard(word.id, false, UNAME_AC);
		
		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{
			GetAudioClip("Touch/card_wrong"),
			ChallengeController.instance.GetAudioClipTryAgain()
		});
		
		// Leaves the options grid disabled, as StartGame does after layout, so it does not
		// position the dragged labels.
		glgContainerOptions.enabled = true;
		glgContainerOptions.enabled = false;
	}
}

public class IDW_Card : MonoBehaviour{
	
	public Challenge_LIN_VIS_Identify_Diminutive_Words_1.WordDiminutive wordDiminutive;
	
	Image image;
	
	public void Set(Challenge_LIN_VIS_Identify_Diminutive_Words_1.WordDiminutive wd, Sprite spr){
		
		image = GetComponent<Image>();
		
		wordDiminutive = wd;
		image.sprite = spr;
	}
	
	public void UpdateColliderSize(){
		// Half of the card's laid-out size. A 450 by 450 card gets a 225 by 225 trigger area.
		GetComponent<BoxCollider2D>().size = GetComponent<RectTransform>().sizeDelta/2;
	}

	public void Saturate() {
		// Removing the material drawn since Start marks this card as matched.
		image.material = null;
	}
}

public class IDW_Word : MonoBehaviour{
	
	public Challenge_LIN_VIS_Identify_Diminutive_Words_1.WordDiminutive wordDiminutive;
	
	public Text[] texts;
	
	IDW_Card cardSelected;
	
	public void Set(Challenge_LIN_VIS_Identify_Diminutive_Words_1.WordDiminutive wd, float blockSize){
		wordDiminutive = wd;
		foreach(Text t in texts){
			t.text = wd.word;
			t.fontSize = Mathf.RoundToInt(blockSize/5);
		}
	}
	
	public void UpdateColliderSize(){
		// Sized from the parent, the root label object placed by the grid, since this component
		// sits on its "Drag" child.
		GetComponent<BoxCollider2D>().size = transform.parent.GetComponent<RectTransform>().sizeDelta/2;
	}
	
	/// <summary>
	/// Moving the root label to the last sibling draws it above the other label while it is
	/// dragged.
	/// </summary>
	public void OnDrag(){
		Challenge_LIN_VIS_Identify_Diminutive_Words_1.instance.PlayWordAudio(this.wordDiminutive.id);
		transform.parent.SetAsLastSibling();
	}
	
	public void OnDrop(){
		if(cardSelected != null){
			// Both checks are needed: "candle" dropped on the "candle" card matches ids but is not
			// correct, so it goes to OnDropWrong. "candle_tiny" on its own card is the only way to
			// score.
			if(cardSelected.wordDiminutive.id == wordDiminutive.id && wordDiminutive.isCorrect){
				cardSelected.Saturate();
				Challenge_LIN_VIS_Identify_Diminutive_Words_1.instance.OnDropCorrect(this.wordDiminutive, cardSelected);
				// Hides only the "Drag" child. Its active root is removed by ClearGame on the next
				// round.
				gameObject.SetActive(false);
			}else{
				Challenge_LIN_VIS_Identify_Diminutive_Words_1.instance.OnDropWrong(this.wordDiminutive, cardSelected);
			}
			
			cardSelected = null;
		}
	}
	
	/// <summary>
	/// Keeps only the last collider entered, and clears it on exit, so the drop is judged
	/// against the card the word is over.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col) {
		cardSelected = col.transform.GetComponent<IDW_Card>();
	}

	/// <summary>
	/// Entering a collider with no IDW_Card sets cardSelected to null. Leaving a card other than
	/// the stored one leaves the stored card in place.
	/// </summary>
	private void OnTriggerExit2D(Collider2D col) {
		if(cardSelected != null && col.transform.GetComponent<IDW_Card>() == cardSelected)
			cardSelected = null;
	}
}
