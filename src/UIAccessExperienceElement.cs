/*
 * Manages one experience card. It loads the card's image over the network only once the card is
 * fully on screen, hides the image when the card scrolls out, shows it again when the card
 * returns, and retries failed loads a limited number of times. The image downloader reports back
 * through ImageLoadedDone, which either retries through TryAgain or updates the book marker
 * through CheckBookSelected. TouchCard reads the current AR display from DataController and either
 * shows a scan reminder for the cube or book page and closes the activities window, or opens the
 * more-info window asking for a book.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618
using UnityEngine;
using UnityEngine.UI;

public class UIAccessExperienceElement : MonoBehaviour
{
    public UIImageDownload  imgDownload;
    public Image            imageTrackable;
    public GameObject       lookEnable;

    /// <summary>
    /// Stays true until the first load starts while the card is visible, so Update starts the
    /// initial load once.
    /// </summary>
    private bool            firstTime                   = true;
    private bool            imgLoaded;
    /// <summary>
    /// Cap on counted failures; times is compared against it in both ImageLoadedDone and TryAgain.
    /// </summary>
    private int              timeLimitTry                = 3;

    [HideInInspector]
    public bool             haveTrackable;
    [HideInInspector]
    public TrackableInfoLocationCube    infoCube;
    [HideInInspector]
    public TrackableInfoLocationBook    infoBook;
    [HideInInspector]
    public UIWindowsAccessActivities    windowsAccessActivities;
    [HideInInspector]
    public string           nameImg;
    [HideInInspector]
    public int              times                   = 0;

    private bool            tryAgain;
    private bool            needRefresh;
    /// <summary>
    /// True while the image is hidden because the card left the view; Hide flips it on every call.
    /// </summary>
    private bool            hided;
    private RectTransform   rect;
    /// <summary>
    /// Index of the last book drawn in TouchCard, used to avoid drawing it twice in a row; starts
    /// at 0.
    /// </summary>
    private int             lastNumBookSelected;
    private void Update()
    {
        // Until a caller sets nameImg there is nothing to load, so visibility is not tracked.
        if ( string.IsNullOrEmpty(nameImg) )
        {
            return;
        }

        if ( rect == null ) 
        {
            rect = GetComponent<RectTransform>();
        }

        // When the card leaves view with the image shown, Hide(false) turns the image off and sets
        // hided. When it returns, Hide(true) turns it on and clears hided. The first load waits
        // until the card is visible and not hidden.
        if ( rect.IsFullyVisibleFrom() )
        {
            if ( hided ) 
            {
                needRefresh = true;
            }
            else if ( firstTime )
            {
                imageTrackable.gameObject.SetActive(true);
                firstTime = false;
                LoadImg();
            }
        }
        else
        {
            if ( !hided )
            {
                needRefresh = true;
            }
        }

        if ( needRefresh ) 
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    private void Hide(bool h)
    {
        imageTrackable.gameObject.SetActive(h);
        // Showing the image again reloads it only when the downloader reports done.
        if ( h && imgDownload.done )
        {
            LoadImg();
        }
        hided = !hided;
    }

    private void LoadImg()
    {
        imgDownload.LoadImgByUrl (WelveLorInfo.URL_CARDS_EXP_IMGS + nameImg, nameImg, true, false, true, false, false);
    }

    public void ImageLoadedDone(bool opt)
    {
        // Results arriving after the cap has been passed are ignored. Example: the first failure
        // raises times to 1 and retries, and so on until the failure seen at times 3 raises it to
        // 4, which stops retries, so one load plus at most three retries run.
        if ( times <= timeLimitTry )
        {
            imgLoaded = opt;

            if ( !imgLoaded )
            {
                TryAgain();
            } 
            else 
            {
                CheckBookSelected();
            }
        }
    }

    public void TryAgain()
    {
        times ++;
        if ( times > timeLimitTry )
        {
            tryAgain = false;
        }
        else
        {
            tryAgain = true;
        }


        // A retry also needs the connectivity check to pass; when it fails, the attempt still
        // counts toward the cap.
        if ( WelveLorInfo.CheckInternetFast(false, true) && tryAgain )
        {
            imgDownload.LoadImgByUrl (WelveLorInfo.URL_CARDS_EXP_IMGS + nameImg, nameImg, true, false, true, false, false);
        }
    }

    public void CheckBookSelected()
    {
        if (DataController.ARDisplay == ARDISPLAY.BOOKS)
        {
            // Shows the marker when the book currently selected in DataController is one this card
            // can be found in, and clears it otherwise.
            if ( infoBook.books.Contains(DataController.cxMode.ToString()) )
            {
                lookEnable.SetActive(true);
            }
            else
            {
                if ( lookEnable.activeInHierarchy )
                {
                    lookEnable.SetActive(false);
                }
            }
        }
    }

    public void TouchCard()
    {
        if ( DataController.ARDisplay.Equals(ARDISPLAY.CUBES) )
        {
            if ( infoCube != null )
            {
                string cube = WelveLorInfo.instance.GetNameCubeIntelligenceByNumber (infoCube.numCube);

                windowsAccessActivities.visualReminder.SetLocationIndicator (DataController.instance.GetTextUI ("ui_scan_cube") + " " + cube, imageTrackable.sprite, haveTrackable);
                windowsAccessActivities.HideWindowsAccessActivities ();
            } else
            {
                Debug.LogError ("<exp><cubes> InfoCubes NULL");
            }
        } else if ( DataController.ARDisplay.Equals(ARDISPLAY.BOOKS) )
        {
            if ( infoBook != null )
            {
                string book         = DataController.cxMode.ToString();
                int randomPage      = 0;
                int page            = 0;
                RalraRa.InfoPage infoPage;

                // If the selected book holds this experience, the reminder names its page and the
                // activities window closes so the camera can be used.
                if ( infoBook.books.Contains( book ) )
                {
                    infoPage            = infoBook.GetInfoPageByBook( book );
                    page                = infoPage.numPage;
                    Debug.Log("<exp><book> - contain " + page + " " + infoPage.book + " - Show camera");
                    windowsAccessActivities.visualReminder.SetLocationIndicator (DataController.instance.GetTextUI ("ui_scan_page") + " " + page, imageTrackable.sprite, haveTrackable);
                    windowsAccessActivities.HideWindowsAccessActivities ();
                }
                else
                {

                    // Otherwise a different book is suggested. With several books the draw repeats
                    // until it differs from the previous pick, and because lastNumBookSelected
                    // starts at 0 the first draw skips index 0 too. The index drawn over books is
                    // used into pagesInBook, so the two lists must line up.
                    if ( infoBook.books.Count == 1 )
                    {
                        randomPage = 0;
                    }
                    else
                    {
                        do
                        {
                            randomPage = Random.Range(0, infoBook.books.Count);
                        }
                        while ( lastNumBookSelected == randomPage );
                        lastNumBookSelected = randomPage;
                    }
                    infoPage            = infoBook.pagesInBook[randomPage];
                    book                = infoPage.book;
                    page                = infoPage.numPage;

                    windowsAccessActivities.ShowWindowsMoreInfo(true);
                    Debug.Log("<exp><book> Not contain show windows for " + book);
                    // The same layout rule as for activities: this one book ID is horizontal and
                    // all others are vertical.
                    if (book == "BN3")
                    {
                        windowsAccessActivities.ShowBookHorizontal(book);
                    }
                    else
                    {
                        windowsAccessActivities.ShowBookVertical(book);
                    }
                    
                    string bookID = book.ToLower();
                    windowsAccessActivities.SetURLButtonMoreInfo(book);
                    book = DataController.instance.GetTextUI("ui_cx_" + bookID);
                    // The title names the localized book and the page to find, and the audio clip
                    // is optional.
                    windowsAccessActivities.textTitleMoreInfo.text = DataController.instance.GetTextUI("ui_find_experience_book_cx") + "\"" + book + "\" "+ DataController.instance.GetTextUI("ui_find_page") + ": " + page;
                    AudioClip titleBook = Resources.Load<AudioClip>("Sounds/CX/Names Titles/" + DataController.lang + "/title_name_" + bookID);
                    if (titleBook != null)
                    {
                        windowsAccessActivities.audioMoreInfo.clip = titleBook;
                        windowsAccessActivities.audioMoreInfo.Play();
                    }
                }
                
            }
			else
			{
                Debug.LogError ("<exp><book> InfoBook NULL");
			}
        }
    }
}
