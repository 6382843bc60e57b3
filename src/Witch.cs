/*
 * Plays one of seven random witch sounds on each tap, through one added audio source routed to the
 * experience mixers. Random.Range(1, 8) yields 1 to 7.
 */
using UnityEngine;

public class Witch : Experience
{
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    private void OnMouseDown()
    {
        Play("witch_sound_" + Random.Range(1, 8));
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience","Character");
    }
}
