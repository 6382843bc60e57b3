/*
 * Runs a drag-and-drop word-completion activity. Each round shows a picture and a word split into
 * parts, with one part blanked out. The child drags the missing part onto the word from a set of
 * option tiles; in the third activity the option is an adjective. Start sets up asset lookup paths
 * and the level table and word list for the chosen slug, sizes the layout from the canvas width,
 * and launches StartGame. StartGame moves to the next level when the current one reports a win,
 * then picks the next unused word of that level, builds the phrase and tiles, plays the
 * instruction and enables dragging. OnCorrect and OnWrong report the result to the challenge
 * controller and play feedback, and OnCorrect starts the next round once its audio ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Complete_Word_1 : Challenge
{
	[Header("Challenge_LIN_VIS_Complete_Word_1")]
	public int currentLevel;
	public static Challenge_LIN_VIS_Complete_Word_1 instance;
	public enum ActivitySlug { LIN_VIS_Complete_Word_1, LIN_VIS_Complete_Word_2, LIN_VIS_Complete_Word_3 }
	public ActivitySlug slug;
	/// <summary>
	/// Static, so a value set before Start takes precedence; otherwise Start fills it from slug.
	/// </summary>
	public static string activitySlug;
	/// <summary>
	/// Options shown on drag tiles: the GE to GUUI entries are syllables for the first two
	/// activities, the rest adjectives for the third. Tile labels and sound clip names come from
	/// the lowercased name, so renaming an entry changes both.
	/// </summary>
	public enum Group { GE, GUE, GUUE, GI, GUI, GUUI,  RED_F, ROUND_F, SHINY, OPENED, FOLDED_F, SMALL_F, PINK_F, DIRTY, CLOSED, WET_S_F, BIG, OVAL_D,ROUND_2,SMALL, RED, LIGHT_BLUE }

	/// <summary>
	/// Tile colours handed out in turn via colorIndex, which wraps to 0 after the last entry and
	/// keeps its position from one word to the next.
	/// </summary>
	public Color32[] colors;
	private int colorIndex;
	public GameObject prefabDrag;
	public HorizontalLayoutGroup top;
	public GridLayoutGroup ttop;
	public GridLayoutGroup bottom;
	public GridLayoutGroup card;
	public Image cardImage;

	private CanvasGroup cgOpts;
	public Text phrase;
	/// <summary>
	/// Drop target on the phrase; StartGame gives it the full phrase and the expected Group.
	/// </summary>
	private UIOptionaIA3 o3;

	private Complete_Word current;
	public ProceduralImageGroup pig;

	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;
	private VFS vfs, soundsVfs;

	/// <summary>
	/// One puzzle word: its image and sound id, its 1-based level, the hyphen-separated parts of
	/// its spelling and which part is hidden.
	/// </summary>
	public class Complete_Word {
		public int level;
		public string id;
		public int hidePosition;
		public Group answer;
		public string[] wordParts;
		public bool picked;
		public int wordLen;
		/// <summary>
		/// Splitting on '-' turns "man-gue-ra" into parts man, gue and ra, and wordLen becomes 8
		/// (the letters without hyphens).
		/// </summary>
		public Complete_Word(int lv, string sw, string splittedWord, int hpos, Group a) {
			this.id = sw;
			this.level = lv;
			this.hidePosition = hpos;
			this.answer = a;
			this.wordParts = splittedWord.Split('-');
			this.wordLen = splittedWord.Replace("-", "").Length;
			this.picked = false;
		}

		/// <summary>
		/// Returns the options offered for this word: the answer plus its look-alikes, e.g. GUE
		/// gives GE, GUE and GUUE. Each answer listed here maps to a set that contains it; BIG
		/// offers SMALL, not SMALL_F.
		/// </summary>
		public Group[] GetAnswers() {
			Group[] wp = null;
			switch (answer) {
				case Group.GE:
				case Challenge_LIN_VIS_Complete_Word_1.Group.GUE:
				case Challenge_LIN_VIS_Complete_Word_1.Group.GUUE: wp = new Group[3] { Group.GE, Group.GUE, Group.GUUE }; break;

				case Group.GI:
				case Challenge_LIN_VIS_Complete_Word_1.Group.GUI:
				case Challenge_LIN_VIS_Complete_Word_1.Group.GUUI: wp = new Group[3] { Group.GI, Group.GUI, Group.GUUI }; break;
				case Group.RED_F:
					wp = new Group[2] { Group.RED_F, Group.PINK_F };
					break;
				case Group.ROUND_F:
					wp = new Group[2] { Group.ROUND_F, Group.SMALL_F };
					break;
				case Group.SHINY:
					wp = new Group[2] { Group.SHINY, Group.DIRTY };
					break;
				case Group.OPENED:
				case Group.CLOSED:
					wp = new Group[2] { Group.OPENED, Group.CLOSED };
					break;
				case Group.FOLDED_F:
					wp = new Group[2] { Group.FOLDED_F, Group.WET_S_F };
					break;
				case Group.SMALL_F:
					wp = new Group[2] { Group.SMALL_F, Group.BIG };
					break;
				case Group.ROUND_2:
					wp = new Group[2] { Group.ROUND_2, Group.OVAL_D };
					break;
				case Group.BIG:
					wp = new Group[2] { Group.SMALL, Group.BIG };
					break;
				case Group.LIGHT_BLUE:
					wp = new Group[2] { Group.RED_F, Group.LIGHT_BLUE };
					break;
				default: break;
			}
			// Shuffled in place, so tile order, and the colour each option gets, changes from word
			// to word.
			MathUtils.Shuffle(wp);
			return wp;
		}
	}
	/// <summary>
	/// Pool for the active slug, shuffled once in Start; picked marks words already shown so
	/// StartGame skips them.
	/// </summary>
	private List<Complete_Word> words = new List<Complete_Word>();
	/// <summary>
	/// Drag components of the current word's tiles: enabled after the instruction and disabled on a
	/// correct answer.
	/// </summary>
	private List<UIDragIA2> ua = new List<UIDragIA2>();
	private AudioPlayer m_audioPlayer;

	/// <summary>
	/// One sixth of the canvas width; all layout sizes and the font size are multiples of it.
	/// </summary>
	private float blockSize;
	private int fontSize;


	void Awake() {
		instance = this;

		// Reuses an AudioPlayer already on the object or adds one, so feedback sequences can
		// always play.
		m_audioPlayer = GetComponent<AudioPlayer>();
		if (m_audioPlayer == null) {
			m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
		}

		// StartGame uses both of these without null checks, so bottom needs a CanvasGroup and
		// phrase a UIOptionaIA3.
		cgOpts = bottom.GetComponent<CanvasGroup>();
		o3 = phrase.GetComponent<UIOptionaIA3>();
	}

	// Use this for initialization
	void Start ()
	{
		activitySlug = (activitySlug == null) ? slug.ToString() : activitySlug;

		Challenge.complexity = Challenge.TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		// With the bundle manager present, lookups use bundle-relative roots; otherwise they read
		// project folders. Language folders use the upper-case language name in both cases.
		if (ABManager.GetInstance() != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		} else {
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Complete_Word_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Complete_Word_1/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Complete_Word_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Complete_Word_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Complete_Word_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
		}

		GetSizesCanvas(gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		// Each slug sets its level table and word list. Each word gives its image and sound id,
		// the hyphen-split spelling, the index of the hidden part and the correct option.
		switch (slug) {
			case ActivitySlug.LIN_VIS_Complete_Word_1:
				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1, 2),
					new NorriRex.Level(2, 2),
					new NorriRex.Level(3, 2)
				};
				words.Add(new Complete_Word(1, "guitar", "gui-tarra", 0, Group.GUI));
				words.Add(new Complete_Word(1, "hose", "man-gue-ra", 1, Group.GUE));
				words.Add(new Complete_Word(1, "eagle", "a-gui-la", 1, Group.GUI));
				words.Add(new Complete_Word(1, "toys", "ju-gue-tes", 1, Group.GUE));
				words.Add(new Complete_Word(2, "penguin", "pin-güi-no", 1, Group.GUUI));
				words.Add(new Complete_Word(2, "stork", "ci-güe-ña", 1, Group.GUUE));
				words.Add(new Complete_Word(2, "ointment", "un-güe-nto", 1, Group.GUUE));
				words.Add(new Complete_Word(2, "umbrella_stand", "para-güe-ro", 1, Group.GUUE));
				words.Add(new Complete_Word(3, "cherry_2", "gui-nda", 0, Group.GUI));
				words.Add(new Complete_Word(3, "shame", "ver-güe-nza", 1, Group.GUUE));
				words.Add(new Complete_Word(3, "hamburger", "hambur-gue-sa", 1, Group.GUE));
				words.Add(new Complete_Word(3, "campfire", "ho-gue-ra", 1, Group.GUE));
				break;
			case ActivitySlug.LIN_VIS_Complete_Word_2:
				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1, 3),
					new NorriRex.Level(2, 3),
					new NorriRex.Level(3, 3)
				};
				words.Add(new Complete_Word(1, "giant", "gi-gante", 0, Group.GI));
				words.Add(new Complete_Word(1, "genius", "ge-nio", 0, Group.GE));
				words.Add(new Complete_Word(1, "gipsy", "gi-tana", 0, Group.GI));
				words.Add(new Complete_Word(2, "gym", "gi-mnasio", 0, Group.GI));
				words.Add(new Complete_Word(2, "magic", "ma-gi-a", 1, Group.GI));
				words.Add(new Complete_Word(2, "jelly", "ge-latina", 0, Group.GE));
				words.Add(new Complete_Word(3, "fridge", "refri-ge-rador", 1, Group.GE));
				words.Add(new Complete_Word(3, "school_2", "cole-gi-o", 1, Group.GI));
				words.Add(new Complete_Word(3, "schedule_diary", "a-ge-nda", 1, Group.GE));
				break;
			case ActivitySlug.LIN_VIS_Complete_Word_3:
				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1, 3),
					new NorriRex.Level(2, 4)
				};
				// In the third activity the split phrase comes from localized text, split on '-'
				// the same way, and part 1 is hidden.
				words.Add(new Complete_Word(1, "rose", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_red_rose"), 1, Group.RED_F));
				words.Add(new Complete_Word(1, "earth", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_round_earth"), 1, Group.ROUND_F));
				words.Add(new Complete_Word(1, "shoe", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_shiny_shoe"), 1, Group.SHINY));
				words.Add(new Complete_Word(1, "blouse", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_blouse"), 1, Group.LIGHT_BLUE));
				words.Add(new Complete_Word(1, "book", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_book_open"), 1, Group.CLOSED));
				words.Add(new Complete_Word(1, "elephant", DataController.instance.GetTextActivities("LIN_VIS_CW3_p_elephant"), 1, Group.BIG));

				words.Add(new Complete_Word(2, "umbrella",         DataController.instance.GetTextActivities("LIN_VIS_CW3_p_umbrella_open"),1,Group.OPENED));
				words.Add(new Complete_Word(2, "towel_s",          DataController.instance.GetTextActivities("LIN_VIS_CW3_p_towels_folded"), 1, Group.FOLDED_F));
				words.Add(new Complete_Word(2, "ball_green",       DataController.instance.GetTextActivities("LIN_VIS_CW3_p_ball_green"),    1, Group.SMALL_F));
				words.Add(new Complete_Word(2, "ball",             DataController.instance.GetTextActivities("LIN_VIS_CW3_p_ball"),          1, Group.ROUND_2));
				words.Add(new Complete_Word(2, "ant",              DataController.instance.GetTextActivities("LIN_VIS_CW3_p_ant"),          1, Group.SMALL_F));
				break;
			default:
				break;
		}

		// Shuffled once, so the order of a level's words differs between runs.
		MathUtils.Shuffle(words);

		// adjust control sizes
		blockSize = widthCanvas / 6f;

		// top
		if (ttop != null) {
			ttop.cellSize = new Vector2(blockSize * 1.2f, blockSize * .8f);
		}

		// botton
		if (slug == ActivitySlug.LIN_VIS_Complete_Word_3) {
			// For a canvas 1200 wide, blockSize is 200. Standard tiles are then 240×160, the wider
			// adjective tiles 360×160, and spacing is 20.
			bottom.cellSize = new Vector2(blockSize * 1.8f, blockSize * .8f);
		} else {
			bottom.cellSize = new Vector2(blockSize * 1.2f, blockSize * .8f);
		}
		bottom.spacing = Vector2.one * blockSize / 10;

		// reference word
		card.cellSize = Vector2.one * blockSize * 2.4f;
		// The phrase drop area spans five blocks, e.g. 1000×200 when blockSize is 200.
		phrase.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 5f, blockSize);

		// ProceduralImage
		pig.Set(0f, blockSize / 10f);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Clears the phrase and destroys the previous word's tiles. Only active children of the
	/// template's parent are destroyed, so the inactive prefabDrag template survives and can be
	/// cloned again.
	/// </summary>
	void ClearGame()
	{
		phrase.text = "";
		foreach (Transform current in prefabDrag.transform.parent) {
			if (current.gameObject.activeInHierarchy) {
				Destroy(current.gameObject);
			}
		}
	}

	/// <summary>
	/// Runs one round. OnCorrect re-enters it after each correct answer, so this is also where
	/// level progress is checked.
	/// </summary>
	IEnumerator StartGame(float startDelay = .5f)
	{
		// Options stay hidden until the new tiles are placed and the instruction has played.
		cgOpts.alpha = 0f;
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);
		ClearGame();
        // When the level is won, currentLevel advances. Past the last level the controller is told
        // the challenge is finished, and no further word is set up.
        if (level.CheckIfWin()) {
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			if (currentLevel >= challengeLevels.Length) {
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
		}
        if (!ChallengeController.instance.finishChallenge) {
			ChallengeController.instance.ShowUICanvas();

			fontSize = Mathf.RoundToInt(blockSize / 2.5f);

			// Select current word
			int j = 0;
			foreach (Complete_Word w in words) {
				if ((w.level == currentLevel + 1) && (!w.picked)) {
					current = w;
					break;
				}
				j++;
			}
			words[j].picked = true;

			// set
			j = 0;
			phrase.fontSize = fontSize;

			// SET TEXT
			o3.completePhrase = "";
			o3.value = current.answer;
			foreach (string p in current.wordParts) {
				o3.completePhrase += p + " ";
				// The hidden part becomes one underscore per character, so "man-gue-ra" with
				// hidePosition 1 shows "man ___ ra" after trimming.
				if (j == current.hidePosition) {
					string hp = "";
					int wdLen = p.ToCharArray().Length;
					for (int h = 0; h < wdLen; h++)
						hp += "_";
					phrase.text += "<color=black>" + hp + "</color> ";
				} else {
					phrase.text += p + " ";
				}
				j++;
			}
			phrase.text = phrase.text.Trim();

			// iamgine
			string im = current.id;
			// Some word ids differ from their image names, so they are mapped before the "_1"
			// sprite is loaded.
			if (im == "cherry_2") im = "cherry";
			if (im == "school_2") im = "school";
			if (im == "earth") im = "planet";
			if (im == "towel_s") im = "towell";
			cardImage.sprite = vfs.Get<Sprite>(im + "_1");
            // The grid places the new tiles while enabled, and is disabled after a short wait so
            // it no longer repositions tiles while they are dragged.
            bottom.enabled = true;
			ua = new List<UIDragIA2>();
			// One tile per option. Each tile's DRAG child gets the option, the sound clip named
			// after the lowercased option, and the next colour.
			foreach (Group groups in current.GetAnswers()) {
				GameObject drag = Instantiate(prefabDrag, prefabDrag.transform.parent);
				foreach (Transform dx in drag.transform) {
					if (dx.name == "DRAG") {
						UIDragIA2 di = dx.GetComponent<UIDragIA2>();
						di.Set(groups, soundsVfs.Get<AudioClip>(groups.ToString().ToLower()), Vector2.one*blockSize, fontSize - 2, colors[colorIndex]);
						// Adjective tiles show localized names instead of the enum-derived label.
						if (slug == ActivitySlug.LIN_VIS_Complete_Word_3) {
							di.SetText(DataController.instance.GetTextNameCharacter(groups.ToString().ToLower()));
						}
						if (colorIndex < (colors.Length - 1)) {
							colorIndex++;
						} else {
							colorIndex = 0;
						}
						ua.Add(di);
					}
				}
				drag.gameObject.SetActive(true);
			}

			// instruction
			yield return new WaitForSeconds(.2f);
            bottom.enabled = false;
			string completeWord = "companion_drag_syllable_to_complete_word";
			if (slug == ActivitySlug.LIN_VIS_Complete_Word_3)
			{
				completeWord = "companion_drag_adjetive_that_belongs_to_image";
			}
			// Tiles become draggable only after the instruction message's duration; EnableDrag
			// also records each tile's start position.
			yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID(completeWord, soundsVfs));
			foreach (UIDragIA2 temp in ua) {
				temp.EnableDrag();
			}
			// The syllable activities then say the word aloud; the adjective activity plays its
			// phrase only after a correct answer.
			if (slug != ActivitySlug.LIN_VIS_Complete_Word_3) {
				aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(current.id));
			}

			yield return new WaitForSeconds(.5f);
            // show    
            cgOpts.alpha = 1f;
		}
	}

	private string UNAME_AC = "";
	/// <summary>
	/// Resets UNAME_AC to the base code for the current slug. It runs at the start of each result,
	/// so the answer suffix added afterwards does not pile up.
	/// </summary>
	private void SetACBySlug()
	{
		switch (slug) {
			case ActivitySlug.LIN_VIS_Complete_Word_1:
				UNAME_AC = "UAC_COWOR1";
				break;
			case ActivitySlug.LIN_VIS_Complete_Word_2:
				UNAME_AC = "UAC_COWOR2";
				break;
			case ActivitySlug.LIN_VIS_Complete_Word_3:
				UNAME_AC = "UAC_RACC3";
				break;
		}
	}
	/// <summary>
	/// Locks all tiles, records a correct result and plays success audio. The next round starts
	/// through StartGame after the audio sequence plus one second.
	/// </summary>
	public void OnCorrect(Group v)
	{
		SetACBySlug();
		if (slug != ActivitySlug.LIN_VIS_Complete_Word_3)
		{
			// For the first activity with answer GUE, the code sent is "UAC_COWOR1GUE".
			UNAME_AC += current.answer.ToString().ToUpper();
		}
    	float totalAduioClipDuration = 0;
	    foreach (UIDragIA2 dir in ua) {
	        dir.DisableDrag();
	    }
		Debug.Log("<challenge> OnCorrect() " + current.id + " " + current.answer.ToString() + " " + UNAME_AC);
		if (!string.IsNullOrEmpty(UNAME_AC)) {
			ChallengeController.instance.SetOptionInCard(current.id.ToLower(), true, UNAME_AC);
		}
		// Replaced by the sequence duration below; the next round waits that long plus one second.
		totalAduioClipDuration = 1f;
		if (slug == ActivitySlug.LIN_VIS_Complete_Word_3)
		{
			// The adjective activity also plays the phrase clip "p_" plus the word id, between the
			// success sound and the congratulation.
			totalAduioClipDuration = m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            	GetAudioClip("Touch/card_success", "EN"),
				soundsVfs.Get<AudioClip>("p_" + current.id),
				ChallengeController.instance.GetAudioClipRandomCongratulation(false)
        	});
		}
		else
		{
			totalAduioClipDuration = m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            	GetAudioClip("Touch/card_success", "EN"),
				ChallengeController.instance.GetAudioClipRandomCongratulation(false)
        	});
		}
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        StartCoroutine(StartGame(totalAduioClipDuration + 1f));
	}

	/// <summary>
	/// Records a wrong result and plays the wrong and try-again sounds. Tiles stay enabled and no
	/// new round starts, so the child retries the same word.
	/// </summary>
	public void OnWrong(Group v)
	{
		SetACBySlug();
		if (slug != ActivitySlug.LIN_VIS_Complete_Word_3)
		{
			UNAME_AC += current.answer.ToString().ToUpper();
		}
		if (!string.IsNullOrEmpty(UNAME_AC)) {
			ChallengeController.instance.SetOptionInCard(current.id.ToLower(), false, UNAME_AC);
		}
		Debug.Log("<challenge> OnWrong() " + current.id + " " + current.answer.ToString() + " " + UNAME_AC);
		m_audioPlayer.PlaySequence(aEnv, new AudioClip[] {
            GetAudioClip("Touch/card_wrong", "EN"),
			ChallengeController.instance.GetAudioClipTryAgain()
        });
    }
}
