/*
 * Plays spider sounds in step with three Animator states on the same object. Jumping goes through
 * Play, while walking and running load their clips into dedicated sources 1 and 2. One-shot flags
 * fire each sound once per state entry and re-arm the other two. Clicks always trigger a random
 * animation.
 */
using UnityEngine;

public class Spider : Experience
{
    /// <summary>
    /// These hashes use short state names under the "Spider State" layer, unlike the other
    /// characters.
    /// </summary>
    private int spiderJump = Animator.StringToHash("Spider State.jump");
    private int spiderWalk = Animator.StringToHash("Spider State.walk");
    private int spiderRun = Animator.StringToHash("Spider State.run");
    private bool spiderInJump = true;
    private bool spiderInWalk = true;
    private bool spiderInRun = true;

    void Start ()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSpider();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == spiderJump && spiderInJump)
        {
            spiderInJump = false;
            spiderInRun = true;
            spiderInWalk = true;
             Play("spider_jumping");
        }
        else if (stateInfo.fullPathHash == spiderWalk && spiderInWalk)
        {
            spiderInWalk = false;
            spiderInRun = true;
            spiderInJump = true;
            sounds[1].clip = soundsHandler.GetSound("spider_walking");
            sounds[1].Play();
        }
        else if (stateInfo.fullPathHash == spiderRun && spiderInRun)
        {
            spiderInRun = false;
            spiderInWalk = true;
            spiderInJump = true;
            sounds[2].clip = soundsHandler.GetSound("spider_running");
            sounds[2].Play();
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }

    private void SetAudioSpider()
    {
        // Three sources are added because Update indexes sounds[1] and sounds[2] directly.
        AddAudioSources(this.gameObject, 3);
        sounds = GetComponents<AudioSource>();
        
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
