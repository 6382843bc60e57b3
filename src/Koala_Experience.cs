/*
 * Registers the koala word with a 0.5 Y increment before SetWord, and builds a Koala character
 * placed off-centre and turned about 98.5 degrees, plus an environment.
 */
using UnityEngine;

public class Koala_Experience : Letter
{

    public void Awake()
    {

        wordId = "koala";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);

        SetWord(WORD_FROM.TEXT_CHARACTERS);

	}

	public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.3f, 0.3f, 0.3f);
        SetPosition(character, -0.47f, 0f, -0.39f);
        SetRotation(character, 0f, 98.51f, 0f);
        AddSphereCollider(character, 0.7f, 0f, 0.5f, 0f);
        character.AddComponent<Koala>();

        return character;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        // This uses the same scale, position, rotation and nnandu_environment clip as the
        // Iguana_Experience and Ladybug_Experience environments.
        SetScale(g, 0.39f, 0.39f, 0.39f);
        SetPosition(g, 0f, -0.89f, 0.13f);
        SetRotation(g, 0f, 180f, 0f);

        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));

        return g;

    }

}
