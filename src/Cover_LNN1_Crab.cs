/*
 * Raises the crab's hands when it is touched while idle, and plays its sound once the animator
 * reaches hands-up.
 */
using UnityEngine;

public class Cover_LNN1_Crab : Experience
{
    public AudioSource audio;
    private bool InIdle = true;


    private int idle = Animator.StringToHash("Crab State.crab_idle");
    private int handUp = Animator.StringToHash("Crab State.crab_hands_up");

    void Update()
    {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            // InIdle limits the sound to once per touch, and the "hands up" bool is cleared at the
            // same moment.
            if (stateInfo.fullPathHash == handUp && InIdle)
            {
            	anim.SetBool("hands up", false);

                InIdle = false;
                audio.Play();
            }
    }

    // Touch the object!
    public void Touch()
    {
        if (stateInfo.fullPathHash == idle)
        {
            InIdle = true;
            anim.SetBool("hands up", true);
        }

    }


}
