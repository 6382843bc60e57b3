/*
 * Tracks the zeppelin's Animator between Idle and Fly, and on a tap while idle sets "id" to 0 and
 * fires "go". Start gives the object its ambient clip from its own SoundsHandler.
 */
using UnityEngine;

public class Zeppelin : Experience
{
    int zeppelinIdle = Animator.StringToHash("Zeppelin State.zeppelin_idle");
    int zeppelinFly = Animator.StringToHash("Zeppelin State.zeppelin_fly");

    bool zeppelinInIdle = true;
    bool zeppelinInFly = true;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioEnvironmenByClip(gameObject, soundsHandler.GetSound("zeppelin_environment"));
    }

    // Update is called once per frame
    void Update ()
    {
        // Without an Animator, Update does nothing; stateInfo then keeps its default value and
        // taps match no state.
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == zeppelinIdle && zeppelinInIdle)
            {
                zeppelinInIdle = false;
                zeppelinInFly = true;
            }
            else if (stateInfo.fullPathHash == zeppelinFly && zeppelinInFly)
            {
                zeppelinInFly = false;
                zeppelinInIdle = true;
            }
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == zeppelinIdle)
        {
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
            zeppelinInIdle = false;
        }
    }
}
