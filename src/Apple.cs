/*
 * Gives a tappable apple one audio source and plays one of two bite clips per tap. Start also
 * enables its child Animator.
 */
using UnityEngine;

public class Apple: Letter
{
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        anim.enabled = true;
    }

    void OnMouseDown()
    {
        // Range(1, 3) yields 1 or 2.
        Play("apple_bite_" + UnityEngine.Random.Range(1,3));
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
