/*
 * Loads a clip named audio_name from Sounds/<upper-case language>/Companion/ in Resources into
 * this object's AudioSource. It plays the clip only when the source has playOnAwake set.
 */
using UnityEngine;

public class AudioMap : MonoBehaviour
{
    public string audio_name;
    private bool voiceCompanion = true;

    void Start()
    {
        string path = "Sounds/" + WelveLorInfo.instance.LANGUAGE_APP.ToUpper() + "/";
        if (voiceCompanion) path += "Companion/";
        else path += "Teacher/";

        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = Resources.Load(path + audio_name) as AudioClip;

        //Starts playing on startup
        if (audioSource.playOnAwake)
            audioSource.Play();
    }
}
