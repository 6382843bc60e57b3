/*
 * Animates a fish with two animators: an outer one moves it along paths and an inner one sets its
 * swimming style. Each click chooses one of the two at random and fires its "go" trigger with the
 * chosen id. Every frame, Update reads the state of both animators into stateInfoMove and
 * stateInfo and flips two flags as the circling and fast-swim states are entered.
 */
using UnityEngine;

public class Fish : Experience {

    private int fishSwinFast = Animator.StringToHash("Fish State.fish_swin_fast");
    private int fishSwinCircle1 = Animator.StringToHash("Fish Move State.fish_move_circle_1");

    private bool fishInSwinFast = true;
    private bool fishInSwinCircle1 = true;

    public AnimatorStateInfo stateInfoMove;

    private Animator animMove;
    private Animator animSwin;

    // Use this for initialization
    void Start () {
        // The child hierarchy is required: child 0 holds the movement Animator and its own child 0
        // holds the swim Animator.
        animMove = transform.GetChild(0).GetComponent<Animator>();
        animSwin = transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
    }
	
	// Update is called once per frame
	void Update () {
        stateInfoMove = animMove.GetCurrentAnimatorStateInfo(0);
        stateInfo = animSwin.GetCurrentAnimatorStateInfo(0);

        if (stateInfoMove.fullPathHash == fishSwinCircle1 && fishInSwinCircle1)
        {
            fishInSwinFast = true;
            fishInSwinCircle1 = false;
        }
        else if (stateInfo.fullPathHash == fishSwinFast && fishInSwinFast)
        {

            fishInSwinFast = false;
            fishInSwinCircle1 = true;
        }
    }

    private void OnMouseDown()
    {
        // Random.Range with ints excludes the maximum, so id is 0 or 1: a 1 starts the movement
        // animator and a 0 starts the swim animator.
        int id = Random.Range(0, 2);
        if (id == 1)
        {
            animMove.SetInteger("id", id);
            animMove.SetTrigger("go");
        } else
        {
            animSwin.SetInteger("id", id);
            animSwin.SetTrigger("go");
        }
    }
}
