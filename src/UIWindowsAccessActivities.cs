using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Layout and built content live in instance fields, but the selected-tab flags and
/// haveFileResources are static, so every instance of this component shares them.
/// </summary>
public class UIWindowsAccessActivities : MonoBehaviour
{
    /// <summary>
    /// Inspector references for the more-info panel. ShowWindowsMoreInfo toggles its canvas group
    /// and ResizeUI sizes its rect. The product methods leave at most one of imgCube,
    /// bookHorizontal and bookVertical active, and ShowCoverJA hides all three.
    /// </summary>
    [Header("UI - Windows")]
    public CanvasGroup canvasGroupMoreInfo;
    public RectTransform rectWindowsMoreInfo;
    public Text textTitleMoreInfo;
    public GameObject imgCube, bookHorizontal, bookVertical;
    /// <summary>
    /// Only its imgProductsCalbenix sprite list is read here, by SetImageProductCalbenix.
    /// </summary>
    public UIGridShelf uIGridShelf;

    [Header("UI")]
    public  UIController    uiMain;
    /// <summary>
    /// Canvas group of the whole window; ShowWindowsAccessActivities turns it on and
    /// HideWindowsAccessActivities turns it off.
    /// </summary>
    public  CanvasGroup     canvasGroup;
    public  RectTransform   circleHeader;
    /// <summary>
    /// Outer window rect, sized by ResizeUI to wW by hW.
    /// </summary>
    public  RectTransform   windows;
    /// <summary>
    /// Only its current rect height is read, in ResizeUI, as the base height for the four content
    /// areas.
    /// </summary>
    public  RectTransform   windowsContainer;
    public  RectTransform   header;
    /// <summary>
    /// The four content areas act as tabs: ResetViews deactivates all of them and each Show* method
    /// reactivates exactly one.
    /// </summary>
    public  RectTransform   contentActivities;
    public  RectTransform   contentBooks;
    public  RectTransform   contentExperiences;
    public  RectTransform   contentResources;

    /// <summary>
    /// Trial texts shown above the content only when the window is not opened normally; ResizeUI
    /// fills, sizes and positions them according to numTypeWindows.
    /// </summary>
    public Text textTitleTrial, textDescTrial;
    public RectTransform rectTextTrialTitle, rectTextTrialDesc;

    /// <summary>
    /// Rows and cards come in phone and tablet pairs, chosen by isTablet, which ResizeUI sets.
    /// cardExperience is used only for real experience cards; the padding slots of every grid,
    /// experiences included, use the activity card prefabs.
    /// </summary>
    [Header("UI - Prefabs")]
    public  GameObject      rowPhone;
    public  GameObject      rowTablet;
    public  GameObject      cardActivityPhone;
    public  GameObject      cardActivityTablet;
    public  GameObject      cardResourcePhone;
    public  GameObject      cardResourceTablet;
    public  GameObject      cardExperience;
    /// <summary>
    /// Shown only for trial type 3, where ResizeUI makes imgProgressInfo load a tutorial image.
    /// </summary>
    public RectTransform rectContImgProgressInfo;
    public UIImageDownload imgProgressInfo;

    [Header("Books Section")]
    public GameObject headerBooks;
    public Text textHeaderBooks;
    /// <summary>
    /// Scroll content filled by BuildBooksCXSection; its height is derived from the last row
    /// offset.
    /// </summary>
    public RectTransform contentScrollBooks;

    [Header("Activities Section")]
    public GameObject headerActivities;
    /// <summary>
    /// textNameBook is recoloured together with the activities header and is made visible only in
    /// the CX licence branch, where it names the current cxMode.
    /// </summary>
    public Text textHeaderActivities, textNameBook;
    public RectTransform contentScrollActivities;

    [Header("Experiences Section")]
    public Material matGreyScale;
    public GameObject headerExperiences;
    /// <summary>
    /// textTitleExperiences is a template cloned as the title line at the top of the experiences
    /// grid.
    /// </summary>
    public Text textHeaderExperiences, textTitleExperiences;
    public RectTransform contentScrollExperiences;
    public UIVisualReminder visualReminder;

    [Header("Resources Section")]
    public GameObject headerResource;
    public Text textHeaderResources;
    /// <summary>
    /// Hidden once the resource file is fetched online, or when offline with haveFileResources
    /// true; shown only in the offline case without the file.
    /// </summary>
    public GameObject textAdviceNeedResources;
    public RectTransform contentScrollResources;

    [Header("Colours")]
    public Color colorSelected;
    public Color colorUnselected;

    /// <summary>
    /// Window width and height, set by ResizeUI as percentages of the screen; every other size
    /// below is derived from wW.
    /// </summary>
    float           wW, hW;
    /// <summary>
    /// Diameter of the circular header, 20% of wW on tablet and 30% on phone.
    /// </summary>
    float           sizeCircle;
    /// <summary>
    /// Row size for the activity, book and experience grids. ResizeUI computes it, and the
    /// inspector hides it.
    /// </summary>
    [HideInInspector]
    public float    hRowActivity, wRowActivity;
    /// <summary>
    /// Size of each resource card, which BuildResourcesSection stacks one per line.
    /// </summary>
    float           hRowResource, wRowResource;
    /// <summary>
    /// Cards per grid row. ResizeUI sets 3 on tablet and 2 on phone. BuildExperiencesSection
    /// overwrites it with 3, and that value lasts until ResizeUI runs again.
    /// </summary>
    int             numCardByRow;
    bool            isTablet;
    /// <summary>
    /// Scratch references shared by all builders. newRow keeps pointing at the last row created,
    /// and that is where the padding cards of the final row are attached.
    /// </summary>
    GameObject      newRow, newCard;
    RectTransform   rectRow;

    /// <summary>
    /// Header band height, 40% of sizeCircle. The trial text sizes and the content offsets in
    /// ResizeUI are multiples of it.
    /// </summary>
    float           hHeader;

    //VIEWS
    public static   bool viewActivityON;
    /// <summary>
    /// These static flags mark which tab is showing. They survive closing and reopening the window
    /// and are cleared only by ResetParametersViewsON, which Start and each Show* method call
    /// before a Show* method sets its own flag.
    /// </summary>
    public static   bool viewBookON;
    public static   bool viewExperiencesON;
    public static   bool viewResourceON;

    //SOUNDS
    public AudioSource audioMoreInfo;

    
    /// <summary>
    /// String form of DataController.ARDisplay when the experiences grid was last allowed to
    /// rebuild. It starts null, so the first opening always counts as a change.
    /// </summary>
    string lastModeUser;

    /// <summary>
    /// True for a normal opening. Trial types 1 to 4 set it false, which makes ResizeUI use a
    /// taller window and show the trial texts.
    /// </summary>
    bool openedNormal;
    /// <summary>
    /// Stores num_type from the last opening so that ResizeUI can choose which trial texts to show.
    /// </summary>
    int numTypeWindows;


    /// <summary>
    /// Target of TouchMoreInfoButton. ShowCube, ShowCoverJA and the SetURLButtonMoreInfo methods
    /// write it, and it stays null until one of them runs.
    /// </summary>
    string urlMoreInfo;
    /// <summary>
    /// Read in the offline branch of RefreshFileResources; nothing in this class assigns it.
    /// </summary>
    public static bool haveFileResources;

    /// <summary>
    /// Experience data kept between openings: cube trackables for the WELVELOR app type, book
    /// trackables for CX, and the cards built from them. The cards are reused by the status
    /// refreshes.
    /// </summary>
    List<TrackableInfoLocationBook> allInfoTrackablesBooks;
    List<TrackableInfoLocationCube> allInfoTrackablesCubes;
    List<UIAccessExperienceElement> allUIAccessExperienceElements;


    /// <summary>
    /// Working lists rebuilt by the activity builders. Where a builder checks listName, an
    /// imgActivity value is placed at most once per grid.
    /// </summary>
    List<ActivityInfo> listOrdered;
    List<string> listName;
    /// <summary>
    /// Set once the experiences grid is built. While it is true, BuildExperiencesSection only
    /// refreshes card status. ShowWindowsAccessActivities resets it when the AR display mode
    /// changes.
    /// </summary>
    bool buildedExpSection;
    #region FUNCTIONS UNITY
    /// <summary>
    /// Clears the static tab flags at scene start, so the first Show* call always runs its body.
    /// </summary>
    public void Start()
    {
        ResetParametersViewsON();
    }

    #endregion

