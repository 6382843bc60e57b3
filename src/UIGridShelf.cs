/*
 * Builds a vertically scrolling shelf of product cards (WelveLor items, CX book covers and
 * Calbenix products) and handles the back, question and activation actions around it. BuildGrid
 * takes sizes from the panel width and whether the device is a tablet, then calls the title,
 * subtitle and category builders in sequence. Each builder anchors its object at the running
 * cursor initialPosRowY and then moves that cursor down, so the call order is the on-screen order.
 * CreatItemsCategory filters a category's items and makes rows, and PutItemInRow fills each row
 * from the shared itemIndex. After the cards exist, cover images load one at a time, and the
 * static selection and touch fields carry state to TouchButtonBack and EnableAgainShelf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class UIGridShelf : MonoBehaviour 
{	
	/// <summary>
	/// Chooses the audio path in PlayAudioNameItem. Cards are created from ItemShelfInfo.TYPE_ITEM,
	/// a separate enum.
	/// </summary>
	public enum TYPE_ITEM 
	{
		WELVELOR,
		CX,
		JA,
		AFLA,
		CALBENIX
	}

	/// <summary>
	/// BuildGrid lays out categories only for CALBENIX, TRIAL_WELVELOR, TRIAL_CX and COMPLETED_CX.
	/// Any other value gets the header, plus tabs in trial mode, and no rows.
	/// </summary>
	public enum SHELF_CASE
	{
		TRIAL_CXPLEIQ,
		COMPLETED_CX,
		TRIAL_JA,
		TRIAL_WELVELOR,
		TRIAL_CX,
		TRIAL_ALFA,
		CALBENIX
	}

	/// <summary>
	/// While cards are built, this is set to the upper-cased slug of the card that matches the
	/// stored PlayerPrefs mode. TouchButtonBack commits a mode only when this is non-empty and
	/// selected is true.
	/// </summary>
	public static string currentItemSelected;
	public static TYPE_ITEM currentTypeItem;
	public static string currentItemMoreInfo;

	[Header("DATA")]
	[Header("SHELF CATEGORY - WELVELOR")]
	public ShelfCategroyInfo catWelveLor;

	[Header("SHELF CATEGORY - CX")]
	public ShelfCategroyInfo catCXToPrint;
	public ShelfCategroyInfo catCXToPrint2;
	public ShelfCategroyInfo catCXAge3;
	public ShelfCategroyInfo catCXAge4;
	public ShelfCategroyInfo catCXAge5;
	public ShelfCategroyInfo catCXAge6;
	public ShelfCategroyInfo catCXAge7;
	public ShelfCategroyInfo catCXAge8;
	public ShelfCategroyInfo catCXAge9;
	
	[Header("SHELF CATEGORY - CALBENIX")]
	public ShelfCategroyInfo catCalbenixPets;
	public ShelfCategroyInfo catCalbenixSchool;
	public ShelfCategroyInfo catCalbenix;

	[Header("UI - Row Tabs")]
	public Image backgroundShelf;
	public Color normalColor;
	public Color calbenixColor;

	[Header("UI - Windows")]
	public UIWindowsCodeActivation uIWindowsCodeActivation;
	public UIWindowsCaligrafiaApp uIWindowsCaligrafiaApp;
	public UIWindowsCaligrafiaAppAdvice uIWindowsCaligrafiaAppAdvice;
	
	[Header("UI - Elements")]
	public RectTransform rectHeaderBlue;
	public RectTransform rectHeaderCalbenix;
	public GameObject contButtonExitShelf;

	[Header("UI - Windows Code Question")]
	public RectTransform rectButtonQuestion;
	public Image imgLogoHeader;
	
	[Header("UI - Logos Banner Blue")]
	public Sprite logoWelveLor;
	public Sprite logoCXWelveLor;
	public Sprite logoCalbenix;

	[Header("UI - Images Product Calbenix")]
	public List<Sprite> imgProductsCalbenix;

	public UIVisualReminder visualReminder;

	[Header("UI - Row Tabs")]
	public GameObject rowTabs;
	public UIGridShelfPreview uIGridShelfPreview;

	[Header("Prefabs")]
	public GameObject rowLineTitle;
	public GameObject rowLineSubTitle;
	public GameObject cardCalbenix;
	public GameObject cardWelveLor;
	public GameObject cardWelveLorRedcap;
	public GameObject cardCXBookVertical;
	public GameObject cardCXBookHorizontal;
	public GameObject cardCXBookSquare;
	public GameObject rowLineContainer;
	public GameObject rowLineContainerEmpty;

	[Header("ScrollView")]
	public RectTransform contenScrollView;
	public RectTransform rectLogoStore;

	[Header("Audio")]
	public AudioClip clipIntroTrial;
	public AudioClip clipIntroCX;
	public AudioClip clipIntroCalbenix;
	public AudioSource audio;

	public UIController ui;

	[HideInInspector]
	public bool gridCreated = false;
	
	[HideInInspector]
	public List<UIGridCoverCX> coversCX;

	List<UIGridItemPleIQ> itemsWelveLor;
	
	[HideInInspector]
	public List<UIGridCoverCalbenix> itemsCalbenix;
	
	[HideInInspector]
	public UIImageDownload imDownload;

	/// <summary>
	/// This class only clears the flag, in EnableAgainShelf, once the spoken title delay has
	/// passed.
	/// </summary>
	public static bool touched;

	/// <summary>
	/// Layout sizes recomputed by every BuildGrid call from the panel width: hRow is the base row
	/// height and wTemp and hTemp are the base card size.
	/// </summary>
	float hRow, wRow;
	float hTemp, wTemp;
	float width;
	float hTitle;
	float hSubTitle;
	float wHeader, hHeader;
	float hRowTabs;
	float initialSpace;
	/// <summary>
	/// Running Y cursor, negative going down. Every builder places its object here and then
	/// subtracts its own height, so the builders must be called in display order.
	/// </summary>
	float initialPosRowY;
	float space;
	float lineSpace;
	float initialPosTemplateX;

	/// <summary>
	/// Columns per row: 3 on tablets and 2 on phones. PutItemInRow may lower this for one row.
	/// </summary>
	int ITEMS_BY_ROWS;
	/// <summary>
	/// Counts rows across all categories of one build, and BuildGrid uses it to size the scroll
	/// content.
	/// </summary>
	int finalNumRows;

	/// <summary>
	/// Next item of the current category to place. CreatItemsCategory resets it to 0 and
	/// PutItemInRow advances it, so each row continues where the last one stopped.
	/// </summary>
	int itemIndex;

	public static float timeTitle;
	public static bool selected;
	Text textItem;
	RectTransform rect;
	RectTransform rectRow;

	[HideInInspector]
	public bool inShelfProducts;
	/// <summary>
	/// Rows and titles made by the last build, destroyed by CleanOldObjects before the next one.
	/// Cards are parented to rows, so they are destroyed with them.
	/// </summary>
	List<GameObject> objCreated;

	[HideInInspector]
	public SHELF_CASE currentShelfCase;

	bool rowSmall;
	/// <summary>
	/// PutItemInRow counts the isSmall cards it places here, and CreatItemsCategory reads the count
	/// to choose the row height.
	/// </summary>
	int numSmall;
	GameObject row;

	public Material matGreyScale;
	/// <summary>
	/// Cursor for the sequential cover-image loaders, reset to 0 before each chain starts.
	/// </summary>
	int indexCoverImg;
	UIImageDownload currentImgDowload;

	/// <summary>
	/// Picks the window mode from the license status; any other status leaves the window's mode as
	/// it was. The product image, size and visibility are then set in that order.
	/// </summary>
	public void ShowWindowsCodeActivation(string slugProduct, STATUS_LICENSE status)
	{
		switch (status) 
		{
			case STATUS_LICENSE.TO_EXPIRED:
			uIWindowsCodeActivation.SetModeToExpired ();
			break;
			case STATUS_LICENSE.EXPIRED:
			uIWindowsCodeActivation.SetModeExpired();
			break;
			case STATUS_LICENSE.NEVER_USED:
			uIWindowsCodeActivation.SetModeActivation ();
			break;
		}

		// The Calbenix shelf shows a product image in the activation window, while every other shelf
		// shows a book cover.
		if (currentShelfCase.Equals (UIGridShelf.SHELF_CASE.CALBENIX)) {
			uIWindowsCodeActivation.SetProductCalbenix (slugProduct);
		} else {
			uIWindowsCodeActivation.SetBookCover (slugProduct);
		}

		uIWindowsCodeActivation.SetSizeUI();
		UIViewsController.instance.TurnOnCanvasGroup(uIWindowsCodeActivation.canvasGroup);
	}

	/// <summary>
	/// The canvas group is hidden before the view status is reset.
	/// </summary>
	public void HideWindowsCodeActivation()
	{
		Debug.Log("<ui><code><shelf> HideWindowsCodeActivation() " + currentItemSelected);
		UIViewsController.instance.TurnOffCanvasGroup(uIWindowsCodeActivation.canvasGroup);
		uIWindowsCodeActivation.ResetViewStatus();
	}

	public void ShowWindowsCaligrafiaApp(string slugProduct)
	{
		uIWindowsCaligrafiaApp.SetBookCover(slugProduct);
		uIWindowsCaligrafiaApp.SetSizeUI();
		uIWindowsCaligrafiaApp.ShowWindowsCaligrafiaApp(true);
	}

	public void ShowWindowsCaligrafiaAppAdvice(string slugProduct)
	{
		uIWindowsCaligrafiaAppAdvice.SetBookCover(slugProduct);
		uIWindowsCaligrafiaAppAdvice.SetSizeUI();
		uIWindowsCaligrafiaAppAdvice.ShowWindowsCaligrafiaAppAdvice(true);
	}

	/// <summary>
	/// Builds a Resources path from the item type, DataController.lang and the slug. JA and
	/// WelveLor slugs other than CUBES or REDCAP leave the path empty. When no clip loads, touches
	/// unlock after 0.5 s.
	/// </summary>
	public void PlayAudioNameItem(TYPE_ITEM typeItem, string slugItem)
	{
		string pathAudio = "";

		switch (typeItem) 
		{
		case TYPE_ITEM.CX:
			pathAudio = "Sounds/CX/Names Titles/" + DataController.lang + "/title_name_" + slugItem.ToLower();
			break;
		case TYPE_ITEM.JA:
			audio.clip = null;
			break;
		case TYPE_ITEM.WELVELOR:
			if (slugItem == "CUBES") {
				pathAudio = "Sounds/" + DataController.lang + "/Companion/WelveLor Products Name/welvelor_cubes";
			} else if (slugItem == "REDCAP") {
				pathAudio = "Sounds/" + DataController.lang + "/Companion/WelveLor Products Name/welvelor_stories";
			}
			break;
		case TYPE_ITEM.CALBENIX:
			pathAudio = "Sounds/Calbenix/Names Products/" + DataController.lang + "/calbenix_product_" + slugItem.ToLower();
			break;
		}

		audio.clip = Resources.Load<AudioClip>(pathAudio);

		if (audio.clip != null) 
		{
			// Because && binds tighter than ||, CAL11 and CAL12 take the short 0.5 s delay only
			// when IsCxMode is true. CAL20, CAL11S, CAL12S and CAL20S take it whatever IsCxMode
			// returns.
			if (DataController.instance.IsCxMode () && (DataController.cxMode == CXMODE.CAL11 || DataController.cxMode == CXMODE.CAL12) ||
				(DataController.cxMode == CXMODE.CAL20 || DataController.cxMode == CXMODE.CAL11S || DataController.cxMode == CXMODE.CAL12S || DataController.cxMode == CXMODE.CAL20S)) 
			{
				timeTitle = 0.5f;
			} else {
				// Otherwise touches unlock just before the clip ends. A 2.3 s clip gives a 1.8 s
				// delay.
				timeTitle = audio.clip.length - 0.5f;
			}

			audio.Play ();
		} else {
			timeTitle = 0.5f;
		}

		// The coroutine reads timeTitle only after it starts waiting, so a later call that changes
		// timeTitle does not affect a wait already running.
		StartCoroutine (EnableAgainShelf ());
	}

	IEnumerator EnableAgainShelf()
	{
		yield return new WaitForSeconds (timeTitle);
		touched = false;
	}

	/// <summary>
	/// Uses wRow and hTemp, so BuildGrid must set them before calling this. On a phone 1000 wide,
	/// hRow and hTemp are 500 and the header is 600 × 200. An iPhone's blue header is 600 × 340,
	/// and the Calbenix header is 600 × 240.
	/// </summary>
	void BuildHeader ()
	{
		if (currentShelfCase.Equals (SHELF_CASE.CALBENIX)) {
			backgroundShelf.color = calbenixColor;
		} 
		else {
			backgroundShelf.color = normalColor;
		}
			
		if (WelveLorInfo.IsTablet()) 
		{
			wHeader = wRow * 36f / 100f;
			hHeader = hTemp * 30f / 100f;

			if (currentShelfCase.Equals (SHELF_CASE.CALBENIX)) 
			{
				rectHeaderBlue.gameObject.SetActive (false);	
				rectHeaderCalbenix.gameObject.SetActive (true);
				rectHeaderCalbenix.sizeDelta = new Vector2 (wHeader, hHeader * 1.15f);
				rectHeaderCalbenix.anchoredPosition = new Vector2 (0, 0);	
			} 
			else 
			{
				rectHeaderCalbenix.gameObject.SetActive (false);	
				rectHeaderBlue.gameObject.SetActive (true);
				rectHeaderBlue.sizeDelta = new Vector2 (wHeader, hHeader);
				rectHeaderBlue.anchoredPosition = new Vector2 (0, 0);
			}

		} 
		else 
		{
			wHeader = wRow * 60f / 100f;
			hHeader = hTemp * 40f / 100f;

			if (currentShelfCase.Equals (SHELF_CASE.CALBENIX)) 
			{
				rectHeaderBlue.gameObject.SetActive (false);	
				rectHeaderCalbenix.gameObject.SetActive (true);
				rectHeaderCalbenix.sizeDelta = new Vector2 (wHeader, hHeader*1.2f);
				rectHeaderCalbenix.anchoredPosition = new Vector2 (0, 0);	
			} 
			else 
			{
				rectHeaderCalbenix.gameObject.SetActive (false);	
				rectHeaderBlue.gameObject.SetActive (true);
				if (UIViewsController.instance.IsIPhone ()) {
					rectHeaderBlue.sizeDelta = new Vector2 (wHeader, hHeader*1.7f);
				} else {
					rectHeaderBlue.sizeDelta = new Vector2 (wHeader, hHeader);
				}
				rectHeaderBlue.anchoredPosition = new Vector2 (0, 0);
			}				
		}

		// The question button is a square half the header's height, inset by half its own size. An
		// hHeader of 200 gives a 100 × 100 button at (-50, -50).
		float sizeBtn = hHeader / 2;
		rectButtonQuestion.sizeDelta = new Vector2 (sizeBtn, sizeBtn);
		rectButtonQuestion.anchoredPosition = new Vector2 (-sizeBtn/2, (-sizeBtn/2));
	}

	void SetLogoInBannerBlueBySelection(SHELF_CASE shelfCase)
	{
		// Only the two trial cases change the logo; every other case keeps whatever sprite is
		// already set.
		if (shelfCase == SHELF_CASE.TRIAL_WELVELOR) 
		{
			imgLogoHeader.sprite = logoWelveLor;
		}

		if (shelfCase == SHELF_CASE.TRIAL_CX) 
		{
			imgLogoHeader.sprite = logoCXWelveLor;
		}
	}

	/// <summary>
	/// In trial mode, the product shelf closes, back to the preview on the first app opening.
	/// Outside the shelf it opens the login scene. Outside trial mode, a selected item commits its
	/// CX or Calbenix mode and hides the shelf; with nothing selected, or with no mode yet, the
	/// intro plays instead.
	/// </summary>
	public void TouchButtonBack()
	{
		Debug.Log ("<ui><grid><mode> - HideShelfFromButton() " + DataController.instance.InTrialdMode ().ToString () + " " + WelveLorInfo.firstTimeOpenApp.ToString ());
		if (DataController.instance.InTrialdMode ()) 
		{
			if (inShelfProducts) 
			{
				if (!WelveLorInfo.firstTimeOpenApp) {
					Debug.Log ("<ui><grid><trial> - HideShelfFromButton() 1");
					ui.ShowShelfProducts (false);
				} 
				else 
				{
					Debug.Log ("<ui><grid><trial> - HideShelfFromButton() 2");
					// Records the preview's current company as the last one before the preview is
					// shown again and its rows are refreshed.
					if (UIGridShelfPreviewRow.lastCompanySelected != UIGridShelfPreviewRow.companySelected) {
						UIGridShelfPreviewRow.lastCompanySelected = UIGridShelfPreviewRow.companySelected;
					}
					UIGridShelfPreviewRow.canTouch = true;
					ui.ShowShelfPreview (true);
					ui.gridPreview.UpdateStatusRows ();
					ui.ShowShelfProducts (false);
				}
			} else {
				ChallengeController.instance.LoadLoginSingUpScene ();
			}
		} 
		else 
		{
			if (!string.IsNullOrEmpty (currentItemSelected) && selected) 
			{
				if (DataController.appType.Equals (APPTYPE.CX)) 
				{
					Debug.Log ("<ui><grid> - BOOKS " + DataController.cxMode);
					// With no CX mode yet, the intro plays and the selection is not committed.
					if (DataController.cxMode == CXMODE.NULL) {
						ui.PlayIntroCX ();
					} 
					else {
						// The chosen book is written to MODE_CX and MODE_PQ is cleared. cxMode is
						// then resolved from the same slug before the reminder is updated and the
						// shelf hides.
						PlayerPrefs.SetString ("MODE_CX", currentItemSelected);
						PlayerPrefs.SetString ("MODE_PQ", "");
						DataController.cxMode = DataController.instance.GetCXMode (currentItemSelected);
						ui.reminderTracking.scriptVisualReminder.SetBook ();
						ui.HideShelf ();
					}
				} 
				else if (DataController.appType.Equals (APPTYPE.CALBENIX)) 
				{
					if (DataController.calbenixMode == ARTELMODE.NULL) 
					{
						ui.PlayIntroCalbenix();
					} 
					else 
					{						
						string textPackage = "";
						string nameMode = "";
						// The reminder text depends on the mode. ABLO1 names the secondary product
						// stored in prefs, ADIV1 asks for the cover or the inside, and any other
						// mode names the mode itself. imDownload must already hold a sprite for
						// these calls.
						if (DataController.calbenixMode == ARTELMODE.ABLO1) 
						{
							textPackage = DataController.instance.GetTextUI ("ui_calbenix_scan_symbol_package_ablo1");
							nameMode = DataController.instance.GetTextUI ("calbenix_product_" + PlayerPrefs.GetString("MODE_CALBENIX_SECONDARY").ToLower());
							ui.reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix (textPackage + " " + nameMode, imDownload.imageView.sprite, ARTELMODE.NULL);
						} 
						else if (DataController.calbenixMode == ARTELMODE.ADIV1) 
						{
							// GetInt returns 0 for a missing key, so the cover prompt appears
							// until FIRST_TIME_ADIV1 is stored as non-zero, or whenever
							// needScanPet is set.
							if (PlayerPrefs.GetInt("FIRST_TIME_ADIV1") == 0 || UIGridShelfPetsSelection.needScanPet) {
								ui.reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix (DataController.instance.GetTextUI ("ui_calbenix_scan_symbol_adiv1_cover"), imDownload.imageView.sprite, ARTELMODE.NULL);
							} else {
								ui.reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix (DataController.instance.GetTextUI ("ui_calbenix_scan_symbol_adiv1_inside"), null, ARTELMODE.ADIV1);
							}								
						}
						else 
						{
							textPackage = DataController.instance.GetTextUI ("ui_calbenix_scan_symbol_package");
							nameMode = DataController.instance.GetTextUI ("calbenix_product_" + DataController.calbenixMode.ToString().ToLower());
							ui.reminderTracking.scriptVisualReminder.SetIndicatorProductCalbenix (textPackage + " " + nameMode, imDownload.imageView.sprite, ARTELMODE.NULL);
						}						

						ui.HideShelf ();						
					}
				}
			} 
			else 
			{
				if (DataController.appType.Equals (APPTYPE.CX)) {
					ui.PlayIntroCX ();
				} else if (DataController.appType.Equals (APPTYPE.CALBENIX)) {
					ui.PlayIntroCalbenix ();
				}
			}
		}
	}

	/// <summary>
	/// Places the tabs at the cursor and moves the cursor down by hRowTabs, which is three times
	/// hTitle: 90 on a 600-wide phone.
	/// </summary>
	void BuildTabs()
	{
		rowTabs.SetActive (true);
		rect = rowTabs.GetComponent<RectTransform> ();
		rect.sizeDelta = new Vector2 (wRow, hRowTabs);
		rect.anchoredPosition = new Vector2 (0, initialPosRowY);
		initialPosRowY += -hRowTabs;
		rowTabs.GetComponent<UIGridShelfPreviewBarTabs> ().CreateTabs (hRowTabs, uIGridShelfPreview.itemsShelfPreviewInfoSelected);
	}

	/// <summary>
	/// On the first call this creates the list that every builder adds to, so BuildGrid calls it
	/// before building anything. On later calls it destroys everything from the last build.
	/// </summary>
	public void CleanOldObjects()
	{
		if (objCreated != null) 
		{
			if (objCreated.Count > 0) 
			{
				foreach (GameObject obj in objCreated) 
				{
					Destroy (obj);
				}
			}
		} 
		else 
		{
			objCreated = new List<GameObject> ();
		}
	}

	/// <summary>
	/// Example for a 1200-wide tablet: hRow 420, hTemp 546, wTemp 300, space 50.4, hTitle 42,
	/// hSubTitle 31.5, lineSpace 15.75 and hRowTabs 126. For a 600-wide phone: hRow 300, hTemp 300,
	/// wTemp 210, space 63, hTitle 30, hSubTitle 22.5 and lineSpace 11.25.
	/// </summary>
	public void BuildGrid(SHELF_CASE shelfCase, Action<string> onItemSelect)
	{
		Debug.Log ("<trial><grid> - BuildGrid() " + shelfCase);
		currentShelfCase = shelfCase;
		CleanOldObjects ();
		PleIQReminderPlayChallenge.reminderPlayChallengeStop = true;
		// New lists each build, so ResetItemsStatesInShelf and the image loaders see only the
		// current cards.
		coversCX = new List<UIGridCoverCX>();
		itemsWelveLor = new List<UIGridItemPleIQ> ();
		itemsCalbenix = new List<UIGridCoverCalbenix> ();

		rect = GetComponent<RectTransform> ();
		width = rect.rect.width;
		WelveLorInfo.SetWidthDevice (width);

		if(WelveLorInfo.IsTablet())
		{
			wRow = width;
			ITEMS_BY_ROWS = 3;
			hRow = wRow * 35f / 100f;
			hTemp = hRow * 130f / 100f;
			wTemp = wRow * 25f / 100f;

			space = hRow * 12f / 100f;
			hTitle = hRow * 10f / 100f;
			hSubTitle = hTitle * 75f / 100f;
			lineSpace = hSubTitle * 50f / 100f;
			hRowTabs = hTitle * 300 / 100f;
		}
		else
		{
			wRow = width;
			ITEMS_BY_ROWS = 2;
			hRow = wRow * 50f / 100f;
			hTemp = hRow;
			wTemp = wRow * 35f / 100f;

			space = hRow * 21f / 100f;
			hTitle = hRow * 10f / 100f;
			hSubTitle = hTitle * 75f / 100f;
			lineSpace = hSubTitle * 50f / 100f;
			hRowTabs = hTitle * 300 / 100f;
		}

		// Top gap before the content: 55% of hRow for Calbenix and 45% otherwise, which is 135 on
		// a 600-wide phone. It is also added once to the scroll height.
		if (shelfCase == SHELF_CASE.CALBENIX) {
			initialSpace = hRow * 55f / 100f;
		} else {
			initialSpace = hRow * 45f / 100f;
		}

		// Called after the sizes above, because the header is sized from wRow and hTemp.
		BuildHeader ();
		SetLogoInBannerBlueBySelection (shelfCase);

		// Trial mode adds a tab row. On an iPhone it starts 1.9 header heights down, otherwise at
		// the top gap, and the tabs are followed by an extra gap of 15% of initialSpace.
		if (DataController.instance.InTrialdMode ()) 
		{
			if (UIViewsController.instance.IsIPhone ()) {
				initialPosRowY = -hHeader * 1.9f;
			} 
			else 
			{
				initialPosRowY = -initialSpace;
			}

			BuildTabs ();
			initialPosRowY += -initialSpace * 15f / 100f;
		} 
		else 
		{
			initialPosRowY = -initialSpace;
		}

		finalNumRows = 0;

		if (shelfCase == SHELF_CASE.CALBENIX) 
		{
			// With the pet line hidden, only the school category is shown. Otherwise pets and
			// school are listed with "ui_space_empty" subtitles used as blank spacers.
			if (DataController.instance.hidePetLineCalbenix) 
			{
				SetTitleTop ("ui_select_scholar_resource");
				SetSubTitle ("ui_space_empty");
				CreatItemsCategory (catCalbenix, onItemSelect);
			} 
			else 
			{
				SetTitleTop ("ui_select_calbenix_resource");
				SetSubTitle (catCalbenixPets.idSubTitle);
				SetSubTitle ("ui_space_empty");
				CreatItemsCategory (catCalbenixPets, onItemSelect);

				SetSubTitle ("ui_space_empty");
				SetSubTitle (catCalbenixSchool.idSubTitle);
				SetSubTitle ("ui_space_empty");
				CreatItemsCategory (catCalbenixSchool, onItemSelect);
			}

			// Images start loading only after every card exists, because the loader walks
			// itemsCalbenix by index.
			indexCoverImg = 0;
			BeginLoadImagesCalbenix ();
		} 
		else if (shelfCase == SHELF_CASE.TRIAL_WELVELOR) 
		{
			if (!DataController.instance.InTrialdMode ()) {
				if (UIViewsController.instance.IsIPhone ()) {
					// Scales the negative start position, pushing the first title further down on
					// an iPhone outside trial mode: -135 becomes -216.
					initialPosRowY *= 1.6f;
				}
			}

			SetTitleTop ("ui_category_title_main_trial");
			SetTitle (catWelveLor.idTitle);
			SetSubTitle (catWelveLor.idSubTitle);
			CreatItemsCategory (catWelveLor, onItemSelect);
		} 
		else if (shelfCase == SHELF_CASE.TRIAL_CX) 
		{
			if (!DataController.instance.InTrialdMode ()) {
				if (UIViewsController.instance.IsIPhone ()) {
					initialPosRowY *= 1.6f;
				}
			}
			// TRIAL_CX and COMPLETED_CX build the same eight categories and differ only in how the
			// iPhone offset is decided.
			SetTitleTop ("ui_cx_select_book");
			SetSubTitle (catCXToPrint.idSubTitle);
			CreatItemsCategory (catCXToPrint, onItemSelect);
			SetSubTitle (catCXAge3.idSubTitle);
			CreatItemsCategory (catCXAge3, onItemSelect);
			SetSubTitle (catCXAge4.idSubTitle);
			CreatItemsCategory (catCXAge4, onItemSelect);
			SetSubTitle (catCXAge5.idSubTitle);
			CreatItemsCategory (catCXAge5, onItemSelect);
			SetSubTitle (catCXAge6.idSubTitle);
			CreatItemsCategory (catCXAge6, onItemSelect);
			SetSubTitle (catCXAge7.idSubTitle);
			CreatItemsCategory (catCXAge7, onItemSelect);
			SetSubTitle (catCXAge8.idSubTitle);
			CreatItemsCategory (catCXAge8, onItemSelect);
			SetSubTitle (catCXAge9.idSubTitle);
			CreatItemsCategory (catCXAge9, onItemSelect);
			indexCoverImg = 0;
			BeginLoadImagesCoverCX ();
		}
		else if (shelfCase == SHELF_CASE.COMPLETED_CX) 
		{
			Debug.Log ("<iphone> " + UIViewsController.instance.IsIPhone () + " " + !DataController.instance.InTrialdMode() );

			if (UIViewsController.instance.IsIPhone () && !DataController.instance.InTrialdMode()) {
				initialPosRowY *= 1.6f;
			}

			SetTitleTop ("ui_cx_select_book");
			SetSubTitle (catCXToPrint.idSubTitle);
			CreatItemsCategory (catCXToPrint, onItemSelect);
			SetSubTitle (catCXAge3.idSubTitle);
			CreatItemsCategory (catCXAge3, onItemSelect);
			SetSubTitle (catCXAge4.idSubTitle);
			CreatItemsCategory (catCXAge4, onItemSelect);
			SetSubTitle (catCXAge5.idSubTitle);
			CreatItemsCategory (catCXAge5, onItemSelect);
			SetSubTitle (catCXAge6.idSubTitle);
			CreatItemsCategory (catCXAge6, onItemSelect);
			SetSubTitle (catCXAge7.idSubTitle);
			CreatItemsCategory (catCXAge7, onItemSelect);
			SetSubTitle (catCXAge8.idSubTitle);
			CreatItemsCategory (catCXAge8, onItemSelect);
			SetSubTitle (catCXAge9.idSubTitle);
			CreatItemsCategory (catCXAge9, onItemSelect);
			indexCoverImg = 0;
			BeginLoadImagesCoverCX ();
		}

		// Height comes from the row count, not from the cursor: rows × (hRow + space) +
		// initialSpace. Five phone rows 600 wide give 5 × 300 + 5 × 63 + 135 = 1950.
		contenScrollView.sizeDelta = new Vector2 (width, (hRow * finalNumRows) + (finalNumRows * space) + initialSpace);
	
		gridCreated = true;
	}

	/// <summary>
	/// An item is shown only if onlyThisCountry is non-null. A non-empty list must contain
	/// COUNTRY_APP, and misses are counted as invalid. An empty list shows everything when
	/// mode_mockup_cal is 1. Otherwise, of the six listed slugs only CAL30 and CAL40 pass and all
	/// other slugs pass. Outside trial mode, onlyInTrial items are skipped first.
	/// </summary>
	void CreatItemsCategory(ShelfCategroyInfo cat, Action<string> onItemSelect)
	{	
		bool goodCountryToShow;
		int numInvalid = 0;

		List<ItemShelfInfo> itemsToShow = new List<ItemShelfInfo>();

		if (DataController.instance.InTrialdMode ()) 
		{
			foreach (ItemShelfInfo item in cat.items) 
			{
				goodCountryToShow = false;

				if (item.onlyThisCountry != null) 
				{
					if (item.onlyThisCountry.Count > 0) 
					{
						foreach (string country in item.onlyThisCountry) 
						{
							if (WelveLorInfo.COUNTRY_APP == country) 
							{
								itemsToShow.Add (item);
								goodCountryToShow = true;
								break;
							}
						}
						if (!goodCountryToShow) {
							numInvalid++;
						}
					} 
					else if (PlayerPrefs.GetInt ("mode_mockup_cal", 0) == 1) 
					{
						itemsToShow.Add(item);
					}
					else if ( item.slug == "CAL30" ||  item.slug == "CAL40" || item.slug == "TLN3" || item.slug == "LNN3" || item.slug == "FSC45_T2" || item.slug == "FSC56_T2") 
					{
						if (item.slug == "CAL30" || item.slug == "CAL40") {
							itemsToShow.Add (item);
						} else {
							Debug.Log ("<items> Not Add " + item.slug);
						}
					}
					else
					{
						itemsToShow.Add (item);
					}
				}
			}
		}
		else
		{
			foreach (ItemShelfInfo item in cat.items) 
			{
				if (!item.onlyInTrial) 
				{
					goodCountryToShow = false;

					if (item.onlyThisCountry != null) 
					{
						if (item.onlyThisCountry.Count > 0) 
						{
							String countryApp = WelveLorInfo.COUNTRY_APP;
							foreach (string country in item.onlyThisCountry) 
							{
								if (countryApp == country) 
								{
									itemsToShow.Add (item);
									goodCountryToShow = true;
									break;
								}
							}
							if (!goodCountryToShow) {
								numInvalid++;
							}
						} 
						else if (PlayerPrefs.GetInt ("mode_mockup_cal", 0) == 1) 
						{
							itemsToShow.Add(item);
						}
						else if ( item.slug == "CAL30" || item.slug == "CAL40" || item.slug == "TLN3" || item.slug == "LNN3" || item.slug == "FSC45_T2" || item.slug == "FSC56_T2") 
						{
							if (item.slug == "CAL30" || item.slug == "CAL40") {
								Debug.Log ("<items> Added " + item.slug);
								itemsToShow.Add (item);
							} else {
								Debug.Log ("<items> Not Add " + item.slug);
							}
						}
						else
						{
							Debug.Log ("<items> Added " + item.slug);
							itemsToShow.Add (item);
						}
					}
				}
			}
		}
		// Only country rejections are subtracted. Items skipped by the other rules still count
		// toward the row count, while PutItemInRow places only itemsToShow and stops once
		// itemIndex passes its end.
		int numItems = cat.items.Count - numInvalid;

		int numRows = 0;
		int divider = 0;
		float resultRowsFloat = 0f;

		// Tablet rows are the ceiling of n / 3, so 7 items make 3 rows.
		if (WelveLorInfo.IsTablet ()) {
			divider = 3;
			resultRowsFloat = 1f * numItems / divider;
			numRows = Mathf.CeilToInt (resultRowsFloat);
		} else {
			divider = 2;

			// For any whole n, n / 2 is a multiple of 0.5, so the ceiling is taken: 5 items give
			// 2.5, then 3 rows.
			resultRowsFloat = 1f * (numItems * 1f) / divider;

			if (resultRowsFloat % 0.5f == 0) {
				numRows = Mathf.CeilToInt (resultRowsFloat);
			} else {
				numRows = Mathf.FloorToInt (resultRowsFloat);
			}
		}

		// Each category reads itemsToShow from its start.
		itemIndex = 0;

		for (int i = 0; i < numRows; i++) 
		{
			rowSmall = false;
			numSmall = 0;
			// Calbenix rows use the empty container prefab and every other shelf uses the standard
			// one.
			if (currentShelfCase.Equals (SHELF_CASE.CALBENIX)) {
				row = Instantiate (rowLineContainerEmpty);
			} else {
				row = Instantiate (rowLineContainer);
			}
			objCreated.Add (row);
			rectRow = row.GetComponent<RectTransform> ();
			finalNumRows++;

			// Passing false keeps the prefab's local layout, so the anchored position below is
			// relative to the scroll content.
			rectRow.SetParent (contenScrollView.transform, false);
			rectRow.anchoredPosition = new Vector2 (0, initialPosRowY);
			PutItemInRow (itemsToShow, i, onItemSelect);

			// A row is short, at 70% of hRow, when it holds two or more small cards, or when the
			// category has one item and it is small. Otherwise it is 90%, so 210 against 270 when
			// hRow is 300.
			if (numItems == 1) {
				if (numSmall > 0) {
					rowSmall = true;
				}
			} else {
				if (numSmall >= 2) {
					rowSmall = true;
				} else {
					rowSmall = false;
				}
			}

			float currentHRow = 0;
			if (rowSmall) {
				currentHRow = hRow * 70f / 100f;
			} else {
				currentHRow = hRow * 90f / 100f;
			}

			rectRow.sizeDelta = new Vector2 (wRow, currentHRow);

			// i < numRows always holds inside the loop, so this tests only whether the row is not
			// the last. Each row except the last adds an extra hSubTitle gap below it.
			if (i < numRows & i + 1 != numRows) {
				initialPosRowY += -currentHRow - hSubTitle;
			} else {
				initialPosRowY += -currentHRow;
			}
		}
	}

	/// <summary>
	/// True for even n, including zero.
	/// </summary>
	bool IsPair(int n)
	{
		if (n % 2 == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Places up to ITEMS_NUM cards from the shared itemIndex. On a tablet, 2 or 4 items go two per
	/// row. Five items give a first row of 2, then a row of 3, because the two-column branch ends
	/// at itemIndex 2. At column 2 of the second row, lastItemAdded raises ITEMS_NUM back to 3.
	/// </summary>
	public void PutItemInRow (List<ItemShelfInfo>items, int i, Action<string> onItemSelect)
	{
		float posY = 0;
		bool lastItemAdded = false;
		int ITEMS_NUM = ITEMS_BY_ROWS;
		if (WelveLorInfo.IsTablet()) 
		{
			if (IsPair (items.Count) && items.Count < 6) 
			{
				ITEMS_NUM = 2;
			} 
			else if (items.Count == 5 && !lastItemAdded) 
			{
				ITEMS_NUM = 2;
				lastItemAdded = true;
			} 
			else 
			{
				ITEMS_NUM = ITEMS_BY_ROWS;
			}
		}


		int finalItemIndex = items.Count - 1;
		for (int colIndex = 1; colIndex <= ITEMS_NUM; colIndex++) {
			if(itemIndex <= finalItemIndex)
			{
				// A single item is centered.
				if (items.Count == 1) {
					initialPosTemplateX = width / 2;
				} 
				else 
				{
					if (WelveLorInfo.IsTablet ()) 
					{
						if (IsPair (items.Count) && items.Count < 6)
						{
							if (colIndex == 1) {
								// Two-column tablet rows sit at width / 2 ∓ (wTemp − 1.5·space):
								// 375.6 and 824.4 for width 1200.
								initialPosTemplateX = width / 2 - wTemp + space * 1.5f;
							} else if (colIndex == 2) {
								initialPosTemplateX = width / 2 + wTemp - space * 1.5f;
							}
						}
						else if (itemIndex < 2 && items.Count == 5)
						{
							if (colIndex == 1) {
								initialPosTemplateX = width / 2 - wTemp + space * 1.5f;
							} else if (colIndex == 2) {
								initialPosTemplateX = width / 2 + wTemp - space * 1.5f;
							}
						} 
						else 
						{
							if (colIndex == 1) 
							{
								if (items.Count > 2) {
									// Three-column tablet positions are width / 2 − wTemp − space,
									// width / 2 and width / 2 + wTemp + space: 249.6, 600 and
									// 950.4 for width 1200.
									initialPosTemplateX = width / 2 - wTemp - space;
								} else 
								{
									if (itemIndex != items.Count - 1) {
										initialPosTemplateX = width / 2 - (wTemp) * 70f / 100f;
									} else {
										initialPosTemplateX = width / 2;
									}
								}
							} 
							else if (colIndex == 2) 
							{
								if (items.Count > 2) {
									initialPosTemplateX = width / 2;
								} else {
									initialPosTemplateX = width / 2 + (wTemp) * 70f / 100f;
								}


								if (lastItemAdded) {
									ITEMS_NUM = ITEMS_BY_ROWS;
								}
							} 
							else if (colIndex == 3) 
							{
								initialPosTemplateX = width / 2 + wTemp + space;
							}
						}
					}
					else
					{
						// On a phone, column 1 sits at space + wTemp / 2 and column 2 at 2·space +
						// 1.5·wTemp: 168 and 441 for width 600. A last item left alone in column 1
						// is centered at width / 2.
						if (colIndex == 1)
						{
							if (itemIndex != items.Count - 1) {
								initialPosTemplateX = space + (wTemp / 2);
							} else {
								initialPosTemplateX = width / 2;
							}
						}
						else if (colIndex == 2)
						{
							initialPosTemplateX = space * 2 + wTemp + (wTemp / 2);
						}
					} 
				}

					GameObject objTemp = null;
					ItemShelfInfo currentItemInfo = items [itemIndex];
					string slug = currentItemInfo.slug.ToLower ();
					switch (currentItemInfo.type) 
					{
						case ItemShelfInfo.TYPE_ITEM.CALBENIX :
							objTemp = Instantiate (cardCalbenix);
							UIGridCoverCalbenix objUIGridCoverCalbenix = objTemp.GetComponent<UIGridCoverCalbenix> ();
							// Only parents get a real license status. The card is marked selected
							// when MODE_CALBENIX equals the slug, compared with case. Items with a
							// secondary slug also need MODE_CALBENIX_SECONDARY to match, compared
							// without case.
							objUIGridCoverCalbenix.option = DataController.instance.GetCalbenixMode (currentItemInfo.slug);
							objUIGridCoverCalbenix.slugItem = currentItemInfo.slug;
							objUIGridCoverCalbenix.onTouch = onItemSelect;
							objUIGridCoverCalbenix.shelfGrid = this;
							objUIGridCoverCalbenix.info = currentItemInfo;
							if (DataController.instance.IsAParent ()) {
								objUIGridCoverCalbenix.status = DataController.instance.parent.GetStatusLicenseCalbenix (currentItemInfo.slug);
								objUIGridCoverCalbenix.SetProductStatus ();
							} 
							itemsCalbenix.Add (objUIGridCoverCalbenix);

							string ARTELMODE_SELECTED = PlayerPrefs.GetString ("MODE_CALBENIX");
							string ARTELMODE_SELECTED_SECONDARY = PlayerPrefs.GetString ("MODE_CALBENIX_SECONDARY");
							if (ARTELMODE_SELECTED == currentItemInfo.slug) {
								if (objUIGridCoverCalbenix.info.HaveSlugSecondary ()) {
									if (ARTELMODE_SELECTED_SECONDARY.ToLower () == (objUIGridCoverCalbenix.info.slugSecondary).ToLower ()) {
										currentItemSelected = slug.ToUpper ();
										selected = true;
										objUIGridCoverCalbenix.SetSelected ();
									}
								} else {
									currentItemSelected = slug.ToUpper ();
									selected = true;
									objUIGridCoverCalbenix.SetSelected ();
								}
							}
							objUIGridCoverCalbenix.SetImageTextProduct ();
							break;
						case ItemShelfInfo.TYPE_ITEM.WELVELOR:
							// "cubes" gets its own card and every other WelveLor slug gets the
							// redcap card.
							if (slug == "cubes") 
							{			
								objTemp = Instantiate (cardWelveLor);
							} else {				 
								objTemp = Instantiate (cardWelveLorRedcap);
							}
							UIGridItemPleIQ objWelveLor = objTemp.GetComponent<UIGridItemPleIQ> ();
							objWelveLor.option = DataController.instance.GetPLEIQMode (currentItemInfo.slug);
							objWelveLor.slugItem = currentItemInfo.slug;
							objWelveLor.onTouch = onItemSelect;
							objWelveLor.shelfGrid = this;
							itemsWelveLor.Add (objWelveLor);

							// WelveLor selection compares the name of DataController.pleiqMode
							// with the slug, and does not set currentItemSelected.
							if (DataController.pleiqMode.ToString () == currentItemInfo.slug) {
								objWelveLor.SetSelected ();
							}
							break;
						case ItemShelfInfo.TYPE_ITEM.CX:
							// The listed slugs get a horizontal cover, quadavik a square one and
							// all others a vertical one.
							if (slug == "bn3" || slug == "cicp" || slug == "cijcs" || slug == "cical" || slug == "cimx" || slug == "cico") {
								objTemp = Instantiate (cardCXBookHorizontal);
							} else if (slug == "quadavik") {
								objTemp = Instantiate (cardCXBookSquare);					
							} else {
								objTemp = Instantiate (cardCXBookVertical);
							}

							UIGridCoverCX objCX = objTemp.GetComponent<UIGridCoverCX> ();
							objCX.option = DataController.instance.GetCXMode (currentItemInfo.slug);
							objCX.slugItem = currentItemInfo.slug;
							objCX.onTouch = onItemSelect;
							objCX.shelfGrid = this;
							objCX.info = currentItemInfo;
							objCX.caseGridCX = true;

							// Parents in trial mode and non-parents show every book as activated.
							// Only parents outside trial mode read the real license and the days
							// left.
							if (DataController.instance.IsAParent ())
 							{
								if (DataController.instance.InTrialdMode ()) {
									objCX.status = STATUS_LICENSE.ACTIVED;
								}
								else {
									objCX.status = DataController.instance.parent.GetStatusLicenseBook(currentItemInfo.slug);
									objCX.days = DataController.instance.parent.GetDaysLicenseLeft();
								}
								objCX.SetBookStatus();
							} 
							else 
							{
								objCX.status = STATUS_LICENSE.ACTIVED;
								objCX.SetBookStatus();
							}

							coversCX.Add (objCX);

							string CXMODE_SELECTED = PlayerPrefs.GetString ("MODE_CX");
							string CXMODE_SELECTED_SECONDARY = PlayerPrefs.GetString ("MODE_CX_SECONDARY");
							// Same selection rule as Calbenix, using MODE_CX and
							// MODE_CX_SECONDARY.
							if (CXMODE_SELECTED == currentItemInfo.slug) {
								if (objCX.info.HaveSlugSecondary ()) {
									if (CXMODE_SELECTED_SECONDARY.ToLower () == (objCX.info.slugSecondary).ToLower ()) {
										currentItemSelected = slug.ToUpper ();
										selected = true;
										objCX.SetSelected ();
									}
								} else {
									currentItemSelected = slug.ToUpper ();
									selected = true;
									objCX.SetSelected ();
								}
							}
						break;
						default:
							objTemp = null;
						break;
					}
					// Advanced even when no card was made, so an item of an unknown type is
					// skipped, not retried in the next column.
					itemIndex++;

					if (objTemp != null) 
					{
						objTemp.name = "Template_" + colIndex;
						rect = objTemp.GetComponent<RectTransform> ();
						rect.SetParent (rectRow.transform, false);
						// Only cards actually placed count toward the row's small total.
						if (currentItemInfo.isSmall) {
							numSmall = numSmall + 1;
						}
						// Wide CX covers grow to 130% in COMPLETED app mode and 120% otherwise,
						// and are lifted by 7% of their height.
						if (slug == "bn3" || slug == "cicp" || slug == "cijcs" || slug == "cical" || slug == "quadavik" || slug == "cimx" || slug == "cico") {
							if (DataController.appMode == APPMODE.COMPLETED)
							{
								rect.sizeDelta = new Vector2 (wTemp * 130f / 100f, hTemp * 130f / 100f);
							} else {
								rect.sizeDelta = new Vector2 (wTemp * 120f / 100f, hTemp * 120f / 100f);
							}
							posY = rect.rect.height * 7f / 100f;
						} else if (slug == "cubes") {
							// Cubes swap the card sides to make a landscape card: 300 × 210 on a
							// 600-wide phone.
							rect.sizeDelta = new Vector2 (hTemp, wTemp);
						} else if (slug == "redcap") {	
							if (WelveLorInfo.IsTablet ()) {
								rect.sizeDelta = new Vector2 (wTemp, hTemp * 65f / 100f);
							} else {
								rect.sizeDelta = new Vector2 (wTemp, hTemp * 80f / 100f);
							}
						} else if (currentItemInfo.type == ItemShelfInfo.TYPE_ITEM.CALBENIX) {

							float factorSizeCard = 0;

							if (WelveLorInfo.IsTablet ()) {
								factorSizeCard = 120;	
							} else {
								factorSizeCard = 130;	
							}

							// Calbenix cards are sized from width only, with height 10% taller. For
							// example, with wTemp 100 on a tablet the card is 120 × 132.
							rect.sizeDelta = new Vector2 (wTemp * factorSizeCard / 100f, wTemp * factorSizeCard / 100f * 110f / 100f);
						} else {
							rect.sizeDelta = new Vector2 (wTemp, hTemp);
							posY = rect.rect.height * 6f / 100f;
						} 

						rect.anchoredPosition = new Vector2 (initialPosTemplateX, posY);
					} 
					else 
					{
						Debug.LogError ("<ui><grid> - PutItemInRow - template null");
					}
			}
		}
		
	}

	/// <summary>
	/// Top titles are 1.3 × hTitle, so 39 when hTitle is 30. Unlike SetTitle and SetSubTitle, no
	/// lineSpace gap is added above them.
	/// </summary>
	void SetTitleTop (string textToSet)
	{
		GameObject titleTemp = Instantiate (rowLineTitle);
		titleTemp.transform.SetParent (contenScrollView, false);
		float hTitleTop = (hTitle) * (130) / (100);
		rect = titleTemp.GetComponent<RectTransform> ();
		rect.sizeDelta = new Vector2 (wRow, hTitleTop);
		rect.anchoredPosition = new Vector2 (0, initialPosRowY);
		textItem = titleTemp.GetComponent<Text> ();
		textItem.text = DataController.instance.GetTextUI (textToSet);
		objCreated.Add (titleTemp);
		initialPosRowY += -hTitleTop;
	}

	/// <summary>
	/// Adds a lineSpace gap, places a title hTitle tall, then moves the cursor past it.
	/// </summary>
	void SetTitle(string textToSet)
	{
		initialPosRowY += -lineSpace;
		GameObject titleTemp = Instantiate (rowLineTitle);
		rect = titleTemp.GetComponent<RectTransform> ();
		rect.sizeDelta = new Vector2 (wRow, hTitle);
		rect.anchoredPosition = new Vector2 (0, initialPosRowY);
		titleTemp.transform.SetParent (contenScrollView, false);
		textItem = titleTemp.GetComponent<Text> ();
		textItem.text = DataController.instance.GetTextUI (textToSet);
		objCreated.Add (titleTemp);
		initialPosRowY += -hTitle;
	}

	/// <summary>
	/// Built from the title prefab at subtitle height. With the "ui_space_empty" key it serves as a
	/// spacer that moves the cursor lineSpace + hSubTitle down, which is 33.75 on a 600-wide phone.
	/// </summary>
	void SetSubTitle(string textToSet)
	{
		initialPosRowY += -lineSpace;
		GameObject subtitleTemp = Instantiate (rowLineTitle);
		rect = subtitleTemp.GetComponent<RectTransform> ();
		rect.sizeDelta = new Vector2 (wRow, hSubTitle);
		rect.anchoredPosition = new Vector2 (0, initialPosRowY);
		subtitleTemp.transform.SetParent (contenScrollView, false);
		textItem = subtitleTemp.GetComponent<Text> ();
		textItem.text = DataController.instance.GetTextUI (textToSet);
		objCreated.Add (subtitleTemp);
		initialPosRowY += -hSubTitle;
	}

	/// <summary>
	/// Disables every card from the last build. The null checks cover calls made before the first
	/// BuildGrid.
	/// </summary>
	public void ResetItemsStatesInShelf()
	{
		if (itemsWelveLor != null && itemsWelveLor.Count > 0) 
		{
			foreach (UIGridItemPleIQ item in itemsWelveLor) 
			{
				item.SetDisable ();
			}
		}

		if (coversCX != null && coversCX.Count > 0) 
		{
			foreach (UIGridCoverCX item in coversCX) 
			{
				item.SetDisable ();
			}
		}

		if (itemsCalbenix != null && itemsCalbenix.Count > 0) 
		{
			foreach (UIGridCoverCalbenix item in itemsCalbenix) 
			{
				item.SetDisable ();
			}
		}
	}

	/// <summary>
	/// Starts one step of the chain at the current indexCoverImg. Each step increments the index
	/// and calls this again until the index reaches the card count.
	/// </summary>
	void BeginLoadImagesCalbenix()
	{
		StartCoroutine (LoadImgTrackableCalbenix(indexCoverImg));
	}

	IEnumerator LoadImgTrackableCalbenix(int index)
	{
		// Calbenix images are requested one after another with a short pause between them. This does
		// not wait for a download to finish, unlike the CX chain.
		if (index < itemsCalbenix.Count) {
			UIGridCoverCalbenix cover = itemsCalbenix [index];
			// Requests marker_calbenix_<slug>.jpg. A card without a downloader is skipped, but the
			// chain still moves on.
			string nameImg = (cover.slugItem).ToLower ();
			string nameTemp = "marker_calbenix_" + nameImg.ToLower () + ".jpg";
			if (cover.imgDownload != null) {
				cover.imgDownload.LoadImgByUrl (WelveLorInfo.URL_TRACKABLES_CALBENIX_IMGS + nameTemp, nameTemp, false, false, true, false, false);
			}
			yield return new WaitForSeconds (0.01f);
			indexCoverImg++;
			BeginLoadImagesCalbenix ();
		}
		yield return new WaitForSeconds (0);
	}

	/// <summary>
	/// Resets the cursor so the chain starts at the first cover.
	/// </summary>
	void BeginLoadImagesCoverCX()
	{
		indexCoverImg = 0;
		ContinueLoadImageCoversCX ();
	}

	/// <summary>
	/// The next cover is requested only after the current download reports done, because
	/// NextImageCX is registered as onDoneLoad before the load starts.
	/// </summary>
	void ContinueLoadImageCoversCX()
	{
		if (indexCoverImg < coversCX.Count) {
			UIGridCoverCX cover = coversCX [indexCoverImg];
			string nameImg = "";
			// The file name comes from the option's enum name, or from the secondary slug when the
			// item has one.
			if (!cover.info.HaveSlugSecondary ()) {
				nameImg = cover.option.ToString ().ToLower ();
			} else {				
				nameImg = cover.info.slugSecondary.ToString ().ToLower ();
			}

			// These names get a "_1" suffix: a name of quadavik loads cx_cover_quadavik_1.jpg.
			if (nameImg.Contains ("c11s") || nameImg.Contains ("c12s") || nameImg.Contains ("c20s") || nameImg.Contains ("c12h") || nameImg.Contains ("quadavik") || nameImg.Contains ("cimx")) {
				nameImg += "_1";
			} 

			string nameTemp = "cx_cover_" + nameImg + ".jpg";
			currentImgDowload = coversCX [indexCoverImg].imgDownload;
			currentImgDowload.onDoneLoad = NextImageCX;
			if (cover.imgDownload != null) {
				cover.imgDownload.LoadImgByUrl (WelveLorInfo.URL_COVERS_CX_IMGS + nameTemp, nameTemp, false, false, false, false, true);
			}
		}
	}

	/// <summary>
	/// The bool passed in is ignored. The chain advances after every completed load.
	/// </summary>
	void NextImageCX(bool opt)
	{
		indexCoverImg++;
		ContinueLoadImageCoversCX ();
	}

	/// <summary>
	/// Opens the support window through UIViewsController.
	/// </summary>
	public void TouchButtonQuestion()
	{
		UIViewsController.instance.ShowWindowsSupport ();
	}
}
