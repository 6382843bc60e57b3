using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free painting of the "master pieces": the player starts from a blank sheet or picks a
/// template, straight away or from a folder (UITemplateDrawOption, UITemplateDrawOptionFolder),
/// and paints it with the brush tools. indexCanvas is the selector shown: 0 the first one, 1 a
/// folder, 2 painting a folder's template. The Calbenix edition is
/// Challenge_VIS_KIN_Master_Pieces_Calbenix_1.
/// </summary>
public class Challenge_VIS_KIN_1_Master_Pieces : Challenge
{
    [HideInInspector] public static bool played = false;

    const string folder = "AssetBundle/Challenges/VIS_KIN_1_Master_Pieces/";

    [HideInInspector]
    public enum cards
    {
        UAC_PMCP
    }

    public GameObject drawingCanvas;
    public BrushDrawer drawer;
    GameObject colorSelector, sizeSelector;
    float minBase = 0.5f;

    [Header("IMG TEMPLATE")]
    public RawImage rawImageTemplate;
    public GameObject buttonBack;
    [Tooltip("Activity audiosource")]
    public AudioSource audioSource;
    public AudioSource audioTakePhoto;

    GameObject toolBar;

    public ScrollRect m_scrollRect;

    [Header("TEMPLATE SELECTOR")]
    public CanvasGroup canvasGroupSelector;
    public Transform contentInitial, contentFolder;
    public CanvasGroup canvasGroupFolder;

    GameObject rowSelector, templateNew, templateSingle, templateFolder;

    public VFS vfs;

    class TemplateInfo
    {
        public string idImg;
        public TypeTemplateOption type;
        public FolderDrawOption folderOption;
        public int numOptionsFolder;
        public string colorHex;

        public TemplateInfo(TypeTemplateOption type, string id)
        {
            this.type = type;
            this.idImg = id;
        }

        public TemplateInfo(TypeTemplateOption type, string id, FolderDrawOption folder, int num, string colorHex)
        {
            this.type = type;
            this.idImg = id;
            this.folderOption = folder;
            this.numOptionsFolder = num;
            this.colorHex = colorHex;
        }
    }