    #region FUNCTIONS PUBLIC
    /// <summary>
    /// Opens the window and fills it. num_type only matters in trial mode: 0 keeps the normal
    /// layout, and 1 to 4 choose trial layouts and a starting tab. The value is also stored in
    /// numTypeWindows for ResizeUI. Because the tab flags are static and are not reset here,
    /// reopening on the tab that was last selected makes its Show* call a no-op; the area stays
    /// active from before.
    /// </summary>
    public void ShowWindowsAccessActivities(int num_type = 0)
    {
        DataController.instance.ANA.LogScreen("windows_activities");
        DataController.instance.ANA.LogScreenFB("book_windows");


        UIViewsController.instance.OnlyHideMsgBarAR();
        openedNormal = true;
        
        numTypeWindows = num_type;


        // One-time step keyed by a PlayerPrefs flag. The first opening disables the focus
        // highlight on the window's buttons and asks the main UI to re-evaluate its focus hints;
        // later openings skip this.
        if (PlayerPrefs.GetInt("FOCUS_B2WA", 0) == 0)
        {
            PlayerPrefs.SetInt("FOCUS_B2WA", 1);
            uiMain.focusButtonsWindowsActivities.Disable();
            uiMain.ReviewFocusActivation();
        }

        // Defaults that the branches below may override. Outside trial the books header is hidden
        // and the activities header reads as activities; in trial the books header is shown and
        // the activities header is labelled as cubes.
        if (!DataController.instance.InTrialdMode())
        {
            headerBooks.SetActive(false);
            textHeaderActivities.text = DataController.instance.GetTextUI("ui_activities");
        }
        else
        {
            headerBooks.SetActive(true);
            textHeaderActivities.text = DataController.instance.GetTextUI("ui_cubes");
        }

        textNameBook.gameObject.SetActive(false);


        // Pauses AR tracking, play reminders and the session timer while the window is open;
        // HideWindowsAccessActivities resumes them.
        if (WelveLorInfo.instance != null)
            WelveLorInfo.instance.ActiveTracker(false);

        PleIQReminderPlayTracking.StopReminderByObservingUI();
        DataController.instance.TIMER.Stop();



        // Must come before the builders, which read the row sizes, numCardByRow and isTablet that
        // ResizeUI sets.
        ResizeUI();

        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);

        // The activities, books and resources grids are emptied on every opening and rebuilt
        // below. The experiences grid is kept, because BuildExperiencesSection builds it only once
        // per buildedExpSection.
        CleanContentScroll(contentScrollActivities);
        CleanContentScroll(contentScrollBooks);
        CleanContentScroll(contentScrollResources);



        WelveLorInfo.SetColorsIntelligences();

        // Any change of ARDisplay since the last opening clears the experiences grid and lets it
        // be built again. This includes the first opening, when lastModeUser is still null.
        if (lastModeUser != DataController.ARDisplay.ToString())
        {
            CleanContentScroll(contentScrollExperiences);
            lastModeUser = DataController.ARDisplay.ToString();
            buildedExpSection = false;
        }


        if (!DataController.instance.InTrialdMode())
        {
            // Parents get tabs by app type. Kids (school) get tabs by the licence they hold,
            // checked in the order WelveLor, Plus, then CX.
            if (DataController.instance.IsAParent())//parent
            {
                // WELVELOR parents see activities, experiences and resources, with the full
                // activity grid built and selected first.
                if (DataController.appType.Equals(APPTYPE.WELVELOR))//@WelveLor app
                {
                    headerActivities.SetActive(true);
                    if (DataController.instance.IsAParent())
                        headerExperiences.SetActive(true);
                    headerResource.SetActive(true);

                    headerBooks.SetActive(false);
                    BuildActivitySection();

                    ShowContentActivities();
                    headerActivities.transform.SetAsFirstSibling();
                }
                else if (DataController.appType.Equals(APPTYPE.CALBENIX))
                {
                    // CALBENIX parents get the product-gated activity grid and resources; the
                    // experiences header is hidden.
                    headerActivities.SetActive(true);

                    Debug.Log("<ui><windows><activities> - ShowWindowsAccessActivities() CALBENIX 1");
                    if (DataController.instance.IsAParent())
                        headerExperiences.SetActive(false);
                    headerResource.SetActive(true);

                    headerBooks.SetActive(false);
                    BuildActivitySectionCalbenix();
                    
                    ShowContentActivities();
                    headerActivities.transform.SetAsFirstSibling();
                }
                else//@CX
                {
                    // Any other app type opens on experiences. Header visibility changes only when
                    // IsCxMode is true; otherwise the headers keep their earlier state.
                    if (DataController.instance.IsCxMode())
                    {
                        headerActivities.SetActive(false);

                        if (DataController.instance.IsAParent())
                            headerExperiences.SetActive(true);
                        headerResource.SetActive(true);

                        headerBooks.SetActive(false);
                    }

                    BuildExperiencesSection();

                    ShowContentExperiences();
                    headerExperiences.transform.SetAsFirstSibling();
                }
            }
            else//kids
            {
                // Kids never see the experiences header.
                headerExperiences.SetActive(false);
                if (DataController.instance.HavePleIQLicense())//@WelveLor
                {
                    Debug.Log("<school><license> - welvelor_school");

                    headerActivities.SetActive(true);
                    headerBooks.SetActive(false);
                    headerResource.SetActive(true);

                    BuildActivitySection();
                  
                    ShowContentActivities();
                    headerActivities.transform.SetAsFirstSibling();
                }
                else if (DataController.instance.HaveSchoolPlusLicense())//@CX_PLUS
                {
                    // Plus licence. Under language ZE the books header is hidden and activities
                    // are selected. Otherwise the books grid is built and the starting tab follows
                    // the AR mode: standard AR selects activities and smart book selects books. If
                    // neither applies, no tab is selected here. The activities grid is built
                    // afterwards in every case.
                    textHeaderActivities.text = DataController.instance.GetTextUI("ui_cubes");

                    if (DataController.lang == DataController.LANGUAGE.ZE)
                    {
                        Debug.Log("<school><license> - welvelor_cx_plus");

                        headerBooks.SetActive(false);

                        headerActivities.transform.SetAsFirstSibling();
                        ShowContentActivities();
                    }
                    else
                    {
                        headerBooks.SetActive(true);

                        BuildBooksCXSection();

                        if (DataController.instance.InStandardARMode())
                        {
                            ShowContentActivities();
                        }
                        else if (DataController.instance.IsSmartBookMode())
                        {
                            headerBooks.transform.SetAsFirstSibling();
                            ShowContentBooks();
                        }
                    }

                    headerActivities.SetActive(true);
                    headerResource.SetActive(true);

                    
                    BuildActivitySection();
                }
                else if (DataController.instance.HaveCXLicense())//@CX
                {
                    // CX licence. textNameBook shows the localized name found under "ui_cx_" plus
                    // the lower-cased cxMode, and only the activities of that book are built.
                    Debug.Log("<school><license> - welvelor_cx");

                    headerActivities.SetActive(true);
                    headerBooks.SetActive(false);
                    headerResource.SetActive(true);
                    textNameBook.gameObject.SetActive(true);
                    textNameBook.text = DataController.instance.GetTextUI("ui_cx_"+ DataController.cxMode.ToString().ToLower());
                    BuildActivitiesCurrentBookCX();

                    ShowContentActivities();
                    headerActivities.transform.SetAsFirstSibling();
                }
            }
        }
        else
        {
            // Trial mode shows books, activities and resources, hides experiences, moves books to
            // the front, and lets num_type choose what is built and selected.
            headerBooks.SetActive(true);
            headerActivities.SetActive(true);
            headerResource.SetActive(true);
            headerExperiences.SetActive(false);
            headerBooks.transform.SetAsFirstSibling();

            switch (num_type)
            {

                // Type 0 keeps the normal layout. The books grid is built and selected only when
                // LANGUAGE_APP is "ES"; for any other language the books header is hidden and
                // activities are selected.
                case 0:
                    BuildActivitySection();
                    if (WelveLorInfo.instance.LANGUAGE_APP != "ES")
                    {
                        
                        headerBooks.SetActive(false);
                        ShowContentActivities();
                    }
                    else if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
                    {
                        BuildBooksCXSection();
                        ShowContentBooks();
                    }
                    break;
                // Types 1, 2 and 4 clear openedNormal and call ResizeUI a second time, because the
                // first call above ran with openedNormal true. They build the same grids and
                // differ in the starting tab (books for 1, activities for 2 and 4) and in the
                // trial text ResizeUI picks for type 4.
                case 1://caligraphics
                    openedNormal = false;
                    ResizeUI();
                    BuildBooksCXSection();
                    BuildActivitySection();
                    ShowContentBooks();
                    break;
                case 2:
                    openedNormal = false;
                    ResizeUI();
                    BuildBooksCXSection();
                    BuildActivitySection();
                    ShowContentActivities();
                    break;
                // Type 3 only resizes. ResizeUI hides the header and shows the progress info and
                // trial texts, and no grid is built or selected.
                case 3://resources
                    openedNormal = false;
                    ResizeUI();
                    break;
                case 4://scan new book, not have cube
                    openedNormal = false;
                    ResizeUI();
                    BuildBooksCXSection();
                    BuildActivitySection();
                    ShowContentActivities();
                    break;
            }
        }

