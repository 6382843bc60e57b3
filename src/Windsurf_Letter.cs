/*
 * Makes a letter speak its name when tapped. When the windsurf hits it, the letter plays the sound
 * and then destroys itself after the clip ends. The clip comes from the teacher letter audio
 * looked up by the object's upper-cased name, and is assigned again on every play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Windsurf_Letter : MonoBehaviour
{
    private AudioSource audioLetter;

    public void OnMouseDown()
    {
        PlayLetter();
    }

    public void DestroyLetter()
    {
        PlayLetter();
        StartCoroutine(RunDestroyLetter());
    }

    private IEnumerator RunDestroyLetter()
    {
        // The object waits for the clip's length so the sound is not cut off. Without a clip, it
        // waits a fixed 1.5 seconds.
        if (audioLetter.clip != null)
        {
            yield return new WaitForSeconds(audioLetter.clip.length);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }
        Destroy(gameObject);
    }

    private void PlayLetter()
    {
        if (!gameObject.GetComponent<AudioSource>())
        {
            audioLetter = gameObject.AddComponent<AudioSource>();
        }
        audioLetter.clip = new Experience().GetAudioClipTeacherLetter(gameObject.name.ToUpper());

        audioLetter.Play();
    }
}
