/*
 * Builds the scrollable account menu at runtime and ties each row back to this component.
 * BuildSection merges the four inspector lists into listItem and sizes rows from the screen width.
 * It then creates a prefab for each entry, drops the rows that the account or app state hides,
 * stacks the rest downward in contentScrollView and passes each one to ReviewItemFuction to bind
 * its behaviour. ReviewItemFuction links the AR mode switches into one group of selectors and
 * stores the synchronization row, which RefreshButtonSynchronization relabels later.
 * RefreshAccountSection depends on BuildSection having run, since extendeds is created only there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMenuAccountSection : MonoBehaviour
{
    public UIController uiMain;
    /// <summary>
    /// Supplies the rating section that BuildSection asks whether the rating row should be shown.
    /// </summary>
    public UIMenuWindows menu;
    [HideInInspector]
    public List<InfoItemAccount> listItem;
    public List<InfoItemAccount> headerItems;
    public List<InfoItemAccount> modeARItems;
    public List<InfoItemAccount> configurationAppItems;
    public List<InfoItemAccount> moreInfoItems;
    public GameObject objHeaderAccountParent;
    public GameObject objHeaderAccountSchool;
    public GameObject objItemNormal;
    public GameObject objItemExtended;
    public GameObject objItemExtendedDouble;
    public GameObject objItemTitle;
    public GameObject objLineItem;
    public GameObject canvasContentActivities;
    public GameObject canvasContentLicense;
    /// <summary>
    /// Parent of every row and divider; BuildSection sets its height after the last row is placed.
    /// </summary>
    public RectTransform contentScrollView;
    /// <summary>
    /// Row heights and the line size are set in BuildSection from the screen width and read by its
    /// layout loop; they stay zero until it runs.
    /// </summary>
    float hHeader;
    float hItemNormal;
    float hItemExtended;
    float hItemTitle;
    float hLine;
    float wLine;
    GameObject currentItem;
    RectTransform rectItem;
    RectTransform rectLine;
    UIItemAccount uIItemAccount;
    /// <summary>
    /// Layout cursor holding the top y of the next row; it starts at the initialPosY argument and
    /// only decreases as rows are placed.
    /// </summary>
    float posYItem;
    float wItem;
    /// <summary>
    /// Set for each entry: true for normal, extended and extended-double rows, which get a divider
    /// line drawn under them.
    /// </summary>
    bool needLine;
    [HideInInspector]
    public UIItemAccountExtended itemModePleIQ;
    [HideInInspector]
    public UIItemAccountExtendedDouble itemModePleIQDouble;
    [HideInInspector]
    public UIItemAccountExtended itemModeCalbenix;
    [HideInInspector]
    public bool modePleIQEnabled;
    [HideInInspector]
    public bool modeCalbenixEnabled;
    public GameObject windowsCodeActivationPleIQ;
    /// <summary>
    /// Each activation window gets a back reference to this section when its mode row is built.
    /// </summary>
    public UIWindowsCodeActivationWelveLor windowsCAP;
    public GameObject windowsCodeActivationCalbenix;
    public UIWindowsCodeActivationCalbenix windowsCalbenix;
    public bool builded;
    /// <summary>
    /// Null until BuildSection runs; RefreshAccountSection walks it to redraw the mode dots.
    /// </summary>
    List<UIItemAccountExtended> extendeds;
    /// <summary>
    /// Counts the mode switches bound so far, so ReviewItemFuction can tell the first, second and
    /// third apart.
    /// </summary>
    int numSwichModeAR;
    UIPointSelectorModeAR firstSelectorModeAR;
    UIPointSelectorModeAR secondSelectorModeAR;
    UIPointSelectorModeAR thirdSelectorModeAR;
    /// <summary>
    /// Kept so RefreshButtonSynchronization can relabel the synchronization row after the build.
    /// </summary>
    UIItemAccountNormal itemSynchronization;
    /// <summary>
    /// Scratch references reused by the ReviewItemFuction cases; they point at the last row of
    /// their kind that was configured.
    /// </summary>
    UIItemAccountNormal normal;
    UIItemAccountExtended extended;
    UIItemAccountExtendedDouble extendedDouble;
    //AUDIO
    public AudioSource audioTouchEffect;

    /// <summary>
    /// Lays out each entry of the merged list below initialPosY, in list order, and sizes the
    /// scroll content to fit.
    /// </summary>
    public void BuildSection(float initialPosY)
    {
        builded = true;
        listItem.AddRange(headerItems);
        listItem.AddRange(modeARItems);
        listItem.AddRange(configurationAppItems);
        listItem.AddRange(moreInfoItems);

        float width = DataController.instance.width;
        float height = DataController.instance.height;

        // Every size scales from the width. For width 1000 on a phone: wItem 950, hHeader 250,
        // hItemNormal 127.5, hItemExtended 200, hItemTitle 114.75, hLine 2.55, wLine 900. On a
        // tablet: wItem and wLine 800, hHeader 150, hItemNormal 76.5, hItemExtended 120.
        if (WelveLorInfo.IsTablet())
        {
            wItem = width * 0.8f;
            hHeader = width *0.15f;
            hItemNormal = hHeader * 0.51f;
            hItemExtended = hHeader * 0.8f;
            hItemTitle = hItemNormal * 0.9f;
            hLine = hItemNormal * 0.02f;
            wLine = wItem;
        }
        else
        {
            wItem = width * 0.95f;
            hHeader = width * 0.25f;
            hItemNormal = hHeader * 0.51f;
            hItemExtended = hHeader * 0.8f;
            hItemTitle = hItemNormal * 0.9f;
            hLine = hItemNormal * 0.02f;
            wLine = width * 0.9f;
        }
        posYItem = initialPosY;
        float currentH = 0f;
        // Reset so that the mode switches of this build are numbered from zero.
        numSwichModeAR = 0;
        extendeds = new List<UIItemAccountExtended>();
        // True after all checks means the entry is hidden; it is cleared for each entry, and a
        // later check overwrites an earlier one.
        bool contin;
        foreach (InfoItemAccount item in listItem)
        {
            contin = false;
            needLine = false;
                // Picks the prefab and row height from the entry's layout type.
                switch (item.type)
                {
                case TYPE_ITEM_ACCOUT.HEADER:
                    // Schools get their own header prefab at 1.3 times the height, which is 325
                    // for width 1000 on a phone.
                    if (DataController.instance.IsASchool())
                    {
                        currentItem = Instantiate(objHeaderAccountSchool);
                        currentH = hHeader * 1.3f;
                    }
                    else
                    {
                        currentItem = Instantiate(objHeaderAccountParent);
                        currentH = hHeader;
                    }
                    // The header is filled from the current account before it is placed.
                    currentItem.GetComponent<UIHeaderAccountItem>().SetInfoAccount();
                    break;
                case TYPE_ITEM_ACCOUT.ITEM_TITLE:
                    currentItem = Instantiate(objItemTitle);
                    currentH = hItemTitle;
                    break;
                case TYPE_ITEM_ACCOUT.ITEM_NORMAL:
                    currentItem = Instantiate(objItemNormal);
                    currentH = hItemNormal;
                    needLine = true;
                    break;
                // The appType branches run before the visibility checks below. A row that is later
                // skipped still sets itemModePleIQ or itemModeCalbenix and joins extendeds, and its
                // instance is never parented to the scroll view.
                case TYPE_ITEM_ACCOUT.ITEM_EXTEND:
                    currentItem = Instantiate(objItemExtended);
                    currentH = hItemExtended;
                    needLine = true;
                    switch (item.appType)
                    {
                        // The row is enabled for every school; for other accounts only with a
                        // license or with cubes activated by code.
                        case APPTYPE.WELVELOR:
                            itemModePleIQ = currentItem.GetComponent<UIItemAccountExtended>();
                            extendeds.Add(itemModePleIQ);
                            windowsCAP.uIMenuAccountSection = this;
                            itemModePleIQ.appType = APPTYPE.WELVELOR;
                            itemModePleIQ.menuAccountSection = this;
                            Debug.Log("<mode> PLEIQ - " + DataController.instance.HavePleIQLicense().ToString() + " " + DataController.instance.HavePleIQCubesByCodes().ToString());
                            if (DataController.instance.IsASchool())
                            {
                                itemModePleIQ.SetEnabledMode();
                                modePleIQEnabled = true;
                            }
                            else if (DataController.instance.HavePleIQLicense() || DataController.instance.HavePleIQCubesByCodes())
                            {
                                itemModePleIQ.SetEnabledMode();
                                modePleIQEnabled = true;
                            }
                            else
                            {
                                itemModePleIQ.SetDisabledMode();
                                modePleIQEnabled = false;
                            }
                            break;
                        // CX reuses itemModePleIQ and only sets appType, so if a WELVELOR row was
                        // built earlier the field now points at this row.
                        case APPTYPE.CX:
                            itemModePleIQ = currentItem.GetComponent<UIItemAccountExtended>();
                            extendeds.Add(itemModePleIQ);
                            itemModePleIQ.appType = APPTYPE.CX;
                            break;
                        // Enabled only when the account has Calbenix products.
                        case APPTYPE.CALBENIX:
                            itemModeCalbenix = currentItem.GetComponent<UIItemAccountExtended>();
                            extendeds.Add(itemModeCalbenix);
                            windowsCalbenix.uIMenuAccountSection = this;
                            itemModeCalbenix.appType = APPTYPE.CALBENIX;
                            itemModeCalbenix.menuAccountSection = this;
                            if (DataController.instance.HaveProductsCalbenix())
                            {
                                itemModeCalbenix.SetEnabledMode();
                                modeCalbenixEnabled = true;
                            }
                            else
                            {
                                itemModeCalbenix.SetDisabledMode();
                                modeCalbenixEnabled = false;
                            }
                            break;
                    }
                    break;
                case TYPE_ITEM_ACCOUT.ITEM_EXTEND_DOUBLE:
                    currentItem = Instantiate(objItemExtendedDouble);
                    currentH = hItemExtended;
                    needLine = true;
                    break;

                }
            // The Calbenix mode row is hidden for schools.
            if (item.type == TYPE_ITEM_ACCOUT.ITEM_EXTEND && item.appType == APPTYPE.CALBENIX) {
                if (DataController.instance.IsASchool())
                {
                    contin = true;
                }
                else
                {
                    contin = false;
                }
            }
            // The language row shows only for a parent who has the license.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.LANGUAGE)
            {
                if (DataController.instance.IsAParent () && DataController.instance.HavePleIQLicense()) {
                    contin = false;
                } else {
                    contin = true;
                }
            }
            // The rating row shows unless the rating section reports the user as disabled.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.RATE_APP)
            {
                if(!menu.menuRatingSection.DisabledUser())
                {
                    contin = false;
                }
                else
                {
                    contin = true;
                }
            }
            // The role row is hidden for schools.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.ROLE)
            {
                if (DataController.instance.IsASchool())
                {
                    contin = true;
                }
                else
                {
                    contin = false;
                }
            }
            // The notifications row is shown only while Firebase is enabled.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.NOTIFICATIONS)
            {
                if (DataController.isEnabledFirebase)
                {
                    contin = false;
                }
                else
                {
                    contin = true;
                }
            }
            // The ELIMINATE row is never shown.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.ELIMINATE)
            {
                contin = true;
            }
            // Hidden when the running app type is CX; otherwise the earlier result stands.
            if (item.typeFuction == TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY)
            {
                if (DataController.appType == APPTYPE.CX) {
                    contin = true;
                }

            }
            // A hidden entry takes no space: the cursor does not move and ReviewItemFuction is not
            // called for it.
            if(!contin)
            {
                rectItem = currentItem.GetComponent<RectTransform>();
                // Passing false for worldPositionStays keeps the prefab's local layout rather than
                // its world position when it moves under the scroll content.
                rectItem.transform.SetParent(contentScrollView, false);

                rectItem.sizeDelta = new Vector2(wItem, currentH);
                rectItem.anchoredPosition = new Vector2(0f, posYItem);

                uIItemAccount = currentItem.GetComponent<UIItemAccount>();

                // Title text is set only when an id is given; otherwise the prefab keeps its own
                // text.
                if (!string.IsNullOrEmpty(item.idTitle))
                    uIItemAccount.text.text = DataController.instance.GetTextUI(item.idTitle);

                // Extended rows always get a description looked up from idDesc, even when idDesc
                // is empty.
                if (item.type == TYPE_ITEM_ACCOUT.ITEM_EXTEND)
                {
                    currentItem.GetComponent<UIItemAccountExtended>().textExtended.text = DataController.instance.GetTextUI(item.idDesc);
                }
                else if (item.type == TYPE_ITEM_ACCOUT.ITEM_EXTEND_DOUBLE)
                {
                    currentItem.GetComponent<UIItemAccountExtendedDouble>().textExtended.text = DataController.instance.GetTextUI(item.idDesc);
                }

                // Unity's object truth test: the icon is replaced only when the entry has one
                // assigned.
                if (item.imgIcon)
                    uIItemAccount.icon.sprite = item.imgIcon;

                // Each visible row moves the cursor down by its height plus hLine. With a line,
                // the divider sits right under the row: a phone normal row at 0 with width 1000
                // puts its line at -127.5 and the next row at -130.05. Without a line, the same
                // gap is left empty.
                if (needLine)
                {
                    posYItem += -currentH;

                    GameObject lineItem = Instantiate(objLineItem);
                    rectLine = lineItem.GetComponent<RectTransform>();
                    rectLine.transform.SetParent(contentScrollView, false);
                    rectLine.sizeDelta = new Vector2(wLine, hLine);
                    rectLine.anchoredPosition = new Vector2(0f, posYItem);

                    posYItem += -hLine;
                }
                else
                {
                    posYItem += -currentH + -hLine;
                }

                // Binding runs after the text is set, so a case such as VERSION can overwrite that
                // text.
                ReviewItemFuction(item, currentItem);

            }

        }
        // Content height comes from the final cursor: a posYItem of -1100 gives 1100 / 2.2 = 500.
        contentScrollView.sizeDelta = new Vector2(width, (posYItem * -1) / 2.2f);
    }

    /// <summary>
    /// Redraws the dot of each extended row's point selector. Does nothing before BuildSection, and
    /// skips rows that were destroyed, which Unity compares as equal to null.
    /// </summary>
    public void RefreshAccountSection()
    {
        Debug.Log("<account><ui> - RefreshAccountSection()");
        if(extendeds != null)
        {
            foreach (var item in extendeds)
            {
                if(item != null)
                {
                    item.pointSelector.GetComponent<UIPointSelectorModeAR>().ReviewCurrentModeAR();
                }
            }
        }
    }

    /// <summary>
    /// Binds a placed row to its behaviour by typeFuction. Most cases set typeItem and menuAccount
    /// on the row component so its handler can call back into this section; a function with no case
    /// gets nothing.
    /// </summary>
    public void ReviewItemFuction(InfoItemAccount info, GameObject obj)
    {
        switch (info.typeFuction)
        {
            case TYPE_FUCTION_ACCOUT.SWICTH_MODE_AR:
                extended = obj.GetComponent<UIItemAccountExtended>();
                extended.typeItem = TYPE_FUCTION_ACCOUT.SWICTH_MODE_AR;
                extended.menuAccount = this;
                // The point selector is turned on before its mode component is read and given the
                // UI controller.
                extended.EnablePointSelector();
                UIPointSelectorModeAR modeARSelector = extended.pointSelector.GetComponent<UIPointSelectorModeAR>();
                modeARSelector.ui = uiMain;
                // Modes are assigned in build order: the first visible switch is cubes, the second
                // books, the third Calbenix. Each selector keeps a list of the others so that one
                // touch can refresh them all. The second and third cases read firstSelectorModeAR
                // and secondSelectorModeAR, so the earlier switches must already exist.
                if (numSwichModeAR == 0)
                {
                    firstSelectorModeAR = modeARSelector;
                    firstSelectorModeAR.mode = ARDISPLAY.CUBES;
                    firstSelectorModeAR.othersSelectors = new List<UIPointSelectorModeAR>();

                }
                else if (numSwichModeAR == 1)
                {
                    secondSelectorModeAR = modeARSelector;
                    secondSelectorModeAR.mode = ARDISPLAY.BOOKS;
                    secondSelectorModeAR.othersSelectors = new List<UIPointSelectorModeAR>();
                    secondSelectorModeAR.othersSelectors.Add(firstSelectorModeAR);
                    firstSelectorModeAR.othersSelectors.Add(secondSelectorModeAR);
                }
                else if (numSwichModeAR == 2)
                {
                    thirdSelectorModeAR = modeARSelector;
                    thirdSelectorModeAR.mode = ARDISPLAY.CALBENIX;
                    thirdSelectorModeAR.othersSelectors = new List<UIPointSelectorModeAR>();
                    thirdSelectorModeAR.othersSelectors.Add(firstSelectorModeAR);
                    thirdSelectorModeAR.othersSelectors.Add(secondSelectorModeAR);

                    firstSelectorModeAR.othersSelectors.Add(thirdSelectorModeAR);
                    secondSelectorModeAR.othersSelectors.Add(thirdSelectorModeAR);


                }
                // The new dot is drawn at once, and the counter moves on only after the links are
                // made.
                modeARSelector.ReviewCurrentModeAR();
                numSwichModeAR++;

                break;

            // The row is stored in itemSynchronization first, because RefreshButtonSynchronization
            // writes through that field.
            case TYPE_FUCTION_ACCOUT.SYNCHRO:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.SYNCHRO;
                normal.menuAccount = this;
                itemSynchronization = normal;
                RefreshButtonSynchronization();
                break;

            case TYPE_FUCTION_ACCOUT.LANGUAGE:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.LANGUAGE;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.CONTENT:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.CONTENT;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.BREAK_TIME:
                extendedDouble = obj.GetComponent<UIItemAccountExtendedDouble>();
                extendedDouble.typeItem = TYPE_FUCTION_ACCOUT.BREAK_TIME;
                extendedDouble.menuAccount = this;
                extendedDouble.EnableCheckmark();
                UICheckmarkEnabled breakTime = extendedDouble.checkmark.GetComponent<UICheckmarkEnabled>();
                breakTime.type = UICheckmarkEnabled.TYPE_CHECKMARK.BREAK_TIME;
                // A stored value of 2 means off; any other value, including the default 0 when the
                // key is missing, shows the checkmark as on.
                if (PlayerPrefs.GetInt("BREAK_TIME_ACTIVED", 0) == 2)
                    breakTime.SetDisabled();
                else
                    breakTime.SetEnabled();
                break;
            case TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY:
                extendedDouble = obj.GetComponent<UIItemAccountExtendedDouble>();
                extendedDouble.typeItem = TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY;
                extendedDouble.menuAccount = this;
                extendedDouble.EnableCheckmark();
                UICheckmarkEnabled continueActivity = extendedDouble.checkmark.GetComponent<UICheckmarkEnabled>();
                continueActivity.type = UICheckmarkEnabled.TYPE_CHECKMARK.CONTINUE_ACTIVITY;
                // Same rule as break time, applied to its own key.
                if (PlayerPrefs.GetInt("CONTINUE_ACTIVITY_ACTIVED", 0) == 2)
                    continueActivity.SetDisabled();
                else
                    continueActivity.SetEnabled();
                break;
            case TYPE_FUCTION_ACCOUT.COUNTRY:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.COUNTRY;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.ROLE:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.ROLE;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.LOGOUT:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.LOGOUT;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.FAQ:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.FAQ;
                normal.menuAccount= this;
                break;
            case TYPE_FUCTION_ACCOUT.TUTORIAL:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.TUTORIAL;
                normal.menuAccount = this;
                break;
            // VERSION rows get no typeItem or back reference; the label set in BuildSection is
            // replaced by the title, a hyphen and Application.version.
            case TYPE_FUCTION_ACCOUT.VERSION:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.text.text = DataController.instance.GetTextUI(info.idTitle) + " - " + Application.version;
                break;
            case TYPE_FUCTION_ACCOUT.RATE_APP:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.RATE_APP;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.LICENSE:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.LICENSE;
                normal.menuAccount = this;
                // The expired notice is visible only when the parent's license has expired.
                normal.adviceExpired.SetActive(DataController.instance.parent.HaveLicenseExpired());
                break;
            case TYPE_FUCTION_ACCOUT.NOTIFICATIONS:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.NOTIFICATIONS;
                normal.menuAccount = this;
                break;
            case TYPE_FUCTION_ACCOUT.ELIMINATE:
                normal = obj.GetComponent<UIItemAccountNormal>();
                normal.typeItem = TYPE_FUCTION_ACCOUT.ELIMINATE;
                normal.menuAccount = this;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Labels the synchronization row as needing sync while logs are held and as done otherwise.
    /// Needs a SYNCHRO row to have been built, since itemSynchronization is set only there.
    /// </summary>
    public void RefreshButtonSynchronization()
    {
        if (ElvoNix.WelveLorLogs.HaveLogs())
            itemSynchronization.text.text = DataController.instance.GetTextUI("ui_data_synchro_need");
        else
            itemSynchronization.text.text = DataController.instance.GetTextUI("ui_data_synchro_done");
    }

    /// <summary>
    /// Plays the touch sound only when an AudioSource is assigned.
    /// </summary>
    public void PlayTouchEffect()
    {
        if (audioTouchEffect != null)
        {
            audioTouchEffect.Play();
        }
    }
}
