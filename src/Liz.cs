/*
 * Animates Liz through its first child's Animator, turns it toward the ARCamera object and plays a
 * random squeaky sound on each accepted click. A click is accepted only while the last frame's
 * state is idle, and it never repeats the previous animation id. Update only tracks the state
 * flags and plays nothing.
 */
using UnityEngine;

public class Liz : Experience
{

    int lizIdle = Animator.StringToHash("Liz State.liz_idle");
    int lizPopup = Animator.StringToHash("Liz State.liz_popup");
    int lizJumps = Animator.StringToHash("Liz State.liz_jumps");

    bool lizInIdle = true;
    bool lizInPopup = true;
    bool lizInJumps = true;

    CharacterLook look;
    int nr, lastN = -1;

    void Start()
    {

        // The Animator sits on child 0, not on this object, so the prefab needs at least one
        // child; Update skips its work while anim is null.
        anim = transform.GetChild(0).GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        AddLook();

        AddAudioSource();

    }

    void Update()
    {

        if (anim != null)
        {

            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == lizJumps && lizInJumps)
            {

                lizInPopup = true;
                lizInJumps = false;
                lizInIdle = true;

            }
            else if (stateInfo.fullPathHash == lizPopup && lizInPopup)
            {

                lizInPopup = false;
                lizInJumps = true;
                lizInIdle = true;

            }
            else if (stateInfo.fullPathHash == lizIdle && lizInIdle)
            {

                lizInPopup = true;
                lizInJumps = true;
                lizInIdle = false;

            }

        }

    }

	void OnMouseDown()
	{

        if (stateInfo.fullPathHash == lizIdle)
        {

            lizInIdle = false;

            // Random.Range(0, 2) gives 0 or 1, so once lastN is set the ids simply alternate, as
            // in 0, 1, 0 or 1, 0, 1.
            do
            {
                nr = Random.Range(0, 2);
            }
            while (lastN == nr);

            anim.SetInteger("id", nr);
            anim.SetTrigger("go");

            lastN = nr;

            // Integer Random.Range excludes 6, so the clip is one of effect_squeaky_0 to
            // effect_squeaky_5.
            PlayFromClip(soundsHandler.GetSound("effect_squeaky_" + Random.Range(0, 6)), 0f);

        }

    }

    public void AddLook()
    {

        look = gameObject.AddComponent<CharacterLook>();

        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;

    }

    void AddAudioSource()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixer(sounds[0], "Experience", "Character");

    }

}
