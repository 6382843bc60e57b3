/*
 * Sets up the "fox" word and builds the clickable fox with a sphere collider and the Fox
 * behaviour. It places a scaled environment and gives it the ambient clip named in the code.
 */
using UnityEngine;

public class Fox_Experience : Letter
{

	public void Awake()
	{
		wordId = "fox";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject fox = Instantiate(obj);
        SetScale(fox, 0.7f, 0.7f, 0.7f);
        SetPosition(fox, 0, 0, 0);
        SetRotation(fox, 0, 180, 0);
        AddSphereCollider(fox, 0.7f, 0, 0.5f, 0);

        fox.AddComponent<Fox>();
		return fox;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject env = Instantiate(obj);
        SetScale(env, 1.32f, 1.32f, 1.32f);
        SetPosition(env, -0.03f, 0, 0.07f);
        SetRotation(env, 0, 180, 0);
        // The environment model must carry a SoundsHandler that can supply this clip.
        SetAudioEnvironmenByClip(env, env.GetComponent<SoundsHandler>().GetSound("elephant_environment"));
        return env;
	}
}
