/*
 * Configures the "M" letter in Awake, before any other script's Start. It exposes two builders,
 * each instantiating a "Magic" prefab from the "EX" group. The character is scaled to 0.3, raised
 * 0.3 and turned 180 degrees about Y. The environment is scaled to 1.236 and lowered 0.54.
 */
using UnityEngine;

public class Letter_M : Letter
{
    // Use this for initialization
    void Awake()
    {
        cha = "M";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter()
    {
        GameObject characterPrefab = Instantiate(this.GetPrefab("Cube 3/Magic", "EX")) as GameObject;
        SetScale(characterPrefab, 0.3f, 0.3f, 0.3f);
        SetPosition(characterPrefab, 0f, 0.3f, 0f);
        SetRotation(characterPrefab, 0f, 180f, 0);
        return characterPrefab;
    }

    public GameObject GetEnvironment()
    {
        GameObject environmentPrefab = Instantiate(this.GetPrefab("Cube 3/Magic_Environment", "EX")) as GameObject;
        SetScale(environmentPrefab, 1.236f, 1.236f, 1.236f);
        SetPosition(environmentPrefab, 0, -0.54f, 0);
        SetRotation(environmentPrefab, 0f, 0f, 0f);
        return environmentPrefab;
    }
}
