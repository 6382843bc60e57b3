/*
 * Handles clicks on the robot's head, using the animator state stored each frame. A click in the
 * initial state unfolds the head, sets the shared Robot.displayHead flag and plays the on sound.
 * In the display state a click fires head_mode_on and asks the shared buttons component for a
 * random voice line. In the off state a click turns the head back on or folds it to cube.
 */
using UnityEngine;

public class Robot_Head : Robot
{
	
	private int headInitial = Animator.StringToHash("Head State.robot_head_mode_initial");
	private int headDisplay = Animator.StringToHash("Head State.robot_head_mode_display");
	private int headModeOff = Animator.StringToHash("Head State.robot_head_up_mode_off");

	private void Start()
	{
		anim  = GetComponent<Animator>();
		SetAudioHead();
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
		if ( stateInfo.fullPathHash == headInitial)
		{
			anim.SetTrigger("head_mode_display");
			Robot.displayHead = true;
			sounds[0].Play();		
		}
		else
		if ( stateInfo.fullPathHash == headDisplay)
		{
			anim.SetTrigger("head_mode_on");
			// On the buttons component, playRandomVoice plays one of its three voice sources after
			// a 1.5-second delay.
			Robot.buttons.playRandomVoice();
		}
		else
		if ( stateInfo.fullPathHash == headModeOff)
		{
			// There is an even chance of turning back on (silently) or folding, and only the fold
			// clears displayHead and plays the off clip.
			int r = Random.Range(0,2);
			if(r==0)
			{
				anim.SetTrigger("head_mode_on");
			}
			else
			{
				anim.SetTrigger("head_mode_cube");
				Robot.displayHead = false;
				sounds[1].Play();
			}
		}
	}
	
	private void SetAudioHead()
	{
		AddAudioSources(gameObject,2);
		sounds = GetComponents<AudioSource>();
		SoundsHandler soundsHandler = transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_head_on");
		sounds[1].clip = soundsHandler.GetSound("robot_head_off");
		SetAudioMixers(sounds,"Experience","Character");
	}
}
