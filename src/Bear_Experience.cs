using System;
using UnityEngine;
public class Bear_Experience : Letter
{
	public void Awake()
	{
		wordId = "bear";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.4f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetScale(gameObject, 1f, 1f, 1f);
		SetPosition(gameObject, 0f, -0.09f, -0.31f);
		SetRotation(gameObject, 0f, 180f, 0f);
		// The collider lets Bear.OnMouseDown receive taps.
		AddSphereCollider(gameObject, 0.7f, 0f, 0.5f, 0f);
		gameObject.AddComponent<Bear>();
		return gameObject;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetScale(gameObject, 0.39f, 0.39f, 0.39f);
		SetPosition(gameObject, 0f, -0.89f, 0.13f);
		SetRotation(gameObject, 0f, 180f, 0f);
		// The environment prefab must carry a SoundsHandler that holds the clip named
		// nnandu_environment.
		SetAudioEnvironmenByClip(gameObject, gameObject.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
		return gameObject;
	}
}
