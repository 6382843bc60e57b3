using UnityEngine;

/// <summary>
/// Shows the shared space backdrop while the sun cube face is in the trackables list, and hides it
/// once the face leaves the list.
/// </summary>
public class Sun: Experience
{

    bool showSpace = false;
    private string nameTrackable = "cube_04_letter_s";

    // Update is called once per frame
    void Update()
    {
        if (!showSpace)
        {
            // Turning the backdrop on needs both active tracking and the face in the list. Turning
            // it off depends only on the face leaving the list.
            if (PleIQTrackableEventHandler.isTracking && PleIQARController.AlreadyExistsInTrackablesList(nameTrackable))
            {
                showSpace = true;
                WelveLorInfo.spaceBackground.SetActive(true);
            }
        }//Si ya está el sol y desaparece el ingrediente;
        else if (showSpace && !PleIQARController.AlreadyExistsInTrackablesList(nameTrackable))
        {
            showSpace = false;
            WelveLorInfo.spaceBackground.SetActive(false);
        }
    }
}
