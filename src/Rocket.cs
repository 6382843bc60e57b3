/*
 * Plays sound effects in step with a rocket animation whose Animator is on the first child. A
 * click sets a random integer "id" of 1 or 2 and fires "go". Update watches the current state and
 * plays the launch or fly clip once each time that state is entered.
 */
using UnityEngine;

public class Rocket : Experience
{
	private int rocketIdle = Animator.StringToHash("Rocket State.rocket_idle");
	private int rocketLaunch = Animator.StringToHash("Rocket State.rocket_launch");
	private int rocketFly1 = Animator.StringToHash("Rocket State.rocket_fly_1");
	
	/// <summary>
	/// Each flag means the state has not yet been handled since it was last entered. Example:
	/// entering launch plays the clip once and clears rocketInLaunch, so later frames in launch
	/// stay silent. Entering fly_1 or idle sets rocketInLaunch again, so the next launch plays
	/// again.
	/// </summary>
	private bool rocketInIdle = true;
	private bool rocketInLaunch = true;
	private bool rocketInFly1 = true;

	private void Start()
	{
		GameObject c = transform.GetChild(0).gameObject;
		anim = c.GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudioSource();
	}

	private void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		if(stateInfo.fullPathHash == rocketLaunch && rocketInLaunch) 
		{
			Play("rocket_launch");
			rocketInLaunch = false;
			rocketInIdle = true;
			rocketInFly1 = true;
		}
		else
		if(stateInfo.fullPathHash == rocketFly1 && rocketInFly1) 
		{
			Play("rocket_fly_1");
			rocketInFly1 = false;
			rocketInIdle = true;
			rocketInLaunch = true;
		}
		else
		if(stateInfo.fullPathHash == rocketIdle && rocketInIdle) 
		{
			rocketInIdle = false;
			rocketInLaunch = true;
			rocketInFly1 = true;
		}
	}

	private void OnMouseDown()
	{
		// Integer Random.Range(1,3) returns 1 or 2. This is set before the trigger so the
		// transition sees the new id.
		anim.SetInteger("id", Random.Range(1,3));
		anim.SetTrigger("go");
	}
	
	private void SetAudioSource()
	{
		AddAudioSources(gameObject,1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds,"Experience","Character");
	}
}
