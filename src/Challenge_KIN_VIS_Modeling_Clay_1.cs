/*
 * Runs a clay-modeling challenge screen. Start picks asset lookup folders by language, with bundle
 * paths when ABManager is present and local AssetBundle folders otherwise, sizes the companion
 * images, plays the first instruction and builds a scrollable grid of models from three product
 * lists. PutItemInRow places each grid cell and ReviewStatusCover marks it enabled, completed or
 * locked. Cells call back through mainScript, and the shared canTouch flag gates taps.
 * TouchButtonBack reads view to decide what to close, and the other methods serve the tutorial, AR
 * and window views.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using Vuforia;

public class Challenge_KIN_VIS_Modeling_Clay_1 : Challenge
{
	/// <summary>
	/// Its enum name becomes activitySlug, which is part of the local asset folder paths.
	/// </summary>
	public challenges			slug;
	private string 				activitySlug;
	/// <summary>
	/// Static, so other scripts can read the chosen model slug without a reference to this
	/// instance.
	/// </summary>
	public static string 		objectSelected;
	/// <summary>
	/// Set when an enabled grid cell is picked. PlayYouHadChoosenCR and ShowExperience3DAnimated
	/// read it, so they need a selection first.
	/// </summary>
	public UICalbenixItemObject3DInfo		itemSelected;

	[HeaderAttribute("Objects")]
	public List<UICalbenixItemObject3DInfo>	objectsPLA1;
	public List<UICalbenixItemObject3DInfo>	objectsPLA2;
	public List<UICalbenixItemObject3DInfo>	objectsPLA3;
	[HideInInspector]
	public List<UICalbenixItemObject3DInfo>	objects;
	public List<UICalbenixItemObjectColor>		colors;

	[HeaderAttribute("UI - ScrollView") ]
	public RectTransform contenScrollView;

	[HeaderAttribute("UI - Prefabs") ]
	public GameObject rowLineContainer;
	public GameObject uiCalbenixItemGridOption;

	[HeaderAttribute("VIEWS")]
	public UICalbenixTutorialModeling	viewTutorial;
	[HeaderAttribute("WINDOWS")]
	public UICalbenixWindowsActivationModeling	windowsActivation;
	public UICalbenixWindowsProcessModeling	windowsProcess;
	public UICalbenixWindowsFinish		windowsFinish;
	public UICalbenixARViewModeling	viewAR;

	public CanvasGroup canvasGroupGrid;
	/// <summary>
	/// One sixth of the canvas width. For example, a width of 1080 gives 180, so the companion
	/// images become 630 (top) and 990 (bottom) squares.
	/// </summary>
	public float blockSize;
	public Camera camCompanion;

	public RawImage imgCompanionTop;
	public RawImage imgCompanionBottom;

	public VFS vfs;
	public VFS soundsVfs;

	public GameObject lightsNotAR;

	[HeaderAttribute("SOME THINGS")]
	public AudioSource audioSource;                                  //Source variable to play sounds.

	/// <summary>
	/// Holds four clips in a fixed order: 0 choose model, 1 before start, 2 you chose, 3 before
	/// start two. The play methods use these indexes directly.
	/// </summary>
	private List<AudioClip> instructionsCompanion;

	[HideInInspector]
	public enum cards {
		UAC_MCLAY
	};

	public enum challenges {
		KIN_VIS_Modeling_Clay_1
	};

	// Game
	private RectTransform 	rect;
	private RectTransform 	rectRow;
	private float					hRow;
	private float					wRow;
	private float 					hTemp;
	private float 					wTemp;
	private float					width;
	private float 					hTitle;
	private float 					hSubTitle;
	private float 					wHeader;
	private float 					hHeader;
	private float 					hRowTabs;
	private float 					initialSpace;

	private float 					initialPosRowY;
	private float 					space;
	private float 					lineSpace;
	private float 					initialPosTemplateX;
	/// <summary>
	/// Set to 3 on both tablet and phone, matching the divisor used to count rows.
	/// </summary>
	private int 					ITEMS_BY_ROWS; 
	private int						finalNumRows;
	/// <summary>
	/// Running index into objects across all rows. PutItemInRow advances it, so rows must be filled
	/// in order after it is reset to 0.
	/// </summary>
	private int						itemIndex;
	private bool					rowSmall;
	private int		 				numSmall;

	[HideInInspector]
	public List<UICalbenixItemGridOptionModeling> gridOptions;
	private int	nn;

	private bool haveAPLA1;
	private bool haveAPLA2;
	private bool haveAPLA3;

	private bool haveProduct;

	[HideInInspector]
	public bool	canTouch;

	[HeaderAttribute("COLORS")]
	public Material matGreyScale;
	public Color redColor;
	public Color greyColor;
	public Color greenColor;


	public List<Sprite>	imgsProducts;

	[HideInInspector]
	public int view;

	void Start () {
		// Gives the enum name as text for the local asset paths below.
		activitySlug = slug.ToString();
		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		
		vfs = new VFS();

		soundsVfs = new VFS();

		if (ABManager.GetInstance() != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("/" );
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/" );
		} else {
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" );
			vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Objects/");
		}

		// Prefabs are loaded only after the locations above exist, since both lookups go through
		// vfs.
		rowLineContainer = vfs.Get<GameObject>("Prefabs/RowSelector", true);
		uiCalbenixItemGridOption = vfs.Get<GameObject>("Prefabs/UICalbenixItemGridOptionModeling", true);

		GetSizesCanvas(this.gameObject);
		// blockSize depends on widthCanvas, which is read right after GetSizesCanvas.
		blockSize = widthCanvas / 6;

		UIViewsController.instance.DisplayRenderTexture("rt_512", camCompanion, new RawImage[] { imgCompanionTop, imgCompanionBottom });
		float sizeTop = blockSize * 3.5f;
		float sizeBottom= blockSize * 5.5f;

		imgCompanionTop.GetComponent<RectTransform>().sizeDelta = (Vector2.one * sizeTop);
		imgCompanionBottom.GetComponent<RectTransform>().sizeDelta = (Vector2.one * sizeBottom);

		// PrepareInstructions must run first because PlayChooseTemplate reads
		// instructionsCompanion[0].
		PrepareInstructions ();
		PlayChooseTemplate ();

		BuildGridOptions ();

		// sounds[0] is looping background music. PlayChooseTemplate has already set its volume to
		// 0.2, and that volume still applies.
		this.sounds[0].clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure") as AudioClip;
		this.sounds[0].loop = true;
		this.sounds[0].Play ();

		PleIQARController.arInChallenge = true;

		ChallengeController.instance.challengePlayed = "KIN_VIS_Modeling_Clay_1";

		UIViewsController.instance.ShowButtonsExit (false);

		ChallengeController.instance.PlayTimer ();
	}
		
	void PrepareInstructions()
	{
		// Each clip is added whether or not the lookup found it, so the indexes stay fixed and the
		// null checks happen at play time.
		instructionsCompanion = new List<AudioClip>();
		AudioClip clip;

		clip = soundsVfs.Get<AudioClip>("Instructions/companion_choose_model_artelina", true);
		instructionsCompanion.Add(clip);

		clip = soundsVfs.Get<AudioClip>("Instructions/companion_before_start_artelina", true);
		instructionsCompanion.Add(clip);

		clip = soundsVfs.Get<AudioClip>("Instructions/companion_you_chosen_artelina", true);
		instructionsCompanion.Add(clip);

		clip = soundsVfs.Get<AudioClip>("Instructions/companion_before_start_two_artelina", true);
		instructionsCompanion.Add(clip);
	}

	void PlayChooseTemplate()
	{
		// Lowers the background music while the companion speaks. Nothing in this class turns it
		// back up.
		sounds[0].volume = 0.2f;

		audioSource.clip = instructionsCompanion[0];
		if (audioSource.clip != null) 
		{
			audioSource.Play ();

			// The companion text is looked up by the clip's asset name, so the clip name must
			// match a text key.
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
			UIViewsController.instance.companionMsg.ShowMessage (0f);
		}
		else 
		{
			Debug.LogError ("<challenge> - NULL clip");
		}

		// Runs even when the clip is missing, so the companion always appears on top here.
		ShowCompanionInTop ();
	}

	/// <summary>
	/// Returns the clip length so the caller can wait for the speech to finish, or 1 second when
	/// the clip is missing.
	/// </summary>
	public float PlayBeforeStart()
	{
		audioSource.clip = instructionsCompanion[1];
		if (audioSource.clip != null) 
		{
			audioSource.Play ();

			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
			UIViewsController.instance.companionMsg.ShowMessage (0f);
			
			return audioSource.clip.length;
		}
		else 
		{
			Debug.LogError ("<challenge> - NULL clip");
		}
		return 1f;
	}

	/// <summary>
	/// Same pattern as PlayBeforeStart, using the fourth instruction clip.
	/// </summary>
	public float PlayBeforeStartTwo()
	{
		audioSource.clip = instructionsCompanion[3];
		if (audioSource.clip != null) 
		{
			audioSource.Play ();

			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
			UIViewsController.instance.companionMsg.ShowMessage (0f);

			return audioSource.clip.length;
		}
		else 
		{
			Debug.LogError ("<challenge> - NULL clip");
		}
		return 1f;
	}

	public void PlayYouHadChoosen()
	{
		StartCoroutine (PlayYouHadChoosenCR ());
	}

	IEnumerator PlayYouHadChoosenCR()
	{
		audioSource.clip = instructionsCompanion[2];

		if (audioSource.clip != null) 
		{
			audioSource.Play ();

			// Waits the whole clip plus 0.2 s, so the model's name plays after "you chose" and
			// does not overlap it.
			yield return new WaitForSeconds (audioSource.clip.length + 0.2f);
			string sound = itemSelected.slugObject3D;
			// The ladybug name uses a clip with a "_cl" suffix. PlayGridOptionAudio applies the
			// same rule.
			if (sound == "ladybug") {
				sound += "_cl";
			}
			audioSource.clip = soundsVfs.Get<AudioClip>(sound, true);
			audioSource.Play ();

		} 
		else 
		{
			Debug.LogError ("<challenge> - NULL clip");
		}
	}

	public void BuildGridOptions()
	{
		rect = GetComponent<RectTransform> ();

		width = rect.rect.width;

		WelveLorInfo.SetWidthDevice (width);

		// The two branches differ only in row height (0.4 vs 0.41 of width) and spacing (12% vs
		// 20% of hRow). For example, a 1000-wide phone gives hRow 410, hTemp 328, wTemp 262.4 and
		// space 82.
		if (WelveLorInfo.IsTablet ()) {
			wRow = width;
			ITEMS_BY_ROWS = 3;
			hRow = wRow * 0.4f;
			hTemp = hRow * 0.8f;
			wTemp = hTemp * 0.8f;
			space = hRow * 12f/100;
			initialSpace = hRow * 0.45f;
			hTitle = hRow * 0.1f;
			hSubTitle = hTitle * 0.75f;
			lineSpace = hSubTitle * 0.5f;
			hRowTabs = hTitle  * 3;
		}
		else {
			wRow = width;
			ITEMS_BY_ROWS = 3;
			hRow = wRow * 0.41f;
			hTemp = hRow * 0.8f;
			wTemp = hTemp * 0.8f;
			space = hRow * 20f/100;
			initialSpace = hRow * 0.45f;
			hTitle = hRow * 0.1f;
			hSubTitle = hTitle * 0.75f;
			lineSpace = hSubTitle * 0.5f;
			hRowTabs = hTitle  * 3;
		}

		initialPosRowY -= 0;
		finalNumRows = 0;
		int nItems = 0;

		objects.AddRange(objectsPLA1);
		objects.AddRange(objectsPLA2);
		objects.AddRange(objectsPLA3);

		nItems = objects.Count;

		int numRows = 0;
		int div = 0;
		float result = 0;

		// Matches ITEMS_BY_ROWS, so each row holds up to three models.
		div = 3;
		result = 1f * nItems / div;

		// Example: 6 items give 2.0 and 2 rows; 7 items give 2.333, which fails the 0.5 test and
		// still ceils to 3; 4.5 ceils to 5.
		if(result % 0.5f == 0) {
			numRows = Mathf.CeilToInt(result);
		}
		else {
			numRows = Mathf.CeilToInt(result);
		}

		itemIndex = 0;
		Debug.Log("<ui><grid> = BuildGridOptions() " + numRows + " " + nItems);
		gridOptions = new List<UICalbenixItemGridOptionModeling>();
		for(int i = 0; i < numRows; i++)
		{
			rowSmall = false;
			numSmall = 0;

			// Each row is created from the RowSelector prefab, placed at the current
			// initialPosRowY and then filled with cells by PutItemInRow.
			GameObject row = Instantiate(rowLineContainer);
			rectRow = row.GetComponent<RectTransform>();

			finalNumRows += 1;
			rectRow.SetParent(contenScrollView.transform, false);
			rectRow.anchoredPosition = new Vector2(0, initialPosRowY);

			PutItemInRow(objects, i);

			if (nItems == 1)
			{
				if (numSmall > 0)
				{
					rowSmall = true;
				}
			}
			else
			{
				if (numSmall >= 2)
				{
					rowSmall = true;
				}
				else
				{
					rowSmall = false;
				}
			}

			float height = 0f;
			// A small row takes 0.7 of hRow and a normal row 0.9, and that height moves the next
			// row down.
			if (rowSmall) 
			{
				height = hRow * 0.7f;
			} else 
			{
				height = hRow * 0.9f;
			}

			rectRow.sizeDelta = new Vector2(wRow, height);
			// Adds the subtitle gap between rows but not after the last row.
			if(i < numRows && (i + 1) != numRows)
			{
				initialPosRowY -= hSubTitle;
			}

			initialPosRowY -= height;
		}

		// Scroll height is numRows times (hRow + space) plus initialSpace. With 3 rows at hRow 410
		// and space 82, that gives 1476 + initialSpace 184.5 = 1660.5.
		contenScrollView.sizeDelta = new Vector2(width, hRow * numRows + numRows * space + initialSpace);
		// Taps are allowed only once every cell exists.
		canTouch = true;
	}

	/// <summary>
	/// Creates up to three cells starting at itemIndex, under the row last stored in rectRow.
	/// </summary>
	public void PutItemInRow(List<UICalbenixItemObject3DInfo> items, int i)
	{
		Debug.Log ("<ui><grid> - PutItemInRow() " + items [i].slugObject3D);

		float x = 0;

		for (int j = 1; j <= ITEMS_BY_ROWS && itemIndex <= items.Count - 1; j++) {

			// A single model is centred. On tablet the three columns sit at the centre minus
			// wTemp+space, the centre, and the centre plus wTemp+space; with exactly two models
			// they sit 0.7·wTemp either side of the centre.
			if (items.Count == 1) {
				initialPosTemplateX = width / 2;
			} else if (WelveLorInfo.IsTablet ()) {
				if (j == 1) {
					if (items.Count > 2) {
						initialPosTemplateX = (width / 2) - wTemp - space;
					} else {
						if (itemIndex != items.Count - 1) {
							initialPosTemplateX = (width / 2) - (wTemp * 0.7f);
						} else {
							initialPosTemplateX = (width / 2);
						}
					}
				} else if (j == 2) {
					if (items.Count > 2) {
						initialPosTemplateX = (width / 2);
					} else {
						initialPosTemplateX = (width / 2) + (wTemp * 0.7f);
					}
				} else if (j == 3) {
					initialPosTemplateX = (width / 2) + wTemp + space;
				}
			} else {
				// Phone columns are measured from the left. With width 1000, space 82 and wTemp
				// 262.4, the centres are 213.2, 475.6 and 786.8, and a lone last model in the
				// first slot is centred at 500.
				if (j == 1) {
					if (itemIndex != items.Count - 1) {
						initialPosTemplateX = space + wTemp / 2;
					} else {
						initialPosTemplateX = (width / 2);
					}
				} else if (j == 2) {
					initialPosTemplateX = space * 2 + wTemp + wTemp / 2;
				} else if (j == 3) {
					initialPosTemplateX = width - space - wTemp / 2;
				}
			}
		
			GameObject row = null;
			UICalbenixItemObject3DInfo info = items [itemIndex];

			row = Instantiate (uiCalbenixItemGridOption);
			UICalbenixItemGridOptionModeling newTemplate = row.GetComponent<UICalbenixItemGridOptionModeling> ();

			newTemplate.mainScript = this;
			newTemplate.textObject.text = DataController.instance.GetTextNameCharacter(info.slugObject3D);
			newTemplate.info = info;
			// Cell images are found under the key "sticker_" + slug + "_1".
			newTemplate.imgObject.sprite = vfs.Get<Sprite>("sticker_" + info.slugObject3D + "_1", true);

			// Status is set before the cell joins gridOptions, so ResetOptionGrid can reach it.
			ReviewStatusCover (newTemplate);

			gridOptions.Add (newTemplate);

			// Advanced here so the loop condition stops when the models run out in the middle of a
			// row.
			itemIndex += 1;

			if (row != null) {
				row.name = "Template_" + j;

				rect = row.GetComponent<RectTransform> ();
				rect.SetParent (rectRow.transform, false);

				if (items.Count == 1) {
					rect.sizeDelta = new Vector2 (wTemp * 1, hTemp * 1);
				} else {
					rect.sizeDelta = new Vector2 (wTemp, hTemp);
				}

				// Lifts each cell by 6% of its height. For example, hTemp 328 gives 19.68.
				x = rect.rect.height * 0.06f;
				rect.anchoredPosition = new Vector2 (initialPosTemplateX, x);
			}
			else {
				Debug.LogError ("<ui><grid> - PutItemInRow - template null");
			}
		}
	}

	public void ResetOptionGrid()
	{
		Debug.Log ("<ui><grid> = ResetOptionGrid()");
		// Clears every checkmark. SetSelected calls this first, so only one cell shows as checked.
		if (gridOptions != null) {
			foreach (UICalbenixItemGridOptionModeling item in gridOptions) {
				item.SetUnselected ();
			}
		}
	}
		
	public void ReviewStatusCover(UICalbenixItemGridOptionModeling item)
	{
		haveProduct = false;

		// Looks up which of the three products the player owns.
		haveAPLA1 = DataController.instance.HaveProductCalbenix (ARTELMODE.APLA1);
		haveAPLA2 = DataController.instance.HaveProductCalbenix (ARTELMODE.APLA2);
		haveAPLA3 = DataController.instance.HaveProductCalbenix (ARTELMODE.APLA3);

		// The same decision is repeated once per owned product entry and the status is set once
		// after it, so an empty product list shows the item locked.
		foreach (CalbenixProductInfo product in DataController.instance.parent.calbenix_products) {

			if (item.info.product == ARTELMODE.APLA1) {
				if (haveAPLA1) {
					haveProduct = true;
				}
			} else if (item.info.product == ARTELMODE.APLA2) {
				if (haveAPLA2) {
					haveProduct = true;
				}
			} else if ((item.info.product == ARTELMODE.APLA3)) {
				if (haveAPLA3) {
					haveProduct = true;
				}
			}
		}

		// An owned model gets the red background. It also shows as completed when the PlayerPrefs
		// key "modeling_clay_" + slug is 1; GetInt returns 0 when the key is missing.
		if (haveProduct) {
			item.SetEnabled (redColor);
			if (PlayerPrefs.GetInt ("modeling_clay_" + item.info.slugObject3D) == 1) {
				item.SetCompleted ();
			}
		} else {
			// A model that is not owned gets the grey background, the greyscale material and the
			// padlock.
			item.SetDisabled (greyColor, matGreyScale);
		}
	}

	public void TouchButtonBack()
	{
		Debug.Log ("<ui><challenge> - TouchButtonBack() " + view);
		// From the grid, going back leaves the challenge. From views 1 and 2 it restores the grid,
		// hides the other views, replays the choose-model instruction and resets view to 0. View 1
		// also stops the tutorial video's audio.
		if (view == 0) {
			CloseChallenge (false);

		} else if (view == 1) {
			viewTutorial.m_videoTutorialController.m_audioSource.Stop ();

			UIViewsController.instance.TurnOnCanvasGroup (canvasGroupGrid);

			viewTutorial.HideTutorialView ();
			viewAR.HideARView ();
			windowsFinish.HideWindows ();
			PlayChooseTemplate ();
			view = 0;

		} else if (view == 2) {
			UIViewsController.instance.TurnOnCanvasGroup (canvasGroupGrid);

			viewAR.HideARView ();
			viewTutorial.HideTutorialView ();
			windowsFinish.HideWindows ();
			PlayChooseTemplate ();
			view = 0;
		}
	}

	/// <summary>
	/// Parent for the animated model that plays at the end. It is active only while that model is
	/// shown.
	/// </summary>
	public Transform container3dEnd;
	GameObject expEndAnimated;

	public void ShowExperience3DAnimated()
	{
		container3dEnd.gameObject.SetActive (true);
		// The created object is kept so HideExperience3DAnimated can destroy it.
		expEndAnimated = CreateExperience(itemSelected.slugObject3D, vfs, container3dEnd, true);
	}

	public void HideExperience3DAnimated()
	{
		if (expEndAnimated != null)
			Destroy (expEndAnimated);
		container3dEnd.gameObject.SetActive(false);
	}

	public void HideCompanion()
	{
		companion.gameObject.SetActive (false);
		imgCompanionTop.gameObject.SetActive (false);
		imgCompanionBottom.gameObject.SetActive (false);
	}

	public void ShowCompanionInTop()
	{
		// Removes any end-of-activity animated model before the companion returns to the top.
		HideExperience3DAnimated ();

		companion.gameObject.SetActive (true);
		imgCompanionTop.gameObject.SetActive (true);
		imgCompanionBottom.gameObject.SetActive (false);
	}

	public void ShowCompanionInBottom()
	{
		companion.gameObject.SetActive (true);
		imgCompanionBottom.gameObject.SetActive (true);
		imgCompanionTop.gameObject.SetActive (false);

		// Moving the companion to the bottom also plays a success sound and a random
		// congratulation.
		aEnv.PlayOneShot (GetAudioClip("Touch/card_success", "EN"));
		aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation());
	}

	public void ConfigureLevelBar(NorriRex.Level[] challengeLevels)
	{
		// Marks the challenge as started, then initialises the level bar with the given levels on
		// every call.
		if (!ChallengeController.instance.challengeInitiated) 
		{
			ChallengeController.instance.challengeInitiated = true;
		}
		ChallengeController.instance.leverBar.InitializeLeverBar();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
	}

	public void ShowLevelBar()
	{
		// Shows the UI canvas only when it is fully transparent.
		if (ChallengeController.instance.UIElementsCanvas.alpha == 0) 
		{
			ChallengeController.instance.ShowUICanvas ();
		}
	}

	public void IncreaseLevelBar()
	{
		ChallengeController.instance.leverBar.IncreaseLevelBar();
	}

	public void DecreaseLevelBar()
	{
		ChallengeController.instance.leverBar.DecreaseLevelBar();
	}

	public void HideLevelBar()
	{
		// Hides the canvas, resets the bar and removes the companion message at once.
		ChallengeController.instance.HideUICanvas();
		ChallengeController.instance.leverBar.ResetLevelBarAll();
		UIViewsController.instance.companionMsg.HideMessageNow ();
	}

	public void PlayButtonSound( int index = 0)
	{
		aEnv.PlayOneShot(audioClips[index]);
	}

	public void PlayGridOptionAudio(string id){
		if (id == "ladybug") {
			id += "_cl";
		}
		// Stops the current sound first so model names do not overlap.
		aEnv.Stop ();
		aEnv.PlayOneShot (soundsVfs.Get<AudioClip>(id, true));
	}
}
