/*
 * Plays a sound when the rhino's animator enters its eat, run or walk state, and starts a random
 * one of them when the idle rhino is clicked. Action flags clear on entering their state and are
 * re-armed by entering another action state. Idle works the other way: a click clears rhinoInIdle,
 * and the next frame that reads idle plays a rhino_idle clip on the second audio source and sets
 * the flag again.
 */
using UnityEngine;

public class Rhino : Experience
{
    int rhinoIdle = Animator.StringToHash("Rhino State.rhino_idle");
    int rhinoEat = Animator.StringToHash("Rhino State.rhino_eat");
    int rhinoRun = Animator.StringToHash("Rhino State.rhino_run");
    int rhinoWalk = Animator.StringToHash("Rhino State.rhino_walk");

    bool rhinoInEat = true;
    bool rhinoInRun = true;
    bool rhinoInWalk = true;
    bool rhinoInIdle = true;

    void Start()
    {
        // The Animator sits on the first child.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == rhinoEat && rhinoInEat)
        {
            Play("rhino_eat");

            rhinoInEat = false;
            rhinoInRun = true;
            rhinoInWalk = true;
        }
        else if (stateInfo.fullPathHash == rhinoRun && rhinoInRun)
        {
            Play("rhino_run");

            rhinoInEat = true;
            rhinoInRun = false;
            rhinoInWalk = true;
        }
        else if (stateInfo.fullPathHash == rhinoWalk && rhinoInWalk)
        {
            Play("rhino_walk");

            rhinoInEat = true;
            rhinoInRun = true;
            rhinoInWalk = false;
        }
        else if (stateInfo.fullPathHash == rhinoIdle && rhinoInIdle == false)
        {
            rhinoInIdle = true;

            sounds[1].clip = soundsHandler.GetSound("rhino_idle_" + Random.Range(1, 3));
            // With integer arguments Range excludes the upper bound, so the delay is always 1
            // second.
            sounds[1].PlayDelayed(Random.Range(1, 2));
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == rhinoIdle)
        {
            rhinoInIdle = false;

            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 2);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");
    }
}
