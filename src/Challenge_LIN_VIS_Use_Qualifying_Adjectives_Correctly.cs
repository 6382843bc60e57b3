/*
 * A three-level Unity quiz about store products and qualifying adjectives. Start builds the asset
 * lookup paths, fills and shuffles a fixed word list, scales the UI to the canvas width, shows the
 * character, and launches the StartGame coroutine. Each round of StartGame clears the old buttons,
 * checks for a level win, takes the next unpicked word for the current level and builds one button
 * per option from the prefab. Button clicks reach OnButtonPress: a correct pick schedules the next
 * StartGame, while a wrong pick only plays feedback. State shared across calls is currentLevel,
 * current, each word's picked flag and correctCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly : Challenge {

	/// <summary>
	/// One product round: level is compared with currentLevel + 1 in StartGame, and id keys the
	/// product's sprite, sounds and messages.
	/// </summary>
	public class QAdjWord
	{
		public int level;
		public string id;
		public WOpt[] options;
		/// <summary>
		/// Set when StartGame takes this word, so each word is used at most once per challenge.
		/// </summary>
		public bool picked = false;

		public QAdjWord(int level, string id, WOpt[] options)
		{
			this.level = level;
			this.id = id;
			this.options = options;
		}

		/// <summary>
		/// Shuffles the shared options array in place, so current.options keeps the new order;
		/// OnButtonPress matches by id, so the order does not affect scoring.
		/// </summary>
		public WOpt[] GetOptionsShuffled()
		{
			MathUtils.Shuffle(options);
			return options;
		}

		/// <summary>
		/// The sprite key is "sticker_&lt;id&gt;_1", the same pattern WOpt.GetSprite uses.
		/// </summary>
		public Sprite GetTargetImage(VFS vfs)
		{
			string sid = id;
			return vfs.Get<Sprite>("sticker_" + sid + "_1");
		}

		/// <summary>
		/// Text key "uqac_p_&lt;id&gt;" matches the audio key OnPlayerAudioPress plays, so the
		/// shown line and the spoken line stay paired.
		/// </summary>
		public string GetTextForPlayer()
		{
			return StringUtils.UCFirst(DataController.instance.GetTextActivities("uqac_p_" + id));
		}
	}

	/// <summary>
	/// One answer button; id becomes the clone's GameObject name, which OnButtonPress and the
	/// feedback sounds use as the lookup key.
	/// </summary>
	public class WOpt
	{
		public string id;
		public bool correct;
		public WOpt(string id, bool correct = false)
		{
			this.id = id;
			this.correct = correct;
		}

		/// <summary>
		/// Reads the adjective from the character-name text table and upper-cases its first letter.
		/// </summary>
		public string GetText()
		{
			return StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(id));
		}

		public Sprite GetSprite(VFS vfs)
		{
			string sid = id;
			return vfs.Get<Sprite>("sticker_" + sid + "_1");
		}
	}

	[Header("===== LIN_VIS_Use_Qualifying_Adjectives_Correctly =====")]

	public int currentLevel = 0;

	/// <summary>
	/// Points at the latest instance that ran Awake.
	/// </summary>
	public static Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly instance;

	public ActivitySlug slug;
	public enum ActivitySlug { LIN_VIS_Use_Qualifying_Adjectives_Correctly };

	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;

	private VFS vfs;
	private VFS soundsVfs;

	private float blockSize;

	private AudioPlayer m_audioPlayer;

	private CanvasGroup m_canvasGroupMain;

	private ProceduralImageGroup m_proceduralImageGroup;

	/// <summary>
	/// Holds every round for all three levels; StartGame scans it in shuffled order.
	/// </summary>
	private List<QAdjWord> words = new List<QAdjWord>();
	/// <summary>
	/// The word now on screen; OnButtonPress, the audio buttons and the feedback messages all read
	/// it.
	/// </summary>
	private QAdjWord current;

	/// <summary>
	/// Indexed by currentLevel, so its three entries must match the three challengeLevels.
	/// </summary>
	private string[] instructions;

	/// <summary>
	/// Set by SetACBySlug before each answer; card updates run only when it is non-empty.
	/// </summary>
	private string UNAME_AC = "";

	[Header("Elements to resize")]
	public ChallengeRect[] rects;
	public ChallengeGridLayoutGroup[] gridGridLayouts;
	public ChallengeVerticalLayoutGroup[] verticalLayouts;
	public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
	public ChallengeText[] texts;

	[Header("UI")]
	public GameObject prefab;
	public Image shopImage;
	public Image shopBg;
	public RawImage characterImage;
	public UnityEngine.Camera characterCamera;
	public Image uiImage;
	public GameObject uiPlayer;

	/// <summary>
	/// Counts correct picks in the third level (currentLevel 2) only; FinalPhase switches its
	/// message when this reaches 3.
	/// </summary>
	private int correctCount = 0;

	/// <summary>
	/// Components are cached here so Start and the coroutines can use them; the RequireComponent
	/// attributes guarantee the AudioPlayer and ProceduralImageGroup.
	/// </summary>
	void Awake()
	{
		instance = this;

		m_audioPlayer = GetComponent<AudioPlayer>();
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	// Use this for initialization
	void Start()
	{

		// In the Windows editor the language is forced to ES before any language-based path is
		// built below.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			DataController.lang = DataController.LANGUAGE.ES;
		}

		UIViewsController.instance.companionMsg.SetSytaroBanner();

		complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();

		// With an asset-bundle manager present, lookups use bundle roots plus an upper-cased
		// language folder such as "/ES/".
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
			// Without bundles, assets load from local folders; the sound folders mix
			// language-specific and shared locations.
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Use_Qualifying_Adjectives_Correctly/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");

		}

		// The audio player must get the sounds VFS before any PlaySequence call in the rounds.
		m_audioPlayer.SetVFS(soundsVfs);


		// Called before blockSize and the image group read widthCanvas.
		GetSizesCanvas(gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Use_Qualifying_Adjectives_Correctly:

				challengeLevels = new NorriRex.Level[]
				{
					new NorriRex.Level(1, 3),
					new NorriRex.Level(2, 3),
					new NorriRex.Level(3, 3),
				};

				instructions = new string[] { "uqac_see_store_product" , "uqac_listen_adjectives" , "uqac_select_attractive_feature" };

				// Six level-1, six level-2 and seven level-3 words; exactly one option per word
				// has correct set to true.
				words = new List<QAdjWord>()
				{
					new QAdjWord(1, "water",new WOpt[]{ new WOpt("thick"), new WOpt("clear", true) }),
					new QAdjWord(1, "bananas",new WOpt[]{ new WOpt("yellow_s", true), new WOpt("salty") }),
					new QAdjWord(1, "caramel_cookie",new WOpt[]{ new WOpt("sweet", true), new WOpt("acid") }),
					new QAdjWord(1, "popcorn",new WOpt[]{ new WOpt("crusty", true), new WOpt("filled") }),
					new QAdjWord(1, "peanut_candied",new WOpt[]{ new WOpt("candied", true), new WOpt("tender") }),
					new QAdjWord(1, "peach",new WOpt[]{ new WOpt("ripe", true), new WOpt("acid") }),

					new QAdjWord(2, "apple",new WOpt[]{ new WOpt("apple", true), new WOpt("lettuce") }),
					new QAdjWord(2, "bread",new WOpt[]{ new WOpt("peanut"), new WOpt("bread", true) }),
					new QAdjWord(2, "lemon",new WOpt[]{ new WOpt("lemon", true), new WOpt("bananas") }),
					new QAdjWord(2, "ice_cream",new WOpt[]{ new WOpt("ice_cream", true), new WOpt("caramel") }),
					new QAdjWord(2, "chili",new WOpt[]{ new WOpt("chili", true), new WOpt("tomato") }),
					new QAdjWord(2, "juice",new WOpt[]{ new WOpt("juice", true), new WOpt("coffee") }),

					new QAdjWord(3, "milk_box",new WOpt[]{ new WOpt("nutritious", true), new WOpt("liquid") }),
					new QAdjWord(3, "yogurt",new WOpt[]{ new WOpt("creamy", true), new WOpt("sweet") }),
					new QAdjWord(3, "ice_cream",new WOpt[]{ new WOpt("delicious", true), new WOpt("cold") }),
					new QAdjWord(3, "biscuit",new WOpt[]{ new WOpt("tasty", true), new WOpt("round") }),
					new QAdjWord(3, "fruits",new WOpt[]{ new WOpt("healthy", true), new WOpt("small") }),
					new QAdjWord(3, "bread",new WOpt[]{ new WOpt("hot", true), new WOpt("white") }),
					new QAdjWord(3, "cereals",new WOpt[]{ new WOpt("crispy", true), new WOpt("sugary") }),

				};
				break;
		}

		// Shuffling the whole list randomizes which word of each level is picked first, because
		// StartGame takes the first unpicked match.
		MathUtils.Shuffle(words);

		// Every scaled element uses a quarter of the canvas width, e.g. widthCanvas 1080 gives a
		// block of 270.
		blockSize = widthCanvas / 4;

		foreach (ChallengeRect cR in rects)
		{
			cR.Scale(blockSize, false, 0.8f);
		}

		foreach (ChallengeText cT in texts)
		{
			cT.Scale(blockSize, 8f);
		}

		foreach (ChallengeVerticalLayoutGroup cV in verticalLayouts)
		{
			cV.Scale(blockSize);
		}

		foreach (ChallengeHorizontalLayoutGroup cH in horizontalLayouts)
		{
			cH.Scale(blockSize);
		}

		foreach (ChallengeGridLayoutGroup cG in gridGridLayouts)
		{
			cG.Scale(blockSize);
		}

		m_proceduralImageGroup.Set(widthCanvas);

		// The main group stays hidden and locked until StartGame fades it in after the
		// instructions.
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;

		shopImage.sprite = vfs.Get<Sprite>("shop_frame");
		shopBg.sprite = vfs.Get<Sprite>("shop_bg");

		// Every child of the spawned character goes to layer 14, and its view is shown in
		// characterImage through a render texture.
		GameObject cx = GameObject.Instantiate(vfs.Get<GameObject>("cx_cal30_sytaro", characterCamera.transform));
		GameObjectProps.Layers.SetLayerAllChildren(cx, 14);
		UIViewsController.instance.DisplayRenderTexture(characterCamera, characterImage);
		cx.transform.position = new Vector3(0f, -1.46f, +2f);
		cx.transform.rotation = Quaternion.Euler(0f, 180f, 0f);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Hides and locks the board, then destroys the active children under the prefab's parent.
	/// Inactive children, including the template if it is kept inactive, are not destroyed.
	/// </summary>
	void ClearGame()
	{
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;

		// The buttons to destroy are the clones StartGame placed beside the prefab.
		foreach (Transform child in prefab.transform.parent)
		{
			if (child.gameObject.activeInHierarchy)
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Runs one round after startDelay; OnDropCorrect passes the length of its feedback audio so
	/// the next round waits for it to finish.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
	{

		// Taken before the win check, so after a level-up this still holds the finished level's
		// object.
		level = challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);

		ClearGame();

		// comprueba si ha ganado el nivel, si ha ganado pasa de nivel y reinicia U_U
		if (level.CheckIfWin())
		{
			// On a level win, currentLevel advances; moving past the last of the three levels sets
			// finishChallenge, which skips the round setup below.
			UIViewsController.instance.companionMsg.HideMessageNow();

			currentLevel++;
			// With three levels, reaching currentLevel 3 means all levels are done.
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();

			// The completion scene waits timeShowLevelCompleted seconds before
			// FinishLevelCompleted.
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

			yield return new WaitForSeconds(timeShowLevelCompleted);

			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if (!ChallengeController.instance.finishChallenge)
		{
			// level is 1-based and currentLevel 0-based: at currentLevel 1 this takes the first
			// unpicked level-2 word in shuffled order.
			foreach (QAdjWord item in words)
			{
				if(item.level == currentLevel + 1 && !item.picked)
				{
					item.picked = true;
					current = item;
					break;
				}
			}

			// Both displays are hidden first, so only the one this level uses gets shown again.
			uiImage.gameObject.SetActive(false);
			uiPlayer.SetActive(false);

			float tp = 0f;

			// Levels 0 and 2 show the product image with text buttons (child 0 off, child 1 text).
			// Level 1 shows the player's line with picture buttons (child 1 off, child 0 sprite).
			switch (currentLevel)
			{
				case 0:
				case 2:

					uiImage.sprite = current.GetTargetImage(vfs);

					foreach (WOpt wOpt in current.GetOptionsShuffled())
					{
						GameObject go = GameObject.Instantiate(prefab, prefab.transform.parent);
						go.name = wOpt.id;
						go.transform.GetChild(0).gameObject.SetActive(false);
						go.transform.GetChild(1).GetComponent<Text>().text = wOpt.GetText();
						go.SetActive(true);
					}

					uiImage.gameObject.SetActive(true);

					// The extra intro message plays only in the first round of level 0, when no
					// win has been recorded yet; otherwise tp stays 0.
					if (currentLevel == 0 && level.wins == 0)
					{
						tp = UIViewsController.instance.companionMsg.ShowMessageByID("uqac_know_adjectives", soundsVfs);
					}

					break;
				case 1:

					uiPlayer.transform.GetChild(1).GetComponent<Text>().text = current.GetTextForPlayer();

					foreach (WOpt wOpt in current.GetOptionsShuffled())
					{
						GameObject go = GameObject.Instantiate(prefab, prefab.transform.parent);
						go.name = wOpt.id;
						go.transform.GetChild(1).gameObject.SetActive(false);
						go.transform.GetChild(0).GetComponent<Image>().sprite = wOpt.GetSprite(vfs);
						go.SetActive(true);
					}

					uiPlayer.SetActive(true);

					break;
			}

			LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 0.5f);

			ChallengeController.instance.ShowUICanvas();

			yield return new WaitForSeconds(tp);

			// The instruction is read after the intro, and the board unlocks only after both
			// waits.
			tp = UIViewsController.instance.companionMsg.ShowMessageByID(instructions[currentLevel], soundsVfs);

			yield return new WaitForSeconds(tp);

			// In the image levels the product's name is played once automatically before the
			// player can answer.
			if (currentLevel != 1)
			{
				OnImageProductPress();
			}

			// Interaction is turned on last, so clicks during the messages are ignored.
			m_canvasGroupMain.interactable = true;

		}
	}

	void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Use_Qualifying_Adjectives_Correctly:
				UNAME_AC = "";
				break;

		}

	}

	/// <summary>
	/// Correct when an option has the button's name as its id and is marked correct. A correct
	/// button turns green with white text before the correct-answer handler runs.
	/// </summary>
	public void OnButtonPress(Transform btn)
	{
		bool correct = false;

		foreach (WOpt wOpt in current.options)
		{
			if(wOpt.id == btn.name && wOpt.correct)
			{
				correct = true;
				break;
			}
		}

		if (correct)
		{

			btn.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
			btn.transform.GetChild(1).GetComponent<Text>().color = Color.white;

			OnDropCorrect(btn.name);

		}
		else
		{
			// A wrong pick leaves the board interactable, so the player can try again in the same
			// round.
			OnDropWrong(btn.name);
		}
	}

	/// <summary>
	/// Plays the product's name clip, keyed by the word id, on sounds[1].
	/// </summary>
	public void OnImageProductPress()
	{
		string id = current.id;

		// una excepción xD
		if (id == "peanut_candied")
		{
			// The word "peanut_candied" uses the "peanut" sound clip.
			id = "peanut";
		}

		AudioClip audioClip = soundsVfs.Get<AudioClip>(id);

		// While the image is still pulsing, presses are ignored, so the clip and the tween do not
		// restart.
		if (audioClip != null && !LeanTween.isTweening(uiImage.gameObject))
		{
			// setLoopPingPong(1) grows the image to 1.1 times its size and back once, over 0.5 s
			// each way.
			LeanTween.scale(uiImage.gameObject, Vector2.one * 1.1f, 0.5f).setEaseInOutSine().setLoopPingPong(1);
			sounds[1].clip = audioClip;
			sounds[1].Play();
		}
	}

	/// <summary>
	/// Replays the spoken line for the level-1 player display; nothing plays if the clip is
	/// missing.
	/// </summary>
	public void OnPlayerAudioPress()
	{
		AudioClip audioClip = soundsVfs.Get<AudioClip>("uqac_p_" + current.id);

		if(audioClip != null)
		{
			sounds[1].clip = audioClip;
			sounds[1].Play();
		}
	}

	/// <summary>
	/// Locks the board first so a second click cannot score twice during feedback.
	/// </summary>
	public void OnDropCorrect(string id)
	{
		m_canvasGroupMain.interactable = false;

		SetACBySlug();

		// The card is updated only when SetACBySlug yields a non-empty name.
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);
		}

		UIViewsController.instance.companionMsg.HideMessageNow();
		 
		ChallengeController.instance.leverBar.IncreaseLevelBar();

		float tp = 0f;
		// tp sums the success sound and the description message, e.g. 1.2 s + 3 s gives a next
		// round after 5.2 s.
		switch (currentLevel)
		{
			case 0:
			case 1:

				tp = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN") });
				tp += UIViewsController.instance.companionMsg.ShowMessageByID("uqac_" + current.id + "_desc", soundsVfs);

				StartCoroutine(StartGame(tp + 1f));

				break;

			case 2:

				// The third level routes through FinalPhase, which starts the next round itself.
				correctCount++;
				StartCoroutine(FinalPhase(id, correctCount));

				break;
		}

	}

	/// <summary>
	/// The parameter hides the correctCount field. Both branches play the success sound, then the
	/// chosen adjective's clip, then one message, and finally start the next round after 1 s.
	/// </summary>
	IEnumerator FinalPhase(string id, int correctCount)
	{
		float tp = 0f;

		// Only the third correct pick gets the congratulation message; every other count gets the
		// promotion message.
		if (correctCount == 3)
		{
			tp = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
				GetAudioClip("Touch/card_success", "EN"),
				soundsVfs.Get<AudioClip>(id)
			});

			yield return new WaitForSeconds(tp);

			tp = UIViewsController.instance.companionMsg.ShowMessageByID("uqac_congrats_context", soundsVfs);
			yield return new WaitForSeconds(tp);
		}
		else
		{
			tp = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
				GetAudioClip("Touch/card_success", "EN"),
				soundsVfs.Get<AudioClip>(id)
			});

			yield return new WaitForSeconds(tp);

			tp = UIViewsController.instance.companionMsg.ShowMessageByID("uqac_promote_store_products", soundsVfs);
			yield return new WaitForSeconds(tp);
		}


		StartCoroutine(StartGame(1f));
	}

	/// <summary>
	/// Plays the wrong sound, the chosen adjective's clip and a try-again clip in sequence. The
	/// returned duration is ignored because no next round is scheduled.
	/// </summary>
	public void OnDropWrong(string id)
	{
		SetACBySlug();

		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
		}

		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] {
			GetAudioClip("Touch/card_wrong", "EN"),
			soundsVfs.Get<AudioClip>(id),
			ChallengeController.instance.GetAudioClipTryAgain(),
		});
	}

}
