/*
 * Drives the star character. Update polls the Animator's current state every frame and plays that
 * state's sound once per entry, OnMouseDown triggers a random animation, and Start wires up the
 * animator, the sounds and optional eye tracking. Update does nothing until anim has been set.
 */
using UnityEngine;

public class Star : Experience {
    // Animation's HasCode
    private int starIdle = Animator.StringToHash("Star State.star_idle");
    private int starPulse = Animator.StringToHash("Star State.star_pulse");
    private int starRotateLeft = Animator.StringToHash("Star State.star_rotate_left");
    private int starRotateRight = Animator.StringToHash("Star State.star_rotate_right");
    private int starMove1 = Animator.StringToHash("Star State.star_move_1");
    private int starAppear = Animator.StringToHash("Star State.star_appear");

    // Play animation control
    private bool starInIdle = true;
    private bool starInPulse = true;
    private bool starInRotateLeft = true;
    private bool starInRotateRight = true;
    private bool starInMove1 = true;
    private bool starInAppear = true;
    
    [HideInInspector]
    public CompanionEyes eyes;
    
    // Use this for initialization
    void Start()
    {
        // The Animator lives on the first child, not on this object, so the child order of the
        // prefab matters.
        GameObject child = transform.GetChild(0).gameObject;

        anim = child.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        
        GameObject arCamera = GameObject.Find("ARCamera");
        // Eye tracking is set up only when a scene object named ARCamera exists; otherwise eyes
        // stays null.
        if (arCamera != null)
        {
            eyes = GetComponent<CompanionEyes>();
            eyes.SetEyesTarget(arCamera);
        }
        
        SetAudioSource();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (anim == null)
        {
            return;
        }
        
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == starAppear && starInAppear)
        {
            starInAppear = false;
            starInIdle = starInPulse = starInRotateLeft = starInRotateRight = starInMove1 = true;
            Play("star_appear");
        }
        else if (stateInfo.fullPathHash == starMove1 && starInMove1)
        {
            starInMove1 = false;
            starInIdle = starInPulse = starInRotateLeft = starInRotateRight = starInAppear = true;
            Play("star_move_1");
        }
        else if (stateInfo.fullPathHash == starPulse && starInPulse)
        {
            starInPulse = false;
            starInIdle = starInRotateLeft = starInRotateRight = starInMove1 = starInAppear = true;
            Play("star_pulse");
        }
        else if (stateInfo.fullPathHash == starRotateRight && starInRotateRight)
        {
            starInRotateRight = false;
            starInIdle = starInPulse = starInRotateLeft = starInMove1 = starInAppear = true;
            Play("star_rotate_right");
        }
        else if (stateInfo.fullPathHash == starRotateLeft && starInRotateLeft)
        {
            starInRotateLeft = false;
            starInIdle = starInPulse = starInRotateRight = starInMove1 = starInAppear = true;
            Play("star_rotate_left");
        }
        else if (stateInfo.fullPathHash == starIdle && starInIdle)
        {
            starInIdle = false;
            // Idle has no sound; entering it only re-arms the other flags.
            starInPulse = starInRotateLeft = starInRotateRight = starInMove1 = starInAppear = true;
        }
    }
    
    void OnMouseDown()
    {
        // Random.Range with ints excludes the upper bound, so id is 0 to 3.
        anim.SetInteger("id", Random.Range(0, 4));
        anim.SetTrigger("go");
    }
    
    void SetAudioSource()
    {
        AddAudioSources(gameObject, 1);

        // sounds is read back from the object after AddAudioSources, so it holds every AudioSource
        // the object has.
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
