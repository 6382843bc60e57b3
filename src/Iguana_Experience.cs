/*
 * Registers the iguana word on wake, then builds the Iguana character and an environment from
 * caller-supplied prefabs. Each is scaled, placed and turned 180 degrees, and the environment's
 * ambient clip comes from its own SoundsHandler.
 */
using UnityEngine;

public class Iguana_Experience : Letter
{

    public void Awake()
    {

        wordId = "iguana";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.5f, 0.5f, 0.5f);
        SetPosition(character, 0f, 0.09f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.7f, 0f, 0.5f, 0f);
        character.AddComponent<Iguana>();

        return character;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetScale(g, 0.39f, 0.39f, 0.39f);
        SetPosition(g, 0f, -0.89f, 0.13f);
        SetRotation(g, 0f, 180f, 0f);

        // GetComponent returns null without a SoundsHandler, so the prefab must carry one or this
        // line throws.
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("nnandu_environment"));

        return g;

    }

}
