/*
 * Plays spaceship sounds as its Animator, on the first child, moves among four tracked states, and
 * keeps a looping ambient clip on a second audio source. One-shot flags fire each state's sound
 * once per entry and re-arm the others. Clicks are accepted at any time; each picks a random
 * animation id and fires "go".
 */
using UnityEngine;

public class Spaceship : Experience
{
    private int spafly1 = Animator.StringToHash("Spaceship State.spaceship_fly_1");
    private int spaDown = Animator.StringToHash("Spaceship State.spaceship_down");
    private int spaUp = Animator.StringToHash("Spaceship State.spaceship_up");
    private int spaAbduction = Animator.StringToHash("Spaceship State.spaceship_abduction");
    private bool spaInFly1 = true;
    private bool spaInDown = true;
    private bool spaInUp = true;
    private bool spaInAbduction = true;

    void Start()
    {
        anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == spafly1 && spaInFly1)
        {
            spaInFly1 = false;
            spaInUp = true;
            spaInDown = true;
            spaInAbduction = true;
            Play("spaceship_fly_1");
        } 
        else if (stateInfo.fullPathHash == spaDown && spaInDown)
        {
            spaInFly1 = true;
            spaInUp = true;
            spaInDown = false;
            spaInAbduction = true;
            Play("spaceship_down");
        } 
        else if (stateInfo.fullPathHash == spaUp && spaInUp)
        {
            // Entering the up state plays no clip; it only re-arms the other three so their sounds
            // can fire again.
            spaInFly1 = true;
            spaInUp = false;
            spaInDown = true;
            spaInAbduction = true;
        } 
        else if (stateInfo.fullPathHash == spaAbduction && spaInAbduction)
        {
            spaInFly1 = true;
            spaInUp = true;
            spaInDown = true;
            spaInAbduction = false;
            Play("spaceship_ufo_1");
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }

    private void SetAudioSource()
    {
        // Index 1 is taken below for the looping ambient clip, so at least two sources must exist.
        AddAudioSources(this.gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        // The loop starts in Start and is never stopped here, so it runs for the life of the
        // object.
        sounds[1].clip = soundsHandler.GetSound("spaceship_environment"); ;
        sounds[1].loop = true;
        sounds[1].Play();
    }
}
