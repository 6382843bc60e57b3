/*
 * Plays the piano's sounds in step with its Animator. Each frame Update reads the base-layer state
 * and uses one flag per state, so each action happens once per entry. The sound state plays
 * piano_playing, each of the three touch-key states plays a random key clip, and entering any
 * state re-arms all the others. A click while idle sets a random id and fires go. At Start, one
 * AudioSource is added and music notes are attached to it.
 */
using UnityEngine;

public class Piano : Experience
{
    private int pianoIdle = Animator.StringToHash("Piano State.piano_idle");
    private int pianoSound = Animator.StringToHash("Piano State.piano_sound");
    private int pianoPTK1 = Animator.StringToHash("Piano State.piano_touch_key_1");
    private int pianoPTK2 = Animator.StringToHash("Piano State.piano_touch_key_2");
    private int pianoPTK3 = Animator.StringToHash("Piano State.piano_touch_key_3");

    private bool pianoInIdle = true;
    private bool pianoInSound = true;
    private bool pianoInPTK1 = true;
    private bool pianoInPTK2 = true;
    private bool pianoInPTK3 = true;
    // Use this for initialization
    void Start()
    {
        anim = transform.GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == pianoIdle && pianoInIdle)
        {
            // Idle plays nothing; entering it only re-arms the other states so that the next sound
            // or key state fires again.
            pianoInIdle = false;
            pianoInSound = true;
            pianoInPTK1 = true;
            pianoInPTK2 = true;
            pianoInPTK3 = true;
        }
        else if (stateInfo.fullPathHash == pianoSound && pianoInSound)
        {
            Play("piano_playing");
            pianoInSound = false;
            pianoInIdle = true;
            pianoInPTK1 = true;
            pianoInPTK2 = true;
            pianoInPTK3 = true;
        }
        else if (stateInfo.fullPathHash == pianoPTK1 && pianoInPTK1)
        {
            PlayKey();
            pianoInPTK1 = false;
            pianoInIdle = true;
            pianoInSound = true;
            pianoInPTK2 = true;
            pianoInPTK3 = true;
        }
        else if (stateInfo.fullPathHash == pianoPTK2 && pianoInPTK2)
        {
            PlayKey();
            pianoInPTK2 = false;
            pianoInIdle = true;
            pianoInSound = true;
            pianoInPTK1 = true;
            pianoInPTK3 = true;
        }
        else if (stateInfo.fullPathHash == pianoPTK3 && pianoInPTK3)
        {
            PlayKey();
            pianoInPTK3 = false;
            pianoInIdle = true;
            pianoInSound = true;
            pianoInPTK1 = true;
            pianoInPTK2 = true;
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == pianoIdle)
        {
            pianoInIdle = false;
            anim.SetInteger("id", GetRandomAnimation(4));
            anim.SetTrigger("go");
        }
    }

    private void PlayKey() {
        // The integer Random.Range excludes its upper bound, so the index runs from 1 to Count − 1
        // and slot 0 is never used as a key. With 5 sounds it picks 1 to 4. With one sound,
        // Range(1, 1) returns 1, the check below rejects it and nothing plays.
        int index = Random.Range(1, soundsHandler.sounds.Count);
        if (index <= soundsHandler.sounds.Count -1)
        {
            // The single source is reused, so a new key replaces the clip of the previous key.
            sounds[0].clip = soundsHandler.GetSound(index);
            sounds[0].Play();
        }
    }

    void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds,"Experience","Character");
        MusicNotes.addMusicNotes(this.gameObject, this.sounds, new Vector3(-0.25f, 4.25f, 0.23f), Vector3.zero);
    }
}
