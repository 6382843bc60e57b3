/*
 * Registers the letter P and builds its character: a Planet prefab instance, scaled 2.3 and
 * lowered 0.5, with a WaterBackgroundDisplay set to the trackable name cube_04_letter_p.
 */
using UnityEngine;

public class Letter_P : Letter
{
    void Awake()
    {

        this.cha = "P";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

    }

    public GameObject GetCharacter()
    {

        GameObject character = Instantiate(GetPrefab("Cube 4/Planet", "EX")) as GameObject;

        SetScale(character, 2.3f, 2.3f, 2.3f);
        SetPosition(character, 0.0f, -0.5f, 0.0f);
        SetRotation(character, 0.0f, 0.0f, 0.0f);

        character.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cube_04_letter_p", 1);

        return character;


    }

}
