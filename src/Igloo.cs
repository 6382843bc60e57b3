/*
 * Adds one mixer-routed audio source on start and plays one of two touch sounds on each click.
 */
using UnityEngine;

public class Igloo : Experience
{

    void Start()
    {

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();

    }

    void OnMouseDown()
    {

        // Integer Random.Range excludes the max, so this picks igloo_touch_1 or igloo_touch_2.
        Play("igloo_touch_" + Random.Range(1, 3));

    }

    void SetAudioSource()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

    }

}
