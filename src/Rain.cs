/*
 * Keeps a looping rain ambience on the second audio source and plays one of three thunder clips,
 * rain_thunder_1 to rain_thunder_3, on each click.
 */
using UnityEngine;

public class Rain : Experience
{
    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioSource();
    }

    void OnMouseDown()
    {
        Play("rain_thunder_" + Random.Range(1, 4));
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 2);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

        sounds[1].clip = soundsHandler.GetSound("rain_environment");
        sounds[1].loop = true;
        sounds[1].Play();
    }
}
