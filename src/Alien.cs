/*
 * Plays sounds for a tappable alien whose Animator sits on its first child. A tap picks a random
 * animation id and fires the "go" trigger, and Update plays one clip each time the alert or rotate
 * state is entered. The two flags take turns: entering alert disarms alert and rearms rotate, and
 * entering rotate does the reverse. This keeps each clip to one play per entry.
 */
using UnityEngine;

public class Alien: Experience
{
    private int alienAlert = Animator.StringToHash("Alien State.alien_alert");
    private int alienRotate = Animator.StringToHash("Alien State.alien_rotate");
    private bool alienInAlert = true;
    private bool alienInRotate = true;
    
    void Start()
    {
        anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSpider();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if(stateInfo.fullPathHash == alienAlert && alienInAlert == true)
        {
            alienInAlert = false;
            alienInRotate = true;
            // Integer Random.Range excludes its maximum, so this picks alien_effect_0 or
            // alien_effect_1.
            Play("alien_effect_" + UnityEngine.Random.Range(0, 2));
            return;
        } else if(stateInfo.fullPathHash == alienRotate && alienInRotate == true)
        {
            alienInRotate = false;
            alienInAlert = true;
            Play("alien_talk_1");
            return;
        }
    }

    void OnMouseDown()
    {
        anim.SetInteger("id",GetRandomAnimation(2));
        anim.SetTrigger("go");
    }

    /// <summary>
    /// Adds two sources. The second loops the idle clip at half volume.
    /// </summary>
    void SetAudioSpider()
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        sounds[1].clip = soundsHandler.GetSound("alien_idle_1");
        sounds[1].loop = true;
        sounds[1].volume = 0.5f;
        sounds[1].Play();
    }
}
