/*
 * Plays drum sounds on a single AudioSource. A click either starts the play animation or plays one
 * random single hit. Update plays drum_play_1 once each time the animator enters the play state,
 * and re-arms when it returns to idle.
 */
using UnityEngine;

public class Drum : Experience {
	int drumPlay=Animator.StringToHash("Drum State.drum_play");
	int drumIdle=Animator.StringToHash("Drum State.drum_idle");

	bool drumInPlay=true;
	bool drumInIdle = true;

    // Use this for initialization
    void Start () {
		anim = GetComponent<Animator> ();
		soundsHandler = GetComponent<SoundsHandler> ();
		SetAudio ();
    }
	
	// Update is called once per frame
	void Update () {
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		if (stateInfo.fullPathHash == drumPlay && drumInPlay) {
			drumInPlay = false;
			drumInIdle = true;
			sounds [0].clip = soundsHandler.GetSound ("drum_play_1");
			sounds [0].Play ();
		} else if(stateInfo.fullPathHash == drumIdle && drumInIdle){
			drumInPlay = true;
			drumInIdle = false;
		}
	}

	private void OnMouseDown()
	{
		// Range(0, 3) yields 0, 1 or 2, so one click in three animates; the rest pick
		// drum_single_play_1 to _3.
		if (Random.Range (0, 3) == 0) {
			anim.SetInteger ("id", 0);
			anim.SetTrigger ("go");
		} else {
			sounds [0].clip = soundsHandler.GetSound ("drum_single_play_" + Random.Range (1, 4));
			sounds [0].Play ();
		}
	}

	private void SetAudio()
	{
		AddAudioSources (gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers (sounds, "Experience", "Character");
	}
}
