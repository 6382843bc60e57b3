/*
 * Sets up the racquet letter entry: Awake registers the word and its uppercased first character,
 * GetCharacter clones and places the racquet with a Racquet behaviour, and GetEnvironment only
 * positions and scales its clone, with no rotation or ambience.
 */
using UnityEngine;

public class Racquet_Experience : Letter
{
    public void Awake()
    {
        wordId = "racquet";

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        var character = Instantiate(obj);

        SetScale(character, 0.2f, 0.2f, 0.2f);
        SetPosition(character, 0, 0, 0);
        SetRotation(character, 0, 180, 0);
        AddSphereCollider(character, 2.9f, 0, 2f);

        character.AddComponent<Racquet>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);

        SetPosition(environment, -0.011f, -0.659f, 0.024f);
        SetScale(environment, 0.234f, 0.234f, 0.234f);

        return environment;
    }
}
