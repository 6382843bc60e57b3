/*
 * Cycles the left leg through four animator states on click. The stored base-layer hash picks the
 * branch. Initial unfolds the leg, display stands it up, standing either folds it to cube or
 * lowers it, and lowered stands it up again. Each branch updates the shared Robot.displayLegLeft
 * and Robot.displayLegLeftOn flags. The middle and top buttons also read and write these flags to
 * decide which leg triggers to fire.
 */
using UnityEngine;

public class Robot_Leg_Left : Robot
{
	private int legInitial = Animator.StringToHash("Leg Left State.robot_leg_left_mode_initial");
	private int legModeDisplay = Animator.StringToHash("Leg Left State.robot_leg_left_mode_display");
	private int legModeStandUpOn = Animator.StringToHash("Leg Left State.robot_leg_left_stand_up_on");
	private int legModeStandUpOff = Animator.StringToHash("Leg Left State.robot_leg_left_stand_up_off");

	private void Start()
	{
		// This script sits on the foot, so its parent's parent is the outer leg object that holds
		// the Animator driving these states.
		anim  = transform.parent.transform.parent.GetComponent<Animator>();
		SetAudioLeg();
	}

	private void Update()
	{
		if(anim != null)
		{
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		}
	}

	private void OnMouseDown()
	{
		if ( stateInfo.fullPathHash == legInitial)
		{
			anim.SetTrigger("leg_left_mode_display");
			Robot.displayLegLeft = true;
			Robot.displayLegLeftOn = false;
			sounds[0].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeDisplay)
		{
			anim.SetTrigger("leg_left_stand_up_on");
			Robot.displayLegLeftOn = true;
			Robot.displayLegLeft = false;
			sounds[1].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeStandUpOn)
		{
			// There is an even chance of folding to cube (flag false) or lowering (flag true).
			// Either way the leg is no longer standing, so displayLegLeftOn is cleared after the
			// branch.
			int r = Random.Range(0,2);
			if(r == 0)
			{
				anim.SetTrigger("leg_left_mode_cube");
				Robot.displayLegLeft = false;
			}
			else
			{
				anim.SetTrigger("leg_left_stand_up_off");
				Robot.displayLegLeft = true;
			}
			Robot.displayLegLeftOn = false;
			sounds[1].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeStandUpOff)
		{
			anim.SetTrigger("leg_left_stand_up_on");
			Robot.displayLegLeftOn = true;
			sounds[1].Play();
		}
	}
	
	private void SetAudioLeg()
	{
		AddAudioSources(gameObject,2);
		sounds = GetComponents<AudioSource>();
		// The SoundsHandler is three levels up, at the character root, because the foot is nested
		// two levels inside the leg.
		SoundsHandler soundsHandler = transform.parent.transform.parent.transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_leg_on");
		sounds[1].clip = soundsHandler.GetSound("robot_leg_off");
		SetAudioMixers(sounds,"Experience","Character");
	}
}
