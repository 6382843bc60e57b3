/*
 * Plays a sound once each time the cat's animator enters one of four states, and starts a random
 * animation when the cat is tapped. Start must run SetAudioCat before Update indexes the three
 * audio sources.
 */
using UnityEngine;

public class CatCover : Experience
{
    void Start()
    {
        anim = GetComponent<Animator>();
        SetAudioCat();
    }
    private int catJump = Animator.StringToHash("Cat State.pet_cat_jump");
    private int catSit = Animator.StringToHash("Cat State.pet_cat_sit");
    private int catEating = Animator.StringToHash("Cat State.pet_cat_eating");
    private int catScratch = Animator.StringToHash("Cat State.pet_cat_scratch");
    /// <summary>
    /// Latches: entering a state clears its own flag and re-arms the others, so each sound plays
    /// once per entry rather than every frame.
    /// </summary>
    bool catInJump = true, catInSit = true, catInEating = true, catInScratch = true;

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == catJump && catInJump)
        {
            catInJump = false;
            catInSit = catInEating = catInScratch = true;
            sounds[1].Play();
        }
        else if (stateInfo.fullPathHash == catSit && catInSit)
        {
            catInSit = false;
            catInJump = catInEating = catInScratch = true;
            // Sit and eating share the third source's clip.
            sounds[2].Play();
        }
        else if (stateInfo.fullPathHash == catEating && catInEating)
        {
            catInEating = false;
            catInJump = catInSit = catInScratch = true;
            sounds[2].Play();
        }
        else if (stateInfo.fullPathHash == catScratch && catInScratch)
        {
            catInScratch = false;
            catInJump = catInSit = catInEating = true;
            sounds[0].Play();
        }
    }

    void SetAudioCat()
    {
        // Adds three sources so that indices 0 to 2 exist; the clips below map scratch to index 0,
        // jump to 1, and sit and eating to 2.
        AddAudioSources(gameObject, 3);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
        sounds[0].clip = (AudioClip)Resources.Load("Pets/Sounds/bite_tail_pet_cat_1");
        sounds[1].clip = (AudioClip)Resources.Load("Pets/Sounds/run_pet_cat_1");
        sounds[2].clip = (AudioClip)Resources.Load("Pets/Sounds/sniff_pet_cat_1");
    }

    void OnMouseDown()
    {
        anim.SetInteger("id", GetRandomAnimation(3));
        anim.SetTrigger("go");
    }
}
