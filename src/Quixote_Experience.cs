/*
 * Sets up the Quixote letter entry: Awake registers the word "quixote" and its uppercased first
 * character, and the two factory methods clone the given prefabs and place them, attaching Quixote
 * to the character and a mountain ambience to the environment.
 */
using UnityEngine;

public class Quixote_Experience : Letter
{
    public void Awake()
    {
        wordId = "quixote";

        // Takes the first character of the name text and uppercases it.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.85f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var character = Instantiate(obj);

        SetScale(character, 0.14f, 0.14f, 0.14f);
        SetPosition(character, 0, 0, -0.24f);
        SetRotation(character, 0, 180, 0);
        AddSphereCollider(character, 5f, 0, 5f);

        character.AddComponent<Quixote>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);

        SetScale(environment, 0.14f, 0.14f, 0.14f);
        SetPosition(environment, 0, -0.6f, 0);
        SetRotation(environment, 0, 180, 0);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("mountain_sound"));

        return environment;
    }
}
