/*
 * Sets up the athlete word, raised by 0.5. The athlete is built at 0.8 scale, turned 180 degrees,
 * with a sphere collider and the Athlete behaviour. The environment copy is placed at 0.6 scale,
 * 0.6 below the origin.
 */
using UnityEngine;

public class Athlete_Experience: Letter
{
    public void Awake()
    {
        wordId = "athlete";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;
        SetScale(character, 0.8f, 0.8f, 0.8f);
        SetPosition(character, 0, 0 , 0);
        SetRotation(character, 0, 180, 0);
        AddSphereCollider(character, 0.7f, 0, 0.5f, 0);
        character.AddComponent<Athlete>();
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetScale(environment, 0.6f, 0.6f, 0.6f);
        SetPosition(environment, 0, -0.6f, 0);
        return environment;
    }
}
