/*
 * Plays a sound each time the cat's Animator enters one of four states, and lets clicks trigger a
 * random animation. Update reads the state each frame. Each flag lets its state's sound play once
 * on entry, and entering a tracked state re-arms the other three.
 */
using UnityEngine;



public class Cat : Experience
{
    private int catJump = Animator.StringToHash("Cat State.cat_jump");
    private int catSit = Animator.StringToHash("Cat State.cat_sit");
    private int catEating = Animator.StringToHash("Cat State.cat_eating");
    private int catScratch = Animator.StringToHash("Cat State.cat_scratch");
    private bool catInJump = true;
    private bool catInSit = true;
    private bool catInEating = true;
    private bool catInScratch = true;


    private void Start()
    {
        // The Animator is on the first child.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    private void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == catJump && catInJump)
        {
            catInJump = false;
            // The sounds map as follows: jump plays cat_run, sit plays cat_idle, eating plays
            // cat_sniff, and scratch plays cat_bite. Going jump then sit plays cat_run then
            // cat_idle, while staying in jump plays cat_run once.
            catInSit = catInEating = catInScratch = true;
            Play("cat_run");
        }
        else if (stateInfo.fullPathHash == catSit && catInSit)
        {
            catInSit = false;
            catInJump = catInEating = catInScratch = true;
            Play("cat_idle");
        }
        else if (stateInfo.fullPathHash == catEating && catInEating)
        {
            catInEating = false;
            catInJump = catInSit = catInScratch = true;
            Play("cat_sniff");
        }
        else if (stateInfo.fullPathHash == catScratch && catInScratch)
        {
            catInScratch = false;
            catInJump = catInSit = catInEating = true;
            Play("cat_bite");
        }
    }
    private void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
    private void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(4));
        anim.SetTrigger("go");
    }
}
