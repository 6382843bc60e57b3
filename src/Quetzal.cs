/*
 * Plays the quetzal's sounds in step with the Animator on the first child. Update reads the
 * base-layer state and handles each entry once through a flag: flying plays quetzal_sound_2,
 * spinning plays quetzal_sound_1, and idle only re-arms the others. A click while idle starts a
 * random animation. SetFlying lets other code start flight with id 4, and it fetches the Animator
 * itself if Start has not run yet.
 */
using UnityEngine;

public class Quetzal : Experience
{
    private int quetzalIdle = Animator.StringToHash("Quetzal State.quetzal_idle");
    private int quetzalFlying = Animator.StringToHash("Quetzal State.quetzal_flying");
    private int quetzalSpinning = Animator.StringToHash("Quetzal State.quetzal_spinning");

    private bool quetzalInIdle = true;
    private bool quetzalInFlying = true;
    private bool quetzalInSpinning = true;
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
        if (anim != null)
        {
            if (stateInfo.fullPathHash == quetzalIdle && quetzalInIdle)
            {
                quetzalInIdle = false;
                quetzalInFlying = true;
                quetzalInSpinning = true;
            }
            else if (stateInfo.fullPathHash == quetzalFlying && quetzalInFlying)
            {
                Play("quetzal_sound_2");
                quetzalInFlying = false;
                quetzalInIdle = true;
                quetzalInSpinning = true;
            }
            else if (stateInfo.fullPathHash == quetzalSpinning && quetzalInSpinning)
            {
                Play("quetzal_sound_1");
                quetzalInSpinning = false;
                quetzalInFlying = true;
                quetzalInIdle = true;
            }
        }
    }

    public void SetFlying() {
        if (anim == null)
        {
            // SetFlying may be called before Start, so the Animator is looked up here when it is
            // not yet set.
            anim = transform.GetChild(0).GetComponent<Animator>();
        }
        if (anim != null)
            {
                // Clearing the flag means that, if idle has already been handled, this forced
                // flight plays no sound, because only entering another state re-arms it.
                quetzalInFlying = false;
                anim.SetInteger("id", 4);
                anim.SetTrigger("go");
            }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == quetzalIdle)
        {
            quetzalInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(3));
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
