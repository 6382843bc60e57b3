/*
 * Builds a scrollable progress screen for the child being played: rows of progress bars,
 * subtitles, summary parameter cards and a web-platform text and button. All of them are stacked
 * top-down by one shared cursor, initialPosY. BuildSection picks the layout from
 * DataController.ARDisplay (cubes, books or Calbenix). Each creator instantiates prefabs under
 * contentScrollView, records them in objCreated so a rebuild can destroy them, adds each bar's
 * UIProgressChild to a list for its kind, moves the cursor down and calls ResizeContentScroll so
 * the content height keeps up. LoadChildIntelligenceInView then shows a loading window and fills
 * the bars. Offline it reads cached values; online it chains REST requests whose callbacks end by
 * hiding the window and calling ResetProgressBarsEffect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Layout state lives in instance fields that the creator methods share and change in sequence. The
/// canvas size must be measured in BuildSection before any of them run.
/// </summary>
public class UIMenuProgressSection : MonoBehaviour
{
    public UIController uiMain;
    public UIMenuWindows menu;
    public RectTransform contentScrollView;
    /// <summary>
    /// Static, so it is shared by every instance. Start clears it. BuildSection sets it on the
    /// first build and then only reloads data on later calls.
    /// </summary>
    public static bool builded;
    /// <summary>
    /// Read only when builded is already true. When set, the next BuildSection destroys everything
    /// in objCreated and lays the section out again.
    /// </summary>
    public static bool needRebuilded;
    /// <summary>
    /// Scratch RectTransform that almost every layout method reassigns. Its value between calls is
    /// whatever was touched last, so no method relies on it on entry.
    /// </summary>
    private RectTransform rect;
    /// <summary>
    /// Measured from uiMain's RectTransform in BuildSection. Every size below is a percentage of
    /// these two values.
    /// </summary>
    private float hCanvas, wCanvas;
    /// <summary>
    /// The width is 70 percent of the canvas width in both device branches. The height is set later
    /// by SetSizeBars.
    /// </summary>
    private float wProgressComponent, hProgressComponent;
    /// <summary>
    /// Set in BuildSection from WelveLorInfo.IsTablet. It picks how bar height, parameter-card
    /// width and platform-button width are derived.
    /// </summary>
    private bool isTablet;
    /// <summary>
    /// Running Y cursor in content space. It starts just below the menu title and only ever
    /// decreases as items are placed. ResizeContentScroll turns its negation into the content
    /// height.
    /// </summary>
    private float initialPosY;
    /// <summary>
    /// Vertical gap between rows: 30 percent of one bar's height.
    /// </summary>
    private float space;
    /// <summary>
    /// Height budget for eight bars. SetSizeBars divides it by 8 to get one bar's height.
    /// </summary>
    private float hSpaceBars;

    [Header("TEXTS NAME INTELLIGENCES")]
    public string[] keysIntelligences =
    {
        "ui_linguistic", "ui_logical", "ui_naturalist", "ui_visual",
        "ui_musical", "ui_kinesthetic", "ui_interpersonal", "ui_intrapersonal"
    };

    [Header("NAMES INTELLIGENCES ICON")]
    public string[] nameImgIntelligences =
    {
        "ui_icon_intelligence_linguistic", "ui_icon_intelligence_logical", "ui_icon_intelligence_naturalistic", "ui_icon_intelligence_visual",
        "ui_icon_intelligence_musical", "ui_icon_intelligence_kinesthetic", "ui_icon_intelligence_interpersonal", "ui_icon_intelligence_intrapersonal"
    };

    //PREFABS
    [Header("PREFABS")]
    public GameObject progressBarIntelligence;
    /// <summary>
    /// Both bar prefabs are laid out by child position: child 0 is the name text, child 1 holds the
    /// bar with its fill as its own child 0, and child 2 is the icon. Reordering the prefab's
    /// children breaks every bar creator.
    /// </summary>
    public GameObject progressBarIntelligenceBook;
    /// <summary>
    /// Instantiated for every subtitle. It needs a Text component, because CreateSubTitle writes
    /// into it.
    /// </summary>
    public GameObject textSubTitle;
    /// <summary>
    /// Instantiated once per parameter card. It needs a UIProgressParameters component.
    /// </summary>
    public GameObject progressParameter;

    /// <summary>
    /// Every object instantiated by this component is added here, so a rebuild can destroy it. The
    /// platform text and button are scene objects and are never added.
    /// </summary>
    private List<GameObject> objCreated;

    [Header("BOOKS CX")]
    public List<CXMODE> books;
    /// <summary>
    /// Searched by GetColorBarBook with a case-insensitive slug match. A book with no entry gets
    /// blue.
    /// </summary>
    public List<ColorBarBook> booksColors;
    /// <summary>
    /// Parameter cards shown when neither the standard-AR rule nor the Calbenix rule in
    /// CreateCXBooksParameters applies. It is used as is, not copied.
    /// </summary>
    public List<TYPE_PROGRESS_PARAM> paramsTypes;
    /// <summary>
    /// Entries 0, 1 and 2 are read for items JCS1, JCS2 and JCS3. The list needs an entry at each
    /// index whose item the user owns.
    /// </summary>
    public List<BookJCS> booksJCS;
    /// <summary>
    /// The eight intelligence bars. ResetProgressBarsEffect resets them with
    /// TYPE_PROGRESS.WELVELOR.
    /// </summary>
    private List<UIProgressChild> proBarsScripts;
    /// <summary>
    /// The notebook bars from CreateCXProgressBars. They are reset with TYPE_PROGRESS.CX.
    /// </summary>
    private List<UIProgressChild> proBarsScriptsCX;
    
    [Serializable]
    public class ColorBarBook
    {
        public string slug;
        public Color color;
    }

    [Header("WEB PLATFORM")]
    public RectTransform rectTextPlatform;
    /// <summary>
    /// The text and button are positioned by SetInfoWebPlatform below everything else, and hidden
    /// in Calbenix mode.
    /// </summary>
    public RectTransform rectButtonPlatform;

    #region VARS PLATFORM

    /// <summary>
    /// Zero until the first subtitle is created. CreateSubTitle then fixes it at 1.5 times that
    /// subtitle's height. It is never reset, so a rebuild keeps the first measured value, and
    /// AddTopSpace called before any subtitle moves nothing.
    /// </summary>
    private float spaceSubTitle;
    /// <summary>
    /// Half a bar's height. The creators that call SetSizeBars recompute it, and activity and JCS
    /// icons are drawn at 1.5 times this value.
    /// </summary>
    private float sizeIcon;
    /// <summary>
    /// Width and height of a parameter card, computed in CreateCXBooksParameters.
    /// SetInfoWebPlatform reuses wParam on tablets.
    /// </summary>
    private float wParam;
    private float hParam;

     
    /// <summary>
    /// Calbenix activities with duplicate slugs removed, in first-seen order. Each one gets one
    /// bar.
    /// </summary>
    private List<ActivityInfo> activitiesCalbenixInfo;
    private List<UIProgressChild> proBarsScriptsCalbenix;

    /// <summary>
    /// Number of notebook bars that passed the school or parent filter. HaveMinimalBooks compares
    /// it against 2.
    /// </summary>
    private int countBooksEnabled;

    /// <summary>
    /// Set to true for school and parent accounts. Nothing here sets it back to false.
    /// </summary>
    private bool needBarsFilter;
    
    private List<UIProgressChild> proBarsScriptsCXJCS;
    private List<UIProgressChild> proBarsScriptsCXFSC56;
    private List<ActivityInfo> activitiesFSC56Info;
    private List<UIProgressChild> proBarsScriptsCXFSC45;
    private List<ActivityInfo> activitiesFSC45Info;
    /// <summary>
    /// Created lazily with an empty string by the FSC bar creators. It maps an activity slug to the
    /// name used for matching super achievement scores.
    /// </summary>
    private SACIndex sAC;
    /// <summary>
    /// The cards created by CreateCXBooksParameters. RefreshValuesParameters walks this list to
    /// fill in their values.
    /// </summary>
    private List<UIProgressParameters> parameters;
    /// <summary>
    /// Loaded by SetAchievementeCardsForJCSProgress for the offline path. GetProgressAC searches
    /// it.
    /// </summary>
    public AchievementCardContainer childACsContainer;
    #endregion
    
    // Start is called before the first frame update
    public void Start()
    {
        // Clearing both static flags lets a new instance build from scratch on its first
        // BuildSection, whatever a previous instance left behind.
        builded = false;
        needRebuilded = false;
    }

    public void BuildSection()
    {
        // First build. Everything below runs only until builded becomes true again.
        if (!builded)
        {
            // Set before layout, so a later call goes to the rebuild branch. The rebuild clears it
            // again just before recursing back into this branch.
            builded = true;

            // Fresh lists, so a rebuild starts with no references to the objects it has just
            // destroyed.
            objCreated = new List<GameObject>();
            proBarsScripts = new List<UIProgressChild>();
            proBarsScriptsCX = new List<UIProgressChild>();

            // Sizes come from uiMain's rect, not the screen. Example: a canvas 1080 wide gives
            // wProgressComponent = 1080*70/100 = 756.
            rect = uiMain.gameObject.GetComponent<RectTransform>();
            hCanvas = rect.rect.height;
            wCanvas = rect.rect.width;

            // Both branches give the same width. The branch only records isTablet, which later
            // drives bar height, card width and button size.
            if (!WelveLorInfo.IsTablet(wCanvas))
            {
                isTablet = false;
                wProgressComponent = (wCanvas*70f)/100f;
            }
            else
            {
                isTablet = true;
                wProgressComponent = (wCanvas*70f)/100f;;
            }

            // The cursor starts one and a half title heights below the title. Example:
            // posYTextTitle -100 and hTextTitle 80 give -100 - 120 = -220.
            initialPosY = menu.posYTextTitle - (menu.hTextTitle*1.5f);

            // Exactly one layout runs. Each first replaces all bar lists with empty ones, so the
            // loaders find empty lists rather than null for the kinds that were not built. For any
            // other ARDisplay value no bars are created.
            if(DataController.ARDisplay.Equals(ARDISPLAY.CUBES))
            {
                ResetBarsObjects();
                BuildProgressPleIQ();
            }
            else if(DataController.ARDisplay.Equals(ARDISPLAY.BOOKS))
            {
                ResetBarsObjects();
                SetAllItemsCX();
            }
            else if(DataController.ARDisplay.Equals(ARDISPLAY.CALBENIX))
            {
                ResetBarsObjects();
                CreateCalbenixProgressBars();
                // Calbenix mode hides the platform controls.
                HideInfoWebPlatform();
            }

            // Placed last, so the platform text and button sit below every bar and card built
            // above.
            if (!DataController.instance.IsCalbenixMode())
            {
                SetInfoWebPlatform();
            }
        }
        else
        {
            Debug.Log($"<progress><bar> = BuildSection() - needRebuilded: {needRebuilded}");
            if (needRebuilded)
            {
                needRebuilded = false;

                foreach (GameObject g in objCreated)
                {
                    // Unity's Destroy takes effect at the end of the frame. The list is replaced
                    // by a new one in the recursive call.
                    Destroy(g);
                }
                
                builded = false;
                BuildSection();
            }
        }
        
        // Runs on every call, including when nothing was rebuilt, so reopening the section reloads
        // the child's progress each time.
        LoadChildIntelligenceInView();
    }

    /// <summary>
    /// Replaces every bar list with a new empty list. The loaders then iterate zero bars for kinds
    /// that were not built. CreateBarCalbenix needs proBarsScriptsCalbenix to exist before it adds
    /// to it.
    /// </summary>
    private void ResetBarsObjects()
    {
        proBarsScriptsCXJCS = new List<UIProgressChild>();
        proBarsScriptsCX = new List<UIProgressChild>();
        proBarsScripts = new List<UIProgressChild>();
        proBarsScriptsCalbenix = new List<UIProgressChild>();
        proBarsScriptsCXFSC45 = new List<UIProgressChild>();
        proBarsScriptsCXFSC56 = new List<UIProgressChild>();
    }

    #region PLEIQ

    /// <summary>
    /// Cubes layout: a subtitle, the eight intelligence bars, an offline notice when there is no
    /// connection, then the parameter cards.
    /// </summary>
    private void BuildProgressPleIQ()
    {
        Debug.Log($"<progress><bar><cx> = BuildProgressPleIQ()");
        CreateSubTitle(initialPosY, "ui_in_each_intelligence");
        CreatePleIQProgressBars();
        
        // The offline notice is placed after the bars, so it appears below them.
        if (!WelveLorInfo.CheckInternetFast(false))
        {
            SetMsgSomeValuesRefresh();
        }

        CreateCXBooksParameters();
        
    }

    /// <summary>
    /// Books layout, top to bottom: an offline notice or the "each notebook" subtitle, the notebook
    /// bars, optional JCS, FSC45 and FSC56 sections, the intelligence bars if cubes are also owned,
    /// then the parameter cards.
    /// </summary>
    private void SetAllItemsCX()
    {
        Debug.Log($"<progress><bar><cx> = SetAllItemsCX()");
        // CreateCXProgressBars does not size anything itself, so bar and icon sizes must be
        // computed here first.
        SetSizeBars();
        SetSizesIcon();

        // With no connection the notice takes the place of the subtitle. Both branches drop the
        // cursor by spaceSubTitle first, which is still zero on a first build.
        if (!WelveLorInfo.CheckInternetFast(false))
        {
            SetMsgSomeValuesRefresh();
        }
        else
        {
            initialPosY -= spaceSubTitle;
            CreateSubTitle(initialPosY, "ui_in_each_notebook");
        }

        CreateCXProgressBars();

        if (DataController.instance.HaveAJCS())
        {
            CreateCXQProgressBarsJCS();
        }
        
        if (DataController.instance.HaveLicenseFSC45())
        {
            CreateBarsFSC45ProgressBars();
        }

        if (DataController.instance.HaveLicenseFSC56())
        {
            CreateBarsFSC56ProgressBars();
        }

        // A user with both cubes and smartbooks also gets the eight intelligence bars, below a gap
        // and their own subtitle.
        if (DataController.instance.HavePleIQCubesAndSmartbooks())
        {
            AddTopSpace();
            CreateSubTitle(initialPosY, "ui_in_each_intelligence");
            CreatePleIQProgressBars();
        }

        CreateCXBooksParameters();

    }

    /// <summary>
    /// Two-line notice below an extra subtitle gap. CreateSubTitle then moves the cursor again by
    /// spaceSubTitle.
    /// </summary>
    private void SetMsgSomeValuesRefresh()
    {
        initialPosY -= spaceSubTitle;
        CreateSubTitle(initialPosY, "ui_para_prom_some_internet", true);
    }
    
    /// <summary>
    /// On tablets the eight-bar budget comes from the width; on phones it comes from the height.
    /// Phone example: hCanvas 1920 gives hSpaceBars 1152, bar height 144 and space 43.2. Tablet
    /// example: wCanvas 1536 gives wProgressComponent 1075.2, hSpaceBars 860.16 and bar height
    /// 107.52.
    /// </summary>
    private void SetSizeBars()
    {
        if (isTablet)
        {
            hSpaceBars = (wProgressComponent*80)/100f;

            hProgressComponent = (hSpaceBars/8);

            space = (hProgressComponent*30)/
                    100f; //Porcántaje del tamaño del espacio externo entre barras
        }
        else
        {
            hSpaceBars = (hCanvas * 60) / 100f;
            hProgressComponent = (hSpaceBars / 8);
            space = (hProgressComponent*30)/100f;
        }
    }

    /// <summary>
    /// Places one subtitle at posY and then moves the cursor down by spaceSubTitle. ids is a
    /// localisation key, unless readyI18n says it is already-translated text. twoLines makes the
    /// box taller and narrower.
    /// </summary>
    private void CreateSubTitle(float posY, string ids, bool twoLines=false, bool readyI18n = false)
    {
        GameObject subTitle = Instantiate(textSubTitle);
        objCreated.Add(subTitle);

        // Passing false keeps the prefab's local layout values instead of converting its world
        // position under the new parent.
        subTitle.transform.SetParent(contentScrollView.transform, false);

        rect = subTitle.GetComponent<RectTransform>();

        float hSub = 0f;
        float wSub = 0f;
        // One line: 60 percent of the title height across the whole canvas. Two lines: 130 percent
        // of the title height and 80 percent of the canvas width. Example: hTextTitle 80 gives 48
        // or 104.
        if (!twoLines)
        {
            hSub = (menu.hTextTitle*60)/100f;
            wSub = wCanvas;
        }
        else
        {
            hSub = (menu.hTextTitle*130)/100f;
            wSub = (wCanvas*80)/100f;
        }

        rect.sizeDelta = new Vector2(wSub, hSub);
        rect.anchoredPosition = new Vector2(0f, posY);


        if (!readyI18n)
        {
            subTitle.GetComponent<Text>().text = DataController.instance.GetTextUI(ids);
        }
        else
        {
            subTitle.GetComponent<Text>().text = ids;
        }

        // Measured only once, from whichever subtitle comes first. Example: a first one-line
        // subtitle 48 high sets spaceSubTitle to 72; a first two-line one 104 high sets 156.
        if (spaceSubTitle <= 0)
        {
            spaceSubTitle = (rect.rect.height*150)/100f;
        }



        initialPosY -= spaceSubTitle;
    }

    /// <summary>
    /// A full subtitle gap, used before section subtitles.
    /// </summary>
    private void AddTopSpace()
    {
        initialPosY -= spaceSubTitle;
    }
    /// <summary>
    /// Half a subtitle gap, used between a section subtitle and its first bar.
    /// </summary>
    private void AddBottomSpace()
    {
        initialPosY -= (spaceSubTitle/2f);
    }

    /// <summary>
    /// Must run after SetSizeBars, because it reads hProgressComponent.
    /// </summary>
    private void SetSizesIcon()
    {
        sizeIcon = hProgressComponent / 2f;
    }
    #endregion

    #region CALBENIX
    /// <summary>
    /// Gathers activities from the Calbenix hubs, plus the pet hubs unless hidePetLineCalbenix is
    /// set. It keeps the first activity seen for each slug and builds one bar per activity. Bars
    /// start red; SetColorBarCalbenix recolours them once scores are loaded.
    /// </summary>
    public void CreateCalbenixProgressBars()
    {
        Debug.Log($"<progress><bar> = CreateCalbenixProgressBars()");
        SetSizeBars();
        WelveLorInfo.SetColorsIntelligences();
        List<Color> colors = WelveLorInfo.GetListColorsIntelligences();

        // The bar sits right of centre by 30 percent of its height, and the icon sits left of the
        // bar. Example: width 756 and height 144 give posXComponent 43.2 and posXIcon -(378 + 72)
        // = -450.
        float posXComponent = (hProgressComponent * 30) / 100f;
        float hName = hProgressComponent / 2.2f;
        sizeIcon = hProgressComponent / 2f;
        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));

        // This replaces proBarsScripts, but the Calbenix bars are stored in
        // proBarsScriptsCalbenix, which ResetBarsObjects created.
        proBarsScripts = new List<UIProgressChild>();

        List<string> haveActivity = new List<string>();

        activitiesCalbenixInfo = new List<ActivityInfo>();

        List<ActivityCalbenixInfo> sumActicities2 = new List<ActivityCalbenixInfo>();
        sumActicities2.AddRange(WelveLorInfo.instance.accessInfo.hubsCalbenix);
        if (!DataController.instance.hidePetLineCalbenix)
        {
            sumActicities2.AddRange(WelveLorInfo.instance.accessInfo.hubsCalbenixPets);
        }

        foreach (ActivityCalbenixInfo ahub in sumActicities2)
        {
            foreach (ActivityInfo info in ahub.activities)
            {
                // A slug that appears in several hubs gets only one bar, taken from the first hub
                // that lists it.
                if (!haveActivity.Contains(info.slugActivity))
                {
                    haveActivity.Add(info.slugActivity);
                    activitiesCalbenixInfo.Add(info);
                }
            }
        }

        WelveLorInfo.SetColorsIntelligences();

        foreach (ActivityInfo infoA in activitiesCalbenixInfo)
        {
            CreateBarCalbenix(infoA, posXComponent, hName, posXIcon);
        }

        // Two extra bar heights of empty space are left under the last Calbenix bar.
        initialPosY -= hProgressComponent * 2f;
        ResizeContentScroll();
    }
    /// <summary>
    /// Builds one activity bar at the cursor, registers it for loading and destruction, then moves
    /// the cursor down by a bar height plus a gap.
    /// </summary>
    private void CreateBarCalbenix(ActivityInfo info, float posXComponent, float hName, float posXIcon)
    {
        GameObject container = Instantiate(progressBarIntelligence);
        objCreated.Add(container);
        container.transform.SetParent(contentScrollView.transform, false);
        UIProgressChild bar = container.GetComponent<UIProgressChild>();
        proBarsScriptsCalbenix.Add(bar);

        // The object's name is the key. Score matching and the PlayerPrefs cache key in
        // LoadCalbenixProgressInView both read it.
        container.name = info.slugActivity;

        //set name text
        bar.nameIntelligence.key = info.nameActivity;
        //Set icon image
        bar.imgIntelligence.sprite = Resources.Load<Sprite>("Images/Logos Activities/" + info.imgActivity);
        //set icon rect
        rect = container.transform.GetChild(2)
            .GetComponent<RectTransform>();
        // Activity icons are 1.5 times sizeIcon and are placed at posXIcon, keeping their prefab
        // Y.
        rect.sizeDelta = new Vector2(sizeIcon * 1.5f, sizeIcon * 1.5f);
        rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

        //Set container rect
        rect = container.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
        rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

        //Set text name rect
        rect = container.transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
        //Set image icon rect
        rect = container.transform.GetChild(1)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
        //Set bar progress rect
        rect = container.transform.GetChild(1).transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);

        bar.barProgress.color = WelveLorInfo.red.color;

        initialPosY -= (hProgressComponent + space);

        // Runs last, once the bar's rects and colour are in place.
        bar.PrepareBar();
    }

    /// <summary>
    /// Fills the Calbenix bars from the server's score list when online, or from the values cached
    /// in PlayerPrefs when offline. The list is null only before the first ResetBarsObjects.
    /// </summary>
    public void LoadCalbenixProgressInView()
    {
        Debug.Log($"<progress><calbenix><ac> - LoadCalbenixProgressInView())");
        if (proBarsScriptsCalbenix != null)
        {
            bool online = WelveLorInfo.CheckInternetFast(false);
            if (online)
            {
                // Server scores are matched to bars by GameObject name, which CreateBarCalbenix set
                // to the activity slug. Each match is also stored in PlayerPrefs under
                // "<slug>pro_device", so the offline branch below can show the last known value.
                foreach (REST_Calbenix.CalbenixScore score in DataController.instance.restCalbenix.childCalbenixScores)
                {
                    foreach (UIProgressChild upc in proBarsScriptsCalbenix)
                    {
                        // Only the first bar with a matching name takes the score. Scores with no
                        // matching bar are ignored, and bars with no score keep their current
                        // value.
                        if (score.challenge_slug == upc.name)
                        {
                            PlayerPrefs.SetFloat(upc.name+"pro_device", score.score);
                            
                            //show in UI
                            upc.SetProgress(score.score);
                            SetColorBarCalbenix(score.score, upc);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (UIProgressChild upc in proBarsScriptsCalbenix)
                {
                    // A bar whose slug was never cached shows 0.
                    float pro = PlayerPrefs.GetFloat(upc.name+"pro_device", 0f);
                    upc.SetProgress(pro);
                    SetColorBarCalbenix(pro, upc);
                }
            }
        }
    }

    /// <summary>
    /// Bands: 24 or below is orange, above 24 up to 49 is yellow, above 49 up to 74 is green, above
    /// 74 up to 100 is blue. Examples: 24.5 is yellow and 49.5 is green. A score above 100 matches
    /// no band and keeps whatever colour the bar already had.
    /// </summary>
    public void SetColorBarCalbenix(float s, UIProgressChild upc)
    {
        if (s <= 24)
        {
            upc.barProgress.color = WelveLorInfo.orange.color;
        }
        else if (s > 24 && s <= 49)
        {
            upc.barProgress.color = WelveLorInfo.yellow.color;
        }
        else if (s > 49 && s <= 74)
        {
            upc.barProgress.color = WelveLorInfo.green.color;
        }
        else if (s > 74 && s <= 100)
        {
            upc.barProgress.color = WelveLorInfo.blue.color;
        }
    }

    #endregion

    //CREATEPROGRESS BARS
    public void CreatePleIQProgressBars()
    {
        Debug.Log($"<progress><bar> = CreatePleIQProgressBars()");
        // Recomputes bar sizes and overwrites sizeIcon. Any bars created later reuse these values.
        SetSizeBars();
        WelveLorInfo.SetColorsIntelligences();
        List<Color> colors = WelveLorInfo.GetListColorsIntelligences();

        float posXComponent = (hProgressComponent * 30) / 100f;

        float hName = hProgressComponent / 2.2f;

        sizeIcon = hProgressComponent / 2f;

        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));

        // A fresh list is assigned on every call. The objects already created stay in objCreated.
        proBarsScripts = new List<UIProgressChild>();

        // Exactly eight bars are made. All three arrays, WelveLorInfo.keysIntelligences and the
        // colour list must each have at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            GameObject container = Instantiate(progressBarIntelligence);
            objCreated.Add(container);
            container.transform.SetParent(contentScrollView.transform, false);
            UIProgressChild bar = container.GetComponent<UIProgressChild>();
            proBarsScripts.Add(bar);

            // The bar name comes from WelveLorInfo's key list, but the label uses this component's
            // own keysIntelligences. The two lists are separate.
            container.name = WelveLorInfo.keysIntelligences[i];

            //set name text
            bar.nameIntelligence.key = keysIntelligences[i];
            //Set image icon
            bar.imgIntelligence.sprite =
                Resources.Load<Sprite>("UI/Menu/" + nameImgIntelligences[i]);

            //Set container rect
            rect = container.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
            rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

            //Set text name rect
            rect = container.transform.GetChild(0)
                .GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
            //Set image icon rect
            rect = container.transform.GetChild(1)
                .GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
            //Set bar progress rect
            rect = container.transform.GetChild(1).transform.GetChild(0)
                .GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
            // Each intelligence bar takes its colour from the same index in WelveLorInfo's list.
            bar.barProgress.color = colors[i];

            rect = container.transform.GetChild(2)
                .GetComponent<RectTransform>();
            // Intelligence icons are exactly sizeIcon square, smaller than the 1.5x icons on
            // notebook, activity and JCS bars.
            rect.sizeDelta = new Vector2(sizeIcon, sizeIcon);
            rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

            initialPosY -= (hProgressComponent + space);

            bar.PrepareBar();
        }

        ResizeContentScroll();
    }

    /// <summary>
    /// Builds one notebook bar per entry in books. For school and parent accounts it keeps only the
    /// books that account has. It uses the sizes that SetAllItemsCX computed just before.
    /// </summary>
    public void CreateCXProgressBars()
    {
        Debug.LogWarning($"<progress><bar><cx> = CreateCXProgressBars()");
        
        ReviewNeedBarsFilter();
        float posXComponent = (hProgressComponent * 30) / 100f;
        float hName = hProgressComponent / 2.2f;
        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));
        // Notebook icons are 1.5 times sizeIcon.
        float sizeIconTmp = sizeIcon * 1.5f;
        proBarsScriptsCX = new List<UIProgressChild>();
        string nameBook = "";
        bool ok = false;

        countBooksEnabled=0;

        List<string> bookAssign = new List<string>();

        // Runs before the loop, which reads parent.itemsNotEnabled.
        DataController.instance.parent.ReviewItemsNotEnabled();

        for (int i = 0; i < books.Count; i++)
        {
            // Book names are lower-cased here and compared against account data in upper case, so
            // the match ignores case on the account side.
            nameBook = books[i].ToString().ToLower();
            if (needBarsFilter)
            {
                ok = false;
                // School: a book is shown when its name appears, ignoring case, in the school
                // account's bravefen_books list.
                if (DataController.instance.IsASchool())
                {
                    DataController.instance.AddDefaultsBooks(DataController.instance.schoolUniqueAccount.bravefen_books);
                    
                    foreach (string sa in DataController.instance.schoolUniqueAccount.bravefen_books)
                    {
                        if (sa.ToString().ToUpper() == nameBook.ToUpper())
                        {
                            Debug.Log($"<progress><bar><cx> - SHOW BAR {nameBook}");
                            ok = true;
                            countBooksEnabled++;
                            break;
                        }
                    }
                }
                else
                {
                    // Parent: a book is shown when an enabled or not-enabled item's name equals
                    // the book name in upper case. bookAssign stops one item from matching twice,
                    // so a book listed twice in books gets only one bar.
                    List<ITEMS> allItemsChild = new List<ITEMS>();
                    allItemsChild.AddRange(DataController.instance.parent.itemsEnabled);
                    allItemsChild.AddRange(DataController.instance.parent.itemsNotEnabled);

                    foreach (ITEMS checkBook in allItemsChild)
                    {
                        if (!bookAssign.Contains(checkBook.ToString()))
                        {
                            if (checkBook.ToString() == nameBook.ToUpper())
                            {
                                Debug.Log($"<progress><bar><cx> - SHOW BAR {nameBook}");
                                ok = true;
                                countBooksEnabled++;
                                bookAssign.Add(checkBook.ToString());
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                ok = true;
            }

            if (ok)
            {
                GameObject container = Instantiate(progressBarIntelligenceBook);
                objCreated.Add(container);
                container.transform.SetParent(contentScrollView.transform, false);
                UIProgressChild bar = container.GetComponent<UIProgressChild>();
                proBarsScriptsCX.Add(bar);

                // Named with the lower-case book name, before any cover suffix is added.
                container.name = nameBook;

                //set name text
                bar.nameIntelligence.key = "ui_cx_" + nameBook;

                UIImageDownload uid = container.GetComponent<UIImageDownload>();
                if (uid != null)
                {
                    // These books use a cover file ending in "_1". Example: "c11s" becomes
                    // "c11s_1" and loads "cx_cover_c11s_1.jpg". The suffix is appended to nameBook
                    // itself, so GetColorBarBook below receives the suffixed name. This happens
                    // only when the prefab has a UIImageDownload.
                    if(nameBook.Contains("c11s") || nameBook.Contains("c12s") || nameBook.Contains("c20s") || nameBook.Contains("c12h") || nameBook.Contains("quadavik"))
                    {
                        nameBook += "_1";
                    }
                    
                    string nameFile = "cx_cover_" + nameBook.ToLower() + ".jpg";
                    uid.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + nameFile, nameFile);
                }

                //Set container rect
                rect = container.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
                rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

                //Set text name rect
                rect = container.transform.GetChild(0)
                    .GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
                //Set image icon rect
                rect = container.transform.GetChild(1)
                    .GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
                //Set bar progress rect
                rect = container.transform.GetChild(1).transform.GetChild(0)
                    .GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
             
                // Uses the colour from booksColors whose slug equals this name, or blue if none
                // does.
                bar.barProgress.color = GetColorBarBook(nameBook);

                rect = container.transform.GetChild(2)
                    .GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(sizeIconTmp, sizeIconTmp);
                rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

                initialPosY -= (hProgressComponent + space);

                bar.PrepareBar();
            }
        }

        ResizeContentScroll();
    }

    /// <summary>
    /// Schools and parents turn the notebook filter on. Other account types leave the field
    /// unchanged.
    /// </summary>
    private void ReviewNeedBarsFilter()
    {
        if (DataController.instance.IsASchool())
        {
            needBarsFilter = true;
        }
        else if (DataController.instance.IsAParent())
        {
            needBarsFilter = true;
        }
    }

    /// <summary>
    /// True with two or more notebook bars counted. CreateCXBooksParameters uses it to decide
    /// whether parents see the least-used-book card.
    /// </summary>
    private bool HaveMinimalBooks()
    {
        if (countBooksEnabled >= 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// For each owned item JCS1 to JCS3, adds two groups: the CS group, then the CF group. Each
    /// group has a gap, a two-line subtitle, a half gap, then one bar per entry of
    /// booksJCS[n].progressCS or progressCF.
    /// </summary>
    public void CreateCXQProgressBarsJCS()
    {
        Debug.Log($"<progress><bar> = CreateCXQProgressBarsJCS()");

        float posXComponent = (hProgressComponent * 30) / 100f;
        float hName = hProgressComponent / 2.2f;
        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));

        float sizeIconTmp = sizeIcon;
        
        
        
        proBarsScriptsCXJCS = new List<UIProgressChild>();

        countBooksEnabled=0;

        if (DataController.instance.HaveItem("JCS1"))
        {
            // The leading newline puts the notebook name on the subtitle's second line. The title
            // is already translated, so CreateSubTitle is called with readyI18n set.
            string cuadernoName1 = "\n" + DataController.instance.GetTextUI("ui_cx_jcs1");
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cs")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[0].progressCS)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cf")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[0].progressCF)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
        }
        
        if (DataController.instance.HaveItem("JCS2"))
        {
            string cuadernoName1 = "\n" + DataController.instance.GetTextUI("ui_cx_jcs2");
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cs")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[1].progressCS)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cf")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[1].progressCF)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
        }
        
        if (DataController.instance.HaveItem("JCS3"))
        {
            string cuadernoName1 = "\n" + DataController.instance.GetTextUI("ui_cx_jcs3");
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cs")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[2].progressCS)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
            AddTopSpace();
            CreateSubTitle(initialPosY, DataController.instance.GetTextUI("name_cx_title_cf")+cuadernoName1, true, true);
            AddBottomSpace();
            foreach (ACJCS sacjcs in booksJCS[2].progressCF)
            {
                CreateBarJCS(sacjcs, posXComponent, hName, posXIcon);
            }
        }

        ResizeContentScroll();
    }
    
    /// <summary>
    /// Builds one JCS bar. Its sprite, colour and label key come straight from the ACJCS entry. Its
    /// name is the super achievement slug used by SetProgressSuperAC and GetValueBarJCS.
    /// </summary>
    private void CreateBarJCS(ACJCS info, float posXComponent, float hName, float posXIcon)
    {
        GameObject container = Instantiate(progressBarIntelligence);
        objCreated.Add(container);
        container.transform.SetParent(contentScrollView.transform, false);
        
        UIProgressChild bar = container.GetComponent<UIProgressChild>();
        proBarsScriptsCXJCS.Add(bar);

        container.name = info.slug;

        //set name text
        bar.nameIntelligence.key = info.title;
        //Set image icon
        
        bar.imgIntelligence.sprite = info.logo;
        
        
        //set icon rect
        rect = container.transform.GetChild(2)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(sizeIcon * 1.5f, sizeIcon * 1.5f);
        rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

        //Set container rect
        rect = container.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
        rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

        //Set text name rect
        rect = container.transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
        //Set image icon rect
        rect = container.transform.GetChild(1)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
        //Set bar progress rect
        rect = container.transform.GetChild(1).transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);

        bar.barProgress.color = info.color;

        initialPosY -= (hProgressComponent + space);

        bar.PrepareBar();
    }
    
    /// <summary>
    /// Builds the FSC56 section: a gap, a two-line subtitle, a half gap, then one bar per activity
    /// in hubsFSC56, deduplicated by slug in first-seen order. Bars start red, and they are filled
    /// through LoadSuperACsProgressInView.
    /// </summary>
    public void CreateBarsFSC56ProgressBars()
    {
        Debug.Log($"<progress><bar> = CreateBarsFSC56ProgressBars()");
        SetSizeBars();
        WelveLorInfo.SetColorsIntelligences();
        List<Color> colors = WelveLorInfo.GetListColorsIntelligences();

        float posXComponent = (hProgressComponent * 30) / 100f;
        float hName = hProgressComponent / 2.2f;
        sizeIcon = hProgressComponent / 2f;
        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));

        proBarsScriptsCXFSC56 = new List<UIProgressChild>();

        List<string> haveActivity = new List<string>();

        activitiesFSC56Info = new List<ActivityInfo>();
        
        //TEXT SUB TITLE
        
        AddTopSpace();
        CreateSubTitle(initialPosY, DataController.instance.GetTextUI("ui_cx_fsc56"), true, true);
        AddBottomSpace();

        List<ActivitiesCXInfo> sumActicities = new List<ActivitiesCXInfo>();
        sumActicities.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC56);

        foreach (ActivitiesCXInfo ahub in sumActicities)
        {
            foreach (ActivityInfo info in ahub.activities)
            {
                if (!haveActivity.Contains(info.slugActivity))
                {
                    haveActivity.Add(info.slugActivity);
                    activitiesFSC56Info.Add(info);
                }
            }
        }

        WelveLorInfo.SetColorsIntelligences();

        foreach (ActivityInfo infoA in activitiesFSC56Info)
        {
            CreateBarFSC56(infoA, posXComponent, hName, posXIcon);
        }


        ResizeContentScroll();
    }

    /// <summary>
    /// Builds one FSC56 activity bar. It has the same layout as a Calbenix bar, but a different
    /// name source.
    /// </summary>
    private void CreateBarFSC56(ActivityInfo info, float posXComponent, float hName, float posXIcon)
    {
        if (sAC == null)
        {
            sAC = new SACIndex("");
        }
        
        GameObject container = Instantiate(progressBarIntelligence);
        objCreated.Add(container);
        container.transform.SetParent(contentScrollView.transform, false);
        
        UIProgressChild bar = container.GetComponent<UIProgressChild>();
        proBarsScriptsCXFSC56.Add(bar);

        // The name comes from SACIndex rather than the activity slug. SetProgressSuperAC matches
        // server super achievement slugs against bar names.
        container.name = sAC.GetSACByActivity(info.slugActivity);

        //set name text
        bar.nameIntelligence.key = info.nameActivity;
        //Set image icon

        bar.imgIntelligence.sprite =
            Resources.Load<Sprite>("Images/Logos Activities/"+info.imgActivity);
        //set icon rect
        rect = container.transform.GetChild(2)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(sizeIcon * 1.5f, sizeIcon * 1.5f);
        rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

        //Set container rect
        rect = container.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
        rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

        //Set text name rect
        rect = container.transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
        //Set image icon rect
        rect = container.transform.GetChild(1)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
        //Set bar progress rect
        rect = container.transform.GetChild(1).transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);

        bar.barProgress.color = WelveLorInfo.red.color;

        initialPosY -= (hProgressComponent + space);

        bar.PrepareBar();
    }
    
    /// <summary>
    /// Builds the FSC45 section the same way as FSC56, but from hubsFSC45 and with its own subtitle
    /// key.
    /// </summary>
    public void CreateBarsFSC45ProgressBars()
    {
        Debug.Log($"<progress><bar> = CreateBarsFSC45ProgressBars()");
        SetSizeBars();
        WelveLorInfo.SetColorsIntelligences();
        List<Color> colors = WelveLorInfo.GetListColorsIntelligences();

        float posXComponent = (hProgressComponent * 30) / 100f;
        float hName = hProgressComponent / 2.2f;
        sizeIcon = hProgressComponent / 2f;
        float posXIcon = -((wProgressComponent / 2f) + (hProgressComponent / 2f));

        proBarsScriptsCXFSC45 = new List<UIProgressChild>();

        List<string> haveActivity = new List<string>();

        activitiesFSC45Info = new List<ActivityInfo>();
        
        //TEXT SUB TITLE
        
        AddTopSpace();
        CreateSubTitle(initialPosY, DataController.instance.GetTextUI("ui_cx_fsc45"), true, true);
        AddBottomSpace();

        List<ActivitiesCXInfo> sumActicities = new List<ActivitiesCXInfo>();
        sumActicities.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC45);

        foreach (ActivitiesCXInfo ahub in sumActicities)
        {
            foreach (ActivityInfo info in ahub.activities)
            {
                if (!haveActivity.Contains(info.slugActivity))
                {
                    haveActivity.Add(info.slugActivity);
                    activitiesFSC45Info.Add(info);
                }
            }
        }

        WelveLorInfo.SetColorsIntelligences();

        foreach (ActivityInfo infoA in activitiesFSC45Info)
        {
            CreateBarFSC45(infoA, posXComponent, hName, posXIcon);
        }



        ResizeContentScroll();
    }

    /// <summary>
    /// Builds one FSC45 activity bar, named through SACIndex so super achievement scores can match
    /// it.
    /// </summary>
    private void CreateBarFSC45(ActivityInfo info, float posXComponent, float hName, float posXIcon)
    {
        if (sAC == null)
        {
            sAC = new SACIndex("");
        }
        
        GameObject container = Instantiate(progressBarIntelligence);
        objCreated.Add(container);
        container.transform.SetParent(contentScrollView.transform, false);
        
        UIProgressChild bar = container.GetComponent<UIProgressChild>();
        proBarsScriptsCXFSC45.Add(bar);

        container.name = sAC.GetSACByActivity(info.slugActivity);

        //set name text
        bar.nameIntelligence.key = info.nameActivity;
        //Set image icon

        bar.imgIntelligence.sprite =
            Resources.Load<Sprite>("Images/Logos Activities/"+info.imgActivity);
        //set icon rect
        rect = container.transform.GetChild(2)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(sizeIcon * 1.5f, sizeIcon * 1.5f);
        rect.localPosition = new Vector2(posXIcon, rect.localPosition.y);

        //Set container rect
        rect = container.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wProgressComponent, hProgressComponent);
        rect.anchoredPosition = new Vector2(posXComponent, initialPosY);

        //Set text name rect
        rect = container.transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, hName);
        //Set image icon rect
        rect = container.transform.GetChild(1)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);
        //Set bar progress rect
        rect = container.transform.GetChild(1).transform.GetChild(0)
            .GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizeIcon);

        bar.barProgress.color = WelveLorInfo.red.color;

        initialPosY -= (hProgressComponent + space);

        bar.PrepareBar();
    }
    
    /// <summary>
    /// This reads and writes the same Calbenix bars and PlayerPrefs keys as LoadCalbenixProgressInView.
    /// It does not touch the FSC45 bars.
    /// </summary>
    public void LoadCalbenixFSC45InView()
    {
        Debug.Log($"<progress><calbenix><ac> - LoadCalbenixProgressInView())");
        if (proBarsScriptsCalbenix != null)
        {
            bool online = WelveLorInfo.CheckInternetFast(false);
            if (online)
            {
                foreach (REST_Calbenix.CalbenixScore score in DataController.instance.restCalbenix.childCalbenixScores)
                {
                    foreach (UIProgressChild upc in proBarsScriptsCalbenix)
                    {
                        if (score.challenge_slug == upc.name)
                        {
                            PlayerPrefs.SetFloat(upc.name+"pro_device", score.score);
                            
                            //show in UI
                            upc.SetProgress(score.score);
                            SetColorBarCalbenix(score.score, upc);
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (UIProgressChild upc in proBarsScriptsCalbenix)
                {
                    float pro = PlayerPrefs.GetFloat(upc.name+"pro_device", 0f);
                    upc.SetProgress(pro);
                    SetColorBarCalbenix(pro, upc);
                }
            }
        }
    }
    
    /// <summary>
    /// In CALBENIX mode `types` is null, so no cards are created and the content height is not changed
    /// here.
    /// </summary>
    private void CreateCXBooksParameters()
    {
        //add common space to books
        Debug.Log($"<progress><bar><cx> = CreateCXBooksParameters() - {HaveMinimalBooks()}");
        // One row gap separates the last bar from the first card.
        initialPosY -= space;
        // The card is 60 percent of the canvas width on tablets and 90 percent on phones, with a
        // height of 30 percent of its width. Phone example: wCanvas 1080 gives a 972 by 291.6
        // card.
        if (isTablet)
        {
            wParam = (wCanvas * 60) / 100f;
            hParam = (wParam * 30) / 100f;
        }
        else
        {
            wParam = (wCanvas * 90) / 100f;
            hParam = (wParam * 30) / 100f;
        }

        
        parameters = new List<UIProgressParameters>();
        List<TYPE_PROGRESS_PARAM> types = new List<TYPE_PROGRESS_PARAM>();

        // Choosing the card types: standard AR mode shows only total time, Calbenix mode shows
        // none, and every other case uses paramsTypes from the inspector.
        if (DataController.instance.HavePleIQLicense() || DataController.instance.IsPleIQMode())
        {
            if (DataController.instance.InStandardARMode())
            {
                types.Add(TYPE_PROGRESS_PARAM.TOTAL_TIME);
            }
            else
            {
                types = paramsTypes;
            }
        }
        else if (DataController.instance.IsCalbenixMode())
        {
            types = null;
        }
        else
        {
            types = paramsTypes;
        }


        bool rem = false;
        if (types != null)
        {
            foreach (TYPE_PROGRESS_PARAM t in types)
            {
                // Only parents lose a card here: BOOK_LESS_USED is dropped when fewer than two
                // notebook bars were counted. Example: a parent with one filtered book gets no
                // least-used card.
                if (DataController.instance.IsAParent())
                {
                    if (t.Equals(TYPE_PROGRESS_PARAM.BOOK_LESS_USED))
                    {
                        if (!HaveMinimalBooks())
                        {
                            rem = true;
                        }
                        else
                        {
                            rem = false;
                        }
                    }
                    else
                    {
                        rem = false;
                    }
                }
                else
                {
                    rem = false;
                }

                if (!rem)
                {
                    GameObject pp = Instantiate(progressParameter);
                    objCreated.Add(pp);
                    // Passing false keeps the card's local layout under the content rect.
                    pp.transform.SetParent(contentScrollView, false);

                    rect = pp.GetComponent<RectTransform>();
                    rect.sizeDelta = new Vector2(wParam, hParam);
                    rect.anchoredPosition = new Vector2(0f, initialPosY);

                    initialPosY -= (space + hParam);

                    UIProgressParameters uiPp = pp.GetComponent<UIProgressParameters>();
                    uiPp.type = t;
                    parameters.Add(uiPp);

                    // Sets the title and subtitle text. The value shows "0" until
                    // RefreshValuesParameters fills it. If a book-info object is null, the card
                    // keeps the prefab's text.
                    switch (t)
                    {
                        case TYPE_PROGRESS_PARAM.TOTAL_TIME:
                            SetInfoParameterUI(uiPp, "ui_param_prog_total_time", "ui_para_prom_pleiq_app");
                            break;
                        case TYPE_PROGRESS_PARAM.BOOK_MORE_USED:
                            
                            BravefenBookTime cx1 =  ChildrensController.instance.childScores.mostUsedBookInfo;
                            if (cx1 != null)
                            {
                                if (!string.IsNullOrEmpty(cx1.slug))
                                {
                                    SetInfoParameterUI(uiPp, "ui_param_prog_book_more_used", "ui_cx_" + cx1.slug);
                                }
                                else
                                {
                                    SetInfoParameterUI(uiPp, "ui_param_prog_book_more_used", "ui_without_data");
                                }
                            }
                            
                            
                            break;
                        case TYPE_PROGRESS_PARAM.BOOK_LESS_USED:
                            BravefenBookTime cx2 =  ChildrensController.instance.childScores.leastUsedBookInfo;
                            if (cx2 != null)
                            {
                                if (!string.IsNullOrEmpty(cx2.slug))
                                {
                                    SetInfoParameterUI(uiPp, "ui_param_prog_book_less_used", "ui_cx_" + cx2.slug);
                                }
                                else
                                {
                                    SetInfoParameterUI(uiPp, "ui_param_prog_book_less_used", "ui_without_data");
                                }
                            }
                            break;
                        case TYPE_PROGRESS_PARAM.TOTAL_HOURS_PRATICED:
                            SetInfoParameterUI(uiPp, "ui_param_prog_book_total_hours_practiced", "ui_para_prog_in_all_books");
                            break;
                        case TYPE_PROGRESS_PARAM.ACTIVITIES_COMPLETED:
                            SetInfoParameterUI(uiPp, "ui_param_prog_activities_completed", "ui_para_prog_in_all_books");
                            break;
                    }
                }
            }

            ResizeContentScroll();
        }
    }

    /// <summary>
    /// Turns seconds into a short text. Examples: 45 gives "45s", 90 gives "1.5m", 5400 gives
    /// "1.5h", and 0 or less gives "0s". Exactly 60 and exactly 3600 fall to the seconds branch,
    /// giving "60s" and "3600s". The number is formatted with the current culture's decimal
    /// separator.
    /// </summary>
    private string ProcessTime(float t)
    {
        if (t > 0)
        {
            if (t > 60 && t < 3600)
            {
                return ((t/60f).ToString("#.##")) + "m";
            }
            else if (t > 3600)
            {
                return ((t/3600f).ToString("#.##"))+ "h";
            }
            else
            {
                return t + "s";
            }
        }
        else
        {
            return "0s";
        }
        
        
    }

    /// <summary>
    /// Updates each card's value for its type from ChildrensController data. When the data is
    /// missing, the card keeps its previous text. Book cards also rewrite their subtitle with the
    /// current book name.
    /// </summary>
    private void RefreshValuesParameters()
    {
        Debug.Log($"<progress><bar><cx> = RefreshValuesParameters()");

        if (parameters != null)
        {
            foreach (UIProgressParameters param in parameters)
            {
                switch (param.type)
                {
                    case TYPE_PROGRESS_PARAM.TOTAL_TIME:
                        if (ChildrensController.instance.childPlaying != null)
                        {
                            SetValue(param, ProcessTime(ChildrensController.instance.childPlaying.total_time));
                        }
                        break;
                    case TYPE_PROGRESS_PARAM.BOOK_MORE_USED:
                        if (ChildrensController.instance.childScores != null)
                        {
                            BravefenBookTime cx1 =  ChildrensController.instance.childScores.mostUsedBookInfo;
                            if (cx1 != null)
                            {
                                if (!string.IsNullOrEmpty(cx1.slug))
                                {
                                    SetInfoParameterUI(param, "ui_param_prog_book_more_used", "ui_cx_" + cx1.slug, ProcessTime(cx1.time));
                                }
                                else
                                {
                                    SetInfoParameterUI(param, "ui_param_prog_book_more_used", "ui_without_data", ProcessTime(0));
                                }
                            }
                        }
                        
                        break; 
                    case TYPE_PROGRESS_PARAM.BOOK_LESS_USED:
                        if (ChildrensController.instance.childScores != null)
                        {
                            BravefenBookTime cx1 =  ChildrensController.instance.childScores.leastUsedBookInfo;
                            if (cx1 != null)
                            {
                                if (!string.IsNullOrEmpty(cx1.slug))
                                {
                                    SetInfoParameterUI(param, "ui_param_prog_book_less_used", "ui_cx_" + cx1.slug, ProcessTime(cx1.time));
                                }
                                else
                                {
                                    SetInfoParameterUI(param, "ui_param_prog_book_less_used", "ui_without_data", ProcessTime(0));
                                }
                            }
                        }
                        
                        break;
                    case TYPE_PROGRESS_PARAM.TOTAL_HOURS_PRATICED:
                        if (ChildrensController.instance.childScores != null)
                        {
                            SetValue(param, ProcessTime(ChildrensController.instance.childScores.totalTimeInAllBooks));
                        }
                        break;
                    case TYPE_PROGRESS_PARAM.ACTIVITIES_COMPLETED:
                        if (ChildrensController.instance.childScores != null)
                        {
                            SetValue(param, ChildrensController.instance.childScores.totalOptionsInAllBooks.ToString());
                        }
                        break;
                }
            }
        }
    }

    #region UTILS CX

    /// <summary>
    /// The title is upper-cased after translation. An empty num shows "0".
    /// </summary>
    private void SetInfoParameterUI(UIProgressParameters pp, string idt, string ids, string num = "")
    {
        if (pp != null)
        {
            pp.title.text = DataController.instance.GetTextUI(idt).ToUpper();
            pp.subTitle.text = DataController.instance.GetTextUI(ids);

            if (string.IsNullOrEmpty(num))
            {
                pp.parametTitle.text = "0";
            }
            else
            {
                pp.parametTitle.text = num;
            }
            
        }
    }

    /// <summary>
    /// Changes only the value text and leaves the title and subtitle alone.
    /// </summary>
    private void SetValue(UIProgressParameters pp, string num)
    {
        if (pp != null)
        {
            pp.parametTitle.text = num;
        }
    }

    #endregion
    
    #region PLATFORM STUFF

    /// <summary>
    /// Places the platform text at the cursor and the button one step below it, then moves the
    /// cursor past the button and resizes the content. On tablets it reuses wParam, so
    /// CreateCXBooksParameters must have run first.
    /// </summary>
    private void SetInfoWebPlatform()
    {
        //GO URL WEB PLATFORM
        float posXTextPlatform = 0f;
        float hTextPlatform = 0f;
        float wButtonPlatform = 0f;
        float hButtonPlatform = 0f;

        // posXTextPlatform holds the text's width, not a position. Phone example:
        // wProgressComponent 756 gives a 680.4 by 204.12 button and an 831.6 wide text.
        if (isTablet)
        {
            wButtonPlatform = (wProgressComponent*55)/100f;
            hButtonPlatform = wButtonPlatform*30/100f;
            posXTextPlatform = wParam;
            hTextPlatform = (hButtonPlatform*80)/100f;
        }
        else
        {
            wButtonPlatform = (wProgressComponent * 90) / 100f;
            hButtonPlatform = wButtonPlatform * 30 / 100f;
            posXTextPlatform = (wProgressComponent * 110) / 100f;
            hTextPlatform = hButtonPlatform;
        }

        rectTextPlatform.sizeDelta = new Vector2(posXTextPlatform, hTextPlatform);
        rectTextPlatform.anchoredPosition = new Vector2(0f, initialPosY);
        
        // Each step is a gap plus the button height, also after the text, whose own height can be
        // smaller.
        initialPosY -= (space + hButtonPlatform);
        
        rectButtonPlatform.sizeDelta = new Vector2(wButtonPlatform, hButtonPlatform);
        rectButtonPlatform.anchoredPosition = new Vector2(0f, initialPosY);

        initialPosY -= (space + hButtonPlatform);
        
        rectTextPlatform.gameObject.SetActive(true);
        rectButtonPlatform.gameObject.SetActive(true);

        ResizeContentScroll();

    }

    /// <summary>
    /// Only deactivates the objects. They are never destroyed, because they are not in objCreated.
    /// </summary>
    private void HideInfoWebPlatform()
    {
        rectTextPlatform.gameObject.SetActive(false);
        rectButtonPlatform.gameObject.SetActive(false);
    }

    #endregion

    #region UTILS

    /// <summary>
    /// The content height becomes how far the cursor has moved below zero. Example: a cursor at
    /// -2400 gives a height of 2400. Every creator calls this after placing rows, so scrolling
    /// reaches the last row.
    /// </summary>
    private void ResizeContentScroll()
    {
        rect = contentScrollView;
        rect.sizeDelta = new Vector2(rect.rect.x, initialPosY*-1);
    }

    /// <summary>
    /// Compares each slug in lower case with s exactly as given. The first match wins, and blue is
    /// returned if nothing matches.
    /// </summary>
    private Color GetColorBarBook(string s)
    {
        foreach (ColorBarBook cb in booksColors)
        {
            if (cb.slug.ToLower() == s)
            {
                return cb.color;
            }
        }
        
        return Color.blue;
    }

    #endregion
    
    /// <summary>
    /// Resets every existing bar list, intelligence bars with WELVELOR and notebook bars with CX,
    /// the rest with the default. It then refreshes the parameter card values. The data loaders
    /// call it last so the bars show their loaded values.
    /// </summary>
    public void ResetProgressBarsEffect()
    {
        Debug.Log($"<progress><bar><intelligence><cx> = ResetProgressBarsEffect()");
        if (proBarsScripts != null)
        {
            for(int i = proBarsScripts.Count, ix = 0; ix < i; ix++)
            {
                proBarsScripts[ix].ResetProgressBar(TYPE_PROGRESS.WELVELOR);
            }
        }

        if (proBarsScriptsCX != null)
        {
            for(int i = proBarsScriptsCX.Count, ix = 0; ix < i; ix++)
            {
                proBarsScriptsCX[ix].ResetProgressBar(TYPE_PROGRESS.CX);
            }
        }

        if (proBarsScriptsCXJCS != null)
        {
            for(int i = proBarsScriptsCXJCS.Count, ix = 0; ix < i; ix++)
            {
                proBarsScriptsCXJCS[ix].ResetProgressBar();
            }
        }
        
        if (proBarsScriptsCXFSC45 != null)
        {
            for(int i = proBarsScriptsCXFSC45.Count, ix = 0; ix < i; ix++)
            {
                proBarsScriptsCXFSC45[ix].ResetProgressBar();
            }
        }
        
        if (proBarsScriptsCXFSC56 != null)
        {
            for(int i = proBarsScriptsCXFSC56.Count, ix = 0; ix < i; ix++)
            {
                proBarsScriptsCXFSC56[ix].ResetProgressBar();
            }
        }

        if (proBarsScriptsCalbenix != null)
        {
            for(int i = proBarsScriptsCalbenix.Count, ix = 0; ix < i; ix++)
            {
                proBarsScriptsCalbenix[ix].ResetProgressBar();
            }
        }

        RefreshValuesParameters();
    }
    
    
    /// <summary>
    /// Online, each server super achievement score goes to the first bar whose name equals its
    /// slug. Offline, the child's achievement cards are loaded and each bar gets the average
    /// computed by GetValueBarJCS.
    /// </summary>
    private void SetProgressSuperAC(List<UIProgressChild> progressBars)
    {
        bool online = WelveLorInfo.CheckInternetFast(false);
        
        if (online)
        {
            foreach(SuperAchievementCardScore sc in DataController.instance.restIntelligences.childSuperAchievementCardScores)
            {
                foreach (UIProgressChild upc in progressBars)
                {
                    if (sc.slug == upc.name)
                    {   
                        Debug.Log($"<progress><sac><ac> - Found {sc.slug} {sc.score}");
                        upc.SetProgress(sc.score);
                        break;
                    }
                }
            }
        }
        else
        {
            SetAchievementeCardsForJCSProgress();
            
            foreach (UIProgressChild upc in progressBars)
            {
                float s = GetValueBarJCS(upc.name);
                upc.SetProgress(s);
            }
        }
    }

    /// <summary>
    /// The lists are null only before the first ResetBarsObjects. After that, kinds that were not
    /// built are empty lists and update nothing.
    /// </summary>
    public void LoadSuperACsProgressInView()
    {
        Debug.Log($"<progress><sac><ac> - LoadSuperACsProgressInView()");
        if (proBarsScriptsCXJCS != null)
        {
            Debug.Log($"<progress><sac> = JCS");
            SetProgressSuperAC(proBarsScriptsCXJCS);
        }
        
        if (proBarsScriptsCXFSC45 != null)
        {
            Debug.Log($"<progress><sac> = FSC45 " + proBarsScriptsCXFSC45.Count);
            SetProgressSuperAC(proBarsScriptsCXFSC45);
        }

        if (proBarsScriptsCXFSC56 != null)
        {
            Debug.Log($"<progress><sac> = FSC56" + proBarsScriptsCXFSC56.Count);
            SetProgressSuperAC(proBarsScriptsCXFSC56);
        }
    }
    
    #region INTELLIENCES TO CHILD
    
    /// <summary>
    /// Shows the loading window, asks DataController to load the playing child's notebook results,
    /// then branches on connectivity. childPlaying must be set.
    /// </summary>
    public void LoadChildIntelligenceInView()
    {
        Debug.Log($"<progress><bar> - LoadChildIntelligenceInView()");
        
        UIViewsController.instance.DetectLanguage();
        UIViewsController.instance.textProcess.text = DataController.instance.GetTextUI("vc_tmp_2");
        UIViewsController.instance.DisplayWindowsLoading();
        DataController.instance.LoadCXProgressResultData(ChildrensController.instance.childPlaying.id);
        
        bool online = WelveLorInfo.CheckInternetFast(false, false);
        // Offline: fill from the local cache and stop loading here. Online: start the request
        // chain.
        if (!online)
        {
            if (DataController.instance.IsCalbenixMode())
            {
                LoadCalbenixProgressInView();
            }

            if (DataController.instance.HaveAJCS())
            {
                LoadSuperACsProgressInView();
            }

            UIViewsController.instance.HideWindowsLoading();
            ResetProgressBarsEffect();
        }
        else
        {
            RefreshIntelligencesPlataformChild();
        }
    }
    /// <summary>
    /// Requests the child's current intelligences. On success RefreshFiles saves them and continues
    /// by display mode; on error the loading window closes. The child is read once into a local, so
    /// the callback works on the child that was current when the request started.
    /// </summary>
    private void RefreshIntelligencesPlataformChild()
    {
        Children childInProcess = ChildrensController.instance.childPlaying;
        Debug.Log($"<role><intelligence> = RefreshIntelligencesPlataformChild: " + childInProcess.name + " " + childInProcess.id);
        
        REST_Intelligences rest = DataController.instance.restIntelligences;
        rest.UseLoader(false);

        
        UnityWebRequest www = rest.GET_CurrentIntelligence_UWR(childInProcess.id);
        StartCoroutine(rest.WaitForRequest_GetCurrentIntelligence_UWR(www, (code) =>
        {
            switch (code)
            {
                case 0: //ERROR
                    UIViewsController.instance.HideWindowsLoading();
                    ResetProgressBarsEffect();
                break;
                case 1: //SUCCESS
                    RefreshFiles(rest.childIntelligencesObtained, childInProcess);
                break;
            }
        }));
    }

    /// <summary>
    /// Saves each received intelligence to the child's folder. An existing file keeps its local
    /// data and only takes the new proIntePlataform; a missing file is written from the server
    /// object. It then copies the value into the child's GeneralProgress entry with the same key.
    /// </summary>
    public void RefreshFiles(List<IntelligenceData> listInte, Children child)
    {
        Debug.Log($"<data><files><intelligence> = RefreshFiles {child.name} listInte: {listInte.Count}");
        
        string folderChild = DataController.instance.GetPathFolderChild(child.id);
        if (!Directory.Exists(folderChild))
        {
            Directory.CreateDirectory(folderChild);
        }

        
        
        for (int i = 0; i < listInte.Count; i++)
        {
            string fileName = DataController.instance.GetNameFileIntelligence(listInte[i].name, child.id);

            //Save Cube Files
            string pathFileIntelligence = Path.Combine(folderChild, fileName);
            
            if(File.Exists(pathFileIntelligence))
            {
                //GET RECURSOS LOCAL DEVICE
                IntelligenceData ide = DataController.instance.GetIntelligenceDataFromFile(pathFileIntelligence);
                
                //change progress
                ide.proIntePlataform = listInte[i].proIntePlataform;
                
                DataController.instance.SaveToDisk(pathFileIntelligence, JsonUtility.ToJson(ide, DataController.PRETTY_FORMAT_JSON));
            }
            else
            {
                DataController.instance.SaveToDisk(pathFileIntelligence,
                    JsonUtility.ToJson(listInte[i], DataController.PRETTY_FORMAT_JSON));
            }

            
            
            int lengthChildProgress = child.progress.Count;

            // A child with no progress entries gets the initial set before matching. After that
            // the count is no longer zero, so seeding happens at most once per call.
            if (lengthChildProgress == 0)
            {
                Debug.Log($"<data><files> = GIP - No have progress, AddInitialGeneralProgress()");
                child.AddInitialGeneralProgress();
                lengthChildProgress = child.progress.Count;
            }

            for (int ip = 0; ip < lengthChildProgress; ip++)
            {
                GeneralProgress gp = child.progress[ip];
                if (gp.key.Equals(listInte[i].name))
                {
                    
                    Debug.Log($"<data><files> - Refresh: {listInte[i].name} to {listInte[i].proIntePlataform}");
                    gp.proP = listInte[i].proIntePlataform;
                    break;
                }
            }

        }


        // Cubes need no further data. Books go on to fetch the notebook list. Calbenix closes the
        // loading window, starts the score request and resets the bars at once; RefreshArte's
        // callback loads and resets them again.
        if (DataController.ARDisplay.Equals(ARDISPLAY.CUBES))
        {
            UIViewsController.instance.HideWindowsLoading();
            
            ResetProgressBarsEffect();
        }
        else if (DataController.ARDisplay.Equals(ARDISPLAY.BOOKS))
        {
            RefreshCXBooks();
        }
        else if (DataController.ARDisplay.Equals(ARDISPLAY.CALBENIX))
        {
            UIViewsController.instance.HideWindowsLoading();
            RefreshArte();
            ResetProgressBarsEffect();
        }
        
    }
    
   

    public void RefreshArte()
    {
        // Requests the child's Calbenix scores and then fills the bars.
        Debug.Log($"<intelligence><calbenix> = RefreshArte()");
        REST_Calbenix rest = DataController.instance.restCalbenix;
        rest.UseLoader(false);


        UnityWebRequest www = rest.GET_Scores_UWR(ChildrensController.instance.childPlaying.id);
        StartCoroutine(rest.WaitForRequest_GetScores_UWR(www, (code) =>
        {
            switch (code)
            {
                // Both outcomes show the Calbenix bars; on error the stored device values are used
                // when offline and the last server list when online.
                case 0: //ERROR
                    UIViewsController.instance.HideWindowsLoading();
                    LoadCalbenixProgressInView();
                    ResetProgressBarsEffect();
                break;
                case 1: //SUCCESS
                    UIViewsController.instance.HideWindowsLoading();
                    LoadCalbenixProgressInView();
                    ResetProgressBarsEffect();
                break;
            }
        }));
    }
    
    /// <summary>
    /// Requests the notebook list, and on success the child's notebook progress in
    /// RefreshCXProgress. On error the loading window closes and the bars reset.
    /// </summary>
    public void RefreshCXBooks()
    {
        Debug.Log($"<intelligence><cx> = RefreshCXBooks()");
        REST_Bravefen rest = DataController.instance.restBravefen;
        rest.UseLoader(false);

        UnityWebRequest www = rest.GET_BooksCX_UWR();
        StartCoroutine(rest.WaitForRequest_BooksCX_UWR(www, (code) =>
        {
            switch (code)
            {
                case 0: //ERROR
                    UIViewsController.instance.HideWindowsLoading();
                    ResetProgressBarsEffect();
                break;
                case 1: //SUCCESS
                    RefreshCXProgress();
                break;
            }
        }));
    }

    /// <summary>
    /// After notebook progress loads, users with a JCS also fetch super achievement scores.
    /// Everyone else finishes here.
    /// </summary>
    public void RefreshCXProgress()
    {
        Debug.Log($"<intelligence><cx> = RefreshCXProgress()");
        REST_Bravefen rest = DataController.instance.restBravefen;
        rest.UseLoader(false);


        UnityWebRequest www = rest.GET_BooksCXProgress_UWR(ChildrensController.instance.childPlaying.id);
        StartCoroutine(rest.WaitForRequest_BooksCXProgress_UWR(www, (code) =>
        {
            switch (code)
            {
                case 0: //ERROR
                    UIViewsController.instance.HideWindowsLoading();
                    ResetProgressBarsEffect();
                break;
                case 1: //SUCCESS
                    if (DataController.instance.HaveAJCS())
                    {
                        RefreshSuperACsProgress(); 
                    }
                    else
                    {
                        UIViewsController.instance.HideWindowsLoading();
                        ResetProgressBarsEffect();
                    }
                break;
            }
        }));
    }

    /// <summary>
    /// Both outcomes fill the JCS and FSC bars. LoadSuperACsProgressInView checks connectivity
    /// itself, so with a connection it reads the server score list even after an error.
    /// </summary>
    public void RefreshSuperACsProgress()
    {
        Debug.Log($"<intelligence><cx> = RefreshSuperACsProgress()");
        REST_Intelligences rest = DataController.instance.restIntelligences;
        rest.UseLoader(false);


        UnityWebRequest www = rest.GET_SuperScores_UWR(ChildrensController.instance.childPlaying.id);
        StartCoroutine(rest.WaitForRequest_GetSuperScores_UWR(www, (code) =>
        {
            switch (code)
            {
                case 0: //ERROR
                    UIViewsController.instance.HideWindowsLoading();
                    LoadSuperACsProgressInView();
                    ResetProgressBarsEffect();
                    break;
                case 1: //SUCCESS
                    UIViewsController.instance.HideWindowsLoading();
                    LoadSuperACsProgressInView();
                    ResetProgressBarsEffect();
                    break;
            }
        }));
    }

    /// <summary>
    /// Loads the playing child's achievement card container for the offline average in
    /// GetValueBarJCS.
    /// </summary>
    private void SetAchievementeCardsForJCSProgress()
    {
        childACsContainer = DataController.instance.GetArchievementsCardsContainerChild(ChildrensController.instance.childPlaying.id);
    }

    /// <summary>
    /// The first character of the slug picks the list: 'U' searches the unique cards and 'C'
    /// searches the composed cards. Any other prefix, a missing card or a missing container gives
    /// 0. An empty slug throws when its first character is read.
    /// </summary>
    private float GetProgressAC(string slugAC)
    {
        if (childACsContainer != null)
        {
            if (slugAC[0] == 'U')
            {
                foreach (ACUnique acUnique in childACsContainer.cards.unique)
                {
                    if (acUnique.id == slugAC)
                    {
                        return acUnique.GetACPercentage();
                    }
                }
            }
            else if (slugAC[0] == 'C')
            {
                foreach (ACComposed acComposed in childACsContainer.cards.composed)
                {
                    if (acComposed.id == slugAC)
                    {
                        return acComposed.GetACPercentage();
                    }
                }
            }
        }
        
        return 0f;
    }
    
    /// <summary>
    /// Averages card progress over every challenge of the super achievement. From each challenge's
    /// dictionary it skips the first key and takes every later key as a card slug. Example: keys
    /// [X, U1, U2] and [Y, C1] with U1 = 50, U2 = 100 and C1 = 0 give 150 / 3 = 50.
    /// </summary>
    private float GetValueBarJCS(string slug)
    {
        SACIndex sac = AchievementCardInfo.GetIndexSAC(slug);
        //5.2.1.Summatory of the progress value in the achievement cards that make up the challenge.
        int d = 0;
        float totalSummation = 0; 
        Debug.Log($"<cx><ac><sac> = GetValuesJCS() // {slug}  // {d}");
        
        foreach (string challenge in sac.challenges)
        {
            //5.2.2.Find dictionary of achievement cards, by challenge name.
            Dictionary<string, int> dic = AchievementCardInfo.GetDiccionaryDataByChallenge(challenge);

            // A challenge with no dictionary adds nothing to the sum or the count.
            if (dic != null)
            {
                //5.2.3."Create a list with values (<key, value>) of the dictionaries in the order that comes from the table of ChallengesData".
                List<string> dicInverse = new List<string>(dic.Keys);
        
                //5.2.4.Traverse the created list, starting the traversal in position 1.
                for (int i = 1; i < dicInverse.Count; i++)
                {
                    var slugAC = dicInverse[i];

                    float progressAC = GetProgressAC(slugAC);

                    totalSummation += progressAC;

                    d += 1;
                } 
            }
            else
            {
                Debug.LogError($"<cx><ac><sac> - DIC NULL {slug} {challenge}");
            }
        }
        //5.3."Calculates the average of the progress value between each achievement card in the traversal."
        float progressEnd = 0f;

        // With no cards counted the result is 0, which also avoids dividing by zero.
        if (d != 0)
        {
            progressEnd = (totalSummation / d);
        }
        else
        {
            progressEnd = 0;
        }
     
        //5.4."Update the progress value of the super achievement".
        
        if (totalSummation > 0)
        {
            Debug.Log($"<cx><ac><sac> = Final SUM {totalSummation} / {d} = {progressEnd}");
        }
        
        
        return progressEnd;
    }
    
    #endregion

    public void OpenWeb()
    {
        // Opens the fixed platform address in the system browser.
        Application.OpenURL("https://app.example/");
    }
}
