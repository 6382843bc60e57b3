/*
 * Plays one of three ouch sounds, cactus_auch_1 to cactus_auch_3, when the cactus is clicked,
 * because Random.Range(1, 4) excludes 4.
 */
using UnityEngine;

public class Cactus : Experience
{
    private void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    private void OnMouseDown()
    {
        Play("cactus_auch_" + Random.Range(1, 4));
    }
    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
