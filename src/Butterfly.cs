/*
 * Plays a flying sound when the butterfly's Animator enters its fly or fly-turn state, and lets
 * clicks trigger a random animation. Update checks the current state each frame. The three flags
 * make each state's action fire once on entry, and entering any tracked state re-arms the other
 * two.
 */
using UnityEngine;

public class Butterfly : Experience
{
    private int butterflyFeeding = Animator.StringToHash("Butterfly State.butterfly_feeding");
    private int butterflyFly = Animator.StringToHash("Butterfly State.butterfly_fly");
    private int butterflyFlyTurn = Animator.StringToHash("Butterfly State.butterfly_fly_turn");
    /// <summary>
    /// True means the state's action may fire. Entering a state clears that state's own flag.
    /// </summary>
    private bool butterflyInFeeding = true;
    private bool butterflyInFly = true;
    private bool butterflyInFlyTurn = true;


    private void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    private void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == butterflyFeeding && butterflyInFeeding)
        {
            butterflyInFeeding = false;
            butterflyInFly = true;
            butterflyInFlyTurn = true;
        }
        else if (stateInfo.fullPathHash == butterflyFly && butterflyInFly)
        {
            // Fires once per entry. Going fly, then fly_turn, then fly plays the sound three
            // times, while staying in fly for many frames plays it once.
            Play("butterfly_fly");
            butterflyInFly = false;
            butterflyInFeeding = true;
            butterflyInFlyTurn = true;
        }else if (stateInfo.fullPathHash == butterflyFlyTurn && butterflyInFlyTurn)
        {
            Play("butterfly_fly");
            butterflyInFlyTurn = false;
            butterflyInFeeding = true;
            butterflyInFly = true;
        }
    }
    private void OnMouseDown()
    {
        // Sets the id parameter and then fires the go trigger, passing 3 as the number of choices.
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }
    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
