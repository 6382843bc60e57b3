/*
 * Plays a looping fire sound from its own audio source as soon as it starts, and replays the
 * particle effect found on child 2 whenever the flame is clicked.
 */
using UnityEngine;

public class Flame : Experience {

    ParticleSystem ps;

    // Use this for initialization
    void Start () {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        sounds[0].clip = soundsHandler.GetSound("flame_effect_fire");
        sounds[0].loop = true;
        sounds[0].Play();
        ps = gameObject.transform.GetChild(2).GetComponent<ParticleSystem>();
    }

    void OnMouseDown()
    {
        // The null check means a missing particle system only disables the click effect and does
        // not throw.
        if (ps != null) ps.Play();
    }

    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
