/*
 * Shows an info window for the shelf item selected in UIGridShelf, filling texts and a downloaded
 * image by item type, and its button opens a matching link. Showing pauses the tracker, the play
 * reminder and the timer, sizes the window once, fades it in and then fills it. Hiding resumes
 * those three and fades it out. Content and link both read the static UIGridShelf.currentTypeItem
 * and currentItemSelected, so these must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsTrialMoreInfo : MonoBehaviour
{
    [Header("UI - Windows")]
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public Text textTitle;
    public Text textDesc;
    public Text textButton;
    public Image imgRedcap;
    public Image imgItem;

    public UIImageDownload imgDownloadOthers;
    public UIImageDownload imgDownloadRedcap;

    /// <summary>
    /// File name appended to the shelf image URL and also passed as the loader's second argument.
    /// </summary>
    private string nameFileImg;

    /// <summary>
    /// Window size. It stays zero until the first ResizeUI, so sizing happens only once.
    /// </summary>
    private float wW;
    private float hW;

    public void ShowWindowsTrialMoreInfo()
    {
        DataController.instance.ANA.LogScreen("windows_trial_more_info");

        if (WelveLorInfo.instance != null)
        {
            WelveLorInfo.instance.ActiveTracker(false);
        }

        PleIQReminderPlayTracking.StopReminderByObservingUI();
        DataController.instance.TIMER.Stop();

        // Sized before fading in, so the window appears at its final size.
        ResizeUI();
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        SetInfoCase();
    }

    private void SetInfoCase()
    {
        Debug.Log("<ui><trial> - SetInfoCase() " + UIGridShelf.currentTypeItem);
        // JA leaves whatever content the window last showed.
        switch(UIGridShelf.currentTypeItem)
        {
            case UIGridShelf.TYPE_ITEM.WELVELOR:
            // Only CUBES and REDCAP are handled here, and each uses its own image holder. Other
            // WELVELOR items leave the window unchanged.
            if (UIGridShelf.currentItemSelected == "CUBES")
                {
                    textTitle.text = DataController.instance.GetTextUI("ui_trial_case_cubes_title");
                    textDesc.text = DataController.instance.GetTextUI("ui_trial_case_cubes_desc");
                    textButton.text = DataController.instance.GetTextUI("ui_download");
                    imgRedcap.gameObject.SetActive(false);
                    imgItem.gameObject.SetActive(true);

                    nameFileImg = "ui_product_cubes.png";
                    imgDownloadOthers.CleanImage();
                    imgDownloadOthers.LoadImgByUrl(WelveLorInfo.URL_TRIAL_SHELF_IMGS
                        + nameFileImg, nameFileImg);
                }
                else if (UIGridShelf.currentItemSelected == "REDCAP")
                {
                    textTitle.text = DataController.instance.GetTextUI("ui_trial_case_stories_title");
                    textDesc.text = DataController.instance.GetTextUI("ui_trial_case_stories_desc");
                    textButton.text = DataController.instance.GetTextUI("ui_download_app");
                    imgItem.gameObject.SetActive(false);
                    imgRedcap.gameObject.SetActive(true);

                    nameFileImg = "ui_product_redcap.png";
                    imgDownloadRedcap.CleanImage();
                    imgDownloadRedcap.LoadImgByUrl(WelveLorInfo.URL_TRIAL_SHELF_IMGS
                        + nameFileImg, nameFileImg);
                }
                break;
            case UIGridShelf.TYPE_ITEM.CX:
                // Exceptions
                if(UIGridShelf.currentItemSelected == "QUADAVIK")
                {
                    textTitle.text = DataController.instance.GetTextUI("ui_cx_quadavik");
                }
                else
                {
                    textTitle.text = DataController.instance.GetTextUI("ui_trial_case_books_cx_title");
                }
                
                textDesc.text = DataController.instance.GetTextUI("ui_trial_case_books_cx_desc");
                textButton.text = DataController.instance.GetTextUI("ui_download");
                imgRedcap.gameObject.SetActive(false);
                imgItem.gameObject.SetActive(true);

                // Exact codes are checked before substrings, and JCS before CAL. For example,
                // "CXJCS2" gets the jcs image, and anything unmatched gets the generic books
                // image.
                if (UIGridShelf.currentItemSelected == "CICP") { 
                    nameFileImg = "ui_product_trial_books.png";
                }
                else if (UIGridShelf.currentItemSelected == "CIJCS" 
                    || UIGridShelf.currentItemSelected.Contains("JCS"))
                {
                    nameFileImg = "ui_product_trial_books_jcs.png";
                }
                else if (UIGridShelf.currentItemSelected == "CICAL"
                    || UIGridShelf.currentItemSelected.Contains("CAL"))
                {
                    nameFileImg = "ui_product_trial_books_cal.png";
                }
                else
                {
                    nameFileImg = "ui_product_trial_books.png";
                }
                imgDownloadOthers.CleanImage();
                imgDownloadOthers.LoadImgByUrl(WelveLorInfo.URL_TRIAL_SHELF_IMGS + nameFileImg, nameFileImg);
                break;
            case UIGridShelf.TYPE_ITEM.JA:
                break;
            case UIGridShelf.TYPE_ITEM.AFLA:
                textTitle.text = DataController.instance.GetTextUI("ui_name_alfatoun");
                textDesc.text = DataController.instance.GetTextUI("ui_trial_case_telteren_desc");
                textButton.text = DataController.instance.GetTextUI("ui_more_information");
                imgRedcap.gameObject.SetActive(false);
                imgItem.gameObject.SetActive(true);

                // AFLA shows the generic books image.
                nameFileImg = "ui_product_trial_books.png";
                imgDownloadOthers.CleanImage();
                imgDownloadOthers.LoadImgByUrl(WelveLorInfo.URL_TRIAL_SHELF_IMGS + nameFileImg, nameFileImg);
                break;
        }
    }

    public void TouchButtonAction()
    {
        // Stays empty when no branch sets it, for example for JA or an unlisted WELVELOR item. In
        // that case no URL is opened.
        string url = "";

        Debug.Log("<url> - TouchButtonAction(): " + UIGridShelf.currentTypeItem
            + " "
            + UIGridShelf.currentItemSelected);

        switch (UIGridShelf.currentTypeItem)
        {
            case UIGridShelf.TYPE_ITEM.WELVELOR:
                if (UIGridShelf.currentItemSelected == "CUBES")
                {
                    // ES gets the Spanish template, while PT and every other language get the
                    // English one.
                    if(string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        url = "https://downloads.example/trial/cube_templates_spanish.pdf";
                    }
                    else if(string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        url = "https://downloads.example/trial/cube_templates_english.pdf";
                    }
                    else{
                        url = "https://downloads.example/trial/cube_templates_english.pdf";
                    }
                    Application.OpenURL(url);
                }
                else if (UIGridShelf.currentItemSelected == "REDCAP")
                {
                    url = "market://details?id=com.example.redcap";
                    Application.OpenURL(url);
                }
                break;
            case UIGridShelf.TYPE_ITEM.CX:
                // Only JCS is matched by substring here; CAL needs the exact code CICAL. For
                // example, "CXCAL" falls through to the jcs book.
                if(UIGridShelf.currentItemSelected == "CICP")
                {
                    url = "https://downloads.example/downloads/interactive_book.pdf";
                }
                else if(UIGridShelf.currentItemSelected == "CIJCS" 
                    || UIGridShelf.currentItemSelected.Contains("JCS"))
                {
                    url = "https://downloads.example/downloads/interactive_book_jcs.pdf";
                }
                else if(UIGridShelf.currentItemSelected == "CICAL")
                {
                    url = "https://downloads.example/downloads/interactive_book_cal.pdf";
                } 
                else if (UIGridShelf.currentItemSelected == "CIMX")
                {
                    url = "https://assets.example/Assets/PDF/interactive_book_cimx.pdf";
                }
                else if (UIGridShelf.currentItemSelected == "QUADAVIK")
                {
                    url = "https://assets.example/Assets/PDF/catalog_2023.pdf";
                } 
                else if(UIGridShelf.currentItemSelected == "CICO")
                {
                    url = "https://assets.example/Assets/PDF/catalog_colombia_2024.pdf";
                }
                else
                {
                    url = "https://downloads.example/downloads/interactive_book_jcs.pdf";
                }
                Application.OpenURL(url);
                break;
            case UIGridShelf.TYPE_ITEM.AFLA:
                // AFLA always opens the same link.
                url = "https://partner.example/";
                Application.OpenURL(url);
                break;
        }

        Debug.Log("<url> - [" + url + "]");
    }

    public void HideWindowsTrialMoreInfo()
    {
        // Reverses ShowWindowsTrialMoreInfo by re-enabling the tracker, setting the reminder flag
        // and resuming the timer.
        if (WelveLorInfo.instance != null)
        {
            WelveLorInfo.instance.ActiveTracker(true);
        }

        PleIQReminderPlayTracking.beginPlayReminder = true;
        DataController.instance.TIMER.Play();

        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
    }

    public void ResizeUI()
    {
        // Tablets use 58% of the screen width and other devices 75%, with height 1.25 times the
        // width. For example, a phone width of 1080 gives 810 by 1012.5.
        if (wW == 0)
        {
            if (WelveLorInfo.IsTablet())
            {
                wW = (WelveLorInfo.screenWidth * 58f) / 100f;
            }
            else
            {
                wW = (WelveLorInfo.screenWidth * 75f) / 100f;
            }

            hW = wW * 1.25f;
            rectWindows.sizeDelta = new Vector2(wW, hW);
        }
    }
}
