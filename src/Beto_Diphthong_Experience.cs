using System;
using UnityEngine;
public class Beto_Diphthong_Experience : Letter
{
	public GameObject GetEnvironment()
	{
		GetComponentInParent<AsyncExperienceLoader>();
		GameObject result = new GameObject("Group");
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/beto_diphthong") as GameObject);
		SetParent(gameObject, result, false);
		SetScale(gameObject, 1f, 1f, 1f);
		SetPosition(gameObject, 0f, 0f, 0f);
		SetRotation(gameObject, 0f, 0f, 0f);
		Beto_Diphthong beto_Diphthong = gameObject.AddComponent<Beto_Diphthong>();
		// The collider lets Beto_Diphthong.OnMouseDown receive taps.
		AddSphereCollider(gameObject, 0.8f, 0, 0, 0);
		GameObject gameObject2 = Instantiate(Resources.Load("AssetBundle/Objects/cloud_comic") as GameObject);
		SetParent(gameObject2, result, false);
		SetScale(gameObject2, 0.7f, 0.7f, 0.7f);
		SetPosition(gameObject2, 1f, 1.7f, 0.4f);
		SetRotation(gameObject2, 0f, 0f, 0f);
		Cloud_Comic cloud_Comic = gameObject2.AddComponent<Cloud_Comic>();
        // Beto_Diphthong.Start runs after this method returns, so cloud and beto are set before
        // Run uses them.
        beto_Diphthong.cloud = cloud_Comic;
		GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load("AssetBundle/Objects/cx_cal40_beto") as GameObject);
		SetParent(gameObject3, result, false);
		SetScale(gameObject3, 0.75f, 0.75f, 0.75f);
		SetPosition(gameObject3, 0f, -1f, 0f);
		SetRotation(gameObject3, 0f, 180f, 0f);
		// This flag is cleared before AddComponent, because the new Beto_Hub's Awake runs inside
		// that call.
		Beto_Hub.fromHub = false;
		Beto_Hub beto_Hub = gameObject3.AddComponent<Beto_Hub>();
		beto_Hub.onlyAnim = true;
        beto_Diphthong.beto = beto_Hub;
		// The greeting coroutine runs on this loader, not on the Beto object.
		StartCoroutine(beto_Hub.ShowHello());
		return result;
	}
}
