/*
 * Plays a sound for each of three jaguar animations, one of which starts at random on each click.
 * Update reads the base layer state every frame. Entering a state clears its flag and re-arms the
 * other two, so each sound fires once per entry. Leg-in-head uses Play; up and look-around use
 * sources 1 and 2.
 */
using UnityEngine;

public class Jaguar : Experience
{

    int jaguarLegInHead = Animator.StringToHash("Jaguar State.jaguar_leg_in_head");
    int jaguarUp = Animator.StringToHash("Jaguar State.jaguar_up");
    int jaguarLookAround = Animator.StringToHash("Jaguar State.jaguar_look_around");

    bool jaguarInLegInHead = true;
    bool jaguarInUp = true;
    bool jaguarInLookAround = true;

    void Start()
    {

        anim = GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioJaguar();

    }

    void Update()
    {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == jaguarLegInHead && jaguarInLegInHead)
        {

            // Re-entering this state without passing through another tracked one leaves its flag
            // cleared, so the sound does not repeat.
            jaguarInLegInHead = false;
            jaguarInLookAround = true;
            jaguarInUp = true;

            Play("jaguar_leg_in_head");

        }
        else if (stateInfo.fullPathHash == jaguarUp && jaguarInUp)
        {

            jaguarInUp = false;
            jaguarInLookAround = true;
            jaguarInLegInHead = true;

            sounds[1].clip = soundsHandler.GetSound("jaguar_up");
            sounds[1].Play();

        }
        else if (stateInfo.fullPathHash == jaguarLookAround && jaguarInLookAround)
        {

            jaguarInLookAround = false;
            jaguarInUp = true;
            jaguarInLegInHead = true;

            sounds[2].clip = soundsHandler.GetSound("jaguar_look_around");
            sounds[2].Play();

        }

    }

    void OnMouseDown()
    {

        // GetRandomAnimation(3) supplies the id the animator reads when go fires.
        anim.SetInteger("id", GetRandomAnimation(3));

        anim.SetTrigger("go");

    }

    void SetAudioJaguar()
    {

        AddAudioSources(gameObject, 3);

        //sounds[1] = jaguar up
        //sounds[2] = jaguar look around
        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

}
