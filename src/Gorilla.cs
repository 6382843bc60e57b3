/*
 * Plays gorilla sounds from its Animator state and starts a random animation when tapped in idle.
 * Start takes the Animator from child 0 and adds two audio sources. The rage, walking and running
 * sounds go through Play, while sounds[1] carries a grunt on the return to idle. Each action flag
 * makes its sound play once per entry.
 */
using UnityEngine;

public class Gorilla : Experience
{
	private int gorillaIdle 		= Animator.StringToHash ("Gorilla State.gorilla_idle");
	private int gorillaRage 		= Animator.StringToHash ("Gorilla State.gorilla_rage");
	private int gorillaWalking 	= Animator.StringToHash ("Gorilla State.gorilla_walking");
	private int gorillaRunning 	= Animator.StringToHash ("Gorilla State.gorilla_running");
	private bool gorillaInIdle 	= true;
	private bool gorillaInRage 	= true;
	private bool gorillaInWalking = true;
	private bool gorillaInRunning = true;

	void Start ()
	{
		anim 			= transform.GetChild(0).GetComponent<Animator>();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	void Update ()
	{
		stateInfo 	= anim.GetCurrentAnimatorStateInfo(0);

		if (stateInfo.fullPathHash == gorillaRage && gorillaInRage)
		{
			Play ("gorilla_rage");
			gorillaInRage 	= false;
			gorillaInRunning 	= true;
			gorillaInWalking 	= true;

		} else if (stateInfo.fullPathHash == gorillaWalking && gorillaInWalking)
		{
			Play ("gorilla_walking");
			gorillaInRage 	= true;
			gorillaInRunning 	= true;
			gorillaInWalking 	= false;

		} else if (stateInfo.fullPathHash == gorillaRunning && gorillaInRunning) {
			Play ("gorilla_running");
			gorillaInRage 	= true;
			gorillaInRunning 	= false;
			gorillaInWalking 	= true;

		} else if (stateInfo.fullPathHash == gorillaIdle && !gorillaInIdle)
		{
			gorillaInIdle 		= true;
			// Integer Random.Range excludes the max, so the clip is gorilla_sound_1 or
			// gorilla_sound_2 and the delay is always 1 second.
			sounds[1].clip 		= soundsHandler.GetSound ("gorilla_sound_" + Random.Range (1, 3));
			sounds[1].PlayDelayed (Random.Range (1, 2));
		}

	}

	private void OnMouseDown ()
	{
		if (stateInfo.fullPathHash == gorillaIdle) 
		{
			gorillaInIdle = false;
			anim.SetInteger ("id", GetRandomAnimation(3));
			anim.SetTrigger ("go");
		}
	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 2);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}


}
