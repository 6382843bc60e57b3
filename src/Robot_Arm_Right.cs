/*
 * Gives the right arm the same click-driven cycle as the left arm, using its own animator state
 * hashes and triggers. Each frame stores the base-layer state. A click then unfolds the arm from
 * its initial state, rolls or picks from the display state, or rolls, picks or folds from the stay
 * state. It writes Robot.displayArmRight, which the button controller also reads and sets.
 */
using UnityEngine;

public class Robot_Arm_Right : Robot
{
	
	private int armInitial = Animator.StringToHash("Arm Right State.robot_arm_right_mode_initial");
	private int armModeDisplay = Animator.StringToHash("Arm Right State.robot_arm_right_mode_display");
	private int armModeStay = Animator.StringToHash("Arm Right State.robot_arm_right_stay");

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
			anim.SetTrigger("arm_right_mode_display");
			Robot.displayArmRight = true;
			sounds[0].Play();
		}
		else
		if ( stateInfo.fullPathHash == armModeDisplay)
		{
			// r is 0 or 1 because the integer upper bound is exclusive.
			int r = Random.Range(0,2);
			if(r == 0)
			{
				anim.SetTrigger("arm_right_mode_roll");
				sounds[2].Play();
			}
			else
			{
				anim.SetTrigger("arm_right_mode_pick");
				sounds[3].Play();
			}
		}
		else
		if ( stateInfo.fullPathHash == armModeStay)
		{
			// There are three outcomes with equal odds. Only r == 2 folds the arm and clears the
			// shared flag.
			int r = Random.Range(0,3);
			if(r == 0)
			{
				anim.SetTrigger("arm_right_mode_roll");
				sounds[2].Play();
			}
			else
			if(r == 1)
			{
				anim.SetTrigger("arm_right_mode_pick");
				sounds[3].Play();
			}
			else
			if(r == 2)
			{
				anim.SetTrigger("arm_right_mode_cube");
				Robot.displayArmRight = false;
				sounds[1].Play();
			}
		}
	}
	
	private void SetAudioArm()
	{
		AddAudioSources(gameObject,4);
		sounds = GetComponents<AudioSource>();
		// The arm is a direct child of the character root, so its parent holds the SoundsHandler
		// that supplies the four clips.
		SoundsHandler soundsHandler = transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_arm_on");
		sounds[1].clip = soundsHandler.GetSound("robot_arm_off");
		sounds[2].clip = soundsHandler.GetSound("robot_arm_roll");
		sounds[3].clip = soundsHandler.GetSound("robot_arm_pick");
		SetAudioMixers(sounds,"Experience","Character");
	}
	
}
