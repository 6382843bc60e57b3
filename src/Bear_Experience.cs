/*
 * Registers the bear word on Awake and builds the bear character and environment from prefabs the
 * caller passes in.
 */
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
		GameObject character = UnityEngine.Object.Instantiate(obj);
		SetScale(character, 1f, 1f, 1f);
		SetPosition(character, 0f, -0.09f, -0.31f);
		SetRotation(character, 0f, 180f, 0f);
		AddSphereCollider(character, 0.7f, 0f, 0.5f, 0f);
		character.AddComponent<Bear>();
		return character;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject environment = UnityEngine.Object.Instantiate(obj);
		SetScale(environment, 0.39f, 0.39f, 0.39f);
		SetPosition(environment, 0f, -0.89f, 0.13f);
		SetRotation(environment, 0f, 180f, 0f);
		// The environment prefab must carry a SoundsHandler that holds "nnandu_environment".
		// Without that component, GetComponent returns null and this line throws.
		SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
		return environment;
	}
}
