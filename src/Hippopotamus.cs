/*
 * Runs a hippo character that alternates between a walk state and an open-mouth state. Start
 * caches the Animator and sound lookup, sets up two mixer-routed audio sources and starts a talk
 * sound. Update watches the base layer each frame. Entering open-mouth plays the mouth clip on
 * source 0, and entering either state tries a talk clip on source 1. A click sends a random
 * animation id and the "go" trigger.
 */
using UnityEngine;

public class Hippopotamus : Experience
{
    int hippoWalk        = Animator.StringToHash("Hippo State.hippo_walk_around");
    int hippoOpenMouth   = Animator.StringToHash("Hippo State.hippo_open_mouth");

    bool hippoInWalk         = true;
    bool hippoInOpenMouth    = true;

    void Start()
    {
        anim = this.GetComponent<Animator>();
        soundsHandler = this.GetComponent<SoundsHandler>();
        SetAudioHippo();
        PlayTalkHippo();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The flags alternate like a latch, so each state's sounds fire once per entry rather than
        // every frame it stays active.
        if (stateInfo.fullPathHash == hippoWalk && hippoInWalk)
        {
            hippoInWalk = false;
            hippoInOpenMouth = true;

            PlayTalkHippo();
        }

        if (stateInfo.fullPathHash == hippoOpenMouth && hippoInOpenMouth)
        {
            hippoInWalk = true;
            hippoInOpenMouth = false;

            sounds[0].clip = soundsHandler.GetSound("hippopotamus_open_mouth");
            sounds[0].Play();

            PlayTalkHippo();
        }
    }

    void OnMouseDown()
    {
        // change animation
        anim.SetInteger("id", GetRandomAnimation(2));
        anim.SetTrigger("go");
    }

    void SetAudioHippo()
    {
        this.AddAudioSources(this.gameObject, 2);

        sounds = this.GetComponents<AudioSource>();
        
        this.SetAudioMixers(sounds, "Experience", "Character");
    }

    void PlayTalkHippo()
    {
        // Integer Random.Range excludes its upper bound, so i is 1 or 2, selecting
        // hippopotamus_talk_effect_1 or hippopotamus_talk_effect_2.
        int i = UnityEngine.Random.Range(1, 3);

        // If a talk clip is still playing, the new random pick is dropped rather than cutting it
        // off.
        if (!sounds[1].isPlaying)
        {
            sounds[1].clip = soundsHandler.GetSound("hippopotamus_talk_effect_" + i);
            sounds[1].Play();
        }
    }
}
