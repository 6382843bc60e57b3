/*
 * Drives one book cover tile on a shelf grid: it shows license badges, reacts to taps and reveals
 * itself once it scrolls into view. RefreshStatus works out the license status from DataController
 * and SetBookStatus turns that into badges. TouchCover is guarded by the static
 * UIGridShelf.touched flag. It plays the item's name audio, then sends slugs containing "30" or
 * "40" toward the calligraphy app and all other slugs to RunStatus. RunStatus either selects the
 * book, writing its slugs to PlayerPrefs and enabling book mode after half a second, or opens the
 * code activation window. Update switches the canvas group as visibility changes and, the first
 * time the tile is visible, loads its cover image from cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGridCoverCX : MonoBehaviour
{
    [Header("Color")]
    public Color green;
    public Color grey;

    [Header("UI - Status")]
    public Image cover;
    public Image border;
    public GameObject checkmark;
    public GameObject bookLock;
    public GameObject bookWarning;
    public GameObject bookExpired;

    public UIImageDownload imgDownload;

    [HideInInspector] public ItemShelfInfo info;

    public CanvasGroup canvasGroup;
    public CXMODE option;
    public Animator anim;

    [HideInInspector] public UIGridShelf shelfGrid;
    [HideInInspector] public string slugItem;
    [HideInInspector] public STATUS_LICENSE status; // never used, actived, expired

    public int days;

    public System.Action<string> onTouch;

    private bool firstTime = true;
    private bool needRefresh;
    private bool hided;
    private RectTransform rect;
    private bool doneImgFromCache;
    [HideInInspector] public bool caseGridCX; // show imgs from cache 
    
    /// <summary>
    /// Maps each status to a badge set: expired shows lock and expired badge, never used shows only
    /// the lock, to-expire shows only the warning, and active hides all three. Any other status
    /// leaves the badges as they were.
    /// </summary>
    public void SetBookStatus()
    {
        switch (status)
        {
            case STATUS_LICENSE.ACTIVED: // active
                bookLock.SetActive(false);
                bookExpired.SetActive(false);
                bookWarning.SetActive(false);
                break;

            case STATUS_LICENSE.EXPIRED: // expired
                bookLock.SetActive(true);
                bookExpired.SetActive(true);
                bookWarning.SetActive(false);
                break;

            case STATUS_LICENSE.TO_EXPIRED: // to expired
                bookLock.SetActive(false);
                bookExpired.SetActive(false);
                bookWarning.SetActive(true);
                break;

            case STATUS_LICENSE.NEVER_USED: // Never used
                bookLock.SetActive(true);
                bookExpired.SetActive(false);
                bookWarning.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Besides the visual state, this writes the global DataController.cxMode; SetDisable does not
    /// change it back.
    /// </summary>
    public void SetSelected()
    {
        checkmark.gameObject.SetActive(true);
        border.color = green;
        DataController.cxMode = option;
    }

    public void SetDisable()
    {
        checkmark.gameObject.SetActive(false);
        border.color = grey;
    }

    /// <summary>
    /// Status is looked up per book only for a parent outside trial mode. The CICP, CIJCS and CICAL
    /// options, and every trial or non-parent user, are treated as active. Call this before a tap
    /// so TouchCover and RunStatus read a current status.
    /// </summary>
    public void RefreshStatus()
    {
        if (!DataController.instance.InTrialdMode() && DataController.instance.IsAParent())
        {
            if (option.Equals(CXMODE.CICP) || option.Equals(CXMODE.CIJCS) || option.Equals(CXMODE.CICAL))
            {
                this.status = STATUS_LICENSE.ACTIVED; // always Active
            }
            else
            {
                this.status = DataController.instance.parent.GetStatusLicenseBook(slugItem);
            }
        }
        else
            this.status = STATUS_LICENSE.ACTIVED;

        SetBookStatus();
    }

    public void TouchCover()
    {
        Debug.Log("<ui><cover><license> TouchCover()");
        // The flag is static on UIGridShelf, so one tap blocks every cover on the shelf; nothing
        // in this class clears it again.
        if (!UIGridShelf.touched)
        {
            UIGridShelf.touched = true;
            anim.SetTrigger("play");

            string audioISO = "";

            // When a secondary slug exists it replaces slugItem for the audio, the calligraphy
            // check and the window argument.
            if (!info.HaveSlugSecondary())
            {
                shelfGrid.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.CX, slugItem);
                audioISO = slugItem;
            }
            else
            {
                shelfGrid.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.CX, info.slugSecondary);
                audioISO = info.slugSecondary;
            }

            // A plain substring test: a slug such as "x30y" takes the calligraphy branch even if
            // its license is not active.
            if (IsCAL3040(audioISO))
            {
                string _slugInterno = "";

                if (!info.HaveSlugSecondary())
                {
                    _slugInterno = slugItem;
                }
                else
                {
                    _slugInterno = info.slugSecondary;
                }

                // With PlayerPrefs "mode_mockup_cal" set to 1, calligraphy covers follow the
                // normal RunStatus path instead of the external app.
                if (PlayerPrefs.GetInt("mode_mockup_cal", 0) == 1)
                {
                    RunStatus(); // mockup no play are opened
                }
                else
                {
                    // Both branches take the same actions; the status only changes the log text.
                    if (status.Equals(STATUS_LICENSE.ACTIVED))
                    {
                        if (DataController.instance.statusAppCAL.HaveAppCaligrafiaInDevice())
                        {
                            Debug.Log("<ui><cover><license> - Open app");
                            DataController.instance.statusAppCAL.GoToAppCaligrafia();
                        }
                        else
                        {
                            Debug.Log("<ui><cover><license> - Show windows new app");
                            shelfGrid.ShowWindowsCaligrafiaApp(_slugInterno);
                        }
                    }
                    else
                    {
                        if (DataController.instance.statusAppCAL.HaveAppCaligrafiaInDevice())
                        {
                            Debug.Log("<ui><cover><license> - Open app, not actived");
                            DataController.instance.statusAppCAL.GoToAppCaligrafia();
                        }
                        else
                        {
                            Debug.Log("<ui><cover><license> - Show windows new app, not actived");
                            shelfGrid.ShowWindowsCaligrafiaApp(_slugInterno);
                        }
                    }
                }
            }
            else
            {
                RunStatus();
            }
        }
    }

    public void RunStatus()
    {
        if (status == STATUS_LICENSE.ACTIVED) // activated
            RunActived();
        else
        {
            // The "more info" item uses info.slug, while the activation window below gets
            // slugItem, so the two may differ.
            if (!info.HaveSlugSecondary())
                UIGridShelf.currentItemMoreInfo = info.slug;
            else
                UIGridShelf.currentItemMoreInfo = info.slugSecondary;

            // Lets the activation window refer back to the cover that opened it.
            shelfGrid.uIWindowsCodeActivation.currentCoverCX = this;
			if (!info.HaveSlugSecondary()) // normal case
			{
				shelfGrid.ShowWindowsCodeActivation(slugItem, status);
			}
			else // it happens when we have 1 year mode and a normal mode, ex => C16S and C16ESU
			{
                shelfGrid.ShowWindowsCodeActivation(info.slugSecondary, status);
            }
                
        }
    }

    /// <summary>
    /// Matches "30" or "40" anywhere in s, so "300" or "1400" also count; a null s throws.
    /// </summary>
    public bool IsCAL3040(string s)
    {
        bool r = false;

        if (s.Contains("30") || s.Contains("40"))
        {
            r = true;
        }

        return r;
    }

    public void RunActived()
    {
        Debug.Log("<ui><cover><license> - RunActived() - Book enabled " + slugItem + " " + status);
        UIGridShelf.selected = true;
        UIGridShelf.currentItemSelected = slugItem;
        UIGridShelf.currentTypeItem = UIGridShelf.TYPE_ITEM.CX;
        // MODE_PQ and, when there is no secondary slug, MODE_CX_SECONDARY are set to empty, so
        // values from a previously selected book do not carry over.
        PlayerPrefs.SetString("MODE_CX", slugItem);
        PlayerPrefs.SetString("MODE_PQ", ""); // always empty
        if (info.HaveSlugSecondary())
        {
            PlayerPrefs.SetString("MODE_CX_SECONDARY", info.slugSecondary);
        }
        else
        {
            PlayerPrefs.SetString("MODE_CX_SECONDARY", ""); // always empty
        }

        DataController.cxMode = this.option;
        DataController.instance.ANA.LogBookSelected(DataController.cxMode.ToString());

        // Resetting the shelf before SetSelected leaves this cover as the only one showing the
        // checkmark and green border.
        shelfGrid.ResetItemsStatesInShelf();
        SetSelected();
        StartCoroutine(Run());
    }

    public IEnumerator Run()
    {
        // Book mode and onTouch come half a second after selection; onTouch must be assigned by
        // then or the call throws.
        yield return new WaitForSeconds(0.5f);

        shelfGrid.ui.EnableModeBook(true);
        onTouch("");
    }

    void Update()
    {
        // Without a canvas group, all visibility handling and the cache image load are skipped.
        if (canvasGroup == null) return;

        if (rect == null)
            rect = GetComponent<RectTransform>();

        // Passing null as the camera argument to the IsVisibleFrom extension is the check used for
        // whether this tile is on screen.
        if (rect.IsVisibleFrom(null))
        {
            if (hided)
                needRefresh = true;
            else
            {
                // Runs once, on first visibility, so the cached cover is only tried then; a cache
                // miss is not retried later.
                if (firstTime)
                {
                    UIViewsController.instance.ShowCanvasGroup(canvasGroup, true);
                    firstTime = false;

                    ReviewCoversImages();
                }
            }
        }
        else
        {
            if (!hided)
                needRefresh = true;
        }

        // Example: hided is false and the tile leaves the screen, so Hide(false) hides the group
        // and sets hided. When the tile returns, Hide(true) shows the group and clears hided.
        if (needRefresh)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    /// <summary>
    /// Callers pass the current hided value as the show flag, so each call reverses the visibility
    /// and flips hided to match.
    /// </summary>
    private void Hide(bool h)
    {
        UIViewsController.instance.ShowCanvasGroup(canvasGroup, h);
        hided = !hided;
    }

    private void ReviewCoversImages()
    {
        // show images from cache, only once
        if (doneImgFromCache || !caseGridCX)
            return;

        string slug = "";
        if (!info.HaveSlugSecondary())
        {
            // Without a secondary slug, the cover name comes from the lower-cased option name, not
            // from slugItem.
            slug = option.ToString().ToLower();
        }
        else
        {
            slug = info.slugSecondary.ToString().ToLower();
        }

        // Example: option C11S gives "c11s", which becomes "c11s_1", so the file looked up is
        // "cx_cover_c11s_1.jpg".
        if (slug.Contains("c11s") || slug.Contains("c12s") || slug.Contains("c20s") || slug.Contains("c12h") || slug.Contains("quadavik") || slug.Contains("cimx"))
        {
            slug = slug + "_1";
        }

        string fileName = "cx_cover_" + slug + ".jpg";

        // Loads only when the file is already cached; doneImgFromCache is set only after a hit,
        // blocking repeat loads.
        if (imgDownload.FileInCache(fileName))
        {
            Debug.Log("<img> In Cache " + fileName);
            imgDownload.LoadImgByUrl(WelveLorInfo.URL_COVERS_CX_IMGS + fileName, fileName, false, false, false, false, false);
            doneImgFromCache = true;
        }
        else
            Debug.Log("<img> NOT In Cache " + fileName);
    }
}
