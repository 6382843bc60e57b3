/*
 * Gives a tappable avocado one audio source and plays avocado_mmm_1 or avocado_mmm_2 at random on
 * each tap.
 */
using UnityEngine;

public class Avocado: Experience
{
    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void OnMouseDown()
    {
        Play("avocado_mmm_" + UnityEngine.Random.Range(1,3));
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
