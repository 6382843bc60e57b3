/*
 * Animates and voices a character whose Animator sits on its first child, and turns it toward the
 * AR camera. Update only records entry into three tracked states with one-shot flags.
 * PlayInteraction is called on a click here or from Sonix_FlyCat. It chooses a new animation id,
 * whose range depends on the current state and which never equals the previous id, and then plays
 * a random squeak. Start adds the CharacterLook and one audio source.
 */
using UnityEngine;

public class Sonix : Experience
{
    private int sonixHi = Animator.StringToHash("Sonix State.sonix_hi");
    private int sonixFlyIdle = Animator.StringToHash("Sonix State.sonix_fly_idle");
    private int sonixMusic = Animator.StringToHash("Sonix State.sonix_music");
    private bool sonixInHi = true;
    private bool sonixInFlyIdle = true;
    private bool sonixInMusic = true;
    private CharacterLook look;
    private int nr;
    private int lastN = -1;

    void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        AddLook();
        AddAudioSource();
    }

    void Update()
    {
        // Skips the frame when no Animator was found on the first child.
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == sonixHi && sonixInHi)
            {
                sonixInHi = false;
                sonixInMusic = true;
                sonixInFlyIdle = true;
            }
            else if (stateInfo.fullPathHash == sonixFlyIdle && sonixInFlyIdle)
            {
                sonixInFlyIdle = false;
                sonixInHi = true;
                sonixInMusic = true;
            }
            else if (stateInfo.fullPathHash == sonixMusic && sonixInMusic)
            {
                sonixInMusic = false;
                sonixInHi = true;
                sonixInFlyIdle = true;
            }
        }
    }

    void OnMouseDown()
    {
        PlayInteraction();
    }

    public void PlayInteraction()
    {
        if (stateInfo.fullPathHash == sonixHi)
        {
            sonixInHi = false;
            // Range(0, 2) gives 0 or 1, and the loop rejects lastN, so ids alternate: after 0
            // comes 1. On the first call lastN is -1, so either may come.
            do { nr = Random.Range(0, 2); } while (lastN == nr);
            anim.SetInteger("id", nr);
            anim.SetTrigger("go");
            lastN = nr;
        }
        else if (stateInfo.fullPathHash == sonixFlyIdle)
        {
            sonixInFlyIdle = false;
            // Here ids are 2 or 3. lastN is shared with the greeting branch, so after id 1 both 2
            // and 3 are allowed.
            do { nr = Random.Range(2, 4); } while (lastN == nr);
            anim.SetInteger("id", nr);
            anim.SetTrigger("go");
            lastN = nr;
        }
        // The squeak plays on every call, even when neither state matched and no animation fired;
        // Range(0, 6) picks effect_squeaky_0 through effect_squeaky_5.
        PlayFromClip(soundsHandler.GetSound("effect_squeaky_" + Random.Range(0, 6)), 0f);
    }

    public void AddLook()
    {
        look = gameObject.AddComponent<CharacterLook>();
        // GameObject.Find returns null if no active object named "ARCamera" exists.
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    private void AddAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0],"Experience", "Character");
    }


}
