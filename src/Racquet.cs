/*
 * Plays a random racquet effect each time the racquet's animator enters one of its two move
 * states, and starts a random move when the idle racquet is clicked. Entering a state clears its
 * flag and re-arms the others, so each effect plays once per visit.
 */
using UnityEngine;

public class Racquet : Experience
{
    int racquetIdle = Animator.StringToHash("Racquet State.racquet_idle");
    int racquetMove1 = Animator.StringToHash("Racquet State.racquet_move_1");
    int racquetMove2 = Animator.StringToHash("Racquet State.racquet_move_2");

    bool racquetInIdle = true;
    bool racquetInMove1 = true;
    bool racquetInMove2 = true;

    void Start()
    {
        // The Animator sits on the first child, not on this object.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == racquetIdle && racquetInIdle)
        {
            racquetInIdle = false;
            racquetInMove1 = true;
            racquetInMove2 = true;
        }
        else if (stateInfo.fullPathHash == racquetMove1 && racquetInMove1)
        {
            // Integer Range excludes 6, so this picks racquet_effect_1 to racquet_effect_5.
            Play("racquet_effect_" + Random.Range(1, 6));

            racquetInMove1 = false;
            racquetInIdle = true;
            racquetInMove2 = true;
        }
        else if (stateInfo.fullPathHash == racquetMove2 && racquetInMove2)
        {
            Play("racquet_effect_" + Random.Range(1, 6));

            racquetInMove2 = false;
            racquetInIdle = true;
            racquetInMove1 = true;
        }
    }

    void OnMouseDown()
    {
        // Clicks outside idle are ignored.
        if (stateInfo.fullPathHash == racquetIdle)
        {
            racquetInIdle = false;

            // id is 0 or 1.
            anim.SetInteger("id", Random.Range(0, 2));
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
