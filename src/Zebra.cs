/*
 * Animates the zebra on a tap. A tap in Idle sends a random animation id and fires "go". Update
 * reads the Animator's current state and plays one of two idle sounds each time Idle is
 * re-entered. Four latches make sure each state's entry is handled on a single frame, and entering
 * any state re-arms the other three. One added AudioSource is routed to the
 * "Experience"/"Character" mixer groups.
 */
using UnityEngine;

public class Zebra : Experience
{
    int zebraIdle = Animator.StringToHash("Zebra State.zebra_idle");
    int zebraRun = Animator.StringToHash("Zebra State.zebra_run");
    int zebraWalk = Animator.StringToHash("Zebra State.zebra_walk");
    int zebraKick = Animator.StringToHash("Zebra State.zebra_kick");
    
    bool zebraInIdle = true;
    bool zebraInRun = true;
    bool zebraInWalk = true;
    bool zebraInKick = true;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        // stateInfo is stored here and reused by OnMouseDown, so a tap is judged against the state
        // seen in the last Update.
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == zebraIdle && zebraInIdle)
        {
            // Random.Range(1, 3) yields 1 or 2, so the clip is zebra_idle_1 or zebra_idle_2.
            Play("zebra_idle_" + Random.Range(1, 3));
            zebraInIdle = false;
            zebraInRun = true;
            zebraInWalk = true;
            zebraInKick = true;
        }
        else if (stateInfo.fullPathHash == zebraRun && zebraInRun)
        {
            zebraInRun = false;
            zebraInIdle = true;
            zebraInWalk = true;
            zebraInKick = true;
        }
        else if (stateInfo.fullPathHash == zebraWalk && zebraInWalk)
        {
            zebraInWalk = false;
            zebraInIdle = true;
            zebraInRun = true;
            zebraInKick = true;
        }
        else if (stateInfo.fullPathHash == zebraKick && zebraInKick)
        {
            zebraInKick = false;
            zebraInIdle = true;
            zebraInRun = true;
            zebraInWalk = true;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == zebraIdle)
        {
            zebraInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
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
