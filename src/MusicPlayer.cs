/*
 * Plays an AudioClip on an assigned AudioSource and fades it out by lowering volume per frame.
 * PlayClipForSeconds and EndPlay share one coroutine handle, so each call stops whatever fade or
 * timed play the previous call left running. Start must run first so that the inspector volume is
 * stored for later plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioSource audioSource;
    public float toggleVolumeInSeconds = 1f;

    private float initVolume;

    private IEnumerator playClip;

    public void Start()
    {
        initVolume = audioSource.volume;
    }

    public void PlayClipForSeconds(AudioClip clip, int seconds, float volume = 0f)
    {
        // A volume of exactly zero, including the default, means "reuse the volume captured in
        // Start".
        audioSource.volume = volume.Equals(0f) ? initVolume : volume;
        audioSource.clip = clip;

        // Without this stop, an older fade could keep lowering the volume of the newly started
        // clip.
        if (playClip != null)
        {
            StopCoroutine(playClip);
        }

        playClip = PlayClipRtn(seconds);

        StartCoroutine(playClip);
    }

    private IEnumerator PlayClipRtn(int seconds)
    {
        audioSource.Play();
        
        // Read once when the coroutine starts, so inspector changes made during the wait do not
        // affect this fade.
        var timming = toggleVolumeInSeconds;
        
        yield return new WaitForSeconds(seconds);
        
        while (audioSource.volume > 0)
        {
            // The fade speed is one full volume unit per toggleVolumeInSeconds, so with a value of
            // 1 a volume of 0.5 reaches zero in about 0.5 seconds.
            audioSource.volume -= Time.deltaTime / timming;
            yield return null;
        }
    }

    public void EndPlay(float delay = 0)
    {
        if (playClip != null)
        {
            StopCoroutine(playClip);
        }
        playClip = EndPlayingClip(delay);
        
        StartCoroutine(playClip);
    }

    private IEnumerator EndPlayingClip(float delay = 0)
    {
        // Only the volume is lowered here; the AudioSource is not stopped.
        yield return new WaitForSeconds(delay);
        
        var timming = toggleVolumeInSeconds;
        
        while (audioSource.volume > 0)
        {
            audioSource.volume -= Time.deltaTime / timming;
            yield return null;
        }
    }
}
