/*
 * Mirrors the left leg's click cycle for the right leg. The animator hash selects one of four
 * branches: initial, display, standing up or lowered. Each branch fires the matching right-leg
 * trigger, plays the on or off clip and updates Robot.displayLegRight and Robot.displayLegRightOn.
 * Those flags are shared with the button controller, which drives the same triggers from its top
 * and middle buttons.
 */
using UnityEngine;

public class Robot_Leg_Right : Robot
{	
	private int legInitial = Animator.StringToHash("Leg Right State.robot_leg_right_mode_initial");
	private int legModeDisplay = Animator.StringToHash("Leg Right State.robot_leg_right_mode_display");
	private int legModeStandUpOn = Animator.StringToHash("Leg Right State.robot_leg_right_stand_up_on");
	private int legModeStandUpOff = Animator.StringToHash("Leg Right State.robot_leg_right_stand_up_off");

	private void Start()
	{
		// The Animator belongs to the outer robot_leg_right object, two parents above this foot.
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
			anim.SetTrigger("leg_right_mode_display");
			Robot.displayLegRight = true;
			Robot.displayLegRightOn = false;
			sounds[0].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeDisplay)
		{
			anim.SetTrigger("leg_right_stand_up_on");
			// Standing up sets the on flag and clears displayLegRight, and the button logic reads
			// that pair as standing.
			Robot.displayLegRightOn = true;
			Robot.displayLegRight = false;
			sounds[1].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeStandUpOn)
		{
			// r is 0 or 1: 0 folds to cube and 1 lowers the leg, and both end with
			// displayLegRightOn false.
			int r = Random.Range(0,2);
			if(r==0)
			{
				anim.SetTrigger("leg_right_mode_cube");
				Robot.displayLegRight = false;
			}
			else
			{
				anim.SetTrigger("leg_right_stand_up_off");
				Robot.displayLegRight = true;
			}
			Robot.displayLegRightOn = false;
			sounds[1].Play();
		}
		else
		if ( stateInfo.fullPathHash == legModeStandUpOff)
		{
			anim.SetTrigger("leg_right_stand_up_on");
			Robot.displayLegRightOn = true;
			sounds[1].Play();
		}
	}
	
	private void SetAudioLeg()
	{
		AddAudioSources(gameObject,2);
		sounds = GetComponents<AudioSource>();
		// The SoundsHandler lookup goes up three levels: foot, inner leg, outer leg, then the
		// character root.
		SoundsHandler soundsHandler = transform.parent.transform.parent.transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_leg_on");
		sounds[1].clip = soundsHandler.GetSound("robot_leg_off");
		SetAudioMixers(sounds,"Experience","Character");
	}
}
