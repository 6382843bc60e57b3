/*
 * Builds a scrollable list of preview rows and switches the app language when a row is chosen.
 * Start runs BuildHeader, BuildTitles and BuildRows in that order. Each step reads sizes set by
 * the previous one and stacks content downward through the shared initialPosRowY cursor. Rows come
 * from the listPreviewCountry entry that matches the app country, or from the first entry, and
 * each row keeps a reference back to this component. Rows call back into ResetAllRows,
 * UpdateStatusRows and SetDataByChange. The first call to SetDataByChange stores the starting
 * locales so later calls can restore them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGridShelfPreview : MonoBehaviour
{
    /// <summary>
    /// Per-country preview lists. BuildRows falls back to the first entry, so this list must not be
    /// empty.
    /// </summary>
    public List<ItemShelfPreviewInCountry> listPreviewCountry;

    [Header("UI - Elements")]
    public RectTransform rectHeaderBlue;

    [Header("ScrollView")]
    public RectTransform contenScrollView;

    [Header("UI - Windows Trial")]
    public UIWindowsTrialData uIWindowsTrialData;

    [Header("Prefabs")]
    public GameObject rowLineTitle;
    public GameObject rowLineSubTitle;
    public GameObject rowGridShelfPreview;
    public CanvasGroup canvas;
    public Color greyText;

    private float wText;
    private float hRow;
    private float wRow;
    private float hTemp;
    private float width;
    private float hTitle;
    private float wHeader;
    private float hHeader;
    private float initialSpace;
    /// <summary>
    /// Vertical placement cursor. It starts below the header and decreases by the height of each
    /// title, gap and row placed.
    /// </summary>
    private float initialPosRowY;
    private Text textItem;
    private RectTransform rect;

    private float wRowGrid;
    private float hRowGrid;
    private float spaceGrid;
    private int finalNumRows;
    /// <summary>
    /// Full catalogue of previews. BuildRows keeps those whose info appears in the chosen country's
    /// list.
    /// </summary>
    public List<ItemShelfPreviewInfo> itemsShelfPreviewInfos;
    [HideInInspector]
    public List<ItemShelfPreviewInfo> itemsShelfPreviewInfoSelected;
    private List<UIGridShelfPreviewRow> rowsInfoCreated;

    [HideInInspector]
    public string originalLocale;
    [HideInInspector]
    public string originalLocale2;

    private void Start()
    {
        BuildHeader();
        BuildTitles();
        BuildRows();
    }

    private void BuildHeader()
    {
        // Layout is proportional to this component's width. For example, on a phone with width
        // 1000, hRow is 500, hTitle 50 and initialSpace 225, and the header is 600 by 200.
        rect = GetComponent<RectTransform>();
        width = rect.rect.width;
        wRow = width;
        wText = width * 0.9f;

        if (WelveLorInfo.IsTablet())
        {
            hRow = wRow * 0.35f;
            hTemp = hRow * 1.3f;
            hTitle = hRow * 0.1f;
            initialSpace = hRow * 0.45f;
            wHeader = wRow * 0.36f;
            hHeader = hTemp * 0.3f;
            rectHeaderBlue.sizeDelta = new Vector2(wHeader, hHeader);
            rectHeaderBlue.anchoredPosition = new Vector2(0, 0);
        }
        else
        {
            hRow = wRow * 0.5f;
            hTemp = hRow;
            hTitle = hRow * 0.1f;
            initialSpace = hRow * 0.45f;
            wHeader = wRow * 0.6f;
            hHeader = hTemp * 0.4f;

            if (UIViewsController.instance.IsIPhone())
            {
                // On iPhone the header is 1.7 times taller, and BuildTitles starts lower to clear
                // it.
                rectHeaderBlue.sizeDelta = new Vector2(wHeader, hHeader * 1.7f);
            }
            else
            {
                rectHeaderBlue.sizeDelta = new Vector2(wHeader, hHeader);
            }

            rectHeaderBlue.anchoredPosition = new Vector2(0, 0);
        }
    }

    public void BuildTitles()
    {
        // Must run after BuildHeader, which sets hHeader, initialSpace, hTitle and wText. With
        // hHeader 200, the iPhone start is -380 instead of -225.
        if (UIViewsController.instance.IsIPhone())
        {
            initialPosRowY = -hHeader * 1.9f;
        }
        else
        {
            initialPosRowY = -initialSpace;
        }

        GameObject goTitle = Instantiate(rowLineTitle);
        goTitle.transform.SetParent(contenScrollView, false);
        // With hTitle 50, the title takes 65 units and the subtitle 100, and the cursor moves past
        // each in turn.
        float hTempTitle = hTitle * 1.3f;
        rect = goTitle.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wText, hTempTitle);
        rect.anchoredPosition = new Vector2(0, initialPosRowY);
        textItem = goTitle.GetComponent<Text>();
        initialPosRowY -= hTempTitle;
        textItem.text = DataController.instance.GetTextUI("ui_shelf_preview_title");

        // The same title prefab is reused for the subtitle, which is recoloured grey.
        GameObject goSubTitle = Instantiate(rowLineTitle);
        goSubTitle.transform.SetParent(contenScrollView, false);
        float hTempSubTitle = hTitle * 2.0f;
        rect = goSubTitle.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(wText, hTempSubTitle);
        rect.anchoredPosition = new Vector2(0, initialPosRowY);
        textItem = goSubTitle.GetComponent<Text>();
        textItem.color = greyText;
        initialPosRowY -= hTempSubTitle;
        textItem.text = DataController.instance.GetTextUI("ui_shelf_preview_desc");
    }

    public void BuildRows()
    {
        finalNumRows = 0;

        if (WelveLorInfo.IsTablet())
        {
            // For example, with width 1000 a tablet row is 800 by 280, while a phone row is 900 by
            // 342 with a gap of 34.2.
            wRowGrid = width * 0.8f;
            hRowGrid = wRowGrid * 0.35f;
        }
        else
        {
            wRowGrid = width * 0.9f;
            hRowGrid = wRowGrid * 0.38f;
        }

        spaceGrid = hRowGrid * 0.1f;
        // Leaves one gap between the subtitle and the first row.
        initialPosRowY -= spaceGrid;

        bool inCountry = false;
        ItemShelfPreviewInCountry countryInfo = null;
        // The first entry whose slug equals the app country is chosen.
        foreach (ItemShelfPreviewInCountry i in listPreviewCountry)
        {
            if (i.slugCountry == WelveLorInfo.COUNTRY_APP)
            {
                Debug.Log("<trial> - By Country: " + WelveLorInfo.COUNTRY_APP);
                countryInfo = i;
                inCountry = true;
                break;
            }
        }

        if (!inCountry)
        {
            Debug.Log("<trial> - Set Standard " + listPreviewCountry.Count);
            // With no match, the first entry is used.
            countryInfo = listPreviewCountry[0];
            Debug.Log("<trial> - Set Standard " + countryInfo.slugCountry);
        }

        itemsShelfPreviewInfoSelected = new List<ItemShelfPreviewInfo>();
        rowsInfoCreated = new List<UIGridShelfPreviewRow>();

        // The outer loop keeps the country's ordering. A kind that matches several catalogue items
        // adds all of them, and a kind with no match adds nothing.
        foreach (INFO_PREVIEW i in countryInfo.infosPreviews)
        {
            foreach (ItemShelfPreviewInfo j in itemsShelfPreviewInfos)
            {
                if (j.info == i)
                {
                    itemsShelfPreviewInfoSelected.Add(j);
                }
            }
        }

        foreach (ItemShelfPreviewInfo i in itemsShelfPreviewInfoSelected)
        {
            // Each row is placed at the cursor, given this component and its item, and stored in
            // rowsInfoCreated for the later status updates.
            GameObject go = Instantiate(rowGridShelfPreview);
            go.transform.SetParent(contenScrollView, false);
            rect = go.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(wRowGrid, hRowGrid);
            rect.anchoredPosition = new Vector2(0, initialPosRowY);
            UIGridShelfPreviewRow goRow = go.GetComponent<UIGridShelfPreviewRow>();
            goRow.mainScript = this;
            goRow.textTitle.text = DataController.instance.GetTextUI(i.textID);
            goRow.infoItem = i;
            rowsInfoCreated.Add(goRow);

            // An image download starts only for rows whose prefab has the matching download
            // component.
            if (goRow.imgDownloadLogo != null)
            {
                StartCoroutine(StartDownload(goRow.imgDownloadLogo, i.imgLogoID));
            }

            if (goRow.imgDownloadPro != null)
            {
                StartCoroutine(StartDownload(goRow.imgDownloadPro, i.imgProductID));
            }

            initialPosRowY -= hRowGrid + spaceGrid;
            finalNumRows++;
        }

        // Content height reserves one extra row height plus initialSpace. For example, three phone
        // rows give 342*4 + 3*34.2 + 225 = 1695.6.
        contenScrollView.sizeDelta = new Vector2(width, (hRowGrid * (finalNumRows + 1))
            + (finalNumRows * spaceGrid) + initialSpace);
    }

    private IEnumerator StartDownload(UIImageDownload id, string s)
    {
        // The load starts on the coroutine's first step, and the zero wait afterwards only ends
        // it.
        Debug.Log("<trial> - StartDownload " + s);
        id.LoadImgByUrl(WelveLorInfo.URL_TRIAL_SHELF_PREVIEW_IMGS
                + s, s);
        yield return new WaitForSeconds(0);
    }

    public void ResetAllRows()
    {
        // Depends on BuildRows having filled rowsInfoCreated.
        foreach (UIGridShelfPreviewRow i in rowsInfoCreated)
        {
            i.SetDisabled();
        }
    }

    public void UpdateStatusRows()
    {
        foreach (UIGridShelfPreviewRow i in rowsInfoCreated)
        {
            // Only rows whose preview kind equals the static companySelected shared by all rows
            // are shown active.
            if (UIGridShelfPreviewRow.companySelected == i.infoItem.info)
            {
                i.SetActived();
            }
            else
            {
                i.SetDisabled();
            }
        }
    }

    public void SetDataByChange(ItemShelfPreviewInfo item, INFO_PREVIEW info)
    {
        // Locales are captured once, and later calls keep the first values.
        if (string.IsNullOrEmpty(originalLocale))
        {
            originalLocale = DataController.instance.parent.locale;
            originalLocale2 = DataController.instance.parent.locale2;
        }

        bool active = false;

        Debug.Log("<trial><shelf> - SetDataByChange() in " 
            + WelveLorInfo.instance.LANGUAGE_APP + " " 
            + DataController.lang);

        // The item counts as enabled when the name of any of its languages exactly equals
        // LANGUAGE_APP. For example, EN matches only "EN".
        foreach (DataController.LANGUAGE i in item.langsEnabled)
        {
            if (i.ToString() == WelveLorInfo.instance.LANGUAGE_APP)
            {
                active = true;
                break;
            }
        }

        if (active)
        {
            Debug.Log("<trial><shelf> - SetDataByChange() - Enabled for current language");

            // back default
            DataController.instance.parent.locale = originalLocale;
            DataController.instance.parent.locale2 = originalLocale2;

            // Application
            if (WelveLorInfo.instance != null)
            {
                // LANGUAGE_APP is rebuilt from the restored locale in upper case, so "es" becomes
                // "ES". Only ES, EN and PT then set the DataController language; any other value
                // leaves it unchanged.
                WelveLorInfo.instance.LANGUAGE_APP = DataController.instance.parent.locale.ToUpper();
            }

            // Language force
            string s = WelveLorInfo.instance.LANGUAGE_APP;

            if (DataController.LANGUAGE.ES.ToString() == s)
            {
                DataController.instance.SetLanguage(DataController.LANGUAGE.ES);
            }
            else if (DataController.LANGUAGE.EN.ToString() == s)
            {
                DataController.instance.SetLanguage(DataController.LANGUAGE.EN);
            }
            else if (DataController.LANGUAGE.PT.ToString() == s)
            {
                DataController.instance.SetLanguage(DataController.LANGUAGE.PT);
            }

            // Runs after any language change in this branch.
            WelveLorInfo.instance.SetDictionariesExperiences();
        }
        else
        {
            Debug.Log("<trial><shelf> - SetDataByChange() - NOT Enabled for current language");

            // Force to SPANISH
            if (item.info.Equals(INFO_PREVIEW.CX) 
                && !(DataController.lang.ToString()
                    .Equals("ES", System.StringComparison.InvariantCultureIgnoreCase)))
            {
                // The advice bar is shown before the locale is switched.
                UIViewsController.instance.DisplayBarAdviceMsg
                    (DataController.instance.GetTextUI("ui_advice_only_es"), true, true, 0);

                // Application
                DataController.instance.parent.locale = "es";
                DataController.instance.parent.locale2 = "en"; // fallback
                DataController.instance.SetLanguage(DataController.LANGUAGE.ES);

                if (WelveLorInfo.instance != null)
                {
                    WelveLorInfo.instance.LANGUAGE_APP = "ES";
                }

                WelveLorInfo.instance.SetDictionariesExperiences();
            }
        }
    }
}

/// <summary>
/// One previewable item: its preview kind, the text and image ids used by rows, and the languages
/// in which choosing it restores the original locale.
/// </summary>
[System.Serializable]
public class ItemShelfPreviewInfo
{
    public INFO_PREVIEW info;
    public string textID;
    public string imgLogoID;
    public string imgProductID;
    public string textIDTab;

    public List<DataController.LANGUAGE> langsEnabled;
}

/// <summary>
/// Maps a country slug to the ordered preview kinds that BuildRows shows for it.
/// </summary>
[System.Serializable]
public class ItemShelfPreviewInCountry
{
    public string slugCountry;
    public List<INFO_PREVIEW> infosPreviews;
}
