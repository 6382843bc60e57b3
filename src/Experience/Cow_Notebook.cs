/*
 * Plays the cow_name clip from a single audio source: once two seconds after Start, and again
 * without delay on every tap.
 */
using UnityEngine;

namespace ExperienceActors
{
    public class Cow_Notebook : Actor
    {
        void Start()
        {
            soundsHandler = GetComponent<SoundsHandler>();
            SetAudio();
            PlayCow(2);
        }

        public void OnMouseDown()
        {
            PlayCow();
        }

        /// <summary>
        /// d is a delay in seconds; the default of 0 plays the clip at once.
        /// </summary>
        private void PlayCow(int d = 0)
        {
            sounds[0].clip = soundsHandler.GetSound("cow_name");
            sounds[0].PlayDelayed(d);

        }

        private void SetAudio()
        {
            AddAudioSources(gameObject, 1);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }
    }
}
