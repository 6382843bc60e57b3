/*
 * Starts one of three karate moves when clicked while idle and plays the matching effect once per
 * move. Update compares the base layer state with four hashes every frame. Entering a state clears
 * its flag and re-arms the other three, so idle plays nothing and only re-arms.
 */
using UnityEngine;

public class Karate : Experience
{

    int karateIdle = Animator.StringToHash("Karate State.karate_idle");
    int karateI1 = Animator.StringToHash("Karate State.karate_i1");
    int karateI2 = Animator.StringToHash("Karate State.karate_i2");
    int karateI3 = Animator.StringToHash("Karate State.karate_i3");

    bool karateInIdle = true;
    bool karateInI1 = true;
    bool karateInI2 = true;
    bool karateInI3 = true;

    void Start()
    {

        anim = GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioKarate();

    }

    void Update()
    {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Because idle re-arms the moves, the sequence i1, idle, i1 plays karate_effect_1 twice.
        if (stateInfo.fullPathHash == karateIdle && karateInIdle)
        {

            karateInIdle = false;
            karateInI1 = true;
            karateInI2 = true;
            karateInI3 = true;

        }
        else if (stateInfo.fullPathHash == karateI1 && karateInI1)
        {

            karateInI1 = false;
            karateInIdle = true;
            karateInI2 = true;
            karateInI3 = true;

            Play("karate_effect_1");

        }
        else if (stateInfo.fullPathHash == karateI2 && karateInI2)
        {

            karateInI2 = false;
            karateInIdle = true;
            karateInI1 = true;
            karateInI3 = true;

            Play("karate_effect_2");

        }
        else if (stateInfo.fullPathHash == karateI3 && karateInI3)
        {

            karateInI3 = false;
            karateInIdle = true;
            karateInI1 = true;
            karateInI2 = true;

            Play("karate_effect_3");

        }

    }

    void OnMouseDown()
    {

        // stateInfo is the value stored by the latest Update, so a click counts only if that frame
        // was idle; clicks during a move are dropped.
        if (stateInfo.fullPathHash == karateIdle)
        {

            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");

        }

    }

    void SetAudioKarate()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

}
