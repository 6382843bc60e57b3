/*
 * Animates a tappable dog with seven tracked animator states. Every tap sets an id from
 * GetRandomAnimation(7) and fires "go", and Update plays one sound each time the animator enters a
 * tracked state. Each state has its own flag: entering a state clears its flag and re-arms all six
 * others, so one state cannot sound twice in a row without another tracked state in between. Jump,
 * woof, standing on two legs and tail biting use a random bark, while idle sit, roll and curious
 * have fixed clips.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace ExperienceActors
{
    public class Dog : Actor
    {
        private int dogJump = Animator.StringToHash("Dog State.p_dog_jump");
        private int dogIdleSit = Animator.StringToHash("Dog State.p_dog_idle_sit");
        private int dogWoof = Animator.StringToHash("Dog State.p_dog_woof");
        private int dogRoll = Animator.StringToHash("Dog State.p_dog_roll");
        private int dogCurious = Animator.StringToHash("Dog State.p_dog_curious");
        private int dogUpTwoLegs = Animator.StringToHash("Dog State.p_dog_up_two_legs");
        private int dogBiteTail = Animator.StringToHash("Dog State.p_dog_bite_tail");

        /// <summary>
        /// All flags start true, so the first entry into each state plays its sound.
        /// </summary>
        private bool dogInJump = true;
        private bool dogInIdleSit = true;
        private bool dogInWoof = true;
        private bool dogInRoll = true;
        private bool dogInCurious = true;
        private bool dogInUpTwoLegs = true;
        private bool dogInBiteTail = true;

        void Start()
        {
            anim = transform.GetChild(0).GetComponent<Animator>();
            soundsHandler = GetComponent<SoundsHandler>();
            SetAudioSource();
        }

        void Update()
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == dogJump && dogInJump)
            {
                dogInJump = false;
                dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
                PlayGuaoDog();
            }
            else if (stateInfo.fullPathHash == dogIdleSit && dogInIdleSit)
            {
                dogInIdleSit = false;
                dogInJump = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
                Play("dog_idle_1");
            }
            else if (stateInfo.fullPathHash == dogWoof && dogInWoof)
            {
                dogInWoof = false;
                dogInJump = dogInIdleSit = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
                PlayGuaoDog();
            }
            else if (stateInfo.fullPathHash == dogRoll && dogInRoll)
            {
                dogInRoll = false;
                dogInJump = dogInIdleSit = dogInWoof = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
                // The roll state plays the dog_bite_tail_1 clip, while the bite-tail state below
                // plays a random bark.
                Play("dog_bite_tail_1");
            }
            else if (stateInfo.fullPathHash == dogCurious && dogInCurious)
            {
                dogInCurious = false;
                dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInUpTwoLegs = dogInBiteTail = true;
                Play("dog_curious_1");
            }
            else if (stateInfo.fullPathHash == dogUpTwoLegs && dogInUpTwoLegs)
            {
                dogInUpTwoLegs = false;
                dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInBiteTail = true;
                PlayGuaoDog();
            }
            else if (stateInfo.fullPathHash == dogBiteTail && dogInBiteTail)
            {
                dogInBiteTail = false;
                dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = true;
                PlayGuaoDog();
            }
        }

        private void SetAudioSource()
        {
            AddAudioSources(gameObject, 1);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }

        /// <summary>
        /// Random.Range with int bounds excludes 6, so this picks one of dog_0 to dog_5.
        /// </summary>
        private void PlayGuaoDog()
        {
            Play("dog_" + Random.Range(0, 6));
        }

        /// <summary>
        /// Taps are not gated on the current state, so a tap sets a new id and trigger whatever the
        /// dog is doing.
        /// </summary>
        void OnMouseDown()
        {
            anim.SetInteger("id", GetRandomAnimation(7));
            anim.SetTrigger("go");
        }
    }
}
