/*
 * Plays one of three random wombat sounds on each tap. Random.Range(1, 4) yields 1 to 3. Two audio
 * sources are added and routed to the experience mixers.
 */
using UnityEngine;

public class Wombat : Experience
{

    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    private void OnMouseDown()
    {
        Play("wombat_sound_" + Random.Range(1, 4));
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience","Character");
    }
}
