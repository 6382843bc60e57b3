/*
 * Sets up the "flute" word and builds the clickable flute with a sphere collider and the Flute
 * behaviour. Its environment is only placed and scaled, with no rotation and no ambient sound.
 */
using UnityEngine;

public class Flute_Experience : Letter
{

	public void Awake()
	{
		wordId = "flute";
		cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
		IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

	public GameObject GetCharacter(GameObject obj = null)
	{
		GameObject flute = Instantiate(obj);
        SetScale(flute, 0.2f, 0.2f, 0.2f);
        SetPosition(flute, 0, 0, -0.08f);
        SetRotation(flute, 0, 180, 0);
        // The collider is offset by 1.32 and 1.5 to match the flute's shape at 0.2 scale.
        AddSphereCollider(flute, 3, 0, 1.32f, 1.5f);

        flute.AddComponent<Flute>();
        return flute;
	}

	public GameObject GetEnvironment(GameObject obj = null)
	{
		GameObject env = Instantiate(obj);
        SetPosition(env, -0.011f, -0.659f, 0.024f);
        SetScale(env, 0.234f, 0.234f, 0.234f);
        return env;
	}
}
