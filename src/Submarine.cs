/*
 * Controls the submarine character. Update plays a sound once on each entry into the periscope or
 * move states, OnMouseDown starts a random animation, and SetMove1 forces the animation with id 3.
 * Once SetMove1 has run, the sm flag moves sound playback from Update to OnMouseDown.
 */
using UnityEngine;

public class Submarine: Experience
{

    // Animation's HasCode
    private int subPeriscope = Animator.StringToHash("Submarine State.submarine_periscope");
    private int subMove1 = Animator.StringToHash("Submarine State.submarine_move_1");
    private int subMove2 = Animator.StringToHash("Submarine State.submarine_move_2");

    // Play animation control
    private bool subInPeriscope = true;
    private bool subInMove1 = true;
    private bool subInMove2 = true;
    
    /// <summary>
    /// Set only by SetMove1 and never cleared; while true, Update stays silent and each tap picks a
    /// sound itself.
    /// </summary>
    private bool sm = false;
    
    [HideInInspector]
    public bool playBackground = true;
    
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // A state's own flag is cleared when its sound plays and the other two are re-armed, so a
        // sound repeats only after a different one of these three states has been entered.
        if (stateInfo.fullPathHash == subPeriscope && subInPeriscope)
        {
            subInPeriscope = false;
            subInMove1 = true;
            subInMove2 = true;

            if (!sm)
            {
				Play("submarine_periscope");
            }
        }
        else if (stateInfo.fullPathHash == subMove1 && subInMove1)
        {
            subInMove1 = false;
            subInMove2 = true;
            subInPeriscope = true;
            
            if (!sm)
            {
                Play("submarine_sonar_1");
            }
        }
        else if (stateInfo.fullPathHash == subMove2 && subInMove2)
        {
            subInMove2 = false;
            subInMove1 = true;
            subInPeriscope = true;

            if (!sm)
            {
                Play("submarine_sonar_1");
            }
        }
    }
    
    public void SetMove1()
    {
        // SetMove1 can run before Start has assigned anim, so it fetches the Animator itself.
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
        
        sm = true;
        anim.SetInteger("id", 3);
        anim.SetTrigger("go");
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");

        if (sm)
        {
            // Range(0, 2) yields 0 or 1, choosing evenly between the two clips.
            int i = Random.Range(0, 2);
            Play(i == 0 ? "submarine_periscope" : "submarine_sonar_1");
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(gameObject, 2);

        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");

        if (playBackground)
        {
            // The looping background takes sounds[1], the second AudioSource on the object.
            sounds[1].clip = soundsHandler.GetSound("submarine_background");
            sounds[1].loop = true;
            sounds[1].Play();
        }
    }
}
