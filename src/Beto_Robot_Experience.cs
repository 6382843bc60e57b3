/*
 * Registers the beto_robot word on Awake. GetEnvironment builds the robot scene under a "Group"
 * object: the clickable Beto_Robot board, a robot whose parts are repositioned and whose clicks go
 * to a Beto_Robot_Robot, and a Beto holding a wrench. Beto's hub is linked to the board so that
 * the board's clicks drive Beto's animations.
 */
using System;
using UnityEngine;
public class Beto_Robot_Experience : Letter
{
	public void Awake()
	{
		wordId = "beto_robot";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.6f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	public new GameObject GetEnvironment()
	{
		GetComponentInParent<AsyncExperienceLoader>();
		GameObject result = new GameObject("Group");
		GameObject character = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/beto_robot") as GameObject);
		SetParent(character, result, false);
		SetScale(character, 1f, 1f, 1f);
		SetPosition(character, 0f, 0f, 0f);
		SetRotation(character, 0f, 0f, 0f);
		Beto_Robot beto_Robot = character.AddComponent<Beto_Robot>();
		AddSphereCollider(character, 0.8f, 1, 0, 0);
		GameObject robot = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/robot") as GameObject);
		AddBoxCollider(robot, 1f, 1f, 1f);
		// betoRobot gives the robot access to the board's SoundsHandler for its voice clips.
		robot.AddComponent<Beto_Robot_Robot>().betoRobot = beto_Robot;
		SetParent(robot, result, false);
		SetScale(robot, 1f, 1f, 1f);
		SetPosition(robot, -1.11f, -0.45f, 0f);
		SetRotation(robot, 0f, 149f, 0f);
		// The robot parts are reached by child name, with the bottom nested under robot_body.
		// Transform.Find returns null for a missing name, and the .gameObject access then throws.
		GameObject head = robot.transform.Find("robot_head").gameObject;
		SetPosition(head, 0f, 0.5f, 0f);
		SetRotation(head, 0f, 0f, 0f);
		GameObject armRight = robot.transform.Find("robot_arm_right").gameObject;
		SetPosition(armRight, 0.559f, -0.063f, -0.088f);
		SetRotation(armRight, 0f, 0f, 0f);
		GameObject legRight = robot.transform.Find("robot_leg_right").gameObject;
		SetPosition(legRight, 0.31f, 0f, 0.51f);
		SetRotation(legRight, 0f, 37.21f, 0f);
		GameObject buttons = robot.transform.Find("robot_buttons").gameObject;
		SetPosition(buttons, -0.66f, -0.93f, 1.36f);
		SetRotation(buttons, -90f, 0f, 0f);
		GameObject bottom = robot.transform.Find("robot_body").gameObject.transform.Find("robot_bottom").gameObject;
		SetPosition(bottom, -0.91f, -0.28f, -0.06f);
		SetRotation(bottom, 0f, 143.694f, 180f);
		GameObject beto = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
		SetParent(beto, result, false);
		SetScale(beto, 0.75f, 0.75f, 0.75f);
		SetPosition(beto, 0.77f, -1f, 0f);
		SetRotation(beto, 0f, 0f, 0f);
		GameObject wrench = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/nut_wrench") as GameObject);
		// The wrench is parented to Beto, not to the group, so it moves with the Beto instance.
		SetParent(wrench, beto, false);
		SetScale(wrench, 0.4f, 0.4f, 0.4f);
		SetPosition(wrench, -0.13f, 0.97f, 0.24f);
		SetRotation(wrench, -0.92f, -9.75f, -24.3f);
		Beto_Hub.fromHub = false;
		Beto_Hub beto_Hub = beto.AddComponent<Beto_Hub>();
		beto_Hub.onlyAnim = true;
        beto_Robot.beto = beto_Hub;
		StartCoroutine(beto_Hub.ShowHello());
		return result;
	}
}
