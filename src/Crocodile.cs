/*
 * Plays the crocodile's sounds as its Animator enters the walk, run and open-mouth states, and
 * triggers a random animation on click. Each state's flag is cleared on entry and the other two
 * are re-armed, so an effect plays once per entry rather than every frame. Sources 0 to 2 hold the
 * state effects and source 3 holds talk. Walk and run also attempt a talk clip, while open-mouth
 * does not.
 */
using UnityEngine;

public class Crocodile : Experience
{
    int crocoWalk = Animator.StringToHash("Croco State.crocodile_walk");
    int crocoRun = Animator.StringToHash("Croco State.crocodile_run");
    int crocoOpenMouth = Animator.StringToHash("Croco State.crocodile_open_mouth");
    bool crocoInWalk = true;
    bool crocoInRun = true;
    /// <summary>
    /// All three flags start true, so whichever state is current on the first frame plays its
    /// effect immediately.
    /// </summary>
    bool crocoInOpenMouth = true;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioCroco();
        PlayTalkCrocodile();
    }

    void Update()
    {
        // Read every frame; OnMouseDown only sets parameters and leaves sound to this state
        // polling.
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == crocoWalk && crocoInWalk)
        {
            crocoInWalk = false;
            crocoInRun = true;
            crocoInOpenMouth = true;

            sounds[0].clip = soundsHandler.GetSound("crocodile_walk_effect");
            sounds[0].Play();
            PlayTalkCrocodile();
        }
        else if (stateInfo.fullPathHash == crocoRun && crocoInRun)
        {
            crocoInWalk = true;
            crocoInRun = false;
            crocoInOpenMouth = true;

            sounds[1].clip = soundsHandler.GetSound("crocodile_run_effect");
            sounds[1].Play();
            PlayTalkCrocodile();
        }
        else if (stateInfo.fullPathHash == crocoOpenMouth && crocoInOpenMouth)
        {
            crocoInWalk = true;
            crocoInRun = true;
            crocoInOpenMouth = false;

            sounds[2].clip = soundsHandler.GetSound("crocodile_open_mouth_effect");
            sounds[2].Play();
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }

    void SetAudioCroco()
    {
        this.AddAudioSources(gameObject, 4);
        sounds = gameObject.GetComponents<AudioSource>();

        this.SetAudioMixers(sounds, "Experience", "Character");
    }

    void PlayTalkCrocodile()
    {
        // Picks 1 or 2, because the integer upper bound is exclusive.
        int talk = Random.Range(1, 3);
        // Only one talk clip plays at a time; a call made while source 3 is busy is dropped.
        if (!sounds[3].isPlaying)
        {
            sounds[3].clip = soundsHandler.GetSound("crocodile_talk_effect_" + talk);
            sounds[3].Play();
        }
    }
}
