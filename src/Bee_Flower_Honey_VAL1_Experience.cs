using System;
using UnityEngine;
public class Bee_Flower_Honey_VAL1_Experience : Letter
{
	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		gameObject.name = "Group";
		SetPosition(gameObject, 0f, -1f, 0f);
		// There must be an AsyncExperienceLoader on this object or a parent. Its bank supplies the
		// flower, bee and honey prefabs.
		AsyncExperienceLoader componentInParent = GetComponentInParent<AsyncExperienceLoader>();
		string name = "/Objects/flower";
		GameObject gameObject2 = UnityEngine.Object.Instantiate(componentInParent.bank.GetAsset<GameObject>(name));
		SetParent(gameObject2, gameObject, false);
		SetScale(gameObject2, 0.199f, 0.199f, 0.199f);
		SetPosition(gameObject2, 0f, -0.078f, 0f);
		SetRotation(gameObject2, 0f, 179.6f, 0f);
		AddSphereCollider(gameObject2, 3.192f, 0f, 2.86f, 0.05f);
		gameObject2.AddComponent<Flower>();
		name = "/Objects/bee";
		GameObject gameObject3 = UnityEngine.Object.Instantiate(componentInParent.bank.GetAsset<GameObject>(name));
		SetParent(gameObject3, gameObject, false);
		SetScale(gameObject3, 1f, 1f, 1f);
		SetPosition(gameObject3, -0.7f, 0.5f, -0.35f);
		SetRotation(gameObject3, 0f, 180f, 0f);
		AddSphereCollider(gameObject3, 0.4f, 0f, 0.6f, 0f);
		// Reusing Bee gives this bee the same tap animations and looping buzz as the single bee
		// card.
		gameObject3.AddComponent<Bee>();
		name = "/Objects/honey";
		GameObject gameObject4 = UnityEngine.Object.Instantiate(componentInParent.bank.GetAsset<GameObject>(name));
		// The honey is parented to the bee's jnt_COG_01 joint so it follows the bee's animation.
		// The path bee_joints/grp_scale_joint/jnt_COG_01 must exist in the bee prefab.
		SetParent(gameObject4, gameObject3.transform.Find("bee_joints").gameObject.transform.Find("grp_scale_joint").gameObject.transform.Find("jnt_COG_01").gameObject, false);
		SetScale(gameObject4, 0.2f, 0.2f, 0.2f);
		SetPosition(gameObject4, -0.18f, 0.15f, 0.13f);
		SetRotation(gameObject4, -25f, -12f, 51f);
		return gameObject;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetScale(gameObject, 0.4111f, 0.4111f, 0.4111f);
		SetPosition(gameObject, 0f, -0.41f, 0f);
		SetRotation(gameObject, 0f, 180f, 0f);
		SetAudioEnvironmenByClip(gameObject, gameObject.GetComponent<SoundsHandler>().GetSound("flower_environment"));
		return gameObject;
	}
}
