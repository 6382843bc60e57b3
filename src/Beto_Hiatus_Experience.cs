/*
 * Builds the hiatus activity as a "Group" with three children loaded from Resources. The hiatus
 * board gets Beto_Hiatus and a sphere collider so it receives clicks, the comic cloud gets
 * Cloud_Comic, and Beto gets Beto_Hub set to animation-only. The board's cloud and beto fields are
 * wired to these.
 */
using System;
using UnityEngine;
public class Beto_Hiatus_Experience : Letter
{
	public GameObject GetEnvironment()
	{
		GetComponentInParent<AsyncExperienceLoader>();
		GameObject result = new GameObject("Group");
		GameObject character = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/beto_hiatus") as GameObject);
		SetParent(character, result, false);
		SetScale(character, 1f, 1f, 1f);
		SetPosition(character, 0f, 0f, 0f);
		SetRotation(character, 0f, 0f, 0f);
		Beto_Hiatus beto_Hiatus = character.AddComponent<Beto_Hiatus>();
		AddSphereCollider(character, 0.8f, 0, 0, 0);
		GameObject cloud = Instantiate(Resources.Load("AssetBundle/Objects/cloud_comic") as GameObject);
		SetParent(cloud, result, false);
		SetScale(cloud, 0.7f, 0.7f, 0.7f);
		SetPosition(cloud, 1f, 1.7f, 0.4f);
		SetRotation(cloud, 0f, 0f, 0f);
		Cloud_Comic cloud_Comic = cloud.AddComponent<Cloud_Comic>();
        beto_Hiatus.cloud = cloud_Comic;
		GameObject beto = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
		SetParent(beto, result, false);
		SetScale(beto, 0.75f, 0.75f, 0.75f);
		SetPosition(beto, 0f, -1f, 0f);
		SetRotation(beto, 0f, 180f, 0f);
		// The static flag is cleared before Beto_Hub is added, so any read from the new component
		// already sees false.
		Beto_Hub.fromHub = false;
		Beto_Hub beto_Hub = beto.AddComponent<Beto_Hub>();
		beto_Hub.onlyAnim = true;
        beto_Hiatus.beto = beto_Hub;
		StartCoroutine(beto_Hub.ShowHello());
		return result;
	}
}
