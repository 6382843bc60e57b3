/*
 * Handles a touch on one item of the selection shelf. The first touch records the chosen mode in
 * UIGridShelf statics, PlayerPrefs and DataController, and turns on this item's checkmark. After
 * 0.4 seconds it switches the UI to cube mode and calls onTouch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGridItemPleIQ : MonoBehaviour
{
    [Header("UI")]
    public GameObject checkmark;
    public Animator anim;

    public PLEIQMODE option;

    [HideInInspector] public UIGridShelf shelfGrid;
    [HideInInspector] public string slugItem;
    public System.Action<string> onTouch;

    public void SetSelected()
    {
        checkmark.gameObject.SetActive(true);
    }

    public void SetDisable()
    {
        checkmark.gameObject.SetActive(false);
    }

    public void TouchItemPleIQ()
    {
        Debug.Log("<ui><grid><cover><pleiq> - TouchItemPleIQ()");
        // UIGridShelf.touched is shared by every item, so only the first touch gets through until
        // something else clears it.
        if (!UIGridShelf.touched)
        {
            UIGridShelf.touched = true;
            UIGridShelf.selected = true;
            anim.SetTrigger("play");
            shelfGrid.PlayAudioNameItem(UIGridShelf.TYPE_ITEM.WELVELOR, slugItem);
            UIGridShelf.currentItemSelected = slugItem;
            UIGridShelf.currentTypeItem = UIGridShelf.TYPE_ITEM.WELVELOR;
            // Saves this slug as the stored mode and clears MODE_CX.
            PlayerPrefs.SetString("MODE_PQ", slugItem);
            PlayerPrefs.SetString("MODE_CX", "");
            DataController.pleiqMode = option;
            DataController.instance.ANA.LogBookSelected(DataController.pleiqMode.ToString());
            // The shelf reset runs before SetSelected, so this item's checkmark is set after the
            // reset.
            shelfGrid.ResetItemsStatesInShelf();
            SetSelected();
            StartCoroutine(Go());
        }
    }

    private IEnumerator Go()
    {
        yield return new WaitForSeconds(0.4f);
        shelfGrid.ui.EnableModeCube();
        shelfGrid.ui.SetBarButtons();
        onTouch("");
    }
}
