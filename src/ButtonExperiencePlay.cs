/*
 * Holds one audio clip for a button. Assigning a clip plays it after a one-second delay, and
 * clicking the object replays it at once, stopping any playback already running.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonExperiencePlay : MonoBehaviour
{
    public AudioSource audioButton;

    public void SetAudio(AudioClip c)
    {
        if(audioButton != null)
        {
            audioButton.clip = c;
            PlayButton(true);            
        }
    }

    public void OnMouseDown()
    {
        PlayButton(false);
    }

    public void PlayButton(bool delay = false)
    {
        if (audioButton != null)
        {
            if (audioButton.isPlaying) audioButton.Stop();

            if (audioButton.clip != null)
            {
                if (delay) audioButton.PlayDelayed(1f); 
                else audioButton.Play();
            }
        }
    }
}
