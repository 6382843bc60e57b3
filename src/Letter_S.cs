/*
 * Registers the letter S and builds its character: a Sun prefab instance, scaled 2.4 and lowered
 * 0.5, with no behaviour component added.
 */
using UnityEngine;

public class Letter_S : Letter
{
    void Awake()
    {

        this.cha = "S";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter()
    {

        GameObject character = Instantiate(GetPrefab("Cube 4/Sun", "EX")) as GameObject;
        SetScale(character, 2.4f, 2.4f, 2.4f);
        SetPosition(character, 0.0f, -0.5f, 0.0f);
        SetRotation(character, 0.0f, 0.0f, 0.0f);

        return character;

    }
}
