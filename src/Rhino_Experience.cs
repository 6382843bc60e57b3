/*
 * Sets up the rhino letter entry: Awake registers the word and its uppercased first character,
 * GetCharacter clones the rhino with a capsule collider and a Rhino behaviour, and GetEnvironment
 * places the backdrop with an ambience clip.
 */
using UnityEngine;

public class Rhino_Experience : Letter
{
    public void Awake()
    {
        wordId = "rhino";

        // Takes the first character of the name text and uppercases it.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var character = Instantiate(obj);

        SetScale(character, 0.75f, 0.75f, 0.75f);
        SetPosition(character, 0, 0, 0);
        SetRotation(character, 0, 180, 0);
        AddCapsuleCollider(character, new Vector3(0, 0.5f, 0.2f), 0.4f, 2f, 2);

        character.AddComponent<Rhino>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);

        SetScale(environment, 1.32f, 1.32f, 1.32f);
        SetPosition(environment, -0.03f, 0, 0.07f);
        SetRotation(environment, 0, 180, 0);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("elephant_environment"));

        return environment;
    }
}
