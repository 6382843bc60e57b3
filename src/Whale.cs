/*
 * Plays whale sounds as the animator moves between an idle state and two travel states, and starts
 * a travel animation when the whale is tapped while idle. Update reads the layer-0 state every
 * frame. Three latch flags make each state's sound play once per entry, and entering one state
 * re-arms the other two. OnMouseDown relies on the stateInfo cached by the last Update.
 */
using UnityEngine;

public class Whale : Experience
{
    private int whaleIdle = Animator.StringToHash("Whale State.whale_idle");
    private int whaleTravel1 = Animator.StringToHash("Whale State.whale_travel_1");
    private int whaleTravel2 = Animator.StringToHash("Whale State.whale_travel_2");

    /// <summary>
    /// All latches start true, so whichever of the three states is current on the first frame plays
    /// its sound.
    /// </summary>
    private bool whaleInIdle = true;
    private bool whaleInTravel1 = true;
    private bool whaleInTravel2 = true;

    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == whaleIdle && whaleInIdle)
        {
            // On that marker the idle sound is skipped, but the latches are still reset, so the
            // cycle continues silently.
            if (PleIQDataTrackable.trackableFound != "marker_stand_mx_2")
            {
                Play("whale_effect_" + Random.Range(1, 4));
            }
            whaleInIdle = false;
            whaleInTravel1 = true;
            whaleInTravel2 = true;
        }
        else if (stateInfo.fullPathHash == whaleTravel1 && whaleInTravel1)
        {
            Play("whale_humping");
            whaleInTravel1 = false;
            whaleInIdle = true;
            whaleInTravel2 = true;
        }
        else if (stateInfo.fullPathHash == whaleTravel2 && whaleInTravel2)
        {
            // Random.Range with ints excludes the maximum, so this picks effects 2 or 3, while the
            // idle branch picks 1 to 3.
            Play("whale_effect_" + Random.Range(2, 4));
            whaleInTravel2 = false;
            whaleInIdle = true;
            whaleInTravel1 = true;
        }
    }

    private void OnMouseDown()
    {
        if (stateInfo.fullPathHash == whaleIdle)
        {
            whaleInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");
        }
    }    

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience","Character");
    }
}
