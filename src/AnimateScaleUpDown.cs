using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// EN. Object with scale animation
// (Need to be used with the inspector onClick/onTouch event, to make it more easy to use)
// (Not only this, the system to make the animations, as normal double click is not efficient)
// In the Inspector will need to call these functions:

// Via Inspector: "In the object" -> "Use component"

// SetAnimToTarget() (Make it goes to target scale, with the animation)
// SetAnimToOrigin() (Make it goes to the original scale, with the animation)

// ---------------------------

// Via Script:
// float secondsToTarget -> The seconds that need to make it go to target scale
// float secondsToOrigin -> The seconds that need to make it go to original scale

public class AnimateScaleUpDown : MonoBehaviour
{
    // EN. This will be the original scale (The one the object should have normally)
    [HideInInspector]
    public float scaleSizeOrigin;

    // EN. This is the object "Grow up" from zero to the original size? Or it use the original size as scale origin?
    public bool fromZero;

    // EN. This is the target scale, when you make it go to target scale, this is the scale it is doing
    public float scaleSizeTarget;

    // EN. The seconds the object need to become from the actual scale, to the target scale
    public float secondsToTarget;

    // EN. The seconds the object need to go to the original scale
    // NOTE: If you set it bigger or shorter to the "Seconds to target", the finger will leave the mouse/touch
    // and don't make the animation to back to the original size, it will "jump" from from the bigger/smaller size
    // to the original size
    public float secondsToOrigin;

    // EN. Status Box: Asking if the object should go to target?
    public bool goToTarget;

    //EN. Status Box: Asking if the object should go to origin?
    public bool goToOrigin;

    // EN. Variables to calcs only
    private float newScale;
    /// <summary>
    /// Sign of the step in ChangeScale: 1 grows, -1 shrinks.
    /// </summary>
    private float change;

    // -------------------------

    /*
    EN. CHANGELOG VERSION 1.1: Optimize the code, in almost all the functions I was doing a lot of calls to
    transform.localScale, but it is a expensive calc to CPU, so I changed the calcs to check directly to the variables.
    */

    private Transform t;

    private void Awake()
    {
        // Optimization
        t = transform;

        // With fromZero the object starts hidden and its origin scale is 0, so going to origin
        // shrinks it away.
        if (fromZero == true)
        {
            SetZeroScale();
        }
        else
        {
            // EN. Before anything, set the original scale to the object, the one they have now
            // This will be the normal scale of this object
            scaleSizeOrigin = t.localScale.x;
        }
    }

    /// <summary>
    /// Both flags can be true together only if set directly; the public starters clear the other
    /// one.
    /// </summary>
    private void Update()
    {
	    // --- TO TARGET ---

        // EN. If should to go to target scale
        if (goToTarget == true)
        {
            // EN. Smaller than the target size
            if(t.localScale.x < scaleSizeTarget)
            {
                change = 1.0f; // Make it become bigger
                ChangeScale(secondsToTarget);
            }
            // When think that the object are close to the wanted size, make it just going to the final/target size
            // and make the animation stop to not adding more and more stuff
            else
            {
                // EN. If went a lot wrong, make it just go to the target scale
                if(t.localScale.x > scaleSizeTarget) SetScale(scaleSizeTarget);

                // EN. End the animation
                goToTarget = false;
            }
        }

        // --- TO ORIGINAL ---

        // EN. Go to original size
        if(goToOrigin == true)
        {
            // EN. If the object scale is the most big than the original, then need to make it become smaller
            if (t.localScale.x >= scaleSizeOrigin)
            {
                change = -1.0f; // Make it become smaller
                ChangeScale(secondsToOrigin);
            }
            // EN. Or if the object reach the original size, set it perfectly to this size of long calc
            else
            {
                // Make the end to the animation
                goToOrigin = false;

                // EN. If this animation end with exactly the same size as the original
                SetNormalScale();
            }
        }
    }

    // -------------------------

    // EN. Start the animation to make the object go to the target scale
    public void SetAnimToTarget()
    {
        // EN. To really need to make the prettier animation, the object should be in the exactly same scale as origin
        // Even if the object already in the origin scale
        SetNormalScale(); // Set to origin before begin the animation

        // EN. Start the animation to go to the target scale
        goToTarget = true;

        // EN. Stop any other animation that may be playing at the same time
        goToOrigin = false;
    }

    // EN. Start the animation to true the object into the origin scale
    public void SetAnimToOrigin()
    {
        // EN. Stop any other animation that may be playing at the same time
        goToTarget = false;

        // EN. Start to go to origin
        goToOrigin = true;
    }

    // -------------------------

    // EN. Caution: Not conventional sizes could break the game, like a letter to the X variable
    private void ChangeScale(float seconds) // To make a "Cool" smooth up or back
    {
        // EN. Calcs for make the scale progression
        newScale = t.localScale.x + (change * (Time.deltaTime / seconds));

        // EN. This will be the final scale, calculated
        newScale = Mathf.Clamp(newScale, 0, scaleSizeTarget);

        // EN. Make it up/down with the new scale
        t.localScale = new Vector3(newScale, newScale, newScale);
    }

    // -------------------------

    // EN. To set the "object size zero" to not be seen
    public void SetZeroScale()
    {
        // Overwrites the stored origin, so a later go-to-origin keeps the object at zero.
        scaleSizeOrigin = 0;
        t.localScale = Vector3.zero;
    }

    // EN. Direct set the game object scale, with a new size
    private void SetScale(float s)
    {
        t.localScale = new Vector3(s, s, s);
    }

    // EN. Change the target scale: This is the one that the animation will reach after go up
    public void SetTargetScale(float s)
    {
        scaleSizeTarget = s;
    }

    // EN. Set the seconds that the animation need to go to target scale
    public void SetSecondsToTarget(float s)
    {
        secondsToTarget = s;
    }

    // EN. Set back to the original scale that was before begin the animation
    private void SetNormalScale()
    {
        SetScale(scaleSizeOrigin);
    }

    // -------------------------

    // EN. Make the object go to target scale and after go back to his original scale
    public void PlayBothAnimations()
    {
        StartCoroutine(BothAnimations());
    }

    // EN. Animation sequence, go pop-up and back
    private IEnumerator BothAnimations()
    {
        // The wait equals the grow time only when growing from origin to target takes one unit per
        // secondsToTarget; e.g. origin 1, target 1.5, secondsToTarget 0.4 reaches the target in
        // 0.2 s and then holds.
        SetAnimToTarget();
        
        // EN. Wait for the animation to pop-up terminate and set the target scale
        yield return new WaitForSeconds(secondsToTarget);
        SetAnimToOrigin();
    }
}
