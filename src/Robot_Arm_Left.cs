/*
 * Drives the left arm's reaction to clicks. Update stores the current base-layer animator state
 * every frame, and OnMouseDown compares its full-path hash with three precomputed state hashes to
 * pick the next trigger and sound. The shared Robot.displayArmLeft flag is set when the arm
 * unfolds and cleared when it folds back to cube, so the robot's button controller sees the same
 * state. A click in any other state, such as during a transition, does nothing.
 */
using UnityEngine;

public class Robot_Arm_Left : Robot
{
	
	private int armInitial = Animator.StringToHash("Arm Left State.robot_arm_left_mode_initial");
	private int armModeDisplay = Animator.StringToHash("Arm Left State.robot_arm_left_mode_display");
	private int armModeStay = Animator.StringToHash("Arm Left State.robot_arm_left_stay");

	private void Start()
	{
		anim  = GetComponent<Animator>();
		SetAudioArm();
	}

	private void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
	}

	private void OnMouseDown()
	{
		if ( stateInfo.fullPathHash == armInitial)
		{
			anim.SetTrigger("arm_left_mode_display");
			Robot.displayArmLeft = true;
			sounds[0].Play();
		}
		else
		if ( stateInfo.fullPathHash == armModeDisplay)
		{
			// Integer Random.Range excludes its upper bound, so r is 0 or 1, giving roll and pick
			// equal odds.
			int r = Random.Range(0,2);
			if(r == 0)
			{
				anim.SetTrigger("arm_left_mode_roll");
				sounds[2].Play();
			}
			else
			{
				anim.SetTrigger("arm_left_mode_pick");
				sounds[3].Play();
			}
		}
		else
		if ( stateInfo.fullPathHash == armModeStay)
		{
			// r is 0, 1 or 2, so a click in the stay state rolls, picks or folds back to cube,
			// each with a one-in-three chance.
			int r = Random.Range(0,3);
			if(r==0)
			{
				anim.SetTrigger("arm_left_mode_roll");
				sounds[2].Play();
			}
			else
			if(r == 1)
			{
				anim.SetTrigger("arm_left_mode_pick");
				sounds[3].Play();
			}
			else
			if(r == 2)
			{
				anim.SetTrigger("arm_left_mode_cube");
				Robot.displayArmLeft = false;
				sounds[1].Play();
			}
		}
	}
	
	private void SetAudioArm()
	{
		// The sources are used by index as on, off, roll and pick, so this order must match the
		// sounds[] indices in OnMouseDown.
		AddAudioSources(gameObject,4);
		sounds = GetComponents<AudioSource>();
		SoundsHandler soundsHandler = transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_arm_on");
		sounds[1].clip = soundsHandler.GetSound("robot_arm_off");
		sounds[2].clip = soundsHandler.GetSound("robot_arm_roll");
		sounds[3].clip = soundsHandler.GetSound("robot_arm_pick");
		SetAudioMixers(sounds,"Experience","Character");
	}
	
}
