/*
 * Sets up the "flame" word and builds the clickable flame and its environment. The flame gets a
 * sphere collider and the Flame behaviour. The environment is scaled and placed under it, with an
 * ambient clip taken from its own SoundsHandler.
 */
using UnityEngine;

public class Flame_Experience : Letter
{

	public void Awake()
	{
		wordId = "flame";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject flame = Instantiate(obj);
        SetScale(flame, 1f, 1f, 1f);
        SetPosition(flame, 0.15f, 0, 0);
        SetRotation(flame, 0, 180, 0);
        // This sphere collider is what lets the flame receive the clicks that Flame uses to replay
        // its particles.
        AddSphereCollider(flame, 0.7f, 0, 0.5f, 0);

		flame.AddComponent<Flame>();
		return flame;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject env = Instantiate(obj);
        SetScale(env, 0.39f, 0.39f, 0.39f);
        SetPosition(env, 0, -0.89f, 0.13f);
        SetRotation(env, 0, 180, 0);
		SetAudioEnvironmenByClip(env, env.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));
		return env;
	}
}
