/*
 * Drives a tappable cow. A tap while the animator is in cow_idle sets a random id and fires the
 * "go" trigger, and Update watches which state layer 0 is in, playing the matching sound once per
 * entry. Each per-state flag is cleared when its sound plays and set again when another state's
 * sound plays, so eating, running or walking cannot sound twice in a row without a different one
 * in between. Start adds two audio sources and plays a random moo on the second one after a short
 * delay.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ExperienceActors
{
    public class Cow : Actor
    {
        private int cowIdle = Animator.StringToHash("Cow State.cow_idle");
        private int cowEating = Animator.StringToHash("Cow State.cow_eating");
        private int cowRunning = Animator.StringToHash("Cow State.cow_running");
        private int cowWalking = Animator.StringToHash("Cow State.cow_walking");
        private bool cowInIdle = true;
        private bool cowInEating = true;
        private bool cowInRunning = true;
        private bool cowInWalking = true;

        void Start()
        {
            anim = transform.GetChild(0).GetComponent<Animator>();
            soundsHandler = GetComponent<SoundsHandler>();
            SetAudioSource();
            // Random.Range with int bounds excludes the maximum, so this picks cow_sound_1 to
            // cow_sound_4, and the delay on the next line is always 1 second.
            sounds[1].clip = soundsHandler.GetSound("cow_sound_" + Random.Range(1, 5));
            sounds[1].PlayDelayed(Random.Range(1,2));
        }

        void Update()
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == cowEating && cowInEating)
            {
                // Eating picks cow_sound_1 or cow_sound_2, since the upper bound 3 is excluded;
                // the walking branch's Range(3, 4) always yields cow_sound_3.
                Play("cow_sound_" + Random.Range(1, 3));
                cowInEating = false;
                cowInRunning = true;
                cowInWalking = true;
            }
            else if (stateInfo.fullPathHash == cowRunning && cowInRunning)
            {
                Play("cow_running");
                cowInRunning = false;
                cowInEating = true;
                cowInWalking = true;
            }
            else if (stateInfo.fullPathHash == cowWalking && cowInWalking)
            {
                Play("cow_sound_" + Random.Range(3, 4));
                cowInWalking = false;
                cowInEating = true;
                cowInRunning = true;
            }
            else if (stateInfo.fullPathHash == cowIdle && !cowInIdle)
            {
                cowInIdle = true;
            }
        }

        void OnMouseDown()
        {
            if (stateInfo.fullPathHash == cowIdle)
            {
                cowInIdle = false;
                anim.SetInteger("id", GetRandomAnimation(3));
                anim.SetTrigger("go");
            }
        }

        private void SetAudioSource()
        {
            AddAudioSources(gameObject, 2);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }
    }
}
