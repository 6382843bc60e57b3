/*
 * Loops the diplodocus_walk clip on a second audio source from Start, and on each tap plays one of
 * three diplodocus sounds, never the same one twice in a row.
 */
using UnityEngine;

namespace ExperienceActors
{
    public class Diplodocus : Actor
    {
        int nr;
        int lastN = -1;

        void Start()
        {
            anim = transform.GetChild(0).GetComponent<Animator>();
            soundsHandler = GetComponent<SoundsHandler>();
            AddAudioSource();
        }


        void OnMouseDown()
        {
            // Range(1, 4) yields 1 to 3 and is rolled again until it differs from lastN, which
            // starts at -1; after a 2, for example, the next tap gives 1 or 3.
            do
            {
                nr = Random.Range(1, 4);
            } while (lastN == nr);

            Play("diplodocus_sound_" + nr);
            lastN = nr;
        }

        private void AddAudioSource()
        {
            AddAudioSources(gameObject, 2);
            sounds = GetComponents<AudioSource>();
            SetAudioMixer(sounds[0], "Experience", "Character");
            sounds[0].volume = 0.6f;

            sounds[1].clip = soundsHandler.GetSound("diplodocus_walk");
            if (sounds[1].clip != null)
            {
                sounds[1].loop = true;
                sounds[1].Play();
            }
        }
    }
}
