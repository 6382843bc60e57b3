/*
 * Plays the penguin's sounds in step with its Animator. Each frame Update reads the base-layer
 * state and uses one flag per state, so each state's action runs once each time the state is
 * entered. Entering idle or walk plays a random penguin effect, and entering any state re-arms the
 * other two. A click while idle picks type 0 or 1 and fires the go trigger.
 */
using UnityEngine;

public class Penguin : Experience
{
    private int penguinIdle = Animator.StringToHash("Penguin State.penguin_idle");
    private int penguinWalk = Animator.StringToHash("Penguin State.penguin_walk");
    private int penguinSplash = Animator.StringToHash("Penguin State.penguin_splash");

    /// <summary>
    /// A flag is true while its state has not been handled since some other state was entered.
    /// </summary>
    private bool penguinInIdle = true;
    private bool penguinInWalk = true;
    private bool penguinInSplash = true;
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

        if (stateInfo.fullPathHash == penguinIdle && penguinInIdle)
        {
            // Idle picks penguin_effect_1 to 3, and walk picks 2 or 3, because the upper bound is
            // excluded.
            Play("penguin_effect_" + Random.Range(1, 4));
            penguinInIdle = false;
            penguinInSplash = true;
            penguinInWalk = true;
            
        }
        else if (stateInfo.fullPathHash == penguinSplash && penguinInSplash)
        {
            penguinInSplash = false;
            penguinInIdle = true;
            penguinInWalk = true;
        }
        else if (stateInfo.fullPathHash == penguinWalk && penguinInWalk)
        {
            penguinInWalk = false;
            penguinInIdle = true;
            penguinInSplash = true;
            Play("penguin_effect_" + Random.Range(2, 4));
        }
    }

    void OnMouseDown() {
        if (stateInfo.fullPathHash == penguinIdle)
        {
            penguinInIdle = false;
            // Random.Range(0, 2) returns only 0 or 1.
            anim.SetInteger("type", Random.Range(0, 2));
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
