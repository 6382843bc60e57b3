/*
 * Plays the table_chairs clip once when the object starts; SetAudio runs first because it fills
 * sounds.
 */
using UnityEngine;

public class Table_Chairs : Experience {


    private void Start() {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
        sounds[0].clip = soundsHandler.GetSound("table_chairs");
        sounds[0].Play();
    }

    private void SetAudio() {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }

}
