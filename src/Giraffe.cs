/*
 * Plays a giraffe's run effect from its Animator state and starts a random animation when tapped
 * or when LaunchAnim is called. Update samples layer 0 each frame. Of the eat, walk and run
 * states, only run plays a sound, while eat and walk just re-arm the other flags. Both triggers
 * act only while the cached state is idle.
 */
using UnityEngine;

public class Giraffe : Experience
{
	private int giraffeIdle 		= Animator.StringToHash ("Giraffe State.giraffe_idle");
	private int giraffeEat 		= Animator.StringToHash ("Giraffe State.giraffe_eat");
	private int giraffeWalk 		= Animator.StringToHash ("Giraffe State.giraffe_walk");
	private int giraffeRun 		= Animator.StringToHash ("Giraffe State.giraffe_run");
	private bool giraffeInIdle 	= true;
	private bool giraffeInEat 	= true;
	private bool giraffeInWalk 	= true;
	private bool giraffeInRun 	= true;

	void Start ()
	{
		anim 			= gameObject.GetComponent<Animator> ();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	void Update ()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);

		if (stateInfo.fullPathHash == giraffeEat && giraffeInEat)
		{
			giraffeInEat 		= false;
			giraffeInWalk 		= true;
			giraffeInRun 		= true;

		} else if (stateInfo.fullPathHash == giraffeWalk && giraffeInWalk)
		{
			giraffeInWalk 		= false;
			giraffeInEat 		= true;
			giraffeInRun 		= true;

		} else if (stateInfo.fullPathHash == giraffeRun && giraffeInRun) {
			giraffeInRun 		= false;
			giraffeInEat 		= true;
			giraffeInWalk 		= true;

			// Played once per entry into run; a later run sounds again only after eat or walk has
			// re-armed giraffeInRun.
			Play ("giraffe_run_effect");
		}
	}

	private void OnMouseDown ()
	{
		if (stateInfo.fullPathHash == giraffeIdle) 
		{
			giraffeInIdle = false;
			anim.SetInteger ("id", GetRandomAnimation(3));
			anim.SetTrigger ("go");
		}
	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}

	/// <summary>
	/// Public twin of OnMouseDown so other code can start the same random animation.
	/// </summary>
	public void LaunchAnim ()
	{
		if (stateInfo.fullPathHash == giraffeIdle)
		{
			giraffeInIdle = false;
			anim.SetInteger ("id", GetRandomAnimation(3));
			anim.SetTrigger ("go");
		}
	}
}
