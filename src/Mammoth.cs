/*
 * On each click, plays one of five mammoth sounds picked at random through one added audio source.
 */
using UnityEngine;

public class Mammoth : Experience {

    private void Start () {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    
    void OnMouseDown()
    {
        // Random.Range(1, 6) gives mammoth_effect_1 to mammoth_effect_5.
        string effect = ("mammoth_effect_" + Random.Range(1, 6));
        Play(effect);
    }
    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
