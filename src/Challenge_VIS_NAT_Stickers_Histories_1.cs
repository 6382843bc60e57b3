/*
 * Runs a sticker-collage drawing activity in one of three variants chosen by slug. Start loads
 * that variant's six templates and sticker names, builds the two-column template selector, the
 * toolbar, colour and width pickers and a grid of sticker buttons, then starts the companion's
 * first instruction. Toolbar choices come back through SetTool and UnsetTool, which change brush
 * settings, open pickers, toggle the eraser or enter sticker mode; tapping a pool button calls
 * PutSticker, which places a sticker on the drawer and records its Image in stickersUsed. That
 * list is the shared state read by Update for random pet animations and the play button, and by
 * AnimateStickers, StickersInteractables and ResetCanvas. The location field tells GoBackSelector
 * whether the selector (0) or the canvas (1) is on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Challenge_VIS_NAT_Stickers_Histories_1 : Challenge
{
	/// <summary>
	/// Set in the inspector; picks which data set Start loads, and variants 2 and 3 also get the
	/// looping ambient track and the random pet animations in Update.
	/// </summary>
	public enum ActivitySlug
	{
		VIS_NAT_Stickers_Histories_1 = 0,
		VIS_NAT_Stickers_Histories_2 = 1,
		VIS_NAT_Stickers_Histories_3 = 2,
	};
	public ActivitySlug slug;

	#region PUBLIC_INFO
	/// <summary>
	/// Assigned in Awake, so other scripts can reach the activity before Start runs; if several
	/// instances awake, the last one wins.
	/// </summary>
	public static Challenge_VIS_NAT_Stickers_Histories_1 instance;
	[HideInInspector]
	public enum cards { UAC_PMSH, UAC_STIDP, UAC_STIDG};
	[HideInInspector]
	public static string LABEL_PAINTED = "enviroment_painted";
	[HideInInspector]
	public string currentAC = "";
	[HideInInspector]
	public static bool played = false;
	#endregion

	#region COMPONENTS
	public GameObject drawingCanvas;
	public BrushDrawer drawer;
	GameObject colorSelector;
	GameObject sizeSelector;

	[Header("IMG TEMPLATE")]
	public RawImage rawImageTemplate;
	public GameObject buttonBack;
	public GameObject buttonSound;
	public GameObject buttonReset;
	public GameObject buttonPlayStickers;

	[Tooltip("Activity audiosource")]
	public AudioSource audioSource;
	#endregion

	#region PRIVATE_INFO
	GameObject toolBar;

	// images tool
	public AudioSource audioTakePhoto;

	public ScrollRect m_scrollRect;
	#endregion

	#region SCREENSHOT
	[Header("Screenshot")]
	public GameObject[] hideForScreenshot;
	#endregion

	#region STICKERS
	[Header("STICKERS")]
	string[] stickers = new string[0];
	public bool stickerMode = false;
	/// <summary>
	/// Image of every sticker placed on the canvas, in placement order; cleared by ResetCanvas and
	/// shrunk by RemoveStickerFromPool.
	/// </summary>
	List<Image> stickersUsed = new List<Image>();
	public AudioClip stickerAudioOpen;
	public AudioClip stickerAudioClose;
	AudioClip stickerAudioDelete;

	public ScrollRect stickersScroll;
	public GridLayoutGroup stickersGrid;
	public RectTransform stickersContainer;
	public GameObject stickerPrefab;
	public GameObject stickerElement;
	public GameObject sticketGlow;

	/// <summary>
	/// Low end of the brush size range that Update interpolates from the width slider; the brush
	/// tools set it to 0.1 or 0.5.
	/// </summary>
	float minBase = 0.5f;
	/// <summary>
	/// Side length of one pool cell, computed in Start; also sizes placed stickers, their glow and
	/// their collider.
	/// </summary>
	float stickerSize = 0f;

	// when in sticker mode
	Button stickerToolbarButtonAlt;
	#endregion

	#region WINDOWS
	[Header("EXIT WINDOW")]
	public RectTransform rectWindowExit;
	public GameObject exitWindowContainer;
	#endregion

	#region COMPANION_UI
	public Camera cameraUI;
	public RawImage rawImageCompanionUI;
	float wW = 0;
	float hW = 0;
	#endregion

	/// <summary>
	/// 0 while the template selector is showing (set by PlayChooseTemplate), 1 once
	/// PlayRememberSave runs for the canvas.
	/// </summary>
	int location = 0;

	public Sprite uiSpriteSoundOn;
	public Sprite uiSpriteSoundOff;
	public Image soundBtn;
	public bool soundMute = false;

	public VFS vfs;
	public VFS soundsVfs;

	/// <summary>
	/// Makes ShowStickers start the PlaySelectSticker hint only on the first opening of the pool.
	/// </summary>
	private bool first = true;

	/// <summary>
	/// Time.time before which Update starts no new random pet animation; each animation pushes it 5
	/// seconds ahead.
	/// </summary>
	float stickerAutoAnimationDelay = 0;
	/// <summary>
	/// Makes the PlayAnimateStickers hint play once, when the fifth sticker is placed.
	/// </summary>
	bool firstAnim = false;

	#region SELECTOR_INFO
	[Header("TEMPLATE SELECTOR")]
	public CanvasGroup canvasGroupSelector;
	public Transform contentInitial;
	public CanvasGroup canvasGroupFolder;
	public Transform contentFolder;

	GameObject rowSelector;
	GameObject templateNew;
	GameObject templateSingle;
	GameObject templateFolder;

	public List<TemplateInfo> templateInfoInitial = new List<TemplateInfo>();
	[HideInInspector]
	public int indexCanvas = -1;
	/// <summary>
	/// Blocks AnimateStickers from running again until PlayBG clears it at the end of its wait.
	/// </summary>
	bool animating = false;

	/// <summary>
	/// Y position of the next selector row; starts below the top and drops by hRow per row built.
	/// </summary>
	float currentPosYInitial = 0;
	float wRow = 0;
	float hRow = 0;
	float wOpt = 0;
	float hOpt = 0;
	RectTransform rectTemp;
	UITemplateDrawOption_Stickers template;
	/// <summary>
	/// Holds the component last configured by SetInfoTemplate; CreateInitialSelector reads it right
	/// after that call to fill in the new option.
	/// </summary>
	UITemplateDrawOption_Stickers tdo;
	bool firstTime = true;

	[HideInInspector]
	public UITemplateDrawOptionFolder folderSelected;

	/// <summary>
	/// One entry of the template selector: an image id and environment slug for drawing templates,
	/// or a folder and its option count for folder entries.
	/// </summary>
	public class TemplateInfo
	{
		//templates: enviroments/template_(slugEnvironment)_(num), slugEnv
		public string idImg;
		public TypeTemplateOption type;
		public string slugEnvironment;

		public FolderDrawOption folderOption;
		public int numOptionsFolder;
		public TemplateInfo (TypeTemplateOption type, string id, string slugEnvironment = "")
		{
			this.type = type;
			idImg = id;
			this.slugEnvironment = slugEnvironment;
		}

		public TemplateInfo (TypeTemplateOption type, string id, FolderDrawOption folder, int num)
		{
			this.type = type;
			idImg = id;
			folderOption = folder;
			numOptionsFolder = num;
		}
	}
	#endregion

	void Awake ()
	{
		instance = this;
	}

	IEnumerator Start ()
	{
		// Two lookups are built: vfs for prefabs, sprites and textures, soundsVfs for audio clips.
		vfs = new VFS ();
		soundsVfs = new VFS ();

		// With an asset-bundle manager present, paths are relative to the bundle root, language
		// folder first; otherwise local AssetBundle folders for both drawing variants are
		// registered, so assets shared by variant 1 and 2 resolve either way.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation ("/" + DataController.lang + "/");
			vfs.AddLocation ("/");

			soundsVfs.AddLocation ("/" + DataController.lang + "/sounds/");
			soundsVfs.AddLocation ("/");
		} else {
			vfs.AddLocation ("AssetBundle/Stickers/");
			vfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_1/");
			vfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_2/");

			soundsVfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_1/" + DataController.lang + "/sounds/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_2/" + DataController.lang + "/sounds/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_1/sounds/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/VIS_NAT_Stickers_Histories_2/sounds/");
			soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang + "/");
		}

		// Each case sets the card name, the six templates and the sticker names; variants 2 and 3
		// share the same templates and differ only in their stickers.
		switch (slug) {
				case ActivitySlug.VIS_NAT_Stickers_Histories_1: 

					currentAC = cards.UAC_PMSH.ToString ();
					templateInfoInitial = new List<TemplateInfo> {   
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_island_1", "island_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_desert_1", "desert_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_jungle_1", "jungle_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_meadow_1", "meadow_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_tundra_1", "tundra_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_underwater_1", "underwater_1"),
					};

					stickers = new string [] { "sticker_airplane_1", 
											   "sticker_ant_1",
											   "sticker_boat_1",
											   "sticker_camel_1",
											   "sticker_clover_1",
											   "sticker_companion_indian_1",
											   "sticker_companion_naturalist_1",
											   "sticker_crab_1",
											   "sticker_dove_1",
											   "sticker_fish_1",
											   "sticker_fur_1",
											   "sticker_ghost_1",
											   "sticker_giraffe_1",
											   "sticker_hat_1",
											   "sticker_heart_1",
											   "sticker_octopus_1",
											   "sticker_palace_1",
											   "sticker_penguin_1",
											   "sticker_rainbow_1",
											   "sticker_rhino_1",
											   "sticker_rose_1",
											   "sticker_submarine_1",
											   "sticker_telescope_1",
											   "sticker_tree_1",
											   "sticker_wave_1",
											   "sticker_whale_1",
											   "sticker_witch_1",
											   "sticker_yeti_1",
											   "sticker_zebra_1",
											   "sticker_rabbit_1"
											};

											// Only variant 1 shuffles its stickers, so its pool
											// order changes each run while the pet variants keep
											// the listed order.
											MathUtils.Shuffle(stickers);
					break;

				case ActivitySlug.VIS_NAT_Stickers_Histories_2:
					currentAC = cards.UAC_STIDP.ToString ();
					templateInfoInitial = new List<TemplateInfo> {   
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_park_1", "park_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_backyard_1", "backyard_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_living_1", "living_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_mall_1", "mall_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_beach_1", "beach_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_land_1", "land_1"),
					};

					stickers = new string [] { "sticker_dog_dalmatian_1",
											   "sticker_dog_dalmatian_2",
											   "sticker_dog_dalmatian_3",
											   "sticker_dog_g_retriever_1",
											   "sticker_dog_g_retriever_2",
											   "sticker_dog_g_retriever_3",
											   "sticker_dog_husky_1",
											   "sticker_dog_husky_2",
											   "sticker_dog_husky_3",
											   "sticker_dog_labrador_1",
											   "sticker_dog_labrador_2",
											   "sticker_dog_labrador_3",
											   "sticker_dog_pug_1",
											   "sticker_dog_pug_2",
											   "sticker_dog_pug_3",
											   "sticker_dog_shepherd_1",
											   "sticker_dog_shepherd_2",
											   "sticker_dog_shepherd_3",
											   "sticker_ball_beach_1",
											   "sticker_ball_music",
											   "sticker_bowtie_1",
											   "sticker_cookie_1",
											   "sticker_bone_1",
											   "sticker_dog_house_1",
											   "sticker_frisbee_1",
											   "sticker_pet_bed_1"
											};
					break;

				case ActivitySlug.VIS_NAT_Stickers_Histories_3: 
					currentAC = cards.UAC_STIDG.ToString ();
					templateInfoInitial = new List<TemplateInfo> {   
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_park_1", "park_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_backyard_1", "backyard_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_living_1", "living_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_mall_1", "mall_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_beach_1", "beach_1"),
						new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "enviroments/template_land_1", "land_1"),
					};

					stickers = new string [] { "sticker_cat_black_1",
											   "sticker_cat_calico_1",
											   "sticker_cat_calico_2",
											   "sticker_cat_calico_3",
											   "sticker_cat_gray_1",
											   "sticker_cat_gray_2",
											   "sticker_cat_gray_3",
											   "sticker_cat_tabby_orange_1",
											   "sticker_cat_tabby_orange_2",
											   "sticker_cat_tabby_orange_3",
											   "sticker_cat_tabby_1",
											   "sticker_cat_tabby_2",
											   "sticker_cat_tabby_3",
											   "sticker_cat_tuxedo_1",
											   "sticker_cat_tuxedo_2",
											   "sticker_cat_tuxedo_3",
											   "sticker_cat_white_1",
											   "sticker_cat_white_2",
											   "sticker_cat_white_3",
											   "sticker_ball_beach_1",
											   "sticker_ball_music",
											   "sticker_bowtie_1",
											   "sticker_cat_cookie_1",
											   "sticker_cat_house_1",
											   "sticker_cookie_1",
											   "sticker_milk_bowl_1",
											   "sticker_pet_bed_1",
											   "sticker_twine_1" 
											};
					break;
			}

		// Selector prefabs are loaded here because CreateInitialSelector instantiates them below.
		rowSelector = vfs.Get<GameObject> ("Prefabs/RowSelector", true);
		templateNew = vfs.Get<GameObject> ("Prefabs/Template_Draw_New", true);
		templateSingle = vfs.Get<GameObject> ("Prefabs/Template_Draw_Single", true);
		templateFolder = vfs.Get<GameObject> ("Prefabs/Template_Draw_Folder", true);

		stickerAudioDelete = soundsVfs.Get<AudioClip>("recycle_empty_bin", true);

		Challenge.complexity = Challenge.TypeComplexity.Low;

		GetSizesCanvas (gameObject);

		yield return new WaitForSeconds (0.2f);
		// CreateInitialSelector runs after a 0.2 second wait; everything from here on runs after
		// that wait too.
		CreateInitialSelector ();

		// Must run before PlayChooseTemplate at the end of Start, which indexes
		// instructionsCompanion[0].
		PrepareInstructions ();

		drawer.Init();

		// Create the toolBar.
		toolBar = Instantiate(vfs.Get<GameObject>("toolBar", true)) as GameObject;
		toolBar.transform.SetParent(drawingCanvas.transform, false);
		toolBar.transform.localPosition = new Vector2(toolBar.transform.localPosition.x, toolBar.transform.localPosition.y - 5.0f);
		ToolBar tb = toolBar.AddComponent<ToolBar>();
		tb.onToolSelect = SetTool;
		tb.onToolUnselect = UnsetTool;
		
		// Only the first child named "stickers" is wired; its button toggles the pool open and
		// shut.
		foreach (Transform t in toolBar.transform)
		{
			if (t.name == "stickers")
			{
				stickerToolbarButtonAlt = t.GetComponentInChildren<Button>();
				stickerToolbarButtonAlt.onClick.AddListener(ToggleStickers);
				break;
			}
		}
		
		//if width of screen < toolbar width, scale down the toolbar.
		float rW = GetComponent<RectTransform>().rect.width;
		float toolWidth = toolBar.GetComponent<RectTransform>().rect.width;

		// Shrinks the toolbar to three quarters of the panel width when it is too wide: with rW
		// 600 and toolWidth 900 the scale is 600 / (900 + 300) = 0.5, giving a 450 wide toolbar.
		if (toolWidth > rW)
		{
			toolBar.transform.localScale = Vector3.one * (rW / (toolWidth + toolWidth / 3.0f));
		}
		// === = = = Create the colorSelector.= = = = = //
		colorSelector = Instantiate(vfs.Get<GameObject>("ColorSelector", true)) as GameObject;
		colorSelector.transform.SetParent(drawingCanvas.transform, false);
		
		// The colour picker is given the drawer's canvas so picked colours reach the brush; it
		// starts hidden until the palette tool is chosen.
		ColorSelector ct = colorSelector.AddComponent<ColorSelector>();
		ct.dcanvas = drawer.drawingCanvas;
		ct.Init();
		colorSelector.SetActive(false);
		// = = = = = = = = = = = = = = = = = = = = = = = = //

		sizeSelector = Instantiate(vfs.Get<GameObject>("WidthSelector", true)) as GameObject;
		sizeSelector.transform.SetParent(drawingCanvas.transform, false);

		sizeSelector.SetActive(false);

		// Update maps this slider value to the brush size: with minBase 0.5, Lerp(0.5, 2, 1 -
		// 0.8333) gives about 0.75.
		sizeSelector.GetComponent<Slider>().value = 0.8333333f;

		// Set undo and redo button sprites
		drawingCanvas.transform.GetObject("undoButton").GetComponent<Image>().sprite = vfs.Get<Sprite>("UI/icon_paint_2d_button_arrow_left_undo", true);
		drawingCanvas.transform.GetObject("redoButton").GetComponent<Image>().sprite = vfs.Get<Sprite>("UI/icon_paint_2d_button_arrow_right_redo", true);

		// Prepare sticker pool
		int stickerCount = 0;
		// One button per sticker name; the lambda captures the loop variable, which C# gives a
		// fresh copy per iteration, so each button places its own sticker.
		foreach (string sticker in stickers)
		{
			GameObject stickerObject = Instantiate<GameObject>(stickerPrefab, stickersScroll.content);
			stickerObject.name = sticker;
			stickerObject.GetComponent<Image>().sprite = vfs.Get<Sprite>(sticker);
			
			stickerObject.GetComponent<Button>().onClick.AddListener(() => {
				PutSticker(sticker);
			});

			stickerObject.SetActive(true);

			stickerCount++;
		}

		// The pool is laid out in quarter-width columns. With rW 800: columns 200, container 600
		// by 700, pad round(200 / 90) = 2, stickerSize 200 - 4 - 2 = 194, cells 191 by 194, glow
		// 388 square.
		float columns = rW / 4.0f;

		int pad = 0;
		stickersContainer.sizeDelta = new Vector2(columns * 3.0f, columns * 3.5f);
		pad = Mathf.RoundToInt(columns / 90.0f);
		stickersGrid.padding = new RectOffset(pad, pad, pad, pad);
		stickersGrid.spacing = new Vector2(pad, pad);

		stickerSize = columns - (stickersGrid.padding.left + stickersGrid.padding.right) - stickersGrid.spacing.x;

		stickersGrid.cellSize = new Vector2(stickerSize - 3, stickerSize);

		stickerElement.GetComponent<RectTransform>().sizeDelta = new Vector2(stickerSize, stickerSize);
		sticketGlow.GetComponent<RectTransform>().sizeDelta = new Vector2(stickerSize * 2.0f, stickerSize * 2.0f);
		sticketGlow.SetActive(false);

		// Content height is rows times (stickerSize + pad); integer division plus one row leaves
		// room for a partly filled last row, e.g. 28 stickers in 3 columns give 9 + 1 = 10 rows.
		stickersScroll.content.sizeDelta = new Vector2(stickersScroll.viewport.sizeDelta.x, (stickerSize + pad) * (stickers.Length / stickersGrid.constraintCount + 1));
		
		// End sticker pool

		StickerMode(false);
		ShowStickers(false);

		// The UI camera renders into this render texture, which the companion raw image then
		// displays.
		RenderTexture rt = this.vfs.Get<RenderTexture>("images/companion_ui", true);
		cameraUI.targetTexture = rt;
		rawImageCompanionUI.texture = rt;

		// Exit Window
		float deviceShort = WelveLorInfo.screenWidth;

		if (WelveLorInfo.IsTablet())
		{
			wW = deviceShort * 0.6f;
		}
		else
		{
			wW = deviceShort * 0.8f;
		}
		hW = wW * 1.1f;

		rectWindowExit.sizeDelta = new Vector2(wW, hW);

		StartCoroutine(PlayChooseTemplate());

		// The sound and reset buttons stay hidden on the selector; PlayRememberSave shows them
		// once a canvas is open.
		buttonSound.SetActive(false);
		buttonReset.SetActive(false);

		StartCoroutine(PlayBG());

		ChallengeController.instance.PlayTimer();
	}

	void Update () 
	{
		// Mute is enforced every frame: music (and the ambient loop in the pet variants) is
		// stopped each frame, and when unmuted the music is restarted whenever it is not playing.
		if (soundMute) {
			sounds [0].Stop ();

			if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2 || slug == ActivitySlug.VIS_NAT_Stickers_Histories_3) {
				sounds [1].Stop ();
			}

			soundBtn.sprite = uiSpriteSoundOff;
		} else {
			if (!sounds [0].isPlaying) {
				sounds [0].Play ();
			}

			soundBtn.sprite = uiSpriteSoundOn;

			if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2 || slug == ActivitySlug.VIS_NAT_Stickers_Histories_3) {
				// Range(0, 100) > 90 is true for 91 to 99, about 9% of frames, and only when a
				// sticker exists and the 5 second delay has passed.
				if (UnityEngine.Random.Range (0, 100) > 90 && stickersUsed.Count > 0 && stickerAutoAnimationDelay < Time.time) {
					Image imgRandom = stickersUsed [UnityEngine.Random.Range (0, stickersUsed.Count)];

					// Object stickers are skipped by substring on the shortened names PutSticker
					// gives them, so only animal stickers bark, meow and bounce.
					if (!imgRandom.name.Contains ("ball") &&
					   !imgRandom.name.Contains ("bowtie") &&
					   !imgRandom.name.Contains ("cookie") &&
					   !imgRandom.name.Contains ("house") &&
					   !imgRandom.name.Contains ("milk") &&
					   !imgRandom.name.Contains ("bed") &&
					   !imgRandom.name.Contains ("twine") &&
					   !imgRandom.name.Contains ("frisbee") &&
					   !imgRandom.name.Contains ("bone")) {
						
						stickerAutoAnimationDelay = Time.time + 5;

						if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2)
						sounds [2].PlayOneShot (soundsVfs.Get<AudioClip> ("sfx_dog_" + UnityEngine.Random.Range (0, 2)));
					else if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_3)
						sounds [2].PlayOneShot (soundsVfs.Get<AudioClip> ("sfx_cat_" + UnityEngine.Random.Range (0, 2)));

						// Grows the sticker to 1.2 times its scale and back once over half-second
						// legs.
						LeanTween.scale (imgRandom.gameObject, imgRandom.transform.localScale * 1.2f, 0.5f).setLoopPingPong (1);
					}
				}
			}
		}

		if (sizeSelector != null)
		{
			// A slider at 1 gives the smallest size, minBase; at 0 it gives 2.
			drawer.baseSize = Mathf.Lerp(minBase, 2, 1 - sizeSelector.GetComponent<Slider>().value);
		}

		// The play-animation button appears only while at least one sticker is placed.
		buttonPlayStickers.SetActive (stickersUsed.Count > 0);
	}
	#region TOOLBAR
	/// <summary> Undo the latest command on the canvas. </summary>
	public void Undo()
	{
		drawer.drawingCanvas.Undo();
		
		drawer.UpdateTexture();
	}

	/// <summary> Redo the latest undone command on the canvas. </summary>
	public void Redo()
	{
		drawer.drawingCanvas.Redo();
		
		drawer.UpdateTexture();
	}

	/// <summary> Called when the toolBar is told to unselect a tool. </summary>
	private void UnsetTool(string name)
	{
		// Any tool being unselected leaves sticker mode first, which re-enables drawing and makes
		// stickers unclickable.
		StickerMode (false);

		if (name == "palette")
		{
			colorSelector.SetActive(false);
		}
		else if (name == "size")
		{
			sizeSelector.SetActive(false);
		}
		else if (name == "eraser")
		{
			// Leaving the eraser turns sticker raycasts off again, since the eraser turned them
			// on.
			StickersInteractables (false);
			drawer.drawingCanvas.eraserMode = false;
		}
		else if (name == "camera")
		{
			// Nothing to do here
		}
		else if (name == "stickers")
		{
			ShowStickers(false);
		}
	}

	/// <summary> Called when the toolBar is told to select a tool. </summary>
	private void SetTool(string name)
	{
		// The three brush tools differ only in minBase, noise, fade and pen size; the pencil uses
		// full noise and the thinnest pen.
		if (name == "regular")
		{
			minBase = 0.1f;
			drawer.drawingCanvas.brushNoise = 0.0f;
			drawer.SetPenSize(0.03f);
			drawer.drawingCanvas.brushFade = 0.0001f;
		}
		else if (name == "eraser")
		{
			drawer.drawingCanvas.eraserMode = true;
	
			drawer.drawingCanvas.brushNoise = 0.0f;
			drawer.SetPenSize(0.03f);
			drawer.drawingCanvas.brushFade = 0.0f;

			// While erasing, placed stickers accept raycasts so they can be touched.
			StickersInteractables (true);
		}
		else if (name == "wide")
		{
			minBase = 0.1f;
			drawer.drawingCanvas.brushNoise = 0.0f;
			drawer.SetPenSize(0.05f);
			drawer.drawingCanvas.brushFade = 0.0001f;
		}
		else if (name == "pencil")
		{
			minBase = 0.5f;
			drawer.drawingCanvas.brushNoise = 1.0f;
			drawer.drawingCanvas.brushFade = 0.0f;
			drawer.SetPenSize(0.005f);
		}
		else if (name == "palette")
		{
			colorSelector.SetActive(true);
		}
		else if (name == "size")
		{
			sizeSelector.SetActive(true);
		}
		else if (name == "camera")
		{
			TakePicture();
		}
		else if (name == "stickers")
		{
			ShowStickers();
			// Opening stickers also disables drawing, so taps go to the pool and placed stickers
			// instead of the brush.
			StickerMode(true);
		}
	}

	public void TakePicture(bool fromDialog = false)
	{
		Debug.Log(" - TakePicture()");
		StartCoroutine(TakePictureCR(fromDialog));
	}

	/// <summary>
	/// Only objects that were active get hidden, and only those are re-shown afterwards. The
	/// toolbar is locked during two half-second waits around the save, then the previous tool, or
	/// sticker mode, is restored.
	/// </summary>
	private IEnumerator TakePictureCR(bool fromDialog)
	{
		ToolBar tb = toolBar.GetComponent<ToolBar>();

		List<GameObject> tempForHide = new List<GameObject> ();

		foreach (GameObject g in hideForScreenshot) {
			if (g.activeInHierarchy) {
				g.SetActive (false);
				tempForHide.Add (g);
			}
		}

		ShowStickers (false);

		tb.locked = true;
		yield return new WaitForSeconds(0.5f);
		audioTakePhoto.Play();
		ScreenshotManager.SaveScreenshot("pleiq_draw", "PleIQ","png");
		yield return new WaitForSeconds(0.5f);

		foreach (GameObject g in tempForHide) {
			g.SetActive (true);
		}

		tb.locked = false;
		// When the photo was requested from the exit dialog, the activity returns to the template
		// selector after saving.
		if (fromDialog) {
			GoBackSelector (true);
		}

		if (tb.prev != null) {
			if (tb.prev.name == "stickers") {
				StickerMode (true);
			} else {
				tb.GoPrevTool ();
			}
		}
	}

	/// <summary>
	/// Plays the open or close sound to match the requested visibility, then shows or hides the
	/// pool.
	/// </summary>
	public void ShowStickers(bool visibility = true)
	{
		UIViewsController.instance.HideHandHint();

		if (visibility) 
		{
			PlayOpenSound();
		}
		else 
		{
			PlayCloseSound();
		}
		stickersScroll.gameObject.SetActive(visibility);

		if (visibility && first) {
			first = false;
			StartCoroutine (PlaySelectSticker ());
		}
	}

	/// <summary>
	/// Plays the open sound whichever way the pool is toggled.
	/// </summary>
	public void ToggleStickers()
	{
		PlayOpenSound();
		stickersScroll.gameObject.SetActive(!stickersScroll.gameObject.activeInHierarchy);
	}

	public void PutSticker(string sticker)
	{
		PlayCloseSound();
		ShowStickers(false);
		GameObject stickerObject = Instantiate<GameObject>(stickerElement, drawer.transform);

		// The shortened name is used as the audio clip id, the AnimateStickers case and the Update
		// filter: "sticker_dog_pug_2" becomes "dog_pug", "sticker_pet_bed_1" becomes "bed",
		// "sticker_milk_bowl_1" becomes "milk".
		stickerObject.name = sticker
			.Replace ("sticker_", "")
			.Replace ("_1", "")
			.Replace ("_2", "")
			.Replace ("_3", "")
			.Replace ("pet_bed", "bed")
			.Replace ("milk_bowl", "milk");

		Image img = stickerObject.GetComponent<Image>();
		img.sprite = vfs.Get<Sprite>(sticker);
		
		stickersUsed.Add(img);
		
		// The collider radius is a third of the pool cell size, so it scales with the screen like
		// the cells do.
		stickerObject.GetComponent<CircleCollider2D>().radius = stickerSize / 3.0f;
		
		stickerObject.SetActive(true);

		PlayStickerName (stickerObject.name);

		// The fifth placed sticker triggers the one-time hint that points at the play button.
		if (!firstAnim && stickersUsed.Count >= 5) {
			firstAnim = true;
			StartCoroutine (PlayAnimateStickers ());
		}
	}

	/// <summary>
	/// Sticker mode and drawing are exclusive; the alternate toolbar sticker button is shown only
	/// in sticker mode.
	/// </summary>
	public void StickerMode(bool active)
	{
		stickerMode = active;
		drawer.canDraw = !active;

		StickersInteractables (active);

		stickerToolbarButtonAlt.gameObject.SetActive(active);
	}

	/// <summary>
	/// Activa/Desactiva la posibilidad de hacer click sobre el sticker (RayCast)
	/// </summary>
	private void StickersInteractables(bool active)
	{
		foreach (Image i in stickersUsed) {
			i.raycastTarget = active;
		}
	}

	/// <summary>
	/// Finds the Image by reference and removes the first match; the delete sound plays even if the
	/// Image was not in the list.
	/// </summary>
	public void RemoveStickerFromPool(Image im)
	{
		bool removed = false;
		int index = 0;

		foreach (Image i in stickersUsed) {
			if (im == i) {
				removed = true;
				break;
			}
			index++;
		}

		if (removed)
			stickersUsed.RemoveAt (index);

		sounds [2].PlayOneShot (stickerAudioDelete);
	}

	public void PlayOpenSound()
	{
		sounds [2].PlayOneShot (stickerAudioOpen);
	}

	public void PlayCloseSound()
	{
		sounds [2].PlayOneShot (stickerAudioClose);
	}

	/// <summary>
	/// The id is the shortened sticker name, so each sticker needs a clip of that exact name in
	/// soundsVfs.
	/// </summary>
	public void PlayStickerName(string id)
	{
		sounds [2].PlayOneShot (soundsVfs.Get<AudioClip> (id));
	}
	#endregion

	#region TEMPLATE

	/// <summary>
	/// Clears the previous drawing before showing the new template; the coin reward is set only the
	/// first time, because played is static.
	/// </summary>
	public void SetCurrentTemplate(Texture texture)
	{
		drawer.Clear ();
		rawImageTemplate.texture = texture;

		if (!played) {
			played = true;

			CoinsController.instance.coinsWon = 5;
		}
	}

	/// <summary>
	/// Alpha, interactable and blocksRaycasts move together so a hidden group cannot catch touches.
	/// </summary>
	public void ShowTemplateSelector(CanvasGroup canvasGroup, bool show)
	{
		buttonSound.SetActive(false);
		buttonReset.SetActive(false);

		if (show) {
			canvasGroup.alpha = 1f;
		} else {
			canvasGroup.alpha = 0f;
		}
		canvasGroup.interactable = show;
		canvasGroup.blocksRaycasts = show;
	}

	/// <summary>
	/// On the selector (location 0) this closes the challenge; on the canvas, goback false opens
	/// the exit dialog, and true resets the canvas and returns to the selector.
	/// </summary>
	public void GoBackSelector(bool goback)
	{
		if (location == 0) {
			CloseChallenge (false);
			return;
		}

		if (!goback) {
			exitWindowContainer.SetActive (true);
			return;
		}

		// The ambient loop is stopped so the next PlayTemplateName can start the new environment's
		// loop, as it only starts one when none is playing.
		if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2 || slug == ActivitySlug.VIS_NAT_Stickers_Histories_3) {
			sounds [1].Stop ();
		}

		UIViewsController.instance.HideHandHint();
		ResetCanvas ();
		HideExitWindows ();
		ShowTemplateSelector (canvasGroupSelector, true);	
		ShowTemplateSelector (canvasGroupFolder, false);	
		StartCoroutine (PlayChooseTemplate ());
	}

	public void ResetCanvas ()
	{
		drawer.drawingCanvas.Clear();

		foreach (Image im in stickersUsed) {
			Destroy (im);
		}

		// A new list replaces the old one, so stickersUsed starts empty for the next template.
		stickersUsed = new List<Image> ();
	}

	#endregion

	/// <summary>
	/// Runs once until PlayBG clears animating about 6 seconds later. Each sticker has running
	/// tweens paused, gets bouncing motion on both axes, then its name limits an axis or adds a
	/// pulse or hop, and every sticker gets a rocking rotation.
	/// </summary>
	public void AnimateStickers()
	{
		if (animating)
			return;

		animating = true;

		foreach (Image i in stickersUsed) {
			if (LeanTween.isTweening (i.gameObject))
				LeanTween.pause (i.gameObject);

			string name = i.transform.name;
			float rot = i.transform.rotation.z;

			StickerElement stickerElement = i.GetComponent<StickerElement>();
			stickerElement.dvdModeX = true;
			stickerElement.dvdModeY = true;

			switch (name)
			{
				case "dove": 
					stickerElement.dvdModeX = false;
					break;
				case "crab":
				case "wave":
				case "whale":
				case "fish":
				case "ant":
				case "giraffe":
				case "zebra":
				case "rhino":
				case "penguin":
				case "camel":
				case "boat":
				case "sealion":
					stickerElement.dvdModeY = false;
					break;
				case "ghost":
				case "witch":
				case "fur":
				case "rose":
				case "rainbow":
				case "tree":
				case "telescope":
				case "palace":
				case "clover":
				case "heart":
					{
						// An oversized sticker is reset to scale 1 before the 1.5 times pulse, so
						// repeated plays do not keep growing from a large size.
						if (i.transform.localScale.x > 2.5f)
							i.transform.localScale = Vector2.one;

						LeanTween.scale (i.gameObject, i.transform.localScale * 1.5f, UnityEngine.Random.Range(0.4f, 0.6f)).setLoopPingPong(10).setEaseInOutSine();		
					}
					break;
				case "dog_akita":
				case "dog_collie":
				case "dog_corgi":		
				case "dog_dalmatian":
				case "dog_g_retriever":
				case "dog_husky":
				case "dog_jr_terrier":
				case "dog_labrador":
				case "dog_shepherd":
				case "dog_pug":
				case "dog_toy_terrier":
				case "cat_black":
				case "cat_calico":
				case "cat_gray":
				case "cat_tabby_orange":
				case "cat_tabby":
				case "cat_tuxedo":
				case "cat_white":
					{
						// Values 51 to 99 pass, so about half of the pets bounce only sideways.
						if (UnityEngine.Random.Range (0, 100) > 50) {
							stickerElement.dvdModeY = false;
						}

						// Integer Range gives a speed from 400 to 599.
						stickerElement.SetSpeed (UnityEngine.Random.Range (400, 600));

						LeanTween.moveLocalY (i.gameObject, i.transform.localPosition.y + 15f, 0.1f).setLoopPingPong(20).setEaseInOutSine();
					}
					break;
				default: break;
			}

			// The rotation target is the current z value plus an integer from -25 to 24, rocked
			// back and forth 10 times.
			LeanTween.rotateZ (i.gameObject, (rot + UnityEngine.Random.Range (-25, 25)), UnityEngine.Random.Range(0.2f, 0.5f)).setLoopPingPong(10).setEaseInOutSine();

			stickerElement.dvdMode = true;
		}

		StartCoroutine (PlayBG (true));
	}

	public void CreateInitialSelector ()
	{
		Debug.LogWarning ("<challenge> - CreateInitialSelector()");

		// The first row starts 20% of the screen height below the top. Rows are 65% of the content
		// width tall, options 40% of the row width and 90% of its height: width 1000 gives rows
		// 650 tall and options 400 by 585.
		currentPosYInitial = -DataController.instance.height * 20 / 100;
		RectTransform rectNewRow = contentInitial.GetComponent<RectTransform> ();
		wRow = rectNewRow.rect.width;
		hRow = rectNewRow.rect.width * 65 / 100;
		wOpt = wRow * 40 / 100;
		hOpt = hRow * 90 / 100;

		Debug.Log (" - wRow: " + wRow + " hRow: " + hRow);

		int totalOption = templateInfoInitial.Count;
		int indexOption = 0;
		int totalRows = 0;

		// With an even count, rows hold two options each, so six templates give three rows.
		if (totalOption % 2 == 0) {
			totalRows = totalOption / 2;
		} else {
			totalRows = totalOption - 1;
		}

		// The content height covers all rows plus the top offset: 6 options with screen height
		// 1920 give 3 × 650 + 384 = 2334.
		float hOfContnet = (float)Math.Ceiling (totalOption / 2.0) * hRow + (-1) * currentPosYInitial;
		RectTransform rectContnet = contentInitial.GetComponent<RectTransform> ();
		rectContnet.sizeDelta = new Vector2 (rectContnet.rect.xMin, hOfContnet);

		for (int i = 0; i<totalRows; i++) {
			GameObject row = Instantiate (rowSelector);
			row.name = "row_" + i;
			row.transform.SetParent (contentInitial, false);

			RectTransform rt = row.GetComponent<RectTransform> ();
			rt.sizeDelta = new Vector2 (wRow, hRow);
			rt.anchoredPosition = new Vector2 (0, currentPosYInitial);

			for (int j = 0; j<2; j++) {
				TemplateInfo tInfo = null;
				// Slots past the last option get an invisible, non-interactive placeholder so a
				// partial row keeps its layout.
				if (indexOption < totalOption) {					
					tInfo = templateInfoInitial [indexOption];
					switch (tInfo.type) {
					case TypeTemplateOption.NEW:
						GameObject tempNew = Instantiate (templateNew);
						tempNew.transform.SetParent (rt.transform, false);
						SetSizeAndPosition (tempNew);
						SetInfoTemplate (tempNew, tInfo);
						break;
					case TypeTemplateOption.SINGLE_DRAW:
						GameObject tempSingle = Instantiate (templateSingle);
						tempSingle.transform.SetParent (rt.transform, false);
						SetSizeAndPosition (tempSingle);
						SetInfoTemplate (tempSingle, tInfo);
						// tdo was just set by SetInfoTemplate, so these lines configure the option
						// created above; the text key drops the path and suffix, e.g.
						// "enviroments/template_island_1" gives "island".
						tdo.idImage = tInfo.idImg;
						tdo.text.text = DataController.instance.GetTextActivities(tInfo.idImg.Replace("enviroments/template_", "").Replace ("_1", ""));
						tdo.SetTemplateSingle();
						break;
					}
					indexOption++;
				} else {
					GameObject tempNew = Instantiate (templateNew);
					tempNew.transform.SetParent (rt.transform, false);
					rectTemp = tempNew.GetComponent<RectTransform> ();
					rectTemp.sizeDelta = new Vector2 (wOpt, hOpt);
					CanvasGroup canvasG = tempNew.GetComponent<CanvasGroup> ();
					canvasG.alpha = 0;
					canvasG.interactable = false;
					canvasG.blocksRaycasts = false;
				}
			}

			currentPosYInitial = currentPosYInitial - hRow;
		}

		// Scrolls the selector to its top row.
		m_scrollRect.normalizedPosition = new Vector2 (0, 1);
	}

	private void SetSizeAndPosition (GameObject obj)
	{
		rectTemp = obj.GetComponent<RectTransform> ();
		rectTemp.sizeDelta = new Vector2 (wOpt, hOpt);
	}

	private void SetInfoTemplate (GameObject obj, TemplateInfo tem)
	{
		tdo = obj.GetComponent<UITemplateDrawOption_Stickers> ();
		tdo.type = tem.type;
		tdo.mainScript = this;
		tdo.slugEnvironment = tem.slugEnvironment;
	}

	public void HideExitWindows ()
	{
		exitWindowContainer.SetActive (false);
	}

	#region INSTRUCTIONS
	List<AudioClip> instructionsCompanion;
	/// <summary>
	/// The list order is fixed: 0 choose template, 1 remember to save, 2 select a sticker, 3 play
	/// animations; the four Play coroutines index it by these positions.
	/// </summary>
	private void PrepareInstructions ()
	{
		instructionsCompanion = new List<AudioClip> ();
		AudioClip a = null;

		// Variant 1 uses the general instruction, the pet variants a pet-specific one.
		if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_1) {
			a = soundsVfs.Get<AudioClip> ("companion_choose_template_and_decorate_with_stickers");
		} else {
			a = soundsVfs.Get<AudioClip> ("companion_choose_template_and_decorate_with_stickers_pets");
		}

		instructionsCompanion.Add (a);

		a = soundsVfs.Get<AudioClip> ("companion_very_good_remember_save_your_collage");
		instructionsCompanion.Add (a);

		a = soundsVfs.Get<AudioClip> ("companion_select_an_sticker");
		instructionsCompanion.Add (a);

		a = soundsVfs.Get<AudioClip> ("companion_touch_play_button_animations");
		instructionsCompanion.Add (a);
	}

	public IEnumerator PlayChooseTemplate ()
	{
		// Marks the selector as the current screen, so the back button closes the challenge from
		// here.
		location = 0;
		audioSource.clip = instructionsCompanion [0];
		audioSource.Play ();

		if (!audioSource.clip)
			Debug.Log ("NULL");

		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(0, false);

		yield return new WaitForSeconds (audioSource.clip.length);
	}

	/// <summary>
	/// Marks the canvas as current; after a one second wait the sound and reset buttons appear.
	/// Only the first call plays the save reminder and then points a hand hint at the sticker
	/// toolbar button; later calls just hide the companion message.
	/// </summary>
	public IEnumerator PlayRememberSave ()
	{
		location = 1;
		//wait button back appears - animation 1 sec.
		yield return new WaitForSeconds (1f);

		buttonSound.SetActive (true);
		buttonReset.SetActive (true);

		if (firstTime) {
			firstTime = false;

			audioSource.clip = instructionsCompanion [1];
			audioSource.Play ();

			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
			UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1, false);

			yield return new WaitForSeconds (audioSource.clip.length);

			UIViewsController.instance.HideHandHint ();
			UIViewsController.instance.ShowHandHint (stickerToolbarButtonAlt.transform, stickerToolbarButtonAlt.transform, 2.0f, 25f, true, UIViewsController.HHMode.CLICK);
		}
		else {
			UIViewsController.instance.companionMsg.HideMessageNow ();
		}
	}

	/// <summary>
	/// Points the hand hint at the sticker pool while the instruction plays, keeping the message up
	/// one second past the clip.
	/// </summary>
	public IEnumerator PlaySelectSticker ()
	{
		UIViewsController.instance.HideHandHint ();
		UIViewsController.instance.ShowHandHint (stickersContainer, stickersContainer, 2.0f, 25f, true, UIViewsController.HHMode.CLICK);

		audioSource.clip = instructionsCompanion [2];
		audioSource.Play ();

		if (!audioSource.clip)
			Debug.Log ("NULL");

		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1, false);

		yield return new WaitForSeconds (audioSource.clip.length);

		UIViewsController.instance.HideHandHint ();
	}

	/// <summary>
	/// Same pattern as PlaySelectSticker, pointing at the play-animation button.
	/// </summary>
	public IEnumerator PlayAnimateStickers ()
	{
		UIViewsController.instance.HideHandHint ();
		UIViewsController.instance.ShowHandHint (buttonPlayStickers.transform, buttonPlayStickers.transform, 2.0f, 25f, true, UIViewsController.HHMode.CLICK);

		audioSource.clip = instructionsCompanion [3];
		audioSource.Play ();

		if (!audioSource.clip)
			Debug.Log ("NULL");

		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1, false);

		yield return new WaitForSeconds (audioSource.clip.length);

		UIViewsController.instance.HideHandHint ();
	}
	#endregion



	/// <summary>
	/// The template name clip replaces whatever aEnv was playing; in pet variants the ambient_ loop
	/// for that name starts only if no ambient loop is already running.
	/// </summary>
	public void PlayTemplateName(string n) {
		aEnv.Stop (); 
		aEnv.PlayOneShot (soundsVfs.Get<AudioClip> (n));

		if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2 || slug == ActivitySlug.VIS_NAT_Stickers_Histories_3) {
			if (!sounds [1].isPlaying) {
				sounds [1].clip = soundsVfs.Get<AudioClip> ("ambient_" + n);
				sounds [1].loop = true;
				sounds [1].Play ();
			}
		}
	}

	/// <summary>
	/// In play mode a short track plays for 6 seconds before the base loop returns. When muted, the
	/// 6 second wait happens only during an animation. Either way animating is cleared at the end,
	/// allowing AnimateStickers again.
	/// </summary>
	IEnumerator PlayBG(bool playMode = false)
	{
		if (!soundMute) {
			
			string strSound = playMode ? "POL-magical-sun-short" : "Insert-Quarter";

			sounds [0].clip = Resources.Load<AudioClip> ("Sounds/Background/" + strSound);
			sounds [0].loop = true;
			sounds [0].Play ();

			yield return new WaitForSeconds (6f);
			if (playMode) {
				sounds [0].clip = Resources.Load<AudioClip> ("Sounds/Background/Insert-Quarter");
				sounds [0].loop = true;
				sounds [0].Play ();
			}
		} else {
			if (animating) {
				yield return new WaitForSeconds (6f);
			}
		}

		animating = false;
	}

	/// <summary>
	/// Update performs the stopping while muted; unmuting restarts the ambient loop here because
	/// Update only restarts the music track.
	/// </summary>
	public void SetMute()
	{
		soundMute = !soundMute;

		if (slug == ActivitySlug.VIS_NAT_Stickers_Histories_2 || slug == ActivitySlug.VIS_NAT_Stickers_Histories_3) {
			if (!soundMute && !sounds [1].isPlaying) {
				sounds [1].Play ();
			}
		}
	}
}
