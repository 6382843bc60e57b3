/*
 * Opens and closes the guitar case on click and moves the guitar in or out to match. Start finds
 * the guitar's Animator by the name "guitar_ar(Clone)" and stores it in a static field, so that
 * object must exist when Start runs. Update clears the open and close bools once the matching
 * state is entered, using flags so each reset happens once per entry.
 */
using UnityEngine;


using TMPro;

public class Guitar_Case : Experience
{
    int caseOpen = Animator.StringToHash("Guitar Case State.guitar_case_open");
    int caseClose = Animator.StringToHash("Guitar Case State.guitar_case_close");
    int caseOpenStay = Animator.StringToHash("Guitar Case State.guitar_case_open_stay");

    int guitarOutside = Animator.StringToHash("Guitar State.guitar_outside");
    int guitarIdle = Animator.StringToHash("Guitar State.guitar_idle");

    bool caseInOpen = true;
    bool caseInClose = true;

    /// <summary>
    /// Static, so every case instance shares the Animator found by the most recent Start.
    /// </summary>
    static Animator animGuitar;

    void Start()
    {
        anim = transform.parent.GetComponent<Animator>();        
        animGuitar = GameObject.Find("guitar_ar(Clone)").GetComponent<Animator>();        
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == caseOpen && caseInOpen)
        {
            // Lowered once the open state is reached, so the Animator does not keep requesting the
            // transition.
            anim.SetBool("open", false);

            caseInOpen = false;
            caseInClose = true;
        }
        else if (stateInfo.fullPathHash == caseClose && caseInClose)
        {
            anim.SetBool("close", false);

            caseInOpen = true;
            caseInClose = false;
        }
    }

    void OnMouseDown()
    {
        // When the case is open, the guitar is sent inside only if it is idle or outside, then the
        // case closes.
        if(stateInfo.fullPathHash == caseOpen || stateInfo.fullPathHash == caseOpenStay)
        {                        
            if(animGuitar.GetCurrentAnimatorStateInfo(0).fullPathHash == guitarIdle || animGuitar.GetCurrentAnimatorStateInfo(0).fullPathHash == guitarOutside)
            {
                animGuitar.SetTrigger("inside");
            }

            anim.SetBool("close", true);
        }
        // Uses the same stateInfo as the check above, and caseClose differs from both open hashes,
        // so a click runs at most one branch.
        if (stateInfo.fullPathHash == caseClose)
        {            
            animGuitar.SetTrigger("outside");
            anim.SetBool("open", true);
        }
    }
}
