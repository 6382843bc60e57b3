/*
 * Sets up the banana word and builds the banana at 1.3 scale, turned 180 degrees, with a capsule
 * collider centred 0.4 up and the Banana behaviour. The environment is a copy of obj, nudged
 * slightly on X and Y and rotated -90 degrees on Z.
 */
using UnityEngine;

public class Banana_Experience: Letter
{
    public void Awake()
    {
        wordId = "banana";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;
        SetScale(character, 1.30f, 1.30f, 1.30f);
        SetPosition(character, 0, 0 , 0);
        SetRotation(character, 0, 180, 0);
        AddCapsuleCollider(character, new Vector3(0, 0.4f, 0), 0.35f, 1.8f, 1);
        character.AddComponent<Banana>();
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 1f, 1f, 1f);
        SetPosition(environment, 0.01f, 0.02f, 0);
        SetRotation(environment, 0, 0, -90);
        return environment;
    }
}
