/*
 * Plays random sounds as the animator moves between idle, eating and wing flapping, and starts a
 * random animation on a click made while idle. Start adds four audio sources and gives each its
 * own clip. Update polls the base layer, and each matched state clears its own flag and sets the
 * other two. Entering idle plays one random source after 1.5 s, and entering wings plays one at
 * once and one after 2.5 s. Eating only re-arms the flags.
 */
using UnityEngine.Animations;
using UnityEngine;
using Random = UnityEngine.Random;

public class NNandu : Experience {

    private int nnanduIdle = Animator.StringToHash("NNandu State.nnandu_idle");
    private int nnanduEat = Animator.StringToHash("NNandu State.nnandu_eat");
    private int nnanduWings = Animator.StringToHash("NNandu State.nnandu_wings");

    private bool nnanduInIdle = true;
    private bool nnanduInEat = true;
    private bool nnanduInWings = true;

    void Start () {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioNNandu();
    }

    void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == nnanduIdle && nnanduInIdle)
        {
            nnanduInIdle = false;
            nnanduInEat = true;
            nnanduInWings = true;
            // Random.Range(0, 4) gives indexes 0 to 3, matching the four sources.
            sounds[Random.Range(0, 4)].PlayDelayed(1.5f);
        }
        else if (stateInfo.fullPathHash == nnanduEat && nnanduInEat)
        {
            nnanduInIdle = true;
            nnanduInEat = false;
            nnanduInWings = true;
        }
        else if (stateInfo.fullPathHash == nnanduWings && nnanduInWings)
        {
            nnanduInIdle = true;
            nnanduInEat = true;
            nnanduInWings = false;
            sounds[Random.Range(0, 4)].Play();
            // The two picks are independent, so the same source can be chosen for both.
            sounds[Random.Range(0, 4)].PlayDelayed(2.5f);
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == nnanduIdle)
        {
            // GetRandomAnimation(2) picks the id before the go trigger; only an idle animal
            // responds.
            anim.SetInteger("id", GetRandomAnimation(2));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioNNandu()
    {
        // Four sources are added because the clip assignments below index sounds[0] to sounds[3].
        AddAudioSources(this.gameObject, 4);
        sounds = GetComponents<AudioSource>();
        sounds[0].clip = soundsHandler.GetSound("nnandu_1");
        sounds[1].clip = soundsHandler.GetSound("nnandu_2");
        sounds[2].clip = soundsHandler.GetSound("nnandu_3");
        sounds[3].clip = soundsHandler.GetSound("nnandu_4");
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
