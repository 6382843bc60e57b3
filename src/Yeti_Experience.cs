/*
 * Sets up the yeti letter experience. Awake fixes the word and derives its uppercase first
 * character. GetCharacter places the model with a sphere collider and attaches the Yeti behaviour,
 * and GetEnvironment places the environment, adds a snow effect under it and sets its ambient
 * clip.
 */
using UnityEngine;

public class Yeti_Experience : Letter
{
    public void Awake()
    {
        wordId = "yeti";

        // Takes element 0 of the returned character name and uppercases it to get cha.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {        
        GameObject character = Instantiate(obj) as GameObject;

        SetPosition(character, 0f, 0f, -0.295f);
        SetRotation(character, 0f, 180f, 0f);
        SetScale(character, 0.15f, 0.15f, 0.15f);
        AddSphereCollider(character, 3f, 0f, 3f, 0f);

        character.AddComponent<Yeti>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;

        SetPosition(environment, -0.02f, -0.698f, 0f);
        SetScale(environment, 0.0863f, 0.0863f, 0.0863f);
        SetRotation(environment, 0f, 180f, 0f);

        GameObject snow = Instantiate(GetPrefab("Elements/Snow", "EX")) as GameObject;

        SetParent(snow, environment, false);
        SetPosition(snow, 1f, 25.1f, 3.2f);
        // The environment prefab must carry a SoundsHandler that holds a "yeti_environment" clip.
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("yeti_environment"));

        return environment;
    }
}
