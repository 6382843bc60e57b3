/*
 * Plays the pig's sound effects in step with its Animator. Each frame Update reads the base-layer
 * state and uses one flag per state to handle each entry once. Idle plays pig_effect_2 to 4,
 * laydown plays pig_effect_1 or 2, and walk and run play nothing but re-arm the other states. A
 * click while idle picks type 1 to 3 and fires go.
 */
using UnityEngine;

public class Pig : Experience
{
    private int pigIdle = Animator.StringToHash("Pig State.pig_idle");
    private int pigRun = Animator.StringToHash("Pig State.pig_run");
    private int pigWalk = Animator.StringToHash("Pig State.pig_walk");
    private int pigLaydown = Animator.StringToHash("Pig State.pig_laydown");

    private bool pigInIdle = true;
    private bool pigInRun = true;
    private bool pigInWalk = true;
    private bool pigInLaydown = true;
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
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // Entering any state sets its own flag false and the other three true, so returning to a
        // state later plays its sound again.
        if (stateInfo.fullPathHash == pigIdle && pigInIdle)
        {
            pigInIdle = false;
            pigInRun = true;
            pigInWalk = true;
            pigInLaydown = true;
            Play("pig_effect_" + Random.Range(2, 5));
        }
        else if (stateInfo.fullPathHash == pigWalk && pigInWalk)
        {
            pigInWalk = false;
            pigInIdle = true;
            pigInRun = true;
            pigInLaydown = true;
        }
        else if (stateInfo.fullPathHash == pigRun && pigInRun)
        {
            pigInRun = false;
            pigInIdle = true;
            pigInWalk = true;
            pigInLaydown = true;
        }
        else if (stateInfo.fullPathHash == pigLaydown && pigInLaydown)
        {
            pigInLaydown = false;
            pigInIdle = true;
            pigInRun = true;
            pigInWalk = true;
            Play("pig_effect_" + Random.Range(1, 3));
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == pigIdle)
        {
            pigInIdle = false;
            // Type 0 is never chosen, because the range runs from 1 and excludes 4.
            anim.SetInteger("type", Random.Range(1, 4));
            anim.SetTrigger("go");
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience","Character");
    }
}
