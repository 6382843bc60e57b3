/*
 * Drives Piti's reaction to clicks. The Animator lives on the first child. Update follows its
 * base-layer state with one flag per state, clears a flag when its state is entered and re-arms it
 * when another state is entered, and plays nothing itself. A click while idle picks animation id 0
 * or 1, never the same as the last click, fires go and plays one of six squeaky clips. At Start a
 * CharacterLook is added so that Piti turns toward the ARCamera.
 */
using UnityEngine;

public class Piti : Experience
{
    private int pitiIdle = Animator.StringToHash("Piti State.piti_idle");
    private int pitiPopup = Animator.StringToHash("Piti State.piti_popup");
    private int pitiJumps = Animator.StringToHash("Piti State.piti_jumps");

    private bool pitiInIdle = true;
    private bool pitiInPopup = true;
    private bool pitiInJumps = true;
    private CharacterLook look;
    private int nr;
    private int lastN = -1;
    // Use this for initialization
    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        AddLook();
        AddAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        // The Animator is taken from the first child, so Update checks for null before reading it.
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == pitiJumps && pitiInJumps)
            {
                pitiInPopup = true;
                pitiInJumps = false;
                pitiInIdle = true;
            }
            else if (stateInfo.fullPathHash == pitiPopup && pitiInPopup)
            {
                pitiInPopup = false;
                pitiInJumps = true;
                pitiInIdle = true;
            }
            else if (stateInfo.fullPathHash == pitiIdle && pitiInIdle)
            {
                pitiInPopup = true;
                pitiInJumps = true;
                pitiInIdle = false;
            }
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == pitiIdle)
        {
            pitiInIdle = false;
            // Random.Range(0, 2) yields only 0 or 1, so the loop makes the ids alternate: after 0
            // it must pick 1. Because lastN starts at −1, the first pick is accepted at once.
            do
            {
                nr = Random.Range(0, 2);
            } while (lastN == nr);
            anim.SetInteger("id", nr);
            anim.SetTrigger("go");
            lastN = nr;
            // Clip numbers run from 0 to 5, since the upper bound of 6 is excluded.
            PlayFromClip(soundsHandler.GetSound("effect_squeaky_"+Random.Range(0, 6)), 0.0f);
        }
    }

    public void AddLook() {
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    private void AddAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        // Only sounds[0] is routed to the mixer; any other AudioSource already on the object keeps
        // its own routing.
        SetAudioMixer(sounds[0],"Experience","Character");
    }
}
