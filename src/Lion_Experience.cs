/*
 * Registers the lion word and builds the Lion character with a sphere collider, plus an
 * environment from the supplied prefab scaled by 1.32 and turned 180 degrees.
 */
using UnityEngine;

public class Lion_Experience : Letter
{

    public void Awake()
    {

        wordId = "lion";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {

        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.8f, 0.8f, 0.8f);
        SetPosition(character, 0.04f, 0.037f, -0.01f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.48f, 0f, 0.45f, 0f);
        character.AddComponent<Lion>();

        return character;

    }

    public GameObject GetEnvironment(GameObject obj = null)
    {

        GameObject g = Instantiate(obj) as GameObject;

        SetScale(g, 1.32f, 1.32f, 1.32f);
        SetPosition(g, -0.03f, 0f, 0.07f);
        SetRotation(g, 0f, 180f, 0f);

        // The ambient clip is looked up as elephant_environment on the environment's own
        // SoundsHandler.
        SetAudioEnvironmenByClip(g, g.GetComponent<SoundsHandler>().GetSound("elephant_environment"));

        return g;

    }

}
