/*
 * Plays dog sounds in step with the Animator. Each frame it reads the layer 0 state and plays a
 * sound once when a known state is entered, and a tap triggers a random animation. Start must
 * build the audio sources before Update indexes sounds.
 */
using UnityEngine;

public class DogCover : Experience
{
    /// <summary>
    /// These are full-path hashes of "Layer.State", matched against fullPathHash, so renaming the
    /// layer or a state in the controller stops the match.
    /// </summary>
    int dogJump = Animator.StringToHash("Dog State.p_dog_jump");
    int dogIdleSit = Animator.StringToHash("Dog State.p_dog_idle_sit");
    int dogWoof = Animator.StringToHash("Dog State.p_dog_woof");
    int dogRoll = Animator.StringToHash("Dog State.p_dog_roll");
    int dogCurious = Animator.StringToHash("Dog State.p_dog_curious");
    int dogUpTwoLegs = Animator.StringToHash("Dog State.p_dog_up_two_legs");
    int dogBiteTail = Animator.StringToHash("Dog State.p_dog_bite_tail");

    /// <summary>
    /// Each flag gates the one-shot sound for its state. Entering a state clears its own flag and
    /// sets the other flags again.
    /// </summary>
    bool dogInJump = true;
    bool dogInIdleSit = true;
    bool dogInWoof = true;
    bool dogInRoll = true;
    bool dogInCurious = true;
    bool dogInUpTwoLegs = true;
    bool dogInBiteTail = true;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        SetAudioDog();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The flag stops the sound from restarting on every frame while the state lasts. A state
        // sounds again only after a different known state has been entered, which rearms it.
        if (stateInfo.fullPathHash == dogJump && dogInJump)
        {
            dogInJump = false;
            dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
            PlayGuaoDog();
        }
        else if (stateInfo.fullPathHash == dogIdleSit && dogInIdleSit)
        {
            dogInIdleSit = false;
            dogInJump = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
            sounds[2].Play();
        }
        else if (stateInfo.fullPathHash == dogWoof && dogInWoof)
        {
            dogInWoof = false;
            dogInJump = dogInIdleSit = dogInRoll = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
            PlayGuaoDog();
        }
        else if (stateInfo.fullPathHash == dogRoll && dogInRoll)
        {
            dogInRoll = false;
            dogInJump = dogInIdleSit = dogInWoof = dogInCurious = dogInUpTwoLegs = dogInBiteTail = true;
            sounds[0].Play();
        }
        else if (stateInfo.fullPathHash == dogCurious && dogInCurious)
        {
            dogInCurious = false;
            dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInUpTwoLegs = dogInBiteTail = true;
            sounds[1].Play();
        }
        else if (stateInfo.fullPathHash == dogUpTwoLegs && dogInUpTwoLegs)
        {
            dogInUpTwoLegs = false;
            dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInBiteTail = true;
            PlayGuaoDog();
        }
        else if (stateInfo.fullPathHash == dogBiteTail && dogInBiteTail)
        {
            dogInBiteTail = false;
            dogInJump = dogInIdleSit = dogInWoof = dogInRoll = dogInCurious = dogInUpTwoLegs = true;
            PlayGuaoDog();
        }
    }

    void SetAudioDog()
    {
        // Four sources are used: indices 0 to 2 get fixed clips below, and index 3 is reloaded
        // with a random bark on each call to PlayGuaoDog.
        AddAudioSources(gameObject, 4);

        // GetComponents returns every AudioSource on the object, so a source that was already
        // there would shift the indices Update relies on.
        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");

        sounds[0].clip = (AudioClip)Resources.Load("Pets/Sounds/bite_tail_pet_dog_1");
        sounds[1].clip = (AudioClip)Resources.Load("Pets/Sounds/curious_pet_dog_1");
        sounds[2].clip = (AudioClip)Resources.Load("Pets/Sounds/idle_pet_dog_1");
    }

    void PlayGuaoDog()
    {
        // The integer Random.Range excludes its maximum, so this picks 1 to 5 and loads dog_1
        // through dog_5.
        int rNumber = Random.Range(1, 6);

        sounds[3].clip = (AudioClip)Resources.Load("Pets/Sounds/dog_" + rNumber);
        sounds[3].Play();
    }

    void OnMouseDown()
    {
        // id is set before the trigger, so the transition fired by "go" reads the new value.
        anim.SetInteger("id", GetRandomAnimation(7));
        anim.SetTrigger("go");
    }
}
