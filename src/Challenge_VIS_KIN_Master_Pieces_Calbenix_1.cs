/*
 * Runs a painting activity in which the child picks a template from a scrollable grid, then draws
 * on a canvas with brush tools, undo/redo and screenshot capture. The grid offers a blank-canvas
 * option and folders of pictures, and each folder is enabled or disabled by product ownership.
 * Start loads prefabs and audio through a VFS, builds the first grid and wires the toolbar, color
 * selector and width slider to the BrushDrawer. OpenCategory builds a second grid from the chosen
 * folder's list and raises indexCanvas. GoBackSelector lowers that index and closes the challenge
 * at zero, while Update keeps the brush base size in step with the slider every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_VIS_KIN_Master_Pieces_Calbenix_1 : Challenge {
    /// <summary>
    /// Static, so it keeps its value across instances of this component for the life of the
    /// process. SetCurrentTemplate sets it the first time a template is applied, so the coin award
    /// is made once.
    /// </summary>
    [HideInInspector] public static bool played = false;
    [HideInInspector] public static string LABEL_PAINTED = "masterpiece_painted";
    #region INTERNAL VARIABLES

    public GameObject drawingCanvas;

    /// <summary>
    /// Base path for VFS lookups when no asset bundle manager instance exists. Its language
    /// subfolder is added as a second location.
    /// </summary>
    const string folder = "AssetBundle/Challenges/VIS_KIN_Master_Pieces_Calbenix_1/";
    public BrushDrawer drawer;
    protected GameObject colorSelector, sizeSelector;
    /// <summary>
    /// Lower end of the brush size range used in Update. SetTool sets it to 0.1 for the regular and
    /// wide tools and 0.5 for the pencil, and the eraser leaves it unchanged.
    /// </summary>
    float minBase = 0.5f;

    [Header("IMG TEMPLATE")]
    public RawImage rawImageTemplate;
    public GameObject buttonBack;
    [Tooltip("Activity audiosource")]
    public AudioSource audioSource;

    // TOOLBAR LISTENER FOR BUTTONS LOGIC
    protected GameObject toolBar;

    // SOUNDS
    public AudioSource audioTakePhoto;

    // SCROLL RECT
    public ScrollRect m_scrollRect;

    [Header("WINDOWS")]
    public UICalbenixWindowsProcessMasterPieces windowsProcess;
    public UICalbenixWindowsActivationMasterPieces windowsActivation;

    /// <summary>
    /// Handed with the image below to DisplayRenderTexture in Start, under the name "rt_512".
    /// </summary>
    public Camera cameraRenderTexture;
    public RawImage rawImageRenderTexture;

    [HideInInspector]
    // INDEX AR ACTIVITY
    public int nView;

    [Header("TEMPLATE SELECTOR")]
    public CanvasGroup canvasGroupSelector;
    public Transform contentInitial, contentFolder;
    public CanvasGroup canvasGroupFolder;

    GameObject rowSelector, templateNew, templateSingle, templateFolder;

    public VFS vfs;

    // CONFIGURATION INITIAL SELECTOR
    public class TemplateInfo {
        /// <summary>
        /// Image id copied to the option's idImage. It is null for the blank-canvas entry.
        /// </summary>
        public string idImg;
        public TypeTemplateOption type;
        public FolderDrawOption folderOption;
        /// <summary>
        /// How many pictures CreateFolderOptionSelector reads from the folder's list. It must not
        /// exceed that list's length, or the indexing there goes out of range.
        /// </summary>
        public int numOptionsFolder;

        /// <summary>
        /// This form leaves folderOption at its enum default and numOptionsFolder at 0. It is used
        /// for the NEW and SINGLE_DRAW entries.
        /// </summary>
        public TemplateInfo(TypeTemplateOption type, string id) {
            this.type = type;
            this.idImg = id;
        }

        public TemplateInfo(TypeTemplateOption type, string id, FolderDrawOption folder, int num) {
            this.type = type;
            this.idImg = id;
            this.folderOption = folder;
            this.numOptionsFolder = num;
        }
    }

    /// <summary>
    /// First-grid entries, laid out two per row in list order, starting with the blank-canvas
    /// option. Each folder entry's idImg equals the first id of the matching list below, and its
    /// count matches that list's length (3, 3, 6, 3).
    /// </summary>
    public List<TemplateInfo> templateInfoInitial = new List<TemplateInfo>()
    {
		new TemplateInfo( TypeTemplateOption.NEW, null ),

	    // chileans
		new TemplateInfo( TypeTemplateOption.FOLDER_DRAW,
						  "template_calbenix_chilean_animals_1",
						  FolderDrawOption.CALBENIX_ANIMALS,
						  3 ),

        // farm
        new TemplateInfo (  TypeTemplateOption.FOLDER_DRAW, 
                            "template_calbenix_farm_animals_1", 
                            FolderDrawOption.CALBENIX_FARM, 
                            3),

        // originpeople
        new TemplateInfo (  TypeTemplateOption.FOLDER_DRAW, 
                            "template_calbenix_nativepeoples_1", 
                            FolderDrawOption.CALBENIX_ORIGINPEOPLE, 
                            6),

        // dinosaurs
        new TemplateInfo (  TypeTemplateOption.FOLDER_DRAW, 
                            "template_calbenix_dinosaurs_1", 
                            FolderDrawOption.CALBENIX_DINOSAURS, 
                            3),
	};

    /// <summary>
    /// Per-folder picture lists. CreateFolderOptionSelector picks one of them by
    /// folderSelected.folder.
    /// </summary>
    public List<TemplateInfo> templateArAnimals = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_chilean_animals_1"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_chilean_animals_2"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_chilean_animals_3"),
    };

    public List<TemplateInfo> templateArDinosaurs = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_dinosaurs_1"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_dinosaurs_2"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_dinosaurs_3"),

    };

    public List<TemplateInfo> templateArFarm = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_farm_animals_1"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_farm_animals_2"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_farm_animals_3"),

    };

    public List<TemplateInfo> templateArOriginPeople = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_1"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_2"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_3"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_4"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_5"),
        new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, "template_calbenix_nativepeoples_6"),

    };

    /// <summary>
    /// 0 while the first grid is shown and 1 after OpenCategory. GoBackSelector reads and lowers
    /// it.
    /// </summary>
    [HideInInspector]
    public int indexCanvas;
    private float currentPosYInitial;

    /// <summary>
    /// Layout sizes shared by both grid builders and SetSizeAndPosition, recomputed by each builder
    /// from its own content width. For example, a width of 1000 gives rows of 1000x650 and options
    /// of 400x585.
    /// </summary>
    private float wRow, hRow, wOpt, hOpt;
    private RectTransform rectTemp;
    UITemplateDrawOption_Calbenix template;
    /// <summary>
    /// The option most recently set up by SetInfoTemplate. Callers configure it right after that
    /// call, so the call must come first.
    /// </summary>
    UITemplateDrawOption_Calbenix tdo;

    [HideInInspector]
    public UITemplateDrawOptionFolder_Calbenix folderSelected;
    [HideInInspector]
    public List<UITemplateDrawOptionFolder_Calbenix> gridOptions;

    [HideInInspector]
    public enum cards {
        UAC_PMCPA
    }

    [HideInInspector]
    public List<AudioClip> instructionsCompanion;

    /// <summary>
    /// Scratch ownership flags, rewritten on every ReviewStatusCover call.
    /// </summary>
    private bool haveACOL1;
    private bool haveAMAR1;

    bool haveProduct;
    #endregion


    void Start()
    {
        // The language is set before the VFS locations because both branches build a path from it.
        DataController.lang = DataController.LANGUAGE.ES;

        vfs = new VFS();
        // With an asset bundle manager, lookups go to the language folder and the root. Without
        // one, they go to the local challenge folder and its language subfolder.
        if(ABManager.GetInstance() != null) {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang + "/");
            vfs.AddLocation("/");
        } else {
            vfs.AddLocation(folder);
            vfs.AddLocation(folder + DataController.lang + "/");
        }

        // These prefabs must be loaded before CreateInitialSelector instantiates them.
        rowSelector = vfs.Get<GameObject>("Prefabs/RowSelector");
        templateNew = vfs.Get<GameObject>("Prefabs/Template_Draw_New");
        templateSingle = vfs.Get<GameObject>("Prefabs/Template_Draw_Single");
        templateFolder = vfs.Get<GameObject>("Prefabs/Template_Draw_Folder");

        complexity = Challenge.TypeComplexity.Low;

        CreateInitialSelector();
        // PrepareInstructions fills instructionsCompanion before the PlayChooseTemplate coroutine,
        // started further down, reads entry 0.
        PrepareInstructions();

        // Init runs before the color selector is given drawer.drawingCanvas.
        drawer.Init();

        toolBar = Instantiate(vfs.Get<GameObject>("toolBar"));
        toolBar.transform.SetParent(drawingCanvas.transform, false);
        // The toolbar reports tool names to SetTool on select and to UnsetTool on unselect.
        toolBar.AddComponent<ToolBar>().onToolSelect = SetTool;
        toolBar.GetComponent<ToolBar>().onToolUnselect = UnsetTool;

        var w = this.GetComponent<RectTransform>().rect.width;

        var tw = toolBar.GetComponent<RectTransform>().rect.width;

        // Shrinks the toolbar to fit the panel: a 1000-wide toolbar in an 800-wide panel gets
        // scale 0.8. A narrower toolbar keeps scale 1.
        if (tw > w)
            toolBar.transform.localScale = Vector3.one * (w / tw);

        colorSelector = Instantiate(vfs.Get<GameObject>("ColorSelector"));
        colorSelector.transform.SetParent(drawingCanvas.transform, false);

        ColorSelector cs = colorSelector.AddComponent<ColorSelector>();
        cs.dcanvas = drawer.drawingCanvas;
        cs.Init();

        // The color and width selectors start hidden. The palette and size tools show them.
        colorSelector.SetActive(false);


        sizeSelector = Instantiate(vfs.Get<GameObject>("WidthSelector"));
        sizeSelector.transform.SetParent(drawingCanvas.transform, false);
        sizeSelector.SetActive(false);

        var slider = sizeSelector.GetComponent<Slider>();
        // Starting slider value. Update uses 1 - value, so t ≈ 0.1667, and with minBase 0.5 the
        // base size is 0.5 + 1.5 × 0.1667 = 0.75.
        slider.value = 0.8333333f;

        // The undo and redo buttons are found by name under the drawing canvas so their sprites
        // can be replaced.
        var u = SceneUtils.GetObject(drawingCanvas.transform, "undoButton");
        var r = SceneUtils.GetObject(drawingCanvas.transform, "redoButton");

        u.GetComponent<Image>().sprite = vfs.Get<Sprite>("UI/icon_paint_2d_button_arrow_left_undo");
        r.GetComponent<Image>().sprite = vfs.Get<Sprite>("UI/icon_paint_2d_button_arrow_right_redo");

        UIViewsController.instance.DisplayRenderTexture("rt_512", cameraRenderTexture, rawImageRenderTexture);

        StartCoroutine(PlayChooseTemplate());
        ChallengeController.instance.PlayTimer();

        nView = 0;
        // The card option starts as the lowercase animals folder name, "calbenix_animals".
        ChallengeController.instance.SetOptionInCard(FolderDrawOption.CALBENIX_ANIMALS.ToString().ToLower(), true, cards.UAC_PMCPA.ToString());
    }

    void Update()
    {
        // Inverse mapping: slider 1 gives minBase and slider 0 gives 2. Because it runs every
        // frame, a tool's change to minBase takes effect on the next frame.
        if(sizeSelector != null)
            drawer.baseSize = Mathf.Lerp(minBase, 2, 1.0f - sizeSelector.GetComponent<Slider>().value);
    }

    public void Undo()
    {
        drawer.drawingCanvas.Undo(); 
        // The texture is refreshed after each history step so the image on screen matches the
        // canvas. Redo does the same.
        drawer.UpdateTexture();
    }

    public void Redo()
    {
        drawer.drawingCanvas.Redo();
        drawer.UpdateTexture();
    }

    /// <summary>
    /// Only palette, size and eraser have state to reverse here. Other tool names are ignored.
    /// </summary>
    protected void UnsetTool(string name)
    {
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
            drawer.drawingCanvas.eraserMode = false;
        }
    }

    /// <summary>
    /// Each brush tool sets noise, fade and pen size together, so switching tools replaces all of
    /// the previous tool's brush settings. eraserMode is switched off only by UnsetTool("eraser").
    /// </summary>
    protected void SetTool(string name)
    {
        if (name == "regular")
        {
            minBase = 0.1f;
            drawer.drawingCanvas.brushNoise = 0f;
            drawer.SetPenSize(0.03f);
            drawer.drawingCanvas.brushFade = 0.0001f;
        }
        else if (name == "eraser")
        {
            drawer.drawingCanvas.eraserMode = true;
            drawer.drawingCanvas.brushNoise = 0f;
            drawer.SetPenSize(0.03f);
            drawer.drawingCanvas.brushFade = 0.0f;
        }
        else if (name == "wide")
        {
            minBase = 0.1f;
            drawer.drawingCanvas.brushNoise = 0f;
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
    }

    IEnumerator TakePictureCR()
    {
        // The toolbar stays locked for the whole sequence, so no tool can be chosen during
        // capture. After 0.5 s the shutter sound plays and a PNG is saved. After another 0.5 s the
        // toolbar unlocks and returns to the previous tool, so "camera" does not stay selected.
        toolBar.GetComponent<ToolBar>().locked = true;
        yield return new WaitForSeconds(0.5f);
        audioTakePhoto.Play();
        ScreenshotManager.SaveScreenshot("pleiq_draw", "PleIQ", "png");

        yield return new WaitForSeconds(0.5f);
        toolBar.GetComponent<ToolBar>().locked = false;
        toolBar.GetComponent<ToolBar>().GoPrevTool();

    }

    public void TakePicture()
    {
        Debug.Log(" - TakePicture()");
        StartCoroutine(TakePictureCR());
    }

    public void SetCurrentTemplate(Texture texture)
    {
        // The drawing is cleared first so strokes do not carry over onto the new template.
        drawer.Clear();
        rawImageTemplate.texture = texture;
        if(!played) {
            played = true;
            CoinsController.instance.coinsWon = 5;
        }
    }

    #region TEMPLATE SELECTOR

    public void ShowTemplateSelector(CanvasGroup canvasGroup, bool show)
    {
        if (show)
        {
            canvasGroup.alpha = 1;
        }
        else
        {
            canvasGroup.alpha = 0;
        }

        // Interactivity and raycast blocking follow the visibility flag, so a hidden group does
        // not catch touches meant for the group shown over it.
        canvasGroup.interactable = show;
        canvasGroup.blocksRaycasts = show;
    }

    public void GoBackSelector()
    {
        // At index 0 the back button leaves the challenge. From index 1 it drops to 0, shows the
        // first grid, hides the folder grid and replays the choose-template prompt.
        if (indexCanvas == 0)
        {
            CloseChallenge(false);
        }
        else
        {
            if (indexCanvas > 0)
            {
                indexCanvas--;
            }
            Debug.Log("- GoBackSelector() " + indexCanvas);
            switch (indexCanvas)
            {
                case 0:
                    ShowTemplateSelector(canvasGroupSelector, true);
                    ShowTemplateSelector(canvasGroupFolder, false);
                    StartCoroutine(PlayChooseTemplate());
                    break;
                case 1:
                    ShowTemplateSelector(canvasGroupFolder, true);
                    ShowTemplateSelector(canvasGroupSelector, false);
                    break;
            }
        }
    }

    public void CreateInitialSelector()
    {
        Debug.LogWarning("<challenge> - CreateInitialSelector()");

        gridOptions = new List<UITemplateDrawOptionFolder_Calbenix>();

        // POSITION INITIAL  OPTIONS
        currentPosYInitial = -DataController.instance.height * 20 / 100;

        RectTransform contentRect = contentInitial.GetComponent<RectTransform>();

        wRow = contentRect.rect.width;
        hRow = contentRect.rect.width * 65 / 100;
        wOpt = wRow * 40 / 100;
        hOpt = hRow * 90 / 100;

        int numOptions = templateInfoInitial.Count;
        int c = 0;

        int numOptionsComplete = 0;

        if (numOptions % 2 == 0)
        {
            // With an even count, each row holds two entries: 4 options give 2 rows.
            numOptionsComplete = numOptions / 2;
        }
        else
        {
            numOptionsComplete = numOptions - 1;
        }

        // Content height is the rows needed at two per row plus the top offset. For 5 options,
        // hRow 650 and screen height 1920: 3 × 650 + 384 = 2334.
        float heightContent = (float)((System.Math.Ceiling((float)numOptions / 2) * hRow) + ((-1) * currentPosYInitial));
        RectTransform rt = contentInitial.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.xMin,
                                    heightContent);       
        
        for (int jRow = 0; jRow < numOptionsComplete; jRow++) {
            // CREATE ROW
            GameObject row = Instantiate(rowSelector);
            row.name = "row_" + jRow;
            row.transform.SetParent(contentInitial, false);

            RectTransform rectRow = row.GetComponent<RectTransform>();
            rectRow.sizeDelta = new Vector2(wRow, hRow);
            rectRow.anchoredPosition = new Vector2(0, currentPosYInitial);

            // Two slots per row. A slot past the last entry gets an invisible, non-interactive NEW
            // placeholder of option size, so the row keeps its layout.
            for (int i = 0; i < 2; i++) {

                TemplateInfo tmpInfo = null;

                // c walks templateInfoInitial across rows and advances only when a slot is filled.
                if (c < numOptions) {

                    tmpInfo = templateInfoInitial[c];
                    switch (tmpInfo.type) {
                        case TypeTemplateOption.NEW:
                            GameObject tempNew = Instantiate(templateNew);
                            tempNew.transform.SetParent(rectRow.transform, false);

                            SetSizeAndPosition(tempNew);
                            // This sets tdo, which the following lines configure.
                            SetInfoTemplate(tempNew, tmpInfo);
                            break;
                        case TypeTemplateOption.SINGLE_DRAW:
                            GameObject tempSingle = Instantiate(templateSingle);
                            tempSingle.transform.SetParent(rectRow.transform, false);

                            SetSizeAndPosition(tempSingle);
                            SetInfoTemplate(tempSingle, tmpInfo);
                            tdo.idImage = tmpInfo.idImg;
                            tdo.SetTemplateSingle();
                            break;
                        case TypeTemplateOption.FOLDER_DRAW:
                            GameObject tempFolder = Instantiate(templateFolder);
                            tempFolder.transform.SetParent(rectRow.transform, false);

                            SetSizeAndPosition(tempFolder);
                            SetInfoTemplate(tempFolder, tmpInfo);
                            tdo.idImage = tmpInfo.idImg;
                            // The folder component on the same object receives the folder and its
                            // count, which CreateFolderOptionSelector reads once this folder is
                            // selected.
                            UITemplateDrawOptionFolder_Calbenix folderDraw = tdo.GetComponent<UITemplateDrawOptionFolder_Calbenix>();
                            folderDraw.folder = tmpInfo.folderOption;
                            folderDraw.numOptions = tmpInfo.numOptionsFolder;
                            // Each folder gets a label text key, a bar color and product info.
                            // Animals and farm use ACOL1, while dinosaurs and origin peoples use
                            // AMAR1, and ReviewStatusCover uses that product to decide whether the
                            // folder is enabled.
                            switch (folderDraw.folder) {
                                case FolderDrawOption.CALBENIX_ANIMALS:
                                    tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_ANIMALS);
                                    folderDraw.textBarName.text = DataController.instance.GetTextActivities("folder_name_templates_animals");
                                    folderDraw.colorHex = "#A483FB";
                                    folderDraw.infoObject = new UICalbenixItemObject3DInfo(ARTELMODE.ACOL1);
                                    break;
                                case FolderDrawOption.CALBENIX_FARM:
                                    tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_FARM);
                                    folderDraw.textBarName.text = DataController.instance.GetTextActivities("folder_name_templates_farm");
                                    folderDraw.colorHex = "#f4c400";
                                    folderDraw.infoObject = new UICalbenixItemObject3DInfo(ARTELMODE.ACOL1);
                                    break;
                                case FolderDrawOption.CALBENIX_DINOSAURS:
                                    tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_DINOSAURS);
                                    folderDraw.textBarName.text = DataController.instance.GetTextActivities("folder_name_templates_dinosaurs");
                                    folderDraw.colorHex = "#62c400";
                                    folderDraw.infoObject = new UICalbenixItemObject3DInfo(ARTELMODE.AMAR1);
                                    break;
                                case FolderDrawOption.CALBENIX_ORIGINPEOPLE:
                                    tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_ORIGINPEOPLE);
                                    folderDraw.textBarName.text = DataController.instance.GetTextActivities("folder_name_templates_origin");
                                    folderDraw.colorHex = "#EB6E69";
                                    folderDraw.infoObject = new UICalbenixItemObject3DInfo(ARTELMODE.AMAR1);
                                    break;
                                default:
                                    break;

                            }
                            gridOptions.Add(folderDraw);
                            // Called after infoObject is assigned, because ReviewStatusCover reads
                            // item.infoObject.product.
                            ReviewStatusCover(folderDraw);
                            break;
                        default:
                            break;
                    }
                    c++;
                } else {
                    GameObject tempEmpty = Instantiate(templateNew);
                    tempEmpty.transform.SetParent(rectRow.transform, false);

                    rectTemp = tempEmpty.GetComponent<RectTransform>();
                    rectTemp.sizeDelta = new Vector2(wOpt, hOpt);

                    CanvasGroup canvasGroup = tempEmpty.GetComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }
            }
            currentPosYInitial -= (hRow + 0);

            
        }
        // Scrolls back to the top (normalized y = 1) after the content is filled.
        m_scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    private void SetSizeAndPosition(GameObject obj)
    {
        // Sets only the size. Position comes from the parent row's layout.
        rectTemp = obj.GetComponent<RectTransform>();
        rectTemp.sizeDelta = new Vector2(wOpt, hOpt);
    }

    private void SetInfoTemplate(GameObject obj, TemplateInfo tem)
    {
        Debug.Log(obj.name);
        // Stores the option component in tdo for the caller and links it back to this script
        // through mainScript.
        tdo = obj.GetComponent<UITemplateDrawOption_Calbenix>();
        tdo.type = tem.type;

        tdo.mainScript = this;
    }

    public void CreateFolderOptionSelector()
    {
        Debug.LogWarning("<challenge> - CreateFolderOptionSelector()");

        RectTransform contentRect = contentFolder.GetComponent<RectTransform>();

        wRow = contentRect.rect.width;
        hRow = contentRect.rect.width * 65 / 100;
        wOpt = wRow * 40 / 100;
        hOpt = hRow * 90 / 100;

        currentPosYInitial = -DataController.instance.height * 20 / 100;

        List<TemplateInfo> templateInfos = new List<TemplateInfo>();
        // Requires folderSelected to be set. The card option becomes the lowercase folder name,
        // for example "calbenix_dinosaurs".
        ChallengeController.instance.SetOptionInCard(folderSelected.folder.ToString().ToLower(), true, cards.UAC_PMCPA.ToString());

        switch (folderSelected.folder) {
            case FolderDrawOption.CALBENIX_ANIMALS:
                templateInfos = templateArAnimals;
                break;
            case FolderDrawOption.CALBENIX_DINOSAURS:
                templateInfos = templateArDinosaurs;
                break;
            case FolderDrawOption.CALBENIX_FARM:
                templateInfos = templateArFarm;
                break;
            case FolderDrawOption.CALBENIX_ORIGINPEOPLE:
                templateInfos = templateArOriginPeople;
                break;
            // An unmatched folder leaves the list empty, so any numOptions above zero fails at the
            // indexing below.
            default:
                break;
        }

        int numOptions = folderSelected.numOptions;
        int templateCount = 0;

        int numOptionsComplete = 0;

        if (numOptions % 2 == 0) {
            numOptionsComplete = numOptions / 2;
        } else {
            numOptionsComplete = numOptions - 1;
        }

        float heightContent = (float)((System.Math.Ceiling((float)numOptions / 2) * hRow) + ((-1) * currentPosYInitial));
        RectTransform rt = contentFolder.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.xMin,
                                    heightContent);     

        // HIDE ALL ROWS
        foreach (Transform child in contentFolder) {
            // Rows from an earlier opening are deactivated, not destroyed, so only the rows built
            // in this call are visible.
            child.gameObject.SetActive(false);
        }

        for (int jRow = 0; jRow < numOptionsComplete; jRow++) {
            // CREATE ROW
            GameObject row = Instantiate(rowSelector);
            row.name = "row_" + jRow;
            row.transform.SetParent(contentFolder, false);

            RectTransform rectRow = row.GetComponent<RectTransform>();
            rectRow.sizeDelta = new Vector2(wRow, hRow);
            rectRow.anchoredPosition = new Vector2(0, currentPosYInitial);

            for (int i = 0; i < 2; i++) {

                TemplateInfo tmpInfo = null;

                if (templateCount < numOptions) {
                    tmpInfo = templateInfos[templateCount];
  
                    GameObject tempSingle = Instantiate(templateSingle);
                    tempSingle.transform.SetParent(rectRow.transform, false);

                    SetSizeAndPosition(tempSingle);
                    SetInfoTemplate(tempSingle, tmpInfo);

                    tdo.idImage = tmpInfo.idImg;
                    // The folder is passed again so the option loads its image from the matching
                    // folder.
                    switch (folderSelected.folder) {
                        case FolderDrawOption.CALBENIX_ANIMALS:
                            tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_ANIMALS);
                            break;
                        case FolderDrawOption.CALBENIX_DINOSAURS:
                            tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_DINOSAURS);
                            break;
                        case FolderDrawOption.CALBENIX_FARM:
                            tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_FARM);
                            break;
                        case FolderDrawOption.CALBENIX_ORIGINPEOPLE:
                            tdo.SetTemplateSingleFromFolder(FolderDrawOption.CALBENIX_ORIGINPEOPLE);
                            break;
                    }

                    templateCount++;
                } else {
                    GameObject tempEmpty = Instantiate(templateNew);
                    tempEmpty.transform.SetParent(rectRow.transform, false);

                    rectTemp = tempEmpty.GetComponent<RectTransform>();
                    rectTemp.sizeDelta = new Vector2(wOpt, hOpt);

                    CanvasGroup canvasGroup = tempEmpty.GetComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;


                }
            }
            currentPosYInitial -= (hRow + 0);
        }
        m_scrollRect.normalizedPosition = new Vector2(0, 1);

    }
    #endregion

    #region APNEA AUDIOS

    private void PrepareInstructions()
    {
        // The add order fixes the indices: 0 is the choose-template prompt, 1 the lets-paint
        // prompt and 2 the email prompt. PlayChooseTemplate and PlayLetsPaint read 0 and 1.
        instructionsCompanion = new List<AudioClip>();

        AudioClip instruction = vfs.Get<AudioClip>("companion_choose_template_or_start_scrath");
        instructionsCompanion.Add(instruction);

      
        instruction = vfs.Get<AudioClip>("companion_lets_paint");
        instructionsCompanion.Add(instruction);

        instruction = vfs.Get<AudioClip>("companion_we_sent_email_with_template");
        instructionsCompanion.Add(instruction);
    }

    public IEnumerator PlayChooseTemplate()
    {
        yield return new WaitForSeconds(0.1f);

        audioSource.clip = instructionsCompanion[0];
        audioSource.Play();

        if(!audioSource.clip) {
            Debug.Log("NULL");
        }

        // The message text is looked up by the clip's name, so the text key must equal the clip
        // asset name.
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
        UIViewsController.instance.companionMsg.ShowMessage(0);

        // The coroutine ends only after the clip's length has passed.
        yield return new WaitForSeconds(audioSource.clip.length);
    }

    public IEnumerator PlayLetsPaint()
    {
        audioSource.clip = instructionsCompanion[1];
        audioSource.Play();

        if(!audioSource.clip) {
            Debug.Log("NULL");
        }

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
        // The message stays up one second longer than the clip: a 3 s clip gives 4 s.
        UIViewsController.instance.companionMsg.ShowMessage((audioSource.clip.length + 1f));

        yield return new WaitForSeconds(audioSource.clip.length);
    }

    //Play Selected Audio Category
    public void PlaySelectedAudio()
    {
        // Stops the current prompt so it does not overlap the folder clip. That clip is named by
        // the lowercase folder, for example "calbenix_farm".
        audioSource.Stop();
        audioSource.PlayOneShot(vfs.Get<AudioClip>(folderSelected.folder.ToString().ToLower()));

    }
    #endregion

    #region CALBENIX RADIUS INFO

    public void ReviewStatusCover(UITemplateDrawOptionFolder_Calbenix item)
    {
        Debug.Log("<calbenix> - ReviewStatusCover() " + item.infoObject.product);
        haveProduct = false;
        // Ownership of both products is queried on every call, so calling again after ownership
        // changes refreshes the cover.
        haveAMAR1 = DataController.instance.HaveProductCalbenix(ARTELMODE.AMAR1);
        haveACOL1 = DataController.instance.HaveProductCalbenix(ARTELMODE.ACOL1);

        // The result depends only on the item's product and the two ownership flags, not on the
        // loop variable, so every pass reaches the same decision. The state is set once after the
        // loop, so an empty calbenix_products shows the cover locked.
        foreach (CalbenixProductInfo product in DataController.instance.parent.calbenix_products) {
            if (item.infoObject.product == ARTELMODE.ACOL1) {
                if (haveACOL1) {
                    haveProduct = true;
                }
            } else {
                if (item.infoObject.product == ARTELMODE.AMAR1) {
                    if (haveAMAR1) {
                        haveProduct = true;
                    }
                }
            }
        }

        if (haveProduct) {
            item.SetEnabled();
        } else {
            item.SetDisabled();
        }
    }

    public void OpenCategory()
    {
        // The folder grid is built before visibility swaps, so it is already filled when shown.
        // The index rises by one to match the step GoBackSelector takes back.
        CreateFolderOptionSelector();

        ShowTemplateSelector(canvasGroupSelector, false);
        ShowTemplateSelector(canvasGroupFolder, true);

        indexCanvas++;
        buttonBack.SetActive(true);
    }
    #endregion
}
