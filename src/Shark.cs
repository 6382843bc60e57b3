/*
 * Plays the shark's sounds in step with its Animator. Each frame it reads the current state of
 * layer 0 and starts a sound once when the shark enters one of three tracked states. The three
 * flags work as one-shot latches: entering a state clears its own flag and re-arms the other two,
 * so that state's sound fires again only after another tracked state has been visited. A click
 * picks a random animation id and fires the "go" trigger.
 */
using UnityEngine;

public class Shark : Experience
{
    /// <summary>
    /// Full-path hashes of "Layer.state" names, compared against fullPathHash each frame.
    /// </summary>
    private int sharkSwinFast = Animator.StringToHash("Shark State.shark_swim_fast");
    private int sharkSwinEat = Animator.StringToHash("Shark State.shark_eat");
    private int sharkSwinEatDouble = Animator.StringToHash("Shark State.shark_eat_double");
    private bool sharkInSwinFast = true;
    private bool sharkInSwinEat = true;
    private bool sharkInSwinEatDouble = true;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == sharkSwinEat && sharkInSwinEat)
        {
            Play("bite_eat_1");
            sharkInSwinEat = false;
            sharkInSwinFast = true;
            sharkInSwinEatDouble = true;
        }
        else if (stateInfo.fullPathHash == sharkSwinFast && sharkInSwinFast)
        {
            sharkInSwinEat = true;
            sharkInSwinEatDouble = true;
            sharkInSwinFast = false;
            // Uses sounds[1] directly, so the array built in SetAudioSource must have at least two
            // entries.
            sounds[1].clip = soundsHandler.GetSound("shark_near");
            sounds[1].Play();
        }
        else if (stateInfo.fullPathHash == sharkSwinEatDouble && sharkInSwinEatDouble)
        {
            Play("bite_eat_2");
            sharkInSwinEat = true;
            sharkInSwinFast = true;
            sharkInSwinEatDouble = false;
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }

    private void SetAudioSource()
    {
        // Adds two sources; the second one is the one Update loads the near-shark clip into.
        AddAudioSources(this.gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }


}
