/*
 * Sets up the "flower" word, without the vertical word offset some other experiences apply. It
 * builds the clickable flower with a sphere collider and the Flower behaviour, and places a scaled
 * environment that has its own ambient clip.
 */
using UnityEngine;

public class Flower_Experience : Letter
{

	public void Awake()
	{
		wordId = "flower";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject flower = Instantiate(obj);
        SetScale(flower, 0.199f, 0.199f, 0.199f);
        SetPosition(flower, 0, -0.078f, 0);
        SetRotation(flower, 0, 179.6f, 0);
        // The collider values match the 0.199 model scale, so the sphere covers the scaled-down
        // flower.
        AddSphereCollider(flower, 3.192f, 0, 2.86f, 0.05f);

        flower.AddComponent<Flower>();
		return flower;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject env = Instantiate(obj);
        SetScale(env, 0.4111f, 0.4111f, 0.4111f);
        SetPosition(env, 0, -0.41f, 0);
        SetRotation(env, 0, 180, 0);
        SetAudioEnvironmenByClip(env, env.GetComponent<SoundsHandler>().GetSound("flower_environment"));
        return env;
	}
}
