/*
 * Switches an AR scan reminder panel between a cube, a book, a named scan target, or a trackable
 * image with a location caption, and handles the yes/no answers to whether the user has the
 * resource. The Set methods toggle the cube, book and trackable objects and either restore or
 * enlarge the mask. SetIndicatorProductCalbenix also caches the last sprite and caption, so later
 * calls without a sprite can reuse them. The answer handlers close the question and stop the
 * reminder on isTracking, then either allow resource scanning or open an access window chosen by
 * the shelf's current item type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIVisualReminder : MonoBehaviour
{
    /// <summary>
    /// Indica si se muestra el cubo o el libro (textura y ubicacion) segun el modo
    /// </summary>
    public GameObject cube, book, trackable;


    public Image imgMask;
    public GameObject textObj;
    public Text textLocation;
    public Image imgTrackable;

    public Text textNameBook;
    public Text textNameAflatoun;

    public Material matGreyScale;

    public Sprite spriteCube;
    public Sprite spriteBook;
    public Sprite spriteCalbenix;

    public GameObject questionHaveResource;

    public PleIQRemindersTracking isTracking;

    public UIWindowsAccessActivities windowsAccessActivities;

    /// <summary>
    /// Cache filled by SetIndicatorProductCalbenix; a call without a sprite shows these values
    /// instead.
    /// </summary>
    string lastTextIndicatorCalbenix;
    Sprite lastSpriteCalbenix;


    public void SetBook()
    {
        SetNormalImgMask();
        cube.SetActive(false);
        book.SetActive(true);
        trackable.SetActive(false);
        textObj.SetActive(false);
        // With no book mode chosen, the name label is hidden. Otherwise the lowercased mode name
        // becomes a text key; for example, a mode named Foo gives "ui_cx_foo".
        if (DataController.cxMode != CXMODE.NULL)
        {
            string name = "ui_cx_" + DataController.cxMode.ToString().ToLower();
            Debug.Log("<ar><mode><ui> - SetBook() " + name);
            textNameBook.gameObject.SetActive(true);
            textNameBook.text = DataController.instance.GetTextUI(name);
        }
        else
        {
            Debug.Log("<ar><mode><ui> - SetBook() - Not have book selected");
            textNameBook.gameObject.SetActive(false);
        }
    }

    public void SetAflatoun()
    {
        SetNormalImgMask();
        cube.SetActive(false);
        book.SetActive(false);
        trackable.SetActive(false);
        textObj.SetActive(false);
        textNameAflatoun.gameObject.SetActive(true);
        textNameAflatoun.text = DataController.instance.GetTextUI("ui_afla_scan_target");
    }

    public void SetCube()
    {
        SetNormalImgMask();
        cube.SetActive(true);
        book.SetActive(false);
        trackable.SetActive(false);
        textObj.SetActive(false);
    }

    public void SetLocationIndicator(string st, Sprite sp, bool ht)
    {
        SetNormalImgMask();
        trackable.SetActive(true);
        cube.SetActive(false);
        book.SetActive(false);

        textLocation.text = st;
        textObj.SetActive(true);

        //det. el sprite de la imagen
        if (sp == null)
        {
            // A null sp falls back to the cube or book sprite. Any other display mode keeps the
            // sprite already on the image.
            if (DataController.ARDisplay.Equals(ARDISPLAY.CUBES))
            {
                imgTrackable.sprite = spriteCube;
            }
            else if (DataController.ARDisplay.Equals(ARDISPLAY.BOOKS))
            {
                imgTrackable.sprite = spriteBook;
            }
        }
        else
        {
            imgTrackable.sprite = sp;
        }

        //quitar el material
        if (ht)
        {
            // A true ht clears the material so the image draws with the default UI material; false
            // leaves whatever material is already set.
            imgTrackable.material = null;
        }
    }

    /// <summary>
    /// With a sprite, shows it with st and caches both. Without one, sets the shelf pet selection
    /// button from the saved mode, fills the cache as needed and then shows the cached pair.
    /// </summary>
    public void SetIndicatorProductCalbenix(string st = null, Sprite sp = null, ARTELMODE mode = ARTELMODE.NULL)
    {
        Debug.Log("<calbenix><ar><mode><ui> - SetIndicatorProductCalbenix() ["+st+"] [" + sp+"]");

        trackable.SetActive(true);
        cube.SetActive(false);
        book.SetActive(false);

        textLocation.text = st;
        textObj.SetActive(true);

        if (sp != null)
        {
            // ADIV1 mode, while no pet scan is pending, uses the hidden, enlarged mask; every
            // other case restores the normal mask.
            if (mode.Equals(ARTELMODE.ADIV1) && UIGridShelfPetsSelection.needScanPet == false)
            {
                SetCalbenixADIV1ImgMask();
            }
            else
            {
                SetNormalImgMask();
            }
            imgTrackable.sprite = sp;
            textLocation.text = st;

            lastSpriteCalbenix = sp;
            lastTextIndicatorCalbenix = st;
        }
        else
        {
            string calbenixProduct = DataController.calbenixMode.ToString().ToLower();

            // The saved preference, not the mode argument, decides whether the pet selection
            // button shows.
            if (PlayerPrefs.GetString("MODE_CALBENIX") == "ADIV1")
            {
                windowsAccessActivities.uiMain.ShowButtonShelfPetSelection(true);
            }
            else
            {
                windowsAccessActivities.uiMain.ShowButtonShelfPetSelection(false);
            }

            //Obt el texto de la imagen
            if (mode.Equals(ARTELMODE.ADIV1) && UIGridShelfPetsSelection.needScanPet == false)
            {
                // In ADIV1 the built-in sprite always replaces the cache. The caption is refreshed
                // from st, or from a localized product key when st is null or empty.
                lastSpriteCalbenix = spriteCalbenix;
                SetCalbenixADIV1ImgMask();
                if (!string.IsNullOrEmpty(st))
                {
                    lastTextIndicatorCalbenix = st;
                }
                else
                {
                    lastTextIndicatorCalbenix = DataController.instance.GetTextUI("calbenix_product_" + calbenixProduct.ToLower());
                }
            }
            else
            {
                SetNormalImgMask();
                // Outside ADIV1 the file image and caption are only loaded while no sprite is
                // cached, so an earlier cached pair stays even when a new st is passed.
                if (lastSpriteCalbenix == null)
                {
                    UIImageDownload down = new UIImageDownload();
                    // File name example: product "abc" gives "marker_calbenix_abc.jpg".
                    lastSpriteCalbenix = down.GetSpriteFromFile("marker_calbenix_" + calbenixProduct.ToLower() + ".jpg");

                    if (!string.IsNullOrEmpty(st))
                    {
                        lastTextIndicatorCalbenix = st;
                    }
                    else
                    {
                        lastTextIndicatorCalbenix = DataController.instance.GetTextUI("calbenix_product_" + calbenixProduct.ToLower());
                    }
                }
            }

            imgTrackable.sprite = lastSpriteCalbenix;
            textLocation.text = lastTextIndicatorCalbenix;
        }
    }

    public void SetNormalImgMask()
    {
        // Scale returns to 1 because the ADIV1 mask sets it to 1.5.
        imgMask.enabled = true;
        imgMask.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    public void SetCalbenixADIV1ImgMask()
    {
        imgMask.enabled = false;
        imgMask.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    #region UI
    public void TouchYesOption()
    {
        questionHaveResource.SetActive(false);
        PleIQTrackableEventHandler.canScanResource = true;		
		isTracking.StopReminder();
        // Doubles the static TIME_LAPSE on each yes answer; for example, 10 becomes 20, then 40.
        PleIQRemindersTracking.TIME_LAPSE += PleIQRemindersTracking.TIME_LAPSE;
    }

    /// <summary>
    /// No answer: stops the reminder and opens access window 1 for CX items, 4 for AFLA items and 2
    /// for any other item type.
    /// </summary>
    public void TouchNoOption()
    {
        questionHaveResource.SetActive(false);
        isTracking.StopReminder();
        if (UIGridShelf.currentTypeItem == UIGridShelf.TYPE_ITEM.CX)
        {
            windowsAccessActivities.ShowWindowsAccessActivities(1);
        }
        else if (UIGridShelf.currentTypeItem == UIGridShelf.TYPE_ITEM.AFLA)
        {
            windowsAccessActivities.ShowWindowsAccessActivities(4);
        }
        else
        {
            windowsAccessActivities.ShowWindowsAccessActivities(2);
        }
        
    }
    #endregion 
}
