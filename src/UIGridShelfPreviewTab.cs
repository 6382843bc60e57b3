/*
 * A single preview tab that switches between a blue selected look and a white disabled look.
 * Touching it makes it the only selected tab and records its company as the shared selection. It
 * then switches the app type and shelf display, logs analytics and refreshes the row states. Half
 * a second later it flags trackables for setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIGridShelfPreviewTab : MonoBehaviour
{
    public Color blue;
    public Color grey;

    public Image tab;
    public Text text;
    public bool selected;
    [HideInInspector]
    public UIGridShelfPreviewBarTabs mainScript;
    [HideInInspector]
    public ItemShelfPreviewInfo infoItem;
    UIController uIController;

    public void SetSelected()
    {
        selected = true;
        tab.color = blue;
        text.color = Color.white;
    }
    public void SetDisabled()
    {
        selected = false;
        tab.color = Color.white;
        text.color = grey;
    }

    public void Touch()
    {
        Debug.Log("<trial><tab> - Touch() " + infoItem.info );
        UIGridShelfPreviewRow.fromRow = false;
        mainScript.ResetTabs();
        SetSelected();
        if(uIController == null)
            uIController = GameObject.Find( "CanvasUI" ).GetComponent<UIController>();
        uIController.gridPreview.SetDataByChange(infoItem, infoItem.info);
        uIController.displayedShelf = false;

        UIGridShelfPreviewRow.companySelected = infoItem.info;
        // Only the two known companies change the app type. Any other value keeps the previous app
        // type, which the analytics calls below still log.
        switch (infoItem.info)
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
            default:
                Debug.Log("<trial> - Not set");
                break;
        }

        DataController.instance.ANA.LogScreen(DataController.appType.ToString().ToLower());
        DataController.instance.ANA.LogButtonTouch("tab_" + DataController.appType.ToString().ToLower());

        uIController.gridPreview.UpdateStatusRows();

        StartCoroutine(PrepareTrackable());
    }

    IEnumerator PrepareTrackable()
    {
        yield return new WaitForSeconds(0.5f);
        PleIQARController.needSetTrackables = true;
    }
}
