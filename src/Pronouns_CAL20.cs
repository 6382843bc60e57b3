/*
 * Starts a looping background track when the group is created. Start adds one AudioSource routed
 * through the mixer, assigns fitness_tile_music, loops it at volume 0.15 and plays it, then
 * attaches three music-note emitters at fixed offsets, all tied to these sounds.
 */
using UnityEngine;

public class Pronouns_CAL20 : Experience
{
    private void Start() {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    private void SetAudioSource() {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience","Character");
        sounds[0].clip = soundsHandler.GetSound("fitness_tile_music");
        sounds[0].loop = true;
        sounds[0].volume = 0.15f;
        sounds[0].Play();
        MusicNotes.addMusicNotes(this.gameObject, this.sounds, new Vector3(0.671f, -0.7f, -0.42f), Vector3.zero);
        // This offset uses the two-argument Vector3 constructor, so its z is 0.
        MusicNotes.addMusicNotes(this.gameObject, this.sounds, new Vector3(0.64f, -0.91f), Vector3.zero);
        MusicNotes.addMusicNotes(this.gameObject, this.sounds, new Vector3(-0.52f, -0.7f, -0.7f), Vector3.zero);
    }
}
