/*
 * Animates a tappable dinosaur. A tap in the idle state sets a random animation id and fires "go",
 * and Update plays the roar, running or walking sound once when the animator enters that state.
 * Entering one of these states clears its own flag and re-arms the other two, so a sound plays
 * again only after a different state has sounded.
 */
using UnityEngine;

namespace ExperienceActors
{
    public class Dinosaur : Actor
    {
        private int dinoIdle = Animator.StringToHash("Dinosaur State.idle");
        private int dinoRoar = Animator.StringToHash("Dinosaur State.roar");
        private int dinoRun = Animator.StringToHash("Dinosaur State.run");
        private int dinoWalk = Animator.StringToHash("Dinosaur State.walk");
        private bool dinoInRoar = true;
        private bool dinoInRun = true;
        /// <summary>
        /// Starts false, unlike the other two flags, so the walk sound first plays only after a
        /// roar or run has been entered.
        /// </summary>
        private bool dinoInWalk;

        void Start()
        {
           // The Animator is read from this object itself, not from its first child as in the
           // other actors, so the prefab must carry it at its root.
           anim = GetComponent<Animator>();
           soundsHandler = GetComponent<SoundsHandler>();
           SetAudioSource();
        }

        void Update()
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == dinoRoar && dinoInRoar)
            {
                Play("dinosaur_sound");
                dinoInRoar = false;
                dinoInRun = true;
                dinoInWalk = true;
            }
            else if (stateInfo.fullPathHash == dinoRun && dinoInRun)
            {
                Play("dinosaur_running");
                dinoInRun = false;
                dinoInRoar = true;
                dinoInWalk = true;
            }
            else if (stateInfo.fullPathHash == dinoWalk && dinoInWalk)
            {
                Play("dinosaur_walking");
                dinoInWalk = false;
                dinoInRun = true;
                dinoInRoar = true;
            }
        }

        void OnMouseDown()
        {
            if (stateInfo.fullPathHash == dinoIdle)
            {
                anim.SetInteger("id", GetRandomAnimation(3));
                anim.SetTrigger("go");
            }
        }

        private void SetAudioSource()
        {
            AddAudioSources(gameObject,1);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }
    }
}
