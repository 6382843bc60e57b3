/*
 * Sets up the crocodile experience. Awake registers the "crocodile" word, and GetCharacter clones
 * the character prefab, adding a capsule collider and the Crocodile actor. GetEnvironment clones
 * the environment prefab, gives it the jaguar_environment ambient clip, and trims it when the
 * language is Spanish.
 */
using UnityEngine;

public class Crocodile_Experience : Letter
{
    private void Awake()
    {
        wordId = "crocodile";
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }

    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject character = Instantiate(obj);
        SetScale(character, 0.67f, 0.67f, 0.67f);
        SetPosition(character, 0f, 0.1f, -0.14f);
        SetRotation(character, 0f, 180f, 0f);
        AddCapsuleCollider(character, new Vector3(0f, 0.8f, -0.1f), 0.7f, 1f);
        character.AddComponent<Crocodile>();

        return character;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        var environment = Instantiate(obj);
        SetScale(environment, 1.399f, 1.399f, 1.399f);
        SetPosition(environment, 0f, -0.57f, 0.058f);
        SetRotation(environment ,0f,180f,0f);
        SetAudioEnvironmenByClip(environment, environment.GetComponent<SoundsHandler>().GetSound("jaguar_environment"));

        // Under Spanish, both numbered SightWordController children must exist, since a missing
        // one makes Find return null and the line throws.
        if (DataController.lang == DataController.LANGUAGE.ES)
        {
            environment.transform.Find("SightWordController (1)").gameObject.SetActive(false);
            environment.transform.Find("SightWordController (2)").gameObject.SetActive(false);
        }

        return environment;
    }
}
