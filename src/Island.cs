/*
 * Runs the island animation when it is clicked while idle, and plays a seagull sound the first
 * frame the palm state is reached. islandInPalm starts armed, is cleared on that frame and is
 * re-armed only by an accepted click.
 */
using UnityEngine;

public class Island : Experience
{

    int islandIdle = Animator.StringToHash("Island State.island_idle");
    int islandPalm = Animator.StringToHash("Island State.island_palm");

    bool islandInPalm = true;

    void Start()
    {

        anim = GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        SetAudioIsland();

    }

    void Update()
    {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
       
        if (stateInfo.fullPathHash == islandPalm && islandInPalm)
        {

            islandInPalm = false;

            Play("island_seagull_coconut");

        }

    }

	void OnMouseDown()
	{

        // stateInfo holds the state from the latest Update, so clicks while an animation runs set
        // no trigger.
        if (stateInfo.fullPathHash == islandIdle)
        {

            anim.SetTrigger("go");

            islandInPalm = true;

        }

    }

    void SetAudioIsland()
    {

        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixer(sounds[0], "Experience", "Character");

    }

}
