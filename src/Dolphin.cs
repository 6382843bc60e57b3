/*
 * Makes the dolphin jump on click and plays random idle sounds. The Animator is on the parent and
 * the SoundsHandler on the grandparent. A click while idle sets jump to true and type to 1 or 2.
 * Once a jump state is active, Update clears those parameters and re-arms dolphinInIdle, so
 * returning to idle plays one random clip.
 */
using UnityEngine;

public class Dolphin : Experience
{
    int dolphinIdle = Animator.StringToHash("Dolphin State.dolphin_idle");
    int dolphinJumpFront = Animator.StringToHash("Dolphin State.dolphin_jump_front");
    int dolphinJumpSide = Animator.StringToHash("Dolphin State.dolphin_jump_side");
    bool dolphinInIdle = true;

    void Start()
    {
        anim = gameObject.transform.parent.GetComponent<Animator>();
        soundsHandler = gameObject.transform.parent.transform.parent.GetComponent<SoundsHandler>();

        SetAudioDolphin();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if ((stateInfo.fullPathHash == dolphinJumpFront || stateInfo.fullPathHash == dolphinJumpSide))
        {
            // The parameters are cleared as soon as a jump state is active, so the same jump is
            // not requested again after it ends.
            anim.SetBool("jump", false);
            anim.SetInteger("type", 0);
            dolphinInIdle = true;
        }
        else if (stateInfo.fullPathHash == dolphinIdle && dolphinInIdle)
        {
            // Range(0, 4) yields 0 to 3, one for each of the four clips loaded in SetAudioDolphin.
            int clip_pos = Random.Range(0, 4); // change the number when incrememt the dolphin_idle mode
            // The delay is 1 or 2 seconds.
            sounds[clip_pos].PlayDelayed(Random.Range(1, 3));
            dolphinInIdle = false;
        }
    }

    void OnMouseDown()
    {
        // Clicks are ignored outside the idle state.
        if (stateInfo.fullPathHash == dolphinIdle)
        {
            anim.SetBool("jump", true);
            anim.SetInteger("type", Random.Range(1, 3));
            dolphinInIdle = false;
        }
    }

    void SetAudioDolphin()
    {
        this.AddAudioSources(gameObject, 4);
        sounds = gameObject.GetComponents<AudioSource>();

        for (int i = 0; i < 4; i++)
        {
            // Loads dolphin_idle_1 through dolphin_idle_4 into sources 0 to 3.
            sounds[i].clip = soundsHandler.GetSound("dolphin_idle_" + (i + 1));
        }
        this.SetAudioMixers(sounds, "Experience", "Character");
    }
}
