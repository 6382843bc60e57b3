/*
 * Runs a 3D coloring challenge. It sets up an asset lookup, plays the first spoken instruction and
 * lays out a scrolling grid of template cards, one per configured object, each locked or unlocked
 * by the products the parent owns. The cards get this script as mainScript. The static
 * objectSelected slug is what the AR marker handler reads to pick a model. nView tracks whether
 * the grid (0) or the AR view (1) is showing, and that decides what the back button does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Challenge_VIS_NAT_3D_Coloring_1 : Challenge {

	public VFS vfs;

	#region Enums
	public enum cards{
		UAC_CE3DO = 0
	}
	#endregion

	#region Public Variables

	[Header( "SOME THINGS" )]
	public AudioSource audioSource;

	[HideInInspector] public List<AudioClip> instructionsCompanion;

	[Header( "OBJECTS" )]
	public List<UICalbenixItemObject3DInfo> objects;

	[Header( "UI - ScrollView" )]
	public RectTransform contenScrollView;

	[Header( "UI - Prefabs" )]
	public GameObject rowLineContainer;
	public GameObject uiCalbenixItemGridOption;

	private RectTransform rect;
	private RectTransform rectRow;
	private float hRow;
	private float wRow;
	private float hTemp;
	private float wTemp;
	private float width;
	private float hTitle;
	private float hSubTitle;
	private float initialSpace;

	private float initialPosRowY;
	private float space;
	private float lineSpace;
	private float initialPosTemplateX;
	private int ITEMS_BY_ROWS;
	public static string objectSelected;
	private int itemIndex;
	private bool rowSmall;
	private int numSmall;

	[HideInInspector] public List<UICalbenixItemGrid3DColoring> gridOptions;
	

	[Header( "COLORS" )]
	public Material matGreyScale;
	public Color yellowColor;
	public Color greyColor;

	private bool haveACOL1;
	private bool haveAMAR1;
	private bool haveProduct;

	[Header( "WINDOWS" )]
	public UICalbenixWindowsActivation3DColoring windowsActivation;
	public UICalbenixWindowsProcess3DColoring windowsProcess;
	public UICalbenixARView3DColoring viewAR;

	public CanvasGroup uiGridShelf;

	[HideInInspector] public int nView;
	#endregion

	#region Private Variables

	#endregion

	#region MonoBehaviour Methods

	// Use this for initialization
	void Start () {
		Challenge.complexity = TypeComplexity.Moderate;
		vfs = new VFS();

        // When an asset bundle manager exists, assets come from bundles under a language folder
        // and the root. Otherwise they come from resource paths, with the language-specific
        // folders registered before the shared challenge folder.
        if (ABManager.GetInstance() != null)
        {
			vfs.useAB = true;
			vfs.AddLocation("/" + DataController.lang + "/");
			vfs.AddLocation("/");
        }
        else
		{
			vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_3D_Coloring_1/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_NAT_3D_Coloring_1/");
		}
		
		rowLineContainer = vfs.Get<GameObject> ("Prefabs/RowSelector");
		uiCalbenixItemGridOption = vfs.Get<GameObject>("Prefabs/UICalbenixItemGrid3DColoring");

		// PrepareInstructions must run first, because PlayChooseTemplate plays clip 0 of the list
		// it builds.
		PrepareInstructions();
		PlayChooseTemplate();
		BuildGridOptions ();
		nView = 0;
		PleIQARController.arInChallenge = true;
		UIViewsController.instance.ShowButtonsExit( false );
        ChallengeController.instance.PlayTimer();
    }
	#endregion
	

	#region class Methods
	private void PrepareInstructions (){
		instructionsCompanion = new List<AudioClip>();
		string path = "Sounds/Instructions/";
		// The list order sets the indices the Play methods use: 0 is choose and print, 1 is email
		// sent, 2 is scan the drawing.
		AudioClip clip = vfs.Get<AudioClip>(path + "companion_choose_template_and_print");
		instructionsCompanion.Add(clip);
		clip = vfs.Get<AudioClip>(path + "companion_we_sent_email_with_template");
		instructionsCompanion.Add(clip);
		clip = vfs.Get<AudioClip>(path + "companion_scan_magic_draw");
		instructionsCompanion.Add(clip);
	}
	private void PlayChooseTemplate(){
		audioSource.clip = instructionsCompanion[0];
		audioSource.Play();
		// The companion's caption is looked up by the name of the playing clip.
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(0f);
	}
	public void PlayWeSentEmail(){
		audioSource.clip = instructionsCompanion[1];
		audioSource.Play();
	}
	public void PlayScanMagicDraw(){
		audioSource.clip = instructionsCompanion[2];
		audioSource.Play();
	}
	public void BuildGridOptions () {
		gridOptions = new List<UICalbenixItemGrid3DColoring> ();


		rect = GetComponent<RectTransform>();
		width =  rect.rect.width;
		WelveLorInfo.SetWidthDevice( width );

		// All sizes follow from the panel width. At width 1000 on a tablet this gives hRow 400,
		// hTemp 360, wTemp 252, space 80, initialSpace 180 and hSubTitle 30.
		wRow = width;
		if ( WelveLorInfo.IsTablet() ) {
			ITEMS_BY_ROWS = 3;
			hRow = wRow * 0.4f;
		} else {
			ITEMS_BY_ROWS = 2;
			hRow = wRow * 0.6f;
		}
		hTemp = hRow * 0.9f;

		wTemp = hTemp * 0.7f;
		space = hRow * 20 / 100;
		initialSpace = hRow * 0.45f;
		hTitle = hRow * 0.1f;
		hSubTitle = hTitle * 0.75f;
		lineSpace = hSubTitle * 0.5f;

		// initialPosRowY starts at 0, so the first row sits at -0.7 × hRow, e.g. -280, and each
		// row moves it further down.
		initialPosRowY -= ( hRow * 0.7f );
		int objectsLength = objects.Count;

		int totRows = 0;
		int itensByRow = 0;
		float valueRows = 0;
		if (WelveLorInfo.IsTablet()) {
			itensByRow = 3;
			valueRows = ((float)objectsLength / itensByRow);
			totRows = Mathf.CeilToInt(valueRows);
		} else {
			itensByRow = 2;
			valueRows = ((float)objectsLength / itensByRow);
			// n divided by 2 always lands on a multiple of 0.5. For 3 objects valueRows is 1.5,
			// the remainder is 0, and CeilToInt gives 2 rows.
			if(valueRows % 0.5f == 0){
				totRows = Mathf.CeilToInt(valueRows);
			}else{
				totRows = Mathf.FloorToInt(valueRows);
			}
		}

		itemIndex = 0;
		for (int i = 0; i < totRows; i++) {
			rowSmall = false;
			numSmall = 0;
			GameObject row = UnityEngine.Object.Instantiate (rowLineContainer);
			rectRow = row.GetComponent<RectTransform> ();
			rectRow.SetParent(contenScrollView.transform, false);
			rectRow.anchoredPosition = new Vector2 (0, initialPosRowY);
			// Rows fill in order because PutItemInRow continues from the shared itemIndex.
			PutItemInRow (objects, i);

			if ( objectsLength == 1 ) {
				if ( numSmall > 0 )
					rowSmall = true;
			}else{
				if ( numSmall >= 2 )
					rowSmall = true;
				else
					rowSmall = false;
			}

			float rowHeigth = 0;
			if ( rowSmall )
				rowHeigth = hRow * 0.7f;
			else
				rowHeigth = hRow * 0.9f;
			rectRow.sizeDelta = new Vector2 ( wRow, rowHeigth );

			// The hSubTitle gap is added below every row except the last. With a 360 row and a 30
			// gap, the next row starts 390 lower.
			if (i < totRows && i + 1 != totRows) {
				initialPosRowY -= rowHeigth + hSubTitle;
			}else{
				initialPosRowY -= rowHeigth;
			}

		}

		// Content height is rows × (hRow + space) plus initialSpace, e.g. 2 rows at hRow 400 give
		// 2 × 480 + 180 = 1140.
		contenScrollView.sizeDelta = new Vector2(width,hRow*totRows + (totRows * space) + initialSpace);
	}

	public void PutItemInRow(List<UICalbenixItemObject3DInfo> items, int i ) {
		float posImageY = 0;

		// Places up to ITEMS_BY_ROWS cards from itemIndex onward and stops when the list runs out;
		// j is the slot number within the row.
		for (int j = 1; j <= ITEMS_BY_ROWS; j++) {

			if (itemIndex > items.Count - 1)
				break;

			if ( items.Count == 1 ) {
				initialPosTemplateX = width / 2;
			}else{
				if ( WelveLorInfo.IsTablet() ) {
					if(j == 1){
						if ( items.Count > 2 ) {
							// At width 1000, wTemp 252 and space 80, the three centred slots sit
							// at 168, 500 and 832.
							initialPosTemplateX = ( width / 2 ) - wTemp - space;
						}else{
							// With exactly two objects the pair sits at 500 ∓ 176.4, which is 0.7
							// × wTemp.
							if(itemIndex != items.Count - 1)
								initialPosTemplateX = ( width / 2 ) - ( wTemp * 0.7f );
							else
								initialPosTemplateX = width / 2;
						}
					}else if(j == 2){
						if ( items.Count > 2 )
							initialPosTemplateX = ( width / 2 );
						else
							initialPosTemplateX = ( width / 2 ) + ( wTemp * 0.7f );
					}else if(j == 3){
						initialPosTemplateX = ( width / 2 ) + wTemp + space;
					}

				} else {
					// On phones slot 1 is space + wTemp/2 and slot 2 is 2 × space + 1.5 × wTemp.
					// At width 600 that is 185.4 and 484.2, and a lone last card is centred at
					// 300.
					if(j == 1){
						if(itemIndex != items.Count - 1)
							initialPosTemplateX = space + wTemp/2;
						else
							initialPosTemplateX = (width / 2);
					}
					else if(j == 2){
						initialPosTemplateX = (space*2) + wTemp + wTemp/2;
					}
				}
			}

			GameObject template = null;
			UICalbenixItemObject3DInfo o = items[itemIndex];
			template = UnityEngine.Object.Instantiate (uiCalbenixItemGridOption);

			UICalbenixItemGrid3DColoring iog = template.GetComponent< UICalbenixItemGrid3DColoring > ();
			iog.textObject.text = DataController.instance.GetTextNameCharacter( o.slugObject3D );
			iog.mainScript = this;
			iog.infoObject = o;
			// The card's label and preview sprite are both looked up by the object's slug.
			iog.imgObject.sprite = vfs.Get<Sprite>("Previews/" + o.slugObject3D);
			gridOptions.Add(iog);
			ReviewStatusCover( iog );
			itemIndex++;

			if ( template != null ) {
                // Names carry the slot number, so cards in different rows share names.
                template.name = "Template_" + j;
				rect = template.GetComponent<RectTransform> ();
				rect.SetParent (rectRow.transform, false);
				rect.sizeDelta = new Vector2 (wTemp, hTemp);

				// Each card is raised by 6% of its rect height.
				posImageY = rect.rect.height * 6/100;
				rect.anchoredPosition = new Vector2 (initialPosTemplateX, posImageY);
			} else {
				Debug.LogError ("<ui><grid> - PutItemInRow - template null");
			}
		}
	}

	public void ReviewStatusCover( UICalbenixItemGrid3DColoring item ) {
		// Only ACOL1 and AMAR1 cards can unlock, each when the parent owns that product. A card
		// for any other product stays locked, tinted grey with the greyscale material.
		haveProduct = false;
		haveAMAR1 = DataController.instance.HaveProductCalbenix( ARTELMODE.AMAR1 );
		haveACOL1 = DataController.instance.HaveProductCalbenix( ARTELMODE.ACOL1 );
		// The loop variable is unused; the same decision is made once per owned product, and the
		// status is set once after it, so an empty list shows the item locked.
		foreach ( var i in DataController.instance.parent.calbenix_products ) {
			if( item.infoObject.product == ARTELMODE.ACOL1 ){
				if( haveACOL1 )
					haveProduct = true;
			}else if( item.infoObject.product == ARTELMODE.AMAR1) {
				if ( haveAMAR1 )
					haveProduct = true; 
			}
		}

		if( haveProduct )
			item.SetEnabled( yellowColor );
		else
			item.SetDisabled( greyColor, matGreyScale );
	}
	public void TouchButtonBack() {
		// nView 0 is the grid, where back closes the challenge. nView 1 is the AR view, where back
		// restores the grid. Other values do nothing.
		if ( nView == 0 ) {
			CloseChallenge( false );
		} else if( nView == 1 ){
			UIViewsController.instance.TurnOnCanvasGroup(uiGridShelf);
			viewAR.HideARView();
			nView = 0;
		}
	}
	#endregion
}