        // Runs after every branch, so the advice about missing resources matches the current file
        // state.
        RefreshFileResources();
    }

    /// <summary>
    /// Shows the cube image and replaces its sprite with the product picture matching the mode's
    /// name in lower case.
    /// </summary>
    public void ShowCalbenix(ARTELMODE m)
    {
        imgCube.SetActive(true);
        bookHorizontal.SetActive(false);
        bookVertical.SetActive(false);

        SetImageProductCalbenix(m.ToString().ToLower());

    }

    /// <summary>
    /// Linear search through imgProductsCalbenix, using a substring test on sprite names. The first
    /// sprite in list order whose name contains "calbenix_product_" plus sp in lower case wins, so
    /// a short key can also match a longer name. If nothing matches, the current sprite stays. sp
    /// is lower-cased here, so callers may pass any case.
    /// </summary>
    public void SetImageProductCalbenix(string sp)
    {
        string namePreproduct = "";

        foreach(var sprite in uIGridShelf.imgProductsCalbenix)
        {
            namePreproduct = "calbenix_product_" + sp.ToLower();
            if (sprite.name.Contains(namePreproduct))
            {
                imgCube.GetComponent<Image>().sprite = sprite;
                return;
            }
        }
    }

    /// <summary>
    /// Shows the cube image and points the more-info button at the cubes page, with the lower-cased
    /// language as a path segment.
    /// </summary>
    public void ShowCube()
    {
        imgCube.SetActive(true);
        bookHorizontal.SetActive(false);
        bookVertical.SetActive(false);

        urlMoreInfo = "https://www.toyshop.example/" + DataController.lang.ToString().ToLower() + "/cubes/";
    }

    /// <summary>
    /// Hides all three product visuals and points the more-info button at the site root.
    /// </summary>
    public void ShowCoverJA()
    {
        imgCube.SetActive(false);
        bookHorizontal.SetActive(false);
        bookVertical.SetActive(false);

        urlMoreInfo = "https://www.toyshop.example/";
    }

    /// <summary>
    /// Shows the horizontal cover and loads its image by file name. Some names get "_1" appended
    /// before lowering, and the Contains tests are case sensitive, so only the lower-case forms
    /// match. For example, "abc" becomes "cx_cover_abc.jpg". The download is skipped when the cover
    /// has no imgDownload.
    /// </summary>
    public void ShowBookHorizontal(string nameBook)
    {
        UIGridCoverCX uICovCX = bookHorizontal.GetComponent<UIGridCoverCX>();

        if (nameBook.Contains("c11s")
            || nameBook.Contains("c12s")
            || nameBook.Contains("c20s")
            || nameBook.Contains("c12h")
            || nameBook.Contains("quadavik"))
            nameBook += "_1";


        string nameCover = "cx_cover_" + nameBook.ToLower()
            + ".jpg";

        imgCube.SetActive(false);
        bookHorizontal.SetActive(true);
        bookVertical.SetActive(false);

        if (uICovCX.imgDownload != null)
            uICovCX.imgDownload.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + nameCover, nameCover);
    }

    /// <summary>
    /// Same steps as ShowBookHorizontal, but the vertical cover object is the one activated and
    /// loaded.
    /// </summary>
    public void ShowBookVertical(string nameBook)
    {
        UIGridCoverCX uICovCX = bookVertical.GetComponent<UIGridCoverCX>();

        if (nameBook.Contains("c11s")
            || nameBook.Contains("c12s")
            || nameBook.Contains("c20s")
            || nameBook.Contains("c12h")
            || nameBook.Contains("quadavik"))
            nameBook += "_1";

        string nameCover = "cx_cover_" + nameBook.ToLower()
            + ".jpg";

        imgCube.SetActive(false);
        bookHorizontal.SetActive(false);
        bookVertical.SetActive(true);

        if (uICovCX.imgDownload != null)
            uICovCX.imgDownload.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + nameCover, nameCover);
    }


    /// <summary>
    /// Maps a book code to a more-info page under the lower-cased language segment. The switch is
    /// case sensitive, and any unlisted code, or a listed code in another case, falls back to the
    /// language root.
    /// </summary>
    public void SetURLButtonMoreInfo(string nameBook)
    {
        string ss = DataController.lang.ToString().ToLower();

        switch (nameBook)
        {
            case "BN3":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/" + "#balancin";
                break;
            case "TLN1":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/" + "#letters-1";
                break;
            case "TLN2":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/" + "#letters-2";
                break;
            case "LNN1":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/" + "#logic-1";
                break;
            case "LNN2":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/" + "#logic-2";
                break;
            case "JCS1":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/";
                break;
            case "JCS2":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/";
                break;
            case "JCS3":
                urlMoreInfo = "https://www.toyshop.example/" + ss + "/smartbooks/";
                break;
            default:
                urlMoreInfo = "https://www.toyshop.example/" + ss;
                break;
        }

        Debug.Log("<url> SetURLButtonMoreInfo() " + nameBook + " " + urlMoreInfo);
    }

    /// <summary>
    /// mode appears only in the log; the URL is always the site root.
    /// </summary>
    public void SetURLButtonMoreInfoCalbenix(ARTELMODE mode)
    {
        urlMoreInfo = "https://www.toyshop.example/";

        Debug.Log("<url> SetURLButtonMoreInfoCalbenix() " + mode.ToString() + " " + urlMoreInfo);
    }

    /// <summary>
    /// Opens whatever urlMoreInfo holds at the moment of the touch, so one of the URL setters must
    /// have run first.
    /// </summary>
    public void TouchMoreInfoButton()
    {
        Application.OpenURL(urlMoreInfo);
    }

    /// <summary>
    /// Shows or hides the more-info panel through the shared canvas group helpers.
    /// </summary>
    public void ShowWindowsMoreInfo(bool b)
    {
        Debug.Log("<activities> ShowWindowsMoreInfo() " + b);

        if (b)
            UIViewsController.instance.TurnOnCanvasGroup(canvasGroupMoreInfo);
        else
            UIViewsController.instance.TurnOffCanvasGroup(canvasGroupMoreInfo);
    }
    #endregion
    #region FUNCTIONS CONTENT SCROLL HEADERS
    /// <summary>
    /// Static so it can clear the shared tab flags from Start and from every Show* method.
    /// </summary>
    public static void ResetParametersViewsON()
    {
        viewActivityON  = false;
        viewBookON      = false;
        viewExperiencesON   = false;
        viewResourceON  = false;
    }
    void ResetTextColorHeaders()
    {
        textHeaderBooks.color = colorUnselected;
        textHeaderActivities.color = colorUnselected;
        textNameBook.color = colorUnselected;
        textHeaderExperiences.color = colorUnselected;
        textHeaderResources.color = colorUnselected;
    }

    /// <summary>
    /// Deactivates all four content areas, so each Show* method can then activate exactly one.
    /// </summary>
    void ResetViews()
    {
        contentBooks.gameObject.SetActive(false);
        contentActivities.gameObject.SetActive(false);
        contentExperiences.gameObject.SetActive(false);
        contentResources.gameObject.SetActive(false);
    }

    /// <summary>
    /// Selects the activities tab unless it is already selected, in which case nothing changes.
    /// textNameBook is recoloured with the header, because in the CX branch the two read together.
    /// </summary>
    public void ShowContentActivities()
    {
        if (!viewActivityON)
        {
            ResetParametersViewsON();
            viewActivityON = true;

            ResetTextColorHeaders();
            textHeaderActivities.color = colorSelected;
            textNameBook.color = colorSelected;


            ResetViews();
            contentActivities.gameObject.SetActive(true);
        }
        
    }

    

    /// <summary>
    /// Selects the experiences tab. The first selection after a reset builds the grid; later
    /// selections only refresh visited status and image retries through BuildExperiencesSection.
    /// </summary>
    public void ShowContentExperiences()
    {
        if (!viewExperiencesON)
        {
            ResetParametersViewsON();
            viewExperiencesON = true;

            ResetTextColorHeaders();
            textHeaderExperiences.color = colorSelected;

            ResetViews();
            contentExperiences.gameObject.SetActive(true);
            BuildExperiencesSection();
        }

    }

    /// <summary>
    /// Unlike the other tabs, resources are cleared and rebuilt every time this tab is selected
    /// from another tab.
    /// </summary>
    public void ShowContentResources()
    {
        if(!viewResourceON)
        {
            ResetParametersViewsON();
            viewResourceON = true;

            ResetTextColorHeaders();
            textHeaderResources.color = colorSelected;

            ResetViews();
            contentResources.gameObject.SetActive(true);
            CleanContentScroll(contentScrollResources);

            BuildResourcesSection();
            
        }
        
    }

    /// <summary>
    /// Selects the books tab; the grid itself comes from BuildBooksCXSection.
    /// </summary>
    public void ShowContentBooks()
    {
        if(!viewBookON)
        {
            ResetParametersViewsON();
            viewBookON = true;

            ResetTextColorHeaders();
            textHeaderBooks.color = colorSelected;

            ResetViews();
            contentBooks.gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Hands the container to Experience.DestroyChilds only when it has children; the builders use
    /// the same call on padding cards.
    /// </summary>
    void CleanContentScroll(RectTransform rect)
    {
        if (rect.transform.childCount > 0)
        {
            new Experience().DestroyChilds(rect.gameObject);
        }
    }
    #endregion

    #region FUNCTIONS DOWNLOAD JSONS

    /// <summary>
    /// With a connection it requests the resource JSON without the loader. In the callback, code 0
    /// hides the advice text, code 1 only logs, and any other code is ignored. Without a connection
    /// it loads the stored file and shows the advice only when haveFileResources is false.
    /// </summary>
    public void RefreshFileResources()
    {
        if (WelveLorInfo.CheckInternetFast(false,true))//has internet
        {
            DataController.instance.restUser.UseLoader(false);
            UnityEngine.Networking.UnityWebRequest requestGetJsonResources = DataController.instance.restUser.GetJsonFileResource();

            StartCoroutine(DataController.instance.restUser.WaitForRequest_GetJsonFileResource(requestGetJsonResources, (code) =>
            {
                switch (code)
                {
                    case 0:
                        Debug.Log("<file> - GOOD");
                        textAdviceNeedResources.SetActive(false);

                        break;
                    case 1:
                        Debug.LogError("<file> - ERROR - General");
                        break;
                    
                }
            }));
        }
        else
        {
            Debug.Log("<file> - Not Internet, load last");
            DataController.instance.LoadJsonFileResources();
            if (haveFileResources)
            {
                textAdviceNeedResources.SetActive(false);

            }
            else
            {
                textAdviceNeedResources.SetActive(true);

            }
        }
    }

    #endregion

    #region FUNCTIONS HIDE WINDOWS


    /// <summary>
    /// Reverses the pausing done on opening: it reactivates tracking, re-enables play reminders,
    /// resumes the timer, and hides the window. The tab flags and built grids stay as they are.
    /// </summary>
    public void HideWindowsAccessActivities()
    {

        if(WelveLorInfo.instance!=null)
            WelveLorInfo.instance.ActiveTracker(true);

        // In trial mode, while resources cannot be scanned, each close adds 2 to the reminder
        // interval and restarts its counter, so the lapse grows with every close.
        if(DataController.instance.InTrialdMode() && !PleIQTrackableEventHandler.canScanResource)
        {
            PleIQRemindersTracking.TIME_LAPSE += 2f;
            PleIQRemindersTracking.ResetCounterReminderPlay();
        }

        PleIQReminderPlayTracking.beginPlayReminder = true;
        DataController.instance.TIMER.Play();



        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);

    }
    #endregion

    #region FUNCTIONS BUILD ACCESS PAGE
    /// <summary>
    /// Builds the books grid from the CX hubs, after AddCaligrafia has processed the same list.
    /// </summary>
    public void BuildBooksCXSection()
    {
        Debug.Log("<activities> BuildBooksCXSection()");
        List<ActivitiesCXInfo> caligraphix = WelveLorInfo.instance.accessInfo.hubsCX;
        DataController.instance.AddCaligrafia(caligraphix);

        float ySit = 0f;
        int numCards = 0;
        int numCardsRow = numCardByRow;


        listOrdered = new List<ActivityInfo>();
        listName = new List<string>();

        // Orders entries by the order of WelveLorInfo.keysIntelligences, matching slugIntelligence
        // without regard to case. Entries whose intelligence is not in that list are dropped, and
        // an entry repeats if it appears in several categories.
        foreach(var intelligence in WelveLorInfo.keysIntelligences)
        {
            foreach (var cat in caligraphix)
            {
                foreach (var book in cat.activities)
                {
                    if (string.Equals(intelligence, book.slugIntelligence, StringComparison.OrdinalIgnoreCase))
                    {
                        listOrdered.Add(book);
                    }
                }
            }
        }

        var listWithLock = new List<ActivityInfo>();
        var listOnlyUnlocked = new List<ActivityInfo>();


        // In trial mode, entries marked inTrial move to the front and keep their relative order,
        // with the rest following. Outside trial the intelligence order is kept.
        if (DataController.instance.InTrialdMode())
        {
            foreach (var activity in listOrdered)
            {
                if (activity.inTrial)
                {
                    listWithLock.Add(activity);
                }
                else
                {
                    listOnlyUnlocked.Add(activity);
                }
            }

            listWithLock.AddRange(listOnlyUnlocked);
        }
        else
        {
            listWithLock.AddRange(listOrdered);
        }

        // Activity slugs left out in trial mode unless LANGUAGE_APP is "ES". Outside trial,
        // visibility depends only on EnableForCurrentLanguage.
        List<string> excludeOfTestList = new List<string>();
        excludeOfTestList.Add("LIN_VIS_2_Space");
        excludeOfTestList.Add("LIN_MAT_Count_Syllables_2");
        excludeOfTestList.Add("LIN_KIN_Vocal_Initial_1");
        excludeOfTestList.Add("LIN_VIS_Capture_Final_Syllable_1");
        excludeOfTestList.Add("LIN_VIS_Vowel_Sequence_Cards_2");
        excludeOfTestList.Add("LIN_VIS_Syllable_Medial_Relation_1");
        excludeOfTestList.Add("LIN_VIS_Manipulation_Sylabic_2");

        

        foreach (ActivityInfo activityInfo in listWithLock)
        {
            bool isValidToBuild = false;

            if (DataController.instance.InTrialdMode())
            {
                if (excludeOfTestList.Contains(activityInfo.slugActivity) && WelveLorInfo.instance.LANGUAGE_APP != "ES")
                {
                    isValidToBuild = false;
                }
                else
                {
                    isValidToBuild = true;
                }
            }
            else
            {
                isValidToBuild = activityInfo.EnableForCurrentLanguage();
            }

            if (isValidToBuild)
            {
                // Skips an entry whose imgActivity was already placed, so duplicates from several
                // categories show once.
                if (!listName.Contains(activityInfo.imgActivity))
                {
                    listName.Add(activityInfo.imgActivity);
                    // Grid step shared by every builder. When a row is full the counters restart,
                    // and a new row is created at ySit, after which ySit moves down one row
                    // height. With 3 per row and 7 cards, rows sit at 0, -h and -2h, ySit ends at
                    // -3h, and numCardsRow ends at 2.
                    if (numCards == numCardByRow)
                    {
                        numCards = 0;
                        numCardsRow = numCardByRow;
                    }

                    if (numCards == 0)
                    {
                        if (isTablet)
                        {
                            newRow = Instantiate(rowTablet);
                        }
                        else
                        {
                            newRow = Instantiate(rowPhone);
                        }

                        newRow.transform.SetParent(contentScrollBooks.transform, false);
                        rectRow = newRow.GetComponent<RectTransform>();
                        rectRow.sizeDelta = new Vector2(wRowActivity, hRowActivity);
                        rectRow.anchoredPosition = new Vector2(0, ySit);

                        ySit -= hRowActivity;
                    }
                    if (isTablet)
                    {
                        newCard = Instantiate(cardActivityTablet);
                    }
                    else
                    {
                        newCard = Instantiate(cardActivityPhone);
                    }
                    newCard.transform.SetParent(newRow.transform, false);

                    // numCardsRow counts the empty slots left in the current row; after the loop
                    // it is the number of padding cards needed.
                    numCardsRow--;

                    UIAccessActivityElement uIAccessActivityElement = newCard.GetComponent<UIAccessActivityElement>();

                    if (uIAccessActivityElement != null)
                    {
                        uIAccessActivityElement.windowsAccessActivities = this;
                        uIAccessActivityElement.SetInfo(activityInfo);

                        // In trial, only inTrial entries are unlocked; outside trial every card is
                        // unlocked.
                        if (DataController.instance.InTrialdMode())
                        {
                            if (activityInfo.inTrial)
                                uIAccessActivityElement.SetLocked(false);
                            else
                                uIAccessActivityElement.SetLocked(true);
                        }
                        else
                        {
                            uIAccessActivityElement.SetLocked(false);
                        }
                    }

                    numCards++;
                }

            }
        }

        // Pads the final row up to numCardByRow with emptied activity cards. A full last row
        // leaves numCardsRow at 0, so none are added.
        if(newRow!=null && numCardsRow > 0)
        {
            for (int k = 0; k < numCardsRow; k++)
            {
                if (isTablet)
                {
                    newCard = Instantiate(cardActivityTablet);
                }
                else
                {
                    newCard = Instantiate(cardActivityPhone);
                }

                new Experience().DestroyChilds(newCard);
                newCard.transform.SetParent(newRow.transform, false);
            }
        }
        
        


        // Content height is one extra row beyond the last one. For example, with h 210 and three
        // rows, ySit is -630 and the height is (−630 − 210) × −1 = 840.
        contentScrollBooks.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
    }

    /// <summary>
    /// Builds the activity grid for the CALBENIX app from both Calbenix hub lists, with cards
    /// ordered owned-first.
    /// </summary>
    public void BuildActivitySectionCalbenix()
    {
        Debug.Log("<ui><windows><activities><calbenix> - BuildActivitySectionCalbenix()");

        List<ActivityCalbenixInfo> activitiesList = new List<ActivityCalbenixInfo>();

        activitiesList.AddRange(WelveLorInfo.instance.accessInfo.hubsCalbenix);
        activitiesList.AddRange(WelveLorInfo.instance.accessInfo.hubsCalbenixPets);

        float ySit = 0f;
        int numCards = 0;
        int numCardsRow = numCardByRow;

        listOrdered = new List<ActivityInfo>();
        listName = new List<string>();

        var activitiesNotLocked = new List<ActivityInfo>();
        var activitiesLocked = new List<ActivityInfo>();
        // Keeps activities enabled for the current language and not flagged hideAccess, each
        // imgActivity once. An activity is accessible when the user owns at least one product
        // whose ID comes back from GetProductsWhereUseChallenge; with no such IDs it counts as
        // locked.
        foreach (var intelligence in activitiesList)
        {
            foreach (var activity in intelligence.activities)
            {
                if (activity.EnableForCurrentLanguage() && !activity.hideAccess)
                {
                    if (!listName.Contains(activity.imgActivity))
                    {
                        listName.Add(activity.imgActivity);

                        var productsIDs = DataController.instance.GetProductsWhereUseChallenge(activity.slugActivity);

                        bool allowAccess = false;

                        foreach(var pId in productsIDs)
                        {
                            if (DataController.instance.HaveProductCalbenix(pId))
                            {
                                allowAccess = true;
                            }
                        }

                        if (allowAccess)
                        {
                            activitiesNotLocked.Add(activity);
                        }
                        else
                        {
                            activitiesLocked.Add(activity);
                        }
                    }
                }
            }
        }

        // Accessible activities come first and locked ones after, each group in hub order.
        listOrdered.AddRange(activitiesNotLocked);
        listOrdered.AddRange(activitiesLocked);

        foreach (ActivityInfo activity in listOrdered)
        {
            if (numCards == numCardByRow)
            {
                numCards = 0;
                numCardsRow = numCardByRow;
            }

            if (numCards == 0)
            {
                if (isTablet)
                {
                    newRow = Instantiate(rowTablet);
                }
                else
                {
                    newRow = Instantiate(rowPhone);
                }

                newRow.transform.SetParent(contentScrollActivities.transform, false);
                rectRow = newRow.GetComponent<RectTransform>();
                rectRow.sizeDelta = new Vector2(wRowActivity, hRowActivity);
                rectRow.anchoredPosition = new Vector2(0, ySit);

                ySit -= hRowActivity;
            }
            if (isTablet)
            {
                newCard = Instantiate(cardActivityTablet);
            }
            else
            {
                newCard = Instantiate(cardActivityPhone);
            }
            newCard.transform.SetParent(newRow.transform, false);

            numCardsRow--;

            UIAccessActivityElement oo = newCard.GetComponent<UIAccessActivityElement>();
            oo.name = activity.slugActivity;
            if (oo != null)
            {
                oo.windowsAccessActivities = this;
                oo.SetInfo(activity);

                // Ownership is checked again per card to set the lock state, using the same rule
                // as the sorting pass.
                var productsIDs = DataController.instance.GetProductsWhereUseChallenge(activity.slugActivity);

                bool allowAccess = false;

                foreach (var pId in productsIDs)
                {

                    if (DataController.instance.HaveProductCalbenix(pId))
                    {
                        allowAccess = true;
                    }

                }

                if (allowAccess)
                {
                    oo.SetLocked(false);
                }
                else
                {
                    oo.SetLocked(true);
                }

            }

            numCards++;
        }
        // Pads the final row with emptied activity cards, as in the other grids.
        if (numCardsRow > 0)
        {
            for (int k = 0; k < numCardsRow; k++)
            {
                if (isTablet)
                {
                    newCard = Instantiate(cardActivityTablet);
                }
                else
                {
                    newCard = Instantiate(cardActivityPhone);
                }

                new Experience().DestroyChilds(newCard);
                newCard.transform.SetParent(newRow.transform, false);
            }
        }

        contentScrollActivities.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
    }

    /// <summary>
    /// Builds the main activity grid from hubsPleIQ. Outside trial it uses hub order; in trial
    /// mode, playable activities come first.
    /// </summary>
    public void BuildActivitySection()
    {
        Debug.Log("<activities> BuildActivitySection()");
        List<IntelligenceInfo> activitiesList = WelveLorInfo.instance.accessInfo.hubsPleIQ;
        float ySit = 0f;
        int numCards = 0;
        int numCardsRow = numCardByRow;

        //traditional way
        if(!DataController.instance.InTrialdMode())
        {
            // Outside trial, activities that are disabled for the language or flagged hideAccess
            // are skipped. numCards advances only when the card has a UIAccessActivityElement, and
            // no lock state is set.
            foreach (IntelligenceInfo categoryActivities in activitiesList)
            {                
                foreach (ActivityInfo activity in categoryActivities.activities)
                {
                    if (activity.EnableForCurrentLanguage() && !activity.hideAccess)
                    {
                        if (numCards == numCardByRow)
                        {
                            numCards = 0;
                            numCardsRow = numCardByRow;
                        }

                        if (numCards == 0)
                        {
                            if (isTablet)
                            {
                                newRow = Instantiate(rowTablet);
                            }
                            else
                            {
                                newRow = Instantiate(rowPhone);
                            }

                            newRow.transform.SetParent(contentScrollActivities.transform, false);
                            rectRow = newRow.GetComponent<RectTransform>();
                            rectRow.sizeDelta = new Vector2(wRowActivity, hRowActivity);
                            rectRow.anchoredPosition = new Vector2(0, ySit);

                            ySit -= hRowActivity;
                        }
                        if (isTablet)
                        {
                            newCard = Instantiate(cardActivityTablet);
                        }
                        else
                        {
                            newCard = Instantiate(cardActivityPhone);
                        }
                        newCard.transform.SetParent(newRow.transform, false);

                        numCardsRow--;

                        UIAccessActivityElement uIAccessActivityElement = newCard.GetComponent<UIAccessActivityElement>();

                        if (uIAccessActivityElement != null)
                        {
                            uIAccessActivityElement.windowsAccessActivities = this;
                            uIAccessActivityElement.SetInfo(activity);
                            numCards++;
                        }
                    }
                }
            }          
            
        }
        else//trial with ordering
        {
            // In trial every activity is placed, hidden ones included. Those both inTrial and
            // enabled for the language come first and are unlocked; all others follow, locked.
            var activitiesNotLocked = new List<ActivityInfo>();
            var activitiesLocked = new List<ActivityInfo>();
            var allActivitiesOriginal = new  List<ActivityInfo>();

            foreach (IntelligenceInfo categoryActivities in activitiesList)
            {
                foreach (ActivityInfo activity in categoryActivities.activities)
                {
                    allActivitiesOriginal.Add(activity);
                }
            }

            foreach(var activity in allActivitiesOriginal)
            {
                if (activity.inTrial && activity.EnableForCurrentLanguage())
                {
                    activitiesNotLocked.Add(activity);
                }
                else
                {
                    activitiesLocked.Add(activity);
                }
            }

            activitiesNotLocked.AddRange(activitiesLocked);

            foreach (ActivityInfo activity in activitiesNotLocked)
            {
                if (numCards == numCardByRow)
                {
                    numCards = 0;
                    numCardsRow = numCardByRow;
                }

                if (numCards == 0)
                {
                    if (isTablet)
                    {
                        newRow = Instantiate(rowTablet);
                    }
                    else
                    {
                        newRow = Instantiate(rowPhone);
                    }

                    newRow.transform.SetParent(contentScrollActivities.transform, false);
                    rectRow = newRow.GetComponent<RectTransform>();
                    rectRow.sizeDelta = new Vector2(wRowActivity, hRowActivity);
                    rectRow.anchoredPosition = new Vector2(0, ySit);

                    ySit -= hRowActivity;
                }

                if (isTablet)
                {
                    newCard = Instantiate(cardActivityTablet);
                }
                else
                {
                    newCard = Instantiate(cardActivityPhone);
                }
                newCard.transform.SetParent(newRow.transform, false);

                numCardsRow--;

                UIAccessActivityElement uIAccessActivityElement = newCard.GetComponent<UIAccessActivityElement>();

                if (uIAccessActivityElement != null)
                {
                    uIAccessActivityElement.windowsAccessActivities = this;
                    uIAccessActivityElement.SetInfo(activity);
                    if(activity.inTrial && activity.EnableForCurrentLanguage())
                        uIAccessActivityElement.SetLocked(false);
                    else
                        uIAccessActivityElement.SetLocked(true);
                }

                numCards++;
            }
        }

        // Pads the final row with emptied activity cards; the content height then follows the
        // one-extra-row rule.
        if (numCardsRow > 0 ) {
            for (int k = 0; k < numCardsRow; k++)
            {
                if (isTablet)
                {
                    newCard = Instantiate(cardActivityTablet);
                }
                else
                {
                    newCard = Instantiate(cardActivityPhone);
                }

                new Experience().DestroyChilds(newCard);
                newCard.transform.SetParent(newRow.transform, false);
            }
        }

        contentScrollActivities.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
    }


    /// <summary>
    /// Builds the experiences grid once, then on later calls only refreshes it. The card kind
    /// depends on the app type: cube trackables for WELVELOR and book trackables for CX. Any other
    /// app type builds nothing but still marks the grid as built.
    /// </summary>
    public void BuildExperiencesSection()
    {
        if (!buildedExpSection)
        {
            buildedExpSection = true;
            allUIAccessExperienceElements = new List<UIAccessExperienceElement>();

            // Collects every trackable value of the eight cube definitions, tagging each with its
            // cube number from 1 to 8 in list order.
            if (DataController.appType.Equals(APPTYPE.WELVELOR))
            {
                Debug.Log("<activities><exp> = BuildExperiencesSection() - Cube");
                //-----------------------CUBE---------------------
                allInfoTrackablesCubes = new List<TrackableInfoLocationCube>();

                //load DicInfoTackables from scripts
                List<Dictionary<char, string>> gg = new List<Dictionary<char, string>>
                {
                    PleIQARController.Cube1.trackables,
                    PleIQARController.Cube2.trackables,
                    PleIQARController.Cube3.trackables,
                    PleIQARController.Cube4.trackables,
                    PleIQARController.Cube5.trackables,
                    PleIQARController.Cube6.trackables,
                    PleIQARController.Cube7.trackables,
                    PleIQARController.Cube8.trackables
                };

                for (int i = 0; i < gg.Count; i++)
                {
                    foreach (var a in new List<string>(gg[i].Values))
                    {
                        allInfoTrackablesCubes.Add(new TrackableInfoLocationCube(a, i + 1));
                    }
                }

                //build experience view

                numCardByRow = 3;
                float ySit = 0f;
                int numCards = 0;
                int numCardsRow = numCardByRow;

                float hHeigthExp = 0f;

                // Clones the title template as the first line. Its height is a fraction of the
                // experience row height: tablet rows are 0.8 of hRowActivity with the title at 0.3
                // of that, phone rows 0.6 with the title at 0.4. For example, with hRowActivity
                // 210 on tablet, rows are 168 high and the title is 392 by 50.4.
                GameObject objTitle = Instantiate(textTitleExperiences.gameObject);
                objTitle.SetActive(true);
                RectTransform rectTitle = objTitle.GetComponent<RectTransform>();
                rectTitle.SetParent(contentScrollExperiences.transform, false);    
                objTitle.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_completed_coleccion_exp");

                if (isTablet)
                {
                    hHeigthExp = hRowActivity * 0.8f;
                    rectTitle.sizeDelta = new Vector2(wRowActivity *0.8f , hHeigthExp*0.3f);
                }
                else
                {
                    hHeigthExp = hRowActivity * 0.6f;
                    rectTitle.sizeDelta = new Vector2(wRowActivity * 0.9f, hHeigthExp*0.4f);
                }

                rectTitle.anchoredPosition = new Vector2(0, ySit);
                // The grid starts 1.1 title heights below the top, leaving a small gap under the
                // title.
                ySit -= rectTitle.rect.height * 1.1f;

                foreach (TrackableInfoLocationCube info in allInfoTrackablesCubes)
                {
                    if (numCards == numCardByRow)
                    {
                        numCards = 0;
                        numCardsRow = numCardByRow;
                    }

                    if (numCards == 0)
                    {
                        if (isTablet)
                        {
                            newRow = Instantiate(rowTablet);
                        }
                        else
                        {
                            newRow = Instantiate(rowPhone);
                        }

                        newRow.transform.SetParent(contentScrollExperiences.transform, false);
                        rectRow = newRow.GetComponent<RectTransform>();
                        rectRow.sizeDelta = new Vector2(wRowActivity, (hHeigthExp));
                        rectRow.anchoredPosition = new Vector2(0, ySit);

                        ySit -= hHeigthExp;
                    }

                    newCard = Instantiate(cardExperience);
                    newCard.transform.SetParent(newRow.transform, false);

                    numCardsRow--;

                    UIAccessExperienceElement ui = newCard.GetComponent<UIAccessExperienceElement>();
                    if (ui != null)
                    {
                        ui.infoCube = info;
                        ui.windowsAccessActivities = this;
                        ui.imgDownload.onDoneLoad = ui.ImageLoadedDone;

                        //list of all UI for scan event
                        allUIAccessExperienceElements.Add(ui);
                        // The card list feeds the later status refreshes and image-name setup; the
                        // grey state is applied now from the visited list.
                        ReviewStatusTrackable(ui, ui.imageTrackable, ui.infoCube.nameTrackable);

                    }

                    numCards++;
                }

                // Padding uses the activity card prefabs, since only the slot matters.
                if (numCardsRow > 0)
                {
                    for (int k = 0; k < numCardsRow; k++)
                    {
                        if (isTablet)
                        {
                            newCard = Instantiate(cardActivityTablet);
                        }
                        else
                        {
                            newCard = Instantiate(cardActivityPhone);
                        }

                        new Experience().DestroyChilds(newCard);
                        newCard.transform.SetParent(newRow.transform, false);
                    }
                }

                // The height subtracts hRowActivity, not the smaller experience row height, so the
                // bottom margin is a full activity row.
                contentScrollExperiences.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
            }
            else if (DataController.appType.Equals(APPTYPE.CX))
            {
                Debug.Log("<activities><exp> = BuildExperiencesSection() - CX");
                //-----------------------CX-----------------------

                //cx part start
                allInfoTrackablesBooks = new List<TrackableInfoLocationBook>();
                // SetBravefenBooksInfo is called before the book trackable dictionaries below are
                // read.
                PleIQARController.instance.SetBravefenBooksInfo();

                //load DicInfoTackables from scripts
                List<Dictionary<int, RalraRa.InfoPage>> gg = new List<Dictionary<int, RalraRa.InfoPage>>
                {
                    PleIQARController.CX_BN3.trackables,
                    PleIQARController.CX_TLN1.trackables,
                    PleIQARController.CX_TLN2.trackables,
                    PleIQARController.CX_LNN1.trackables,
                    PleIQARController.CX_LNN2.trackables,
                    PleIQARController.CX_JCS1.trackables,
                    PleIQARController.CX_JCS2.trackables,
                    PleIQARController.CX_JCS3.trackables,
                    PleIQARController.CX_CAL11.trackables,
                    PleIQARController.CX_CAL12.trackables,
                    PleIQARController.CX_CAL20.trackables,
                    PleIQARController.CX_VAL1.trackables,
                    PleIQARController.CX_FSC45.trackables,
                    PleIQARController.CX_FSC56.trackables
                };

                List<string> names = new List<string>();

                // Merges pages by nameTrackable across all books. The first page with a name
                // creates an entry, and later pages with that name join the entry whose first page
                // has it. Null pages and pages named "EMPTY" are skipped.
                for (int i = 0; i < gg.Count; i++)
                {
                    foreach (var a in new List<RalraRa.InfoPage>(gg[i].Values))
                    {
                        if (a != null && a.nameTrackable != "EMPTY")
                        {
                            if (!names.Contains(a.nameTrackable))
                            {
                                names.Add(a.nameTrackable);

                                allInfoTrackablesBooks.Add(new TrackableInfoLocationBook(a));
                            }
                            else//already exists, add it to its book
                            {
                                foreach (var tt in allInfoTrackablesBooks)
                                {
                                    if (tt.pagesInBook[0].nameTrackable == a.nameTrackable)
                                    {
                                        tt.AddInfoPage(a);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                //build experience view

                numCardByRow = 3;
                float ySit = 0f;
                int numCards = 0;
                int numCardsRow = numCardByRow;

                float hHeigthExp = 0f;

                GameObject objTitle = Instantiate(textTitleExperiences.gameObject);
                objTitle.SetActive(true);
                RectTransform rectTitle = objTitle.GetComponent<RectTransform>();
                rectTitle.SetParent(contentScrollExperiences.transform, false);
                objTitle.GetComponent<Text>().text = DataController.instance.GetTextUI("ui_completed_coleccion_exp");

                if (isTablet)
                {
                    hHeigthExp = hRowActivity * 0.8f;
                    rectTitle.sizeDelta = new Vector2(wRowActivity * 0.8f, hHeigthExp * 0.3f);
                }
                else
                {
                    hHeigthExp = hRowActivity * 0.6f;
                    rectTitle.sizeDelta = new Vector2(wRowActivity * 0.9f, hHeigthExp * 0.4f);
                }

                rectTitle.anchoredPosition = new Vector2(0, ySit);
                ySit -= rectTitle.rect.height * 1.1f;

                List<TrackableInfoLocationBook> books = new List<TrackableInfoLocationBook>();
                List<TrackableInfoLocationBook> others = new List<TrackableInfoLocationBook>();

                // Entries whose books include the current cxMode come first, the rest after, each
                // group in merge order.
                foreach (var a in allInfoTrackablesBooks)
                {
                    if (a.books.Contains(DataController.cxMode.ToString()))
                    {
                        books.Add(a);
                    }
                    else
                    {
                        others.Add(a);
                    }
                }   

                books.AddRange(others);

                foreach (TrackableInfoLocationBook info in books)
                {
                    if (numCards == numCardByRow)
                    {
                        numCards = 0;
                        numCardsRow = numCardByRow;
                    }

                    if (numCards == 0)
                    {
                        if (isTablet)
                        {
                            newRow = Instantiate(rowTablet);
                        }
                        else
                        {
                            newRow = Instantiate(rowPhone);
                        }

                        newRow.transform.SetParent(contentScrollExperiences.transform, false);
                        rectRow = newRow.GetComponent<RectTransform>();
                        rectRow.sizeDelta = new Vector2(wRowActivity, (hHeigthExp));
                        rectRow.anchoredPosition = new Vector2(0, ySit);

                        ySit -= hHeigthExp;
                    }

                    newCard = Instantiate(cardExperience);
                    newCard.transform.SetParent(newRow.transform, false);

                    numCardsRow--;

                    UIAccessExperienceElement ui = newCard.GetComponent<UIAccessExperienceElement>();
                    if (ui != null)
                    {
                        ui.infoBook = info;
                        ui.windowsAccessActivities = this;
                        ui.imgDownload.onDoneLoad = ui.ImageLoadedDone;

                        //list of all UI for scan event
                        allUIAccessExperienceElements.Add(ui);
                        // Book cards are identified by the name of their first page.
                        ReviewStatusTrackable(ui, ui.imageTrackable,  ui.infoBook.pagesInBook[0].nameTrackable);
                    }

                    numCards++;
                }

                if (numCardsRow > 0)
                {
                    for (int k = 0; k < numCardsRow; k++)
                    {
                        if (isTablet)
                        {
                            newCard = Instantiate(cardActivityTablet);
                        }
                        else
                        {
                            newCard = Instantiate(cardActivityPhone);
                        }

                        new Experience().DestroyChilds(newCard);
                        newCard.transform.SetParent(newRow.transform, false);
                    }
                }

                contentScrollExperiences.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
            }



            
            // Assigns image file names only after a fresh build; the refresh path leaves them
            // unchanged.
            LoadImagesTrackables();
        }
        else
        {
            // Already built, so only the visited status is refreshed and failed images are
            // retried.
            RefreshStatusTrackablesExpView();
        }
    }

    /// <summary>
    /// Re-applies the visited status to every existing card. CX cards also re-check their selected
    /// book first.
    /// </summary>
    private void RefreshStatusTrackablesExpView()
    {
        Debug.Log("<activities><exp> - RefreshStatusTrackablesExpView()");
        if (DataController.appType.Equals(APPTYPE.WELVELOR))
        {
            foreach (UIAccessExperienceElement gg in allUIAccessExperienceElements)
            {
                ReviewStatusTrackable(gg, gg.imageTrackable, gg.infoCube.nameTrackable);
            }
        }
        else if (DataController.appType.Equals(APPTYPE.CX))
        {
            foreach (UIAccessExperienceElement gg in allUIAccessExperienceElements)
            {
                gg.CheckBookSelected();
                ReviewStatusTrackable(gg, gg.imageTrackable, gg.infoBook.pagesInBook[0].nameTrackable);
            }
        }

        // With a connection, cards whose imgDownload reference is null or destroyed, by Unity's
        // object test, get their retry counter reset and try again.
        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            foreach (UIAccessExperienceElement gg in allUIAccessExperienceElements)
            {
                if (!gg.imgDownload)
                {
                    Debug.Log("<activities><exp> - Img to try");
                    gg.times = 0;
                    gg.TryAgain();
                }
            }
        }
    }

    /// <summary>
    /// Creates the visited list lazily, so an empty profile works. A visited trackable clears the
    /// material to show the image in colour and marks the card as having it; any other name gets
    /// the greyscale material.
    /// </summary>
    public void ReviewStatusTrackable(UIAccessExperienceElement ae, Image img, string nameTrackable)
    {
        if (DataController.instance.parent.visited_experiences == null)
            DataController.instance.parent.visited_experiences = new List<string>();

        if (DataController.instance.parent.visited_experiences.Contains(nameTrackable))
        {
            img.material = null;
            ae.haveTrackable = true;
            return;
        }

        img.material = matGreyScale;
        ae.haveTrackable = false;

    }

    /// <summary>
    /// Dispatches on app type. Types other than WELVELOR and CX set no image names.
    /// </summary>
    private void LoadImagesTrackables()
    {
        if (DataController.appType.Equals(APPTYPE.WELVELOR))
        {
            SetNameFilesToLoadWelveLor();
        }
        else
        {
            if (DataController.appType.Equals(APPTYPE.CX))
                SetNameFilesToLoadCX();
        }
    }

    /// <summary>
    /// Cube cards use the trackable name plus ".jpg" as their image file.
    /// </summary>
    private void SetNameFilesToLoadWelveLor()
    {
        Debug.Log("<img> SetNameFilesToLoadWelveLor()");
        foreach (UIAccessExperienceElement uu in allUIAccessExperienceElements)
        {
            uu.nameImg = uu.infoCube.nameTrackable + ".jpg";

        }
    }

    /// <summary>
    /// Book cards use their first merged page's trackable name plus ".jpg".
    /// </summary>
    private void SetNameFilesToLoadCX()
    {
        Debug.Log("<img> SetNameFilesToLoadCX()");
        foreach (UIAccessExperienceElement uu in allUIAccessExperienceElements)
        {
            uu.nameImg = uu.infoBook.pagesInBook[0].nameTrackable + ".jpg";//first page as cover image
        }
    }

    //filter by activities of the current CX book
    public void BuildActivitiesCurrentBookCX()
    {
        //cx part start
        List<ActivitiesCXInfo> caligraphix = WelveLorInfo.instance.accessInfo.hubsCX;
        // Builds activities for the current CX book only. Ordering and deduplication follow
        // BuildBooksCXSection, and no card is locked.
        DataController.instance.AddCaligrafia(caligraphix);


        // The grid starts a tenth of a row below the top. For example, with h 210 rows sit at -21,
        // -231, and so on, and the content height includes that offset.
        float ySit = hRowActivity * -0.1f;
        int numCards = 0;
        int numCardsRow = numCardByRow;

        listOrdered = new List<ActivityInfo>();
        listName = new List<string>();

        foreach(var intelligence in WelveLorInfo.keysIntelligences)
        {
            foreach (var cat in caligraphix)
            {
                foreach (var book in cat.activities)
                {
                    if (string.Equals(intelligence, book.slugIntelligence, StringComparison.OrdinalIgnoreCase))
                    {
                        listOrdered.Add(book);
                    }
                }
            }
        }


        foreach (ActivityInfo activityInfo in listOrdered)
        {
            if (activityInfo.EnableForCurrentLanguage())
            {
                bool exist = false;
                // An activity qualifies when one of its books matches cxMode by exact,
                // case-sensitive string form.
                foreach (var book in activityInfo.books)
                {
                    if (string.Equals(book.ToString(), DataController.cxMode.ToString()))
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist && !listName.Contains(activityInfo.imgActivity))
                {
                    exist = false;
                    listName.Add(activityInfo.imgActivity);

                    if (numCards == numCardByRow)
                    {
                        numCards = 0;
                        numCardsRow = numCardByRow;
                    }

                    if (numCards == 0)
                    {
                        if (isTablet)
                        {
                            newRow = Instantiate(rowTablet);
                        }
                        else
                        {
                            newRow = Instantiate(rowPhone);
                        }

                        newRow.transform.SetParent(contentScrollActivities.transform, false);
                        rectRow = newRow.GetComponent<RectTransform>();
                        rectRow.sizeDelta = new Vector2(wRowActivity, hRowActivity);
                        rectRow.anchoredPosition = new Vector2(0, ySit);

                        ySit -= hRowActivity;
                    }
                    if (isTablet)
                    {
                        newCard = Instantiate(cardActivityTablet);
                    }
                    else
                    {
                        newCard = Instantiate(cardActivityPhone);
                    }
                    newCard.transform.SetParent(newRow.transform, false);

                    numCardsRow--;

                    UIAccessActivityElement uIAccessActivityElement = newCard.GetComponent<UIAccessActivityElement>();

                    if (uIAccessActivityElement != null)
                    {
                        uIAccessActivityElement.windowsAccessActivities = this;
                        uIAccessActivityElement.SetInfo(activityInfo);
                    }

                    numCards++;
                }
                
            }
        }

        if (numCardsRow > 0)
        {
            for (int k = 0; k < numCardsRow; k++)
            {
                if (isTablet)
                {
                    newCard = Instantiate(cardActivityTablet);
                }
                else
                {
                    newCard = Instantiate(cardActivityPhone);
                }

                new Experience().DestroyChilds(newCard);
                newCard.transform.SetParent(newRow.transform, false);
            }
        }

        contentScrollActivities.sizeDelta = new Vector2(wRowActivity, (ySit - hRowActivity) * (-1));
    }


    /// <summary>
    /// Stacks one resource card per line in list order, using phone or tablet prefabs.
    /// </summary>
    public void BuildResourcesSection()
    {
        List<UIDataResourceElement> resources = WelveLorInfo.instance.dataResources.resources;
        // Gap between resource cards: 20% of the card height on tablet, 10% on phone.
        float ifSpaceResource = 0f;
        if (isTablet)
        {
            ifSpaceResource = hRowResource * 0.2f;
        }
        else
        {
            ifSpaceResource = hRowResource * 0.1f;
        }
        
        int iter = 2;
        float ySit = 0f;

        foreach (UIDataResourceElement resource in resources)
        {
            if (isTablet)
            {
                newCard = Instantiate(cardResourceTablet);
            }
            else
            {
                newCard = Instantiate(cardResourcePhone);
            }
            newCard.transform.SetParent(contentScrollResources.transform, false);
            RectTransform rect = newCard.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(wRowResource, (hRowResource));
            rect.anchoredPosition = new Vector2(0, ySit);
            // Each card moves the next down by one card height plus the gap.
            ySit = ySit - hRowResource - ifSpaceResource;


            UIAccessResourceElement uIAccessResourceElement = newCard.GetComponent<UIAccessResourceElement>();
            if (uIAccessResourceElement != null)
            {
                uIAccessResourceElement.SetInfo(resource);
            }
        }

        // Height is the stacked distance plus one card, minus two gaps. For example, on tablet
        // with card 210 and gap 42, three cards end ySit at -756, giving 966 − 84 = 882.
        contentScrollResources.sizeDelta = new Vector2(wRowResource, ((ySit - hRowResource) * (-1)) - (ifSpaceResource * iter)); 
    }

    #endregion

    #region FUNCTIONS FOR RESPONSIVE
    /// <summary>
    /// Recomputes every size from the screen and the device class. It depends on openedNormal and
    /// numTypeWindows, so callers set those first.
    /// </summary>
    public void ResizeUI()
    {

        if (WelveLorInfo.IsTablet()) //TABLET
        {
            // Tablet: for example, a screen 1000 wide gives wW 700, circle 140, activity rows 490
            // by 210, resource cards 665 by 210, and header 56.
            wW = WelveLorInfo.screenWidth * 70 / 100;

            // Non-normal openings get a taller window, 77% instead of 68% of the screen on tablet
            // and 81% instead of 70% on phone, to fit the trial texts.
            if (openedNormal)
                hW = WelveLorInfo.screenHeight * 68 / 100;
            else
                hW = WelveLorInfo.screenHeight * 77 / 100;

            sizeCircle = wW * 20 / 100;
            numCardByRow = 3;

            hRowActivity = wW * 30 / 100;
            wRowActivity = wW * 70 / 100;

            hRowResource = wW * 30 / 100;
            wRowResource = wW * 95 / 100;

            hHeader = sizeCircle * 40 / 100;
            isTablet = true;
        }
        else//PHONE
        {
            // Phone: for example, a screen 1000 wide gives wW 850, circle 255, activity rows 680
            // by 382.5, resource cards 765 by 425, and header 102.
            wW = WelveLorInfo.screenWidth * 85 / 100;

            if (openedNormal)
                hW = WelveLorInfo.screenHeight * 70 / 100;
            else
                hW = WelveLorInfo.screenHeight * 81 / 100;

            sizeCircle = wW * 30 / 100;
            numCardByRow = 2;
            hRowActivity = wW * 45 / 100;
            wRowActivity = wW * 80 / 100;

            hRowResource = wW * 50 / 100;
            wRowResource = wW * 90 / 100;

            hHeader = sizeCircle * 40 / 100;
            isTablet = false;
        }

        windows.sizeDelta = new Vector2(wW, hW);

        circleHeader.sizeDelta = new Vector2(sizeCircle, sizeCircle);

        float mWMoreInfo = 0f;
        if (WelveLorInfo.IsTablet())
        {
            mWMoreInfo = wW * 70 / 100;
        }
        else
        {
            mWMoreInfo = wW * 90 / 100;
        }
        // The more-info panel is 70% (tablet) or 90% (phone) of wW wide, 1.3 times as tall as it
        // is wide, and centered.
        rectWindowsMoreInfo.sizeDelta = new Vector2(mWMoreInfo, mWMoreInfo * 1.3f);
        rectWindowsMoreInfo.anchoredPosition = new Vector2(0, 0);

        float hHeaderExtra = 0f;

        // A normal opening shows the header and hides every trial element, with one header height
        // of extra offset.
        if (openedNormal)
        {
            hHeaderExtra = hHeader;
            header.gameObject.SetActive(true);
            rectTextTrialDesc.gameObject.SetActive(false);
            rectTextTrialTitle.gameObject.SetActive(false);
            rectContImgProgressInfo.gameObject.SetActive(false);
        }
        else
        {
            rectTextTrialDesc.gameObject.SetActive(true);

            // Type 3 hides the header and shows the trial title, description and progress image.
            // hHeaderExtra stays 0 here, so the header sits at the top and the content moves up
            // only by hHeader.
            if (numTypeWindows == 3)//resources
            {
                header.gameObject.SetActive(false);
                rectTextTrialTitle.gameObject.SetActive(true);

                rectContImgProgressInfo.gameObject.SetActive(true);
                textTitleTrial.text = DataController.instance.GetTextUI("ui_trial_progress_info_title");
                textDescTrial.text = DataController.instance.GetTextUI("ui_trial_progress_info_desc");

                if (WelveLorInfo.IsTablet())
                {
                    rectTextTrialTitle.sizeDelta = new Vector2(wW * 0.9f, hHeader * 0.8f);
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 3.1f);
                }
                else
                {
                    rectTextTrialTitle.sizeDelta = new Vector2(wW * 0.9f, hHeader * 0.8f);
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 3.1f);
                }

                rectTextTrialTitle.anchoredPosition = new Vector2(0, -hHeader * 1.3f);
                rectTextTrialDesc.anchoredPosition = new Vector2(0, -hHeader * 2.2f);


                string nameImg = "ui_tutorial_step_04.jpg";
                imgProgressInfo.LoadImgByUrl(WelveLorInfo.URL_TUTORIALS_IMGS + nameImg, nameImg, true);
            }
            else if(numTypeWindows == 4)
            {
                // Type 4 keeps the header and shows a description about resources that cannot be
                // seen. The extra offset becomes 2.5 header heights to make room for it.
                header.gameObject.SetActive(true);
                rectTextTrialTitle.gameObject.SetActive(false);
                textDescTrial.text = DataController.instance.GetTextUI("ui_trial_cant_see_resource_telteren");

                if (WelveLorInfo.IsTablet())
                {
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 1.5f);
                   
                }
                else
                {
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 2f);
                }

                rectTextTrialDesc.anchoredPosition = new Vector2(0, -hHeader * 1.3f);
                hHeaderExtra = hHeader * 2.5f;
            }
            else
            {
                // Remaining trial types show a description about printing resources, with the same
                // 2.5 header-height offset.
                header.gameObject.SetActive(true);
                rectTextTrialTitle.gameObject.SetActive(false);
                textDescTrial.text = DataController.instance.GetTextUI("ui_trial_cant_print_resource");

                if (WelveLorInfo.IsTablet())
                {
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 1.5f);
                }
                else
                {
                    rectTextTrialDesc.sizeDelta = new Vector2(wW * 0.9f, hHeader * 2f);
                }

                rectTextTrialDesc.anchoredPosition = new Vector2(0, -hHeader * 1.3f);
                hHeaderExtra = hHeader * 2.5f;
            }
        }



        // The header sits 1.3 times the extra offset below the top.
        header.sizeDelta = new Vector2(wW, hHeader);
        header.anchoredPosition = new Vector2(0, -hHeaderExtra * 1.3f);


        //ContentScroll
        float hAux = 0f;

        // Offset of the content areas below the header. For example, on a normal tablet opening
        // with hHeader 56, hAux is −56 − 72.8 = −128.8.
        if (openedNormal)
        {
            hAux = (-hHeader) - (hHeaderExtra * 1.3f);
        }
        else
        {
            hAux = (-hHeader) - (hHeaderExtra * 1.1f);
        }
        
        // Content height is the container height reduced by 1.15 times the offset, and the same
        // scaled offset places the areas. With hAux −128.8 that is the container height minus
        // 148.12, at y −148.12.
        float sizeContentScroll = windowsContainer.rect.height + hAux * 1.15f;

        SetParametersContentsViews(contentActivities, sizeContentScroll, hAux);
        SetParametersContentsViews(contentBooks, sizeContentScroll, hAux);
        SetParametersContentsViews(contentExperiences, sizeContentScroll, hAux);
        SetParametersContentsViews(contentResources, sizeContentScroll, hAux);
    }

    /// <summary>
    /// Gives all four tab areas the full window width and the same height and vertical position.
    /// </summary>
    private void SetParametersContentsViews(RectTransform r, float sc, float sh)
    {
        r.sizeDelta = new Vector2(wW, sc);
        r.anchoredPosition = new Vector2(0, sh * 1.15f);
    }
    #endregion
}
