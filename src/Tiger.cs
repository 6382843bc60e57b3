/*
 * Drives the tiger character. A tap while idle starts a random animation, and Update polls the
 * Animator each frame and plays one random roar or run sound once on entry to those states. Walk
 * and idle have no sound but still re-arm the other flags.
 */
using UnityEngine;

public class Tiger: Experience
{
    // Animation's HasCode
    private int tigerIdle = Animator.StringToHash("Tiger State.tiger_idle");
    private int tigerRoar = Animator.StringToHash("Tiger State.tiger_roar");
    private int tigerWalk = Animator.StringToHash("Tiger State.title_walking");
    private int tigerRun = Animator.StringToHash("Tiger State.title_running");

    // Play animation control
    private bool tigerInIdle = true;
    private bool tigerInRoar = true;
    private bool tigerInWalk = true;
    private bool tigerInRun = true;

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

        if (stateInfo.fullPathHash == tigerRoar && tigerInRoar)
        {
            // Random.Range(1, 4) with ints gives 1, 2 or 3, picking tiger_roar_1 to tiger_roar_3.
            Play("tiger_roar_" + Random.Range(1, 4));
            tigerInRoar = false;
            tigerInIdle = true;
            tigerInRun = true;
            tigerInWalk = true;
        }
        else if (stateInfo.fullPathHash == tigerWalk && tigerInWalk)
        {
            tigerInWalk = false;
            tigerInIdle = true;
            tigerInRoar = true;
            tigerInRun = true;
        }
        else if (stateInfo.fullPathHash == tigerRun && tigerInRun)
        {
            Play("tiger_sounds_" + Random.Range(1,4));
            tigerInRun = false;
            tigerInIdle = true;
            tigerInRoar = true;
            tigerInWalk = true;
        }
        else if (stateInfo.fullPathHash == tigerIdle && tigerInIdle)
        {
            tigerInIdle = false;
            tigerInRoar = true;
            tigerInRun = true;
            tigerInWalk = true;
        }
    }
    
    void OnMouseDown()
    {
        // Taps are ignored unless the last Update saw idle.
        if (stateInfo.fullPathHash == tigerIdle)
        {
            tigerInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
            anim.SetTrigger("go");
        }
    }
    
    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
