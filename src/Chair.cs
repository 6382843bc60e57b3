/*
 * When the chair is clicked, plays the chair_move sound, sets animation id 1 and fires the go
 * trigger. The class derives from Letter rather than Experience, and its Animator is on the first
 * child.
 */
using UnityEngine;

public class Chair : Letter
{
    private void Start()
    {
        anim = transform.GetChild(0).transform.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
    }
    private void OnMouseDown()
    {
        sounds[0].clip = soundsHandler.GetSound("chair_move");
        sounds[0].Play();
        anim.SetInteger("id", 1);
        anim.SetTrigger("go");
    }
    private void SetAudio()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
