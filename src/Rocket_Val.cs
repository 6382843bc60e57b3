/*
 * Plays a launch sound when the animator on the first child enters its launch state, and a click
 * starts that animation by setting the integer id to 1 and firing the go trigger. Start must find
 * the animator before Update can poll it.
 */
using UnityEngine;

public class Rocket_Val : Experience
{
    int rocketIdle = Animator.StringToHash("Rocket Val State.rocket_idle");
    int rocketLaunch = Animator.StringToHash("Rocket Val State.rocket_launch");

    /// <summary>
    /// These flags form a latch. Launch plays the sound only while rocketInLaunch is true and then
    /// clears it, and reaching idle sets it again, so each cycle sounds once rather than on every
    /// frame spent in the state.
    /// </summary>
    bool rocketInIdle = true;
    bool rocketInLaunch = true;

    // Start is called before the first frame update
    void Start()
    {
        GameObject g = this.transform.GetChild(0).gameObject;
        anim = g.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if ( stateInfo.fullPathHash == rocketLaunch && rocketInLaunch )
        {
            Play("rocket_val_launch");
            rocketInLaunch = false;
            rocketInIdle = true;
            return;
        }

        if ( stateInfo.fullPathHash == rocketIdle && rocketInIdle )
        {
            rocketInIdle = false;
            rocketInLaunch = true;
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", 1);
        anim.SetTrigger("go");
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
