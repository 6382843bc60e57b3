/*
 * One pet tile in the pet-selection grid. RefreshStatusPet unlocks it when the parent holds an
 * active license for any product the pet is enabled in, and locks it otherwise. TouchPetCover
 * turns the tile green, waits half a second, increments the grid's indexView and passes this pet
 * and tile to the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIGridCoverCalbenixPetSelection : MonoBehaviour
{
    [Header("UI - Product")]
    public Image imgProduct;
    public Text textProduct;
    public UIImageDownload imgDownload;
    public Animator anim;

    [HideInInspector]
    public CalbenixPetInfo petInfo;

    [Header("UI - Status")]
    public GameObject checkmark;
    public GameObject padlock;
    public Image background;
    public Color redCalbenix;
    public Color greenSelected;

    [HideInInspector]
    public UIGridShelfPetsSelection info;
    
    public bool actived;

    bool haveALeast = false;

    
    public void TouchPetCover()
    {
        SetTouch();
        StartCoroutine(Continue());
    }

    IEnumerator Continue()
    {
        yield return new WaitForSeconds(0.5f);
        // indexView is incremented before TouchPetInGrid is called, so the grid already holds the
        // new index during that call.
        info.indexView = info.indexView + 1;
        info.TouchPetInGrid(this.petInfo, this);
    }

    public void RefreshStatusPet()
    {
        SetPetActived( GetStatusPet() );
    }

    /// <summary>
    /// Returns true at the first ACTIVED license found in petInfo.enabledIn. Non-parents and pets
    /// with an empty enabledIn get false.
    /// </summary>
    public bool GetStatusPet()
    {
        haveALeast = false;

        if (DataController.instance.IsAParent())
        {
            foreach (ARTELMODE calbenixMode in petInfo.enabledIn)
            {
                STATUS_LICENSE status = DataController.instance.parent.GetStatusLicenseCalbenix(calbenixMode.ToString());
                if (!haveALeast && status.Equals(STATUS_LICENSE.ACTIVED))
                {
                    haveALeast = true;
                    return true;
                }
            }
        }

        return false;
    }

    #region STATUS
    public void SetPetActived(bool status)
    {
        if (status)
        {
            SetPetUIActived();
        }
        else
        {
            SetLock();
        }
    }

    #endregion

    #region  UI
    public void SetTouch()
    {
        background.color = greenSelected;
    }

    /// <summary>
    /// Active and locked tiles share the red background, and green is set only by SetTouch.
    /// </summary>
    public void SetPetUIActived()
    {
        actived = true;
        background.color = redCalbenix;
        padlock.SetActive(false);
    }

    public void SetLock()
    {
        actived = false;
        background.color = redCalbenix;
        padlock.SetActive(true);
    }
    #endregion
}
