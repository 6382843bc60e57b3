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
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/beto_robot") as GameObject);
		SetParent(gameObject, result, false);
		SetScale(gameObject, 1f, 1f, 1f);
		SetPosition(gameObject, 0f, 0f, 0f);
		SetRotation(gameObject, 0f, 0f, 0f);
		Beto_Robot beto_Robot = gameObject.AddComponent<Beto_Robot>();
		// The collider lets Beto_Robot.OnMouseDown receive taps.
		AddSphereCollider(gameObject, 0.8f, 1, 0, 0);
		GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/robot") as GameObject);
		// The box collider lets Beto_Robot_Robot receive taps. Its voice clips come from
		// Beto_Robot's SoundsHandler.
		AddBoxCollider(gameObject2, 1f, 1f, 1f);
		gameObject2.AddComponent<Beto_Robot_Robot>().betoRobot = beto_Robot;
		SetParent(gameObject2, result, false);
		SetScale(gameObject2, 1f, 1f, 1f);
		SetPosition(gameObject2, -1.11f, -0.45f, 0f);
		SetRotation(gameObject2, 0f, 149f, 0f);
		// robot_head, robot_arm_right, robot_leg_right, robot_buttons and robot_body/robot_bottom
		// must all exist in the robot prefab, or Find returns null.
		GameObject gameObject3 = gameObject2.transform.Find("robot_head").gameObject;
		SetPosition(gameObject3, 0f, 0.5f, 0f);
		SetRotation(gameObject3, 0f, 0f, 0f);
		GameObject gameObject4 = gameObject2.transform.Find("robot_arm_right").gameObject;
		SetPosition(gameObject4, 0.559f, -0.063f, -0.088f);
		SetRotation(gameObject4, 0f, 0f, 0f);
		GameObject gameObject5 = gameObject2.transform.Find("robot_leg_right").gameObject;
		SetPosition(gameObject5, 0.31f, 0f, 0.51f);
		SetRotation(gameObject5, 0f, 37.21f, 0f);
		GameObject gameObject6 = gameObject2.transform.Find("robot_buttons").gameObject;
		SetPosition(gameObject6, -0.66f, -0.93f, 1.36f);
		SetRotation(gameObject6, -90f, 0f, 0f);
		GameObject gameObject7 = gameObject2.transform.Find("robot_body").gameObject.transform.Find("robot_bottom").gameObject;
		SetPosition(gameObject7, -0.91f, -0.28f, -0.06f);
		SetRotation(gameObject7, 0f, 143.694f, 180f);
		GameObject gameObject8 = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
		SetParent(gameObject8, result, false);
		SetScale(gameObject8, 0.75f, 0.75f, 0.75f);
		SetPosition(gameObject8, 0.77f, -1f, 0f);
		SetRotation(gameObject8, 0f, 0f, 0f);
		GameObject gameObject9 = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/nut_wrench") as GameObject);
		// The wrench is parented to Beto so it moves with him.
		SetParent(gameObject9, gameObject8, false);
		SetScale(gameObject9, 0.4f, 0.4f, 0.4f);
		SetPosition(gameObject9, -0.13f, 0.97f, 0.24f);
		SetRotation(gameObject9, -0.92f, -9.75f, -24.3f);
		// This flag is cleared before AddComponent, because the new Beto_Hub's Awake runs inside
		// that call.
		Beto_Hub.fromHub = false;
		Beto_Hub beto_Hub = gameObject8.AddComponent<Beto_Hub>();
		beto_Hub.onlyAnim = true;
        // Beto_Robot reads beto only on a tap, so this assignment comes first.
        beto_Robot.beto = beto_Hub;
		StartCoroutine(beto_Hub.ShowHello());
		return result;
	}
}
