/*
 * Sets up the apple word, raised by 0.3, and builds a full-size apple with a sphere collider and
 * the Apple behaviour. The environment is a copy of obj scaled to 0.232, with three named parts
 * hidden.
 */
using UnityEngine;

public class Apple_Experience: Letter
{
    public void Awake()
    {
        wordId = "apple";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        IncrementYPosition(0.3f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj) as GameObject;
        SetScale(character, 1, 1 , 1);
        SetPosition(character, 0, 0.1f , 0);
        AddSphereCollider(character, 0.5f, 0, 0.5f, 0);
        character.AddComponent<Apple>();
        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject environment = Instantiate(obj) as GameObject;
        SetPosition(environment, 0, -0.021f, 0.01f);
        SetRotation(environment, 0, 180, 0);
        SetScale(environment, 0.232f, 0.232f , 0.232f);
        // Find returns null when a child is missing. obj therefore has to contain
        // guitar_sheets_container, guitar_environment with guitar_case_base inside it, and
        // SightWordController, or these lines throw.
        environment.transform.Find("guitar_sheets_container").gameObject.SetActive(false);
        environment.transform.Find("guitar_environment").gameObject.transform.Find("guitar_case_base").gameObject.SetActive(false);
        environment.transform.Find("SightWordController").gameObject.SetActive(false);
        return environment;
    }
}
