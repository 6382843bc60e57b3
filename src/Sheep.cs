/*
 * Plays sheep sounds in step with the sheep's Animator and, on one specific marker, adds a story
 * play button. Update watches four states of layer 0 with one-shot flags. Entering a state clears
 * its flag and re-arms the other three, so each sound fires once per visit. Idle and jumping pick
 * one of two random clips, while running and walking each have a fixed clip. A click starts a
 * random animation only while the sheep is idle, so the stateInfo read in the last Update gates
 * input.
 */
using UnityEngine;

public class Sheep : Experience
{
    private int sheepIdle = Animator.StringToHash("Sheep State.sheep_idle");
    private int sheepJumping = Animator.StringToHash("Sheep State.sheep_jumping");
    private int sheepRunnig = Animator.StringToHash("Sheep State.sheep_running");
    private int sheepWalking = Animator.StringToHash("Sheep State.sheep_walking");
    private bool sheepInIdle = true;
    private bool sheepInJumping = true;
    private bool sheepInRunnig = true;
    private bool sheepInWalking = true;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
        // The button is created only when this marker is the one found. It is parented to the
        // sheep's parent, which must exist, so it is a sibling of the sheep and is not moved by
        // the sheep's own transform.
        if (PleIQDataTrackable.trackableFound == "marker_cal20_story_sheep")
        {
            GameObject button = Instantiate(Resources.Load<GameObject>("Button Experience Play/button_experience_play"));
            SetParent(button, transform.parent.gameObject, false);
            SetScale(button, 0.3f, 0.3f, 0.3f);
            SetPosition(button, 0, 0.175f, -0.34f);
            SetRotation(button, -12.3f, 0f, 0f);
            ButtonExperiencePlay buttonExperiencePlayCode = button.GetComponent<ButtonExperiencePlay>();
            buttonExperiencePlayCode.SetAudio(soundsHandler.GetSound("sheep_cx_cal20_story"));
        }
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == sheepIdle && sheepInIdle)
        {
            sheepInIdle = false;
            sheepInJumping = true;
            sheepInRunnig = true;
            sheepInWalking = true;
            // Integer Random.Range excludes its upper bound, so this picks "sheep_meet_alone_1" or
            // "sheep_meet_alone_2".
            Play("sheep_meet_alone_" + Random.Range(1, 3));
        }
        else if (stateInfo.fullPathHash == sheepJumping && sheepInJumping)
        {
            sheepInJumping = false;
            sheepInRunnig = true;
            sheepInIdle = true;
            sheepInWalking = true;
            Play("sheep_meet_alone_" + Random.Range(1, 3));
        }
        else if (stateInfo.fullPathHash == sheepRunnig && sheepInRunnig)
        {
            sheepInRunnig = false;
            sheepInJumping = true;
            sheepInWalking = true;
            sheepInIdle = true;
            Play("sheep_bleat_many_1");
        }
        else if (stateInfo.fullPathHash == sheepWalking && sheepInWalking)
        {
            sheepInWalking = false;
            sheepInRunnig = true;
            sheepInJumping = true;
            sheepInIdle = true;
            Play("sheep_bleat_many_2");
        }
    }

    void OnMouseDown()
    {
        // Before the first Update, stateInfo holds its default value and will not match, so early
        // clicks are ignored.
        if (stateInfo.fullPathHash == sheepIdle)
        {
            anim.SetInteger("id", GetRandomAnimation(4));
            anim.SetTrigger("go");
        }
    }

    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
