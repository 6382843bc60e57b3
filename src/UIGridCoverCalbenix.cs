/*
 * One product tile on the grid shelf. RefreshStatus works out the license state and shows or hides
 * the padlock. Touch handles a tap: it plays the product name, then either runs the product
 * through RunActived or opens the code activation window. RunActived records the choice in static
 * shelf fields, PlayerPrefs and DataController, picks the scan instruction and image, resets the
 * shelf's item states, marks this tile selected and calls onTouch.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGridCoverCalbenix : MonoBehaviour
{
    [Header("UI - Product")]
    public Image imgProduct;
    public Text textProduct;

    [Header("UI - Status")]
    public GameObject checkmark;
    public GameObject padlock;
    public Image background;
    public Color redCalbenix;
    public Color greenSelected;

    [HideInInspector]
    public ItemShelfInfo info;
    public ARTELMODE option;
    public Animator anim;
    [HideInInspector]
    public UIGridShelf shelfGrid;
    [HideInInspector]
    public string slugItem;
    [HideInInspector]
    public STATUS_LICENSE status;

    [Header("UI - IMG Trackable")]
    public UIImageDownload imgDownload;

    public System.Action<string> onTouch;

    #region PRODUCT STATUS
    public void SetProductStatus()
    {
        // Only ACTIVED and NEVER_USED change the padlock; any other status leaves it as it was.
        switch (status)
        {
            case STATUS_LICENSE.ACTIVED:
                padlock.SetActive(false);
                break;
            case STATUS_LICENSE.NEVER_USED:
                padlock.SetActive(true);
                break;
        }
    }

    public void RefreshStatus()
    {
        // Only a parent outside trial mode gets the stored license status for slugItem. Everyone
        // else is treated as ACTIVED.
        if (!DataController.instance.InTrialdMode() && DataController.instance.IsAParent())
        {
            status = DataController.instance.parent.GetStatusLicenseCalbenix(slugItem);
        }
        else
        {
            status = STATUS_LICENSE.ACTIVED;
        }
        SetProductStatus();
    }

    #endregion

    #region METHODS FOR THE USER

    public void Touch()
    {
        // touched is static on UIGridShelf, so one tap on any tile blocks taps on every tile while
        // it stays set. This method never clears it.
        if (!UIGridShelf.touched)
        {
            UIGridShelf.touched = true;
            // Disable Scan Pet
            UIGridShelfPetsSelection.needScanPet = false;
            anim.SetTrigger("play");

            // When a secondary slug exists, it replaces slugItem both for the spoken name and for
            // the activation window.
            if (!info.HaveSlugSecondary()) shelfGrid.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.CALBENIX, slugItem);
            else shelfGrid.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.CALBENIX, info.slugSecondary);

            #region LICENSES
            // Any status other than ACTIVED, including NEVER_USED, stores this tile and its slug
            // on the shelf and opens the activation window instead of running the product.
            if (status.Equals(STATUS_LICENSE.ACTIVED))
            {
                Debug.Log("<ui><grid><calbenix><license> - Product enabled " + slugItem + ' ' + status);
                RunActived();
            }
            else
            {
                Debug.Log("<ui><grid><calbenix><license> - Product not enabled " + slugItem + ' ' + status);
                UIGridShelf.currentItemMoreInfo = slugItem;
                shelfGrid.uIWindowsCodeActivation.currentCoverCalbenix = this;
                // Show GUI Code Activation
                if (!info.HaveSlugSecondary()) shelfGrid.ShowWindowsCodeActivation(slugItem, status);
                else shelfGrid.ShowWindowsCodeActivation(info.slugSecondary, status);
            }
            #endregion
        }
    }
    #endregion

    #region IMPLEMENTATION

    public void SetSelected()
    {
        DataController.calbenixMode = option;
        PlayerPrefs.SetString("MODE_CALBENIX", slugItem);
        checkmark.gameObject.SetActive(true);
        background.color = greenSelected;
        shelfGrid.imDownload = this.imgDownload;
    }

    public void SetDisable()
    {
        // Reverses only SetSelected's visuals. The saved mode and the PlayerPrefs entry are left
        // as they were.
        checkmark.gameObject.SetActive(false);
        background.color = redCalbenix;
    }

    public void RunActived()
    {
        Debug.Log("<ui><grid><calbenix><license> - RunActived() " + slugItem);
        UIGridShelf.selected = true;
        UIGridShelf.currentItemSelected = this.slugItem;
        UIGridShelf.currentTypeItem = UIGridShelf.TYPE_ITEM.CALBENIX;
        // MODE_CALBENIX is written here and again in SetSelected. MODE_CALBENIX_SECONDARY is
        // always overwritten, cleared when there is no secondary slug, so a value from an earlier
        // tile does not carry over.
        PlayerPrefs.SetString("MODE_CALBENIX", slugItem);
        // Only the ADIV1 tile shows the shelf's pet selection button.
        if(slugItem == "ADIV1") shelfGrid.ui.ShowButtonShelfPetSelection(true);
        else shelfGrid.ui.ShowButtonShelfPetSelection(false);

        if(this.info.HaveSlugSecondary()) PlayerPrefs.SetString("MODE_CALBENIX_SECONDARY", this.info.slugSecondary);
        else PlayerPrefs.SetString("MODE_CALBENIX_SECONDARY", "");


        string txtInstruction = "";
        string txtProduct = "";
        // Activity Mode
        DataController.calbenixMode = option;
        DataController.instance.ANA.LogBookSelected(DataController.calbenixMode.ToString());
        Debug.Log("<ui><grid><calbenix><license> - RunActived() " + slugItem.ToString().ToUpper() +" // "+ (slugItem.ToString().ToUpper() == ARTELMODE.ABLO1.ToString()));
        // Text Instructions

        if (slugItem.ToString().ToUpper() == ARTELMODE.ABLO1.ToString() || slugItem.ToString().ToUpper() == ARTELMODE.ABAS1.ToString())
        {
            // ABLO1 and ABAS1 use a package-specific instruction and name the product from the
            // secondary slug saved above; the others name it from calbenixMode. slugItem is
            // upper-cased first, so "ablo1" also matches ABLO1.
            txtInstruction = DataController.instance.GetTextUI("ui_calbenix_scan_symbol_package_ablo1");
            txtProduct = DataController.instance.GetTextUI("calbenix_product_" + PlayerPrefs.GetString("MODE_CALBENIX_SECONDARY").ToLower());
        }
        else
        {
            txtInstruction = DataController.instance.GetTextUI("ui_calbenix_scan_symbol_package");
            txtProduct = DataController.instance.GetTextUI("calbenix_product_" + DataController.calbenixMode.ToString().ToLower());
        }

        // search Imagen Calbenix
        if(slugItem.ToString().ToUpper() == ARTELMODE.ADIV1.ToString())
        {
            // Shows the cover instruction and image when FIRST_TIME_ADIV1 reads 0, which is
            // GetInt's default for a key never saved, or when a pet scan is still needed.
            // Otherwise it shows the inside instruction with no image and passes ADIV1.
            if(PlayerPrefs.GetInt("FIRST_TIME_ADIV1") == 0 || UIGridShelfPetsSelection.needScanPet) shelfGrid.visualReminder.SetIndicatorProductCalbenix(DataController.instance.GetTextUI("ui_calbenix_scan_symbol_adiv1_cover"), imgDownload.imageView.sprite, ARTELMODE.NULL);
            else shelfGrid.visualReminder.SetIndicatorProductCalbenix(DataController.instance.GetTextUI("ui_calbenix_scan_symbol_adiv1_inside"), null, ARTELMODE.ADIV1);
        }
        else{
            // Every other product shows the instruction and product name, joined by a space, with
            // this tile's downloaded image.
            shelfGrid.visualReminder.SetIndicatorProductCalbenix(txtInstruction +" "+ txtProduct, imgDownload.imageView.sprite, ARTELMODE.NULL);

        }
        
        // Change State Items
        shelfGrid.ResetItemsStatesInShelf();
        // Runs after ResetItemsStatesInShelf, so the reset cannot undo this tile's checkmark and
        // green colour.
        SetSelected();
        shelfGrid.ui.EnableModeCalbenix();
        shelfGrid.ui.SetBarButtons();

        // onTouch is invoked without a null check, so it must be assigned before any activation
        // reaches this line.
        onTouch.Invoke("");
    }

    public void SetImageTextProduct()
    {
        // The key comes from the secondary slug, or from slugItem when there is none, in lower
        // case: slug ABLO1 gives calbenix_product_ablo1. The first shelf sprite with that name is
        // used, and the same key fetches the text. With no match, imgProduct keeps its current
        // sprite.
        string pathContent = "";
        if (!this.info.HaveSlugSecondary()) pathContent = "calbenix_product_" + this.slugItem.ToLower();
        else pathContent = "calbenix_product_" + this.info.slugSecondary.ToLower();

        foreach (Sprite s in this.shelfGrid.imgProductsCalbenix)
        {
            if (s.name == pathContent)
            {
                this.imgProduct.sprite = s;
                break;
            }
        }
                
        this.textProduct.text = DataController.instance.GetTextUI(pathContent);
    }
    
    #endregion
}
