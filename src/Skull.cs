/*
 * Tracks which of two Animator states a skull is in and starts its animation on click. The
 * Animator sits on the first child, not on this object. The flags only record entry into idle or
 * rotation, and no sound is played. A click while the skull is idle sets id 0 and fires "go".
 */
using UnityEngine;

public class Skull : Experience
{
    private int skullIdle = Animator.StringToHash("Skull State.skull_idle");
    private int skullRotation = Animator.StringToHash("Skull State.skull_rotation");
    private bool skullInIdle = true;
    private bool skullInRotation = true;

    void Start ()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == skullIdle && skullInIdle)
        {
            skullInIdle = false;
            skullInRotation = true;
        }
        else if (stateInfo.fullPathHash == skullRotation && skullInRotation)
        {
            skullInRotation = false;
            skullInIdle = true;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == skullIdle)
        {
            skullInIdle = false;
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
        }
    }
}
