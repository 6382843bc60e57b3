/*
 * Runs a three-level article exercise: the player sees a picture and picks or drags the article
 * ("el", "la", "unos", and so on) that fits it. Start sets up asset lookup paths, the level table,
 * the instruction IDs and a shuffled word list, scales the UI, and then starts the StartGame
 * coroutine. Each StartGame round checks whether the level is won, advances currentLevel, takes
 * the next unpicked word for that level into current, and builds the option buttons. Button
 * presses and drops are checked against current; a correct answer plays feedback audio and starts
 * the next StartGame after that audio ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]

public class Challenge_LIN_VIS_Article_Definite_Indefinite : Challenge {

	[Header("===== LIN_VIS_Article_Definite_Indefinite =====")]
	public int currentLevel;
	/// <summary>
	/// Set in Awake to the last instance that woke.
	/// </summary>
	public static Challenge_LIN_VIS_Article_Definite_Indefinite instance;
	public ActivitySlug slug;

	/// <summary>
	/// Filled in Start; each entry's picked flag stops it from being shown twice in one run.
	/// </summary>
	private List<ArticleDefInf> words = new List<ArticleDefInf>();

	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;

	private VFS vfs;
	private VFS soundsVfs;

	private float blockSize;

	private AudioPlayer m_audioPlayer;
	private CanvasGroup m_canvasGroupMain;
	private ProceduralImageGroup m_proceduralImageGroup;

	/// <summary>
	/// The word on screen; every answer handler compares against its correct and id fields.
	/// </summary>
	private ArticleDefInf current;

	/// <summary>
	/// Companion message IDs, indexed by currentLevel, so their order must match challengeLevels.
	/// </summary>
	private string[] instructions;

	#region Analytics Events Vars
	private string UNAME_AC = "";
	#endregion

	#region UI
	[Header("Elements to resize")]
	public ChallengeRect[] rects;
	public ChallengeGridLayoutGroup[] gridGridLayouts;
	public ChallengeVerticalLayoutGroup[] verticalLayouts;
	public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
	public ChallengeText[] texts;

	[Header("UI")]
	public GameObject[] levels;
	public GameObject prefabOptionLv1;
	public Image uiImageLv1;
	public GameObject prefabOptionLv2;
	public Image uiImageLv2;
	public Text uiPhraseText;
	public HorizontalLayoutGroup horizontalLayoutGroupOptions;
	#endregion

	private void Awake(){
		instance = this;

		m_audioPlayer = GetComponent<AudioPlayer>();
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	private void Start(){
		// On WebGL the language is forced to ES before any language-coded path below is built.
		if(Application.platform == RuntimePlatform.WebGLPlayer)
			DataController.lang = DataController.LANGUAGE.ES;

		//SYTARO
		UIViewsController.instance.companionMsg.SetSytaroBanner();

		Challenge.complexity = Challenge.TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		// When an ABManager instance exists, assets are looked up under the root and a folder
		// named after the upper-cased language (for ES, "/ES/"); otherwise they come from local
		// AssetBundle folders.
		if (ABManager.GetInstance() != null){
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		}else{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Article_Definite_Indefinite/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}
		// The audio player resolves clips through soundsVfs, so it must receive it before any
		// sound is played.
		m_audioPlayer.SetVFS(soundsVfs);

		GetSizesCanvas(gameObject);

		//SYTARO
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Default falls into the only case, so every slug value gets this level table, instruction
		// list and word list.
		switch (slug){
			default:
			case ActivitySlug.LIN_VIS_Article_Definite_Indefinite:
				challengeLevels = new NorriRex.Level[3] {
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,4),
					new NorriRex.Level(3,3)
				};

				instructions = new string[3]{
					"companion_look_complete_art_def",
					"companion_look_complete_art_indef",
					"companion_look_complete_art_any"
				};
				// The words are split by level: 8 for level 1, 10 for level 2 and 12 for level 3.
				// Optional fifth and sixth arguments replace the id when the audio clip name or
				// the sprite name is built.
				words = new List<ArticleDefInf>{
					new ArticleDefInf(1, "dragon", "el", "la"),
					new ArticleDefInf(1, "butterfly", "la", "el"),
					new ArticleDefInf(1, "octopus", "el", "la"),
					new ArticleDefInf(1, "ball", "la", "el"),
					new ArticleDefInf(1, "palm", "la", "el"),
					new ArticleDefInf(1, "car", "el", "la"),
					new ArticleDefInf(1, "leaf_s", "las", "la"),
					new ArticleDefInf(1, "cube_s", "los", "el"),

					new ArticleDefInf(2, "duck_s", "unos", "unas"),
					new ArticleDefInf(2, "motorcycle", "una", "unas"),
					new ArticleDefInf(2, "octopus", "un", "unos", "octopus_2"),
					new ArticleDefInf(2, "dragonflies", "unas", "una"),
					new ArticleDefInf(2, "ball_pelota", "unas", "una", "", "ball_pelota_s"),
					new ArticleDefInf(2, "drum", "un", "unos"),
					new ArticleDefInf(2, "cow", "una", "unas"),
					new ArticleDefInf(2, "horse_s", "unos", "uno"),
					new ArticleDefInf(2, "dolphin", "un", "unos"),
					new ArticleDefInf(2, "butterflies", "unas", "una"),

					new ArticleDefInf(3, "apple", "una", "la", "", "shop_apples"),
					new ArticleDefInf(3, "green_apple", "la", "una", "", "p_apple_green"),
					new ArticleDefInf(3, "doll", "la", "una", "", "p_doll_red"),
					new ArticleDefInf(3, "doll_dress", "una", "la", "", "p_doll_red"),
					new ArticleDefInf(3, "trouser_lines", "el", "uno", "", "p_trouser_stripes"),
					new ArticleDefInf(3, "trouser", "un", "el", "", "p_trouser_any"),
					new ArticleDefInf(3, "hat_feather", "el", "un", "", "p_hat_feather"),
					new ArticleDefInf(3, "hat", "un", "el", "", "p_hat_any"),
					new ArticleDefInf(3, "pencil_red", "el", "un", "", "p_pencil_red"),
					new ArticleDefInf(3, "pencil", "un", "el", "", "p_pencil_blue"),
					new ArticleDefInf(3, "ring_white", "un", "el", "", "p_ring_any"),
					new ArticleDefInf(3, "ring", "el", "un", "", "p_ring_pink"),
				};
				break;
		}
		// The shuffle makes each run present a level's words in a different order, because
		// StartGame takes the first unpicked one.
		MathUtils.Shuffle<ArticleDefInf>(words);

		// A quarter of the canvas width is the unit for all scaling; on an 800-wide canvas it is
		// 200.
		blockSize = widthCanvas / 4f;
		foreach (ChallengeRect i in rects)
			i.Scale(blockSize, false, 0.8f);
		foreach (ChallengeText i in texts)
			i.Scale(blockSize, true);
		foreach (ChallengeVerticalLayoutGroup i in verticalLayouts)
			i.Scale(blockSize);
		foreach (ChallengeHorizontalLayoutGroup i in horizontalLayouts)
			i.Scale(blockSize);
		foreach (ChallengeGridLayoutGroup i in gridGridLayouts)
			i.Scale(blockSize);

		m_proceduralImageGroup.Set(widthCanvas);

		// The main group stays hidden until StartGame fades it in.
		GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false, 0.0f, false);
		GameObjectProps.GameObjects.SetActiveGroup(levels);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame(0.5f));
	}

	/// <summary>
	/// Only active children are destroyed; clones are set active when created, so an inactive
	/// template under the same parent is left in place for the next round.
	/// </summary>
	void ClearGame(){
		GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false, 0.0f, false);
		foreach (Transform i in prefabOptionLv1.transform.parent)
			if (i.gameObject.activeInHierarchy)
				Destroy(i.gameObject);
		foreach (Transform i in prefabOptionLv2.transform.parent)
			if (i.gameObject.activeInHierarchy)
				Destroy(i.gameObject);
	}

	/// <summary>
	/// level is read before the delay, so it refers to the level in effect when the round was
	/// scheduled.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f){
		level = challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);

		ClearGame();

		// When the level is won, currentLevel is advanced and the completion screen is shown.
		// Control then falls through and builds the first round of the new level, unless that was
		// the last level.
		if (level.CheckIfWin()){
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

		if (!ChallengeController.instance.finishChallenge){
			GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);
			// Takes the first word that belongs to the level (currentLevel + 1, because word
			// levels start at 1) and has not been picked yet. It marks the word so it is not shown
			// again.
			foreach (ArticleDefInf i in words){
				if(i.level == (currentLevel + 1) && !i.picked){
					i.picked = true;
					current = i;
					break;
				}
			}

			switch (currentLevel)
			{
				case 0:
					uiImageLv1.sprite = current.GetSprite(vfs);
					// The image is named after the word id, because OnOptionUp accepts a drop only
					// onto a collider with that name.
					uiImageLv1.name = current.id;
					foreach(string s in current.GetOptions()){
						GameObject option = Instantiate(prefabOptionLv1, prefabOptionLv1.transform.parent);
						// Each option object is named after its article, and OnButtonsPress and
						// OnOptionUp compare that name with current.correct.
						option.name = s;
						option.transform.GetChild(0).GetComponent<Text>().text = StringUtils.UCFirst(s);
						option.SetActive(true);
					}
					break;
				case 1:
				case 2:
					// The layout group is on only while options are created and the instruction
					// plays. Turning it off afterwards means it no longer sets its children's
					// positions.
					horizontalLayoutGroupOptions.enabled = true;
					uiImageLv2.sprite = current.GetSprite(vfs);
					uiImageLv2.name = current.id;
					foreach(string s in current.GetOptions()){
						GameObject option = Instantiate(prefabOptionLv2, prefabOptionLv2.transform.parent);
						option.name = s;
						// At currentLevel 1 the article is shown capitalised; at currentLevel 2 it
						// is shown as stored.
						option.transform.GetChild(0).GetComponent<Text>().text = currentLevel == 1 ? StringUtils.UCFirst(s) : s; 
						option.SetActive(true);
					}
					// The phrase shows blanks in place of the article. Its name is also set to the
					// id, so it can serve as a drop target.
					uiPhraseText.text = current.GetPhraseIncomplete();
					uiPhraseText.name = current.id;
					break;
			}



			
			LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
			ChallengeController.instance.ShowUICanvas();

			//SYTARO
			float duration_say = UIViewsController.instance.companionMsg.ShowMessageByID(instructions[currentLevel], soundsVfs, false);
			yield return new WaitForSeconds(duration_say);
			horizontalLayoutGroupOptions.enabled = false;
			GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, true, 1.0f, false);
		}
	}

	/// <summary>
	/// The full phrase replaces the blanked one while the success sound, the phrase audio and a
	/// congratulation play in sequence. The next round starts one second after that sequence ends.
	/// </summary>
	public void OnDropCorrect(string id){
		RegisterAC(id);

		GameObjectProps.CanvasGroups.SetActive(m_canvasGroupMain, false, 1f, false);
		uiPhraseText.text = current.GetPhrase();
		
		var durationTotal = m_audioPlayer.PlaySequence(sounds[0],
														new AudioClip[3]{
															GetAudioClip("Touch/card_success", "EN"),
															soundsVfs.Get<AudioClip>(current.GetAudioString(), true),
															ChallengeController.instance.GetAudioClipRandomCongratulation(false)
														},
														0.1f);

		UIViewsController.instance.companionMsg.HideMessageNow();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		StartCoroutine(StartGame(durationTotal + 1f));
	}

	/// <summary>
	/// Only audio is played; current is left as it is, so the player can try again on the same
	/// word.
	/// </summary>
	public void OnDropWrong(string id){
		RegisterAC(id);

		m_audioPlayer.PlaySequence(sounds[0],
									new AudioClip[2]{
										GetAudioClip("Touch/card_wrong", "EN"),
										ChallengeController.instance.GetAudioClipTryAgain()
									},
									0.1f);
	}

	public void OnButtonsPress(Transform t){
		PlaySound(t.name);
		if(t.name == current.correct)
			OnDropCorrect(t.name);
		else
			OnDropWrong(t.name);
	}

	/// <summary>
	/// A release over no collider does nothing. A release over any collider other than the current
	/// image or phrase counts as wrong.
	/// </summary>
	public void OnOptionUp(UniversalDragNDrop u){
		if(u.collider2d == null)
			return;
		
		string _id = u.transform.name;
		if(u.collider2d.name == current.id){
			if(u.transform.name == current.correct){
				// The correct option is removed before the feedback starts.
				Destroy(u.gameObject);
				OnDropCorrect(_id);
			}else{
				OnDropWrong(_id);
			}
		}else{
			OnDropWrong(_id);
		}
	}

	public void OnOptionDown(UniversalDragNDrop u){
		PlaySound(u.transform.name);
	}

	/// <summary>
	/// Single clips use sounds[1], while feedback sequences use sounds[0]. If no clip matches the
	/// name, nothing plays.
	/// </summary>
	new private void PlaySound(string s){
		AudioClip audio = soundsVfs.Get<AudioClip>(s, true);
		if (audio != null){
			sounds[1].clip = audio;
			sounds[1].Play();
		}
	}

	/// <summary>
	/// Holds one exercise item: the word id, the right article, one distractor, and optional names
	/// that override the id when audio and sprites are looked up.
	/// </summary>
	public class ArticleDefInf{
		public int level;
		public string id;
		public string correct;
		public string distractor;
		public string audioReplace;
		public string spriteReplace;

		public bool picked;

		public ArticleDefInf(int level, string id, string correct, string distractor, string audioReplace = "", string spriteReplace = ""){
			this.level = level;
			this.id = id;
			this.correct = correct;
			this.distractor = distractor;
			this.audioReplace = audioReplace;
			this.spriteReplace = spriteReplace;
		}

		/// <summary>
		/// Returns the two choices in random order, so the correct one is first about half the
		/// time.
		/// </summary>
		public string[] GetOptions(){
			string[] options = new string[2]{correct, distractor};
			MathUtils.Shuffle(options);
			return options;
		}

		/// <summary>
		/// Tries three names in turn and returns null if none of them resolves. For "dragon" with
		/// no spriteReplace, it tries "dragon", "dragon_1" and then "sticker_dragon_1".
		/// </summary>
		public Sprite GetSprite(VFS vfs){
			string ids = string.IsNullOrEmpty(spriteReplace) ? id : spriteReplace;
			Sprite sprite = vfs.Get<Sprite>(ids, true);
			if(sprite == null)
				sprite = vfs.Get<Sprite>(ids + "_1", true);
			if(sprite == null)
				sprite = vfs.Get<Sprite>("sticker_" + ids + "_1", true);
			return sprite;
		}

		/// <summary>
		/// Puts one underscore per letter of the article into the phrase, so "unos" becomes "____".
		/// For a phrase such as "La casa" with correct "la", the capitalised form matches at the
		/// start and the result is "__ casa". Replace changes every occurrence of the matched form.
		/// </summary>
		public string GetPhraseIncomplete(){
			string _phrase = GetPhrase();
			string _stars = "";
			foreach(char c in correct.ToCharArray()){
				_stars += "_";
			}
			string _correct = StringUtils.UCFirst(correct);
			if(_phrase.StartsWith(_correct))
				_phrase = _phrase.Replace(_correct, _stars);
			else
				_phrase = _phrase.Replace(correct, _stars);
			return _phrase;
		}

		public string GetPhrase(){
			// The phrase text is looked up by "adi_p_" followed by the id.
			return DataController.instance.GetTextActivities("adi_p_" + id);
		}

		public string GetAudioString(){
			// For the level 2 octopus entry, this gives "p_octopus_2"; without an audioReplace
			// value it gives "p_" followed by the id.
			return "p_" + (string.IsNullOrEmpty(audioReplace) ? id : audioReplace);
		}
	}

	#region Analytics Events AC Functions
	public enum ActivitySlug {
		LIN_VIS_Article_Definite_Indefinite
	}

	void SetACBySlug() {
		switch (slug) {
			case ActivitySlug.LIN_VIS_Article_Definite_Indefinite:
				UNAME_AC = "";
				break;
		}
	}

	/// <summary>
	/// UNAME_AC is refreshed from the slug on every call, and the choice is sent to
	/// ChallengeController only when UNAME_AC is non-empty.
	/// </summary>
	void RegisterAC(string id) {
		SetACBySlug();
		if (!String.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
	}
	#endregion
}
