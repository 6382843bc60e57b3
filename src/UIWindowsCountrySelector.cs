/*
 * Drives a country-picker window. SetInfo loads translated country names for the current language
 * and builds a deduplicated, sorted country list from .NET's specific cultures, with a prompt
 * entry at index 0. It then fills the dropdown and preselects the stored country. Continuing
 * stores the country code, sends it to the server in some cases, and then loads the
 * Synchronization scene. SetSizeUI lays the window out from the screen size.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsCountrySelector : MonoBehaviour
{
    public UnityEngine.UI.Dropdown dropdown;
    public CanvasGroup canvasGroup;

    public RectTransform rectWindows;
    public RectTransform textTitle;
    public RectTransform textDescription;
    public RectTransform textDropdown;
    public RectTransform button;

    float wW, hW;
    float hD;

    float wTextQuestionTest, hTextQuestionTest;
    float wB, hB;


    /// <summary>
    /// Entry 0 is the prompt with an empty code, and entries 1 onward are baseList in the same
    /// order, so dropdown.value indexes this list directly.
    /// </summary>
    List<CountryInfo> translateList;
    /// <summary>
    /// One entry per English region name, sorted by translated name.
    /// </summary>
    List<CountryInfo> baseList;
    public UIButton uiButton;


    /// <summary>
    /// Assigned only by ReviewCountrySelection, and only when an index above 0 is chosen.
    /// </summary>
    CountryInfo countrySelected;

    /// <summary>
    /// Dropdown option texts, kept in the same order as translateList.
    /// </summary>
    public List<string> listHandler;


    //--------------------
    public void TouchButtonContinue()
    {
        // The guard relies on the button being enabled only after ReviewCountrySelection has set
        // countrySelected.
        if (uiButton.isEnable)
        {
            // The code is stored before any network step, so Reload keeps the choice even when the
            // server update is skipped.
            PlayerPrefs.SetString("COUNTRY", countrySelected.codeCountry);
            WelveLorInfo.COUNTRY_APP = countrySelected.codeCountry;

            // The parent's app_country is sent to the server only in the Main scene, for a
            // non-school account, with a connection; every other path reloads at once.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main")
            {
                if (!DataController.instance.IsASchool())
                {
                    if (WelveLorInfo.CheckInternetFast(false, true))
                    {
                        DataController.instance.parent.app_country = WelveLorInfo.COUNTRY_APP;
                        SendCountry();
                    }
                    else
                        Reload();
                }
                else
                    Reload();
            }
            else
                Reload();
        }
    }

    public void Reload()
    {
        UIViewsController.instance.HideWindowsCountrySelector();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Synchronization");
    }

    public void SendCountry()
    {
        // The button is disabled while the request runs. Result codes 0 and 1 re-enable it; any
        // other code leaves it disabled.
        uiButton.SetDisabled();

        REST_User restUser = DataController.instance.restUser;
        restUser.UseLoader(true);
        UnityEngine.Networking.UnityWebRequest uwr = restUser.PUT_Parent_UWR(DataController.instance.parent);
        StartCoroutine(restUser.WaitForRequest_PUT_Parent_UWR(uwr, (int code) =>
        {
            // Code 0 saves the user data and moves on to Synchronization; code 1 only re-enables
            // the button so the user can try again.
            switch (code)
            {
                case 0:
                    DataController.instance.SaveUserData();
                    Debug.Log("<role><country> - DONE SEND COUNTRY");
                    uiButton.SetEnabled();
                    Reload();
                    break;
                case 1:
                    Debug.Log("<role><country> - Error ");
                    uiButton.SetEnabled();
                    break;
                default:
                    break;
            }
        }));
    }

    //--------------------
    public void TouchContainer()
    {
        // Tapping outside closes the window only in the Main scene; in any other scene the window
        // stays open.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Main"))
            UIViewsController.instance.HideWindowsCountrySelector();
    }

    //-------------------------------
    public void SetInfo()
    {
        // Translated names must be loaded before PopulateBaseList calls GetTextCountryName.
        DataController.instance.LoadI18NTextCountriesName("pleiq_" + DataController.lang.ToString().ToLower());

        PopulateBaseList();

        // The search runs over translateList, so the index found is also the dropdown index. With
        // no stored country, the dropdown keeps its current value.
        if (!string.IsNullOrEmpty(WelveLorInfo.COUNTRY_APP))
            for (int i = 0; i < translateList.Count; i ++)
            {
                if (translateList[i].codeCountry == WelveLorInfo.COUNTRY_APP)
                {
                    dropdown.value = i;
                    break;
                }
            }
        ReviewCountrySelection();
    }

    public void ReviewCountrySelection()
    {
        // Index 0 is the prompt entry, so it never counts as a selection.
        if (dropdown.value == 0)
            uiButton.SetDisabled();
        else
        {
            countrySelected = translateList[dropdown.value];
            uiButton.SetEnabled();
        }
    }

    void PopulateBaseList()
    {
        string text = DataController.instance.GetTextUI("ui_your_country");
        baseList = new List<CountryInfo>();
        listHandler = new List<string>();
        listHandler.Add(text);

        translateList = new List<CountryInfo>();
        translateList.Add(new CountryInfo(text, ""));

        List<string> listCounterWork = new List<string>();
        // Several cultures share one region, for example en-US and es-US, so listCounterWork keeps
        // the English region names already added and drops repeats.
        foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
        {
            RegionInfo region = new RegionInfo(culture.Name);



            string euroName = region.EnglishName;
            string euroCode = region.Name;



            if (!listCounterWork.Contains(euroName))
            {

                listCounterWork.Add(euroName);
                CountryInfo cc = new CountryInfo(euroName, euroCode);
                // The English name is replaced with the translated text found by the lower-cased
                // region code; region "FR" uses the key "ui_country_fr".
                cc.nameCountry = DataController.instance.GetTextCountryName("ui_country_" + cc.codeCountry.ToLower());
                baseList.Add(cc);
            }
        }

        // Deduplication uses English names, but sorting uses the translated names.
        baseList = baseList.OrderBy(x => x.nameCountry).ToList();
        translateList.AddRange(baseList);

        // Starts at 1 because the prompt text is already the first option.
        for (int i = 1; i < translateList.Count; i++)
        {
            string nameCountry = translateList[i].nameCountry;
            listHandler.Add(nameCountry);
        }

        // AddOptions appends to any options already in the dropdown.
        dropdown.AddOptions(listHandler);
    }

    /// <summary>
    /// The index argument is not used; ReviewCountrySelection reads dropdown.value instead.
    /// </summary>
    public void DropdownChangeIndex(int index)
    {
        ReviewCountrySelection();
    }

    /// <summary>
    /// Sizes come from screen width, with different ratios for phone and tablet. On a 1000-wide
    /// phone, the window is 800 square, wB is about 555.6, hB about 396.8 and hD about 132.3.
    /// </summary>
    public void SetSizeUI()
    {
        float w;
        float h;

        w = WelveLorInfo.screenWidth;
        h = WelveLorInfo.screenHeight;

        if (!WelveLorInfo.IsTablet(w))
        {
            wW = w * 80f / 100f;
            wB = w / 1.8f;
            hB = wB / 1.4f;
            hD = hB / 3f;
            wTextQuestionTest = wW / 1.2f;
            hTextQuestionTest = UIViewsController.hTextWindowsTitle * 2.5f;
        }
        else
        {
            wW = w * 57f / 100f;
            wB = w / 2.5f;
            hB = wB / 1.3f;
            hD = hB / 3.5f;
            wTextQuestionTest = wW / 1.2f;
            hTextQuestionTest = UIViewsController.hTextWindowsTitle * 2.5f;
        }

        hW = wW * 1f;

        rectWindows.sizeDelta = new Vector2(wW, hW);
        // Raises the window by 5% of the screen height (half the height times 10%).
        rectWindows.localPosition = new Vector2(0, (h / 2) * 10 / 100);

        float piConfigText = -hW * 0.09f;
        float piConfigDesc = -hW * 0.2f;

        RectTransform rt1 = textTitle;
        rt1.sizeDelta = new Vector2(wW, UIViewsController.hTextWindowsTitle);
        rt1.anchoredPosition = new Vector2(0, piConfigText);

        RectTransform rt2 = textDescription.GetComponent<RectTransform>();
        rt2.sizeDelta = new Vector2(wTextQuestionTest, hTextQuestionTest);
        rt2.anchoredPosition = new Vector2(0, piConfigDesc);

        RectTransform rt3 = textDropdown;
        rt3.sizeDelta = new Vector2(wB*1.25f, hD);
        // Places the dropdown about 0.56 of the window height below the anchor and the button 0.7
        // below it.
        rt3.anchoredPosition = new Vector2(0, -hW / 1.8f);

        RectTransform rt4 = button;
        rt4.sizeDelta = new Vector2(wB, hB / 2.5f);
        rt4.anchoredPosition = new Vector2(0, -hW*0.7f);
    }
}


/// <summary>
/// Pairs a display name with a region code; the prompt entry uses an empty code.
/// </summary>
public class CountryInfo
{
    public string nameCountry;
    public string codeCountry;

    public CountryInfo(string nc, string cc)
    {
        nameCountry = nc;
        codeCountry = cc;
    }
}
