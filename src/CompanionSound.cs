/*
 * Plays companion voice clips through one AudioSource created in Awake and routed to the
 * Challenges/Character mixer, handing each clip to the assigned Speak component as a VoiceSeq.
 */
using UnityEngine;

public class CompanionSound : Experience {

    [HideInInspector]
    public string[] soundsHelloRegards = { "companion_hello" };
    public VoiceSeq sequenceVoice;
    public Speak speakCompanion;
    public AudioClip clip;

    void Awake () {
        SetAudiosCompanion();
    }

    public void PlayAudio () {
        if (clip!=null)
        {
            sounds[0].clip = clip;
            sequenceVoice = new VoiceSeq(sounds[0].clip);
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }

    public void PlaySound (string path, string name) {
        // Keeps the loaded clip in the field so PlayAudio can replay it; when the lookup gives
        // null, nothing plays.
        clip = GetAudioClip(path + name, "ALL");
        if (clip!=null)
        {
            sounds[0].clip = clip;
            sequenceVoice = new VoiceSeq(sounds[0].clip);
            speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }

    void SetAudiosCompanion () {
        AddAudioSources(gameObject, 1);
        sounds = gameObject.GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
    }
}
