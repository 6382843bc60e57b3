/*
 * At Start the otter gets one AudioSource routed through the mixer. Each click plays
 * otter_sound_1, 2 or 3, because the integer Random.Range excludes its upper bound of 4.
 */
using UnityEngine;

public class Otter : Experience
{
    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void OnMouseDown() {
        string sound = "otter_sound_" + Random.Range(1, 4);
        Play(sound);
    }

    void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience","Character");
    }

}
