/*
 * Drives the trumpet character. A tap while idle starts the animation with id 0 and a coroutine
 * that plays a random trumpet clip, waits for its length and then triggers id 1. Start adds one
 * audio source and passes the sources to MusicNotes.addMusicNotes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trumpet: Experience
{

    // Animation's HasCode
    private int trumpetIdle = Animator.StringToHash("Trumpet State.trumpet_idle");
    private int trumpetMoving = Animator.StringToHash("Trumpet State.trumpet_moving");

    // Play animation control
    private bool trumpetInIdle = true;
    private bool trumpetInMoving = true;
    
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

        if (stateInfo.fullPathHash == trumpetMoving && trumpetInMoving)
        {
            trumpetInIdle = false;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == trumpetIdle)
        {
            trumpetInIdle = false;
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
            StartCoroutine(WaitSound());
        }
    }

    public IEnumerator WaitSound()
    {
        // Random.Range(1, 7) picks trumpet_sound_1 to trumpet_sound_6; the wait reads
        // sounds[0].clip after Play, so it lasts as long as whatever clip that source then holds.
        Play("trumpet_sound_" + Random.Range(1, 7));
        yield return new WaitForSeconds(sounds[0].clip.length);
        anim.SetInteger("id", 1);
        anim.SetTrigger("go");
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        
        MusicNotes.addMusicNotes(gameObject, sounds, new Vector3(3.41f, 1.05f, 1f), Vector3.zero);
    }
}
