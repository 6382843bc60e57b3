/*
 * Animates a tappable athlete whose Animator is on its first child. A tap in the idle state fires
 * a random animation, and Update plays a clip when the animator enters the congratulations, hello,
 * walking or running state. Each state has one flag that marks its entry as still to be handled.
 * Handling a state clears its own flag and sets the rest, so a clip plays once per entry and plays
 * again only after another state has been seen. stateInfo is refreshed in Update and read by
 * OnMouseDown.
 */
using UnityEngine;

public class Athlete: Experience
{

    private int athleteIdle = Animator.StringToHash("Athlete State.athlete_idle");
    private int athleteCongrats = Animator.StringToHash("Athlete State.athlete_congratulations");
    private int athleteHello = Animator.StringToHash("Athlete State.athlete_hello");
    private int athleteWalking = Animator.StringToHash("Athlete State.athlete_walking");
    private int athleteRun = Animator.StringToHash("Athlete State.athlete_running");
    private bool athleteInIdle = true;
    private bool athleteInHello = true;
    private bool athleteInWalking = true;
    private bool athleteInRun = true;
    private bool athleteInCongrats = true;

    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Idle has no clip; handling it only rearms the other four states.
        if (stateInfo.fullPathHash == athleteIdle && athleteInIdle == true)
        {
            athleteInIdle = false;
            athleteInCongrats = true;
            athleteInHello = true;
            athleteInWalking = true;
            athleteInRun = true;
            return;
        }
        else if (stateInfo.fullPathHash == athleteCongrats && athleteInCongrats == true)
        {
            // Entering the congratulations state plays the win clip.
            Play("athlete_win");
            athleteInCongrats = false;
            athleteInIdle = true;
            athleteInHello = true;
            athleteInWalking = true;
            athleteInRun = true;
            return;
        }
        else if (stateInfo.fullPathHash == athleteHello && athleteInHello == true)
        {
            Play("athlete_hello");
            athleteInHello = false;
            athleteInCongrats = true;
            athleteInIdle = true;
            athleteInWalking = true;
            athleteInRun = true;
            return;
        }
        else if (stateInfo.fullPathHash == athleteWalking && athleteInWalking == true)
        {
            Play("athlete_walk");
            athleteInWalking = false;
            athleteInCongrats = true;
            athleteInIdle = true;
            athleteInHello = true;
            athleteInRun = true;
            return;
        }
        else if (stateInfo.fullPathHash == athleteRun && athleteInRun == true)
        {
            Play("athlete_run");
            athleteInRun = false;
            athleteInCongrats = true;
            athleteInWalking = true;
            athleteInHello = true;
            athleteInIdle = true;
            return;
        }
    }

    void OnMouseDown()
    {
        // Taps are ignored unless the last frame showed the idle state, so an animation cannot be
        // interrupted.
        if (stateInfo.fullPathHash == athleteIdle)
        {
            // Marks idle as handled so that Update does not process the current idle state again
            // before the chosen animation starts.
            athleteInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(4));
            anim.SetTrigger("go");
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
