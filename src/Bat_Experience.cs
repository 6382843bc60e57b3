/*
 * Registers the bat word on Awake and builds the bat character and its environment from prefabs
 * the caller supplies.
 */
using System;
using UnityEngine;
public class Bat_Experience : Letter
{
	public void Awake()
	{
		wordId = "bat";
		// Keeps element 0 of the name text and upper-cases it, so a leading 'b' gives "B"; an
		// empty result makes the index throw.
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.5f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}
	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject character = UnityEngine.Object.Instantiate(obj);
		SetScale(character, 0.5f, 0.5f, 0.5f);
		SetPosition(character, 0f, 0.3f, 0f);
		SetRotation(character, 0f, 180f, 0f);
		AddSphereCollider(character, 0.13f, 0f, 0.1f, 0.05f);
		character.AddComponent<Bat>();
		return character;
	}
	public GameObject GetEnvironment(GameObject obj = null)
	{
		// The environment instance goes under a new empty "Environment" object, and the caller
		// gets that wrapper back.
		GameObject parent = new GameObject("Environment");
		GameObject environment = UnityEngine.Object.Instantiate(obj);
		SetParent(environment, parent, false);
		SetScale(environment, 0.0909f, 0.0909f, 0.0909f);
		SetPosition(environment, 0f, -0.61f, 0f);
		SetRotation(environment, 0f, 90f, 0f);
		return parent;
	}
}
