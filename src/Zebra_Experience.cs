/*
 * Sets up the zebra letter experience. Awake sets the word and its uppercase first character and
 * calls IncrementYPosition with 0.40. GetCharacter places the model with a sphere collider and
 * attaches the Zebra behaviour, and GetEnvironment scales and places the environment and assigns
 * its ambient clip from the environment's SoundsHandler.
 */
using UnityEngine;

public class Zebra_Experience : Letter 
{
    public void Awake()
    {
        wordId = "zebra";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.40f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;

        SetScale(character, 0.75f, 0.75f, 0.75f);
        SetPosition(character, 0f, 0f, 0f);
        SetRotation(character, 0f, 180f, 0f);

        AddSphereCollider(character, 0.7f, 0f, 0.5f, 0f);

        character.AddComponent<Zebra>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;

        SetScale(environment, 1.32f, 1.32f, 1.32f);
        SetPosition(environment, -0.03f, 0f, 0.07f);
        SetRotation(environment, 0f, 180f, 0f);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("elephant_environment"));

        return environment;
    }
}
