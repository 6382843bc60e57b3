/*
 * Scales the button container by screen width when it starts. On request it loads a letter's
 * phonetic clip, trying name variants, and plays it only if one was found.
 */
using UnityEngine;

public class UIButtonPhoneticSound : MonoBehaviour
{
    public GameObject containerButton;
    public AudioSource audioSource;

    float scaler;

    private void Start()
    {
        // Widths up to and including 145 give 0.7, widths up to 200 give 0.8, and wider screens
        // give 1.0. For example, a width of 170 yields 0.8.
        if (WelveLorInfo.screenWidth <= 145.0f)
        {
            scaler = 0.7f;
        }
        else if (WelveLorInfo.screenWidth >= 145.0f && WelveLorInfo.screenWidth <= 200)
        {
            scaler = 0.8f;
        }
        else
        {
            scaler = 1.0f;
        }

        containerButton.transform.localScale = new Vector3(scaler, scaler, scaler);
    }

    public void SetLetterSound(string l)
    {
        // The lowercased letter is tried as is, then with "_1", then with "_2". The first lookup
        // that returns a clip wins; if all three fail, the clip stays null.
        l = l.ToLower();
        audioSource.clip = new Experience().GetAudioClipAlphabetPhonetic(l);

        if(audioSource.clip == null)
        {
            audioSource.clip = new Experience().GetAudioClipAlphabetPhonetic(l + "_1");
        }

        if(audioSource.clip == null)
        {
            audioSource.clip = new Experience().GetAudioClipAlphabetPhonetic(l + "_2");
        }
    }

    public void PlayFoneticSoundLetter()
    {
        // Playing does nothing until SetLetterSound has found a clip.
        if (audioSource.clip != null)
        {
            audioSource.Play();
        }
    }
}
