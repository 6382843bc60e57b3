/*
 * Runs a clickable nest character. Start caches the Animator and adds one audio source. The clip
 * for that source is chosen from the object's instantiated name, and the source is routed to a
 * mixer group. Each frame, Update samples the base layer's state into stateInfo, and OnMouseDown
 * reads that value. A click while the idle state is active picks an animation id and a target
 * state hash from the same name, plays the clip and fires the "go" trigger.
 */
using UnityEngine;

public class Chicken : Experience
{
    int nestIdle    = Animator.StringToHash("Nest State.nest_idle");
    int nestChicken;

    bool nestInIdle     = true;
    bool nestInChicken  = true;

    void Start()
    {
        anim = this.GetComponent<Animator>();
        
        SetAudioChicken();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The two flags act as a latch: entering idle clears nestInIdle and rearms nestInChicken.
        // Each branch therefore runs once per entry into its state, not on every frame spent
        // there.
        if (stateInfo.fullPathHash == nestIdle && nestInIdle)
        {
            nestInIdle = false;
            nestInChicken = true;
        }
        // nestChicken keeps its default of 0 until a click assigns it in OnMouseDown.
        if (stateInfo.fullPathHash == nestChicken && nestInChicken)
        {
            nestInChicken = false;
            nestInIdle = true;
        }
    }

    void OnMouseDown()
    {
        // state IDLE
        if (stateInfo.fullPathHash == nestIdle)
        {
            // A name matching none of the three leaves id and nestChicken as they were, but the
            // sound and the "go" trigger below still fire.
            if (this.gameObject.name.Equals("nest_chicken_01(Clone)"))
            {
                nestChicken = Animator.StringToHash("Nest State.nest_chicken_one");
                anim.SetInteger("id", 1);
            }
            else if (this.gameObject.name.Equals("nest_chicken_02(Clone)"))
            {
                nestChicken = Animator.StringToHash("Nest State.nest_chicken_two");
                anim.SetInteger("id", 2);
            }
            else if (this.gameObject.name.Equals("nest_chicken_03(Clone)"))
            {
                nestChicken = Animator.StringToHash("Nest State.nest_chicken_three");
                anim.SetInteger("id", 3);
            }

            sounds[0].Play();
            anim.SetTrigger("go");
        }
    }

    void SetAudioChicken()
    {
        // GetComponents then returns every AudioSource on the object, and only sounds[0] is
        // configured here.
        this.AddAudioSources(this.gameObject, 1);

        sounds = this.GetComponents<AudioSource>();
        
        SoundsHandler soundsHandler = this.GetComponent<SoundsHandler>();

        // Uses the same name match as OnMouseDown; an unmatched name leaves sounds[0] without a
        // clip from this method.
        if (this.gameObject.name.Equals("nest_chicken_01(Clone)"))
        {
            sounds[0].clip = soundsHandler.GetSound("nest_chicken_01");
        }
        else if (this.gameObject.name.Equals("nest_chicken_02(Clone)"))
        {
            sounds[0].clip = soundsHandler.GetSound("nest_chicken_02");
        }
        else if (this.gameObject.name.Equals("nest_chicken_03(Clone)"))
        {
            sounds[0].clip = soundsHandler.GetSound("nest_chicken_03");
        }

        this.SetAudioMixer(sounds[0], "Experience", "Character");
    }
}
