/*
 * While the target named cube_04_letter_t is in the trackables list, shows the shared space
 * background with the underwater material. Once the target leaves the list, it switches back to
 * the space material and hides the background. If a challenge has already begun at start, the
 * component destroys itself.
 */
using UnityEngine;
using Vuforia;

public class ShowWaterBackground : MonoBehaviour {

    bool showSpace;

    string nameTrackable = "cube_04_letter_t";

    public Material UnderwaterBG;
    public Material SpaceBG;

    Renderer uBG;

    void Start()
    {
        Debug.LogError("I AM HERE " + this.gameObject.name);

        if (!ChallengeController.instance.challengeInitiated)
        {
            uBG = WelveLorInfo.spaceBackground.GetComponent<Renderer>();
        }
        else
        {
            Destroy(this);
        }

    }

    void Update()
    {

        if (!showSpace)
        {

            // Turning the background on needs both active tracking and the name in the list.
            // Turning it off checks only the list.
            if (PleIQTrackableEventHandler.isTracking)
            {

                if (PleIQARController.AlreadyExistsInTrackablesList(nameTrackable))
                {

                    showSpace = true;

                    WelveLorInfo.spaceBackground.SetActive(true);

                    uBG.material = UnderwaterBG;

                }

            }

        } else {

            if (showSpace)
            {

                if (!PleIQARController.AlreadyExistsInTrackablesList(nameTrackable))
                {
                    showSpace = false;

                    uBG.material = SpaceBG;

                    WelveLorInfo.spaceBackground.SetActive(false);
                }

            }

        }

    }

}
