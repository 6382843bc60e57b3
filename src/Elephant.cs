/*
 * Plays elephant sounds from six AudioSources, driven by an up animation. A click during idle sets
 * the up bool. When the animator reaches the up state, Update clears the bool and plays a random
 * trumpet; on the return to idle it plays a random idle sound after a delay.
 */
using UnityEngine;

public class Elephant : Experience {
	int elephantIdle=Animator.StringToHash("Elephant State.elephant_idle");
	int elephantJump=Animator.StringToHash("Elephant State.elephant_up");

	bool elephantInIdle=true;
	bool elephantInUp=true;

    // Use this for initialization
    void Start () {
		anim=gameObject.GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler> ();
		SetAudioElephant ();

    }
	
	// Update is called once per frame
	void Update () 
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);

		// elephantInIdle is armed by a click, so despite its name it gates this up branch; indexes
		// 3 to 5 hold the trumpets.
		if (stateInfo.fullPathHash == elephantJump && elephantInIdle) {
			anim.SetBool ("up", false);
			elephantInIdle = false;
			elephantInUp = true;
			sounds [Random.Range (3, 6)].Play ();
		} else if(stateInfo.fullPathHash == elephantIdle && elephantInUp){
			elephantInUp = false;
			// Range(1, 3) gives a delay of 1 or 2 seconds.
			sounds [Random.Range (0, 3)].PlayDelayed (Random.Range (1, 3));
		}
	}

    private void OnMouseDown()
    {
		if (stateInfo.fullPathHash == elephantIdle) {
			elephantInIdle = true;
			anim.SetBool ("up", true);
		}
    }

	private void SetAudioElephant()
	{
		AddAudioSources (gameObject, 6);
		sounds = GetComponents<AudioSource>();
		for (int i = 0; i < 3; i++) {
			sounds [i].clip = soundsHandler.GetSound ("elephant_idle_" + (i + 1));
			sounds [i].volume = 0.7f;
		}

		for (int i = 3; i < 6; i++) {
			sounds [i].clip = soundsHandler.GetSound ("elephant_trumpet_" + (i - 2));
		}

		SetAudioMixers (sounds, "Experience", "Character");
	}
}
