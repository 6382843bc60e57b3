/*
 * Sends the mouse into its move animation on a click made while idle, playing one of three sounds.
 * Update plays one of three idle sounds when idle is entered, and seeing the move state re-arms
 * it. The Animator sits on the first child, while the SoundsHandler and the two added audio
 * sources sit on this object.
 */
using UnityEngine;

public class Mouse : Experience {

    private int mouseIdle = Animator.StringToHash("Mouse State.mouse_idle");
    private int mmouseMove = Animator.StringToHash("Mouse State.mouse_move");

    private bool mouseInIdle = true;
    private bool mouseInMove = true;

    // Use this for initialization
    void Start () {
        // The Animator comes from child 0, not from this object.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudioSource();
    }
	
	// Update is called once per frame
	void Update () {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.fullPathHash == mouseIdle && mouseInIdle)
        {
            // Random.Range(1, 4) gives mouse_idle_1 to mouse_idle_3; because mouseInIdle starts
            // true, this also plays on the first idle frame.
            Play("mouse_idle_" + Random.Range(1,4));
            mouseInIdle = false;
            mouseInMove = true;

        }
        else if (stateInfo.fullPathHash == mmouseMove && mouseInMove)
        {
            mouseInMove = false;
            mouseInIdle = true;
        }
	}

    void OnMouseDown()
    {
        // Clicks are ignored unless the mouse is idle.
        if (stateInfo.fullPathHash == mouseIdle)
        {
            // Random.Range(1, 4) gives mouse_sound_1 to mouse_sound_3.
            Play("mouse_sound_" + Random.Range(1, 4));
            mouseInIdle = false;
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
        } 
    }
    private void SetAudioSource()
    {
        AddAudioSources(this.gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
