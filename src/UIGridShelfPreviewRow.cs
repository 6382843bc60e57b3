/*
 * One selectable preview row. A touch highlights it and, after a short delay, either opens the
 * trial window or continues into the chosen shelf. Static fields share the selection and the touch
 * lock across every row; canTouch becomes false after a touch and is not reset here. Continuing
 * applies language changes through the parent grid, stores a pass flag, sets the app type, opens
 * the shelf and flags trackables half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGridShelfPreviewRow : MonoBehaviour
{
    public Text textTitle;
    public Image products;
    public Image logo;

    public UIImageDownload imgDownloadPro;
    public UIImageDownload imgDownloadLogo;

    [HideInInspector]
    public bool selected;
    [HideInInspector]
    public UIGridShelfPreview mainScript;
    [HideInInspector]
    public ItemShelfPreviewInfo infoItem;
    /// <summary>
    /// Preview kind of the row last sent to the trial window or continued, shared by every row.
    /// </summary>
    public static INFO_PREVIEW companySelected;
    public static bool fromRow = false;
    /// <summary>
    /// Reset to NULL in ContinueRowPreview when it equals companySelected.
    /// </summary>
    public static INFO_PREVIEW lastCompanySelected = INFO_PREVIEW.NULL;

    public Image border;
    public Color actived;
    public Color disabled;

    // Scripts
    private UIController uIController;

    public static bool canTouch = true;

    public void Touch()
    {
        Debug.Log("<trial><row> - Touch() " + canTouch);

        // While canTouch is false, touches are ignored, so only the first one goes through.
        if (canTouch)
        {
            mainScript.ResetAllRows();
            SetActived();
            StartCoroutine(OpenShelf());
            canTouch = false;
        }
    }

    private IEnumerator OpenShelf()
    {
        if (uIController == null)
        {
            // The controller is looked up by object name on first use and then cached.
            uIController = GameObject.Find("CanvasUI").GetComponent<UIController>();
        }

        yield return new WaitForSeconds(0.25f);

        // With no stored TRIAL_PASS (default 0), the trial window opens and receives this row.
        // Otherwise the row continues at once.
        if (PlayerPrefs.GetInt("TRIAL_PASS", 0) == 0)
        {
            companySelected = infoItem.info;
            uIController.windowsTrialData.OpenWindowsTrialMode(this);
        }
        else
        {
            ContinueRowPreview();
        }
    }

    public void ContinueRowPreview()
    {
        Debug.Log("<trial><row> - ContinueRowPreview() " + companySelected + " " + lastCompanySelected);
        mainScript.SetDataByChange(infoItem, infoItem.info);

        if (lastCompanySelected == companySelected)
        {
            lastCompanySelected = INFO_PREVIEW.NULL;
        }

        companySelected = infoItem.info;
        fromRow = true;

        UIViewsController.instance.TurnOffCanvasGroup(mainScript.canvas);
        uIController.gridShelf.uIGridShelfPreview = mainScript;

        // Data
        PlayerPrefs.SetInt("TRIAL_PASS_PREVIEW", 1);

        // Only WELVELOR and CX open a shelf. For any other kind, the analytics below log whatever
        // appType already held.
        switch(infoItem.info)
        {
            case INFO_PREVIEW.WELVELOR:
                DataController.appType = APPTYPE.WELVELOR;
                DataController.instance.ANA.LogButtonTouch("test_mode");
                uIController.DisplayShelfProductsWelveLor();
                break;
            case INFO_PREVIEW.CX:
                DataController.appType = APPTYPE.CX;
                DataController.instance.ANA.LogButtonTouch("test_mode");
                uIController.DisplayShelfProductsCX();
                break;
            default: Debug.Log("<ui><trial> - Not set"); break;
        }
        DataController.instance.ANA.LogScreen(DataController.appType.ToString().ToLower());
        DataController.instance.ANA.LogButtonTouch("row_" + DataController.appType.ToString().ToLower());

        StartCoroutine(PrepareTrackable());
    }

    private IEnumerator PrepareTrackable()
    {
        // Trackables are flagged half a second after the shelf opens.
        yield return new WaitForSeconds(0.5f);
        PleIQARController.needSetTrackables = true;
    }

    public void SetDisabled()
    {
        border.color = disabled;
        selected = true;
    }

    public void SetActived()
    {
        border.color = actived;
        selected = false;
    }
}
