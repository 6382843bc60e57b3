using UnityEngine;

// EN. Object with small animation to make it pop-up (get more bigger for a moment, look to "pop-up"),
// just for call the attention of the student

public class AnimateScalePopUp : MonoBehaviour
{
    /// <summary>
    /// Only the x scale is read; all three axes are written equal, so a non-uniform start scale
    /// becomes uniform.
    /// </summary>
    private float scaleOriginal;
    public float scale;
    public float secondsCicle;
    public bool onlyOneTime; // If true, after the animation the object stop and will not pop-up again
    private bool goBack; // Change to "go back"
    private float newScale;
    private float change;
    public bool stop;

    private void Awake()
    {
        scaleOriginal = this.transform.localScale.x; // EN. Get the scale
    }

    private void Update ()
    {
	// The else branch runs StopAndGoBack every frame while stopped, keeping the object pinned at
	// its original scale.
	if (stop == false) // EN. If the pop-up is running
        {
            // EN. If the popup NOT changed to "go back"
            if (goBack == false)
            {
                // EN. If the size permit so far go bigger to reach the target scale
                if (this.transform.localScale.x <= scale)
                {
                    change = 1.0f; // EN. Make it bigger
                    ChangeScale(secondsCicle);
                }
                // If not, then change the status to "go back"
                else
                {
                    goBack = true;
                }
            }

            // EN. If popup is in "go back" status (As if is going to the start)
            if(goBack == true)
            {
                // The shrink continues until just below the original, so each cycle ends a little
                // under it.
                if (this.transform.localScale.x >= scaleOriginal) // EN. The current one is bigger than the original?
                {
                    change = -1.0f; // EN. Make it smaller
                    ChangeScale(secondsCicle);
                }
                else
                {
                    goBack = false; // EN. Not "go back" anymore

                    // EN. If the object just need to pop-up only one time to call the attention, stop the animation
                    if (onlyOneTime == true)
                    {
                        stop = true;
                    }
                }
            }
        }
        else
        {
            StopAndGoBack();
        }
	}

    // EN. Make the object bigger or smaller until my settings
    private void ChangeScale(float seconds)
    {
        // secondsCicle is the time for one unit of scale change, not for the whole pop; zero
        // divides to infinity.
        newScale = this.transform.localScale.x + (change * (Time.deltaTime / seconds)); // EN. Calc

        this.transform.localScale = new Vector3(newScale, newScale, newScale); // EN. Change
    }

    // EN. Make the object pop-up wait a moment and go back to start
    public void StopAndGoBack()
    {
        stop = true; // Stop animation

        // EN. Give to it the original size, and stop the animation
        this.transform.localScale = new Vector3(scaleOriginal, scaleOriginal, scaleOriginal);
    }

    // EN. Just restart the animation
    public void RunAgain()
    {
        stop = false; // EN. Start animation
    }

    // EN. Mode ease to use, for animations where need to pop-up and run just only one time
    public void TouchOneTime()
    {
        // With onlyOneTime set, running again yields exactly one pop before stopping.
        RunAgain();
    }
}
