/*
 * Animates a fox that, when clicked while idle, starts a randomly chosen animation. Update plays
 * one sound when each of four animator states is entered: fox_idle for idle, and a random
 * fox_effect_1 to 3 for walking, running or jumping. Entering a state clears its own flag and
 * re-arms the other three, so a sound repeats only after a different state has been seen. For
 * example, idle plays fox_idle once; a click leads to walking, which plays an effect and re-arms
 * idle; returning to idle plays fox_idle again.
 */
using UnityEngine;

public class Fox : Experience {

    private int foxIdle = Animator.StringToHash("Fox State.fox_idle");
    private int foxWalk = Animator.StringToHash("Fox State.fox_walking");
    private int foxRun = Animator.StringToHash("Fox State.fox_running");
    private int foxJump = Animator.StringToHash("Fox State.fox_jumping");

    private bool foxInIdle = true;
    private bool foxInWalk = true;
    private bool foxInRun = true;
    private bool foxInJump = true;

    // Use this for initialization
    void Start () {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Each branch returns, so at most one sound starts per frame, even if the flags would
        // allow more.
        if (stateInfo.fullPathHash == foxIdle && foxInIdle)
        {
            Play("fox_idle");
            foxInIdle = false;
            foxInJump = true;
            foxInRun = true;
            foxInWalk = true;
            return;
        } else if (stateInfo.fullPathHash == foxWalk && foxInWalk)
        {
            // The integer maximum of Random.Range is exclusive, so the effect number is 1, 2 or 3.
            Play("fox_effect_" + Random.Range(1, 4));
            foxInWalk = false;
            foxInIdle = true;
            foxInJump = true;
            foxInRun = true;
            return;
        }  else if (stateInfo.fullPathHash == foxRun && foxInRun)
        {
            Play("fox_effect_" + Random.Range(1, 4));
            foxInRun = false;
            foxInIdle = true;
            foxInJump = true;
            foxInWalk = true;
            return;
        } else if (stateInfo.fullPathHash == foxJump && foxInJump)
        {
            Play("fox_effect_" + Random.Range(1, 4));
            foxInJump = false;
            foxInIdle = true;
            foxInRun = true;
            foxInWalk = true;
            return;
        }
    }

    private void OnMouseDown()
    {
        if (stateInfo.fullPathHash == foxIdle)
        {
            // Clearing foxInIdle on a click keeps the idle sound from replaying before another
            // state has been entered.
            foxInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
