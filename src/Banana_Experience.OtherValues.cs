/*
 * Sets up the banana word on Awake and builds the banana character and its environment from
 * prefabs the caller passes in. The character gets a sphere collider and a Banana component; the
 * environment only gets placement and scale.
 */
using System;
public class Banana_Experience : Letter
{
	public void Awake()
	{
		wordId = "banana";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.4f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	public UnityEngine.GameObject GetCharacter(UnityEngine.GameObject obj = null)
	{
		// Callers must pass a prefab: with the default null, Object.Instantiate throws.
		UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetScale(gameObject, 5f, 5f, 5f);
		SetPosition(gameObject, 0f, 0f, 0f);
		SetRotation(gameObject, 0f, 180f, 0f);
		AddSphereCollider(gameObject, 0.7f, 0f, 0.5f, 0f);
		gameObject.AddComponent<Banana>();
		return gameObject;
	}

	public UnityEngine.GameObject GetEnvironment(UnityEngine.GameObject obj = null)
	{
		UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(obj);
		SetPosition(gameObject, -0.011f, -0.659f, 0.024f);
		SetScale(gameObject, 0.234f, 0.234f, 0.234f);
		return gameObject;
	}
}
