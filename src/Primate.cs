/*
 * Plays the primate's sounds in step with the Animator on the first child. Update reads the
 * base-layer state and uses one flag per action state to play once on entry. Jump and crawl play
 * primate_sound_1 or 2, walk plays primate_talking and run plays primate_sound_3, and entering one
 * of them re-arms the others. Idle has no flag and is never handled in Update. A click while idle
 * sets a random type and fires go.
 */
using UnityEngine;

public class Primate : Experience
{
    private int monkeyIdle = Animator.StringToHash("Primate State.idle");
    private int monkeyWalk = Animator.StringToHash("Primate State.walk");
    private int monkeyRun = Animator.StringToHash("Primate State.run");
    private int monkeyCrawl = Animator.StringToHash("Primate State.crawl");
    private int monkeyJump = Animator.StringToHash("Primate State.jump");

    private bool monkeyInWalk = true;
    private bool monkeyInRun = true;
    /// <summary>
    /// Crawl starts disarmed, so a crawl entered before any other action state plays no sound; the
    /// other three start armed.
    /// </summary>
    private bool monkeyInCrawl = false;
    private bool monkeyInJump = true;
    // Use this for initialization
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == monkeyJump && monkeyInJump)
        {
            Play("primate_sound_" + Random.Range(1, 3));
            monkeyInJump = false;
            monkeyInWalk = true;
            monkeyInRun = true;
            monkeyInCrawl = true;
        }
        else if (stateInfo.fullPathHash == monkeyWalk && monkeyInWalk)
        {
            Play("primate_talking");
            monkeyInWalk = false;
            monkeyInJump = true;
            monkeyInRun = true;
            monkeyInCrawl = true;
        }
        else if (stateInfo.fullPathHash == monkeyRun && monkeyInRun)
        {
            Play("primate_sound_3");
            monkeyInRun = false;
            monkeyInJump = true;
            monkeyInWalk = true;
            monkeyInCrawl = true;
        }
        else if (stateInfo.fullPathHash == monkeyCrawl && monkeyInCrawl)
        {
            Play("primate_sound_" + Random.Range(1, 3));
            monkeyInCrawl = false;
            monkeyInRun = true;
            monkeyInJump = true;
            monkeyInWalk = true;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == monkeyIdle)
        {
            anim.SetInteger("type", GetRandomAnimation(4));
            anim.SetTrigger("go");
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience","Character");
    }
}
