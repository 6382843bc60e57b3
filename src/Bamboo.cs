/*
 * Gives a tappable bamboo two audio sources and plays one of seven random clips per tap.
 */
using UnityEngine;

public class Bamboo: Experience
{
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void OnMouseDown()
    {
        // Range(1, 8) yields clips 1 to 7.
        PlaySound("bamboo_sound_" + Random.Range(1, 8));
    }

    void PlaySound(string s)
    {
        // The first source is used through Play when it is silent. If it is busy, the clip is
        // loaded onto the second source, and if both are busy the tap makes no sound.
        if(sounds[0].isPlaying == false)
        {
            Play(s);
        }else
        {
            if(sounds[1].isPlaying == false)
            {
                sounds[1].clip = soundsHandler.GetSound(s);
                sounds[1].Play();
            }
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
