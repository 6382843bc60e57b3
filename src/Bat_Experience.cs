using System;
using UnityEngine;
public class Bat_Experience : Letter
{
	public void Awake()
	{
		wordId = "bat";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.5f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}
	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetScale(gameObject, 0.5f, 0.5f, 0.5f);
		SetPosition(gameObject, 0f, 0.3f, 0f);
		SetRotation(gameObject, 0f, 180f, 0f);
		// The collider is what lets Bat.OnMouseDown receive taps.
		AddSphereCollider(gameObject, 0.13f, 0f, 0.1f, 0.05f);
		gameObject.AddComponent<Bat>();
		return gameObject;
	}
	public GameObject GetEnvironment(GameObject obj = null)
	{
		// The empty parent wraps the instance, so the offsets below apply to the child while the
		// returned root keeps its default transform.
		GameObject gameObject = new GameObject("Environment");
		GameObject gameObject2 = UnityEngine.Object.Instantiate(obj);
		SetParent(gameObject2, gameObject, false);
		SetScale(gameObject2, 0.0909f, 0.0909f, 0.0909f);
		SetPosition(gameObject2, 0f, -0.61f, 0f);
		SetRotation(gameObject2, 0f, 90f, 0f);
		return gameObject;
	}
}
