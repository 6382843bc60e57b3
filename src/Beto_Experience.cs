/*
 * Clones the given prefab with the same scale, position, rotation and sphere collider as Abril,
 * then attaches Beto_Hub.
 */
using UnityEngine;

public class Beto_Experience : Letter {
	public GameObject GetCharacter(GameObject obj = null){
		GameObject Abril = Instantiate(obj) as GameObject;
		SetScale(Abril, 1, 1, 1);
		SetPosition(Abril, 0, -1, 0);
		SetRotation(Abril, 0, 180, 0);
		AddSphereCollider(Abril, 0.96f, 0, 0.93f, 0);
		Abril.AddComponent<Beto_Hub>();
		return Abril;
	}
}
