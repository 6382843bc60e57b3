/*
 * Animates a flute that, when clicked while idle, starts its animation with id 1. It then plays a
 * random tune from clips 1 to 4, waits for that tune to finish, and triggers id 2. SetAudioSource
 * adds one mixed audio source and attaches music-note effects that use it.
 */
using UnityEngine;
using System.Collections;

public class Flute : Experience {

    private int fluteIdle = Animator.StringToHash("Flute State.flute_idle");
    private int fluteMove = Animator.StringToHash("Flute State.flute_move");

    private bool fluteInIdle = true;
    private bool fluteInMove = true;

    // Use this for initialization
    void Start () {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
	
	// Update is called once per frame
	void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == fluteMove && fluteInMove)
        {
            fluteInIdle = false;
        }
    }

    private void OnMouseDown()
    {
        if (stateInfo.fullPathHash == fluteIdle)
        {
            // Clicks count only while idle, so a tune already playing cannot be restarted or
            // overlapped.
            fluteInIdle = false;
            anim.SetInteger("id", 1);
            anim.SetTrigger("go");
            StartCoroutine(WaitSound());
        }
    }

    public IEnumerator WaitSound()
    {
        // The integer maximum of Random.Range is exclusive, so the tune is flute_sound_1 to
        // flute_sound_4.
        Play("flute_sound_" + Random.Range(1,5));
        // Waits for the length of the clip sounds[0] holds after Play, then sends id 2 to end the
        // animation.
        yield return new WaitForSeconds(sounds[0].clip.length);
        anim.SetInteger("id", 2);
        anim.SetTrigger("go");
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        MusicNotes.addMusicNotes(gameObject, sounds, new Vector3(0, 3.4f, 5), new Vector3(0, 0, 0));
    }
}
