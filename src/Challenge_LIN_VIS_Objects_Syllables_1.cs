/*
 * Runs a syllable-sum picture challenge in three variants chosen by the static activitySlug. The
 * player hears and sees a syllable added to the name of a 3D object, then must tap the card whose
 * word is the answer. Start sets up per-language asset lookups, fills the answer list (plus) and
 * the filler list (fillWords) for the chosen variant, routes the 3D camera into the UI, and
 * launches the StartGame coroutine. StartGame runs the round loop: it checks the level result,
 * advances currentLevel, picks an unused answer, builds a shuffled card grid, plays the spoken sum
 * while fading in the plus panels, reads each card aloud, and then enables tapping. Cards report
 * back through OnTouchCorrectCard, which restarts StartGame after feedback, or
 * OnTouchIncorrectCard, which only plays feedback; the picked flags on SylWord entries keep a used
 * answer or filler from being offered again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Objects_Syllables_1 : Challenge
{
	/// <summary>
	/// Static, so its value carries over between instances of this challenge; Start replaces an
	/// empty value with the third variant's slug before choosing content.
	/// </summary>
	public static string activitySlug = "";

	[Header("== GAME ==")]
	private string UNAME_AC = "";

	/// <summary>
	/// Renders the 3D object into the render texture loaded in Start; every RawImage in rawExps
	/// shows that same texture.
	/// </summary>
	public Camera cam3D;
	public RawImage[] rawExps;

	public RectTransform rectOptionsContainer;
	/// <summary>
	/// Each entry's width is recomputed per round from the syllable length, so the box grows with
	/// the text.
	/// </summary>
	public RectTransform[] rectSyllable;

	public GameObject cardPrefab;

	//plus UI
	public GameObject plusContainer;
	/// <summary>
	/// Second plus panel: variants 2 and 3 show it, while variant 1 shows plusContainer.
	/// </summary>
	public GameObject plusContainer2;
	/// <summary>
	/// plusA–plusD fade in one by one in step with the variant 1 audio sequence; plusA2–plusD2 do
	/// the same for variants 2 and 3. ClearGame resets all of them to transparent.
	/// </summary>
	public CanvasGroup plusA;

	public CanvasGroup plusB;
	public CanvasGroup plusC;
	public CanvasGroup plusD;

	public CanvasGroup plusA2;
	public CanvasGroup plusB2;
	public CanvasGroup plusC2;
	public CanvasGroup plusD2;

	/// <summary>
	/// Kept at alpha 0 while the instructions play, and faded to 1 only after the spoken sum, so
	/// cards appear after the question.
	/// </summary>
	public CanvasGroup rectOptionsContainerCanvasGroup;

	//show syllable
	public Text[] syllableText;

	//3D
	public GameObject canvas3DExperience;

	/// <summary>
	/// Pairs an answer word with one of its syllables and an object ("experience") whose spoken
	/// name is combined with that syllable in the instruction.
	/// </summary>
	[System.Serializable]
	public class SyllablePlus
	{
		public SylWord word;
		public string syllable;
		public SylWord experience;
		/// <summary>
		/// The syllable index is clamped at the top only. For example, a word with 2 syllables
		/// asked for index 3 uses index 1, its last syllable; a negative index is not adjusted.
		/// </summary>
		public SyllablePlus(SylWord _word, int _syllableToUse, SylWord _experience)
		{
			_syllableToUse = _syllableToUse > _word.syllables.Count - 1 ? _word.syllables.Count - 1 : _syllableToUse;
			this.word = _word;
			this.syllable = _word.syllables[_syllableToUse];
			this.experience = _experience;
		}
	}

	//To just list of syllables avaible to select + an specific syllable to concatenate at the end of the word to def the object
	private List<SyllablePlus> plus = new List<SyllablePlus>();

	//just a list of random words
	private List<SylWord> fillWords = new List<SylWord>();

	//Challenge Logic
	private SyllablePlus currentPlus;
	/// <summary>
	/// Rebuilt each round; the touch handlers and the read-aloud loop walk this list to toggle card
	/// interaction.
	/// </summary>
	private List<ChallengeCard> cardsInGame = new List<ChallengeCard>();

	/// <summary>
	/// Supplies ShuffleArray and PlayAudioSecuence; taken from this same GameObject in Awake.
	/// </summary>
	private SyllableController m_syllableController;
	private GridLayoutGroup m_gridLayoutGroup;

	//amount of levels to complete
	private NorriRex.Level[] challengeLevels = null;
	/// <summary>
	/// Card count per level, indexed like challengeLevels; StartGame derives the number of fillers
	/// from it.
	/// </summary>
	private int[] challengeLevelsOptions = null;
	/// <summary>
	/// The level being played, set at the top of StartGame before currentLevel may advance, so
	/// CheckIfWin judges the level just played.
	/// </summary>
	NorriRex.Level level;

	/// <summary>
	/// vfs resolves sprites, 3D prefabs and the render texture; soundsVfs resolves instruction
	/// audio; syllablesVfs resolves teacher syllable audio; experiencesVfs resolves spoken object
	/// names.
	/// </summary>
	private VFS vfs;
	private VFS soundsVfs;
	private VFS syllablesVfs;
	private VFS experiencesVfs;
	private GameObject obj3d;

	/// <summary>
	/// Zero-based index into challengeLevels; SylWord levels are one-based, so rounds filter words
	/// with level == currentLevel + 1.
	/// </summary>
	private int currentLevel = 0;
	/// <summary>
	/// Card cell side in canvas units, capped at 100 wherever it is set.
	/// </summary>
	private float cardRatio;
	private float sizeWidth;

	/// <summary>
	/// Caches components before Start runs, because Start and StartGame rely on both.
	/// </summary>
	void Awake()
	{
		this.m_syllableController = base.GetComponent<SyllableController>();
		this.m_gridLayoutGroup = this.rectOptionsContainer.GetComponent<GridLayoutGroup>();
	}

	/// <summary>
	/// Challenge setup runs once: asset locations, variant content, level bar, the 3D render
	/// target, then the first round after 0.5 s.
	/// </summary>
	private void Start()
	{
		Challenge.complexity = Challenge.TypeComplexity.Moderate;


		this.vfs = new VFS();
		this.soundsVfs = new VFS();
		this.syllablesVfs = new VFS();
		this.experiencesVfs = new VFS();

		this.vfs = new VFS();
		this.soundsVfs = new VFS();

		// With an asset-bundle manager present, locations are bundle-relative and keyed by the
		// upper-cased language code; otherwise the local AssetBundle folders are used, including
		// folders named by the fixed variant and by activitySlug.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;
			syllablesVfs.useAB = true;
			experiencesVfs.useAB = true;


			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

			syllablesVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");

			experiencesVfs.AddLocation("/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}
		else
		{

			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Objects_Syllables_1/");

			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Objects_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Objects_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");

			vfs.AddLocation("AssetBundle/Challenges/" + Challenge_LIN_VIS_Objects_Syllables_1.activitySlug + "/");
			vfs.AddLocation("AssetBundle/Challenges/" + Challenge_LIN_VIS_Objects_Syllables_1.activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("AssetBundle/Challenges/" + Challenge_LIN_VIS_Objects_Syllables_1.activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");

			syllablesVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");

			experiencesVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}


		// Reads the canvas size into widthCanvas, which SetSizeLayout needs before any card is
		// laid out.
		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Marks the challenge as started and starts the timer before content is built.
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();

		//define which challenge to play
		Challenge_LIN_VIS_Objects_Syllables_1.activitySlug = (Challenge_LIN_VIS_Objects_Syllables_1.activitySlug == "") ? "LIN_VIS_Objects_Syllables_3" : Challenge_LIN_VIS_Objects_Syllables_1.activitySlug;
		// Each case sets the result key passed to SetOptionInCard, shows the matching plus panel,
		// and fills plus and fillWords. An unknown slug leaves both lists and challengeLevels
		// unset.
		switch (Challenge_LIN_VIS_Objects_Syllables_1.activitySlug)
		{
			case "LIN_VIS_Objects_Syllables_1":
				UNAME_AC = "UAC_RSMSP1";

				plusContainer.SetActive(true);
				plusContainer2.SetActive(false);

				challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 2), new NorriRex.Level(2, 3), new NorriRex.Level(3, 3) };
				challengeLevelsOptions = new int[] { 4, 6, 6 };


				// Variant 1 passes syllable index 0, so the first syllable of the answer word is
				// the one spoken with the object name.
				plus.Add(new SyllablePlus(new SylWord(1, "koala"), 0, new SylWord(1, "wing")));
				plus.Add(new SyllablePlus(new SylWord(1, "padlock"), 0, new SylWord(1, "dice")));

				fillWords.Add(new SylWord(1, "chocolate"));
				fillWords.Add(new SylWord(1, "island"));
				fillWords.Add(new SylWord(1, "rocket"));
				fillWords.Add(new SylWord(1, "volcano"));
				fillWords.Add(new SylWord(1, "monkey"));
				fillWords.Add(new SylWord(1, "bat"));
				fillWords.Add(new SylWord(1, "camel"));
				fillWords.Add(new SylWord(1, "piranha"));
				fillWords.Add(new SylWord(1, "tomato"));



				plus.Add(new SyllablePlus(new SylWord(2, "curtain"), 0, new SylWord(2, "tub")));
				plus.Add(new SyllablePlus(new SylWord(2, "fuzzy"), 0, new SylWord(2, "ludo")));
				plus.Add(new SyllablePlus(new SylWord(2, "tie"), 0, new SylWord(2, "coat")));

				fillWords.Add(new SylWord(2, "hippopotamus"));

				fillWords.Add(new SylWord(2, "nest"));
				fillWords.Add(new SylWord(2, "xylophone_cl"));
				fillWords.Add(new SylWord(2, "planet"));

				fillWords.Add(new SylWord(2, "dinosaur"));
				fillWords.Add(new SylWord(2, "cheese"));
				fillWords.Add(new SylWord(2, "pig"));
				fillWords.Add(new SylWord(2, "penguin"));
				fillWords.Add(new SylWord(2, "horse"));
				fillWords.Add(new SylWord(2, "harp"));
				fillWords.Add(new SylWord(2, "drum"));
				fillWords.Add(new SylWord(2, "fiddle"));
				fillWords.Add(new SylWord(2, "butterfly"));
				fillWords.Add(new SylWord(2, "microphone"));
				fillWords.Add(new SylWord(2, "microscope"));
				fillWords.Add(new SylWord(2, "rabbit"));
				fillWords.Add(new SylWord(2, "sun"));
				fillWords.Add(new SylWord(2, "calculator"));


				plus.Add(new SyllablePlus(new SylWord(3, "flock"), 0, new SylWord(3, "bathroom")));
				plus.Add(new SyllablePlus(new SylWord(3, "tomato"), 0, new SylWord(3, "mate_herb")));
				plus.Add(new SyllablePlus(new SylWord(3, "gardener"), 0, new SylWord(3, "money")));

				fillWords.Add(new SylWord(3, "guitar"));
				fillWords.Add(new SylWord(3, "octopus"));
				fillWords.Add(new SylWord(3, "cow"));
				fillWords.Add(new SylWord(3, "crab"));
				fillWords.Add(new SylWord(3, "shark"));
				fillWords.Add(new SylWord(3, "hammock"));
				fillWords.Add(new SylWord(3, "fork"));
				fillWords.Add(new SylWord(3, "whale"));
				fillWords.Add(new SylWord(3, "cookie"));
				fillWords.Add(new SylWord(3, "bill"));
				fillWords.Add(new SylWord(3, "cheese"));
				fillWords.Add(new SylWord(3, "salt"));
				fillWords.Add(new SylWord(3, "lettuce"));
				fillWords.Add(new SylWord(3, "triangle"));
				fillWords.Add(new SylWord(3, "crocodile"));
				fillWords.Add(new SylWord(3, "chicken"));
				fillWords.Add(new SylWord(3, "honey"));
				fillWords.Add(new SylWord(3, "whistle"));
				fillWords.Add(new SylWord(3, "candy"));
				fillWords.Add(new SylWord(3, "fish"));
				fillWords.Add(new SylWord(3, "boat"));
				fillWords.Add(new SylWord(3, "ear"));
				fillWords.Add(new SylWord(3, "ring"));
				fillWords.Add(new SylWord(3, "oyster"));
				fillWords.Add(new SylWord(3, "scarecrow"));
				fillWords.Add(new SylWord(3, "nail"));
				fillWords.Add(new SylWord(3, "caterpillar"));
				fillWords.Add(new SylWord(3, "wave"));
				fillWords.Add(new SylWord(3, "airplane"));
				fillWords.Add(new SylWord(3, "carrot"));

				// The last two level-3 fillers depend on DataController.instance.FromChile(); the
				// other words are the same for both regions.
				if (DataController.instance.FromChile())
				{
					fillWords.Add(new SylWord(3, "avocado"));
					fillWords.Add(new SylWord(3, "car"));
				}
				else
				{
					fillWords.Add(new SylWord(3, "magnifier"));
					fillWords.Add(new SylWord(3, "spoon"));
				}

				break;


			case "LIN_VIS_Objects_Syllables_2":
				UNAME_AC = "UAC_RSMSP2";

				plusContainer2.SetActive(true);
				plusContainer.SetActive(false);

				challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 2), new NorriRex.Level(2, 3), new NorriRex.Level(3, 3) };
				challengeLevelsOptions = new int[] { 4, 6, 6 };


				// Variant 2 passes index 2. Words with fewer syllables are clamped by SyllablePlus
				// to their last syllable.
				plus.Add(new SyllablePlus(new SylWord(1, "shrimp"), 2, new SylWord(1, "bed")));
				plus.Add(new SyllablePlus(new SylWord(1, "grater"), 2, new SylWord(1, "grate")));

				fillWords.Add(new SylWord(1, "chocolate"));
				fillWords.Add(new SylWord(1, "island"));
				fillWords.Add(new SylWord(1, "rocket"));
				fillWords.Add(new SylWord(1, "volcano"));
				fillWords.Add(new SylWord(1, "monkey"));
				fillWords.Add(new SylWord(1, "bat"));
				fillWords.Add(new SylWord(1, "camel"));
				fillWords.Add(new SylWord(1, "piranha"));
				fillWords.Add(new SylWord(1, "tomato"));


				plus.Add(new SyllablePlus(new SylWord(2, "bird"), 2, new SylWord(2, "straw")));
				plus.Add(new SyllablePlus(new SylWord(2, "keychain"), 2, new SylWord(2, "key")));
				plus.Add(new SyllablePlus(new SylWord(2, "ball_pelota"), 2, new SylWord(2, "hair")));

				fillWords.Add(new SylWord(2, "hippopotamus"));
				fillWords.Add(new SylWord(2, "nest"));
				fillWords.Add(new SylWord(2, "xylophone_cl"));
				fillWords.Add(new SylWord(2, "planet"));

				fillWords.Add(new SylWord(2, "dinosaur"));
				fillWords.Add(new SylWord(2, "bear"));
				fillWords.Add(new SylWord(2, "pig"));
				fillWords.Add(new SylWord(2, "penguin"));
				fillWords.Add(new SylWord(2, "horse"));
				fillWords.Add(new SylWord(2, "harp"));
				fillWords.Add(new SylWord(2, "drum"));
				fillWords.Add(new SylWord(2, "fiddle"));
				fillWords.Add(new SylWord(2, "butterfly"));
				fillWords.Add(new SylWord(2, "microphone"));
				fillWords.Add(new SylWord(2, "microscope"));
				fillWords.Add(new SylWord(2, "rabbit"));
				fillWords.Add(new SylWord(2, "sun"));
				fillWords.Add(new SylWord(2, "calculator"));


				plus.Add(new SyllablePlus(new SylWord(3, "rosary"), 2, new SylWord(3, "rose")));
				plus.Add(new SyllablePlus(new SylWord(3, "palace"), 2, new SylWord(3, "shovel")));
				plus.Add(new SyllablePlus(new SylWord(3, "raccoon"), 2, new SylWord(3, "map")));
				plus.Add(new SyllablePlus(new SylWord(3, "bottle"), 2, new SylWord(3, "boat")));

				fillWords.Add(new SylWord(3, "guitar"));
				fillWords.Add(new SylWord(3, "octopus"));
				fillWords.Add(new SylWord(3, "cow"));
				fillWords.Add(new SylWord(3, "crab"));
				fillWords.Add(new SylWord(3, "shark"));
				fillWords.Add(new SylWord(3, "hammock"));
				fillWords.Add(new SylWord(3, "fork"));
				fillWords.Add(new SylWord(3, "whale"));
				fillWords.Add(new SylWord(3, "cookie"));
				fillWords.Add(new SylWord(3, "bill"));
				fillWords.Add(new SylWord(3, "cheese"));
				fillWords.Add(new SylWord(3, "salt"));
				fillWords.Add(new SylWord(3, "lettuce"));
				fillWords.Add(new SylWord(3, "triangle"));
				fillWords.Add(new SylWord(3, "crocodile"));
				fillWords.Add(new SylWord(3, "chicken"));
				fillWords.Add(new SylWord(3, "honey"));
				fillWords.Add(new SylWord(3, "whistle"));
				fillWords.Add(new SylWord(3, "candy"));
				fillWords.Add(new SylWord(3, "fish"));
				fillWords.Add(new SylWord(3, "boat"));
				fillWords.Add(new SylWord(3, "ear"));
				fillWords.Add(new SylWord(3, "ring"));
				fillWords.Add(new SylWord(3, "oyster"));
				fillWords.Add(new SylWord(3, "scarecrow"));
				fillWords.Add(new SylWord(3, "nail"));
				fillWords.Add(new SylWord(3, "caterpillar"));
				fillWords.Add(new SylWord(3, "wave"));
				fillWords.Add(new SylWord(3, "airplane"));
				fillWords.Add(new SylWord(3, "carrot"));

				// Region-specific answer entries for all three levels are appended after the
				// shared ones, so the region changes which answers can be drawn on each level.
				if (DataController.instance.FromChile())
				{
					plus.Add(new SyllablePlus(new SylWord(1, "banana"), 2, new SylWord(1, "silver")));
					plus.Add(new SyllablePlus(new SylWord(1, "bedside_table"), 2, new SylWord(1, "candle")));

					plus.Add(new SyllablePlus(new SylWord(2, "door_knob"), 2, new SylWord(2, "peanut")));

					plus.Add(new SyllablePlus(new SylWord(3, "cassata"), 2, new SylWord(3, "house")));

					fillWords.Add(new SylWord(3, "avocado"));
					fillWords.Add(new SylWord(3, "car"));
				}
				else
				{
					// Index 3 here instead of 2; it is clamped to the last syllable when the word
					// is shorter.
					plus.Add(new SyllablePlus(new SylWord(1, "spinach"), 3, new SylWord(1, "thorn")));
					plus.Add(new SyllablePlus(new SylWord(1, "chameleon"), 2, new SylWord(1, "bed")));

					plus.Add(new SyllablePlus(new SylWord(2, "snail"), 2, new SylWord(2, "face_skin")));

					plus.Add(new SyllablePlus(new SylWord(3, "married"), 2, new SylWord(3, "house")));

					fillWords.Add(new SylWord(3, "magnifier"));
					fillWords.Add(new SylWord(3, "spoon"));
				}

				break;

			case "LIN_VIS_Objects_Syllables_3":
				UNAME_AC = "UAC_RSMSP3";

				plusContainer2.SetActive(true);
				plusContainer.SetActive(false);

				// Variant 3 uses different arguments for the third Level than variants 1 and 2.
				challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 2), new NorriRex.Level(2, 3), new NorriRex.Level(3, 2) };
				challengeLevelsOptions = new int[] { 4, 6, 6 };

				if (DataController.instance.FromChile())
				{
					plus.Add(new SyllablePlus(new SylWord(1, "pink"), 2, new SylWord(1, "rose")));
				}
				else
				{
					plus.Add(new SyllablePlus(new SylWord(1, "pinata"), 2, new SylWord(1, "pineapple")));
				}

				// Indices 1 pick the second syllable, unlike the other variant 3 entries, which
				// pass 2.
				plus.Add(new SyllablePlus(new SylWord(1, "braid"), 1, new SylWord(1, "train")));
				plus.Add(new SyllablePlus(new SylWord(1, "frame"), 1, new SylWord(1, "sea")));

				fillWords.Add(new SylWord(1, "chocolate"));
				fillWords.Add(new SylWord(1, "island"));
				fillWords.Add(new SylWord(1, "rocket"));
				fillWords.Add(new SylWord(1, "volcano"));
				fillWords.Add(new SylWord(1, "monkey"));
				fillWords.Add(new SylWord(1, "bat"));
				fillWords.Add(new SylWord(1, "camel"));
				fillWords.Add(new SylWord(1, "piranha"));
				fillWords.Add(new SylWord(1, "tomato"));

				if (DataController.instance.FromChile())
				{
					plus.Add(new SyllablePlus(new SylWord(2, "bedside_table"), 2, new SylWord(2, "candle")));
				}
				else
				{
					plus.Add(new SyllablePlus(new SylWord(2, "dove"), 2, new SylWord(2, "wood_stick")));
				}

				plus.Add(new SyllablePlus(new SylWord(2, "strainer"), 2, new SylWord(2, "tail")));
				plus.Add(new SyllablePlus(new SylWord(2, "dining_room"), 2, new SylWord(2, "eat")));

				fillWords.Add(new SylWord(2, "hippopotamus"));
				fillWords.Add(new SylWord(2, "nest"));
				fillWords.Add(new SylWord(2, "xylophone_cl"));
				fillWords.Add(new SylWord(2, "planet"));

				fillWords.Add(new SylWord(2, "dinosaur"));
				fillWords.Add(new SylWord(2, "bear"));
				fillWords.Add(new SylWord(2, "pig"));
				fillWords.Add(new SylWord(2, "penguin"));
				fillWords.Add(new SylWord(2, "horse"));
				fillWords.Add(new SylWord(2, "harp"));
				fillWords.Add(new SylWord(2, "drum"));
				fillWords.Add(new SylWord(2, "fiddle"));
				fillWords.Add(new SylWord(2, "microphone"));
				fillWords.Add(new SylWord(2, "microscope"));
				fillWords.Add(new SylWord(2, "rabbit"));
				fillWords.Add(new SylWord(2, "sun"));
				fillWords.Add(new SylWord(2, "calculator"));
				fillWords.Add(new SylWord(2, "tomato"));

				if (DataController.instance.FromChile())
				{
					plus.Add(new SyllablePlus(new SylWord(3, "toilet_pump"), 2, new SylWord(3, "soup")));
				}

				plus.Add(new SyllablePlus(new SylWord(3, "heavy"), 2, new SylWord(3, "weight")));
				plus.Add(new SyllablePlus(new SylWord(3, "panda"), 1, new SylWord(3, "bread")));

				fillWords.Add(new SylWord(3, "guitar"));
				fillWords.Add(new SylWord(3, "octopus"));
				fillWords.Add(new SylWord(3, "cow"));
				fillWords.Add(new SylWord(3, "crab"));
				fillWords.Add(new SylWord(3, "shark"));
				fillWords.Add(new SylWord(3, "hammock"));
				fillWords.Add(new SylWord(3, "fork"));
				fillWords.Add(new SylWord(3, "whale"));
				fillWords.Add(new SylWord(3, "cookie"));
				fillWords.Add(new SylWord(3, "bill"));
				fillWords.Add(new SylWord(3, "cheese"));
				fillWords.Add(new SylWord(3, "salt"));
				fillWords.Add(new SylWord(3, "lettuce"));
				fillWords.Add(new SylWord(3, "triangle"));
				fillWords.Add(new SylWord(3, "crocodile"));
				fillWords.Add(new SylWord(3, "chicken"));
				fillWords.Add(new SylWord(3, "honey"));
				fillWords.Add(new SylWord(3, "whistle"));
				fillWords.Add(new SylWord(3, "candy"));
				fillWords.Add(new SylWord(3, "fish"));
				fillWords.Add(new SylWord(3, "boat"));
				fillWords.Add(new SylWord(3, "ear"));
				fillWords.Add(new SylWord(3, "ring"));
				fillWords.Add(new SylWord(3, "oyster"));
				fillWords.Add(new SylWord(3, "scarecrow"));
				fillWords.Add(new SylWord(3, "nail"));
				fillWords.Add(new SylWord(3, "caterpillar"));
				fillWords.Add(new SylWord(3, "wave"));
				fillWords.Add(new SylWord(3, "airplane"));
				fillWords.Add(new SylWord(3, "carrot"));



				if (DataController.instance.FromChile())
				{
					fillWords.Add(new SylWord(3, "avocado"));
					fillWords.Add(new SylWord(3, "car"));
				}
				else
				{
					fillWords.Add(new SylWord(3, "magnifier"));
					fillWords.Add(new SylWord(3, "spoon"));
				}

				break;

			default:
				//do nothing
				break;
		}

		// Gives the level bar the level list, starting at index 0; OnTouchCorrectCard advances it
		// with IncreaseLevelBar.
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		// One render texture is shared by the 3D camera and every RawImage, so the object built in
		// CreateExperience appears wherever those images are shown.
		RenderTexture tempRender = vfs.Get<RenderTexture>("Experience_in_UI");
		cam3D.targetTexture = tempRender;
		foreach (RawImage img in rawExps)
		{
			img.texture = tempRender;
		}

		// Clears leftover children from the scene before the first round; StartGame clears again
		// after its delay.
		ClearGame();
		StartCoroutine(this.StartGame(0.5f));
	}

	/// <summary>
	/// Sets sizeWidth from the canvas width (60% on tablets, 75% otherwise), a first cardRatio,
	/// grid spacing, and the plus panels' scale. On a tablet with widthCanvas 1000: sizeWidth =
	/// 600, cardRatio = (600 - 60) / 6 cards = 90, and the panel scale 600 / 2 / 100 = 3 is capped
	/// to 1.
	/// </summary>
	void SetSizeLayout(float defWidth, float defHeight, SylWord[] shuffledCards)
	{
		if (WelveLorInfo.IsTablet())
		{
			//ipad
			sizeWidth = this.widthCanvas * 0.6f;
			this.m_gridLayoutGroup.spacing = new Vector2(10, 10);
		}
		else
		{
			//ipod - iphone
			sizeWidth = this.widthCanvas * 0.75f;
			this.m_gridLayoutGroup.spacing = new Vector2(5, 5);
		}

		this.cardRatio = (sizeWidth - sizeWidth / 10) / (float)shuffledCards.Length;
		this.cardRatio = (this.cardRatio > 100f) ? 100f : this.cardRatio;

		// Panels reach full scale once sizeWidth is 200 or more. A phone canvas 200 wide gives
		// sizeWidth 150 and scale 0.75.
		float ratio = sizeWidth / 2 / 100;
		ratio = (ratio > 1) ? 1 : ratio;
		plusContainer.transform.localScale = Vector3.one * ratio;
		plusContainer2.transform.localScale = Vector3.one * ratio;
	}

	/// <summary>
	/// Hides the options grid and all eight plus panels, and destroys every card and the previous
	/// 3D object, so each round starts from an empty layout.
	/// </summary>
	void ClearGame()
	{
		rectOptionsContainerCanvasGroup.alpha = 0;

		plusA.alpha = 0;
		plusB.alpha = 0;
		plusC.alpha = 0;
		plusD.alpha = 0;

		plusA2.alpha = 0;
		plusB2.alpha = 0;
		plusC2.alpha = 0;
		plusD2.alpha = 0;

		foreach (Transform child in rectOptionsContainer)
		{
			Destroy(child.gameObject);
		}

		foreach (Transform child in canvas3DExperience.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Coroutine for one round; it also handles level completion. It waits startDelay so feedback
	/// audio can finish, then clears the previous round.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
	{
		level = this.challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);
		this.ClearGame();
		// On a win, currentLevel advances. Past the last level, finishChallenge is set, and only
		// the level-complete screen runs; no new round is built.
		if (this.level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas();
			// Receives the already incremented currentLevel, so it refers to the next level.
			SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
		}


		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();
			// Candidates are answers for the current level that have not been picked yet.
			// Random.Range needs at least one of them, so each level needs as many unpicked
			// answers as rounds it can run.
			List<SyllablePlus> tempPlus = new List<SyllablePlus>();
			foreach (SyllablePlus p in this.plus)
			{
				if (p.word.level == currentLevel + 1 && p.word.picked == false)
				{
					tempPlus.Add(p);
				}
			}

			currentPlus = tempPlus[Random.Range(0, tempPlus.Count)];

			// also to set instructions for each level
			switch (Challenge_LIN_VIS_Objects_Syllables_1.activitySlug)
			{
				case "LIN_VIS_Objects_Syllables_1":
					UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_object_sum") + " " + currentPlus.syllable.ToUpper() + " + " + DataController.instance.GetTextNameCharacter(currentPlus.experience.id));
					break;
				case "LIN_VIS_Objects_Syllables_2":
					UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_object_sum") + " " + DataController.instance.GetTextNameCharacter(currentPlus.experience.id) + " + " + currentPlus.syllable.ToUpper());
					break;
				case "LIN_VIS_Objects_Syllables_3":
					UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_object_sum") + " " + DataController.instance.GetTextNameCharacter(currentPlus.experience.id) + " + " + currentPlus.syllable.ToUpper());
					break;
			}


			// Marks the drawn answer as picked so later rounds on this level cannot draw it again.
			foreach (SyllablePlus p in this.plus)
			{
				if (p.word == currentPlus.word)
				{
					p.word.picked = true;
					break;
				}
			}


			SylWord referenceWord = currentPlus.experience;
			//all syllables that we must use
			foreach (Text t in this.syllableText)
			{
				t.text = currentPlus.syllable.ToUpper();
			}

			// Box width is 32 units per character. For example, a three-letter syllable gives 96;
			// the height is left as it is.
			foreach (RectTransform r in this.rectSyllable)
			{
				r.sizeDelta = new Vector2(currentPlus.syllable.ToCharArray().Length * 32, r.sizeDelta.y);
			}


			// An experience id "car_2" loads the "car" object.
			obj3d = CreateExperience(referenceWord.id == "car_2" ? "car" : referenceWord.id, this.vfs, this.canvas3DExperience.transform);

			// The answer is added first; fillers are appended, and the whole list is shuffled
			// again before cards are made, so the answer's position is random.
			List<SylWord> tempWords = new List<SylWord>();
			tempWords.Add(currentPlus.word);

			List<SylWord> tempElements = new List<SylWord>();
			int randomCount = 0;
			// The loop adds a filler before testing the limit, so it collects maxRand + 1 fillers.
			// Options 4 gives maxRand 2, so 3 fillers plus the answer make 4 cards; options 6
			// gives 5 fillers and 6 cards. Fewer unpicked fillers give fewer cards.
			int maxRand = this.challengeLevelsOptions[currentLevel] - 2;
			foreach (SylWord w in this.m_syllableController.ShuffleArray(this.fillWords.ToArray()))
			{
				if (w.picked == false && w.level == currentLevel + 1)
				{
					// Fillers are flagged as picked, so each filler appears in at most one round.
					w.picked = true;
					tempElements.Add(w);

					if (randomCount >= maxRand)
					{
						break;
					}

					randomCount++;
				}
			}

			foreach (SylWord w in this.m_syllableController.ShuffleArray(tempElements.ToArray()))
			{
				tempWords.Add(w);
			}

			this.cardsInGame = new List<ChallengeCard>();
			SylWord[] cardsToCreate = this.m_syllableController.ShuffleArray(tempWords.ToArray());

			//we enable here just to adjust the size of the content
			this.m_gridLayoutGroup.enabled = true;

			// Must run after cardsToCreate is known, because the first cardRatio is divided by the
			// card count; the branches below may override it.
			this.SetSizeLayout(0.6f, 0.8f, cardsToCreate);

			// One or two cards are sized from SetSizeLayout's ratio plus one eighth, in a single
			// row.
			if (cardsToCreate.Length <= 2)
			{
				this.m_gridLayoutGroup.constraintCount = cardsToCreate.Length;
				this.m_gridLayoutGroup.cellSize = new Vector2(this.cardRatio + this.cardRatio / 8, this.cardRatio + this.cardRatio / 8);
			}
			else if (cardsToCreate.Length == 3 || cardsToCreate.Length == 4)
			{
				// Three or four cards use two columns. For example, sizeWidth 600 on a tablet
				// gives 600 / 3.5 ≈ 171, capped to 100, with cells of 125.
				this.m_gridLayoutGroup.constraintCount = 2;
				if (WelveLorInfo.IsTablet())
				{
					//ipad
					this.cardRatio = sizeWidth / 3.5f;
				}
				else
				{
					//ipod - iphone
					this.cardRatio = sizeWidth / 3.4f;
				}

				this.cardRatio = (this.cardRatio > 100f) ? 100f : this.cardRatio;
				this.m_gridLayoutGroup.cellSize = new Vector2(this.cardRatio + this.cardRatio / 4, this.cardRatio + this.cardRatio / 4);
			}
			else if (cardsToCreate.Length == 6)
			{
				// Six cards use three columns with square cells. Phone sizeWidth 240 gives 240 /
				// 3.1 ≈ 77.
				this.m_gridLayoutGroup.constraintCount = 3;

				if (WelveLorInfo.IsTablet())
				{
					//ipad
					this.cardRatio = sizeWidth / 3;
				}
				else
				{
					//ipod - iphone
					this.cardRatio = sizeWidth / 3.1f;
				}

				this.cardRatio = (this.cardRatio > 100f) ? 100f : this.cardRatio;
				this.m_gridLayoutGroup.cellSize = new Vector2(this.cardRatio, this.cardRatio);
			}
			else if (cardsToCreate.Length == 9)
			{
				this.m_gridLayoutGroup.constraintCount = 3;

				if (WelveLorInfo.IsTablet())
				{
					//ipad
					this.cardRatio = sizeWidth / 4.1f;
				}
				else
				{
					//ipod - iphone
					this.cardRatio = sizeWidth / 4.2f;
				}

				this.cardRatio = (this.cardRatio > 100f) ? 100f : this.cardRatio;
				this.m_gridLayoutGroup.cellSize = new Vector2(this.cardRatio, this.cardRatio);
			}

			for (int i = 0; i < cardsToCreate.Length; i++)
			{
				// Each card's id has the "_cl" and "_pelota" suffixes removed, so its image, audio
				// and the value passed to the incorrect-card handler use the bare id.
				ChallengeCard card = Instantiate(this.cardPrefab, this.rectOptionsContainer).GetComponent<ChallengeCard>();
				string id = cardsToCreate[i].id;
				if (id.Contains("_cl"))
				{
					id = id.Replace("_cl", "");
				}

				if (id.Contains("_pelota"))
				{
					id = id.Replace("_pelota", "");
				}
				// The "_1" sprite is tried first, then "_01". banana, face and (outside FromChile)
				// ball then replace the result with specific sprites.
				Sprite tempImgSprite = this.vfs.Get<Sprite>(id + "_1");

				if (tempImgSprite == null)
				{
					tempImgSprite = this.vfs.Get<Sprite>(id + "_01");
				}

				if (id == "banana")
				{
					tempImgSprite = this.vfs.Get<Sprite>(id + "_3");
				}

				if (id == "face")
				{
					tempImgSprite = this.vfs.Get<Sprite>(id + "_skin_1");
				}

				if (!DataController.instance.FromChile())
				{
					if (id == "ball")
					{
						tempImgSprite = this.vfs.Get<Sprite>("beach_ball_3");
					}
				}

				// Only the card built from the same SylWord as currentPlus.word is flagged
				// correct. A filler with the same id as the answer would still be flagged
				// incorrect.
				card.Set(this.gameObject, id, tempImgSprite, currentPlus.word == cardsToCreate[i]);
				// Cards stay non-interactive until the instructions and the read-aloud loop below
				// finish.
				card.interaction = false;
				this.cardsInGame.Add(card);
			}

			UIViewsController.instance.companionMsg.HideMessageNow();
			UIViewsController.instance.companionMsg.ShowMessage(0, false);

			// Any of these clips may be null. PlayAudioSecuence gets the array as is, and each
			// wait below is skipped when its clip is null, so the matching panel fades in at once.
			AudioClip selectObjectsAndSum = this.soundsVfs.Get<AudioClip>("instructions/companion_select_object_sum");
			AudioClip syllableSound = this.GetSyllableSound();
			AudioClip simbolPlusSound = this.GetAudioClip("Plus", "ST");
			AudioClip elementSound = this.experiencesVfs.Get<AudioClip>(currentPlus.experience.id);
			AudioClip equalsToSound = this.GetAudioClip("equals_to", "ST");
			// The waits add this same 0.5 s gap to each clip length, so each plus panel fades in
			// as its part of the spoken sequence ends.
			float startingDelayBetween = 0.5f;
			

			switch (Challenge_LIN_VIS_Objects_Syllables_1.activitySlug)
			{
				case "LIN_VIS_Objects_Syllables_1":
					// Order: instruction, syllable, plus sign, object name, "equals". plusA–plusD
					// follow the first four clips.
					this.m_syllableController.PlayAudioSecuence(new AudioClip[] { selectObjectsAndSum, syllableSound, simbolPlusSound, elementSound, equalsToSound }, startingDelayBetween);

					if (selectObjectsAndSum != null)
					{
						yield return new WaitForSeconds(selectObjectsAndSum.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusA, 1, 1);


					if (syllableSound != null)
					{
						yield return new WaitForSeconds(syllableSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusB, 1, 1);

					if (simbolPlusSound != null)
					{
						yield return new WaitForSeconds(simbolPlusSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusC, 1, 1);
					if (elementSound != null)
					{
						yield return new WaitForSeconds(elementSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusD, 1, 1);

					yield return new WaitForSeconds(0.5f);
					break;
				case "LIN_VIS_Objects_Syllables_2":

					// Same timing as variant 1, with the object name before the syllable, using
					// the second panel set.
					this.m_syllableController.PlayAudioSecuence(new AudioClip[] { selectObjectsAndSum, elementSound, simbolPlusSound, syllableSound, equalsToSound }, startingDelayBetween);

					if (selectObjectsAndSum != null)
					{
						yield return new WaitForSeconds(selectObjectsAndSum.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusA2, 1, 1);
					if (elementSound != null)
					{
						yield return new WaitForSeconds(elementSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusB2, 1, 1);

					if (simbolPlusSound != null)
					{
						yield return new WaitForSeconds(simbolPlusSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusC2, 1, 1);

					if (syllableSound != null)
					{
						yield return new WaitForSeconds(syllableSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusD2, 1, 1);
					
					yield return new WaitForSeconds(0.5f);
					break;
				case "LIN_VIS_Objects_Syllables_3":

					// Same as variant 2.
					this.m_syllableController.PlayAudioSecuence(new AudioClip[] { selectObjectsAndSum, elementSound, simbolPlusSound, syllableSound, equalsToSound }, startingDelayBetween);

					if (selectObjectsAndSum != null)
					{
						yield return new WaitForSeconds(selectObjectsAndSum.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusA2, 1, 1);

					if (elementSound != null)
					{
						yield return new WaitForSeconds(elementSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusB2, 1, 1);

					if (simbolPlusSound != null)
					{
						yield return new WaitForSeconds(simbolPlusSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusC2, 1, 1);

					if (syllableSound != null)
					{
						yield return new WaitForSeconds(syllableSound.length + startingDelayBetween);
					}
					LeanTween.alphaCanvas(plusD2, 1, 1);

					yield return new WaitForSeconds(0.5f);
					break;
			}



			// Turning the grid off after layout stops it from repositioning cards, so positions
			// stay fixed when each card is pinned.
			this.m_gridLayoutGroup.enabled = false;

			LeanTween.alphaCanvas(rectOptionsContainerCanvasGroup, 1, 1);

			yield return new WaitForSeconds(1);

			// Reads the cards aloud one after another, waiting each clip's length plus 0.2 s.
			// Cards with no clip are pinned without a pause.
			foreach (ChallengeCard c in this.cardsInGame)
			{
				c.Pin();
				AudioClip audioClip = null;

				// ball and school are looked up under their "_cl" audio names, because the
				// stripped card id is different from the clip name.
				if (c.i18id == "ball" || c.i18id == "school")
				{
					audioClip = experiencesVfs.Get<AudioClip>(c.i18id + "_cl");
				}
				else
				{
					audioClip = experiencesVfs.Get<AudioClip>(c.i18id);
				}

				if (audioClip != null)
				{
					this.aEnv.PlayOneShot(audioClip);
					yield return new WaitForSeconds(audioClip.length + 0.2f);
				}
			}

			// Tapping is enabled only after every card has been read.
			foreach (ChallengeCard c in this.cardsInGame)
			{
				c.interaction = true;
			}
		}
	}

	/// <summary>
	/// Locks every card, records the answer, plays success, word and a congratulation, advances the
	/// level bar, then starts the next StartGame after the feedback.
	/// </summary>
	public void OnTouchCorrectCard()
	{
		foreach (ChallengeCard c in this.cardsInGame)
		{
			c.interaction = false;
		}

		SylWord word = this.currentPlus.word;
		// Records the answer word's normalized id as correct under this variant's result key.
		ChallengeController.instance.SetOptionInCard(word.idNormalized, true, UNAME_AC);

		AudioClip _wordSound = this.experiencesVfs.Get<AudioClip>(word.id);

		//increase
		float delay = 1;
		// The float returned for the sequence is added to the base 1 s, so the next round's clear
		// waits for the feedback to play out.
		delay += m_syllableController.PlayAudioSecuence(new AudioClip[] { this.GetAudioClip("Touch/card_success", "EN"), _wordSound, ChallengeController.instance.GetAudioClipRandomCongratulation(false) }, 0f);
		ChallengeController.instance.leverBar.IncreaseLevelBar();

		StartCoroutine(this.StartGame(delay));
	}

	/// <summary>
	/// Leaves cards interactive so the player can try again. It records the wrong choice and plays
	/// the wrong-answer sound followed by that card's spoken name.
	/// </summary>
	public void OnTouchIncorrectCard(string i18word = "")
	{
		ChallengeController.instance.SetOptionInCard(i18word, false, UNAME_AC);
		m_syllableController.PlayAudioSecuence(new AudioClip[] { this.GetAudioClip("Touch/card_wrong", "EN"), this.experiencesVfs.Get<AudioClip>(i18word) }, 0f);

	}

	public void PlaySyllableSound()
	{
		aEnv.PlayOneShot(this.GetSyllableSound());
	}

	/// <summary>
	/// The flag passed to the teacher-syllable lookup is true only in variant 1; variants 2 and 3
	/// pass false.
	/// </summary>
	public AudioClip GetSyllableSound()
	{
		bool _noWomen = (Challenge_LIN_VIS_Objects_Syllables_1.activitySlug == "LIN_VIS_Objects_Syllables_1") ? true : false;
		return this.GetAudioClipTeacherSyllable(this.syllablesVfs, this.currentPlus.syllable, _noWomen);
	}

	/// <summary>
	/// soundsVfs is tried first, then experiencesVfs; nothing plays if both return null.
	/// </summary>
	public void PlayExperienceSound()
	{
		AudioClip nameExperience = this.soundsVfs.Get<AudioClip>(this.currentPlus.experience.id);
		if (nameExperience == null)
		{
			nameExperience = this.experiencesVfs.Get<AudioClip>(this.currentPlus.experience.id);
		}

		if (nameExperience != null)
		{
			this.aEnv.PlayOneShot(nameExperience);
		}
	}

	/// <summary>
	/// Plays only while aEnv is silent, so repeated taps do not stack clips.
	/// </summary>
	public void PlaySumSound()
	{
		if (!aEnv.isPlaying)
		{
			this.aEnv.PlayOneShot(this.GetAudioClip("Plus", "ST"));
		}
	}


	public void PlayIsEqualSound()
	{
		if (!aEnv.isPlaying)
		{
			this.aEnv.PlayOneShot(this.GetAudioClip("equals_to", "ST"));
		}
	}
}
