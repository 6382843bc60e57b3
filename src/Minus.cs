using UnityEngine;

/// <summary>
/// The minus symbol of the AR experience: touching it says its name, "subtraction".
/// </summary>
public class Minus : Experience
{
    void Start()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }

    private void OnMouseDown()
    {
        sounds[0].clip = GetExperienceNameAudio("subtraction");
        sounds[0].Play();
    }
}
