/*
 * Plays one of four random wildebeest effects on each tap, through one added audio source routed
 * to the experience mixers. Random.Range(1, 5) yields 1 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wildebeest : Experience
{
    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience","Character");
    }

    private void OnMouseDown()
    {
        Play("wildebeest_effect_" + Random.Range(1, 5));
    }
}
