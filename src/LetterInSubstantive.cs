/*
 * Each frame while PleIQTrackableEventHandler.isTracking is set, checks the base-layer animator
 * state, shows the renderer during the intro and clears "play" on standby.
 */
using UnityEngine;

public class LetterInSubstantive : MonoBehaviour
{
    Animator anim;
    AnimatorStateInfo stateInfo;
    /// <summary>
    /// Full-path hashes only match fullPathHash if the layer and state names stay exact.
    /// </summary>
    int intro = Animator.StringToHash("Base Layer.letter_popup_intro");
    int popUp = Animator.StringToHash("Base Layer.letter_popup_standby");

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (PleIQTrackableEventHandler.isTracking)
        {
            if (stateInfo.fullPathHash == intro)
            {
                GetComponent<Renderer>().enabled = true;
            }
            if (stateInfo.fullPathHash == popUp)
            {
                anim.SetBool("play", false);
            }
        }
    }
}
