/*
 * Registers the letter X and builds a xylophone character with a Xylophone behaviour, plus a
 * separate environment object, each from its own prefab with a fixed scale and position.
 */
using UnityEngine;

public class Letter_X : Letter
{

    void Awake()
    {

        this.cha = "X";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter()
    {

        GameObject character = Instantiate(GetPrefab("Cube 5/Xylophone", "EX")) as GameObject;

        SetScale(character, 0.5f, 0.5f, 0.5f);
        // The character is shifted 0.17 to the left of centre on X.
        SetPosition(character, -0.17f, 0.0f, 0.0f);
        SetRotation(character, 0.0f, 0.0f, 0.0f);

        character.AddComponent<Xylophone>();

        return character;

    }

    public GameObject GetEnvironment()
    {

        GameObject environment = Instantiate(GetPrefab("Cube 5/Xylophone_Environment", "EX")) as GameObject;

        SetPosition(environment, -0.011f, -0.659f, 0.024f);
        SetScale(environment, 0.234f, 0.234f, 0.234f);

        return environment;

    }

}
