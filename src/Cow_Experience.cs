/*
 * Sets up the cow experience. Awake registers the word "cow" and its capital initial, while
 * GetCharacter and GetEnvironment each clone a passed-in prefab and place it. The character gets a
 * sphere collider and the Cow actor, so taps reach it. The environment gets a water cube loaded
 * from Resources and an ambient clip taken from its own SoundsHandler.
 */
using ExperienceActors;
using UnityEngine;

public class Cow_Experience : Letter
{
    public void Awake()
    {
        wordId = "cow";
        // Takes the first character of the word's text name and upper-cases it, so a name starting
        // with "c" gives "C"; an empty name throws here.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.4f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        SetScale(character, 0.9f, 0.9f, 0.9f);
        SetPosition(character, 0f, 0.2f, 0f);
        SetRotation(character, 0f, 180f, 0f);
        AddSphereCollider(character, 0.4f, 0f, 0.3f);
        character.AddComponent<Cow>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);
        SetScale(environment, 1.5f, 1.5f, 1.5f);
        SetPosition(environment, 0f, -0.5f, 0f);
        SetRotation(environment, 0f, 0f, -90f);
        GameObject water =
            Instantiate(Resources.Load("Prefabs/Cube 2/water_cube_hippopotamus")) as GameObject;
        SetParent(water, environment, false);
        water.transform.localScale = new Vector3(0.43f, 0.43f, 0.43f);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("hippopotamus_environment"));

        return environment;
    }
}
