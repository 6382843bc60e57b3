/*
 * Plays the iguana sound on each click through one audio source that is added and routed to the
 * mixer on start.
 */
using UnityEngine;

public class Iguana : Experience
{

    void Start()
    {

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();

    }

    void OnMouseDown()
    {

        Play("iguana_sound");

    }

    void SetAudioSource()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

}
