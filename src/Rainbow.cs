/*
 * Plays the rainbow_touch clip on the single audio source each time the rainbow is clicked; a
 * click during playback restarts the clip from the start.
 */
using UnityEngine;

public class Rainbow : Experience
{
    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudio();
    }

    void OnMouseDown()
    {
        sounds[0].clip = soundsHandler.GetSound("rainbow_touch");
        sounds[0].Play();
    }

    void SetAudio()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");
    }
}
