/*
 * Starts a random monkey animation on a click made while idle, and plays a sound each time the
 * animator enters jump, walk, run or crawl. Update polls the base layer and stores the state for
 * OnMouseDown. Each matched state clears its own flag and sets the other three, so its sound plays
 * once per entry until a different state is matched.
 */
using UnityEngine;

public class Monkey : Experience {

    private int monkeyIdle = Animator.StringToHash("Monkey State.idle");
    private int monkeyWalk = Animator.StringToHash("Monkey State.walk");
    private int monkeyRun = Animator.StringToHash("Monkey State.run");
    private int monkeyCrawl = Animator.StringToHash("Monkey State.crawl");
    private int monkeyJump = Animator.StringToHash("Monkey State.jump");

    private bool monkeyInWalk = true;
    private bool monkeyInRun = true;
    private bool monkeyInJump = true;
    /// <summary>
    /// Unlike the others, the crawl flag starts false, so crawl gets no sound until jump, walk or
    /// run has been matched once.
    /// </summary>
    private bool monkeyInCrawl = false;
    
    void Start () {
        anim = transform.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
    
    void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == monkeyJump && monkeyInJump)
        {
            // Random.Range(1, 3) gives monkey_sound_1 or monkey_sound_2; the run branch uses
            // monkey_sound_3.
            Play("monkey_sound_" + Random.Range(1,3));
            monkeyInJump = false;

            monkeyInWalk = true;
            monkeyInRun = true;
            monkeyInCrawl = true;
        }
        else if (stateInfo.fullPathHash == monkeyWalk && monkeyInWalk)
        {
            // Walking plays a fixed talking clip instead of a numbered one.
            Play("monkey_talking");
            monkeyInWalk = false;

            monkeyInJump = true;
            monkeyInRun = true;
            monkeyInCrawl = true;
        }
        else if (stateInfo.fullPathHash == monkeyRun && monkeyInRun)
        {
            Play("monkey_sound_3");
            monkeyInRun = false;

            monkeyInJump = true;
            monkeyInWalk = true;
            monkeyInCrawl = true;

        }
        else if (stateInfo.fullPathHash == monkeyCrawl && monkeyInCrawl)
        {
            Play("monkey_sound_" + Random.Range(1, 3));
            monkeyInCrawl = false;  

            monkeyInRun = true;
            monkeyInJump = true;
            monkeyInWalk = true;
        }
    }
    
    void OnMouseDown()
    {
        // Clicks are ignored unless the monkey is idle.
        if (stateInfo.fullPathHash == monkeyIdle)
        {
            // This controller reads the "type" parameter rather than "id"; GetRandomAnimation(4)
            // picks the value.
            anim.SetInteger("type", GetRandomAnimation(4));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
