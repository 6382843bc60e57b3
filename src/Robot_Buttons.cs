using UnityEngine;

/// <summary>
/// One instance sits on each of the four buttons. Behaviour is chosen by the GameObject name, so a
/// renamed button does nothing on tap.
/// </summary>
public class Robot_Buttons : Experience
{
	
	private int buttonsInitial = Animator.StringToHash("Buttons State.robot_buttons_mode_initial");

	private void Start()
	{
		// The buttons' grandparent is the outer robot_buttons object, which holds their Animator.
		anim = transform.parent.transform.parent.GetComponent<Animator>();
		SetAudioRobot();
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
		// Taps only act while the buttons Animator is in its initial state. In any other state
		// they are ignored.
		if ( stateInfo.fullPathHash == buttonsInitial)
		{
			// The top button toggles Robot.display and then brings every part into line with it. A
			// part whose flag differs gets its display or cube trigger and sound. A part already
			// matching is left alone, since those branches reassign the same value.
			if( gameObject.name.Equals("robot_button_top"))
			{
				if(Robot.display == false)
				{
					Robot.display = true;
				}
				else
				{
					Robot.display = false;
				}
				
				
				// DISPLAY = TRUE ; HEAD DISPLAY = FALSE
				if( Robot.displayHead == false && Robot.display == true ) 
				{	 
					Robot.head.anim.SetTrigger("head_mode_display");
					Robot.displayHead = true;
					Robot.head.sounds[0].Play();	
					// The voice plays only when this tap unfolds the head.
					playRandomVoice();
				}

				// DISPLAY = FALSE ; HEAD DISPLAY = TRUE
				else if( Robot.displayHead == true && Robot.display == false ) 
				{	  
					Robot.head.anim.SetTrigger("head_mode_cube");
					Robot.displayHead = false;
					Robot.head.sounds[1].Play();	
				}
				
				// DISPLAY = TRUE ; HEAD DISPLAY = TRUE
				else if( Robot.displayHead == true && Robot.display == true ) 
				{
					Robot.displayHead = true;
				}
				
				// DISPLAY = FALSE ; HEAD DISPLAY = FALSE
				else if( Robot.displayHead == false && Robot.display == false ) 
				{
					Robot.displayHead = false;
				}
				
				
				// DISPLAY = TRUE ; ARM LEFT DISPLAY = FALSE
				if( Robot.displayArmLeft == false && Robot.display == true ) 
				{	 
					Robot.armLeft.anim.SetTrigger("arm_left_mode_display");
					Robot.displayArmLeft = true;
					Robot.armLeft.sounds[0].Play();	
				}

				// DISPLAY = FALSE ; ARM LEFT DISPLAY = TRUE
				else if( Robot.displayArmLeft == true && Robot.display == false ) 
				{	  
					Robot.armLeft.anim.SetTrigger("arm_left_mode_cube");
					Robot.displayArmLeft = false;
					Robot.armLeft.sounds[1].Play();	
				}
				
				// DISPLAY = TRUE ; ARM LEFT DISPLAY = TRUE
				else if( Robot.displayArmLeft == true && Robot.display == true ) 
				{
					Robot.displayArmLeft = true;
				}
				
				// DISPLAY = FALSE ; ARM LEFT DISPLAY = FALSE
				else if( Robot.displayArmLeft == false && Robot.display == false ) 
				{
					Robot.displayArmLeft = false;
				}
				
				
				// DISPLAY = TRUE ; ARM RIGHT DISPLAY = FALSE
				if( Robot.displayArmRight == false && Robot.display == true ) 
				{	  
					Robot.armRight.anim.SetTrigger("arm_right_mode_display");
					Robot.displayArmRight = true;
					Robot.armRight.sounds[0].Play();	
				}

				// DISPLAY = FALSE ; ARM RIGHT DISPLAY = TRUE
				else if( Robot.displayArmRight == true && Robot.display == false ) 
				{	  
					Robot.armRight.anim.SetTrigger("arm_right_mode_cube");
					Robot.displayArmRight = false;
					Robot.armRight.sounds[1].Play();	
				}
				
				// DISPLAY = TRUE ; ARM RIGHT DISPLAY = TRUE
				else if( Robot.displayArmRight == true && Robot.display == true ) 
				{
					Robot.displayArmRight = true;
				}
				
				// DISPLAY = FALSE ; ARM RIGHT DISPLAY = FALSE
				else if( Robot.displayArmRight == false && Robot.display == false ) 
				{
					Robot.displayArmRight = false;
				}
				
				
				// DISPLAY = TRUE ; LEG LEFT DISPLAY = FALSE
				if( Robot.displayLegLeft == false && Robot.display == true ) 
				{	 
					Robot.legLeft.anim.SetTrigger("leg_left_mode_display");
					Robot.displayLegLeft = true;
					// Unfolding clears the standing flag, so a later left or middle tap will fire
					// stand_up_on.
					Robot.displayLegLeftOn = false;
					Robot.legLeft.sounds[0].Play();	
				}

				// DISPLAY = FALSE ; LEG LEFT DISPLAY = TRUE
				else if( Robot.displayLegLeft == true && Robot.display == false ) 
				{	  
					Robot.legLeft.anim.SetTrigger("leg_left_mode_cube");
					Robot.displayLegLeft = false;
					Robot.displayLegLeftOn = false;
					Robot.legLeft.sounds[1].Play();	
				}
				
				// DISPLAY = TRUE ; LEG LEFT DISPLAY = TRUE
				else if( Robot.displayLegLeft == true && Robot.display == true ) 
				{
					Robot.displayLegLeft = true;
				}
				
				// DISPLAY = FALSE ; LEG LEFT DISPLAY = FALSE
				else if( Robot.displayLegLeft == false && Robot.display == false ) 
				{
					Robot.displayLegLeft = false;
				}
				
				
				// DISPLAY = TRUE ; LEG RIGHT DISPLAY = FALSE
				if( Robot.displayLegRight == false && Robot.display == true ) 
				{	  
					Robot.legRight.anim.SetTrigger("leg_right_mode_display");
					Robot.displayLegRight = true;
					Robot.displayLegRightOn = false;
					Robot.legRight.sounds[0].Play();	
				}

				// DISPLAY = FALSE ; LEG RIGHT DISPLAY = TRUE
				else if( Robot.displayLegRight == true && Robot.display == false ) 
				{	  
					Robot.legRight.anim.SetTrigger("leg_right_mode_cube");
					Robot.displayLegRight = false;
					Robot.displayLegRightOn = false;
					// Folding the right leg clears displayLegs, so the next middle tap toggles it
					// to true and stands the legs up.
					Robot.displayLegs = false;
					Robot.legRight.sounds[1].Play();	
				}
				
				// DISPLAY = TRUE ; LEG RIGHT DISPLAY = TRUE
				else if( Robot.displayLegRight == true && Robot.display == true ) 
				{
					Robot.displayLegRight = true;
				}
				
				// DISPLAY = FALSE ; LEG RIGHT DISPLAY = FALSE
				else if( Robot.displayLegRight == false && Robot.display == false ) 
				{
					Robot.displayLegRight = false;
				}
			}
			else 
				
			if (gameObject.name.Equals("robot_button_left"))
			{		
				// The left button unfolds any folded part and then fires each part's active
				// trigger. A trigger stays pending until the Animator consumes it, so the
				// controller's transitions decide whether the second trigger follows the display
				// animation.
				Robot.buttons.anim.SetTrigger("buttons_move");
				
				// DISPLAY = TRUE ; HEAD DISPLAY = TRUE
				if( Robot.displayHead == false ) 
				{	 
					Robot.head.anim.SetTrigger("head_mode_display");
					Robot.displayHead = true;
					Robot.head.sounds[0].Play();	
				}
				Robot.head.anim.SetTrigger("head_mode_on");
				
				
				// DISPLAY = TRUE ; ARM LEFT DISPLAY = TRUE
				if( Robot.displayArmLeft == false ) 
				{	 
					Robot.armLeft.anim.SetTrigger("arm_left_mode_display");
					Robot.displayArmLeft = true;
					Robot.armLeft.sounds[0].Play();	
				}
				Robot.armLeft.anim.SetTrigger("arm_left_mode_roll");
				Robot.armLeft.sounds[2].Play();	
				
				
				// DISPLAY = TRUE ; ARM RIGHT DISPLAY = TRUE
				if( Robot.displayArmRight == false ) 
				{	 
					Robot.armRight.anim.SetTrigger("arm_right_mode_display");
					Robot.displayArmRight = true;
					Robot.armRight.sounds[0].Play();	
				}
				Robot.armRight.anim.SetTrigger("arm_right_mode_roll");
				Robot.armRight.sounds[2].Play();	
				
				
				// DISPLAY = TRUE ; LEG LEFT DISPLAY = TRUE
				if( Robot.displayLegLeft == false ) 
				{	 
					Robot.legLeft.anim.SetTrigger("leg_left_mode_display");
					Robot.displayLegLeft = true;
					Robot.legLeft.sounds[0].Play();	
				}

				// DISPLAY = TRUE ; LEG LEFT DISPLAY ON = TRUE
				if( Robot.displayLegLeftOn == false ) 
				{	  
					Robot.legLeft.anim.SetTrigger("leg_left_stand_up_on");
					Robot.displayLegLeftOn = true;
					Robot.legLeft.sounds[0].Play();	
				}
				
				
				// DISPLAY = TRUE ; LEG RIGHT DISPLAY = TRUE
				if( Robot.displayLegRight == false ) 
				{	  
					Robot.legRight.anim.SetTrigger("leg_right_mode_display");
					Robot.displayLegRight = true;
					Robot.legRight.sounds[0].Play();	
				}

				// DISPLAY = TRUE ; LEG RIGHT DISPLAY ON = TRUE
				if( Robot.displayLegRightOn == false ) 
				{	  
					Robot.legRight.anim.SetTrigger("leg_right_stand_up_on");
					Robot.displayLegRightOn = true;
					Robot.legRight.sounds[0].Play();	
				}
				
				// With displayLegs set, the next middle tap toggles it to false and folds both
				// legs.
				Robot.displayLegs = true;
				
			}
			else 
				
			if( gameObject.name.Equals("robot_button_middle"))
			{
				// The middle button toggles displayLegs. It then stands both legs up, unfolding
				// them first if needed, or folds them to cube.
				if(Robot.displayLegs == false)
				{
					Robot.displayLegs = true;
				}
				else
				{
					Robot.displayLegs = false;
				}
				
				
				// DISPLAY = TRUE ; LEG LEFT DISPLAY ON = TRUE
				if( Robot.displayLegLeftOn == false && Robot.displayLegs == true) 
				{	
					if(Robot.displayLegLeft == false)
					{
						Robot.legLeft.anim.SetTrigger("leg_left_mode_display");
						Robot.displayLegLeft = true;
					}
					Robot.legLeft.anim.SetTrigger("leg_left_stand_up_on");
					Robot.displayLegLeftOn = true;
					Robot.legLeft.sounds[0].Play();	
				}

				// DISPLAY = FALSE ; LEG LEFT DISPLAY ON = TRUE
				else if( Robot.displayLegs == false ) 
				{	
					// The left leg folds only if it is unfolded or standing, so an already cubed
					// leg plays no sound.
					if(Robot.displayLegLeftOn == true || Robot.displayLegLeft == true)
					{
						Robot.legLeft.anim.SetTrigger("leg_left_mode_cube");
						Robot.displayLegLeft = false;
						Robot.displayLegLeftOn = false;
						Robot.legLeft.sounds[1].Play();	
					}
					
				}
				
				// DISPLAY = TRUE ; LEG RIGHT DISPLAY ON = TRUE
				if( Robot.displayLegRightOn == false && Robot.displayLegs == true ) 
				{	  		
					if(Robot.displayLegRight == false)
					{
						Robot.legRight.anim.SetTrigger("leg_right_mode_display");
						Robot.displayLegRight = true;
					}
					Robot.legRight.anim.SetTrigger("leg_right_stand_up_on");
					Robot.displayLegRightOn = true;
					Robot.legRight.sounds[0].Play();			
				}

				// DISPLAY = FALSE ; LEG RIGHT DISPLAY ON = TRUE
				else if( Robot.displayLegs == false && ( Robot.displayLegRightOn == true || Robot.displayLegRight == true ) ) 
				{	  
					Robot.legRight.anim.SetTrigger("leg_right_mode_cube");
					Robot.displayLegRight = false;
					Robot.displayLegRightOn = false;
					Robot.legRight.sounds[1].Play();	
				}
			}
			else 
				
			if( gameObject.name.Equals("robot_button_right"))
			{
				
				// DISPLAY = TRUE ; RIGHT DISPLAY = TRUE
				if( Robot.displayArmRight == false ) 
				{	 
					Robot.armRight.anim.SetTrigger("arm_right_mode_display");
					Robot.displayArmRight = true;
					Robot.armRight.sounds[0].Play();	
				}
				Robot.armRight.anim.SetTrigger("arm_right_mode_pick");
				Robot.armRight.sounds[3].Play();
					
				
				// DISPLAY = TRUE ; ARM LEFT DISPLAY = TRUE
				if( Robot.displayArmLeft == false ) 
				{	 
					Robot.armLeft.anim.SetTrigger("arm_left_mode_display");
					Robot.displayArmLeft = true;
					Robot.armLeft.sounds[0].Play();	
				}
				Robot.armLeft.anim.SetTrigger("arm_left_mode_pick");
				Robot.armLeft.sounds[3].Play();
					
				playRandomVoice();
			}
		}
	}
	
	private void SetAudioRobot()
	{
		// Three sources hold the three voice clips that playRandomVoice picks from.
		AddAudioSources(gameObject,3);
		sounds = GetComponents<AudioSource>();
		// Three levels up is the character root instantiated by Robot_Experience.
		SoundsHandler soundsHandler = transform.parent.transform.parent.transform.parent.GetComponent<SoundsHandler>();
		sounds[0].clip = soundsHandler.GetSound("robot_voice_1");
		sounds[1].clip = soundsHandler.GetSound("robot_voice_2");
		sounds[2].clip = soundsHandler.GetSound("robot_voice_3");
		SetAudioMixers(sounds,"Experience","Character");
	}
	
	public void playRandomVoice()
	{
		// The index is 0, 1 or 2, and PlayDelayed starts the clip 1.5 s later. Robot_Head also
		// calls this method.
		sounds[Random.Range(0,3)].PlayDelayed(1.5f);
	}
	
}
