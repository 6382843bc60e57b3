/*
 * Switches a loader indicator between a loading visual, an error visual and an optional loaded
 * effect, and sends taps on it to the retry path of the experience it belongs to. Of the three
 * setters, only SetError turns the box collider on, so taps are registered only while the error
 * visual is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisualLoaderHandler : MonoBehaviour
{
    public GameObject objLoading;
    public GameObject objLoaded;
    public GameObject objError;
    public BoxCollider boxCollider;

    /// <summary>
    /// Hidden from the Inspector, so it has to be assigned in code before OnMouseDown can run.
    /// </summary>
    [HideInInspector]
    public VisualLoaderExperience visualLoaderMain;


    public void SetLoading()
    {
        Debug.Log("<loading><experiences> - SetLoading()");
        boxCollider.enabled = false;
        objLoading.SetActive(true);
        objError.SetActive(false);
        objLoaded.SetActive(false);
    }

    public void SetError()
    {
        Debug.Log("<loading><experiences> - SetError()");
        boxCollider.enabled = true;
        objLoading.SetActive(false);
        objLoaded.SetActive(false);
        objError.SetActive(true);
    }

    public void SetHide(bool showLoadedExplosion = false)
    {
        Debug.Log("<loading><experiences> - SetHide)");
        boxCollider.enabled = false;
        objLoading.SetActive(false);
        objError.SetActive(false);
        if (showLoadedExplosion) objLoaded.SetActive(true);
        else objLoaded.SetActive(false);
    }

    /// <summary>
    /// The blackboard flag is checked before the kite flag, so if both are set the blackboard
    /// retries. If neither is set, TouchLoaderError runs.
    /// </summary>
    public void OnMouseDown()
    {
        if (visualLoaderMain.isBlackboard)
        {
            visualLoaderMain.blackboard.RetryStart();
        }
        else if (visualLoaderMain.isExpKite)
        {
            visualLoaderMain.expKite.RetryStart();
        }
        else
        {
            visualLoaderMain.TouchLoaderError();
        }
    }
}
