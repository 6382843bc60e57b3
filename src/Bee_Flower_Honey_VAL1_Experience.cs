/*
 * Builds a flower, bee and honey scene. The passed prefab becomes the "Group" root, and the flower
 * and bee are loaded from the parent loader's bank and placed under it. The honey is attached to
 * the bee's skeleton. A second method builds the flower environment with its ambient clip.
 */
using System;
using UnityEngine;
public class Bee_Flower_Honey_VAL1_Experience : Letter
{
	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject group = UnityEngine.Object.Instantiate(obj);
		group.name = "Group";
		SetPosition(group, 0f, -1f, 0f);
		// Needs an AsyncExperienceLoader on this object or an ancestor; otherwise loader is null
		// and the bank lookups throw.
		AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();
		string name = "/Objects/flower";
		GameObject flower = UnityEngine.Object.Instantiate(loader.bank.GetAsset<GameObject>(name));
		SetParent(flower, group, false);
		SetScale(flower, 0.199f, 0.199f, 0.199f);
		SetPosition(flower, 0f, -0.078f, 0f);
		SetRotation(flower, 0f, 179.6f, 0f);
		AddSphereCollider(flower, 3.192f, 0f, 2.86f, 0.05f);
		flower.AddComponent<Flower>();
		name = "/Objects/bee";
		GameObject bee = UnityEngine.Object.Instantiate(loader.bank.GetAsset<GameObject>(name));
		SetParent(bee, group, false);
		SetScale(bee, 1f, 1f, 1f);
		SetPosition(bee, -0.7f, 0.5f, -0.35f);
		SetRotation(bee, 0f, 180f, 0f);
		AddSphereCollider(bee, 0.4f, 0f, 0.6f, 0f);
		bee.AddComponent<Bee>();
		name = "/Objects/honey";
		GameObject honey = UnityEngine.Object.Instantiate(loader.bank.GetAsset<GameObject>(name));
		// Parenting to the jnt_COG_01 joint makes the honey move with the bee's animation. Each
		// Find returns null for a missing name, so a renamed joint throws here.
		SetParent(honey, bee.transform.Find("bee_joints").gameObject.transform.Find("grp_scale_joint").gameObject.transform.Find("jnt_COG_01").gameObject, false);
		SetScale(honey, 0.2f, 0.2f, 0.2f);
		SetPosition(honey, -0.18f, 0.15f, 0.13f);
		SetRotation(honey, -25f, -12f, 51f);
		return group;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject environment = UnityEngine.Object.Instantiate(obj);
		SetScale(environment, 0.4111f, 0.4111f, 0.4111f);
		SetPosition(environment, 0f, -0.41f, 0f);
		SetRotation(environment, 0f, 180f, 0f);
		SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("flower_environment"));
		return environment;
	}
}
