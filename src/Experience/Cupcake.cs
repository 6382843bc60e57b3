/*
 * Animates a tappable cupcake. Each tap sets a random animation id and fires the "go" trigger, and
 * Update plays a sound once on entering the push or turn state. The two flags alternate, so the
 * push sound is armed again only after turn has sounded, and the turn sound only after push.
 */
using UnityEngine;

namespace ExperienceActors
{
    public class Cupcake : Actor
    {
        private int cupcakePush = Animator.StringToHash("Cupcake State.cupcake_push");
        private int cupcakeTurn = Animator.StringToHash("Cupcake State.cupcake_turn");
        private bool cupcakeInPush = true;
        private bool cupcakeInTurn = true;

        void Start()
        {
            anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
            soundsHandler = GetComponent<SoundsHandler>();
            SetAudioSource();
        }

        void Update()
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == cupcakePush && cupcakeInPush)
            {
                cupcakeInPush = false;
                cupcakeInTurn = true;
                Play("cupcake_effect_1");
                return;
            }

            if (stateInfo.fullPathHash == cupcakeTurn && cupcakeInTurn)
            {
                cupcakeInTurn = false;
                cupcakeInPush = true;
                // The turn sound is put on the second audio source directly rather than going
                // through Play.
                sounds[1].clip = soundsHandler.GetSound("cupcake_turn");
                sounds[1].Play();
            }
        }

        void OnMouseDown()
        {
            // Taps are accepted in any state, unlike the actors here that first check for an idle
            // state.
            anim.SetInteger("id", GetRandomAnimation(2));
            anim.SetTrigger("go");
        }

        private void SetAudioSource()
        {
            AddAudioSources(gameObject, 2);
            sounds = GetComponents<AudioSource>();
            SetAudioMixers(sounds, "Experience", "Character");
        }
    }
}
