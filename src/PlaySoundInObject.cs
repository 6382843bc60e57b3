/*
 * Plays an AudioSource when the object receives OnMouseUp or when PlaySound is called, and stops
 * every listed other source on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundInObject : MonoBehaviour {
    public AudioSource audioObject;
    [Header ("(Optional) TO STOP SECOND TOUCH")]
    public bool stopTouchAgain;
    private bool playedSound;
    [Header ("(Optional) TO STOP OTHER SOUNDS")]
    public List<AudioSource> otherSounds;

    public void OnMouseUp()
    {
        PlaySound();
    }

    public void PlaySound()
    {
        if (audioObject != null)
        {
            // With stopTouchAgain true every call restarts the clip; otherwise calls alternate
            // between Play and Stop, tracked by playedSound.
            if(stopTouchAgain){
                audioObject.Play();
            } else {
                if (!playedSound){
                    audioObject.Play();
                    playedSound = true;
                } else {
                    audioObject.Stop();
                    playedSound = false;
                }
            }
        }
        if( otherSounds != null && otherSounds.Count > 0){
            foreach (AudioSource a in otherSounds){
                a.Stop();
            }
        }
    }
}