    List<TemplateInfo> templateInfoInitial = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.NEW, null),
        new TemplateInfo(TypeTemplateOption.FOLDER_DRAW, "template_masterpieces_1", FolderDrawOption.MASTERPIECES, 6, "#A483FB"),
        new TemplateInfo(TypeTemplateOption.FOLDER_DRAW, "template_redcap_1", FolderDrawOption.REDCAP, 4, "#EB6E69"),
    };

    [HideInInspector]
    public int indexCanvas;
    private float currentPosY;

    private float wRow, hRow, wOpt, hOpt;
    UITemplateDrawOption tdo;

    [HideInInspector]
    public UITemplateDrawOptionFolder folderSelected;

    List<AudioClip> instructionsCompanion;

    void Start()
    {
        vfs = new VFS();
        // With the asset bundle manager, locations are relative and the language folder comes
        // first; without it, the local folder comes before its language subfolder.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang + "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation(folder);
            vfs.AddLocation(folder + DataController.lang + "/");
        }

        rowSelector = vfs.Get<GameObject>("Prefabs/RowSelector");
        templateNew = vfs.Get<GameObject>("Prefabs/Template_Draw_New");
        templateSingle = vfs.Get<GameObject>("Prefabs/Template_Draw_Single");
        templateFolder = vfs.Get<GameObject>("Prefabs/Template_Draw_Folder");

        complexity = Challenge.TypeComplexity.Low;

        CreateInitialSelector();
        PrepareInstructions();

        drawer.Init();

        toolBar = Instantiate(vfs.Get<GameObject>("toolBar"));
        toolBar.transform.SetParent(drawingCanvas.transform, false);
        toolBar.AddComponent<ToolBar>().onToolSelect = SetTool;
        toolBar.GetComponent<ToolBar>().onToolUnselect = UnsetTool;

        // A toolbar wider than the panel is shrunk to fit.
        var w = this.GetComponent<RectTransform>().rect.width;
        var tw = toolBar.GetComponent<RectTransform>().rect.width;
        if (tw > w)
            toolBar.transform.localScale = Vector3.one * (w / tw);

        colorSelector = Instantiate(vfs.Get<GameObject>("ColorSelector"));
        colorSelector.transform.SetParent(drawingCanvas.transform, false);
        ColorSelector cs = colorSelector.AddComponent<ColorSelector>();
        cs.dcanvas = drawer.drawingCanvas;
        cs.Init();
        colorSelector.SetActive(false);

        sizeSelector = Instantiate(vfs.Get<GameObject>("WidthSelector"));
        sizeSelector.transform.SetParent(drawingCanvas.transform, false);
        sizeSelector.SetActive(false);
        sizeSelector.GetComponent<Slider>().value = 0.8333333f;

        StartCoroutine(PlayChooseTemplate());
        ChallengeController.instance.PlayTimer();
    }

    void Update()
    {
        // The slider runs the other way from the brush: 1 gives minBase, 0 gives 2.
        if (sizeSelector != null)
            drawer.baseSize = Mathf.Lerp(minBase, 2, 1.0f - sizeSelector.GetComponent<Slider>().value);
    }

    public void Undo()
    {
        drawer.drawingCanvas.Undo();
        drawer.UpdateTexture();
    }

    public void Redo()
    {
        drawer.drawingCanvas.Redo();
        drawer.UpdateTexture();
    }

    void UnsetTool(string name)
    {
        if (name == "palette")
            colorSelector.SetActive(false);
        else if (name == "size")
            sizeSelector.SetActive(false);
        else if (name == "eraser")
            drawer.drawingCanvas.eraserMode = false;
    }

    void SetTool(string name)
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
            StartCoroutine(TakePictureCR());
        }
    }

    /// <summary>
    /// Saves the painting; the toolbar is locked meanwhile and then goes back to the previous
    /// tool.
    /// </summary>
    IEnumerator TakePictureCR()
    {
        toolBar.GetComponent<ToolBar>().locked = true;
        yield return new WaitForSeconds(0.5f);
        audioTakePhoto.Play();
        ScreenshotManager.SaveScreenshot("pleiq_draw", "PleIQ", "png");

        yield return new WaitForSeconds(0.5f);
        toolBar.GetComponent<ToolBar>().locked = false;
        toolBar.GetComponent<ToolBar>().GoPrevTool();
    }

    /// <summary>
    /// Clears the painting and puts the template under it. The first template since the app
    /// started earns the activity's coins.
    /// </summary>
    public void SetCurrentTemplate(Texture texture)
    {
        drawer.Clear();
        rawImageTemplate.texture = texture;
        if (!played)
        {
            played = true;
            CoinsController.instance.coinsWon = 5;
        }
    }

    #region TEMPLATE SELECTOR

    public void ShowTemplateSelector(CanvasGroup canvasGroup, bool show)
    {
        canvasGroup.alpha = show ? 1 : 0;
        canvasGroup.interactable = show;
        canvasGroup.blocksRaycasts = show;
    }

    /// <summary>
    /// The back button: from the first selector it leaves the challenge, otherwise it shows the
    /// selector before.
    /// </summary>
    public void GoBackSelector()
    {
        if (indexCanvas == 0)
        {
            CloseChallenge(false);
            return;
        }

        indexCanvas--;
        switch (indexCanvas)
        {
            case 0:
                ShowTemplateSelector(canvasGroupSelector, true);
                ShowTemplateSelector(canvasGroupFolder, false);
                buttonBack.SetActive(false);
                StartCoroutine(PlayChooseTemplate());
                break;
            case 1:
                ShowTemplateSelector(canvasGroupFolder, true);
                ShowTemplateSelector(canvasGroupSelector, false);
                break;
        }
    }

    void CreateInitialSelector()
    {
        SetSizes(contentInitial);
        FillRows(contentInitial, templateInfoInitial, null);
    }

    /// <summary>
    /// Lists the templates of the folder just chosen (folderSelected), named after it:
    /// template_masterpieces_1 .. _n.
    /// </summary>
    public void CreateFolderOptionSelector()
    {
        SetSizes(contentFolder);

        string prefix = "template_" + folderSelected.folder.ToString().ToLower() + "_";
        List<TemplateInfo> templates = new List<TemplateInfo>();
        for (int i = 1; i <= folderSelected.numOptions; i++)
            templates.Add(new TemplateInfo(TypeTemplateOption.SINGLE_DRAW, prefix + i));

        ChallengeController.instance.SetOptionInCard(folderSelected.folder.ToString().ToLower(), true, cards.UAC_PMCP.ToString());

        foreach (Transform child in contentFolder)
            Destroy(child.gameObject);

        FillRows(contentFolder, templates, folderSelected);
    }

    /// <summary>
    /// Rows are 65% of the content width high; options are 40% of the row wide and 90% high.
    /// </summary>
    void SetSizes(Transform content)
    {
        RectTransform contentRect = content.GetComponent<RectTransform>();
        wRow = contentRect.rect.width;
        hRow = contentRect.rect.width * 65 / 100;
        wOpt = wRow * 40 / 100;
        hOpt = hRow * 90 / 100;
        currentPosY = -DataController.instance.height * 20 / 100;
    }

    /// <summary>
    /// Two options a row; a row left with one option gets an invisible, untouchable second one.
    /// </summary>
    void FillRows(Transform content, List<TemplateInfo> infos, UITemplateDrawOptionFolder folderOfTemplates)
    {
        int rows = (infos.Count + 1) / 2;
        RectTransform rt = content.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, rows * hRow - currentPosY);

        int c = 0;
        for (int jRow = 0; jRow < rows; jRow++)
        {
            GameObject row = Instantiate(rowSelector);
            row.name = "row_" + jRow;
            row.transform.SetParent(content, false);

            RectTransform rectRow = row.GetComponent<RectTransform>();
            rectRow.sizeDelta = new Vector2(wRow, hRow);
            rectRow.anchoredPosition = new Vector2(0, currentPosY);

            for (int i = 0; i < 2; i++, c++)
            {
                if (c < infos.Count)
                {
                    AddOption(rectRow, infos[c], folderOfTemplates);
                }
                else
                {
                    GameObject empty = Instantiate(templateNew);
                    empty.transform.SetParent(rectRow, false);
                    empty.GetComponent<RectTransform>().sizeDelta = new Vector2(wOpt, hOpt);
                    CanvasGroup canvasGroup = empty.GetComponent<CanvasGroup>();
                    canvasGroup.alpha = 0;
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }
            }
            currentPosY -= hRow;
        }
        m_scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    void AddOption(RectTransform row, TemplateInfo info, UITemplateDrawOptionFolder folderOfTemplates)
    {
        GameObject prefab = templateNew;
        if (info.type == TypeTemplateOption.SINGLE_DRAW)
            prefab = templateSingle;
        else if (info.type == TypeTemplateOption.FOLDER_DRAW)
            prefab = templateFolder;

        GameObject option = Instantiate(prefab);
        option.transform.SetParent(row, false);
        option.GetComponent<RectTransform>().sizeDelta = new Vector2(wOpt, hOpt);

        tdo = option.GetComponent<UITemplateDrawOption>();
        tdo.type = info.type;
        tdo.mainScript = this;
        tdo.idImage = info.idImg;

        switch (info.type)
        {
            case TypeTemplateOption.SINGLE_DRAW:
                if (folderOfTemplates != null)
                    tdo.SetTemplateSingleFromFolder(folderOfTemplates.folder);
                else
                    tdo.SetTemplateSingle();
                break;
            case TypeTemplateOption.FOLDER_DRAW:
                UITemplateDrawOptionFolder folderDraw = option.GetComponent<UITemplateDrawOptionFolder>();
                folderDraw.folder = info.folderOption;
                folderDraw.numOptions = info.numOptionsFolder;
                tdo.SetTemplateSingleFromFolder(info.folderOption);
                folderDraw.textBarName.text = DataController.instance.GetTextActivities("folder_name_templates_" + info.folderOption.ToString().ToLower());
                folderDraw.SetColorBar(info.colorHex);
                break;
        }
    }

    #endregion

    #region COMPANION AUDIOS

    void PrepareInstructions()
    {
        instructionsCompanion = new List<AudioClip>();
        instructionsCompanion.Add(vfs.Get<AudioClip>("companion_choose_template_or_start_scrath"));
        instructionsCompanion.Add(vfs.Get<AudioClip>("companion_lets_paint"));
    }

    /// <summary>
    /// The companion's text is looked up by the clip's name and shown for messageTime.
    /// </summary>
    IEnumerator PlayCompanion(AudioClip clip, float messageTime)
    {
        if (clip == null)
            yield break;

        audioSource.clip = clip;
        audioSource.Play();
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(clip.name));
        UIViewsController.instance.companionMsg.ShowMessage(messageTime);
        yield return new WaitForSeconds(clip.length);
    }

    IEnumerator PlayChooseTemplate()
    {
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(PlayCompanion(instructionsCompanion[0], 0f));
    }

    /// <summary>
    /// The message stays one second longer than the clip.
    /// </summary>
    public IEnumerator PlayLetsPaint()
    {
        AudioClip clip = instructionsCompanion[1];
        yield return StartCoroutine(PlayCompanion(clip, clip != null ? clip.length + 1f : 0f));
    }

    #endregion
}
