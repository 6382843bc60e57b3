/*
 * Drives the turtle character. Start finds an Animator and an optional particles child, Update
 * keeps the bubbles playing in every state except idle, and Touch or SetWalk push animation ids to
 * the Animator. Taps call Touch.
 */
using UnityEngine;

public class Turtle : Experience
{
    private int turtleIdle = Animator.StringToHash("Turtle State.turtle_idle");
    private int turtleMoveDownUp = Animator.StringToHash("Turtle State.turtle_move_down_up");
    private int turtlePirouette = Animator.StringToHash("Turtle State.turtle_pirouette");

    private bool turtleInMoveDownUp = true;
    private bool turtleInPirouette = true;

    public ParticleSystem bubbles_ps;

    private Transform bubbles;

    void Start()
    {
        // An Animator already assigned is kept; otherwise the scene object named turtle_ar(Clone),
        // the default name of an instantiated turtle_ar prefab, is tried, then this object's first
        // child.
        if (!anim)
        {
            GameObject turtleObject = GameObject.Find("turtle_ar(Clone)");
            if (turtleObject != null)
            {
                anim = turtleObject.GetComponent<Animator>();
            }
        }

        if (anim == null)
            anim = transform.GetChild(0).gameObject.GetComponent<Animator>();

        bubbles = transform.Find("particles");

        // If a particles child exists it must have a ParticleSystem, since Update uses bubbles_ps
        // whenever bubbles is set.
        if (bubbles != null)
        {
            bubbles_ps = bubbles.GetComponent<ParticleSystem>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == turtleMoveDownUp && turtleInMoveDownUp)
            {
                turtleInMoveDownUp = false;
                turtleInPirouette = true;
            }
            else if (stateInfo.fullPathHash == turtlePirouette && turtleInPirouette)
            {
                turtleInPirouette = false;
                turtleInMoveDownUp = true;
            }

            if (bubbles != null)
            {
                // Stopping in idle and playing in any other state, each only when needed, avoids
                // restarting the system every frame.
                if (stateInfo.fullPathHash == turtleIdle && bubbles_ps.isPlaying)
                {
                    bubbles_ps.Stop();
                }

                if (stateInfo.fullPathHash != turtleIdle && !bubbles_ps.isPlaying)
                {
                    bubbles_ps.Play();
                }
            }
        }
    }

    void OnMouseDown()
    {
        Touch();
    }

    public void Touch()
    {
        // Unlike SetWalk, Touch has no null check, so anim must be set first.
        anim.SetInteger("id", GetRandomAnimation(2));
        anim.SetTrigger("go");
    }

    public void SetWalk()
    {
        if (anim == null)
        {
            return;
        }
        
        anim.SetInteger("id", 10);
        anim.SetTrigger("go");
    }
}
