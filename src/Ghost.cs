/*
 * Plays ghost sounds from two Animators and starts a random one of three animations on tap. Start
 * takes the movement Animator from child 0 and the body Animator from that child's own child 0.
 * Update checks the body states first and the move state last, so in a frame where a body branch
 * fires, the move sound waits for a later frame.
 */
using UnityEngine;

public class Ghost : Experience
{
	private int ghostScary		= Animator.StringToHash ("Ghost State.ghost_scary_face");
	private int ghostFlying		= Animator.StringToHash ("Ghost State.ghost_flying");
	private int ghostMove1		= Animator.StringToHash ("Ghost Move State.ghost_move_1");
	private bool ghostInScary 	= true;
	private bool ghostInFlying 	= true;
	private bool ghostInMove1 	= true;
	public AnimatorStateInfo stateInfoMove;
	private Animator animMove;

	void Start ()
	{
		animMove 		= transform.GetChild(0).GetComponent<Animator>();
		anim 			= transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	void Update ()
	{
		stateInfoMove	= animMove.GetCurrentAnimatorStateInfo(0);
		stateInfo 	= anim.GetCurrentAnimatorStateInfo(0);

		if (stateInfo.fullPathHash == ghostScary && ghostInScary)
		{
			Play ("ghost_scary_face");
			ghostInScary 	= false;
			ghostInFlying 	= true;
			ghostInMove1		= true;

		} else if (stateInfo.fullPathHash == ghostFlying && ghostInFlying)
		{
			Play ("ghost_flying");
			ghostInFlying 	= false;
			ghostInScary 	= true;
			ghostInMove1		= true;

		} else if (stateInfoMove.fullPathHash == ghostMove1 && ghostInMove1) {
			Play ("ghost_move_1");
			ghostInMove1 	= false;
			ghostInScary 	= true;
			ghostInFlying	= true;
		}

	}

	private void OnMouseDown ()
	{
		// Integer Random.Range excludes the upper bound, giving 0, 1 or 2; 2 goes to the movement
		// Animator, while 0 and 1 go to the body.
		var animationId = Random.Range (0, 3);

		if (animationId == 2)
		{
			animMove.SetInteger ("id", animationId);
			animMove.SetTrigger ("go");

		} else {
			anim.SetInteger ("id", animationId);
			anim.SetTrigger ("go");
		}

	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
