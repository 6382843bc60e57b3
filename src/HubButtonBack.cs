/*
 * On a click on this object's collider, destroys the experience on the current trackable and then
 * calls PutHubNumberDouble on PleIQDataTrackable.
 */
using UnityEngine;

public class HubButtonBack : MonoBehaviour
{
    #region Variables
    public GameObject objButton;
    #endregion

    #region Methods
    private void OnMouseDown()
    {
        Debug.Log("<hub><button> = HubButtonBack - Touch() ");

        PleIQTrackableEventHandler trackable =
            PleIQDataTrackable.currentTrackableBehaviour.GetComponent<
            PleIQTrackableEventHandler>();

        trackable.DestroyExperience(trackable.gameObject, true);

        PleIQDataTrackable.PutHubNumberDouble();
    }
    #endregion
}
