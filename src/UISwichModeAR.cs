/*
 * Drives the AR mode switch button from the user's owned products and the current
 * `DataController.appType`. SetAlternativeOption sets the button icon. For schools and for
 * two-product owners, the icon matches the mode a tap will enable. TouchButton first ends any
 * tracked experience. For users owning all three products it opens a bar of every mode, which
 * closes itself after 2.5 s unless a mode is picked first. Otherwise it enables the paired mode
 * and briefly shows a focus reminder. Each Enable method updates the icon, calls the matching
 * UIController mode, and marks the progress menu for rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Button that cycles the AR product mode (cube, book, Calbenix) based on which products the user owns
/// and the current app type.
/// </summary>
public class UISwichModeAR : MonoBehaviour
{
    public UIController ui;
    public Image buttonIcon;

    public Sprite spriteCube;
    public Sprite spriteBook;
    public Sprite spriteCalbenix;

    public AudioSource audioEffect;

    /// <summary>
    /// True after a tap opened the all-modes bar. CheckCase uses it to close that bar when a mode
    /// is then chosen.
    /// </summary>
    bool allCases;

    /// <summary>
    /// Kept so CheckCase can stop the pending auto-hide when the user picks a mode first.
    /// </summary>
    IEnumerator coHiddeBarAll;

    public void Start()
    {
        SetAlternativeOption();
    }

    /// <summary>
    /// The branches are checked in order, so owning all three products shadows the pair branches.
    /// Users matching no branch, such as single-product owners, get no icon change.
    /// </summary>
    void SetAlternativeOption()
    {
        Debug.LogWarning("<ar><mode><ui> - SetAlternativeOption() " + DataController.instance.HavePleIQCubesByCodes().ToString() + " " + DataController.instance.HaveCXCodes().ToString() + " " + DataController.instance.HaveProductsCalbenix().ToString());

        // Schools only switch between WELVELOR and CX; this branch is checked before any product
        // ownership.
        if (DataController.instance.IsASchool())
        {
            if (DataController.appType == APPTYPE.WELVELOR)
            {
                EnableIconBooks();
            }
            else if (DataController.appType == APPTYPE.CX)
            {
                EnableIconCube();
            }
        }
        else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
        {
            // With all three products the icon only reflects the current type, because a tap opens
            // the full bar instead.
            if (DataController.appType == APPTYPE.WELVELOR)
            {
                EnableIconCube();
            }
            else if (DataController.appType == APPTYPE.CX)
            {
                EnableIconBooks();
            }
            else if (DataController.appType == APPTYPE.CALBENIX)
            {
                EnableIconCalbenix();
            }
        }
        else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes())
        {
            if (DataController.appType == APPTYPE.WELVELOR)
            {
                EnableIconBooks();
            }
            else if (DataController.appType == APPTYPE.CX)
            {
                EnableIconCube();
            }
        }
        else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveProductsCalbenix())
        {
            if (DataController.appType == APPTYPE.WELVELOR)
            {
                EnableIconCalbenix();
            }
            else if (DataController.appType == APPTYPE.CALBENIX)
            {
                EnableIconCube();
            }
        }
        else if (DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
        {
            if (DataController.appType == APPTYPE.CX)
            {
                EnableIconCalbenix();
            }
            else if (DataController.appType == APPTYPE.CALBENIX)
            {
                EnableIconBooks();
            }
        }
    }

    public void TouchButton()
    {
        // An active tracked experience is destroyed and tracking-lost handling runs before the
        // mode changes.
        if (PleIQTrackableEventHandler.isTracking)
        {
            PleIQTrackableEventHandler thisScript = PleIQDataTrackable.currentTrackableBehaviour.GetComponent<PleIQTrackableEventHandler>();
            thisScript.DestroyExperience(thisScript.gameObject, true);
            thisScript.OnTrackingLost();
        }

        Debug.LogWarning("<ar><mode><ui> - TouchButton() " + DataController.instance.HavePleIQCubesByCodes().ToString() + " " + DataController.instance.HaveCXCodes().ToString() + " " + DataController.instance.HaveProductsCalbenix().ToString());

        if (DataController.instance.IsASchool())
        {
            if (DataController.appType == APPTYPE.WELVELOR)
            {
                EnableBook();
            }
            else if (DataController.appType == APPTYPE.CX)
            {
                EnableCube();
            }
        }
        else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
        {
            // Hides the icon, shows every mode, and schedules HideBarAll; picking a mode earlier
            // goes through CheckCase instead.
            allCases = true;
            HideButtonModeAR();

            ui.barAllModesAR.SetActive(true);

            coHiddeBarAll = HideBarAll();
            StartCoroutine(coHiddeBarAll);
        }
        else
        {
            // The focus reminder is shown for 1.5 s even when no pair branch matches and no mode
            // changes.
            ui.focusVisualReminder.Active();
            StartCoroutine(HideFocus());

            allCases = false;
            ui.barAllModesAR.SetActive(false);

            if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveCXCodes())
            {
                if (DataController.appType == APPTYPE.WELVELOR)
                {
                    EnableBook();
                }
                else if (DataController.appType == APPTYPE.CX)
                {
                    EnableCube();
                }
            }
            else if (DataController.instance.HavePleIQCubesByCodes() && DataController.instance.HaveProductsCalbenix())
            {
                if (DataController.appType == APPTYPE.WELVELOR)
                {
                    EnableCalbenix();
                }
                else if (DataController.appType == APPTYPE.CALBENIX)
                {
                    EnableCube();
                }
            }
            else if (DataController.instance.HaveCXCodes() && DataController.instance.HaveProductsCalbenix())
            {
                if (DataController.appType == APPTYPE.CX)
                {
                    EnableCalbenix();
                }
                else if (DataController.appType == APPTYPE.CALBENIX)
                {
                    EnableBook();
                }
            }
        }

        // Refreshes the icon after the mode switch so it points to the next alternative.
        SetAlternativeOption();

        ui.SetBarButtons();
        // Flag read elsewhere so trackables are set up again for the new mode.
        PleIQARController.needSetTrackables = true;
    }

    /// <summary>
    /// Auto-closes the all-modes bar and brings the switch button back.
    /// </summary>
    IEnumerator HideBarAll()
    {
        yield return new WaitForSeconds(2.5f);

        ui.barAllModesAR.SetActive(false);

        ShowButtonModeAR();
    }

    public void EnableIconCube()
    {
        buttonIcon.sprite = spriteCube;
    }

    public void EnableIconBooks()
    {
        buttonIcon.sprite = spriteBook;
    }

    public void EnableIconCalbenix()
    {
        buttonIcon.sprite = spriteCalbenix;
    }

    /// <summary>
    /// Runs at the start of every Enable method. It only acts while `allCases` is set, and it does
    /// not clear the flag.
    /// </summary>
    public void CheckCase()
    {
        if (allCases)
        {
            StopCoroutine(coHiddeBarAll);

            ui.focusVisualReminder.Active();
            StartCoroutine(HideFocus());

            ui.barAllModesAR.SetActive(false);

            ShowButtonModeAR();
        }
    }

    /// <summary>
    /// Unlike EnableBook and EnableCalbenix, this always plays the sound, even when `ui.reload` is
    /// set.
    /// </summary>
    public void EnableCube()
    {
        Debug.Log("<ar><mode><ui><progress> - EnableCube() - allCases: " + allCases.ToString());
        
        CheckCase();

        ui.ShowButtonShelfPetSelection(false);

        EnableIconCube();
        audioEffect.Play();
        ui.EnableModeCube();

        UIMenuProgressSection.needRebuilded = true;
    }

    public void EnableBook()
    {
        Debug.Log("<ar><mode><ui><progress>  - EnableBook() - allCases: " + allCases.ToString());
        
        CheckCase();

        ui.ShowButtonShelfPetSelection(false);

        EnableIconBooks();
        ui.EnableModeBook(false);

        if (!ui.reload)
        {
            audioEffect.Play();
        }

        UIMenuProgressSection.needRebuilded = true;
    }

    /// <summary>
    /// Unlike the cube and book modes, this does not hide the shelf pet selection button.
    /// </summary>
    public void EnableCalbenix()
    {
        Debug.Log("<ar><mode><ui><progress>  - EnableCalbenix() - allCases: " + allCases.ToString());
        
        CheckCase();

        EnableIconCalbenix();
        ui.EnableModeCalbenix();

        if (!ui.reload)
        {
            audioEffect.Play();
        }

        UIMenuProgressSection.needRebuilded = true;
    }

    /// <summary>
    /// Disables the focus reminder 1.5 s after it was activated.
    /// </summary>
    IEnumerator HideFocus()
    {
        yield return new WaitForSeconds(1.5f);

        ui.focusVisualReminder.Disable();
    }

    public void ShowButtonModeAR()
    {
        Debug.Log("<ar><mode><ui> - ShowButtonModeAR()");
        ui.buttonSwitchMode.SetActive(true);
        buttonIcon.enabled = true;
        buttonIcon.gameObject.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Only the icon image is hidden. ShowButtonModeAR additionally activates
    /// `ui.buttonSwitchMode`.
    /// </summary>
    public void HideButtonModeAR()
    {
        Debug.Log("<ar><mode><ui> - HideButtonModeAR()");
        buttonIcon.enabled = false;
        buttonIcon.gameObject.GetComponent<Button>().enabled = true;
    }
}
