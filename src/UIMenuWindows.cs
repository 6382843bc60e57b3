/*
 * Drives a four-panel settings menu (progress, profiles, courses, account), showing one panel at a
 * time by switching canvas groups. It sizes every element from the canvas width once, then builds
 * the list of child profiles for a parent account, or a list of levels and courses plus a course's
 * pupils for a school account. Adding a child sends its request and handles the result in a
 * callback. Renaming and removing a child instead set static flags on DataController, and Update
 * polls them to apply the result. When there is no connection, each change is applied locally and
 * its log entry is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.Networking;

/// <summary>
/// Members such as sounds, GetAudioClip, SetParent and DestroyChilds are used unqualified but are
/// not declared here, so they come from the Experience base class.
/// </summary>
public class UIMenuWindows : Experience
{
    #region SET VIEW
        public static bool opened;
        /// <summary>
        /// Starts true and is cleared by the profile, courses and account panels. SetInitialProcess
        /// reads it to decide whether to rebuild the progress panel or refresh the account panel.
        /// </summary>
        private bool inViewProgress = true;
        public UIController ui;
        public UIMenuProgressSection uIMenuProgressSection;
        public UIMenuAccountSection uIMenuAccountSection;
        [Header("CANVAS GROUP")]
        public CanvasGroup canvasGroupWindowsProgress;
        public CanvasGroup canvasGroupWindowsProfile;
        public CanvasGroup canvasGroupWindowsCourses;
        public CanvasGroup canvasGroupWindowsAccount;
        [Header("PREFABS OBJECTS")]    
        public GameObject avatarProfileFieldParent;
        public GameObject avatarProfileFieldSchool;
        public GameObject levelProfileFieldSchool;
        public GameObject courseProlileFieldSchool;
        public GameObject emptyLevelFieldSchool;
        [Header("SCHOOL OBJECTS")]
        public GameObject lashCourse;
        public GameObject textLashCourse;
        public Text textWordCourse;
        public Text textNameCourseLash;
        public GameObject courseOption;  
        public ScrollRect scrollWindowsProfile;
        public ScrollRect scrollWindowsCourses;
        [Header("WINDOWS MENU")]
        public GameObject windowsProgress;
        public GameObject windowsProfile;
        public GameObject windowsCourses;
        public GameObject windowsAccount; 
        [Header("TEXTS WINDOWS MENU")]
        public GameObject textTitleProgress;
        public GameObject textTitleProfile;
        public GameObject textTitleCourses;
        public GameObject textTitleAccount;
        [Header("SCROLL SECTION WINDOWS")]
        public RectTransform scrollProgress;
        public RectTransform scrollProfile;
        public RectTransform scrollCourses;
        public RectTransform scrollAccount;
        [Header("TEXTS NAMES SECTION WINDOWS")]
        public Text nameSectionProgress;
        public Text nameSectionProfiles;
        public Text nameSectionAccount;
        [Header("TEXTS ELEMENTS")]
        public Text textTitleWindowsProgress;
        public Text textButtonAddProfile;
        public Text textTitleWindowsAddProfile;
        public Text textButtonAddNewProfile;
        public Text textButtonDeleteProfile;
        public Text textTitleWindowsDelete;
        public Text textParagraphWindowsDelete;
        public Text textChildNameWindowsDelete;
        public RectTransform rectButtonAddNProfile;
        public RectTransform contProfilesFields;
        public RectTransform contCoursesFields;
        [Header("RATE WINDOWS")]
        public UIMenuRatingSection menuRatingSection;
        [Header("PROFILE SECTION")]
        public GameObject contProfilesOptionBar;
        [Header("INSIDE WINDOWS")]    
        public GameObject contWindowsRemoveConfirmation;
        public GameObject avatarWindowsRemoveConfirmation;
        public GameObject contAddProfile;
        public GameObject contColorSelector;
        public GameObject colorAvatarSelector;
        [Header("WINDOWS")]
        public GameObject windowRemoveConfirmation;
        public GameObject windowAddProfile;
        [Header("TEXT")]
        public GameObject textTitleWindowRemoveConfirmation;
        public GameObject textInfoWindowRemoveConfirmation;
        public GameObject textAvatarWindowRemoveConfirmation;
        public GameObject textTitleWindowAddProfile;
        public GameObject textNotChildren;
        [Header("BUTTONS")]
        public GameObject buttonExitWindowRemoveConfimation;
        public GameObject buttonRemoveConfimation;
        public GameObject buttonExitWindowAddProfile;
        public GameObject buttonAddProfileInList;
        public GameObject buttonAddProfileInWindows; 
        public GameObject nameChildren;
        public GameObject ageChildren;
        [Header("INPUTFIELDS")]
        public InputField inputNameChildren;
        public InputField inputAgeChildren;  
        [Header("PROGRESS SECTION")]
        [Header("Progress - BUTTONS")]
        public GameObject buttonMoreInfoProgress;
        [Header("AUDIO")]
        public AudioSource adviceCompanion;
        private string[] textSectionName;
        private string[] textSectionTitle;
        private string[] textSubTitle;
        private string[] textButton;
        private string[] textInputPlaceholders;  
        /// <summary>
        /// Canvas width and height, read in SetInitialProcess. Nearly every size and position in
        /// the menu is a percentage or multiple of wCanvas.
        /// </summary>
        private float wCanvas;
        private float hCanvas;
        /// <summary>
        /// Base width and height for the add and remove dialogs. On a phone wB is wCanvas/1.8 and
        /// hB is wB/1.4, so a 1080-wide canvas gives 600 by about 428.6.
        /// </summary>
        private float wB; 
        private float hB;  
        //Sizes and positions.
        private RectTransform rTrans;
        [HideInInspector]
        public float hTextTitle;
        [HideInInspector]
        public float posYTextTitle;
        //Children Profile
        private float hProfileField;
        private float wProfileField;
        private float wBarButtons;
        private float hBarButtons;
        [HideInInspector]
        public static List<UIMenuAvatarProfileField> profilesField;
        [HideInInspector]
        public static List<UIMenuCourseProfileFieldSchool> coursesField;
        // Windows add new profile children
        private bool readyDataChildren = false;
        private bool needAge = false;
        private bool needName = false;
        /// <summary>
        /// Becomes true on the first press of the add button. It switches invalid fields from grey
        /// to red in ReviewNameChildren and ReviewAgeChildren, and resetting the dialog clears it.
        /// </summary>
        private bool touchContinue = false;
        // COLORS SELECTORS AVATAR
        private float sizeColorAvatarSelector;
        /// <summary>
        /// Running x position of the colour swatches. PutColorAvatarsSelectors advances it once per
        /// swatch, so after layout it holds the last swatch's x rather than the first.
        /// </summary>
        private float initPosXColorSelector;
        private float initPosYColorSelector;
        [HideInInspector] 
        public List<GameObject> colorSelectors;
        [HideInInspector] 
        public static bool isTablet;
        private bool isParent;
        //SCROLL
        private Vector2 initialPosScroll;
        /// <summary>
        /// Points at whichever scroll rect the profile or courses panel made active, so code
        /// outside this class can reach the current scroll view.
        /// </summary>
        public static ScrollRect scrollW;
        /// <summary>
        /// Zero means the layout has not been computed yet. ResizeView sets it to 85 or 72.5 (the
        /// dialog width as a percentage of the canvas), so the layout runs only once per instance.
        /// </summary>
        private float wW = 0;   
        #region UIWindowsMenuProfile
            // Windows remove children
            public static int fieldPlaying;
            /// <summary>
            /// The child whose rename is in flight. ActionProcessNameChild reads it again when the
            /// reply arrives to restore the old name or compare ids.
            /// </summary>
            public static Children childToChange;
            /// <summary>
            /// The row under edit or removal. It is kept between the request and the Update-driven
            /// reply so the handlers can reset its text or destroy it.
            /// </summary>
            private UIMenuAvatarProfileField avp;
            /// <summary>
            /// Id of the child being removed, captured before the request. The local fallback and
            /// the reply handler both use it to delete the child's folder and logs.
            /// </summary>
            private string idToDeleted;
        #endregion
        #region UIWindowsMenuCourses
            //Levels and course
            private List<SchoolLevel> levels;  
            private float initialPosY; 
            private float initialCoursePosY;
            private float spaceCourseField;
            private float spaceLevelField;
            private float hCourseField;
            private float sizeImageCourse;
            private float hTextCourse;
            private float wWordCourse;
            private float wNameCourse;
            private float posXWordCourse; 
            private float posXNameCourse;     
            private float sizeScroolY;
            private float hTextNameLevel;     
            private float wNameLevel;
            private float wImgLevel;
            private float hImgLevel;
            private float posXImgLevel;
            private float wImgArrow;
            private float posXImgArrow;
            private int numCourses; 
            /// <summary>
            /// firstCourse marks the first course of the current level, which sits closer to its
            /// header. firstDisplay makes the shared course metrics compute once per rebuild.
            /// </summary>
            private bool firstCourse;
            private bool firstDisplay;
        #endregion
    #endregion

    /// <summary>
    /// Polls for replies to the rename and remove requests. The flag is cleared before dispatch, so
    /// each reply is handled once. Replies whose requestFrom names another screen are left for that
    /// screen to consume.
    /// </summary>
    void Update(){
        if(DataController.haveResponse && DataController.requestFrom.Equals("MenuWindows")){ 
            DataController.haveResponse = false;
            switch(DataController.typeAction){
                case "SaveNewNameChild":
                    ActionProcessNameChild();
                    break;
                case "RemoveProfileChild":
                    ActionRemoveProfileChild();
                    break;
                default:
                break;
            }
        }
    }

    /// <summary>
    /// Reads the canvas size first, because ResizeView and the list builders depend on it. The
    /// progress scroll's start position is stored and later reused to reset all four scroll panels.
    /// Parents get their profile rows rebuilt and schools their course list. Then either the
    /// progress panel is rebuilt or, if the account panel was built earlier, it is refreshed.
    /// </summary>
    public void SetInitialProcess(){
        wCanvas = GetComponent<RectTransform>().rect.width;
        hCanvas = GetComponent<RectTransform>().rect.height;
        initialPosScroll = scrollProgress.localPosition;
        DetectLanguage();
        ResizeView();
        if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
            ResetAvatarsProfilesFields();
        }else if(WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL")){
            SetCoursesProfilesFieldsSchool();
        }
        if(inViewProgress == true){
            uIMenuProgressSection.BuildSection();
        }else{
            if(uIMenuAccountSection.builded == true){
                uIMenuAccountSection.RefreshAccountSection();
            }
        }
    }

    #region SECTION SET TEXT AND RESIZE
        /// <summary>
        /// Loads every localized string this menu uses into arrays that SetText reads by fixed
        /// index, so each array must cover the indices SetText touches (for example textButton
        /// needs at least four entries).
        /// </summary>
        public void DetectLanguage(){
            textSectionName = new string[3]{
                DataController.instance.GetTextUI("mw_tsn_0"),
                DataController.instance.GetTextUI("mw_tsn_1"),
                DataController.instance.GetTextUI("mw_tsn_2")
            };
            textSubTitle = new string[2]{
                DataController.instance.GetTextUI("mw_tsst_0"),
                DataController.instance.GetTextUI("mw_tsst_1")
            };
            textSectionTitle = new string[4]{
                DataController.instance.GetTextUI("mw_tst_0"),
                DataController.instance.GetTextUI("mw_tst_1"),
                DataController.instance.GetTextUI("mw_tst_2"),
                DataController.instance.GetTextUI("mw_tst_3")
            };
            textSectionName = new string[3]{
                DataController.instance.GetTextUI("mw_tsn_0"),
                DataController.instance.GetTextUI("mw_tsn_1"),
                DataController.instance.GetTextUI("mw_tsn_2")
            };
            textButton = new string[5]{
                DataController.instance.GetTextUI("mw_tb_0"),
                DataController.instance.GetTextUI("mw_tb_1"),
                DataController.instance.GetTextUI("mw_tb_2"),
                DataController.instance.GetTextUI("mw_tb_3"),
                DataController.instance.GetTextUI("mw_tb_4")
            };
            textInputPlaceholders = new string[2]{
                DataController.instance.GetTextUI("mw_tip_0"),
                DataController.instance.GetTextUI("mw_tip_1")
            };                  
            SetText(); 
        }
        /// <summary>
        /// Writes the loaded strings into the UI. The progress title joins the playing child's
        /// first name with a fixed phrase. For language 0 the name comes first ("Ana" + phrase),
        /// and for any other language the phrase comes first.
        /// </summary>
        private void SetText(){
            textParagraphWindowsDelete.text = ChildrensController.instance.childPlaying.GetFirtsName();
            if((int)DataController.lang == 0){
                textTitleWindowsProgress.text = ChildrensController.instance.childPlaying.GetFirtsName() + textSectionTitle[0]; 
            }else{
                textTitleWindowsProgress.text = textSectionTitle[0] + ChildrensController.instance.childPlaying.GetFirtsName(); 
            }
            textTitleProfile.GetComponent<Text>().text = textSectionTitle[1];
            textTitleCourses.GetComponent<Text>().text = textSectionTitle[2];
            textTitleAccount.GetComponent<Text>().text = textSectionTitle[3];
            
            textTitleWindowsDelete.text = textSubTitle[0];
            textTitleWindowsAddProfile.text = textSubTitle[1];

            nameSectionProgress.text =  textSectionName[0];
            nameSectionProfiles.text = textSectionName[1];
            nameSectionAccount.text = textSectionName[2];
            textButtonAddProfile.text = textButton[1];
            textButtonAddNewProfile.text = textButton[2];
            textButtonDeleteProfile.text = textButton[3];
            textParagraphWindowsDelete.text =  DataController.instance.GetTextUI("ui_eliminate_profile");
            // Looks up each input field's child named "Placeholder" by name. Renaming that child
            // in the prefab makes Find return null and this line throw.
            inputNameChildren.transform.Find("Placeholder").GetComponent<Text>().text = textInputPlaceholders[0];
            inputAgeChildren.transform.Find("Placeholder").GetComponent<Text>().text = textInputPlaceholders[1];
        }
        /// <summary>
        /// Lays out every fixed element from wCanvas. Example phone, wCanvas 1080: hTextTitle is
        /// 86.4, a parent row is 259.2 high and 918 wide, the dialog is 918 wide (85%), the remove
        /// dialog is 1188 high, and titles sit at y -233.28. On a 1536-wide tablet hTextTitle is
        /// 84.48 and the dialog is 72.5% wide.
        /// </summary>
        private void ResizeView()
        {
            // The wW sentinel prevents a second layout pass, which would otherwise also create a
            // second set of colour swatches.
            if(wW == 0){
                // Only school accounts show the course tab and the course option button, so both
                // are switched on or off here before any sizing.
                if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                    isParent = true;
                    lashCourse.SetActive(false);
                    courseOption.SetActive(false);
                }else{
                    isParent = false;
                    lashCourse.SetActive(true);
                    courseOption.SetActive(true);
                }
                // Local sizes used only during this pass: ihB is the remove dialog height,
                // iwBMiddle the dialog width, ihBProfileFieldSpaceY the add dialog height,
                // itPosYRemove a base for the button bar height, and iC the height of the
                // no-children text.
                float ihB;
                float iwBMiddle;
                float iwBProfileField;
                float ihBProfileFieldSpaceY;
                float itPosYRemove;
                float iC;  
                // WelveLorInfo.IsTablet decides from the canvas width alone which branch of ratios
                // applies.
                if(!WelveLorInfo.IsTablet(wCanvas)){
                    hTextTitle = wCanvas * 8/100;
                    if(isParent){
                        hProfileField = hTextTitle*3;
                        wProfileField = wCanvas * 85/100;
                    }else{
                        hProfileField = hTextTitle*1.5f;
                        wProfileField = wCanvas * 85/100;
                    }
                    isTablet = false;
                    iwBProfileField = wCanvas * 85/100;
                    itPosYRemove = hTextTitle * 3;
                    wB = wCanvas /1.8f;
                    hB = wB/1.4f;
                    wW = 85;
                    iwBMiddle =  wCanvas * wW/100;
                    ihB = wCanvas * 1.1f;
                    ihBProfileFieldSpaceY = wCanvas * 65/100;
                    iC = hTextTitle*7;
                    posYTextTitle = -hTextTitle*2.7f;
                }else{
                    //TABLET CASE    
                    isTablet = true;
                    hTextTitle = wCanvas * 5.5f/100;
                    if(isParent){
                        hProfileField = hTextTitle*3;
                        wProfileField = wCanvas * 75/100;
                    }else{
                        hProfileField = hTextTitle*1.6f;
                        wProfileField = wCanvas * 80/100;
                    }
                    itPosYRemove = hTextTitle * 3;
                    iwBProfileField = wCanvas * 75/100;
                    wB = wCanvas /2f;
                    hB = wB/1.6f;
                    wW = 72.5f;
                    iwBMiddle =  wCanvas * wW/100;
                    ihB = wCanvas * 0.8f;
                    ihBProfileFieldSpaceY = wCanvas * 60/100;  
                    iC = hTextTitle*3;
                    posYTextTitle = -hTextTitle*2.5f;
                }

                // The add-profile button bar is 80% of the row band width and 75% of three title
                // heights. For the 1080 phone that is 734.4 by 194.4.
                wBarButtons = iwBProfileField * 80/100;
                hBarButtons = itPosYRemove*75/100;
                                    
                rTrans = textTitleProgress.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wCanvas - 40, hTextTitle); 
                rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, posYTextTitle);

                rTrans = textTitleProfile.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wCanvas - 40, hTextTitle); 
                // On school accounts the profile panel title is pushed 1.6 times lower, leaving
                // room for the course tab above the list.
                if(!isParent){
                    rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, posYTextTitle*1.6f);
                }else{
                    rTrans.localPosition = new Vector2(
                        rTrans.localPosition.x, posYTextTitle);
                }

                    rTrans = textTitleCourses.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wCanvas - 40, hTextTitle); 
                rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, posYTextTitle);

                rTrans = textTitleAccount.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wCanvas - 40, hTextTitle); 
                rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, posYTextTitle);

                rTrans = textNotChildren.GetComponent<RectTransform>(); 
                rTrans.sizeDelta = new Vector2(wCanvas*80/100, iC); 
                rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, posYTextTitle*1.9f);

                // The account panel is built here with its own top offset (1.5 times the title
                // offset), so it exists before the first DisplayWindowsAccount call.
                uIMenuAccountSection.BuildSection(posYTextTitle* 1.5f);

                // School accounts get the course tab across the full width just below the top. The
                // course option button is inset by 3% of the width, with a slightly smaller button
                // and vertical inset on tablets.
                if(!isParent){
                    if(isTablet){
                        rTrans = lashCourse.GetComponent<RectTransform>();
                        rTrans.sizeDelta = new Vector2(wCanvas, hTextTitle); 
                        rTrans.anchoredPosition = new Vector2(0f, posYTextTitle*0.7f);
                        float iXYMarging = wCanvas*3/100;

                        rTrans = courseOption.GetComponent<RectTransform>();
                        rTrans.sizeDelta = new Vector2(hTextTitle*3.5f, hTextTitle);
                        rTrans.anchoredPosition = new Vector2(iXYMarging, -iXYMarging/1.5f);

                    }else{
                        rTrans = lashCourse.GetComponent<RectTransform>();
                        rTrans.sizeDelta = new Vector2(wCanvas, hTextTitle); 
                        rTrans.anchoredPosition = new Vector2(0f, posYTextTitle*0.7f);
                        float iXYMarging = wCanvas*3/100;

                        rTrans = courseOption.GetComponent<RectTransform>();
                        rTrans.sizeDelta = new Vector2(hTextTitle*4, hTextTitle*1.2f);
                        rTrans.anchoredPosition = new Vector2(iXYMarging, -iXYMarging);
                    }
                    // School accounts never add profiles from the list, so the in-list add button
                    // stays hidden for them.
                    buttonAddProfileInList.SetActive(false);
               
                }

                rectButtonAddNProfile.sizeDelta = 
                    new Vector2(wBarButtons, hBarButtons); 
                //Remove window
                rTrans = windowRemoveConfirmation.GetComponent<RectTransform>();
                // Remove dialog. Its parts are placed as fractions of half its height (ihB/2):
                // title at +75%, info at +37%, close button at +90%, avatar at -17%, name at -38%,
                // confirm button at -65%. For ihB 1188 the title sits at y 445.5.
                rTrans.sizeDelta = new Vector2(iwBMiddle, ihB); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x,
                    hCanvas * 3 /100); 

                rTrans = textTitleWindowRemoveConfirmation.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*80/100, hB/5.9f); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x,ihB/2*75/100);
                
                rTrans = textInfoWindowRemoveConfirmation.GetComponent<RectTransform>(); 
                rTrans.sizeDelta = new Vector2(iwBMiddle*80/100, ihB*30/100); 
                rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, ihB/2*37/100);

                rTrans = buttonExitWindowRemoveConfimation.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*7/100, iwBMiddle*7/100); 
                rTrans.localPosition = new Vector2(-(iwBMiddle*43)/100, ihB/2*90/100);

                rTrans = buttonRemoveConfimation.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*70/100, hB/3); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x, -(ihB/2)*65/100);
                
                rTrans = avatarWindowsRemoveConfirmation.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(hB/3.2f, hB/3.2f);
                rTrans.localPosition = new Vector2(rTrans.localPosition.x, -(ihB/2)*17/100);

                rTrans = textAvatarWindowRemoveConfirmation.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*80/100, hB/5.5f); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x,
                    -(ihB/2)*38/100);

                //Add window
                rTrans = windowAddProfile.GetComponent<RectTransform>();
                // Add dialog, laid out the same way against half of ihBProfileFieldSpaceY: title
                // at +75%, name field at +35%, colour row at +36%, age field near 0, confirm
                // button at -50%.
                rTrans.sizeDelta = new Vector2(iwBMiddle, ihBProfileFieldSpaceY); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x,
                    hCanvas * 3 /100); 

                rTrans = textTitleWindowAddProfile.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*80/100, hB/5.9f); 
                rTrans.localPosition =  new Vector2(rTrans.localPosition.x, ihBProfileFieldSpaceY/2*75/100);

                rTrans = nameChildren.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wB, hB/3.5f); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x, 
                ihBProfileFieldSpaceY/2*35/100);

                rTrans = ageChildren.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wB, hB/5.5f); 
                if(isTablet){
                    rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, ihBProfileFieldSpaceY/2*5/100);
                }else{
                    rTrans.localPosition = new Vector2(
                    rTrans.localPosition.x, ihBProfileFieldSpaceY/2*0/100);
                }
        
                rTrans = buttonExitWindowAddProfile.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*7/100, iwBMiddle*7/100); 
                rTrans.localPosition = new Vector2(-(iwBMiddle*43)/100, 
                    ihBProfileFieldSpaceY/2*83/100);

                rTrans = buttonAddProfileInWindows.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(iwBMiddle*70/100, hB/3); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x, -(ihBProfileFieldSpaceY/2)*50/100);

                rTrans = contColorSelector.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wB, hB/3.5f); 
                rTrans.localPosition = new Vector2(rTrans.localPosition.x, 
                    ihBProfileFieldSpaceY/2*36/100);

                // colorAvatarSelector is both the template for the swatches and the swatch showing
                // the chosen colour. Its size (wB/7.5) and first x must be set before
                // PutColorAvatarsSelectors clones it.
                rTrans = colorAvatarSelector.GetComponent<RectTransform>();
                sizeColorAvatarSelector = wB/7.5f;
                rTrans.sizeDelta = new Vector2(sizeColorAvatarSelector, sizeColorAvatarSelector); 
                initPosXColorSelector = -(wB/2) + sizeColorAvatarSelector/1.2f;
                rTrans.localPosition = new Vector2(initPosXColorSelector, rTrans.localPosition.y); 
                PutColorAvatarsSelectors();

                // Space above the bottom menu bar. Because PutColorAvatarsSelectors leaves rTrans
                // on the last swatch it created, the tablet-only move below applies to that
                // swatch.
                float iinitialMargin = hCanvas - UIController.heightMenuOptionsBar;
                if(isTablet){
                    rTrans.localPosition = new Vector2(rTrans.localPosition.x, -iinitialMargin + (iinitialMargin*10/100));
                }

            }
        }
    #endregion

    #region SECTION WINDOWS ADD PROFILE
        /// <summary>
        /// Opens the add dialog only after a connection check. The loading window is hidden in the
        /// callback whether or not the check succeeded; without a connection only the
        /// missing-internet audio plays.
        /// </summary>
        public void DisplayWindowAddNewProfileChildren(){
            
                StartCoroutine(WelveLorInfo.CheckInternetConnection(true, isConnected => {
                    UIViewsController.instance.HideWindowsLoading();
                    if(isConnected){
                        contAddProfile.SetActive(true);
                    }else{
                        PlayNeedInternet();
                    }
                }));
            
        }
        public void HideWindowAddNewProfileChildren()
        {
            contAddProfile.SetActive(false);
        }
        /// <summary>
        /// Validates the dialog inputs and builds a new child with a generated id and the chosen
        /// colour name. It then records an "add" log entry before any request. When the data is
        /// invalid, an advice clip plays and each empty input is marked red.
        /// </summary>
        public void AddNewProfileChild(){
            
            CheckDataChildren();
            if(readyDataChildren){
                Children newBoy = new Children();
                newBoy.name = inputNameChildren.text;
                // Safe to parse here only because CheckDataChildren has just parsed the same text.
                // int.Parse throws on non-digit text, so the age field must accept digits only.
                newBoy.age = int.Parse(inputAgeChildren.text);
                newBoy.color = colorAvatarSelector.GetComponent<UIColorSelector>().colorSelector.name;
                newBoy.id = PleIQStringGenerator.GenerateCodeID();
                newBoy.ReviewFormatName();
                newBoy.InitializeProgress(false);

                //Log
                    DataController.instance.ReviewInitializedLogs();
                    // The log entry is written first so that the addition is still recorded if the
                    // app goes offline. Every server reply below removes it, and only the offline
                    // path keeps it and saves it.
                    DataController.instance.logs.childrenlogs.Add(new ElvoNix.WelveLorLog_CHILD(newBoy, "add"));
                //Log

                IEnumerator processAddChild = WelveLorInfo.CheckInternetConnection(true, isConnected => {
                    // Online, the child is sent to the server and the outcome is decided by the
                    // numeric code the wait routine returns. Offline, the child is added locally,
                    // the dialog closes and the pending log is saved for later.
                    if(isConnected){
                        REST_Children rc = DataController.instance.GetComponent<REST_Children>();
                        rc.UseLoader(true);

                        UnityWebRequest requestAddChild = rc.POST_AddChild_UWR(newBoy);
                        IEnumerator waitForRequestAddChild = rc.WaitForRequest_AddChild_UWR(requestAddChild, code => {
                            switch(code){
                                // Code 1 means the server accepted the child. Only in parent mode
                                // is it appended and then passed to ReviewIDChild, which receives
                                // the last list element, the one just added. The list is rebuilt
                                // before the dialog closes and is cleared.
                                case 1:
                                    Debug.Log("<add><child> - GOOD Child " + newBoy.name);
                                    if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                                        DataController.instance.parent.childrens.Add(newBoy);
                                        rc.ReviewIDChild(DataController.instance.parent.childrens[DataController.instance.parent.childrens.Count - 1]);
                                    }
                                    ResetAvatarsProfilesFields();
                                    HideWindowAddNewProfileChildren();
                                    ResetWindowsAddNewProfileChildren();
                                    DataController.instance.SaveUserData();
                                    // Log
                                        DataController.instance.EliminateLastChildrenLog();
                                        DataController.instance.SaveUserLogs();
                                    // Log

                                    break;
                                // On codes 0, 10, 2 and 503 the dialog stays open with its inputs.
                                // Each drops the pending log and then plays error audio, handles
                                // the expired session, plays the profile-limit audio, or shows the
                                // maintenance window.
                                case 0:
                                    Debug.LogError("<add><child> - ERROR Child " + newBoy.name);
                                    PlayError();
                                    // Log
                                        DataController.instance.EliminateLastChildrenLog();
                                    // Log
                                    break;
                                case 10:
                                    Debug.LogError("<add><child> - ERROR JWT Expired - NEED LOGIN");
                                    // Log
                                        DataController.instance.EliminateLastChildrenLog();
                                    // Log
                                    DataController.instance.HandleExpiredSession();
                                    break;
                                case 2:
                                    Debug.LogError("<add><child> - PROFILE CAPACITY EXCEEDED");
                                    PlayProfilesExceeded();
                                    // Log
                                        DataController.instance.EliminateLastChildrenLog();
                                    // Log
                                    break;
                                case 503:
                                    Debug.LogError("<add><child> - Maintenance");
                                    // Log
                                        DataController.instance.EliminateLastChildrenLog();
                                    // Log
                                    UIViewsController.instance.ShowWindowsMaintenance();
                                    break;
                                default:
                                break;
                            }
                        });
                        StartCoroutine(waitForRequestAddChild);
                    }else{
                        // Offline, the child is added locally only for parents; the kept log entry
                        // is what later tells the server about it.
                        if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                            DataController.instance.parent.childrens.Add(newBoy);
                        }
                        
                        ResetAvatarsProfilesFields();
                        HideWindowAddNewProfileChildren();
                        ResetWindowsAddNewProfileChildren();
                        
                        DataController.instance.SaveUserData();
                        // Log
                            DataController.instance.SaveUserLogs();
                        // Log
                    }
                });
                StartCoroutine(processAddChild);
            }else{
                //UIAdvice
                PlayMissingInputDataAdvice();
                if(inputNameChildren.text == ""){
                    UIViewsController.SetRedInputfield(nameChildren);
                }
                if(inputAgeChildren.text == ""){
                    UIViewsController.SetRedInputfield(ageChildren);
                }
            }  
        }
        /// <summary>
        /// Clearing touchContinue returns invalid fields to grey styling the next time the dialog
        /// opens.
        /// </summary>
        private void ResetWindowsAddNewProfileChildren(){
            touchContinue = false;
            inputNameChildren.text = "";
            inputAgeChildren.text = "";
        }
        /// <summary>
        /// Sets needAge, needName and readyDataChildren from the current inputs. An empty age
        /// counts as 0, which fails the range. Example: name "A" with empty age sets both flags and
        /// leaves the data not ready.
        /// </summary>
        private void CheckDataChildren(){
            touchContinue = true;
            needAge = false;
            needName = false;
            int cAge;
            if(inputAgeChildren.text == "") cAge = 0;
            else cAge = int.Parse(inputAgeChildren.text);
            if(!CheckAge(cAge)){
                needAge = true;
            }
            if(!CheckName(inputNameChildren.text)){
                needName = true;
            }
            if(!needAge && !needName){
                readyDataChildren = true;
            }else{
                readyDataChildren = false;
            }
        }
        /// <summary>
        /// Only counts characters, spaces included: "Al" passes, "A" and "" fail.
        /// </summary>
        private bool CheckName(string name){
            if(name.Length >= 2){
                return true;
            }else{
                
                return false;
            }
        }
        /// <summary>
        /// Colours the name field as the user types: green when valid, grey when invalid before the
        /// first submit, red when invalid after it.
        /// </summary>
        public void ReviewNameChildren(){
            if(CheckName(inputNameChildren.text)){
                UIViewsController.SetGreenInputfield(nameChildren);
            }else{
                if(!touchContinue){
                    UIViewsController.SetGreyInputfield(nameChildren);
                }else{
                    UIViewsController.SetRedInputfield(nameChildren);
                }
            }
        }
        /// <summary>
        /// Accepts ages 1 to 15 inclusive; 0 (also used for an empty field) and 16 are rejected.
        /// </summary>
        private bool CheckAge(int age){
            if(age >= 1 && age <= 15){
                return true;
            } 
            else{
                return false;
            }
        }
        /// <summary>
        /// Same colouring rule as ReviewNameChildren, for the age field. An empty field is scored
        /// as age 0 and so is never green.
        /// </summary>
        public void ReviewAgeChildren(){
            int cAge = 0;
            if(inputAgeChildren.text != ""){
               cAge = int.Parse(inputAgeChildren.text); 
            }else{
                cAge = 0;
            }
            if(CheckAge(cAge)){
                UIViewsController.SetGreenInputfield(ageChildren);
            }else{
                if(!touchContinue){
                    UIViewsController.SetGreyInputfield(ageChildren);
                }else{
                    UIViewsController.SetRedInputfield(ageChildren);
                }
            }
        }
        /// <summary>
        /// Creates five inactive swatches named CS1 to CS5 under the colour row. Each one is placed
        /// one swatch width plus 17% of it to the right of the previous. Example wB 600: size 80,
        /// start x -233.33, then -139.73, -46.13, 47.47, 141.07, 234.67. Green is then set as the
        /// default choice.
        /// </summary>
        private void PutColorAvatarsSelectors(){
            colorSelectors = new List<GameObject>();
            float iavatarWidth = sizeColorAvatarSelector*17/100;
            for (int i = 0; i < 5; i++){
                GameObject pavatarObject = Instantiate(colorAvatarSelector);
                pavatarObject.SetActive(false);
                pavatarObject.name = "CS" + (i+1);
                colorSelectors.Add(pavatarObject);
                SetParent(pavatarObject, contColorSelector, false);
                rTrans = pavatarObject.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(sizeColorAvatarSelector, sizeColorAvatarSelector); 
                initPosXColorSelector = initPosXColorSelector + sizeColorAvatarSelector + iavatarWidth;
                rTrans.localPosition = new Vector2(initPosXColorSelector, rTrans.localPosition.y);
            }
            RefreshColorPalette(WelveLorInfo.green);
        }

        /// <summary>
        /// Gives the main selector the chosen colour and fills the five swatches, in list order,
        /// with colours that differ from it and are not yet used. Example list A..F with C chosen:
        /// swatches get A, B, D, E, F. If fewer colours are free, the later swatches keep their
        /// previous colour.
        /// </summary>
        public void RefreshColorPalette(PleIQColor colorAvatar){
            PleIQColor cColorSelector;
            List<PleIQColor> lAvailableColors = WelveLorInfo.colorListAvatars;
            List<PleIQColor> lNotPutColors = new List<PleIQColor>();
            lNotPutColors.Add(colorAvatar);
            colorAvatarSelector.GetComponent<UIColorSelector>().colorSelector = colorAvatar;
            foreach(GameObject cCS in colorSelectors){
                for (int i = 0; i < lAvailableColors.Count; i++){
                    cColorSelector =  lAvailableColors[i];
                    if(!cColorSelector.name.Equals(colorAvatar.name) && lNotPutColors.Contains(cColorSelector) == false){
                        cCS.GetComponent<UIColorSelector>().colorSelector = cColorSelector;
                        cCS.GetComponent<Image>().color = cColorSelector.color;
                        lNotPutColors.Add(cColorSelector);
                        break;
                    }
                }
            }
        }
    #endregion

    public void HideRemoveConfirmationWindow(){
        contWindowsRemoveConfirmation.SetActive(false);
    }

    #region SECTION AVATARS PROFILES FIELDS
        /// <summary>
        /// Decides which list to draw. Parents need at least one child, otherwise only an error is
        /// logged. Schools use the selected course's pupils when idCourseSelected is set, or else
        /// the playing course's pupils; in the second case the course list is also rebuilt.
        /// </summary>
        private void SetProfilesFields(){
            if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                if(DataController.instance.parent.childrens.Count > 0){
                    SetAvatarsProfilesFieldsParent(DataController.instance.parent.childrens);
                }else{
                    Debug.LogError("<uimenuwindows><children> - Childrens < 0");
                }
            }else if(WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL")){
                // Passes when either a course is selected or the playing course has pupils, so a
                // selected course that is empty still reaches the builder and shows the
                // no-children text.
                if(idCourseSelected != "" || ChildrensController.instance.coursePlaying.children.Count > 0){
                    if(idCourseSelected != ""){
                        List<Children> childrenCourseSelected = new List<Children>();
                        childrenCourseSelected = DataController.instance.GetChildrenCourse(idCourseSelected);
                        if(childrenCourseSelected != null){
                            SetAvatarsProfilesFieldsSchool(childrenCourseSelected, nameCourseSelected);
                        }else{
                            Debug.LogError("<uimenuwindows><children> - childrenCourseSelected is null.");
                        }
                    }else{
                        SetAvatarsProfilesFieldsSchool(ChildrensController.instance.coursePlaying.children, ChildrensController.instance.coursePlaying.name);
                        SetCoursesProfilesFieldsSchool();
                    } 
                }else{
                    Debug.LogError("<uimenuwindows><children> - CoursePlaying children <= 0");
                }
            }
        }
        /// <summary>
        /// Builds one row per child. Rows are stepped 1.2 row heights apart from y 0, so for a
        /// 259.2 row the y values are 0, -311.04, -622.08. The container itself starts two row
        /// heights down.
        /// </summary>
        public void SetAvatarsProfilesFieldsParent(List<Children> childrens){
            Debug.Log("<uimenuwindows><children> - SetAvatarsProfilesFieldsParent()");
            float iposYAvatarProfileField = 0f;
            float ispaceYCProfile = hProfileField*1.2f;
            int numberProfileField = 0;
            contProfilesFields.sizeDelta = new Vector2(wCanvas, 0);
            contProfilesFields.localPosition = new Vector2(0, -hProfileField*2);
            float ibufferYbRe = -hProfileField/4;
            float iposYRemoveButton = -hProfileField*2 - hProfileField/2 + ibufferYbRe;
            // Add button rule: with 0 or 3 or more children it is hidden. With 1 or 2 children and
            // no licence it is shown. With the licence string compared here it is shown for 1
            // child and hidden for 2. With any other licence it is left as it was.
            if(isParent == true){
                if(childrens.Count >= 1 && childrens.Count < 3){
                    if(DataController.instance.parent.licenseType != null && DataController.instance.parent.licenseType != ""){
                        if(DataController.instance.parent.licenseType == "pleiq_home_cx"){
                            if(childrens.Count == 2){
                                buttonAddProfileInList.SetActive(false);
                            }else{
                                buttonAddProfileInList.SetActive(true);
                            }
                        }
                    }else{
                        buttonAddProfileInList.SetActive(true);
                    }
                }else{
                    buttonAddProfileInList.SetActive(false);
                }
            }
            profilesField = new List<UIMenuAvatarProfileField>(); 
            for(int i = 0; i < childrens.Count; i++){
                //Children created
                Children cChildren = childrens[i];
                //AvatarProfileField created - Avatar
                GameObject avatarProfileField = Instantiate(avatarProfileFieldParent);
                SetParent(avatarProfileField, contProfilesFields.gameObject, false);
                UIMenuAvatarProfileField avatarProfileFieldScript = new UIMenuAvatarProfileField();
                avatarProfileFieldScript = avatarProfileField.GetComponent<UIMenuAvatarProfileField>();
                profilesField.Add(avatarProfileFieldScript);                
                //Set basic variables AvatarProfileField - Avatar
                    avatarProfileFieldScript.numProfileField = numberProfileField;
                    avatarProfileFieldScript.avatar.SetAvatarColorBackground(cChildren.color);
                    avatarProfileFieldScript.code = cChildren.id;
                    avatarProfileFieldScript.nameShort = avatarProfileFieldScript.GetNameShort(cChildren.name);
                    avatarProfileFieldScript.nameInitialCompleted = cChildren.name;
                    avatarProfileFieldScript.inputNameChildren.text = avatarProfileFieldScript.nameShort;
                //Size and position AvatarProfileField - Avatar
                rTrans = avatarProfileField.GetComponent<RectTransform>();
                rTrans.sizeDelta = new Vector2(wProfileField, hProfileField);
                rTrans.localPosition = new Vector2(
                    0, iposYAvatarProfileField); 
                // The edit and remove buttons' starting positions are stored after layout so the
                // row can return them there after moving them.
                avatarProfileFieldScript.posEditButton = avatarProfileFieldScript.editButton.GetComponent<RectTransform>().localPosition;
                avatarProfileFieldScript.posRemoveButton = avatarProfileFieldScript.removeButton.GetComponent<RectTransform>().localPosition;

                // The profile currently set on the device gets a green edge and no remove button,
                // so the active child cannot be deleted from this list.
                if(WelveLorInfo.CHILD_SET_APP.Equals(cChildren.id)){
                    avatarProfileFieldScript.SetEdgeGreen();
                    avatarProfileFieldScript.HideRemoveButton();
                }
                //Size and position AvatarProfileField - Button Avatar
                rTrans = avatarProfileFieldScript.avatar.gameObject.GetComponent<RectTransform>();
                // The avatar is half the row height, square, and offset right by its own width
                // from the row's anchor.
                float iavatarWidth = hProfileField*50/100;
                rTrans.sizeDelta = new Vector2(iavatarWidth, iavatarWidth);
                rTrans.anchoredPosition = new Vector2(
                    iavatarWidth, 0);
                //Size and remove window and add button.
                rectButtonAddNProfile.localPosition = new Vector2(0, iposYRemoveButton);
                // The add button was just placed at the current slot, so after the loop it sits at
                // the slot of the last row. That slot starts at -2.75 row heights and drops 1.25
                // per row: for 2 rows of 259.2 it ends at -1036.8.
                iposYAvatarProfileField = iposYAvatarProfileField - ispaceYCProfile;
                iposYRemoveButton = iposYRemoveButton - hProfileField + ibufferYbRe;
                numberProfileField++;
            }
        }
        
        /// <summary>
        /// Saves an edited name when it differs from the row's old name. In parent mode it sends
        /// the change when online and the child exists on the platform; otherwise it saves locally
        /// and keeps the log. Outside parent mode only a new local object is given the name, and
        /// nothing is sent or saved.
        /// </summary>
        public void SaveNewNameChild()
        {
            if(profilesField != null){
                avp = profilesField[fieldPlaying];
                if(avp != null){
                    Debug.LogWarning(">> SaveNewNameChildren - Old Name: " + avp.oldName + " to Name Completed: "+ avp.nameInitialCompleted);
                    if(!avp.oldName.Equals(avp.nameInitialCompleted)){
                        childToChange = new Children();
                        if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                            if(DataController.instance.parent.childrens.Count > 0){
                                // childToChange is taken from the parent's list by fieldPlaying,
                                // which relies on the row order matching the list order.
                                childToChange = DataController.instance.parent.childrens[fieldPlaying];
                            }
                        }
                        childToChange.name = avp.nameInitialCompleted;
                        childToChange.ReviewFormatName();

                        if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                            //LOgs
                            DataController.instance.ReviewInitializedLogs();
                            // A "name" log entry is recorded before the connection check; the
                            // online reply handler removes it, while the local path saves it.
                            DataController.instance.logs.childrenlogs.Add(new ElvoNix.WelveLorLog_CHILD(childToChange.id, childToChange.name, "name"));
                            //LOgs
                            
                            IEnumerator processNameChild = WelveLorInfo.CheckInternetConnection(true, isConnected => {
                                if(isConnected && Children.ChildInPlataform(childToChange.id)){
                                    REST_Children rc = DataController.instance.GetComponent<REST_Children>();
                                    DataController.requestFrom = "MenuWindows";
                                    DataController.typeAction = "SaveNewNameChild";
                                    rc.UseLoader(true);
                                    UnityWebRequest requestSaveData = rc.PUT_RefreshDataChild_UWR(childToChange, "name");
                                    // The add-child wait routine is reused here for the rename
                                    // PUT. Its code becomes DataController.action, which Update
                                    // dispatches on.
                                    StartCoroutine(rc.WaitForRequest_AddChild_UWR(requestSaveData, code => {
                                        if(code == 1){
                                            DataController.action = 1;
                                        }else{
                                            DataController.action = code;
                                            Debug.LogError("ERROR");
                                        }
                                        DataController.haveResponse = true;
                                    }));                
                                }else{
                                    // Local save path, taken when offline or when the child is not
                                    // yet on the platform. oldName is updated so a repeat save
                                    // with the same name is skipped. The top UI is refreshed only
                                    // when the renamed child is the one stored as CHILD_SET.
                                    if(UIViewsController.instance.displayedWindowsLoading){
                                        UIViewsController.instance.HideWindowsLoading();
                                    }
                                    avp.oldName = avp.nameInitialCompleted;
                                    DataController.instance.SaveUserData();

                                    // Log
                                        DataController.instance.SaveUserLogs();
                                    // Log

                                    if(childToChange.id.Equals(PlayerPrefs.GetString("CHILD_SET"))){
                                        GameObject.Find("CanvasUI").GetComponent<UIController>().ChangeUIDataChildren();
                                    }
                                }
                            });
                            StartCoroutine(processNameChild);
                        }
                    }else{
                        Debug.Log("- Equal names, not make change.");
                    }
                }else{
                    Debug.LogError("- AVP NULL");
                }
            }else{
                Debug.LogError("- PF NULL");
            }
        }
        /// <summary>
        /// Applies the rename reply that Update dispatched. Code 1 copies the name and updated_at
        /// that REST_Children parsed from the reply into the parent's list, drops the log and
        /// saves. Codes 0, 2 and 10 restore the old name in both the child object and the row's
        /// text, and drop the log.
        /// </summary>
        private void ActionProcessNameChild(){
            switch(DataController.action){
                case 1:
                    avp.oldName = avp.nameInitialCompleted;
                    DataController.instance.parent.childrens[fieldPlaying].name = REST_Children.childParse.name;
                    DataController.instance.parent.childrens[fieldPlaying].updated_at = REST_Children.childParse.updated_at;
                    DataController.instance.SaveUserData();
                    // Log
                        DataController.instance.EliminateLastChildrenLog();
                        DataController.instance.SaveUserLogs();
                    // Log
                    if(childToChange.id.Equals(PlayerPrefs.GetString("CHILD_SET"))){
                        GameObject.Find("CanvasUI").GetComponent<UIController>().ChangeUIDataChildren();
                    }
                    break;
                case 0:
                    PlayError();
                    childToChange.name = avp.oldName;
                    avp.inputNameChildren.text = avp.oldName;
                    DataController.instance.EliminateLastChildrenLog();
                    break;
                case 2:
                    PlayChildNotFound();
                    childToChange.name = avp.oldName;
                    avp.inputNameChildren.text = avp.oldName;
                    DataController.instance.EliminateLastChildrenLog();
                    break;
                case 10:
                    childToChange.name = avp.oldName;
                    avp.inputNameChildren.text = avp.oldName;
                    DataController.instance.EliminateLastChildrenLog();                    
                    DataController.instance.HandleExpiredSession();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the confirmation dialog from the row at fieldPlaying, using the row's colour and
        /// its shortened displayed name. The row then binds the dialog's button named
        /// "Button_RemoveChildrenProfile", so that child must keep this exact name.
        /// </summary>
        public void DisplayWarningEliminateChild(){
            Debug.Log("<child> = DisplayWarningEliminateChild()");
            avp = profilesField[fieldPlaying];
            avatarWindowsRemoveConfirmation.GetComponent<UIAvatarModeCamera>().SetAvatarColorBackground(avp.avatar.color.name);
            textAvatarWindowRemoveConfirmation.GetComponent<Text>().text = avp.inputNameChildren.text;
            contWindowsRemoveConfirmation.SetActive(true);
            avp.AddEventOnClickButtonRemove(windowRemoveConfirmation.transform.Find("Button_RemoveChildrenProfile").gameObject);
        }
        /// <summary>
        /// Removes the child at fieldPlaying. In parent mode, with the fast internet check passing
        /// and the child on the platform, a DELETE is sent and the reply is handled later in
        /// ActionRemoveProfileChild. In all other cases the child is removed locally at once and
        /// its "deleted" log entry is kept.
        /// </summary>
        public void RemoveProfileChild(){
            Debug.Log("<child> = RemoveProfileChildren");
            if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                if(DataController.instance.parent.childrens.Count>0){
                    // idToDeleted is only refreshed for parents with at least one child; otherwise
                    // it keeps the id from the previous removal.
                    idToDeleted = DataController.instance.parent.childrens[fieldPlaying].id;
                }   
            }
            
            if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                //Log
                    DataController.instance.ReviewInitializedLogs();
                    DataController.instance.logs.childrenlogs.Add(new ElvoNix.WelveLorLog_CHILD(idToDeleted, "deleted"));       
                //Log
            }
            
            if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT") && WelveLorInfo.CheckInternetFast(true, true) && Children.ChildInPlataform(idToDeleted)){
                if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT")){
                    REST_Children rc = DataController.instance.GetComponent<REST_Children>();
                    DataController.requestFrom = "MenuWindows";
                    DataController.typeAction = "RemoveProfileChild";
                    UnityWebRequest requestDeleteChild = rc.DELETE_DeleteChild_UWR(idToDeleted);
                    rc.UseLoader(true);
                    // As with rename, the code becomes DataController.action, which
                    // ActionRemoveProfileChild acts on.
                    IEnumerator waitForRequestDeleteChild = rc.WaitForRequest_DeleteChild_UWR(requestDeleteChild, code => {
                        if(code == 1){
                            DataController.action = 1;
                        }else{
                            DataController.action = code;
                            Debug.LogError("ERROR");
                        }
                        DataController.haveResponse = true;
                        }
                    );
                    StartCoroutine(waitForRequestDeleteChild);
                }
            }else{
                // Local removal. The child's folder is deleted in a coroutine and the list entry
                // at fieldPlaying is removed. The data and the pending log are saved, and the row
                // is destroyed before the list is rebuilt. The child's stored logs are deleted
                // with a callback that does nothing.
                if(UIViewsController.instance.displayedWindowsLoading){
                    UIViewsController.instance.HideWindowsLoading();
                }
                if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT") && DataController.instance.parent.childrens.Count > 0){
                    StartCoroutine(DataController.instance.DeleteFolderChild(idToDeleted));
                    DataController.instance.parent.childrens.RemoveAt(fieldPlaying);
                }
                DataController.instance.SaveUserData();
                // Log
                DataController.instance.SaveUserLogs();
                // Log
                
                avp.button.onClick.RemoveListener(delegate {RemoveProfileChild();});
                Destroy(avp.gameObject);
                HideRemoveConfirmationWindow();
                ResetAvatarsProfilesFields();
                StartCoroutine(ElvoNix.WelveLorLogs.DeletedChildLogs(idToDeleted, done => {}));
            }
        }
        /// <summary>
        /// Runs from Update after the delete reply. Only code 1 removes the child locally, clears
        /// its stored logs and rebuilds the list.
        /// </summary>
        private void ActionRemoveProfileChild(){
            switch(DataController.action){
                case 1:
                    // The list entry is removed by index, so fieldPlaying must still point at the
                    // same child as when the request was sent.
                    if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT") && DataController.instance.parent.childrens.Count > 0){
                        StartCoroutine(DataController.instance.DeleteFolderChild(idToDeleted));
                        DataController.instance.parent.childrens.RemoveAt(fieldPlaying);
                    }
                    DataController.instance.SaveUserData();
                    
                    // Log
                    DataController.instance.EliminateLastChildrenLog();
                    DataController.instance.SaveUserLogs();
                    // Log
                    
                    Destroy(avp.gameObject);
                    HideRemoveConfirmationWindow();
                    ResetAvatarsProfilesFields();
                    StartCoroutine(ElvoNix.WelveLorLogs.DeletedChildLogs(idToDeleted, done => {}));
                    break;
                // On codes 0, 2 and 10 the child and its row stay. The confirmation dialog is left
                // open, and only the pending log entry is dropped.
                case 0:
                    PlayError();
                    // Log
                    DataController.instance.EliminateLastChildrenLog();
                    // Log
                    break;
                case 2:
                    PlayChildNotFound();
                    // Log
                        DataController.instance.EliminateLastChildrenLog();
                    // Log
                    break;
                case 10:
                    // Log
                    DataController.instance.EliminateLastChildrenLog();
                    // Log
                    DataController.instance.HandleExpiredSession();
                    break;
                default:
                    break;
            }
        }
    #endregion

    #region SECTION AVATARS COURSE FIELDS
        /// <summary>
        /// Rebuilds the course list. For each level it places a header row, then either a
        /// placeholder for an empty level or one row per course, with rows stepping downward. It
        /// then sizes the scroll content to fit. The course marked as set on the device gets a
        /// green edge.
        /// </summary>
        public void SetCoursesProfilesFieldsSchool(){
            levels = DataController.instance.school.levels;
            Debug.LogWarning("<uimenuwindows> = SetCoursesProfilesFieldsSchool - Levels: " + levels.Count);
            GameObject levelCourseField;
            GameObject courseField;
            GameObject emptyField;
            // Destroy is deferred to the end of the frame, so the children stay attached while
            // this loop runs and indexing by i reaches every one of them.
            for(int i = 0; i < contCoursesFields.transform.childCount;i++){
                Destroy(contCoursesFields.transform.GetChild(i).gameObject);    
            }
            firstDisplay = true;
            firstCourse = true;
            initialPosY = 0;
            initialCoursePosY = 0;
            spaceCourseField = 0;
            spaceLevelField = 0;
            hCourseField = 0;
            numCourses = 0; 
            contCoursesFields.sizeDelta = new Vector2(wCanvas, 0);
            contCoursesFields.localPosition = new Vector2(0, -hProfileField*2);
            coursesField = new List<UIMenuCourseProfileFieldSchool>(); 

            // numCourses adds each level's course count and is later increased by one for each
            // empty level, because an empty level takes one course slot in the scroll height.
            foreach(SchoolLevel cLevel in levels){
                numCourses = numCourses + cLevel.courses.Count;
                //LEVEL
                    //AvatarProfileField created - Avatar
                    levelCourseField = Instantiate(levelProfileFieldSchool);
                    levelCourseField.name = "Level_" +  cLevel.name;
                    SetParent(levelCourseField, contCoursesFields.gameObject, false);
                    UIMenuLevelFieldSchool levelCourseFieldScript = levelCourseField.GetComponent<UIMenuLevelFieldSchool>();
                    levelCourseFieldScript.nameLevel.text = DataController.instance.GetTextUI("ui_level") + " " + cLevel.name;
                    // These metrics are computed from the first level only, including the header
                    // name width (one character per half header height). Example: title 86.4 gives
                    // a header 54 high; a 7-character label is 189 wide, with the icon at x -105
                    // and the arrow at x 105.
                    if(firstDisplay){
                        hTextNameLevel = hTextTitle/1.6f;
                        wNameLevel = levelCourseFieldScript.nameLevel.text.Length*(hTextNameLevel/2);
                        initialPosY =  -hTextTitle;
                        spaceLevelField = hTextNameLevel * 2;
                        wImgLevel = hTextNameLevel/1.2f;
                        hImgLevel = hTextNameLevel/1.2f;
                        posXImgLevel = -wNameLevel / 1.8f;
                        wImgArrow = hTextNameLevel*70/100;
                        posXImgArrow = wNameLevel/1.8f;
                        initialCoursePosY = initialPosY - (spaceLevelField * 1 + spaceLevelField*0.6f);
                        // A course row is 1.4 profile rows high and rows step by that height plus
                        // about 26%. A school phone row of 129.6 gives a course row of 181.44 and
                        // a step of about 229.19.
                        hCourseField = hProfileField * 1.4f;
                        spaceCourseField = hCourseField + hCourseField/3.8f;
                        sizeImageCourse = hCourseField/1.5f;
                        hTextCourse = hCourseField/2.5f;
                        posXWordCourse = (sizeImageCourse*1.7f);
                        wNameCourse =  wBarButtons*60/100;
                        firstDisplay = false;
                    }
                    rTrans = levelCourseField.GetComponent<RectTransform>();
                    rTrans.sizeDelta = new Vector2(wCanvas, hTextNameLevel);
                    rTrans.localPosition = new Vector2(0, initialPosY);

                    levelCourseFieldScript.tName.sizeDelta = new Vector2(wNameLevel, hTextNameLevel);
                    levelCourseFieldScript.iLevel.sizeDelta = new Vector2(wImgLevel, hImgLevel);
                    levelCourseFieldScript.iLevel.localPosition = new Vector2(posXImgLevel, 0);
                    levelCourseFieldScript.iArrow.sizeDelta = new Vector2(wImgArrow, wImgArrow);
                    levelCourseFieldScript.iArrow.localPosition = new Vector2(posXImgArrow, 0);

                // An empty level gets a placeholder two header heights below its header, and the
                // position advances by one course step and two level spaces before the next
                // header.
                if(cLevel.courses.Count <= 0){
                    Debug.Log("Level " + cLevel.name + " need be filled.");
                    //EMPTY
                    emptyField = Instantiate(emptyLevelFieldSchool);
                    emptyField.name = "Level_Empty";
                    SetParent(emptyField, contCoursesFields.gameObject, false);
                    RectTransform rtEmpty = emptyField.GetComponent<RectTransform>();
                        rtEmpty.sizeDelta = new Vector2(wCanvas, hTextNameLevel);
                        rtEmpty.localPosition = new Vector2(0, initialPosY-(hTextNameLevel * 2));
                    RectTransform rtTextEmpty = emptyField.transform.GetChild(0).GetComponent<RectTransform>();
                    rtTextEmpty.sizeDelta = new Vector2(wCanvas, hTextNameLevel);
                    rtTextEmpty.localPosition = new Vector2(0,0);

                    // The empty level is counted as one course so the scroll height below reserves
                    // its slot.
                    numCourses++;
                    initialCoursePosY = initialCoursePosY - spaceCourseField;
                    initialPosY = initialCoursePosY + -spaceLevelField*2;
                }else{
                    // The first course of a level sits 0.9 course heights below its header, and
                    // each later one a full step lower. Example: header at -86.4 gives courses at
                    // about -249.7 and -478.9, and the next header at about -694.9.
                    foreach(SchoolCourse cCourse in cLevel.courses){
                        //Course created - Avatar
                        courseField = Instantiate(courseProlileFieldSchool);
                        courseField.name = "- Course_" +  cCourse.name;
                        SetParent(courseField, contCoursesFields.gameObject, false);
                        UIMenuCourseProfileFieldSchool courseFieldScript = courseField.GetComponent<UIMenuCourseProfileFieldSchool>();
                        courseFieldScript.inputNameCourse.text = cCourse.name;
                        courseFieldScript.id = cCourse.id;
                        courseFieldScript.name = cCourse.name;
                        coursesField.Add(courseFieldScript);
                        //Change green
                        if(WelveLorInfo.COURSE_SET_APP.Equals(cCourse.id)){
                            courseFieldScript.SetEdgeGreen();

                        }
                        //Course created Text
                        courseFieldScript.wordCourse.text = DataController.instance.GetTextUI("ui_course");
                        courseFieldScript.inputNameCourse.text = cCourse.name;
                        //Size and position AvatarProfileField - Course
                        if(firstCourse){
                            initialCoursePosY = initialPosY -  hCourseField*0.9f;
                            firstCourse = false;
                        }else{
                            initialCoursePosY = initialCoursePosY - spaceCourseField;
                        }
                        rTrans = courseField.GetComponent<RectTransform>();
                                rTrans.sizeDelta = new Vector2(wProfileField, hCourseField);
                                rTrans.localPosition = new Vector2(
                                    0, initialCoursePosY); 
                                courseFieldScript.iCourse.sizeDelta = new Vector2(sizeImageCourse, sizeImageCourse);
                                courseFieldScript.iCourse.anchoredPosition = new Vector2(
                                    sizeImageCourse, 0);

                                // The course label is sized by its character count at 1/1.8 of the
                                // text height per character. The name starts after the label plus
                                // 1.5 image widths. Example: text 72.58 high and a 5-character
                                // label give 201.6 width, so the name sits at x about 383.
                                wWordCourse = hTextCourse/1.8f * courseFieldScript.wordCourse.text.Length;

                                posXNameCourse = wWordCourse + sizeImageCourse*1.5f;
                                courseFieldScript.tCourse.sizeDelta = 
                                    new Vector2(wWordCourse, hTextCourse); 
                                courseFieldScript.tCourse.anchoredPosition = new Vector2(
                                    posXWordCourse, 0);
                                courseFieldScript.tName.sizeDelta = 
                                    new Vector2(wNameCourse, hTextCourse); 
                                courseFieldScript.tName.anchoredPosition = new Vector2(
                                    posXNameCourse, 0);
                                courseFieldScript.tPlaceholder.sizeDelta = 
                                    new Vector2(wNameCourse, hTextCourse); 
                                courseFieldScript.tPlaceholder.anchoredPosition = new Vector2(
                                    posXNameCourse, 0);
                    }
                    
                    // The next level header is placed two level spaces below the last course, and
                    // firstCourse is reset for the next level.
                    initialPosY = initialCoursePosY + -spaceLevelField*2;
                    firstCourse = true;
                }
            }

            // Content height is two level spaces per level, one course step per counted course,
            // and four profile rows of margin. Example: 2 levels and 3 courses with the numbers
            // above give 432 + 687.57 + 518.4 = 1637.97.
            sizeScroolY = levels.Count * (spaceLevelField*2) + numCourses*spaceCourseField + hProfileField*4;
            rTrans = scrollCourses.GetComponent<RectTransform>();
            rTrans.sizeDelta = new Vector2(wCanvas, sizeScroolY);
            firstDisplay = true;
        }
        /// <summary>
        /// Builds a numbered list of a course's pupils and shows the course name in the course tab.
        /// The first row sits 2.3 row heights down and later ones step 1.4 row heights. When the
        /// list is empty, only the no-children text is shown and the scroll content keeps its old
        /// size.
        /// </summary>
        public void SetAvatarsProfilesFieldsSchool(List<Children> childrens, string nameCourse){
            float iposYAvatarProfileField = -hProfileField*2.3f;
            float ispaceYCProfile = hProfileField * 1.4f;
            int numberProfileField = 0;
            float hsize;
            float hspace1 = 0;
            float wname = 0;
            float hname = 0;
            float wt = 0;
            float yn = 0;
            float xn = 0;
            float xt = 0;
            float xbe = 0;
            float xbr = 0;
            SetNameCourseLash(nameCourse);
            contProfilesFields.sizeDelta = new Vector2(wCanvas, 0);
            contProfilesFields.localPosition = new Vector2(0, -hProfileField*2);
            float ibufferYbRe = -hProfileField/4;
            float iposYRemoveButton = -hProfileField*3 - hProfileField/2 + ibufferYbRe;
            profilesField = new List<UIMenuAvatarProfileField>(); 

            if(childrens.Count > 0){
                textNotChildren.SetActive(false);
                for(int i = 0; i < childrens.Count; i++){
                    //Children created
                    Children cChildren = childrens[i];
                    //AvatarProfileField created - Avatar
                    GameObject avatarProfileField = Instantiate(avatarProfileFieldSchool);
                    // Rows are named and numbered from 1, while numProfileField stays 0-based to
                    // match the list index.
                    avatarProfileField.name = (i+1).ToString();
                    SetParent(avatarProfileField, contProfilesFields.gameObject, false);
                    UIMenuAvatarProfileField avatarProfileFieldScript = avatarProfileField.GetComponent<UIMenuAvatarProfileField>();
                    profilesField.Add(avatarProfileFieldScript);

                    //Set basic variables AvatarProfileField - Avatar
                        
                    avatarProfileFieldScript.numProfileField = numberProfileField;
                    avatarProfileFieldScript.nameShort = avatarProfileFieldScript.GetNameShortSchool(cChildren.name);
                    avatarProfileFieldScript.nameInitialCompleted = cChildren.name;
                    avatarProfileFieldScript.inputNameChildren.text = avatarProfileFieldScript.nameShort;
                    avatarProfileFieldScript.numberInList.text = (i+1).ToString() + ".";
                    avatarProfileFieldScript.avatar.SetAvatarColorBackground(cChildren.color);
                    avatarProfileFieldScript.code = cChildren.id;
                    //Size and position AvatarProfileField - Avatar
                    rTrans = avatarProfileField.GetComponent<RectTransform>();
                    rTrans.sizeDelta = new Vector2(wProfileField, hProfileField);
                    rTrans.anchoredPosition = new Vector2(
                        0, iposYAvatarProfileField); 
                    //Size and position AvatarProfileField - Sprite
                    rTrans = avatarProfileFieldScript.avatar.gameObject.GetComponent<RectTransform>();
                    // The avatar is 70% of the row height. Example: row 129.6 gives an avatar of
                    // 90.72 placed at x about 69.8.
                    hsize  = hProfileField*70/100;
                    rTrans.sizeDelta = new Vector2(hsize, hsize);
                    rTrans.anchoredPosition = new Vector2(
                        hsize/1.3f, 0);
                    // hspace1 is 0 only before the first row, so the text and button metrics are
                    // computed once and reused for every row. Example row 129.6: number at x 127,
                    // name at x 204.12, edit button at x -149.04, remove button at x -64.8.
                    if(hspace1 == 0){
                        hspace1 = hsize/1.5f;
                        wname = wProfileField*70/100;
                        hname = wProfileField*81/100;
                        yn = hProfileField*50/100;
                        xn = hsize*1.4f;
                        xt = hsize/2 + hsize*1.75f;
                        xbe = -(hProfileField*50/100)*2.3f;
                        xbr = -(hProfileField*50/100);
                    }
                    //AvatarProfileField - Number
                    avatarProfileFieldScript.tNumber.sizeDelta = new Vector2(hspace1, hspace1); 
                    avatarProfileFieldScript.tNumber.anchoredPosition = new Vector2(
                        xn, 0);
                    //AvatarProfileField - Text
                    avatarProfileFieldScript.tName.sizeDelta = new Vector2(wname, hspace1); 
                    avatarProfileFieldScript.tName.anchoredPosition = new Vector2(
                        xt, 0);
                    //AvatarProfileField - Text
                    avatarProfileFieldScript.tPlaceholder.sizeDelta = new Vector2(hname, hspace1); 
                    avatarProfileFieldScript.tPlaceholder.anchoredPosition = new Vector2(
                        xt, 0);
                    //AvatarProfileField - Edit Button
                    avatarProfileFieldScript.bEdit.sizeDelta = new Vector2(yn, yn); 
                    avatarProfileFieldScript.bEdit.anchoredPosition = new Vector2(
                        xbe, 0);
                    avatarProfileFieldScript.posEditButton = avatarProfileFieldScript.bEdit.anchoredPosition;
                    // AvatarProfileField - Remove Button
                    avatarProfileFieldScript.bRemove.sizeDelta = new Vector2(yn, yn); 
                    avatarProfileFieldScript.bRemove.anchoredPosition = new Vector2(
                        xbr, 0);
                    avatarProfileFieldScript.posRemoveButton = avatarProfileFieldScript.bRemove.anchoredPosition;
                    // As with parents, the pupil currently set on the device is marked green and
                    // cannot be removed.
                    if(WelveLorInfo.CHILD_SET_APP.Equals(cChildren.id)){
                        avatarProfileFieldScript.SetEdgeGreen();
                        avatarProfileFieldScript.HideRemoveButton();
                    }
                    //Size and remove window and add button.
                        iposYAvatarProfileField = iposYAvatarProfileField - ispaceYCProfile;
                        iposYRemoveButton = iposYRemoveButton - hProfileField + ibufferYbRe;
                    numberProfileField++;
                }
                    // Scroll content height is one step per pupil plus 2.5 steps of margin.
                    // Example: 10 pupils with a step of 181.44 give 2268.
                    float hAddSpace = childrens.Count * ispaceYCProfile + ispaceYCProfile*2.5f;
                    rTrans = scrollProfile.GetComponent<RectTransform>();
                    rTrans.sizeDelta = new Vector2(wCanvas, hAddSpace);
            }else{
                textNotChildren.SetActive(true);
            }
        }
            /// <summary>
            /// Re-marks every course row: green for the course set on the device, grey for all
            /// others.
            /// </summary>
            private void ReviewColorCoursesFields(){
                foreach(UIMenuCourseProfileFieldSchool uiCourse in coursesField){
                    if(WelveLorInfo.COURSE_SET_APP.Equals(uiCourse.id)){
                        uiCourse.SetEdgeGreen();
                    }else{
                        uiCourse.SetEdgeGrey();
                    }
                }
            }
            private void SetNameCourseLash(string n){
                string wc = DataController.instance.GetTextUI("ui_course");
                textNameCourseLash.text = n;
                textWordCourse.text = wc;
            }
            
        /// <summary>
        /// Destroys the course rows and clears their list before SetProfilesFields runs. For a
        /// school with no selected course, that call rebuilds the course list as well as the pupil
        /// list.
        /// </summary>
        public void ResetCoursesFields(){
            DestroyChilds(contCoursesFields.gameObject);
            if(coursesField != null){
                coursesField.Clear();
            }
            SetProfilesFields();

        }
    #endregion
    /// <summary>
    /// Called after every add, rename or remove, and on school profile views. It destroys all rows
    /// and rebuilds them from the current data, so the rows always follow the data rather than
    /// being patched one by one.
    /// </summary>
    public void ResetAvatarsProfilesFields(){
        DestroyChilds(contProfilesFields.gameObject);
        if(profilesField != null) profilesField.Clear();
        SetProfilesFields();
    }

    #region SECTION WINDOWS PROGRESS
        /// <summary>
        /// Each Display method turns on exactly one of the four canvas groups and resets its scroll
        /// to the stored start position. The progress panel is rebuilt on every visit. For
        /// non-school users the rating prompt is kept out of this panel.
        /// </summary>
        public void DisplayWindowsProgress()
        {
            DataController.instance.ANA.LogScreen("menu_progress_section");
            DataController.instance.ANA.LogScreenFB("progress_section");
            inViewProgress = true;
            scrollProgress.localPosition = initialPosScroll;
            ui.TurnOnCanvasGroup(canvasGroupWindowsProgress);
            ui.TurnOffCanvasGroup(canvasGroupWindowsProfile);
            ui.TurnOffCanvasGroup(canvasGroupWindowsCourses);
            ui.TurnOffCanvasGroup(canvasGroupWindowsAccount);
            uIMenuProgressSection.BuildSection();
            if(!DataController.instance.IsASchool()){
                UIMenuRatingSection.inZoneToDisplayWindows = false;
            }
        }
    #endregion
    #region SECTION WINDOWS PROFILE
        /// <summary>
        /// Schools rebuild the pupil list on each visit, so changes to the selected course show up
        /// here. The profile scroll becomes the shared scrollW.
        /// </summary>
        public void DisplayWindowsProfile()
        {
            DataController.instance.ANA.LogScreen("menu_profiles_section");
            DataController.instance.ANA.LogScreenFB("profiles_section");
            inViewProgress = false;
            if(DataController.instance.IsASchool()){
                ResetAvatarsProfilesFields();
            }
            scrollW = scrollWindowsProfile;
            scrollProfile.localPosition = initialPosScroll;
            ui.TurnOffCanvasGroup(canvasGroupWindowsProgress);
            ui.TurnOnCanvasGroup(canvasGroupWindowsProfile);
            ui.TurnOffCanvasGroup(canvasGroupWindowsCourses);
            ui.TurnOffCanvasGroup(canvasGroupWindowsAccount);
            if(!DataController.instance.IsASchool()){
                UIMenuRatingSection.inZoneToDisplayWindows = true;
            }
        }
    #endregion
    #region SECTION WINDOWS COURSES
        /// <summary>
        /// An empty idCourseSelected means "no course chosen", in which case SetProfilesFields
        /// falls back to the playing course.
        /// </summary>
        public static string idCourseSelected = "";
        public static string nameCourseSelected = "";
        public static bool setCourseFields = true;
        /// <summary>
        /// Unlike the other panels, this one logs no screen view and leaves the rating flag
        /// unchanged.
        /// </summary>
        public void DisplayWindowsCourses()
        {
            inViewProgress = false;
            scrollW = scrollWindowsCourses;
            scrollCourses.localPosition = initialPosScroll;
            ui.TurnOffCanvasGroup(canvasGroupWindowsProgress);
            ui.TurnOffCanvasGroup(canvasGroupWindowsProfile);
            ui.TurnOnCanvasGroup(canvasGroupWindowsCourses);
            ui.TurnOffCanvasGroup(canvasGroupWindowsAccount);
        }
        /// <summary>
        /// Clears the course selection before recolouring the rows, so that the profile list then
        /// falls back to the playing course.
        /// </summary>
        public void ShowCourses(){
            idCourseSelected = "";
            nameCourseSelected = "";
            ReviewColorCoursesFields();
            DisplayWindowsCourses();
        }
    #endregion
    #region SECTION WINDOWS ACCOUNT
    /// <summary>
    /// The sync button is refreshed on every visit. The section content is refreshed only once it
    /// has been built, which ResizeView does during the first layout.
    /// </summary>
    public void DisplayWindowsAccount()
        {
            DataController.instance.ANA.LogScreen("menu_account_section");
            DataController.instance.ANA.LogScreenFB("account_section");
            inViewProgress = false;
            uIMenuAccountSection.RefreshButtonSynchronization();
            if(uIMenuAccountSection.builded){
                uIMenuAccountSection.RefreshAccountSection();
            }
            scrollAccount.localPosition = initialPosScroll;
            ui.TurnOffCanvasGroup(canvasGroupWindowsProgress);
            ui.TurnOffCanvasGroup(canvasGroupWindowsProfile);
            ui.TurnOffCanvasGroup(canvasGroupWindowsCourses);
            ui.TurnOnCanvasGroup(canvasGroupWindowsAccount);
            if(!DataController.instance.IsASchool()){
                UIMenuRatingSection.inZoneToDisplayWindows = true;
            }
        }
    #endregion
     ///////AUDIOS///////
        #region SECTION AUDIOS
            public void PlayNeedInternet(){
                // Each Play helper passes a fixed clip path under the companion's login and
                // sign-up folder to PlayAudio.
                PlayAudio("Companion/Login SignUp/" + "Internet_Need");
            }
            public void PlayMissingInputDataAdvice(){
                PlayAudio("Companion/Login SignUp/" + "Missing_Input_Data");
            }
            public void PlayError(){
                PlayAudio("Companion/Login SignUp/" + "Error");
            }       
            public void PlayProfilesExceeded(){
                PlayAudio("Companion/Login SignUp/" + "Profile_Child_Limit");
            }
            public void PlayChildNotFound(){  
                PlayAudio("Companion/Login SignUp/" + "Profile_Child_Not_Exist");
            }
            /// <summary>
            /// Plays every clip on the first audio source. A clip already playing is stopped first,
            /// so a new message always replaces the previous one instead of overlapping it.
            /// </summary>
            public void PlayAudio(string path){
                if(sounds[0].isPlaying == true){
                    sounds[0].Stop();
                }
                sounds[0].clip = GetAudioClip(path, "ALL");
                sounds[0].Play();
            }
        #endregion
}
