/*
 * Shows the window offered once an item is available, leading either to the AR view or to the
 * video tutorial. Both choices hide this window and the grid, and increment mainScript.view.
 * DisplayWindows picks one of two product images and sizes the window on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class UICalbenixWindowsProcessModeling : MonoBehaviour {

    #region variables

    public RectTransform rectWindows;
    public CanvasGroup canvasGroup;
    public Challenge_KIN_VIS_Modeling_Clay_1 mainScript;

    float w;
    float h;

    //img product
    Image imageProduct;
    public Image img1;
    public Image img2;
    #endregion

    public void TouchSeeInAR() {
        mainScript.view++;
        Debug.Log("<ar><ui><challenge>  - TouchSeeInAR()");
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.TurnOffCanvasGroup(mainScript.canvasGroupGrid);
        mainScript.viewAR.SetImageTrackableTarget();
        mainScript.viewAR.EnableAR();
        mainScript.viewAR.DisplayARView();
    }

    public void TouchSeeTutorial() {
        Debug.Log("<ui><challenge> - TouchSeeTutorial()");
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.TurnOffCanvasGroup(mainScript.canvasGroupGrid);
        mainScript.viewTutorial.DisplayTutorialView();
        mainScript.view++;
    }

    #region DISPLAY WINDOWS
    public void SetSizeWindows() {
        float bs = WelveLorInfo.screenWidth;
        if (WelveLorInfo.IsTablet()) {
            w = bs * 0.6f;
        } else {
            w = bs * 0.8f;
        }
        // Same width rule as the activation window, 60% on tablets and 80% on phones, but the
        // height is only 1.4× the width.
        h = w * 1.4f;
        rectWindows.sizeDelta = new Vector2(w, h);
    }

    public void DisplayWindows(string product) {
        SetProductImage(product);
        if (w == 0) {
            SetSizeWindows();
        }
        UIViewsController.instance.companionMsg.HideMessageNow();
        UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
    }
    #endregion

    public void SetProductImage(string p) {
        p = "calbenix_product_" + p;
        Debug.Log("<ui><challenge> - SetProductImage() " + p);
        // Only the "pla1" product uses img1; every other product, including unknown ones, uses
        // img2.
        if (p == "calbenix_product_pla1") {
            imageProduct = img1;
            img1.gameObject.SetActive(true);
            img2.gameObject.SetActive(false);
        } else {
            imageProduct = img2;
            img2.gameObject.SetActive(true);
            img1.gameObject.SetActive(false);
        }
        // If no sprite name matches, the chosen image keeps its current sprite; with several
        // matches, the last one wins.
        foreach (Sprite img in mainScript.imgsProducts) {
            if (img.name == p) {
                imageProduct.sprite = img;
            }
        }
    }

    public void HideWindowsProcess() {
        UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
        UIViewsController.instance.companionMsg.ShowMessage(0);
        
    }
}
