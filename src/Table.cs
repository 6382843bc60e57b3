/*
 * Plays the table_move clip on the first AudioSource each time the table is tapped; Start must set
 * up sounds before any tap.
 */
using UnityEngine;

public class Table : Experience {


    private void Start() {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
    }

    private void OnMouseDown() {
        sounds[0].clip = soundsHandler.GetSound("table_move");
        sounds[0].Play();
    }

    private void SetAudio() {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }

}
