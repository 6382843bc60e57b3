/*
 * Registers the bee word on Awake and instantiates the bee character from a prefab the caller
 * supplies.
 */
using System;
using UnityEngine;
public class Bee_Experience : Letter
{
	private void Awake()
	{
		wordId = "bee";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject character = UnityEngine.Object.Instantiate(obj);
		// Placement and the collider are applied only in challenge mode; otherwise the instance
		// keeps the prefab's transform but still gets Bee.
		if (PleIQARController.arInChallenge)
		{
			SetScale(character, 2f, 2f, 2f);
			SetPosition(character, 0f, -1f, 0f);
			SetRotation(character, 0f, 180f, 0f);
			AddSphereCollider(character, 0.4f, 0f, 0.6f, 0f);
		}
		character.AddComponent<Bee>();
		return character;
	}
}
