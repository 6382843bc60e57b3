/*
 * Lets a tap send an ant, whose Animator is on its first child, into a random one of three
 * animations through the "id" integer and the "go" trigger. Update tracks which of four states was
 * last entered with one flag per state. Entering a state clears its own flag and sets the other
 * three, so each entry is noticed once.
 */
using UnityEngine;

public class Ant: Experience
{
    private int antIdle = Animator.StringToHash("Ant State.ant_idle");
    private int antWalk = Animator.StringToHash("Ant State.ant_walking");
    private int antRun = Animator.StringToHash("Ant State.ant_running");
    private int antEat = Animator.StringToHash("Ant State.ant_eating");
    private bool antInIdle = true;
    private bool antInWalk = true;
    private bool antInEat = true;
    /// <summary>
    /// Starts false, unlike the other three, so a running state is not registered until some other
    /// state has been entered.
    /// </summary>
    private bool antInRun = false;

    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == antIdle && antInIdle == true)
        {
            antInIdle = false;
            antInWalk = true;
            antInRun = true;
            antInEat = true;
            return;
        }
        else if (stateInfo.fullPathHash == antWalk && antInWalk == true)
        {
            antInWalk = false;
            antInIdle = true;
            antInRun = true;
            antInEat = true;
            return;
        }
        else if (stateInfo.fullPathHash == antRun && antInRun == true)
        {
            antInRun = false;
            antInIdle = true;
            antInEat = true;
            antInWalk = true;
            return;
        }
        else if (stateInfo.fullPathHash == antEat && antInEat == true)
        {
            antInEat = false;
            antInIdle = true;
            antInWalk = true;
            antInRun = true;
            return;
        }
    }

    void OnMouseDown()
    {
        Touch();
    }

    public void Touch()
    {
        // Integer Random.Range excludes 3, so id is 0, 1 or 2.
        anim.SetInteger("id",UnityEngine.Random.Range(0, 3));
        anim.SetTrigger("go");
    }
}
