/*
 * Opens a window listing the activities of one hub, named by the string passed in. ResizeUI sizes
 * the window, header and content from screen size and the device class, and sets the cards per
 * row. It must run before BuildActivitySectionInHub, which reads those values. The builder clears
 * the old cards and collects activities from every hub whose type matches, ignoring case, that are
 * enabled for the current language. It lays them out in rows of `numCardByRow` and pads the last
 * row with emptied cards. TouchExitButton hides the window's canvas group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsAccessHubActivitiesDeeplink : MonoBehaviour
{
    [Header("UI")]
    public CanvasGroup canvasGroup;
    public RectTransform circleHeader;

    public RectTransform windows;
    public RectTransform windowsContainer;
    public RectTransform header;
    public RectTransform contentActivities;

    [Header("Activities Section")]
    public GameObject headerActivities;
    public Text textHeaderActivities;
    public RectTransform contentScrollActivities;

    [Header("Colours")]
    public Color colorSelected;

    [Header("UI - Prefabs")]
    public GameObject rowPhone;
    public GameObject rowTablet;
    public GameObject cardActivityPhone;
    public GameObject cardActivityTablet;

    float wW;
    float hW;
    float sizeCircle;

    /// <summary>
    /// Set by ResizeUI; it is the row height used to stack rows and size the scroll content.
    /// </summary>
    [HideInInspector]
    public float hRowActivity;

    [HideInInspector]
    public float wRowActivity;

    int numCardByRow;
    bool isTablet;
    float hHeader;

    GameObject newRow;
    GameObject newCard;

    RectTransform rectRow;

    List<ActivityInfo> listOrdered;
    List<string> listName;

    /// <summary>
    /// Example on a tablet with a screen width of 1000: the window is 700 wide, the circle 140, the
    /// header 56, and rows 490 by 210 with 3 cards each. Phones use 2 cards per row and larger
    /// ratios.
    /// </summary>
    public void ResizeUI()
    {
        if (WelveLorInfo.IsTablet())
        {
            wW = WelveLorInfo.screenWidth * 70f / 100f;
            hW = WelveLorInfo.screenHeight * 58f / 100f;
            sizeCircle = wW * 20f / 100f;

            numCardByRow = 3;
            hRowActivity = wW * 30f / 100f;
            wRowActivity = wW * 70f / 100f;
            hHeader = sizeCircle * 40f / 100f;

            isTablet = true;

        }
        else
        {
            wW = WelveLorInfo.screenWidth * 85f / 100f;
            hW = WelveLorInfo.screenHeight * 60f / 100f;
            sizeCircle = wW * 30f / 100f;

            numCardByRow = 2;
            hRowActivity = wW * 45f / 100f;
            wRowActivity = wW * 80f / 100f;
            hHeader = sizeCircle * 40f / 100f;

            isTablet = false;
        }

        windows.sizeDelta = new Vector2(wW, hW);
        circleHeader.sizeDelta = new Vector2(sizeCircle, sizeCircle);

        float marginTop = 0f;

        marginTop = hHeader;

        header.gameObject.SetActive(true);
        header.sizeDelta = new Vector2(wW, hHeader);
        // The header sits 1.5 header heights below the top, 84 in the tablet example.
        header.anchoredPosition = new Vector2(0f, (-marginTop * 1.5f));

        float h = 0f;

        h = (-hHeader - (marginTop * 1.3f));

        // The content view takes the container height minus 1.15 × |h|; in the tablet example h =
        // -128.8, so 148.12 is taken off.
        float sizeC = windowsContainer.rect.height + (h * 1.15f);

        SetParametersContentsViews(contentActivities, sizeC, h);
    }

    void SetParametersContentsViews(RectTransform r, float sc, float sh)
    {
        r.sizeDelta = new Vector2(wW, sc);
        r.anchoredPosition = new Vector2(0f, sh * 1.15f);
    }

    public void ShowWindowsHubActivitiesDeeplink(string s)
    {
        ResizeUI();

        // ResizeUI runs first so the card count and row sizes are set before the build.
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);

        CleanContentScroll(contentScrollActivities);
        WelveLorInfo.SetColorsIntelligences();

        BuildActivitySectionInHub(s);
        ShowContentActivities();

        // Moves the activities header to the first sibling position, making it first in layout and
        // draw order among its siblings.
        headerActivities.transform.SetAsFirstSibling();
    }

    public void ShowContentActivities()
    {
        contentActivities.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the previous rows so each open rebuilds the list from scratch.
    /// </summary>
    void CleanContentScroll(RectTransform rect)
    {
        if (rect.transform.childCount > 0)
        {
            Experience uiViewExperience = new Experience();
            uiViewExperience.DestroyChilds(rect.gameObject);
        }
    }

    public void BuildActivitySectionInHub(string hub)
    {
        Debug.Log("<deeplink><activities> BuildActivitySectionInHub()");
        List<ActivitiesCXInfo> hubsCX = WelveLorInfo.instance.accessInfo.hubsCX;
        // Called on the shared hub list before it is read below.
        DataController.instance.AddCaligrafia(hubsCX);

        float posY = 0f;
        int k = 0;
        // `k` counts the cards in the current row, and `j` counts the slots still empty in it.
        int j = numCardByRow;

        listOrdered = new List<ActivityInfo>();
        listName = new List<string>();

        foreach (ActivitiesCXInfo hub_ in hubsCX)
        {
            if (String.Equals(hub_.type, hub, StringComparison.OrdinalIgnoreCase))
            {
                listOrdered.AddRange(hub_.activities);
            }
        }

        List<ActivityInfo> tempList = new List<ActivityInfo>();
        tempList.AddRange(listOrdered);

        foreach (var item in tempList)
        {
            // Activities not enabled for the current language are skipped and take no slot.
            if (item.EnableForCurrentLanguage())
            {
                if (k == numCardByRow)
                {
                    k = 0;
                    j = numCardByRow;
                }

                if (k == 0)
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
                    rectRow.anchoredPosition = new Vector2(0f, posY);

                    // Each new row moves `posY` down one row height, so rows sit at 0, -h, -2h,
                    // and so on.
                    posY = posY - hRowActivity;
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

                j--;

                UIAccessActivityElement uiElement = newCard.GetComponent<UIAccessActivityElement>();

                if (uiElement != null)
                {
                    uiElement.windowsAccessHubActivitiesDeeplink = this;
                    uiElement.SetInfo(item);
                    uiElement.SetLocked(false);
                }

                k++;
            }
        }

        if (newRow != null)
        {
            // Pads the last row. For example, 5 activities at 2 per row leave `j` = 1, so one
            // blank card is added.
            if (j > 0)
            {
                for (int i = 0; i < j; i++)
                {
                    if (isTablet)
                    {
                        newCard = Instantiate(cardActivityTablet);
                    }
                    else
                    {
                        newCard = Instantiate(cardActivityPhone);
                    }

                    // The card keeps its slot but has its children removed, so it shows as blank.
                    Experience uiViewExperience = new Experience();
                    uiViewExperience.DestroyChilds(newCard);

                    newCard.transform.SetParent(newRow.transform, false);
                }
            }
        }

        // Height is one row more than the rows built. For example, three rows leave `posY` at -3h,
        // giving a content height of 4h.
        contentScrollActivities.sizeDelta = new Vector2(wRowActivity, ((posY - hRowActivity) * -1));
    }

    /// <summary>
    /// Hides the window; the built cards stay until the next ShowWindowsHubActivitiesDeeplink
    /// clears them.
    /// </summary>
    public void TouchExitButton()
    {
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
    }

}
