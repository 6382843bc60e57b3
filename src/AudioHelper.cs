/*
 * Plays clips one after another on a single AudioSource. The public method adds up the clip
 * lengths and starts a coroutine that plays each clip and waits out its length, so the caller gets
 * the total duration at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioHelper : MonoBehaviour
{
    public float PlayAudioSequence(AudioSource audioSource, AudioClip[] list, float startDelay = 0f)
    {
        // The total leaves out startDelay and skips null entries: clips of 2 s and 3 s with a 1 s
        // delay return 5.
        float time = 0.0f;
        foreach (AudioClip clip in list)
        {
            if (clip != null)
            {
                time += clip.length;
            }
        }

        StartCoroutine(PlayAudioSequenceCR(audioSource, list, startDelay));
        return time;
    }

    IEnumerator PlayAudioSequenceCR(AudioSource audioSource, AudioClip[] list, float startDelay)
    {
        if (startDelay > 0)
        {
            yield return new WaitForSeconds(startDelay);
        }
        // Go through each element told to play
        foreach (AudioClip clip in list)
        {
            if (clip != null)
            {
                // Set proper clip
                audioSource.clip = clip;
                // Play it and wait for the clip length
                audioSource.Play();
                yield return new WaitForSeconds(clip.length);
            }
        }
    }
}
