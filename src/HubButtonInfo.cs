/*
 * Handles a click on a hub activity button by branching on its ActivityInfo: challenges open
 * through HubAccessActivities after the UI canvas is hidden, while the energy-sources activity and
 * number experiences replace the current trackable's experience with a dedicated one.
 */
using UnityEngine;

public class HubButtonInfo : MonoBehaviour
{
    #region Variables
    public ActivityInfo infoActivity;
    #endregion

    #region Methods Player Input
    private void OnMouseDown()
    {
        Debug.Log("<hub><button><challenge> - " +
            "Touch() " + infoActivity.imgActivity + " " + infoActivity.haveChallenge.ToString());

        // If it has a game or challenge
        if (infoActivity.haveChallenge)
        {
            // This one slug goes to a dedicated energy experience instead of the normal challenge
            // flow.
            if (infoActivity.slugActivity == "NAT_VIS_Sources_Energy_1")
            {
                PleIQTrackableEventHandler trackable =
                PleIQDataTrackable.currentTrackableBehaviour.GetComponent<
                PleIQTrackableEventHandler>();

                trackable.DestroyExperience(trackable.gameObject, true);

                PleIQDataTrackable.PutEnergyExperience();
            }
            else
            {
                // OpenActivity also hides the canvas when not called from the view, and it sets
                // challengeInitiated again, so both steps happen here before the call.
                GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = false;

                ChallengeController.instance.challengeInitiated = true;
                WelveLorInfo.instance.HubAccessActivities.OpenActivity(infoActivity);
            }
        }
        // If it is a generic number info
        else if (!infoActivity.haveChallenge && infoActivity.isAnNumberExp)
        {
            // Entries that have neither a challenge nor the number flag do nothing on click.
            PleIQTrackableEventHandler trackable =
            PleIQDataTrackable.currentTrackableBehaviour.GetComponent<
            PleIQTrackableEventHandler>();

            trackable.DestroyExperience(trackable.gameObject, true);

            PleIQDataTrackable.needBackButtonHub = true;

            PleIQDataTrackable.PutNumberExperience();
        }
    }
    #endregion
}
