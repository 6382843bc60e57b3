/*
 * Plays the camel's sounds as its Animator moves between the walk, run and eat states, and
 * triggers a random animation on click. Three flags make each state's effect play once on entry:
 * entering a state clears its own flag and re-arms the other two. There are four audio sources: 0
 * to 2 hold the per-state effects and 3 holds talk clips.
 */
using UnityEngine;

public class Camel : Experience
{
    /// <summary>
    /// Full-path hashes are compared against layer 0's fullPathHash in Update.
    /// </summary>
    int camelWalk = Animator.StringToHash("Camel State.camel_walk");
    int camelRun = Animator.StringToHash("Camel State.camel_run");
    int camelEat = Animator.StringToHash("Camel State.camel_eat");
    bool camelInWalk = true;
    bool camelInRun = true;
    /// <summary>
    /// Starts false, so the eat effect does not play on an initial eat state until walk or run has
    /// been entered.
    /// </summary>
    bool camelInEat;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioCamel();
        PlayTalkCamel();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == camelWalk && camelInWalk)
        {
            camelInWalk = false;
            camelInRun = true;
            camelInEat = true;

            sounds[0].clip = soundsHandler.GetSound("camel_walk_effect");
            sounds[0].Play();
            PlayTalkCamel();
        }
        else if (stateInfo.fullPathHash == camelRun && camelInRun)
        {
            camelInWalk = true;
            camelInRun = false;
            camelInEat = true;

            sounds[1].clip = soundsHandler.GetSound("camel_run_effect");
            sounds[1].Play();
        }
        else if (stateInfo.fullPathHash == camelEat && camelInEat)
        {
            camelInWalk = true;
            camelInRun = true;
            camelInEat = false;

            sounds[2].clip = soundsHandler.GetSound("camel_eat_effect");
            sounds[2].Play();
            PlayTalkCamel();
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }

    void SetAudioCamel()
    {
        this.AddAudioSources(gameObject, 4);
        // Re-reads every AudioSource on the object after adding four, so indexes 0 to 3 are used
        // below.
        sounds = gameObject.GetComponents<AudioSource>();

        this.SetAudioMixers(sounds, "Experience", "Character");
    }

    void PlayTalkCamel()
    {
        // The integer Random.Range excludes its upper bound, so talk is 1 or 2.
        int talk = Random.Range(1, 3);
        // Talk is skipped while the previous talk clip is still playing, so clips never cut each
        // other off.
        if (!sounds[3].isPlaying)
        {
            sounds[3].clip = soundsHandler.GetSound("camel_talk_effect_" + talk);
            sounds[3].Play();
        }
    }
}
