/*
 * Registers the skull word with a 0.5 Y increment and builds the skull character and its
 * environment from given prefabs. The character is scaled, turned 180° and given a sphere collider
 * plus the Skull behaviour. The environment is only moved and scaled, with no rotation or sound.
 */
using UnityEngine;

public class Skull_Experience : Letter
{
    public void Awake()
    {
        wordId = "skull";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject skull = Instantiate(obj) as GameObject;
        SetScale(skull, 0.9f, 0.9f, 0.9f);
        SetPosition(skull, 0, 0.1f, 0f);
        SetRotation(skull, 0f, 180f, 0f);
        AddSphereCollider(skull, 0.7f, 0f, 0.5f, 0f);
        Skull _skull = skull.AddComponent<Skull>();
        return skull;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetPosition(environment, -0.011f, -0.659f, 0.024f);
        SetScale(environment, 0.234f, 0.234f, 0.234f);
        return environment;
    }

}
