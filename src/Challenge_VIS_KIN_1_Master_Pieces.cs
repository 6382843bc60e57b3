using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free painting of the "master pieces": the player starts from a blank sheet or picks a
/// template, straight away or from a folder (UITemplateDrawOption, UITemplateDrawOptionFolder),
/// and paints it with the brush tools. indexCanvas is the selector shown: 0 the first one, 1 a
/// folder, 2 painting a folder's template. The painting (tools, brush size, photo, undo and redo),
/// the selectors' display, the back button and the companion's prompts are those of the Calbenix
/// edition, Challenge_VIS_KIN_Master_Pieces_Calbenix_1; the templates are this one's own, with no
/// product to unlock.
/// </summary>
public class Challenge_VIS_KIN_1_Master_Pieces : Challenge_VIS_KIN_Master_Pieces_Calbenix_1
{
    [HideInInspector] public static new bool played = false;

    const string folder = "AssetBundle/Challenges/VIS_KIN_1_Master_Pieces/";

    [HideInInspector]
    public new enum cards
    {
        UAC_PMCP
    }

    GameObject rowSelector, templateNew, templateSingle, templateFolder;

    new class TemplateInfo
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

    new List<TemplateInfo> templateInfoInitial = new List<TemplateInfo>()
    {
        new TemplateInfo(TypeTemplateOption.NEW, null),
        new TemplateInfo(TypeTemplateOption.FOLDER_DRAW, "template_masterpieces_1", FolderDrawOption.MASTERPIECES, 6, "#A483FB"),
        new TemplateInfo(TypeTemplateOption.FOLDER_DRAW, "template_redcap_1", FolderDrawOption.REDCAP, 4, "#EB6E69"),
    };

    private float currentPosY;

    private float wRow, hRow, wOpt, hOpt;
    UITemplateDrawOption tdo;

    [HideInInspector]
    public new UITemplateDrawOptionFolder folderSelected;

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

    /// <summary>
    /// Clears the painting and puts the template under it. The first template since the app
    /// started earns the activity's coins.
    /// </summary>
    public new void SetCurrentTemplate(Texture texture)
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

    new void CreateInitialSelector()
    {
        SetSizes(contentInitial);
        FillRows(contentInitial, templateInfoInitial, null);
    }

    /// <summary>
    /// Lists the templates of the folder just chosen (folderSelected), named after it:
    /// template_masterpieces_1 .. _n.
    /// </summary>
    public new void CreateFolderOptionSelector()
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

    #endregion
}
