/*
 * Plays a sound as each of two ladybug animations starts and keeps a quiet ambient loop running. A
 * click sets an id from GetRandomAnimation(2) and fires go. Update clears a state's flag on entry
 * and re-arms the other, so each sound plays once per entry.
 */
using UnityEngine;

public class Ladybug : Experience
{

    int ladybugJump = Animator.StringToHash("Ladybug State.ladybug_jump");
    int ladybugOpen = Animator.StringToHash("Ladybug State.ladybug_open");

    bool ladybugInJump = true;
    bool ladybugInOpen = true;

    void Start()
    {

        anim = GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioLadybug();

    }

    void Update()
    {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == ladybugJump && ladybugInJump)
        {

            ladybugInJump = false;
            ladybugInOpen = true;

            Play("ladybug_jump");

        }
        else if (stateInfo.fullPathHash == ladybugOpen && ladybugInOpen)
        {

            ladybugInOpen = false;
            ladybugInJump = true;

            Play("ladybug_open");

        }

    }

    void OnMouseDown()
    {

        anim.SetInteger("id", GetRandomAnimation(2));
        
        anim.SetTrigger("go");

    }

    void SetAudioLadybug()
    {

        AddAudioSources(gameObject, 2);

        //sounds[1] = ladybug_environment
        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

        // Source 1 carries the ambient clip, looping at 0.15 volume for the life of the object,
        // while the jump and open sounds go through Play.
        sounds[1].clip = soundsHandler.GetSound("ladybug_environment");
        sounds[1].volume = 0.15f;
        sounds[1].loop = true;
        sounds[1].Play();

    }
    
}
