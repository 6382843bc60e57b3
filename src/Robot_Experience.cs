/*
 * Sets up the robot letter and builds a clickable robot from a model. Awake sets the word id,
 * takes the upper-cased first letter of the character name, applies a vertical offset and sets the
 * word. GetCharacter instantiates the model, places it, and finds each part by child name. It
 * gives each part a box collider so mouse clicks reach it, and attaches that part's controller
 * script. It stores each part in Robot's static fields, then adds the Robot component last and
 * calls SetValues on it.
 */
using UnityEngine;

public class Robot_Experience : Letter
{
	public void Awake()
	{
		wordId = "robot";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.6f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	public override GameObject GetCharacter(GameObject obj = null)
	{
		// This call comes before any part controller is attached, so the new instance's
		// controllers first run against whatever shared state this reset leaves.
		Robot.resetDisplay();
		GameObject character = Instantiate( obj );
		SetScale(character ,1.2751f,1.2751f,1.2751f);
		SetRotation(character,0,180,0);
		SetPosition(character,0,-0.6f,0.03f);
		
		//Robot_Buttons
		Robot.robot_buttons = character.transform.Find("robot_buttons").gameObject;
		// The button meshes sit under an inner object that is also named robot_buttons. From a
		// button, Robot_Buttons goes up two parents to reach the outer object's Animator, and up
		// three to reach the character root's SoundsHandler.
		GameObject buttons = Robot.robot_buttons.transform.Find("robot_buttons").gameObject;
		if(buttons != null)
		{
			Robot.controller_button_left = buttons.transform.Find("robot_button_left").gameObject;
			AddBoxCollider(Robot.controller_button_left,0.27f,0.32f,0.1f);
			Robot.controller_button_left.AddComponent<Robot_Buttons>();
			
			Robot.controller_button_right = buttons.transform.Find("robot_button_right").gameObject;
			AddBoxCollider(Robot.controller_button_right,0.27f,0.32f,0.1f);
			Robot.controller_button_right.AddComponent<Robot_Buttons>();
			
			Robot.controller_button_middle = buttons.transform.Find("robot_button_middle").gameObject;
			AddBoxCollider(Robot.controller_button_middle,0.27f,0.32f,0.1f);
			Robot.controller_button_middle.AddComponent<Robot_Buttons>();
			
			Robot.controller_button_top = buttons.transform.Find("robot_button_top").gameObject;
			// The top button gets a wider, shorter collider (0.8 × 0.2) than the three 0.27 × 0.32
			// buttons.
			AddBoxCollider(Robot.controller_button_top,0.8f,0.2f,0.1f);
			Robot.controller_button_top.AddComponent<Robot_Buttons>();
		}
		
		//Robot_Head
		Robot.controller_head = character.transform.Find("robot_head").gameObject;
		AddBoxCollider(Robot.controller_head,0.8f,0.5f,0.8f,new Vector3(0,0.5f,0));
		Robot.controller_head.AddComponent<Robot_Head>();
		
		//Robot_Arm_Left
		Robot.controller_arm_left = character.transform.Find("robot_arm_left").gameObject;
		// The arm colliders are mirrored: the center is shifted -0.4 on X here and +0.4 for the
		// right arm.
		AddBoxCollider(Robot.controller_arm_left,0.86f,0.57f,0.78f,new Vector3(-0.4f,0,0));
		Robot.controller_arm_left.AddComponent<Robot_Arm_Left>();
		
		//Robot_Arm_Right
		Robot.controller_arm_right = character.transform.Find("robot_arm_right").gameObject;
		AddBoxCollider(Robot.controller_arm_right,0.86f,0.57f,0.78f,new Vector3(0.4f,0,0));
		Robot.controller_arm_right.AddComponent<Robot_Arm_Right>();
		
		//Robot_Leg_Left
		Robot.controller_leg_left = character.transform.Find("robot_leg_left").transform.Find("robot_leg_left").transform.Find("robot_foot").gameObject;
		AddBoxCollider(Robot.controller_leg_left,0.31f,0.29f,0.74f,new Vector3(0,-0.1f,-0.3f));
		Robot.controller_leg_left.AddComponent<Robot_Leg_Left>();

		//Robot_Leg_Right
		Robot.controller_leg_right = character.transform.Find("robot_leg_right").transform.Find("robot_leg_right").transform.Find("robot_foot").gameObject;
		AddBoxCollider(Robot.controller_leg_right,0.31f,0.29f,0.74f,new Vector3(0,-0.1f,-0.3f));
		Robot.controller_leg_right.AddComponent<Robot_Leg_Right>();

		character.AddComponent<Robot>().SetValues();
		return character;
	}
}
