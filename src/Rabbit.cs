/*
 * Plays a sound each time the rabbit's animator enters one of its three jump states, and starts a
 * random jump when the idle rabbit is clicked. Each In flag is cleared when its state is reached
 * and re-armed when any other state is reached, so each sound plays once per visit instead of
 * every frame the state lasts.
 */
using UnityEngine;

public class Rabbit : Experience
{
    int rabIdle = Animator.StringToHash("Rabbit State.idle");
    int rabJump = Animator.StringToHash("Rabbit State.jump");
    int rabJumpShort = Animator.StringToHash("Rabbit State.jump_short");
    int rabJumpTwoTimes = Animator.StringToHash("Rabbit State.jump_short_two");

    bool rabInIdle = true;
    bool rabInJumpTwoTimes = true;
    bool rabInJump = true;
    bool rabInJumpShort = true;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();
    }

    void Update()
    {
        // OnMouseDown relies on this value, read once per frame.
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == rabJump && rabInJump)
        {
            rabInJump = false;
            rabInJumpShort = true;
            rabInIdle = true;
            rabInJumpTwoTimes = true;

            Play("rabbit_boing");
        }
        else if (stateInfo.fullPathHash == rabJumpShort && rabInJumpShort)
        {
            rabInJumpShort = false;
            rabInJump = true;
            rabInIdle = true;
            rabInJumpTwoTimes = true;

            Play("rabbit_jump_1");
        }
        else if (stateInfo.fullPathHash == rabJumpTwoTimes && rabInJumpTwoTimes)
        {
            rabInJumpTwoTimes = false;
            rabInIdle = true;
            rabInJumpShort = true;
            rabInJump = true;

            Play("rabbit_jump_2");
        }
        else if (stateInfo.fullPathHash == rabIdle && rabInIdle)
        {
            rabInIdle = false;
            rabInJumpShort = true;
            rabInJump = true;
            rabInJumpTwoTimes = true;
        }
    }

    void OnMouseDown()
    {
        // Clicks outside idle are ignored, so a jump cannot be restarted before the rabbit returns
        // to idle.
        if (stateInfo.fullPathHash == rabIdle)
        {
            anim.SetInteger("type", GetRandomAnimation(3));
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
