/*
 * Runs a short pronouns scene. Two seconds after Start it plays a line and starts the linked
 * Sytaro_Hub's greeting coroutine. After the line's length plus one second it plays a companion
 * line. A click replays the first line and starts a different hub coroutine. sytaro must be
 * assigned before Start, since both paths call it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sytaro_Pronouns : Experience
{
    [HideInInspector]
    public Sytaro_Hub sytaro;
	void Start ()
	{
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
        StartCoroutine(Play());
	}

    IEnumerator Play()
    {
        yield return new WaitForSeconds(2f);
        AudioClip audioClip = soundsHandler.GetSound("sytaro_pronouns_1");
        PlayFromClip(audioClip, 0f);
        StartCoroutine(sytaro.ShowHello());
        // The wait is the clip length plus one second; for example, a 3 s clip gives 4 s before
        // the companion line.
        yield return new WaitForSeconds(audioClip.length + 1f);
        PlayFromClip(soundsHandler.GetSound("sytaro_pronouns_companion_1"), 0f);
    }

    private void SetAudio()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
    
    public void OnMouseDown()
    {
        AudioClip audioClip = soundsHandler.GetSound("sytaro_pronouns_1");
        PlayFromClip(audioClip, 0f);
        StartCoroutine(sytaro.ShowHelpUp());
    }

}
