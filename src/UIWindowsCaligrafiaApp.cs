/*
 * Shows, lays out and fills a window offering the calligraphy app. The canvas group is toggled
 * through UIViewsController. SetSizeUI sizes the window, title, description and button from the
 * screen width and keeps the window and button sizes in the private fields. The book cover is
 * downloaded by name into the cover's image loader.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class UIWindowsCaligrafiaApp : MonoBehaviour
{

    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;

    [Header("VIEW 1")]
    public RectTransform textTitle;
    public RectTransform button;
    public RectTransform textDesc1;

    public UIButton uiButton;

    [Header("BOOK")]
    public UIGridCoverCX bookCover;
    public Image imgBookVertical;

    private float wW, hW, wB, hB;

    #region SHOW WINDOWS and SIZE

    public void ShowWindowsCaligrafiaApp(bool s)
    {
        if (s) UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
        else UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
    }

    public void SetSizeUI()
    {
        float wScreen = WelveLorInfo.screenWidth;

        // Phones get a window 80% of the screen wide, tablets 57%, always 1.5 times as tall. For
        // example, a phone 1000 wide gives wW 800, hW 1200, and a button 555.6 wide and about
        // 132.3 high.
        if (!WelveLorInfo.IsTablet(wScreen))
        {

            wW = wScreen * 80 / 100;
            wB = wScreen / 1.8f;
            hB = (wB / 1.4f);
        }
        else
        {
            wW = (wScreen * 57) / 100;
            wB = (wScreen / 2.5f);
            hB = (wB / 1.4f);

        }

        hW = wW * 1.5f;

        rectWindows.sizeDelta = new Vector2(wW, hW);

        //textTitle
        float yPosText = (-hW * 0.115f);

        var textTitleRect = textTitle;
        textTitleRect.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 1.5f);
        // Vertical positions are fractions of the window height, so with hW 1200 the title sits at
        // y -138, the description at -756 and the button at -1044.
        textTitleRect.anchoredPosition = new Vector2(0f, yPosText);


        var tDesc1 = textDesc1;
        tDesc1.sizeDelta = new Vector2(wW * 0.9f, UIViewsController.hTextWindowsTitle * 2f);
        tDesc1.anchoredPosition = new Vector2(0f, hW * -0.63f);

        //BUTTONS
        RectTransform rectButtons = button.GetComponent<RectTransform>();
        rectButtons.sizeDelta = new Vector2(wB, hB / 3);
        rectButtons.anchoredPosition = new Vector2(0, -(hW * 0.87f));
    }

    #endregion

    #region UI

    public void TouchButtonBack()
    {
        ShowWindowsCaligrafiaApp(false);
    }

    public void TouchButtonDownload()
    {
        // Store navigation is handled by the calligraphy app status object held on DataController.
        DataController.instance.statusAppCAL.GoToStore();
    }
    #endregion

    #region COVER
    void SetImageCover(UIGridCoverCX uiGridCover, Image img, string nameBook)
    {
        // The file name lowercases the book name, for example "ABC" gives "cx_cover_abc.jpg", and
        // is appended to the covers base URL. Nothing loads when the cover has no downloader.
        string nn = "cx_cover_" + (nameBook.ToLower()) + ".jpg";
        if (uiGridCover.imgDownload != null)
            uiGridCover.imgDownload.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + nn, nn, false, true);
    }

    public void SetBookCover(string nameBook)
    {
        SetImageCover(bookCover, imgBookVertical, nameBook);
    }
    #endregion

}
