/*
 * Makes the board step through five animation ids, one per click, and play a dice sound. The
 * Animator and SoundsHandler come from this object, which has one added audio source.
 */
using UnityEngine;

public class Ludo : Experience {
    
    private int stepMove;
    // Use this for initialization
    void Start ()
	{
	    anim = transform.gameObject.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        stepMove = 0;
        SetAudioSource();
    }
    
    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
    }

    void OnMouseDown()
    {
        // The sound is skipped while sounds[0] is still playing, but the animation still advances.
        if (!sounds[0].isPlaying)
            Play("ludo_dice");
        anim.SetInteger("id", stepMove);
        anim.SetTrigger("go");
        // stepMove cycles 0, 1, 2, 3, 4, 0, so every fifth click starts the sequence over.
        if (stepMove == 4)
            stepMove = 0;
        else
            stepMove++;
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
