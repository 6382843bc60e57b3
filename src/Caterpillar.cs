/*
 * Plays the eating sound each time the caterpillar's Animator enters its move state, and lets
 * clicks pick one of two animations. Start also sets up a second audio source that loops the
 * environment sound at 0.3 volume.
 */
using UnityEngine;


public class Caterpillar : Experience
{
    private int caterAntena = Animator.StringToHash("Caterpillar State.caterpillar_antena");
    private int caterMove = Animator.StringToHash("Caterpillar State.caterpillar_move");
    private bool caterInAntena = true;
    private bool caterInMove = true;

    private void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioCaterpillar();
    }
    private void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // The antenna state plays nothing and only re-arms the move flag. After antenna then move,
        // the eating sound plays again.
        if (stateInfo.fullPathHash == caterAntena && caterInAntena)
        {
            caterInAntena = false;
            caterInMove = true;
        }
        else if (stateInfo.fullPathHash == caterMove && caterInMove)
        {
            caterInAntena = true;
            caterInMove = false;
            Play("caterpillar_eating");
        }
    }
    private void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(2));
        anim.SetTrigger("go");
    }
    private void SetAudioCaterpillar()
    {
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        // Index 1 is the second source and is set to loop the environment clip.
        sounds[1].clip = soundsHandler.GetSound("caterpillar_environment");
        sounds[1].volume = 0.3f;
        sounds[1].loop = true;
        sounds[1].Play();
    }
}
