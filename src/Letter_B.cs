/*
 * Sets up the letter B and builds its ball character and base-cube environment from prefabs, each
 * with a fixed scale and offset. Awake sets the character and experience type and raises the
 * letter by 0.6.
 */
using UnityEngine;

public class Letter_B : Letter
{
    void Awake()
    {
        this.cha = "B";

        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        IncrementYPosition(0.6f);
    }

    public GameObject GetCharacter()
    {
        // The character is scaled to 0.11 and lifted 0.086 so it sits on the letter.
        GameObject character = Instantiate(GetPrefab("Cube 1/Balls", "EX")) as GameObject;
        SetScale(character, 0.11f, 0.11f, 0.11f);
        SetPosition(character, 0f, 0.086f, 0f);

        return character;
    }

    public GameObject GetEnvironment()
    {
        GameObject env = Instantiate(GetPrefab("Cube Base/pleiq_cube_base", "EX")) as GameObject;
        SetScale(env, 1.3f, 1.3f, 1.3f);
        SetPosition(env, 0f, -0.6f, 0f);

        return env;
    }
}
