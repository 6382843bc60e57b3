/*
 * Animates the yeti on a tap and plays matching sounds. Update reads the Animator's current state
 * and plays a random roar once on entering Hello and the jump sound once on entering Jump. While
 * Jump is current it advances timed events that fire two dust particle systems. A tap in Idle
 * triggers a random animation id.
 */
using UnityEngine;

public class Yeti : Experience
{
    int yetiIdle = Animator.StringToHash("Yeti State.yeti_idle");
    int yetiHello = Animator.StringToHash("Yeti State.yeti_hello");
    int yetiJump = Animator.StringToHash("Yeti State.yeti_jump");
    /// <summary>
    /// These two latches alternate, so each state's sound plays once per entry.
    /// </summary>
    bool yetiInHello = true;
    bool yetiInJump = true;
    /// <summary>
    /// Indexes 0 and 1 are roars; index 2 is the jump sound.
    /// </summary>
    private string [] nameSounds = { "yeti_roar_1", "yeti_roar_2", "yeti_jump" };

    private AnimationStateEvents jumpEvents;
    private ParticleSystem ps1;
    private ParticleSystem ps2;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioYeti();

        // Requires children named JumpDust1 and JumpDust2 that carry ParticleSystem components.
        ps1 = transform.Find("JumpDust1").GetComponent<ParticleSystem>();
        ps2 = transform.Find("JumpDust2").GetComponent<ParticleSystem>();

        jumpEvents = new AnimationStateEvents(anim, yetiJump);
        jumpEvents.AddEvent(1.6666666f, OnJump);
        jumpEvents.AddEvent(3.0416667f, OnJump);
        jumpEvents.AddEvent(4.9583335f, OnJump);
    }

    // Update is called once per frame
    void Update ()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == yetiHello && yetiInHello)
        {
            yetiInHello = false;
            yetiInJump = true;

            // Random.Range(0, 2) excludes 2, so only a roar is picked here.
            Play(nameSounds[Random.Range(0, 2)]);

        }else if(stateInfo.fullPathHash == yetiJump && yetiInJump)
        {
            yetiInJump = false;
            yetiInHello = true;

            Play(nameSounds[2]);
        }

        // The timed events only advance while the Jump state is current.
        if (stateInfo.fullPathHash == yetiJump)
            jumpEvents.Update();
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == yetiIdle)
        {
            anim.SetInteger("id", GetRandomAnimation(2));
            anim.SetTrigger("go");
        }
    }

    void OnJump(UnityEngine.Object param)
    {
        ps1.Play();
        ps2.Play();
    }

    void SetAudioYeti()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");
    }
}
