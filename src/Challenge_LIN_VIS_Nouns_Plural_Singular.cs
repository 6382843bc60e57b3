/*
 * A Unity challenge about singular and plural nouns, run as three levels. Levels 0 and 1 fill a
 * shelf with sticker objects from a word list and ask the player to drop every copy of one named
 * noun into a drop zone; level 1 also asks for a singular or plural choice. Level 2 deals
 * scrambled word tiles to be placed in order into a phrase. Start sets up asset lookups, word data
 * and layout sizes, then launches StartGame, which clears the last round, checks for a level win
 * and builds the next round from currentLevel. The public drop and validate methods end in
 * OnDropCorrect or OnDropWrong, and both start StartGame again, so every answer is followed by a
 * fresh round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Nouns_Plural_Singular : Challenge
{
	public enum ActivitySlug
	{
		LIN_VIS_Nouns_Plural_Singular
	}

	/// <summary>
	/// Pairs the correct word order with distractor tiles; sequence gives both the number of drop
	/// slots and the order Validate03 expects.
	/// </summary>
	public class PhraseOrder
	{
		public string[] sequence;

		public string[] distractors;

		public PhraseOrder(string[] sequence, string[] distractors)
		{
			this.sequence = sequence;
			this.distractors = distractors;
		}

		/// <summary>
		/// Builds a new list from sequence followed by distractors and shuffles it, so two
		/// three-word arrays give six tiles in random order while the arrays themselves stay
		/// untouched.
		/// </summary>
		public string[] GetAllWordsScrambled()
		{
			List<string> list = new List<string>();
			foreach (string word in sequence)
			{
				list.Add(word);
			}
			foreach (string distractor in distractors)
			{
				list.Add(distractor);
			}
			MathUtils.Shuffle(list);
			return list.ToArray();
		}
	}

	/// <summary>
	/// Indexes challengeLevels and selects the branch in StartGame (0, 1 or 2); it advances only
	/// when the current level reports a win.
	/// </summary>
	[Header("===== LIN_VIS_Nouns_Plural_Singular =====")]
	public int currentLevel;

	public static Challenge_LIN_VIS_Nouns_Plural_Singular instance;

	public ActivitySlug slug;

	public GameObject part1;

	public GameObject part2;

	/// <summary>
	/// Keeps the general introductory message to the first round shown; later rounds only play
	/// their own instruction.
	/// </summary>
	private bool onceInstruction;

	public Image[] shelfes;

	[Header("===== 01/02 =====")]
	public RectTransform g01_rtShelf;

	public GameObject g01_shelfObject;

	public GameObject g01_dropZoneObject;

	public RectTransform g01_dropZone;

	public GridLayoutGroup g01_buttonsContainer;

	public Text g01_targetText;

	public Image g01_droppedImageIcon;

	public Text buttonValidate;

	public Text buttonSingular;

	public Text buttonPlural;

	public GridLayoutGroup glgOptionsBottom;

	public RectTransform rectButtonReady;

	public Text[] resize;

	/// <summary>
	/// How many times the base word appears in the round's list, counted before "_s" is appended;
	/// the validators require exactly this many drops.
	/// </summary>
	private int wordRepeatedTimes;

	/// <summary>
	/// The base word, with "_s" appended when it appears more than once; the validators strip "_s"
	/// before comparing it with dropped ids.
	/// </summary>
	private string pickedWord;

	/// <summary>
	/// One cursor shared by words01 and words02; StartGame sets it back to 0 on a level win, so
	/// level 1 starts from its first list.
	/// </summary>
	private int selected01;

	public Image dropBlock;

	/// <summary>
	/// Captured in Start so each level 1 round can undo the tint left by a singular or plural
	/// choice.
	/// </summary>
	private Color32 dropBlockColorInitial;

	public GameObject buttons;

	[Header("===== 03 =====")]
	public GameObject toDrag;

	public RectTransform g03_shelfObject;

	public RectTransform g03_dropObject;

	private PhraseOrder currentPhrase;

	/// <summary>
	/// Position of the next phrase; once it reaches phrases.Count, the list is reshuffled and the
	/// cursor starts again at 0.
	/// </summary>
	private int phraseIndex;

	public GridLayoutGroup g03_shelf;

	public GridLayoutGroup g03_DropObjs;

	public Button g03_btnConfirm;

	private AudioPlayer m_audioPlayer;

	private CanvasGroup m_canvasGroupMain;

	private List<PhraseOrder> phrases = new List<PhraseOrder>();

	private NorriRex.Level[] challengeLevels;

	private NorriRex.Level level;

	private VFS vfs;

	private VFS soundsVfs;

	private float blockSize;

	private List<string>[] words01;

	private List<string>[] words02;

	/// <summary>
	/// Ids dropped into the zone this round; ClearGame resets it, and both level 0 and level 1
	/// validators read it.
	/// </summary>
	private List<string> objectsPutted = new List<string>();

	private ProceduralImageGroup m_proceduralImageGroup;

	private string UNAME_AC = "";

	/// <summary>
	/// Holds "singular" or "plural" after a choice in level 1; ClearGame empties it each round.
	/// </summary>
	private string setNouns02;

	/// <summary>
	/// Counts calls to DroppedInPhrase this round; the confirm button is enabled once it reaches 3.
	/// </summary>
	private int droppedCount;

	/// <summary>
	/// Registers the static instance and adds an AudioPlayer if none is attached, so OnDropCorrect
	/// and OnDropWrong can always play sequences; also caches the components Start resizes and
	/// hides.
	/// </summary>
	private void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		if (m_audioPlayer == null)
		{
			m_audioPlayer = base.gameObject.AddComponent<AudioPlayer>();
		}
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	private void Start()
	{
		// Runs before any path below is built from DataController.lang, so on the Windows player
		// every language folder resolves to ES.
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			DataController.lang = DataController.LANGUAGE.ES;
		}
		UIViewsController.instance.companionMsg.SetSytaroBanner();
		Challenge.complexity = TypeComplexity.Moderate;
		vfs = new VFS();
		soundsVfs = new VFS();
		// With an asset bundle manager present, lookups use bundle-relative roots; otherwise they
		// use folder paths. Later code only asks the two VFS objects for assets by name.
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
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/textures/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/prefabs/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Nouns_Plural_Singular/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}
		GetSizesCanvas(base.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		switch (slug)
		{
		case ActivitySlug.LIN_VIS_Nouns_Plural_Singular:
			// One entry per level; the array index matches currentLevel.
			challengeLevels = new NorriRex.Level[3]
			{
				new NorriRex.Level(1, 3),
				new NorriRex.Level(2, 3),
				new NorriRex.Level(3, 3)
			};
			// Each inner list is one level 0 round, and each entry becomes one shelf sticker. A
			// word listed n times gives n stickers, so three "shovel" entries mean picking shovel
			// needs three drops.
			words01 = new List<string>[5]
			{
				new List<string>
				{
					"sailboat",
					"sailboat",
					"shovel",
					"shovel",
					"shovel",
					"sun"
				},
				new List<string>
				{
					"leaf",
					"leaf",
					"leaf",
					"leaf",
					"octopus",
					"fish"
				},
				new List<string>
				{
					"sailboat",
					"sailboat",
					"shovel",
					"shovel",
					"shovel",
					"fish"
				},
				new List<string>
				{
					"sailboat",
					"sailboat",
					"shovel",
					"shovel",
					"shovel",
					"octopus"
				},
				new List<string>
				{
					"leaf",
					"leaf",
					"leaf",
					"leaf",
					"octopus",
					"fish"
				}
			};
			words02 = new List<string>[4]
			{
				new List<string>
				{
					"star",
					"ant",
					"ant",
					"pineapple",
					"pineapple",
					"bill"
				},
				new List<string>
				{
					"star",
					"ball",
					"ball",
					"ant",
					"ant",
					"dice"
				},
				new List<string>
				{
					"star",
					"ball",
					"ball",
					"pineapple",
					"pineapple",
					"dice"
				},
				new List<string>
				{
					"star",
					"ball",
					"ball",
					"ant",
					"ant",
					"bill"
				}
			};
			// The first array is the correct phrase order; the second holds the distractor tiles.
			// The strings are keys for tile text and audio clips.
			phrases.Add(new PhraseOrder(new string[3] { "the_la", "frog", "croak" }, new string[3] { "the_la", "ship", "sails" }));
			phrases.Add(new PhraseOrder(new string[3] { "the_los", "dolphin_s", "swims_2" }, new string[3] { "the", "ship_s", "sails" }));
			phrases.Add(new PhraseOrder(new string[3] { "the", "dog", "barks" }, new string[3] { "the_la", "motorcycle_s", "red_f" }));
			phrases.Add(new PhraseOrder(new string[3] { "the", "rabbit", "jumps" }, new string[3] { "the_la", "rat", "to_fly" }));
			phrases.Add(new PhraseOrder(new string[3] { "the_los", "panda_s", "sleeps" }, new string[3] { "the_la", "bears_f", "eats" }));
			phrases.Add(new PhraseOrder(new string[3] { "the", "scientific", "researches" }, new string[3] { "the_las", "teacher", "runs" }));
			MathUtils.Shuffle(phrases);
			break;
		}
		// Every size below scales from a quarter of the canvas width, read after GetSizesCanvas
		// has run. For a width of 1600, blockSize is 400: the shelf is 1280x1120, phrase tiles are
		// 320x~114, and fonts are 50.
		blockSize = widthCanvas / 4f;
		g01_rtShelf.sizeDelta = new Vector2(blockSize * 3.2f, blockSize * 2.8f);
		g03_shelfObject.transform.parent.GetComponent<RectTransform>().sizeDelta = g01_rtShelf.sizeDelta;
		g03_shelf.cellSize = new Vector2(blockSize * 0.8f, blockSize / 3.5f);
		// Drop slots are 20% larger than the tiles dropped into them, and their colliders below
		// are half the tile size.
		g03_DropObjs.cellSize = g03_shelf.cellSize * 1.2f;
		g03_shelf.spacing = Vector2.one * blockSize / 8f;
		g03_DropObjs.spacing = g03_shelf.spacing;
		g03_shelfObject.transform.GetComponent<BoxCollider2D>().size = g03_shelf.cellSize;
		g03_dropObject.transform.GetComponent<BoxCollider2D>().size = g03_shelf.cellSize / 2f;
		g03_shelfObject.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 8f);
		g03_dropObject.transform.GetChild(0).GetComponent<Text>().fontSize = Mathf.RoundToInt(blockSize / 8f);
		GridLayoutGroup shelfGrid = g01_shelfObject.transform.parent.GetComponent<GridLayoutGroup>();
		shelfGrid.cellSize = Vector2.one * blockSize * 0.8f;
		shelfGrid.spacing = new Vector2(blockSize / 6f, blockSize / 3f);
		g01_shelfObject.GetComponent<BoxCollider2D>().size = Vector2.one * blockSize * 0.7f;
		g01_dropZone.sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 1.2f);
		g01_dropZone.GetChild(0).GetComponent<GridLayoutGroup>().cellSize = Vector2.one * blockSize / 2.5f;
		g01_dropZone.GetChild(0).GetComponent<BoxCollider2D>().size = Vector2.one * blockSize / 3f;
		g01_buttonsContainer.cellSize = new Vector2(blockSize * 1.5f, blockSize / 2.5f);
		g01_buttonsContainer.spacing = Vector2.one * blockSize * 0.1f;
		buttonValidate.text = DataController.instance.GetTextUI("ui_ready");
		buttonPlural.text = DataController.instance.GetTextNameCharacter("plural");
		buttonSingular.text = DataController.instance.GetTextNameCharacter("singular");
		g01_dropZone.transform.parent.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * blockSize * 1.5f;
		g01_dropZone.transform.parent.GetComponent<GridLayoutGroup>().spacing = Vector2.one * blockSize * 0.2f;
		m_proceduralImageGroup.Set(blockSize / 20f, blockSize / 15f);
		g01_droppedImageIcon.gameObject.SetActive(value: false);
		rectButtonReady.sizeDelta = new Vector2(blockSize, blockSize / 3f);
		// Read here before any round can tint the block.
		dropBlockColorInitial = dropBlock.color;
		foreach (Text text in resize)
		{
			text.fontSize = Mathf.RoundToInt(blockSize / 8f);
		}
		// The main group stays hidden and non-interactive until StartGame has built the first
		// round.
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;
		part1.SetActive(value: true);
		part2.SetActive(value: false);
		foreach (Image image in shelfes)
		{
			image.sprite = vfs.Get<Sprite>("wood_shelf_bg");
		}
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
		ClearGame();
		StartCoroutine(StartGame(0.5f));
	}

	/// <summary>
	/// Removes the last round's instances. Shelf children are destroyed unless named "CLONE". In
	/// the other containers only active children are destroyed, so inactive templates, such as the
	/// dropped icon hidden in Start, stay available to Instantiate.
	/// </summary>
	private void ClearGame()
	{
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0f;
		foreach (Transform item in g01_shelfObject.transform.parent)
		{
			if (item.gameObject.name != "CLONE")
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		foreach (Transform item in g01_droppedImageIcon.transform.parent)
		{
			if (item.gameObject.activeInHierarchy)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		foreach (Transform item in g03_dropObject.transform.parent)
		{
			if (item.gameObject.activeInHierarchy)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		foreach (Transform item in g03_shelfObject.transform.parent)
		{
			if (item.gameObject.activeInHierarchy)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		objectsPutted = new List<string>();
		droppedCount = 0;
		setNouns02 = "";
	}

	/// <summary>
	/// Captures the current level before the delay, so the win check uses the level just played. On
	/// a win it resets the list cursor, advances currentLevel, sets the finish flag after the last
	/// level and shows the level-complete view before the next level's round is built.
	/// </summary>
	private IEnumerator StartGame(float startDelay = 0.5f)
	{
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);
		ClearGame();
		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			selected01 = 0;
			currentLevel++;
			if (currentLevel >= challengeLevels.Length)
			{
				UnityEngine.Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}
		// No new round is built once the finish flag is set.
		if (!ChallengeController.instance.finishChallenge)
		{
			GridLayoutGroup glg = null;
			string instruction = "";
			List<string> list = new List<string>();
			switch (currentLevel)
			{
			case 0:
				glgOptionsBottom.constraintCount = 1;
				buttons.SetActive(value: false);
				instruction = "companion_drag_amount_sust";
				buttonSingular.transform.parent.gameObject.SetActive(value: false);
				buttonPlural.transform.parent.gameObject.SetActive(value: false);
				buttonValidate.transform.parent.GetComponent<Button>().interactable = false;
				glg = g01_shelfObject.transform.parent.GetComponent<GridLayoutGroup>();
				glg.enabled = true;
				list = words01[selected01];
				// Moves to the next list; after the last list, the lists are reshuffled and the
				// cursor wraps to 0.
				if (selected01 < words01.Length - 1)
				{
					selected01++;
				}
				else
				{
					MathUtils.Shuffle(words01);
					selected01 = 0;
				}
				// With {sailboat, sailboat, shovel, shovel, shovel, sun}, picking "shovel" counts
				// 3 and becomes "shovel_s" for the plural name; picking "sun" counts 1 and stays
				// "sun".
				pickedWord = list[UnityEngine.Random.Range(0, list.Count)];
				wordRepeatedTimes = 0;
				foreach (string word in list)
				{
					if (word == pickedWord)
					{
						wordRepeatedTimes++;
					}
				}
				if (wordRepeatedTimes > 1)
				{
					pickedWord += "_s";
				}
				MathUtils.Shuffle(list);
				g01_targetText.text = DataController.instance.GetTextNameCharacter(pickedWord);
				foreach (string word in list)
				{
					NPS_Shelf_Object shelfObject = UnityEngine.Object.Instantiate(g01_shelfObject, g01_shelfObject.transform.parent).GetComponent<NPS_Shelf_Object>();
					// The sprite is looked up as "sticker_<word>_1", and the plain word is passed
					// as the object's id.
					shelfObject.Set(vfs.Get<Sprite>("sticker_" + word + "_1"), word, blockSize);
					shelfObject.gameObject.SetActive(value: true);
				}
				break;
			case 1:
				glgOptionsBottom.constraintCount = 2;
				buttons.SetActive(value: true);
				instruction = "companion_drag_amount_sust_and_validate";
				buttonSingular.transform.parent.gameObject.SetActive(value: true);
				buttonPlural.transform.parent.gameObject.SetActive(value: true);
				buttonSingular.transform.parent.GetComponent<Button>().interactable = false;
				buttonPlural.transform.parent.GetComponent<Button>().interactable = false;
				buttonValidate.transform.parent.gameObject.SetActive(value: false);
				dropBlock.color = dropBlockColorInitial;
				glg = g01_shelfObject.transform.parent.GetComponent<GridLayoutGroup>();
				glg.enabled = true;
				// Same round setup as level 0, but drawn from words02 and with the singular and
				// plural buttons disabled until something is dropped.
				list = words02[selected01];
				if (selected01 < words02.Length - 1)
				{
					selected01++;
				}
				else
				{
					MathUtils.Shuffle(words02);
					selected01 = 0;
				}
				pickedWord = list[UnityEngine.Random.Range(0, list.Count)];
				wordRepeatedTimes = 0;
				foreach (string word in list)
				{
					if (word == pickedWord)
					{
						wordRepeatedTimes++;
					}
				}
				if (wordRepeatedTimes > 1)
				{
					pickedWord += "_s";
				}
				MathUtils.Shuffle(list);
				g01_targetText.text = DataController.instance.GetTextNameCharacter(pickedWord);
				foreach (string word in list)
				{
					NPS_Shelf_Object shelfObject = UnityEngine.Object.Instantiate(g01_shelfObject, g01_shelfObject.transform.parent).GetComponent<NPS_Shelf_Object>();
					shelfObject.Set(vfs.Get<Sprite>("sticker_" + word + "_1"), word, blockSize);
					shelfObject.gameObject.SetActive(value: true);
				}
				break;
			case 2:
			{
				string[] words;
				// Switches to the second panel; tiles come from sequence plus distractors, and one
				// empty slot is made per sequence word.
				instruction = "companion_drag_drop_shelf_phrase";
				part1.SetActive(value: false);
				part2.SetActive(value: true);
				glg = g03_shelfObject.transform.parent.GetComponent<GridLayoutGroup>();
				glg.enabled = true;
				if (phraseIndex >= phrases.Count)
				{
					MathUtils.Shuffle(phrases);
					phraseIndex = 0;
				}
				currentPhrase = phrases[phraseIndex];
				phraseIndex++;
				words = currentPhrase.GetAllWordsScrambled();
				foreach (string word in words)
				{
					NPS_Word_Drag wordDrag = UnityEngine.Object.Instantiate(toDrag, toDrag.transform.parent).GetComponent<NPS_Word_Drag>();
					wordDrag.Set(word);
					wordDrag.gameObject.SetActive(value: true);
				}
				words = currentPhrase.sequence;
				foreach (string text in words)
				{
					UnityEngine.Object.Instantiate(g03_dropObject.gameObject, g03_dropObject.transform.parent).gameObject.SetActive(value: true);
				}
				g03_btnConfirm.interactable = false;
				break;
			}
			}
			m_canvasGroupMain.alpha = 1f;
			ChallengeController.instance.ShowUICanvas();
			float messageDuration = 0f;
			// Without the intro, messageDuration stays 0, so the wait before the instruction is
			// skipped.
			if (!onceInstruction)
			{
				messageDuration = UIViewsController.instance.companionMsg.ShowMessageByID("companion_play_with_sing_plur", soundsVfs);
				onceInstruction = true;
			}
			yield return new WaitForSeconds(0.1f);
			// The grid lays out the new children during the short wait and is then disabled, so
			// the positions it gave stay fixed while items are dragged out or added.
			glg.enabled = false;
			m_canvasGroupMain.interactable = true;
			yield return new WaitForSeconds(messageDuration);
			messageDuration = UIViewsController.instance.companionMsg.ShowMessageByID(instruction, soundsVfs);
			yield return new WaitForSeconds(messageDuration);
		}
	}

	/// <summary>
	/// Adds a copy of the icon template showing the dropped sprite and records its id. Level 0 then
	/// enables Ready; level 1 enables the singular and plural buttons, and Ready appears only after
	/// one of them is pressed.
	/// </summary>
	public void PutObject01(string id, Sprite spr)
	{
		Image droppedIcon = UnityEngine.Object.Instantiate(g01_droppedImageIcon.gameObject, g01_droppedImageIcon.gameObject.transform.parent).GetComponent<Image>();
		droppedIcon.sprite = spr;
		droppedIcon.gameObject.SetActive(value: true);
		objectsPutted.Add(id);
		switch (currentLevel)
		{
		case 0:
			buttonValidate.transform.parent.GetComponent<Button>().interactable = true;
			break;
		case 1:
			buttonSingular.transform.parent.GetComponent<Button>().interactable = true;
			buttonPlural.transform.parent.GetComponent<Button>().interactable = true;
			break;
		}
	}

	/// <summary>
	/// Fails on the first dropped id that differs from the base word, then on a count mismatch.
	/// With "shovel_s" and 3 required, three shovel drops pass, while two shovels or any sun drop
	/// fail. An empty list fails because the count is 0.
	/// </summary>
	public void Validate01()
	{
		foreach (string item in objectsPutted)
		{
			if (item != pickedWord.Replace("_s", ""))
			{
				OnDropWrong(pickedWord);
				return;
			}
		}
		if (objectsPutted.Count != wordRepeatedTimes)
		{
			OnDropWrong(pickedWord);
		}
		else
		{
			OnDropCorrect(pickedWord);
		}
	}

	/// <summary>
	/// Tints the drop block with the singular button's colour, reveals Ready and records the choice
	/// for Validate02.
	/// </summary>
	public void ValidateIsSingular02()
	{
		PlaySound("singular");
		dropBlock.color = buttonSingular.transform.parent.GetComponent<Image>().color;
		buttonValidate.transform.parent.gameObject.SetActive(value: true);
		setNouns02 = "singular";
	}

	public void ValidateIsPlural02()
	{
		PlaySound("plural");
		dropBlock.color = buttonPlural.transform.parent.GetComponent<Image>().color;
		buttonValidate.transform.parent.gameObject.SetActive(value: true);
		setNouns02 = "plural";
	}

	/// <summary>
	/// Applies the level 0 checks, then requires the choice to fit the count: "singular" needs
	/// exactly 1 drop and "plural" more than 1. Two ant drops pass only after Plural was pressed.
	/// </summary>
	public void Validate02()
	{
		foreach (string item in objectsPutted)
		{
			if (item != pickedWord.Replace("_s", ""))
			{
				OnDropWrong(pickedWord);
				return;
			}
		}
		if (objectsPutted.Count != wordRepeatedTimes)
		{
			OnDropWrong(pickedWord);
		}
		else if (setNouns02 == "singular" && objectsPutted.Count != 1)
		{
			OnDropWrong(pickedWord);
		}
		else if (setNouns02 == "plural" && objectsPutted.Count <= 1)
		{
			OnDropWrong(pickedWord);
		}
		else
		{
			OnDropCorrect(pickedWord);
		}
	}

	/// <summary>
	/// The id is not read; only the number of drops matters, and 3 matches the three-word sequences
	/// listed in Start.
	/// </summary>
	public void DroppedInPhrase(string id)
	{
		droppedCount++;
		if (droppedCount >= 3)
		{
			g03_btnConfirm.interactable = true;
		}
	}

	/// <summary>
	/// Walks the active slots in order and compares each slot's first child name with the sequence
	/// word at the same position, so one misplaced tile makes the whole phrase wrong. Inactive
	/// children, such as the template, do not advance the index.
	/// </summary>
	public void Validate03()
	{
		int slotIndex = 0;
		bool mismatch = false;
		foreach (Transform item in g03_dropObject.transform.parent)
		{
			if (item.gameObject.activeInHierarchy)
			{
				if (item.GetChild(0).name != currentPhrase.sequence[slotIndex])
				{
					mismatch = true;
				}
				slotIndex++;
			}
		}
		if (mismatch)
		{
			OnDropWrong("phrase");
		}
		else
		{
			OnDropCorrect("phrase");
		}
	}

	/// <summary>
	/// Does nothing when the clip is not found under soundsVfs.
	/// </summary>
	public void PlaySound(string id)
	{
		AudioClip audioClip = soundsVfs.Get<AudioClip>(id);
		if (audioClip != null)
		{
			UnityEngine.Debug.Log("<sound>Play " + id);
			aEnv.PlayOneShot(audioClip);
		}
	}

	/// <summary>
	/// For the only slug, this assigns an empty string, so the card updates in OnDropCorrect and
	/// OnDropWrong are skipped.
	/// </summary>
	private void SetACBySlug()
	{
		switch (slug)
		{
		case ActivitySlug.LIN_VIS_Nouns_Plural_Singular:
			UNAME_AC = "";
			break;
		}
	}

	/// <summary>
	/// Locks input, plays success audio, moves the level bar and schedules the next round. At level
	/// 2 the three phrase words are read back between the success sound and the congratulation.
	/// </summary>
	public void OnDropCorrect(string id)
	{
		m_canvasGroupMain.interactable = false;
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, correct: true, UNAME_AC);
		}
		float delay = 1f;
		if (currentLevel == 2)
		{
			delay = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[5]
			{
				GetAudioClip("Touch/card_success"),
				soundsVfs.Get<AudioClip>(currentPhrase.sequence[0]),
				soundsVfs.Get<AudioClip>(currentPhrase.sequence[1]),
				soundsVfs.Get<AudioClip>(currentPhrase.sequence[2]),
				ChallengeController.instance.GetAudioClipRandomCongratulation()
			});
		}
		else
		{
			delay = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2]
			{
				GetAudioClip("Touch/card_success"),
				ChallengeController.instance.GetAudioClipRandomCongratulation()
			});
		}
		UIViewsController.instance.companionMsg.HideMessageNow();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		// The delay is the length returned by PlaySequence plus 0.3 s, so a 2.5 s sequence starts
		// the next round 2.8 s later.
		StartCoroutine(StartGame(delay + 0.3f));
	}

	/// <summary>
	/// Locks input, plays the wrong sound and a try-again clip, and builds a new round after a
	/// fixed 3 s without moving the level bar; the same round is not offered again.
	/// </summary>
	public void OnDropWrong(string id)
	{
		m_canvasGroupMain.interactable = false;
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(id, correct: false, UNAME_AC);
		}
		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[2]
		{
			GetAudioClip("Touch/card_wrong"),
			ChallengeController.instance.GetAudioClipTryAgain()
		});
		StartCoroutine(StartGame(3f));
	}
}
